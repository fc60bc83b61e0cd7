/*
 * Routes incoming server messages by command number to alert popups, scrolling notices, event
 * records, a top-up list, or other handlers, reading each payload field by field in wire order.
 * Every branch sits inside a catch-all, so a malformed message is dropped quietly. GetInstance
 * lazily creates one shared instance, and Close clears shared caches, screens and lists before
 * showing a choice dialog.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using App.Battle;
using App.Buddy.Screens;
using App.Client;
using App.Contacts.Items;
using App.Dialogs;
using App.Dispatch;
using App.Game.Farm.Messages;
using App.Me.Messaging;
using App.Me.Screens;
using App.Screens;
using vn.me.Callbacks;

namespace Game.Services
{
	[SourceFile((string)null)]
	public sealed class MessageDispatcher : java.lang.Object, IScreenListener
	{
		/// <summary>
		/// Created lazily by GetInstance and never reset in this class.
		/// </summary>
		private static MessageDispatcher instance;
		public static IDataCallback SharedListener;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IScreenListener GetInstance()
		{
			if (instance == null)
			{
				instance = new MessageDispatcher();
			}
			return instance;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DispatchIncoming(MessageWriter e)
		{
			try
			{
				switch (e.Command)
				{
					case 20:
					case 121:
						// A sub-type byte selects the alert. Each case group reads a flag and then
						// text: true shows a plain alert, and false shows a command alert that is
						// made modal.
						switch ((sbyte)e.b().readByte())
						{
							case 5:
							case 7:
							case 8:
							{
								AlertBox.CloseIfPending();
								// Fields must be read in wire order, a boolean before the string,
								// or every later read misparses.
								int num = (!e.b().readBoolean()) ? 0 : 1;
								string text = e.b().readUTF();
								if (num != 0)
								{
									AlertBox.Show(text);
									break;
								}
								AlertBox.ShowCommandDefault(text);
								AlertBox popup = GameScreen.ActivePopup;
								popup.Modal = true;
								popup.showing = true;
								break;
							}
							case 6:
							case 9:
							{
								AlertBox.CloseIfPending();
								int num = (!e.b().readBoolean()) ? 0 : 1;
								string text = e.b().readUTF();
								if (num != 0)
								{
									AlertBox.Show(text);
									break;
								}
								AlertBox.ShowCommandDefault(text);
								AlertBox popup = GameScreen.ActivePopup;
								popup.Modal = true;
								popup.showing = true;
								break;
							}
						}
						break;
					case 45:
						switch ((sbyte)e.b().readByte())
						{
							case 0:
							{
								AlertBox.CloseIfPending();
								// A nonzero byte makes the popup that was just shown modal, if one
								// exists.
								int num = e.b().readByte();
								AlertBox.Show(e.b().readUTF());
								if (num != 0 && GameScreen.ActivePopup != null)
								{
									AlertBox popup = GameScreen.ActivePopup;
									popup.Modal = true;
									popup.showing = true;
								}
								break;
							}
							case 1:
								GameScreen.ShowAlert(e.b().readUTF());
								break;
							case 2:
							{
								int num = e.b().readByte();
								string text = e.b().readUTF();
								string text2 = e.b().readUTF();
								// Wire order is a flag byte followed by two strings, which are
								// passed to ShowPage with the flag as a boolean.
								MenuHandler.Instance.ShowPage(text, text2, num != 0);
								break;
							}
							case 5:
							{
								try
								{
									// A scrolling message is shown only when the screen is a
									// GameScreen; any exception, including a failed cast, is
									// ignored.
									if ((GameScreen)vn.me.core.BaseCanvas.GetScreen() != null)
									{
										ScrollingMessage.ShowMessage(e.b().readUTF());
									}
								}
								catch (global::System.Exception)
								{
								}
								break;
							}
							case 10:
							{
								try
								{
									// Each record is read in full, unused fields included, to keep
									// the stream aligned. Only records whose second integer is 0
									// are registered, and the list is saved once after the loop.
									int num = e.b().readInt();
									int num4 = 0;
									while (num4 < num)
									{
										int num2 = e.b().readInt();
										e.b().readUTF();
										int num5 = e.b().readInt();
										long num6 = e.b().readLong();
										long num7 = e.b().readLong();
										string text3 = e.b().readUTF();
										e.b().readUTF();
										e.b().readUTF();
										e.b().readInt();
										e.b().readInt();
										if (num5 == 0)
										{
											// The second long is narrowed to int, so values
											// outside the int range wrap.
											EventEntry.Register(new EventEntry(num2, num6, (int)num7, text3));
										}
										num4++;
									}
									EventEntry.SaveEntries();
								}
								catch (global::System.Exception)
								{
								}
								break;
							}
						}
						break;
					case 44:
					{
						// The ways to top up: i32 n, n x (i8 kind, i8 slot, utf title, utf provider, utf region, utf summary).
						AlertBox.CloseIfPending();
						int count = e.b().readInt();
						java.util.Vector entries = new java.util.Vector();
						for (int i = 0; i < count; i++)
						{
							BuddyEntry entry = new BuddyEntry((byte)e.b().readByte());
							entry.Slot = (byte)e.b().readByte();
							entry.Title = e.b().readUTF();
							entry.Provider = e.b().readUTF();
							entry.Region = e.b().readUTF();
							entry.Summary = e.b().readUTF();
							entries.addElement(entry);
						}
						// Reuses the current screen when its title is "MONEY", so a repeated reply
						// refreshes the visible list instead of stacking another screen.
						MessageListScreen screen = "MONEY".Equals(((GameScreen)vn.me.core.BaseCanvas.CurrentScreen).Title) ? (MessageListScreen)vn.me.core.BaseCanvas.CurrentScreen : new MessageListScreen();
						screen.LoadItems(entries);
						if (screen != vn.me.core.BaseCanvas.CurrentScreen)
						{
							screen.PushScreen(1, true);
						}
						break;
					}
					case 100:
					{
						try
						{
							string text;
							try
							{
								// If the text cannot be read, stock message 272 is shown instead.
								text = e.b().readUTF();
							}
							catch (java.io.IOException)
							{
								text = GameMessageHub.GetText(272);
							}
							AlertBox.CloseIfPending();
							AlertBox.Show(text);
						}
						catch (global::System.Exception)
						{
						}
						break;
					}
					case 108:
					{
						try
						{
							// Failures in the client's packet handler are swallowed so that
							// dispatching carries on.
							GameClient.DispatchPacket(e);
						}
						catch (global::System.Exception)
						{
						}
						break;
					}
					case 122:
					{
						try
						{
							GameMessageHub.HandleServerMessage(e);
						}
						catch (global::System.Exception)
						{
						}
						break;
					}
				}
			}
			catch (global::System.Exception)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Close()
		{
			// Clears asset caches, scene entities, shop and message screens, the list panel's
			// placeholder, chat entries, menu selection and battle state, then shows a choice
			// dialog with stock text 43.
			Assets.g();
			FarmScene.ClearEntities();
			Assets.b();
			Assets.d();
			Assets.a();
			ShopScreen.ClearAll();
			MessageScreen.ResetAll();
			ItemListPanel.ClearFillImage();
			ChatScreen.entries.removeAllElements();
			Assets.G();
			MenuHandler.ClearSelection();
			BattleController.Reset();
			AlertBox.ShowChoice(GameMessageHub.GetText(43), true);
		}

		/// <summary>
		/// Listener callbacks that have no work to do here.
		/// </summary>
		public void Refresh()
		{
		}

		public void Show()
		{
		}
	}
}
