/*
 * Shows popups on the current GameScreen. Most static helpers funnel into ShowFull, ShowTimed or
 * ShowCommand, which build a MessageBox with a mode of 0, 2 or 1 and call Activate. OpenDialog and
 * OpenChoiceDialog build a SelectionPanel instead. Activate can first remove the active non-modal
 * popup, which lets a new message replace an old one. TextInputListener copies text from a
 * platform text box into a TextField when the confirming command is chosen, then returns to the
 * canvas.
 */
using System;
using System.Runtime.CompilerServices;
using game.platform;
using java.lang;
using javax.microedition.lcdui;
using App.Me.Messaging;
using App.Widgets.Animation;
using vn.me.Callbacks;
using vn.me.Ui;
using vn.me.core;
using ImageItem = App.Widgets.Animation.ImageItem;

namespace App.Me.Screens
{
	[global::IKVM.Attributes.SourceFile(null)]
	public class AlertBox : Container
	{
		public Widget Owner;

		public bool showing;

		public bool Modal;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void ResetDefaults()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ShowNotice()
		{
			// Shows localized text 22 through ShowTimed and replaces any non-modal popup.
			AlertBox.ShowDefaultNotice();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ShowSimple(string text)
		{
			AlertBox.ShowTimed(text, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Show(string text)
		{
			// Shows an OK-only message without replacing the current popup.
			AlertBox.ShowChoice(text, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ShowChoice(string text, bool replace)
		{
			// Despite its name, this offers only the OK command, placed in the middle slot.
			AlertBox.ShowFull(text, null, MenuCommand.OkInstance, null, replace);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ShowWithActions(string text, MenuCommand middle, MenuCommand right)
		{
			// Replaces the current non-modal popup, whereas ShowWithThreeActions stacks on top of
			// it.
			AlertBox.ShowFull(text, null, middle, right, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ShowWithThreeActions(string text, MenuCommand left, MenuCommand middle, MenuCommand right)
		{
			AlertBox.ShowFull(text, left, middle, right, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AlertBox(int x, int y, int width, int height)
			: base(x, y, width, height)
		{
			// Starts non-modal, so a later Activate with replace set may remove it.
			this.showing = false;
			this.Modal = false;
			this.Navigating = true;
			base.Padding = 3;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ShowFull(string text, MenuCommand left, MenuCommand middle, MenuCommand right, bool replace)
		{
			new MessageBox(text, left, middle, right, 0).Activate(replace);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Activate(bool replace)
		{
			// A modal active popup is never removed, and the new one is shown in addition to it.
			// The casts throw if the current screen is not a GameScreen.
			if (replace && GameScreen.ActivePopup != null && !GameScreen.ActivePopup.Modal)
			{
				((GameScreen)BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
			}
			((GameScreen)BaseCanvas.CurrentScreen).ShowPopup(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ShowTimed(string text, bool replace)
		{
			MessageBox.EnsureAssetsLoaded();
			// Mode 2 marks the boxes that CloseIfPending is allowed to dismiss.
			new MessageBox(text, null, MenuCommand.CancelInstance, null, 2).Activate(replace);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ShowCommand(string text, bool replace)
		{
			new MessageBox(text, null, MenuCommand.OkInstance, null, 1).Activate(replace);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dismiss()
		{
			((GameScreen)BaseCanvas.CurrentScreen).RemovePopup(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ShowDefaultNotice()
		{
			AlertBox.ShowTimed(ImageItem.GetLocalizedText(22), true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AlertBox()
			: this(0, 0, 0, 0)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void PaintOverlay()
		{
			base.PaintOverlay();
			Theme.DrawRoundedFrame(0, 0, this.Width, this.Height);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PaintBackground()
		{
			Theme.DrawPanelBackground(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool HandleKey(int code, int action)
		{
			// Reports every key as handled, whatever the base class returned.
			base.HandleKey(code, action);
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ShowCommandDefault(string text)
		{
			AlertBox.ShowCommand(text, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CloseIfPending()
		{
			// Dismisses the active popup only when it is a MessageBox created with mode 2, as
			// ShowTimed does. Any other popup is left alone.
			if (GameScreen.ActivePopup != null && GameScreen.ActivePopup is MessageBox && ((MessageBox)GameScreen.ActivePopup).Mode == 2)
			{
				GameScreen.ActivePopup.Dismiss();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SelectionPanel OpenDialog(string text, MenuCommand left, MenuCommand right, int mode)
		{
			// Static setup of SelectionPanel runs before it is constructed.
			SelectionPanel.InitializeStatics();
			// A null right command falls back to the shared cancel command.
			MenuCommand cancelCommand = ((right != null) ? right : MenuCommand.CancelInstance);
			SelectionPanel panel = new SelectionPanel(text, left, cancelCommand, mode);
			panel.Activate(true);
			return panel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SelectionPanel OpenChoiceDialog(string text, string[] options, int[] values, MenuCommand left, MenuCommand right)
		{
			SelectionPanel panel = new SelectionPanel(text, options, values, left, right);
			// Marking the panel modal keeps later Activate calls with replace set from removing
			// it.
			panel.Modal = true;
			panel.Activate(true);
			return panel;
		}

		[global::IKVM.Attributes.HideFromJava]
		static AlertBox()
		{
			Container.EnsureInitialized2();
		}
	}
	/// <summary>
	/// Handles commands from a native text box that edits a TextField.
	/// </summary>
	[global::IKVM.Attributes.SourceFile(null)]
	internal sealed class TextInputListener : global::java.lang.Object, global::javax.microedition.lcdui.CommandListener
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Synthetic)]
		private global::game.platform.ITextBox textBox;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Synthetic)]
		private TextField field;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TextInputListener(TextField field, global::game.platform.ITextBox textBox)
		{
			this.field = field;
			this.textBox = textBox;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void commandAction(global::javax.microedition.lcdui.Command command, global::javax.microedition.lcdui.Displayable displayable)
		{
			// Only the command labelled with localized text 6 copies the typed string into the
			// field. Every command returns to the canvas.
			if (global::java.lang.String.instancehelper_equals(command.getLabel(), ImageItem.GetLocalizedText(6)))
			{
				this.field.SetText(this.textBox.getString());
			}
			BaseCanvas.Instance.ShowCanvas();
		}
	}
}
