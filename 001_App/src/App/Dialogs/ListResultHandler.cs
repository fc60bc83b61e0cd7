/*
 * Builds the dialogs a menu opens, plus the callbacks that feed them data. MessageDialog lays out
 * prompts with text fields, and SendMessageLines packs the typed values into a MessageWriter for
 * GameClient.Outbox. TextPanel sizes itself from a title and wrapped text lines and can show an
 * icon or animated entries above them. It scrolls when the content is taller than the allowed
 * height and may carry one input field whose text it sends on the select command. TextPanel
 * constructors register ItemSelectCallback and ImageLoadCallback, which fill in entries or the
 * icon when a reply arrives.
 */
using App.Buddy.Screens;
using App.Client;
using App.Dispatch;
using App.Game.Farm.Messages;
using App.Game.Sprites;
using App.Me.Messaging;
using App.Me.Screens;
using App.Screens;
using App.Widgets.Animation;
using Game.Services;
using IKVM.Runtime;
using Net.Connection;
using vn.me.Callbacks;
using vn.me.core;
using vn.me.Ui;

namespace App.Dialogs
{
	internal sealed class ListResultHandler : java.lang.Object, IDataCallback
	{
		private MenuHandler owner;

		internal ListResultHandler(MenuHandler owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Casts data to a Vector without checking, so any other payload throws. The shared
		/// listener is cleared only after the screen has been pushed.
		/// </summary>
		public void Receive(object data)
		{
			java.util.Vector list = (java.util.Vector)data;
			BuddyScreen screen = new BuddyScreen();
			screen.Load(list);
			screen.PushScreen(0, true);
			MessageDispatcher.SharedListener = null;
		}
	}

	internal sealed class MessageDialog : AlertBox
	{
		/// <summary>
		/// Runs AlertBox.ResetDefaults once, before the first MessageDialog is created.
		/// </summary>
		static MessageDialog()
		{
			AlertBox.ResetDefaults();
		}

		private int targetId;

		/// <summary>
		/// Number of prompts. It stays 0 when the dialog is built without prompts, and then
		/// SendMessageLines sends nothing.
		/// </summary>
		private int fieldCount;

		private MenuHandler owner;

		/// <summary>
		/// inputModes needs one entry per prompt, or at least one entry when prompts is null. A
		/// null command leaves the AlertBox default in place.
		/// </summary>
		public MessageDialog(MenuHandler owner, int targetId, string title, string[] prompts, byte[] inputModes, MenuCommand left, MenuCommand select, MenuCommand right) : base()
		{
			this.owner = owner;
			this.targetId = targetId;
			if (left != null)
			{
				LeftCommand = left;
			}
			if (right != null)
			{
				RightCommand = right;
			}
			if (select != null)
			{
				SelectCommand = select;
			}
			// Leaves four IconPadding units of margin in total; a 240-wide screen with padding 4
			// gives 224.
			int width = BaseCanvas.ScreenWidth - (Theme.IconPadding << 2);
			Margin = 2;
			Padding = 2;
			Spacing = 0;
			ScrollingLabel.InitializeStatics();
			ScrollingLabel titleLabel = new ScrollingLabel(title, Assets.MetricsProvider);
			titleLabel.Anchor = 17;
			AddChild(titleLabel);
			BorderDecorator decorator = new BorderDecorator();
			AddChild(decorator);
			int extraLines = 0;
			int height = (Theme.FooterHeight << 1) + (Theme.IconPadding << 2);
			if (prompts != null)
			{
				fieldCount = prompts.Length;
				// Two footer rows per prompt plus two more; 3 prompts with FooterHeight 20 give
				// 160. Wrapped continuation lines are added later through extraLines.
				height = ((prompts.Length << 1) + 2) * Theme.FooterHeight;
				// Bounds are set here, before the fields exist, because each field's width below
				// reads this dialog's Width.
				SetBounds(BaseCanvas.CenterX - (width >> 1), BaseCanvas.CenterY - (height >> 1), width, height);
				for (int i = 0; i < prompts.Length; i++)
				{
					// The first wrapped line becomes the prompt label. Each further line gets its
					// own label and is counted in extraLines.
					string[] wrapped = Assets.MetricsProvider.WrapText(prompts[i], width - (Theme.IconPadding << 1));
					ScrollingLabel.InitializeStatics();
					ScrollingLabel label = new ScrollingLabel(wrapped[0], Assets.MetricsProvider);
					label.Anchor = 20;
					AddChild(label);
					for (int j = 1; j < wrapped.Length; j++)
					{
						ScrollingLabel.InitializeStatics();
						ScrollingLabel continuation = new ScrollingLabel(wrapped[j], Assets.MetricsProvider);
						continuation.Anchor = 20;
						AddChild(continuation);
						extraLines++;
					}
					TextField field = new TextField();
					field.SetBounds(Theme.IconPadding << 2, 0, Width - (Theme.IconPadding << 2), Theme.FooterHeight);
					// Any nonzero mode byte maps to input mode 1; only 0 passes through unchanged.
					int mode = 1;
					if (inputModes[i] == 0)
					{
						mode = 0;
					}
					field.SetInputMode(mode);
					AddChild(field);
				}
			}
			else
			{
				// The lone field is attached to SelectCommand.Data and not counted in fieldCount,
				// so SendMessageLines ignores it.
				TextField field = new TextField();
				field.SetBounds(Theme.IconPadding << 2, 0, width - (Theme.IconPadding << 2), Theme.FooterHeight);
				field.SetInputMode((sbyte)inputModes[0]);
				AddChild(field);
				if (SelectCommand != null)
				{
					SelectCommand.Data = field;
				}
			}
			SetBounds(BaseCanvas.CenterX - (width >> 1), BaseCanvas.CenterY - (height >> 1), width, height);
			SetLayoutMode(1);
			decorator.Width = BaseCanvas.TwoThirdsWidth;
			int center = BaseCanvas.ThirdWidth >> 1;
			decorator.X2 = center;
			decorator.TargetX = center;
			// Each continuation line adds one footer row on top of the height used by SetBounds.
			Height += extraLines * Theme.FooterHeight;
			VerticallyScrollable = true;
			Navigating = true;
		}

		public sealed override void PaintBackground()
		{
			BorderPainter.DrawRepeatedStrip(2, 2, Width, Height, BaseCanvas.Graphics);
		}

		/// <summary>
		/// Reads text from the TextField children in child order, so values[k] belongs to the k-th
		/// prompt. It then passes the targetId, the count and each value to the writer in that
		/// order, and hands the writer to GameClient.Outbox.
		/// </summary>
		internal static void SendMessageLines(MessageDialog dialog)
		{
			if (dialog.fieldCount != 0)
			{
				string[] values = new string[dialog.fieldCount];
				int childCount = dialog.GetChildCount();
				int filled = 0;
				for (int i = 0; i < childCount; i++)
				{
					Widget child = dialog.GetChild(i);
					if (child is TextField)
					{
						values[filled] = ((TextField)child).GetText();
						filled++;
					}
				}
				if (values.Length != 0)
				{
					MessageWriter writer = new MessageWriter(122);
					try
					{
						writer.a(2);
						writer.a(4);
						writer.b(dialog.targetId);
						writer.b(values.Length);
						for (int i = 0; i < values.Length; i++)
						{
							writer.a(values[i]);
						}
					}
					catch (System.Exception ex)
					{
						// Only non-Java exceptions propagate. A mapped Java exception is
						// swallowed, and the partly written message is still handed to the outbox.
						if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
						{
							throw;
						}
					}
					GameClient.Outbox.a(writer);
					writer.d();
				}
			}
		}
	}

	internal sealed class ItemSelectCallback : java.lang.Object, IDataCallback
	{
		private MenuHandler owner;

		private int requestId;

		private TextPanel panel;

		internal ItemSelectCallback(TextPanel panel, MenuHandler owner, int requestId)
		{
			this.panel = panel;
			this.owner = owner;
			this.requestId = requestId;
		}

		/// <summary>
		/// Ignores any reply that is not a two-element array whose first element equals this
		/// panel's requestId. A match replaces the panel's entries with the received Vector before
		/// Actor.b and Actor.a run on it.
		/// </summary>
		public void Receive(object data)
		{
			object[] values = (object[])data;
			if (values.Length == 2 && ((java.lang.Integer)values[0]).intValue() == requestId)
			{
				TextPanel.SetEntries(panel, (java.util.Vector)values[1]);
				Actor.b(TextPanel.GetEntries(panel));
				Actor.a(TextPanel.GetEntries(panel), (sbyte)TextPanel.GetStyle(panel));
			}
		}
	}

	internal sealed class ImageLoadCallback : java.lang.Object, IDataCallback
	{
		private string imageName;

		private TextPanel panel;

		internal ImageLoadCallback(TextPanel panel, string imageName)
		{
			this.panel = panel;
			this.imageName = imageName;
		}

		/// <summary>
		/// Sets the icon only when the reply names the requested image. The fix-up below then swaps
		/// the 10-pixel header placeholder for the icon height in contentHeight, panelHeight and
		/// the bounds alike; a 48-pixel icon adds 38 to each. It runs whether or not the name
		/// matched.
		/// </summary>
		public void Receive(object data)
		{
			object[] values = (object[])data;
			string name = (string)values[0];
			byte[] bytes = (byte[])values[1];
			if (java.lang.String.instancehelper_equals(name, imageName))
			{
				TextPanel.SetIcon(panel, game.platform.DriverManager.imageFactory.createImage(bytes, 0, bytes.Length));
			}
			TextPanel.SetContentHeight(panel, TextPanel.GetContentHeight(panel) - 10 + TextPanel.GetIcon(panel).getHeight());
			panel.panelHeight = panel.panelHeight - 10 + TextPanel.GetIcon(panel).getHeight();
			panel.SetBounds(panel.X2, panel.Y2, panel.Width, panel.Height - 10 + TextPanel.GetIcon(panel).getHeight());
		}
	}

	internal sealed class TextPanel : AlertBox, IDataCallback
	{
		/// <summary>
		/// Runs AlertBox.ResetDefaults once, before the first TextPanel is created.
		/// </summary>
		static TextPanel()
		{
			AlertBox.ResetDefaults();
		}

		private game.platform.IImage icon;

		private java.util.Vector entries;

		/// <summary>
		/// Chooses which Actor.a overload PaintBackground runs next; the overloads' results flip
		/// it.
		/// </summary>
		private bool animationPhase;

		private byte style;

		private string[] lines;

		/// <summary>
		/// Index 0 scrolls toward the top and index 1 toward the end. HandleKey sets each flag
		/// while its key is held, and Animate reads them every frame.
		/// </summary>
		private bool[] scrollKeys;

		/// <summary>
		/// Full, unclamped height of the content. It differs from panelHeight only when clamping
		/// happened, and that difference turns on the blinking indicator.
		/// </summary>
		private int contentHeight;

		private int dividerY;

		private ShiftCounter scroller;

		/// <summary>
		/// Visible height of the text area, clamped to the screen limit; the input field is placed
		/// just below it.
		/// </summary>
		public int panelHeight;

		private TextField input;

		private RichText font;

		private MenuHandler owner;

		/// <summary>
		/// These static accessors let the callback classes read and write the panel's private
		/// state.
		/// </summary>
		internal static java.util.Vector GetEntries(TextPanel panel)
		{
			return panel.entries;
		}

		internal static java.util.Vector SetEntries(TextPanel panel, java.util.Vector value)
		{
			panel.entries = value;
			return value;
		}

		internal static byte GetStyle(TextPanel panel)
		{
			return panel.style;
		}

		internal static int SetContentHeight(TextPanel panel, int value)
		{
			panel.contentHeight = value;
			return value;
		}

		internal static game.platform.IImage SetIcon(TextPanel panel, game.platform.IImage value)
		{
			panel.icon = value;
			return value;
		}

		internal static int GetContentHeight(TextPanel panel)
		{
			return panel.contentHeight;
		}

		internal static game.platform.IImage GetIcon(TextPanel panel)
		{
			return panel.icon;
		}

		/// <summary>
		/// Width is the widest text line plus the bullet image, padded, but never less than the
		/// title width or TwoThirdsWidth. If it exceeds the screen, it becomes the screen width
		/// minus padding. headerHeight reserves space above the title for an icon or entries.
		/// </summary>
		private TextPanel(MenuHandler owner, string title, string[] text, MenuCommand left, MenuCommand select, MenuCommand right, int headerHeight) : base()
		{
			this.owner = owner;
			animationPhase = false;
			int minWidth = BaseCanvas.TwoThirdsWidth;
			int widest;
			if (text != null && text.Length != 0)
			{
				int bulletWidth = Assets.Images.J.getWidth() + Theme.IconPadding;
				widest = 0;
				for (int i = 0; i < text.Length; i++)
				{
					int lineWidth = Assets.MetricsProvider.MeasureWidth(text[i]) + bulletWidth;
					if (lineWidth > widest)
					{
						widest = lineWidth;
					}
				}
			}
			else
			{
				widest = 0;
			}
			int width = widest + (Theme.IconPadding << 1);
			int titleWidth = Assets.MetricsProvider.MeasureWidth(title) + (Theme.IconPadding << 1);
			if (width <= titleWidth)
			{
				width = titleWidth;
			}
			if (width < minWidth)
			{
				width = minWidth;
			}
			if (width > BaseCanvas.ScreenWidth)
			{
				width = BaseCanvas.ScreenWidth - (Theme.IconPadding << 1);
			}
			RichText wrapFont = Assets.MetricsProvider;
			int wrapWidth = width - (Theme.IconPadding << 2);
			java.util.Vector wrappedLines = new java.util.Vector();
			// Continuation parts of a wrapped line get five trailing spaces; PaintBackground uses
			// that suffix to draw a bullet only on a line's first part.
			for (int i = 0; i < text.Length; i++)
			{
				string[] parts = wrapFont.WrapText(text[i], wrapWidth);
				for (int j = 0; j < parts.Length; j++)
				{
					if (j > 0)
					{
						parts[j] = parts[j] + "     ";
					}
					wrappedLines.addElement(parts[j]);
				}
			}
			string[] wrapped = new string[wrappedLines.size()];
			for (int i = 0; i < wrapped.Length; i++)
			{
				wrapped[i] = (string)wrappedLines.elementAt(i);
			}
			headerHeight += Theme.IconPadding << 1;
			// Counts the padded header, one row per wrapped line plus one for the title, and a
			// footer. With header 70, padding 4, font height 12, footer 20 and 3 lines: 78 + 4*16
			// + 20 = 162. contentHeight keeps this value while panelHeight is clamped.
			panelHeight = headerHeight + (wrapped.Length + 1) * (Assets.MetricsProvider.GetHeight() + Theme.IconPadding) + Theme.FooterHeight;
			contentHeight = panelHeight;
			int maxHeight = BaseCanvas.ScreenHeight > 210 ? BaseCanvas.DialogMaxHeight : BaseCanvas.ScreenHeight - (Theme.IconPadding << 1);
			panelHeight = panelHeight <= maxHeight ? panelHeight : maxHeight;
			SetBounds(BaseCanvas.CenterX - (width >> 1), BaseCanvas.CenterY - (panelHeight >> 1), width, panelHeight + 40);
			scrollKeys = new bool[2];
			RightCommand = MenuCommand.CancelInstance;
			// lines[0] holds the title and lines[1..] the wrapped text, matching the
			// title-then-bullets order in PaintBackground.
			lines = new string[wrapped.Length + 1];
			System.Array.Copy(wrapped, 0, lines, 1, wrapped.Length);
			lines[0] = title;
			scroller = new ShiftCounter();
			if (left != null)
			{
				LeftCommand = left;
			}
			if (select != null)
			{
				SelectCommand = select;
			}
			if (right != null)
			{
				RightCommand = right;
			}
		}

		private void RequestImage(string imageName)
		{
			// Skips the request for a null, empty or single-space name. Otherwise it registers an
			// ImageLoadCallback under the name before sending the request with the current
			// player's id.
			if (imageName != null && java.lang.String.instancehelper_length(imageName) != 0 && !java.lang.String.instancehelper_equals(" ", imageName))
			{
				ConnectionManager.Connect();
				ServerConnection.GetInstance().RegisterHandler(imageName, new ImageLoadCallback(this, imageName));
				ServerConnection.GetInstance().SendMessage(GameState.CurrentPlayer.Id, imageName);
			}
		}

		/// <summary>
		/// Starts with an empty entries Vector and calls SendCropAction with requestId. It installs
		/// an ItemSelectCallback as the menu listener, which replaces the entries when a reply with
		/// the same requestId arrives.
		/// </summary>
		public TextPanel(MenuHandler owner, int requestId, byte style, string title, string[] text, MenuCommand left, MenuCommand select, MenuCommand right) : this(owner, title, text, left, select, right, 70)
		{
			this.style = style;
			entries = new java.util.Vector();
			Actor.a(entries, (sbyte)this.style);
			GameMessageHub.SendCropAction(requestId);
			MenuHandler.Instance.Listener = new ItemSelectCallback(this, owner, requestId);
		}

		public TextPanel(MenuHandler owner, java.util.Vector entries, byte style, string title, string[] text, MenuCommand left, MenuCommand select, MenuCommand right) : this(owner, title, text, left, select, right, 70)
		{
			this.entries = entries;
			this.style = style;
			Actor.a(this.entries, (sbyte)style);
		}

		/// <summary>
		/// Reserves a 10-pixel header that ImageLoadCallback later replaces with the real icon
		/// height.
		/// </summary>
		public TextPanel(MenuHandler owner, string imageName, string title, string[] text, MenuCommand left, MenuCommand select, MenuCommand right) : this(owner, title, text, left, select, right, 10)
		{
			RequestImage(imageName);
		}

		/// <summary>
		/// A null icon reserves 1 pixel instead of an icon height.
		/// </summary>
		public TextPanel(MenuHandler owner, game.platform.IImage icon, string title, string[] text, MenuCommand left, MenuCommand select, MenuCommand right) : this(owner, title, text, left, select, right, icon == null ? 1 : icon.getHeight())
		{
			this.icon = icon;
		}

		/// <summary>
		/// With input, the select command carries questionId as its Data, which Receive reads back.
		/// The field is placed at y = panelHeight, below the text area.
		/// </summary>
		public TextPanel(MenuHandler owner, int questionId, string title, string[] text, string label, bool withInput) : this(owner, title, text, null, null, null, 10)
		{
			if (withInput)
			{
				SelectCommand = new MenuCommand(0, GameMessageHub.GetText(59), new java.lang.Integer(questionId), this);
				input = new TextField(Theme.IconPadding, panelHeight, Width - (Theme.IconPadding << 1), Theme.FooterHeight, label);
				AddChild(input);
			}
		}

		/// <summary>
		/// The base overlay sees the visible height plus the input row instead of the bounds
		/// height, which was set 40 larger. Height is restored afterwards.
		/// </summary>
		protected internal sealed override void PaintOverlay()
		{
			int inputHeight = 0;
			if (input != null)
			{
				inputHeight = Theme.FooterHeight + (Theme.IconPadding << 1);
			}
			int savedHeight = Height;
			Height = panelHeight + inputHeight;
			base.PaintOverlay();
			Height = savedHeight;
		}

		public sealed override void PaintBackground()
		{
			// Saves the caller's clip so it can be restored at the end; each nested clipRect below
			// intersects with it.
			int clipX = BaseCanvas.Graphics.getClipX();
			int clipY = BaseCanvas.Graphics.getClipY();
			int clipWidth = BaseCanvas.Graphics.getClipWidth();
			int clipHeight = BaseCanvas.Graphics.getClipHeight();
			int inputHeight = input == null ? 0 : Theme.FooterHeight + (Theme.IconPadding << 1);
			BaseCanvas.Graphics.clipRect(2, 2, Width - 4, panelHeight + inputHeight - 4);
			BorderPainter.DrawRepeatedStrip(2, 2, Width, panelHeight + inputHeight, BaseCanvas.Graphics);
			// With an input field, text is clipped to panelHeight so that scrolled lines never
			// draw over the field.
			if (inputHeight != 0)
			{
				BaseCanvas.Graphics.clipRect(2, 2, Width - 4, panelHeight - 4);
			}
			// textY follows the scroll position, while top stays fixed for the header, title and
			// divider.
			int textY = Theme.IconPadding - scroller.Position;
			int top = Theme.IconPadding;
			int bulletX = Theme.IconPadding << 1;
			int bulletWidth = Assets.Images.J.getWidth() + 2;
			int bulletHeight = Assets.Images.J.getHeight();
			if (font == null)
			{
				font = Assets.MetricsProvider;
			}
			int lineHeight = font.GetHeight() + Theme.IconPadding;
			int innerClipX;
			int innerClipY;
			int innerClipWidth;
			int innerClipHeight;
			if (icon != null)
			{
				BaseCanvas.Graphics.drawImage(icon, Width - icon.getWidth() >> 1, top, 0);
				top += icon.getHeight() + Theme.IconPadding;
				textY += icon.getHeight() + Theme.IconPadding;
			}
			else if (entries != null)
			{
				// On screens 210 pixels high or less, the entries get a 40-pixel clipped band;
				// taller screens reserve 70 pixels. Both cases draw at top + 70.
				if (BaseCanvas.ScreenHeight <= 210)
				{
					innerClipX = BaseCanvas.Graphics.getClipX();
					innerClipY = BaseCanvas.Graphics.getClipY();
					innerClipWidth = BaseCanvas.Graphics.getClipWidth();
					innerClipHeight = BaseCanvas.Graphics.getClipHeight();
					BaseCanvas.Graphics.clipRect(0, top, BaseCanvas.ScreenWidth, 40);
					// When animationPhase is false, the nine-argument Actor.a runs and its negated
					// result becomes the phase. When it is true, the seven-argument Actor.a runs
					// and its result is kept.
					if (!animationPhase)
					{
						animationPhase = !Actor.a(entries, style, Width >> 1, top + 70, 1, false, 0, 0, (Actor)null);
					}
					else
					{
						animationPhase = Actor.a(entries, Width >> 1, top + 70, 1, false, 0, (Actor)null);
					}
					BaseCanvas.Graphics.setClip(innerClipX, innerClipY, innerClipWidth, innerClipHeight);
					textY += 40 + Theme.IconPadding;
					top += 40 + Theme.IconPadding;
				}
				else
				{
					if (!animationPhase)
					{
						animationPhase = !Actor.a(entries, style, Width >> 1, top + 70, 1, false, 0, 0, (Actor)null);
					}
					else
					{
						animationPhase = Actor.a(entries, Width >> 1, top + 70, 1, false, 0, (Actor)null);
					}
					textY += 70 + Theme.IconPadding;
					top += 70 + Theme.IconPadding;
				}
			}
			if (lines != null && lines.Length > 0)
			{
				Assets.MetricsProvider.Draw(BaseCanvas.Graphics, lines[0], Width >> 1, top + (Theme.IconPadding << 1), 17);
				// The divider is two 50-pixel pieces meeting at the centre, drawn with the same
				// two values in swapped order.
				dividerY = top + (Theme.IconPadding << 1) + lineHeight;
				CachedDrawing.DrawCachedShape(BaseCanvas.Graphics, 104906, 6815742, (Width >> 1) - 50, dividerY, 50, 1, true);
				CachedDrawing.DrawCachedShape(BaseCanvas.Graphics, 6815742, 104906, Width >> 1, dividerY, 50, 1, true);
				innerClipX = BaseCanvas.Graphics.getClipX();
				innerClipY = BaseCanvas.Graphics.getClipY();
				innerClipWidth = BaseCanvas.Graphics.getClipWidth();
				innerClipHeight = BaseCanvas.Graphics.getClipHeight();
				// Body lines are clipped below the divider, so lines scrolled upward vanish there
				// instead of covering the title.
				BaseCanvas.Graphics.clipRect(0, top + (Theme.IconPadding << 2) + lineHeight, Width, Height);
				textY += lineHeight + (Theme.IconPadding << 2);
				for (int i = 1; i < lines.Length; i++)
				{
					// Lines ending in five spaces are wrap continuations and get no bullet.
					if (!java.lang.String.instancehelper_endsWith(lines[i], "     "))
					{
						BaseCanvas.Graphics.drawImage(Assets.Images.J, bulletX, textY + bulletHeight, 0);
					}
					font.Draw(BaseCanvas.Graphics, lines[i], bulletX + bulletWidth, textY, 0);
					textY += lineHeight;
				}
				BaseCanvas.Graphics.setClip(innerClipX, innerClipY, innerClipWidth, innerClipHeight);
			}
			BaseCanvas.Graphics.setClip(clipX, clipY, clipWidth, clipHeight);
			// Shown only when the content was clamped. The test (FrameCount >> 1) % 20 > 5 keeps
			// it visible for 28 of every 40 frames.
			if (contentHeight != panelHeight)
			{
				if ((BaseCanvas.FrameCount >> 1) % 20 > 5)
				{
					BaseCanvas.Graphics.drawImage(Assets.Images.K, Width - Assets.Images.K.getWidth() >> 1, panelHeight + 1 + inputHeight, 0);
				}
			}
		}

		/// <summary>
		/// While a scroll key is held, the target moves 10 pixels per frame, bounded by 0 and
		/// contentHeight - panelHeight. The counter is then advanced twice per frame.
		/// </summary>
		public sealed override void Animate()
		{
			base.Animate();
			if (lines != null)
			{
				if (scrollKeys[0])
				{
					if (scroller.Position > 0)
					{
						scroller.Target = scroller.Position - 10;
					}
					else
					{
						scroller.Target = 0;
					}
				}
				if (scrollKeys[1])
				{
					if (scroller.Position + panelHeight < contentHeight)
					{
						scroller.Target = scroller.Position + 10;
					}
					else
					{
						scroller.Target = contentHeight - panelHeight;
					}
				}
				scroller.Advance();
				scroller.Advance();
			}
		}

		public sealed override bool HandleKey(int action, int keyCode)
		{
			// keyCode -2 drives scrollKeys[1] and -1 drives scrollKeys[0]. Each flag is true while
			// action is 0 and cleared on any other action. The key still goes to the base class.
			if (keyCode == -2)
			{
				scrollKeys[1] = action == 0;
			}
			else if (keyCode == -1)
			{
				scrollKeys[0] = action == 0;
			}
			return base.HandleKey(action, keyCode);
		}

		/// <summary>
		/// Acts only on a command with code 0, and only when an input field exists. Empty text
		/// shows GameMessageHub text 506 as an alert and leaves the panel open. Otherwise it writes
		/// the bytes 1 and 9, the questionId from the command's Data and the text, hands the writer
		/// to GameClient.Outbox and dismisses the panel.
		/// </summary>
		public void Receive(object data)
		{
			MenuCommand command = (MenuCommand)((object[])data)[0];
			if (command.Code != 0)
			{
				return;
			}
			if (input != null)
			{
				string text = input.GetText();
				if (java.lang.String.instancehelper_length(text) == 0)
				{
					AlertBox.ShowCommand(GameMessageHub.GetText(506), true);
					return;
				}
				int id = ((java.lang.Integer)command.Data).intValue();
				MessageWriter writer = new MessageWriter(122);
				try
				{
					writer.c().writeByte(1);
					writer.c().writeByte(9);
					writer.c().writeInt(id);
					writer.c().writeUTF(text);
				}
				catch (System.Exception ex)
				{
					if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
					{
						throw;
					}
				}
				GameClient.Outbox.a(writer);
				writer.d();
				Dismiss();
			}
		}
	}
}
