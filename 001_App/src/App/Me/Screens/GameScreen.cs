/*
 * Runs one screen of a widget UI: a main container, a popup list shared by all screens, an
 * optional options menu and three footer soft keys. Key and pointer input go to the topmost layer
 * chosen by GetActiveContainer, which checks the options menu, then the active popup, then the
 * main container. When a layer has no command, input falls back to the screen's Left, Middle or
 * Right commands. Each frame, Update advances widget and timer animations, and Render clears the
 * canvas and paints content, popups, menu, status label and menu bar. PushScreen installs the
 * screen on BaseCanvas and can save the previous screen on a static stack that PopScreen unwinds.
 */
using App.Widgets.Animation;
using game.platform;
using IKVM.Runtime;
using java.util;
using vn.me.Callbacks;
using vn.me.core;
using vn.me.Input;
using vn.me.Ui;

namespace App.Me.Screens
{
	/// <summary>
	/// Popups, the status label, the bar image and the animation list are static, so every screen
	/// instance shares them. The main container, options menu and soft keys belong to each
	/// instance.
	/// </summary>
	public class GameScreen : java.lang.Object, IGameScreen, IDataCallback
	{
		public static void InitStatics()
		{
		}

		/// <summary>
		/// Switches to this screen without saving the current one; i is the offset direction passed
		/// to PushScreen. Exceptions that map to java.lang.Exception are swallowed here, and any
		/// others are rethrown.
		/// </summary>
		public void Navigate(int i)
		{
			try
			{
				this.PushScreen(i, false);
			}
			catch (System.Exception ex)
			{
				if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Takes x out of the shared popup list and moves focus to the new top popup if one
		/// remains, otherwise to the main container's default focus. With no main container, the
		/// active popup is cleared but nothing is focused.
		/// </summary>
		public void RemovePopup(AlertBox x)
		{
			if (x != null && popups != null && !popups.isEmpty())
			{
				popups.removeElement(x);
				if (popups.isEmpty())
				{
					ActivePopup = null;
					if (this.MainContainer != null)
					{
						this.MainContainer.GetDefaultFocus().Focus();
						return;
					}
				}
				else
				{
					(ActivePopup = (AlertBox)popups.lastElement()).GetDefaultFocus().Focus();
				}
			}
		}

		/// <summary>
		/// With null, pops the most recently saved screen and switches to it; with an empty stack
		/// nothing happens. With a screen, switches to it directly and leaves the stack alone. Both
		/// use direction -1, which PushScreen turns into OffsetLeft.
		/// </summary>
		public static void PopScreen(GameScreen v)
		{
			if (v == null)
			{
				if (!screenStack.empty())
				{
					((GameScreen)screenStack.pop()).Navigate(-1);
					return;
				}
			}
			else
			{
				v.Navigate(-1);
			}
		}

		/// <summary>
		/// Makes this the current screen. When it is not already current, i sets the starting
		/// offset of the main container (-1 left, 1 right, anything else none), and b asks to save
		/// the current screen on the stack.
		/// </summary>
		public void PushScreen(int i, bool b)
		{
			if (BaseCanvas.GetScreen() != (object)this)
			{
				if (i == -1)
				{
					this.OffsetLeft();
				}
				else if (i == 1)
				{
					this.OffsetRight();
				}
				if (b)
				{
					GameScreen current = (GameScreen)BaseCanvas.GetScreen();
					if (screenStack.empty() || screenStack.peek() != (object)current || java.lang.String.instancehelper_equals(((GameScreen)screenStack.peek()).Title, current.Title))
					{
						// An open options menu is closed on the outgoing screen before it is
						// saved, so it comes back without the menu.
						if (current.OptionsMenu != null)
						{
							current.CloseOptions();
						}
						screenStack.push(current);
					}
				}
			}
			// Drawing caches are cleared on every call, even when this screen was already current.
			CachedDrawing.ClearCaches();
			BaseCanvas.SetScreen(this);
			if (popups != null && !popups.isEmpty())
			{
				// Popups outlive screen switches, so any that are no longer showing are dropped
				// here. The walk runs from the end so that removals don't shift entries still to
				// be visited. It reuses i, whose direction value is no longer needed.
				for (i = popups.size() - 1; i >= 0; i--)
				{
					if (!((AlertBox)popups.elementAt(i)).showing)
					{
						this.RemovePopup((AlertBox)popups.elementAt(i));
					}
				}
			}
		}

		/// <summary>
		/// Moves focus to x within the active popup, or within the main container when no popup is
		/// open. With neither, nothing changes.
		/// </summary>
		public void SetFocus(Widget x)
		{
			Container root = (ActivePopup != null) ? ActivePopup : this.MainContainer;
			if (root != null)
			{
				Widget previous = root.GetFocusedWidget(true);
				// The root itself is returned when nothing inside it is focused, and the root is
				// not unfocused.
				if (previous != root)
				{
					previous.SetFocused(false);
				}
				x.SetFocused(true);
				// Every Container ancestor of x records x as its FirstFocusable.
				for (Widget parent = x.Parent; parent != null; parent = parent.Parent)
				{
					if (parent is Container)
					{
						((Container)parent).FirstFocusable = x;
					}
				}
				if (previous != null)
				{
					previous.OnEntered();
				}
				// child trails one level below parent, so each scrollable ancestor scrolls to show
				// the bounds of its own direct child rather than those of x.
				Widget child = x;
				for (Widget parent = child.Parent; parent != null; parent = parent.Parent)
				{
					if (parent.IsScrollable() && parent is Container)
					{
						((Container)parent).ScrollIntoView(child.X2, child.Y2, child.Width, child.Height);
					}
					child = parent;
				}
				x.NotifyListener();
			}
		}

		/// <summary>
		/// Stores the main container's focused widget as the popup's Owner and unfocuses it, then
		/// stacks x on top as the active popup. Focus goes to x.FirstFocusable, else its first
		/// child, else x itself. MainContainer must already exist.
		/// </summary>
		public void ShowPopup(AlertBox x)
		{
			if (popups == null)
			{
				popups = new Vector();
			}
			x.Owner = this.MainContainer.GetFocusedWidget(true);
			if (x.Owner != this.MainContainer)
			{
				x.Owner.SetFocused(false);
			}
			popups.addElement(x);
			ActivePopup = x;
			if (x.FirstFocusable != null)
			{
				x.FirstFocusable.Focus();
				return;
			}
			if (x.Children.Length > 0)
			{
				x.Children[0].Focus();
				return;
			}
			x.Focus();
		}

		/// <summary>
		/// Opens the options menu with items v and start index i. If the menu is already open, it
		/// swaps in the new items and flags the selection as changed. An empty v does nothing.
		/// </summary>
		public void ShowOptions(Vector v, int i)
		{
			if (!v.isEmpty())
			{
				if (this.OptionsMenu == null)
				{
					this.OptionsMenu = new ListMenu();
					// Detail keeps the widget that was focused before the menu opened, which
					// CloseOptions refocuses.
					this.OptionsMenu.Detail = this.MainContainer.GetFocusedWidget(true);
					this.OptionsMenu.SetItems(v, i);
					this.MainContainer.AddChild(this.OptionsMenu);
					this.OptionsMenu.Focus();
					return;
				}
				this.OptionsMenu.SetItems(v, i);
				this.OptionsMenu.selectionChanged = true;
			}
		}

		/// <summary>
		/// Drops every popup at once and returns focus to the main container. It does this only
		/// when a main container exists and the list is non-empty.
		/// </summary>
		public void ClearPopups()
		{
			if (this.MainContainer != null && popups != null && !popups.isEmpty())
			{
				popups.removeAllElements();
				ActivePopup = null;
				this.MainContainer.GetDefaultFocus().Focus();
			}
		}

		public void CloseActivePopup()
		{
			this.RemovePopup(ActivePopup);
		}

		/// <summary>
		/// Only when b is true does the screen get a full-screen main container and three footer
		/// soft keys. Otherwise MainContainer stays null, and most methods then skip their work.
		/// </summary>
		public GameScreen(bool b)
		{
			this.IsPaused = false;
			this.hasSoftKeys = false;
			if (b)
			{
				Container.EnsureInitialized2();
				this.MainContainer = new Container(0, 0, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight);
				this.hasSoftKeys = true;
				GameScreen.CreateBarImage();
				this.leftKey = new Widget();
				// The footer is split into thirds. On a 240-pixel-wide screen the keys start at x
				// 0, 80 and (240 << 1) / 3 = 160, each 80 wide.
				this.leftKey.SetBounds(0, BaseCanvas.ScreenHeight - Theme.FooterHeight, BaseCanvas.ScreenWidth / 3, Theme.FooterHeight);
				this.middleKey = new Widget();
				this.middleKey.SetBounds(BaseCanvas.ScreenWidth / 3, BaseCanvas.ScreenHeight - Theme.FooterHeight, BaseCanvas.ScreenWidth / 3, Theme.FooterHeight);
				this.rightKey = new Widget();
				this.rightKey.SetBounds((BaseCanvas.ScreenWidth << 1) / 3, BaseCanvas.ScreenHeight - Theme.FooterHeight, BaseCanvas.ScreenWidth / 3, Theme.FooterHeight);
				// Codes 0, 1 and 2 come back through Receive, which replays them as key codes -6,
				// -5 and -7.
				this.leftKey.SelectCommand = new MenuCommand(0, "", this);
				this.middleKey.SelectCommand = new MenuCommand(1, "", this);
				this.rightKey.SelectCommand = new MenuCommand(2, "", this);
				// The soft keys are hit-tested by the pointer methods only and never take focus.
				this.leftKey.Focusable = false;
				this.middleKey.Focusable = false;
				this.rightKey.Focusable = false;
			}
			this.DefaultFont = Fonts.TextRenderer;
		}

		public virtual bool HandleKey(int i1, int i2)
		{
			// The status label command's Data holds an Integer key code. That key is consumed
			// whatever i1 is, but the command is dispatched only when i1 is 1.
			if (StatusLabel != null && StatusLabel.SelectCommand != null && i2 == ((java.lang.Integer)StatusLabel.SelectCommand.Data).intValue())
			{
				if (i1 == 1)
				{
					StatusLabel.SelectCommand.Dispatch(new MenuCommand[]
					{
						StatusLabel.SelectCommand
					});
				}
				return true;
			}
			// While the options menu is open, -5 is not handled here and falls through to the menu
			// as the active container.
			if (i1 == 1 && i2 == -5 && this.OptionsMenu == null)
			{
				this.OnSelect(this.GetActiveContainer());
				return true;
			}
			// -6 and -7 are always consumed, but their soft-key handlers run only when i1 is 0.
			if (i2 == -6)
			{
				if (i1 == 0)
				{
					this.OnLeftSoftKey(this.GetActiveContainer());
				}
				return true;
			}
			if (i2 == -7)
			{
				if (i1 == 0)
				{
					this.OnRightSoftKey(this.GetActiveContainer());
				}
				return true;
			}
			// Any other key goes to the topmost layer; false means no layer exists or the layer
			// declined the key.
			Container et;
			if ((et = this.GetActiveContainer()) != null)
			{
				return et.HandleKey(i1, i2);
			}
			return false;
		}

		public virtual void SetTitle(string str)
		{
		}

		/// <summary>
		/// Searches outward for a command: the focused widget's left command, then the container's
		/// LeftCommand, then the screen's LeftCommand. The first one found is dispatched with
		/// itself and its source. The screen-level fallback is skipped while a popup or the options
		/// menu is open.
		/// </summary>
		private void OnLeftSoftKey(Container x)
		{
			if (x != null)
			{
				Widget es;
				if ((es = x.GetFocusedWidget(true)) != null)
				{
					// The focused widget is disarmed even when it has no left command.
					es.Armed = false;
					MenuCommand ew;
					if ((ew = es.GetLeftCommand()) != null)
					{
						ew.Dispatch(new object[]
						{
							ew,
							es
						});
						return;
					}
				}
				if (x.LeftCommand != null)
				{
					x.LeftCommand.Dispatch(new object[]
					{
						x.LeftCommand,
						x
					});
					return;
				}
			}
			if (ActivePopup == null && this.OptionsMenu == null && this.LeftCommand != null)
			{
				this.LeftCommand.Dispatch(new object[]
				{
					this.LeftCommand,
					this.leftKey
				});
			}
		}

		/// <summary>
		/// Paints the layers in stacking order: main content, then popups from oldest to newest,
		/// then the options menu on top.
		/// </summary>
		public virtual void Update2()
		{
			if (this.MainContainer != null)
			{
				this.MainContainer.Paint();
			}
			if (popups != null && !popups.isEmpty())
			{
				int num = popups.size();
				for (int i = 0; i < num; i++)
				{
					// The bound is rechecked on each pass, so a list that shrank during painting
					// is not read past its end.
					if (i < popups.size())
					{
						((AlertBox)popups.elementAt(i)).Paint();
					}
				}
			}
			if (this.OptionsMenu != null)
			{
				this.OptionsMenu.Paint();
			}
		}

		/// <summary>
		/// Builds the shared bar image only while it is null. The image is screen-wide and one row
		/// high, filled from DisabledColor and DarkColor, with a black line at y 0 and a
		/// DividerColor line at y 1.
		/// </summary>
		private static void CreateBarImage()
		{
			if (BarImage == null)
			{
				(BarImage = DriverManager.imageFactory.createImage(BaseCanvas.ScreenWidth, Theme.RowHeight)).beginGraphics();
				IGraphics graphics = BarImage.getGraphics2();
				// Fill caching is switched off just for this one fill.
				CachedDrawing.FillCacheEnabled = false;
				CachedDrawing.FillBackground(graphics, Theme.DisabledColor, Theme.DarkColor, BaseCanvas.ScreenWidth, Theme.RowHeight, BaseCanvas.ScreenWidth, 10 + Theme.RowHeight);
				CachedDrawing.FillCacheEnabled = true;
				graphics.setColor(0);
				graphics.drawLine(0, 0, BaseCanvas.ScreenWidth, 0);
				graphics.setColor(Theme.DividerColor);
				graphics.drawLine(0, 1, BaseCanvas.ScreenWidth, 1);
				BarImage.endGraphics();
			}
		}

		public void AddWidget(Widget x)
		{
			if (this.MainContainer != null)
			{
				this.MainContainer.AddChild(x);
			}
		}

		/// <summary>
		/// Uses the same outward search as OnLeftSoftKey with select commands. An open options menu
		/// is closed before a widget or container command is dispatched, and the screen's
		/// MiddleCommand is blocked only by a popup.
		/// </summary>
		private void OnSelect(Container x)
		{
			if (x != null)
			{
				Widget es;
				if ((es = x.GetFocusedWidget(true)) != null)
				{
					es.Armed = false;
					MenuCommand ew;
					if ((ew = es.GetSelectCommand()) != null)
					{
						if (this.OptionsMenu != null)
						{
							// Logs this screen's string form and a fixed message before closing
							// the menu.
							java.lang.System.@out.println(new java.lang.StringBuilder().append(java.lang.Object.instancehelper_toString(this)).append("Hide menu khi focus").toString());
							this.CloseOptions();
						}
						ew.Dispatch(new object[]
						{
							ew,
							es
						});
						return;
					}
				}
				if (x.SelectCommand != null)
				{
					if (this.OptionsMenu != null)
					{
						this.CloseOptions();
					}
					x.SelectCommand.Dispatch(new object[]
					{
						x.SelectCommand,
						x
					});
					return;
				}
			}
			if (ActivePopup == null && this.MiddleCommand != null)
			{
				this.MiddleCommand.Dispatch(new object[]
				{
					this.MiddleCommand,
					this.middleKey
				});
			}
		}

		/// <summary>
		/// Starts the main container one screen width to the left of the visible area; on a
		/// 240-wide screen its X2 becomes -240.
		/// </summary>
		private void OffsetLeft()
		{
			if (this.MainContainer != null)
			{
				this.MainContainer.X2 = -BaseCanvas.ScreenWidth;
			}
		}

		public void RemoveWidget(Widget x)
		{
			if (this.MainContainer != null)
			{
				this.MainContainer.RemoveChild(x);
			}
		}

		/// <summary>
		/// Mirrors OnLeftSoftKey with right commands. At screen level, only an open popup blocks
		/// RightCommand; the options menu does not.
		/// </summary>
		private void OnRightSoftKey(Container x)
		{
			if (x != null)
			{
				Widget es;
				if ((es = x.GetFocusedWidget(true)) != null)
				{
					es.Armed = false;
					MenuCommand ew;
					if ((ew = es.GetRightCommand()) != null)
					{
						ew.Dispatch(new object[]
						{
							ew,
							es
						});
						return;
					}
				}
				if (x.RightCommand != null)
				{
					x.RightCommand.Dispatch(new object[]
					{
						x.RightCommand,
						x
					});
					return;
				}
			}
			if (ActivePopup == null && this.RightCommand != null)
			{
				this.RightCommand.Dispatch(new object[]
				{
					this.RightCommand,
					this.rightKey
				});
			}
		}

		/// <summary>
		/// Starts the main container one screen width to the right.
		/// </summary>
		private void OffsetRight()
		{
			this.MainContainer.X2 = BaseCanvas.ScreenWidth;
		}

		public virtual void PaintBackground()
		{
			BaseCanvas.Graphics.setColor(Theme.PanelColor);
			BaseCanvas.Graphics.fillRect(0, 0, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight);
		}

		/// <summary>
		/// Removes the options menu and refocuses the widget that was focused when it opened,
		/// provided that widget is still visible and no popup is open. The null left in OptionsMenu
		/// is how the other methods tell that the menu is closed.
		/// </summary>
		public void CloseOptions()
		{
			this.MainContainer.RemoveChild(this.OptionsMenu);
			if (this.OptionsMenu != null && this.OptionsMenu.Detail != null && this.OptionsMenu.Detail.Visible && ActivePopup == null)
			{
				this.OptionsMenu.Detail.Focus();
			}
			this.OptionsMenu = null;
		}

		/// <summary>
		/// Returns the layer that receives input, or null when none exists.
		/// </summary>
		public Container GetActiveContainer()
		{
			Container et = null;
			if (this.OptionsMenu != null)
			{
				et = this.OptionsMenu;
			}
			else if (ActivePopup != null)
			{
				et = ActivePopup;
			}
			else if (this.MainContainer != null)
			{
				et = this.MainContainer;
			}
			return et;
		}

		public GameScreen() : this(false)
		{
		}

		/// <summary>
		/// Re-fits the main container and the soft keys to the current canvas size. It then forces
		/// the shared bar image to be rebuilt at the current width.
		/// </summary>
		public virtual void Show()
		{
			if (this.MainContainer != null)
			{
				this.MainContainer.Width = BaseCanvas.ScreenWidth;
				this.MainContainer.Height = BaseCanvas.ScreenHeight;
				if (this.hasSoftKeys)
				{
					this.leftKey.Width = (this.middleKey.Width = (this.rightKey.Width = BaseCanvas.ThirdWidth));
					this.leftKey.Height = (this.middleKey.Height = (this.rightKey.Height = BaseCanvas.ThirdWidth));
					this.middleKey.X2 = BaseCanvas.ThirdWidth;
					this.rightKey.X2 = BaseCanvas.TwoThirdsWidth;
					this.leftKey.Y2 = (this.middleKey.Y2 = (this.rightKey.Y2 = BaseCanvas.ScreenHeight - Theme.FooterHeight));
				}
			}
			BarImage = null;
			GameScreen.CreateBarImage();
		}

		/// <summary>
		/// Resets the translation to the origin and clips to the full screen, then paints from back
		/// to front.
		/// </summary>
		public virtual void Render()
		{
			try
			{
				IGraphics graphics = BaseCanvas.Graphics;
				graphics.translate(-graphics.getTranslateX(), -BaseCanvas.Graphics.getTranslateY());
				BaseCanvas.Graphics.setClip(0, 0, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight);
				this.PaintBackground();
				this.Update2();
				if (this.StatusText != null)
				{
					Theme.DrawTitleBar(this.StatusText);
				}
				if (StatusLabel != null)
				{
					StatusLabel.Paint();
				}
				if (this.hasSoftKeys)
				{
					Theme.DrawMenuBar(this);
				}
				// Each timer in the shared list whose Stopped is true is started under a clip that
				// excludes the footer. The full clip is restored after the loop.
				for (int j = 0; j < Animations.size(); j++)
				{
					AnimationTimer timer = (AnimationTimer)Animations.elementAt(j);
					if (timer != null && timer.Stopped)
					{
						BaseCanvas.Graphics.setClip(0, 0, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight - Theme.FooterHeight);
						timer.Start();
					}
				}
				BaseCanvas.Graphics.setClip(0, 0, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight);
			}
			catch (System.Exception ex)
			{
				if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.Unused) == null)
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Advances animation for the main container, the active popup and the status label, then
		/// the shared timers.
		/// </summary>
		public virtual void Update()
		{
			if (this.MainContainer != null)
			{
				this.MainContainer.Animate();
			}
			if (ActivePopup != null)
			{
				ActivePopup.Animate();
			}
			if (StatusLabel != null)
			{
				StatusLabel.Animate();
			}
			// Timers whose Stopped is true are ticked with the current time and kept, and the rest
			// are removed. The index advances only when an entry stays, because a removal shifts
			// the next entry into the same slot.
			int num = 0;
			while (num < Animations.size())
			{
				AnimationTimer timer = (AnimationTimer)Animations.elementAt(num);
				if (timer != null && timer.Stopped)
				{
					timer.Tick(java.lang.System.currentTimeMillis());
				}
				if (timer.Stopped)
				{
					num++;
				}
				else
				{
					Animations.removeElement(timer);
				}
			}
		}

		/// <summary>
		/// A press on a soft key only arms it, and PointerReleased fires it. Other presses go to
		/// the active layer.
		/// </summary>
		public virtual void PointerPressed(int i1, int i2)
		{
			if (this.leftKey != null && this.leftKey.ContainsPoint(i1, i2))
			{
				this.leftKey.Armed = true;
				return;
			}
			if (this.middleKey != null && this.middleKey.ContainsPoint(i1, i2))
			{
				this.middleKey.Armed = true;
				return;
			}
			if (this.rightKey != null && this.rightKey.ContainsPoint(i1, i2))
			{
				this.rightKey.Armed = true;
				return;
			}
			Container et;
			if ((et = this.GetActiveContainer()) != null)
			{
				et.HandlePointerPressed(i1, i2);
				// A press outside an open options menu calls ListMenu.RefreshCanvas.
				if (this.OptionsMenu != null && !this.OptionsMenu.ContainsPoint(i1, i2))
				{
					ListMenu.RefreshCanvas();
				}
			}
		}

		/// <summary>
		/// A captured widget receives every drag. Otherwise the focused widget of the popup, the
		/// options menu or the main container gets it. This checks the popup before the menu, which
		/// is the reverse of GetActiveContainer.
		/// </summary>
		public virtual void PointerDragged(int i1, int i2)
		{
			if (this.CapturedWidget == null)
			{
				Widget es = null;
				if (ActivePopup != null)
				{
					es = ActivePopup.GetFocusedWidget(true);
				}
				else if (this.OptionsMenu != null)
				{
					es = this.OptionsMenu.GetFocusedWidget(true);
				}
				else if (this.MainContainer != null)
				{
					es = this.MainContainer.GetFocusedWidget(true);
				}
				if (es != null)
				{
					es.HandlePointerDragged(i1, i2);
				}
				return;
			}
			this.CapturedWidget.HandlePointerDragged(i1, i2);
		}

		/// <summary>
		/// A soft key fires only if a press armed it and the release lands inside it. Otherwise a
		/// captured widget takes the release and capture ends; failing that, the active layer's
		/// focused widget does.
		/// </summary>
		public virtual void PointerReleased(int i1, int i2)
		{
			if (this.leftKey != null && this.leftKey.Armed && this.leftKey.ContainsPoint(i1, i2))
			{
				this.leftKey.Armed = false;
				this.OnLeftSoftKey(this.GetActiveContainer());
				return;
			}
			if (this.middleKey != null && this.middleKey.Armed && this.middleKey.ContainsPoint(i1, i2))
			{
				this.middleKey.Armed = false;
				this.OnSelect(this.GetActiveContainer());
				return;
			}
			if (this.rightKey != null && this.rightKey.Armed && this.rightKey.ContainsPoint(i1, i2))
			{
				this.rightKey.Armed = false;
				this.OnRightSoftKey(this.GetActiveContainer());
				return;
			}
			if (this.CapturedWidget != null)
			{
				this.CapturedWidget.HandlePointerReleased(i1, i2);
				this.CapturedWidget = null;
				return;
			}
			Container et;
			if ((et = this.GetActiveContainer()) != null)
			{
				et.GetFocusedWidget(true).HandlePointerReleased(i1, i2);
			}
		}

		/// <summary>
		/// Sends key i to a focused TextField in the active popup, or in the main container when no
		/// popup is open. In the main container, positive codes otherwise go to the input box when
		/// no options menu is open. Every other case returns false.
		/// </summary>
		public virtual bool IsKeyPressed(int i)
		{
			Widget es;
			if (ActivePopup != null)
			{
				if ((es = ActivePopup.GetFocusedWidget(true)) is TextField)
				{
					return es.HandleKey(0, i);
				}
			}
			else if (this.MainContainer != null)
			{
				if ((es = this.MainContainer.GetFocusedWidget(true)) is TextField)
				{
					return es.HandleKey(0, i);
				}
				if (this.InputBox != null && ActivePopup == null && this.OptionsMenu == null && i > 0)
				{
					return this.InputBox.HandleKey(0, i);
				}
			}
			return false;
		}

		/// <summary>
		/// Resets the active popup's Focused flag before focusing it again.
		/// </summary>
		public virtual void Hide()
		{
			if (ActivePopup != null)
			{
				((Widget)ActivePopup).Focused = false;
				ActivePopup.Focus();
			}
		}

		public void AddTextInput(TextField x)
		{
			this.MainContainer.HandleItemSelection(x);
		}

		/// <summary>
		/// Replaces the shared status label with one showing str, full-width and one title bar
		/// high. StyleVariant 0 keeps the default font, and any other value uses TextRenderer. Y2
		/// is set to minus its height, so the label starts just above the top edge.
		/// </summary>
		public static void ShowAlert(string str)
		{
			if ((sbyte)Theme.StyleVariant == 0)
			{
				StatusLabel = new ScrollingLabel(str);
			}
			else
			{
				ScrollingLabel.InitializeStatics();
				StatusLabel = new ScrollingLabel(str, Fonts.TextRenderer);
			}
			StatusLabel.Margin = Theme.IconPadding;
			StatusLabel.BackgroundStyle = 1;
			StatusLabel.ScrollShift = 1;
			StatusLabel.SetBounds(0, 0, BaseCanvas.ScreenWidth, Theme.TitleBarHeight);
			StatusLabel.Y2 = -StatusLabel.Height;
			StatusLabel.UpdateTextLength();
		}

		/// <summary>
		/// Builds a hidden, footer-high text field that sits one footer above the bottom. Its
		/// commands -2 and -3, and its listener events, come back to this screen's Receive.
		/// </summary>
		public void CreateInputBox()
		{
			TextField.InitStatics();
			this.InputBox = new TextField(0, BaseCanvas.ScreenHeight - 2 * Theme.FooterHeight, BaseCanvas.ScreenWidth, Theme.FooterHeight);
			MenuCommand.StaticInit();
			this.InputBox.SelectCommand = new MenuCommand(-2, ImageItem.GetLocalizedText(1), this);
			MenuCommand.StaticInit();
			this.InputBox.LeftCommand = new MenuCommand(-3, ImageItem.GetLocalizedText(16), this);
			this.InputBox.Visible = false;
			this.InputBox.Listener = this;
		}

		/// <summary>
		/// obj is an object array whose first element is the MenuCommand; its Code selects the
		/// action, and unknown codes are ignored.
		/// </summary>
		public virtual void Receive(object obj)
		{
			int code = ((MenuCommand)((object[])obj)[0]).Code;
			switch (code)
			{
			// -6 syncs the input box with its text: an empty box inside the container is hidden
			// and removed, and a non-empty box outside it is shown and focused. If that text is
			// exactly "*", a ChooserScreen opens for the box and the star is deleted.
			case -6:
				if (java.lang.String.instancehelper_length(this.InputBox.GetText()) == 0 && this.MainContainer.ContainsChild(this.InputBox))
				{
					this.InputBox.Visible = false;
					this.RemoveWidget(this.InputBox);
					return;
				}
				if (java.lang.String.instancehelper_length(this.InputBox.GetText()) > 0 && !this.MainContainer.ContainsChild(this.InputBox))
				{
					this.InputBox.Visible = true;
					this.AddWidget(this.InputBox);
					this.InputBox.Focus();
					if (java.lang.String.instancehelper_equals("*", this.InputBox.Text))
					{
						ChooserScreen.InitSelectionStatics();
						new ChooserScreen(this.InputBox).Activate(false);
						this.InputBox.Backspace();
					}
				}
				return;
			case -5:
				ChooserScreen.InitSelectionStatics();
				new ChooserScreen(this.InputBox).Activate(false);
				return;
			// -3 opens an options menu offering commands -5 and -4, with the first one selected.
			case -3:
			{
				Vector vector = new Vector(2);
				MenuCommand.StaticInit();
				vector.addElement(new MenuCommand(-5, ImageItem.GetLocalizedText(17), this));
				MenuCommand.StaticInit();
				vector.addElement(new MenuCommand(-4, ImageItem.GetLocalizedText(2), this));
				this.ShowOptions(vector, 0);
				return;
			}
			// -2 sets the trimmed text as the title only when that text is non-empty. Both -2 and
			// -4 then remove, clear and hide the box.
			case -2:
			case -4:
				if (code == -2)
				{
					string text = java.lang.String.instancehelper_trim(this.InputBox.GetText());
					if (java.lang.String.instancehelper_length(text) > 0)
					{
						this.SetTitle(text);
					}
				}
				this.RemoveWidget(this.InputBox);
				this.InputBox.SetText("");
				this.InputBox.Visible = false;
				return;
			// The soft-key codes are replayed as key events with i1 set to 1: 0 as -6, 1 as -5 and
			// 2 as -7.
			case 0:
				this.HandleKey(1, -6);
				return;
			case 1:
				this.HandleKey(1, -5);
				return;
			case 2:
				this.HandleKey(1, -7);
				return;
			default:
				return;
			}
		}

		static GameScreen()
		{
			// The stack and the animation list are created once and shared by all screens.
			screenStack = new Stack();
			Animations = new Vector();
		}

		private static Stack screenStack;

		public string Title;

		public MenuCommand LeftCommand;

		public MenuCommand MiddleCommand;

		public MenuCommand RightCommand;

		private Widget leftKey;

		private Widget middleKey;

		private Widget rightKey;

		/// <summary>
		/// Show rebuilds it; CreateBarImage does nothing while it is non-null.
		/// </summary>
		public static IImage BarImage;

		public TextField InputBox;

		public ListMenu OptionsMenu;

		public Container MainContainer;

		public bool IsPaused;

		public RichText DefaultFont;

		/// <summary>
		/// When set, drags and the next release go only to this widget, and PointerReleased clears
		/// it.
		/// </summary>
		public Widget CapturedWidget;

		/// <summary>
		/// The newest entry of popups, or null when the list is empty.
		/// </summary>
		public static AlertBox ActivePopup;

		/// <summary>
		/// ShowPopup creates this lazily; the newest popup is at the end.
		/// </summary>
		private static Vector popups;

		public static ScrollingLabel StatusLabel;

		public static Vector Animations;

		/// <summary>
		/// True only when the constructor built the soft keys; it gates their layout and the
		/// menu-bar drawing.
		/// </summary>
		private bool hasSoftKeys;

		public string StatusText;
	}
}
