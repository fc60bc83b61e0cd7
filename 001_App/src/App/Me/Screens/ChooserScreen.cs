/*
 * Shows a popup grid of smiley cells and appends the chosen cell's text to a text field. The
 * constructor builds one BoardCell per entry of RichText.Smileys, lays them out five per row and
 * wires every cell to the box's own select command. Both soft commands come back through
 * IDataCallback.Receive into OnItemMessage. OnItemMessage dismisses the box and, for the select
 * code, writes into the target field.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

using App.Widgets.Animation;
using vn.me.Callbacks;
using vn.me.Ui;
using vn.me.core;

using game.platform;

namespace App.Me.Screens
{
	[ImplementsAttribute(new string[]{"vn.me.c.c.a"})]
	[SourceFileAttribute(null)]
	public sealed class ChooserScreen : AlertBox, IDataCallback
	{
		private TextField targetField;
		static ChooserScreen()
		{
			AlertBox.ResetDefaults();
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public static void InitSelectionStatics()
		{
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public ChooserScreen(TextField target) : base()
		{
			this.targetField = target;
			// Codes -1 and -2 are the values OnItemMessage switches on, and the box itself is the
			// callback for both.
			this.RightCommand = new MenuCommand(- 1, ImageItem.GetLocalizedText(0), this);
			this.SelectCommand = new MenuCommand(- 2, ImageItem.GetLocalizedText(7), this);
			for (int index = 0; index < RichText.Smileys.Length; index++)
			{
				BoardCell cell;
				cell = new BoardCell(0);
				cell.Margin = 1;
				this.Padding = 1;
				cell.SetBounds(0, 0, RichText.SmileyGap + 4, RichText.SmileyGap + 4);
				// Each icon is cut from the shared strip image, with entry index starting at index
				// * SmileyGap: with a gap of 16, index 2 is the 16-pixel square at x = 32.
				cell.SetImage(DriverManager.imageFactory.createImage(RichText.SmileyIcon, index * RichText.SmileyGap, 0, RichText.SmileyGap, RichText.SmileyGap, 0));
				cell.Text = RichText.Smileys[index];
				cell.SelectCommand = this.SelectCommand;
				this.AddChild(cell);
			}
			this.Wrapping = true;
			this.Columns = 5;
			this.SetLayoutMode(2);
			this.X2 = 1;
			this.TargetX = 1;
			this.TargetY = ((GameScreen) BaseCanvas.GetScreen()).MainContainer.Height - this.Height - Theme.FooterHeight;
			this.Y2 = ((GameScreen) BaseCanvas.GetScreen()).MainContainer.Height - Theme.FooterHeight;
			this.VerticallyScrollable = true;
			this.Navigating = true;
			this.GetChild(0).Focus();
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public sealed override void PaintBackground()
		{
			BaseCanvas.Graphics.setColor(Theme.PanelColor);
			BaseCanvas.Graphics.fillRect(2, 2, Width - 4, this.Height - 4);
		}
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public void OnItemMessage(object message)
		{
			switch (((MenuCommand) ((object[]) message)[0]).Code)
			{
				case - 2: 
				{
					this.Dismiss();
					if (FirstFocusable == null)
					{
						return ;
					}
					// With no field given, the screen's input box is used, and it is made visible
					// before its text is extended.
					if (targetField == null)
					{
						if (((GameScreen) BaseCanvas.GetScreen()).InputBox != null)
						{
							((GameScreen) BaseCanvas.GetScreen()).InputBox.Visible = true;
						}
						targetField = ((GameScreen) BaseCanvas.GetScreen()).InputBox;
					}
					targetField.SetText(targetField.GetText() + ((BoardCell) FirstFocusable).Text);
					targetField.Focus();
					// A hidden field is shown and added to the screen so the appended text can be
					// seen and edited.
					if (!targetField.Visible)
					{
						targetField.Visible = true;
						((GameScreen) BaseCanvas.GetScreen()).AddWidget(targetField);
					}
					break;
				}
				
				case - 1: 
				{
					this.Dismiss();
					break;
				}
				
			}
		}
		void IDataCallback.Receive(object message)
		{
			this.OnItemMessage(message);
		}
	}
}
