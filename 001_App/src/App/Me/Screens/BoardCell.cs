/*
 * Defines a focusable label drawn as a button through Theme, with a Kind that selects its
 * behaviour. Kind 0 is plain, Kind 1 toggles its own flag, and Kind 2 sets its flag while clearing
 * it on sibling BoardCells, as in a radio group. Kinds 1 and 2 get a select command that calls
 * back into Receive. NotifyListener and OnEntered swap image frames, padding and animation
 * depending on ImageMode.
 */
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
	[global::IKVM.Attributes.Implements(new string[] { "vn.me.Callbacks.IDataCallback" })]
	public class BoardCell : ScrollingLabel, IDataCallback
	{
		public int Kind;

		public bool toggled;

		public int normalColor = 16777215;

		public int focusColor = 16777215;

		public int selectedColor = 16777215;

		// A value of -1 means "leave the current frame". ResetState clears focusFrame and sets
		// idleFrame to 4.
		private int focusFrame = -1;

		private int idleFrame = -1;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void ResetStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BoardCell(int kind)
			: this("")
		{
			this.Kind = kind;
			if (kind == 1 || kind == 2)
			{
				// The cell registers itself as the command's data callback, which is how Receive
				// is reached.
				this.SelectCommand = new MenuCommand(0, ImageItem.GetLocalizedText(7), (IDataCallback)this);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BoardCell(string text)
			: base(text)
		{
			this.Kind = 0;
			this.toggled = false;
			this.normalColor = 16777215;
			this.focusColor = 16777215;
			this.selectedColor = 16777215;
			this.focusFrame = -1;
			this.idleFrame = -1;
			this.Focusable = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BoardCell()
			: this(0)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BoardCell(string text, RichText richText)
			: base(text, richText)
		{
			this.Kind = 0;
			this.toggled = false;
			this.normalColor = 16777215;
			this.focusColor = 16777215;
			this.selectedColor = 16777215;
			this.focusFrame = -1;
			this.idleFrame = -1;
			this.Focusable = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PaintBackground()
		{
			Theme.DrawButtonBackground(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PaintContent()
		{
			base.PaintContent();
			Theme.DrawButtonContent(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal sealed override void PaintOverlay()
		{
			Theme.DrawButtonBorder(this);
		}

		public void ResetState()
		{
			this.focusFrame = -1;
			this.idleFrame = 4;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void NotifyListener()
		{
			base.NotifyListener();
			// Modes 1 and 4 switch to focusFrame only when it was set. Mode 4 also starts
			// animating.
			if (this.ImageMode == 1 && this.focusFrame >= 0)
			{
				this.ImageFrame = this.focusFrame;
			}
			if (this.ImageMode == 4 && this.focusFrame >= 0)
			{
				this.ImageFrame = this.focusFrame;
				this.Animated = true;
			}
			if (this.Kind == 1 || this.Kind == 2)
			{
				// Toggle and radio cells with an image show frame 1 with padding 1, and OnEntered
				// restores frame 0 with padding 0.
				if (this.Image != null)
				{
					this.ImageFrame = 1;
					base.Padding = 1;
				}
			}
			if (this.ImageMode == 2 || this.ImageMode == 3)
			{
				this.Animated = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override void OnEntered()
		{
			base.OnEntered();
			if (this.Kind == 1 || this.Kind == 2)
			{
				if (this.Image != null)
				{
					this.ImageFrame = 0;
					base.Padding = 0;
				}
			}
			if (this.ImageMode == 1 && this.idleFrame >= 0)
			{
				this.ImageFrame = this.idleFrame;
			}
			if (this.ImageMode == 4 && this.idleFrame >= 0)
			{
				this.ImageFrame = this.idleFrame;
				this.Animated = false;
			}
			if (this.ImageMode == 2 || this.ImageMode == 3)
			{
				this.Animated = false;
				// Modes 2 and 3 stop animating and fall back to frame 0 when idleFrame is unset.
				this.ImageFrame = ((this.idleFrame != -1) ? this.idleFrame : 0);
			}
		}

		public void Receive(object data)
		{
			if (this.Kind == 1)
			{
				// Each call flips a Kind 1 cell, so two selections restore its original state.
				this.toggled = (!this.toggled);
			}
			// A Kind 2 cell that is already set does nothing, so it cannot be cleared by selecting
			// it again.
			if (this.Kind == 2 && !this.toggled)
			{
				// The parent must be an AlertBox, or the cast throws. Every other BoardCell among
				// its children is cleared before this one is set.
				AlertBox group = (AlertBox)this.Parent;
				int index = group.Children.Length;
				while (--index >= 0)
				{
					if (this != group.Children[index] && group.Children[index] is BoardCell)
					{
						((BoardCell)group.Children[index]).toggled = false;
					}
				}
				this.toggled = true;
			}
		}

		[global::IKVM.Attributes.HideFromJava]
		static BoardCell()
		{
			ScrollingLabel.InitializeStatics();
		}
	}
}
