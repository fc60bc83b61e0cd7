/*
 * Full-screen list built on a single ChoiceGroup that is the screen's only item. The constructor
 * creates the group and attaches it as owned, locked and focused, and every Choice method here
 * delegates to it. For implicit lists a shared select command is registered both as the group's
 * preferred command and on the screen, and setSelectCommand swaps it. paint reruns layout each
 * time, so the group's size and position follow the screen before it draws.
 */
using java.lang;
using emulator.lcdui;

namespace javax.microedition.lcdui
{

    public class List : Screen, Choice
    {
        /// <summary>
        /// One command instance shared by every List; it is created in the static constructor and
        /// exposed through SELECT_COMMAND.
        /// </summary>
        internal static Command SharedSelectCommand;
        private ChoiceGroup choiceGroup;

        public static Command SELECT_COMMAND
        {
            get
            {
                return SharedSelectCommand;
            }
        }

        public List(string title, int listType, string[] stringElements, Image[] imageElements)
            : base(title)
        {
            // Only the multiple, exclusive and implicit choice types are allowed.
            if (listType != Choice.__Fields.MULTIPLE && listType != Choice.__Fields.EXCLUSIVE && listType != Choice.__Fields.IMPLICIT)
            {
                throw new IllegalArgumentException();
            }
            this.choiceGroup = new ChoiceGroup(null, listType, stringElements, imageElements, true);
            this.items.addElement(this.choiceGroup);
            // owner is set before focus is called, so focus can hand the group's commands to this
            // screen.
            this.choiceGroup.owner = this;
            this.choiceGroup.listMode = true;
            // Being locked makes the group a pointer hit-test target in Screen, and it keeps key
            // navigation from recording focus indexes for it.
            this.choiceGroup.isLocked = true;
            this.choiceGroup.focus();
            if (listType == Choice.__Fields.IMPLICIT)
            {
                this.choiceGroup.preferSelectCommand = SELECT_COMMAND;
                addCommand(SELECT_COMMAND);
            }
        }

        protected internal virtual void layout()
        {
            this.choiceGroup.layout();
            // After the group lays itself out at y 0, it is moved down by the title bar height so
            // it draws below the title.
            this.choiceGroup.bounds[1] = Screen.TitleBarHeight;
        }

        public List(string title, int listType) : this(title, listType, new string[0], new Image[0])
        {
        }

        public virtual void setSelectCommand(Command selectCommand)
        {
            // Non-implicit lists ignore the call and keep their command set unchanged.
            if (this.choiceGroup.choiceType != Choice.__Fields.IMPLICIT)
            {
                return;
            }
            // The previous preferred command is removed first, so only one select command is
            // registered at a time.
            this.removeCommand(this.choiceGroup.preferSelectCommand);
            this.choiceGroup.preferSelectCommand = selectCommand;
            this.addCommand(selectCommand);
        }

        public virtual int append(string stringPart, Image imagePart)
        {
            return this.choiceGroup.append(stringPart, imagePart);
        }

        public virtual void delete(int elementNum)
        {
            this.choiceGroup.delete(elementNum);
        }

        public virtual void deleteAll()
        {
            this.choiceGroup.deleteAll();
        }

        public virtual int getFitPolicy()
        {
            return this.choiceGroup.getFitPolicy();
        }

        public virtual Font getFont(int elementNum)
        {
            return this.choiceGroup.getFont(elementNum);
        }

        public virtual Image getImage(int elementNum)
        {
            return this.choiceGroup.getImage(elementNum);
        }

        public virtual int getSelectedFlags(bool[] selectedArray_return)
        {
            return this.choiceGroup.getSelectedFlags(selectedArray_return);
        }

        public virtual int getSelectedIndex()
        {
            return this.choiceGroup.getSelectedIndex();
        }

        public virtual string getString(int elementNum)
        {
            return this.choiceGroup.getString(elementNum);
        }

        public virtual void insert(int elementNum, string stringPart, Image imagePart)
        {
            this.choiceGroup.insert(elementNum, stringPart, imagePart);
        }

        public virtual bool isSelected(int elementNum)
        {
            return this.choiceGroup.isSelected(elementNum);
        }

        public virtual void set(int elementNum, string stringPart, Image imagePart)
        {
            this.choiceGroup.set(elementNum, stringPart, imagePart);
        }

        public virtual void setFitPolicy(int fitPolicy)
        {
            this.choiceGroup.setFitPolicy(fitPolicy);
        }

        public virtual void setFont(int elementNum, Font font)
        {
            this.choiceGroup.setFont(elementNum, font);
        }

        public virtual void setSelectedFlags(bool[] selectedArray)
        {
            this.choiceGroup.setSelectedFlags(selectedArray);
        }

        public virtual void setSelectedIndex(int elementNum, bool selected)
        {
            int i = selected ? 1 : 0;
            this.choiceGroup.setSelectedIndex(elementNum, i != 0);
        }

        public virtual int size()
        {
            return this.choiceGroup.size();
        }

        protected internal override void paint(Graphics g)
        {
            // Layout runs on every paint, so changes to elements or to the screen size show on the
            // next repaint without a separate relayout.
            this.layout();
            this.choiceGroup.paint(g);
        }

        static List()
        {
            List.SharedSelectCommand = new Command("Select", 1, 0);
        }
    }
}
