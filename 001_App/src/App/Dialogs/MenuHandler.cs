/*
 * Builds and opens the game's popup dialogs and carries out their menu commands. Each dialog gets
 * this handler, usually the static Instance, as its callback. Receive switches on the Code of the
 * MenuCommand that arrives as the first element of an object array. It reads text from whichever
 * popup is active, sends requests through GameClient, GameMessageHub or MessageWriter packets, and
 * often shows a notice. Many codes chain: one case opens a dialog whose action command carries
 * another code back into Receive, while shared state lives in GameState and the static fields
 * here.
 */
using game.platform;
using java.io;
using java.lang;
using java.util;
using App.Me.Messaging;
using App.Me.Screens;
using vn.me.Ui;
using vn.me.Callbacks;
using vn.me.core;
using App.Client;
using App.Game.Farm.Messages;
using App.Game.Sprites;
using App.Contacts.Items;
using App.Screens;
using App.Buddy.Screens;
using App.Widgets.Animation;
using Game.Services;

namespace App.Dialogs
{
	public sealed class MenuHandler : java.lang.Object, IDataCallback
	{
		public void OpenDialog(string str1, string str2, string[] strarr, MenuCommand i, MenuCommand j, MenuCommand k, bool b)
		{
			// One flag sets both Modal and showing, so a modal dialog is also marked showing and a
			// non-modal one is not.
			int flag1 = b ? 1 : 0;
			TextPanel local1 = new TextPanel(this, str1, str2, strarr, i, j, k);
			((AlertBox)local1).Modal = flag1 != 0;
			local1.showing = flag1 != 0;
			((AlertBox)local1).Activate(true);
		}

		public void OpenImageDialog(IImage ii, string str, string[] strarr, MenuCommand i, MenuCommand j, MenuCommand k, bool b)
		{
			int flag1 = b ? 1 : 0;
			TextPanel local1 = new TextPanel(this, ii, str, strarr, i, j, k);
			((AlertBox)local1).Modal = flag1 != 0;
			local1.showing = flag1 != 0;
			((AlertBox)local1).Activate(true);
		}

		public void ShowPage(string str1, string str2, bool b)
		{
			int num = b ? 1 : 0;
			// The URL goes on the shared Instance rather than on this object because code 26 in
			// Receive reads Instance.pageUrl when the action is picked.
			Instance.pageUrl = str2;
			AlertBox.ShowWithThreeActions(str1, new MenuCommand(26, "Tải", this), null, MenuCommand.CancelInstance);
			// ShowWithThreeActions leaves the new popup in GameScreen.ActivePopup, so its modality
			// is set after it is created.
			AlertBox popup = GameScreen.ActivePopup;
			popup.Modal = num != 0;
			popup.showing = num != 0;
		}

		public void ShowSelectableList(byte b1, int i, string str, Vector v, bool b2, bool b3, MenuCommand j, MenuCommand k, MenuCommand l)
		{
			sbyte b = (sbyte)b1;
			int flag1 = b3 ? 1 : 0;
			int flag2 = b2 ? 1 : 0;
			// An empty vector opens nothing. b3 goes into the ItemListDialog constructor, while b2
			// sets Modal and showing.
			if (!v.isEmpty())
			{
				ItemListDialog local1 = new ItemListDialog(this, (byte)b, i, str, v, flag1 != 0, j, k, l);
				local1.Modal = flag2 != 0;
				local1.showing = flag2 != 0;
				((AlertBox)local1).Activate(true);
			}
		}

		public static void ShowItemsScreen(Vector v)
		{
			((GameScreen)BaseCanvas.CurrentScreen).ClearPopups();
			TradeScreen screen = new TradeScreen(0);
			screen.SetItems(v);
			((AlertBox)screen).Activate(true);
		}

		public static void ShowMainMenu()
		{
			// MenuCommand.StaticInit is called before each new MenuCommand in this file, ahead of
			// reading MenuCommand.CancelInstance.
			MenuCommand.StaticInit();
			// Code 17 sends the confirm back into Receive on Instance, which sends the active
			// SelectionPanel's first field.
			MenuCommand right = new MenuCommand(17, GameMessageHub.GetText(59), Instance);
			AlertBox.OpenDialog(GameMessageHub.GetText(229), right, MenuCommand.CancelInstance, 0);
		}

		public static void ClearSelection()
		{
			// After this, code that reads GameState.CurrentPlayer.Id, such as several Receive
			// cases and CacheById, throws until a new player is set.
			GameState.CurrentPlayer = null;
			if (PendingCallback != null)
			{
				PendingCallback.Receive(null);
			}
		}

		/// <summary>
		/// Acts on a picked item according to GameState.State; states not listed do nothing.
		/// Example: State 30 with SelectedId 5 and LastTarget 5 skips the trade request, sets
		/// HomeScreen.SkipRefresh and sends the item request.
		/// </summary>
		public static void ProcessEvent(LazyImage i)
		{
			if (i == null)
			{
				return;
			}
			switch (GameState.State)
			{
				case 0:
					{
						GameClient.SendItemRequest(i.Id);
						AlertBox.ShowNotice();
						break;
					}
				case 27:
					{
						FarmScreen.IsTutorialDone = false;
						GameClient.SendCancelRequest(i.Id);
						AlertBox.ShowNotice();
						break;
					}
				case 28:
				case 29:
					{
						if (GameState.SelectedId != GameState.LastTarget)
						{
							GameClient.SendTradeRequest(GameState.SelectedId, GameState.CurrentPlayer.Id);
						}
						GameClient.SendItemRequest(i.Id);
						AlertBox.ShowNotice();
						break;
					}
				case 30:
				case 31:
				case 33:
					{
						if (GameState.SelectedId != GameState.LastTarget)
						{
							GameClient.SendTradeRequest(GameState.SelectedId, GameState.CurrentPlayer.Id);
						}
						HomeScreen.SkipRefresh = true;
						GameClient.SendItemRequest(i.Id);
						AlertBox.ShowNotice();
						break;
					}
			}
		}

		/// <summary>
		/// obj must be an object array whose first element is a MenuCommand; some cases also read
		/// its Data. Codes with no case do nothing.
		/// </summary>
		public void Receive(object obj)
		{
			MenuCommand ew = (MenuCommand)((object[])obj)[0];
			switch (ew.Code)
			{
				case 0:
					{
						new MessageScreen().PushScreen(1, true);
						break;
					}
				case 3:
					{
						// Acts only when the active popup is a SelectionPanel. The panel is
						// removed before its first field is read, and an empty field sends
						// nothing.
						if (!(GameScreen.ActivePopup is SelectionPanel))
						{
							break;
						}
						SelectionPanel g = (SelectionPanel)GameScreen.ActivePopup;
						((GameScreen)BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
						if (String.instancehelper_length(g.GetOptionText(0)) != 0)
						{
							// Here Data must be an Integer id, sent together with the typed text.
							GameMessageHub.SendIdAndName(((Integer)ew.Data).intValue(), g.GetOptionText(0));
							AlertBox.ShowNotice();
						}
						break;
					}
				case 4:
					{
						MenuCommand.StaticInit();
						MenuCommand ew2 = new MenuCommand(18, GameMessageHub.GetText(59), Instance);
						// Opens a three-field entry dialog whose confirm command, code 18, checks
						// and sends the fields.
						AlertBox.OpenChoiceDialog(GameMessageHub.GetText(236), new string[]
						{
							GameMessageHub.GetText(234),
							GameMessageHub.GetText(235),
							GameMessageHub.GetText(18)
						}, new int[]
						{
							2,
							2,
							2
						}, ew2, MenuCommand.CancelInstance);
						break;
					}
				case 5:
					{
						GameMessageHub.SendTargetId(GameState.CurrentPlayer.Id);
						AlertBox.ShowNotice();
						break;
					}
				case 6:
					{
						GameMessageHub.SendPing();
						AlertBox.ShowNotice();
						break;
					}
				case 7:
					{
						MenuCommand.StaticInit();
						MenuCommand ew3 = new MenuCommand(19, GameMessageHub.GetText(59), Instance);
						// Both branches offer code 19, which flips AutoSave; only the prompt text
						// depends on the current value.
						if (GameState.AutoSave)
						{
							AlertBox.ShowWithActions(GameMessageHub.GetText(237), ew3, MenuCommand.CancelInstance);
							break;
						}
						AlertBox.ShowWithActions(GameMessageHub.GetText(238), ew3, MenuCommand.CancelInstance);
						break;
					}
				case 8:
					{
						GameClient.DeleteOtherRecords();
						AlertBox.Show(GameMessageHub.GetText(239));
						break;
					}
				case 9:
					{
						// Codes 9, 17, 18 and 39 follow the same pattern: write the body through
						// c(), pass the writer to GameClient.Outbox.a, then call d. A failed write
						// is caught, so Outbox.a still runs.
						MessageWriter em = new MessageWriter(108);
						try
						{
							em.c().writeByte(2);
						}
						catch (Exception)
						{
						}
						GameClient.Outbox.a(em);
						em.d();
						AlertBox.ShowNotice();
						break;
					}
				case 10:
					{
						ShowMainMenu();
						break;
					}
				case 12:
					{
						AlertBox.ShowNotice();
						GameMessageHub.SendQuantityRequest(GameState.CurrentPlayer.Id, 0);
						// SharedListener and BuddyScreen.Mode are static, so both settings outlast
						// this call.
						MessageDispatcher.SharedListener = new ListResultHandler(this);
						BuddyScreen.Mode = 1;
						break;
					}
				case 15:
					{
						string s = GameMessageHub.GetText(54);
						string[] items = new string[]
						{
							GameMessageHub.GetText(266),
							GameMessageHub.GetText(166)
						};
						int[] itemStr = new int[2];
						MenuCommand.StaticInit();
						AlertBox.OpenChoiceDialog(s, items, itemStr, new MenuCommand(16, GameMessageHub.GetText(59), this), MenuCommand.CancelInstance);
						break;
					}
				case 16:
					{
						if (GameScreen.ActivePopup != null && GameScreen.ActivePopup is SelectionPanel)
						{
							SelectionPanel g2 = (SelectionPanel)GameScreen.ActivePopup;
							string text = g2.GetOptionText(0);
							g2.GetOptionText(1);
							// If the first field is empty, the dialog stays open and nothing is
							// sent.
							if (String.instancehelper_length(text) > 0)
							{
								g2.Dismiss();
								AlertBox.ShowNotice();
								GameMessageHub.SendNameRequest(text);
							}
						}
						break;
					}
				case 17:
					{
						// Reached through the confirm command built by ShowMainMenu. An empty
						// first field sends nothing and leaves the popup open.
						SelectionPanel g3 = (SelectionPanel)GameScreen.ActivePopup;
						if (g3 != null)
						{
							string text = g3.GetOptionText(0);
							if (String.instancehelper_length(text) > 0)
							{
								MessageWriter em2 = new MessageWriter(101);
								try
								{
									em2.c().writeUTF(text);
								}
								catch (Exception)
								{
								}
								GameClient.Outbox.a(em2);
								em2.d();
								AlertBox.ShowChoice(GameMessageHub.GetText(499), true);
							}
						}
						break;
					}
				case 18:
					{
						SelectionPanel g4 = (SelectionPanel)GameScreen.ActivePopup;
						string text = g4.GetOptionText(0);
						string text2 = g4.GetOptionText(1);
						// Fields 1 and 2 must match, and field 1 must not be empty. Example: "ab"
						// and "ab" pass; "ab" and "ac" fail, as do two empty fields, and both
						// failures show text 233.
						if (!String.instancehelper_equals(g4.GetOptionText(2), text2) || String.instancehelper_equals("", text2))
						{
							AlertBox.Show(GameMessageHub.GetText(233));
							break;
						}
						((GameScreen)BaseCanvas.CurrentScreen).ClearPopups();
						// The packet carries the current player's id, then field 0, then field 1,
						// in that order.
						int playerId = GameState.CurrentPlayer.Id;
						MessageWriter em3 = new MessageWriter(100);
						try
						{
							em3.c().writeInt(playerId);
							em3.c().writeUTF(text);
							em3.c().writeUTF(text2);
						}
						catch (Exception)
						{
						}
						GameClient.Outbox.a(em3);
						em3.d();
						break;
					}
				case 19:
					{
						// Flips the flag and closes the confirm popup that code 7 opened.
						GameState.AutoSave = !GameState.AutoSave;
						((GameScreen)BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
						break;
					}
				case 22:
					{
						// Uses the BuddyScreen.Pending list when it has entries; otherwise it
						// falls back to SendPing.
						if (BuddyScreen.Pending.size() > 0)
						{
							ShowItemsScreen(BuddyScreen.Pending);
							break;
						}
						GameMessageHub.SendPing();
						AlertBox.ShowNotice();
						break;
					}
				case 23:
					{
						GameClient.SendRefreshRequest();
						AlertBox.ShowNotice();
						break;
					}
				case 24:
					{
						AlertBox.ShowNotice();
						MessageListScreen.SendHeartbeat();
						break;
					}
				case 25:
					{
						// Every TextField child of the active MessageDialog must be non-empty, and
						// other children are ignored. The first empty field stops the scan and
						// shows text 296 instead of sending.
						if (GameScreen.ActivePopup != null && GameScreen.ActivePopup is MessageDialog)
						{
							MessageDialog c = (MessageDialog)GameScreen.ActivePopup;
							int num = c.GetChildCount();
							int num2 = 0;
							bool flag = true;
							while (num2 < num)
							{
								Widget es = c.GetChild(num2);
								if (es is TextField && String.instancehelper_equals(((TextField)es).GetText(), ""))
								{
									flag = false;
									break;
								}
								num2++;
							}
							if (!flag)
							{
								AlertBox.ShowCommand(GameMessageHub.GetText(296), false);
								break;
							}
							MessageDialog.SendMessageLines(c);
							c.Dismiss();
						}
						break;
					}
				case 26:
					{
						try
						{
							((GameScreen)BaseCanvas.GetScreen()).RemovePopup(GameScreen.ActivePopup);
							// Passes the URL stored by ShowPage to platformRequest. Any exception,
							// including a failed cast, is swallowed after the popup may already
							// have been removed.
							BaseCanvas.Application.m.platformRequest(Instance.pageUrl);
						}
						catch (Exception)
						{
						}
						break;
					}
				case 28:
					{
						// State 27 targets the previous player and state 29 the selected id. Any
						// other state sends nothing but still shows the notice.
						sbyte state = (sbyte)GameState.State;
						if (state == 27)
						{
							GameMessageHub.SendTargetId(GameState.PreviousPlayer.Id);
						}
						else if (state == 29)
						{
							GameMessageHub.SendTargetId(GameState.SelectedId);
						}
						AlertBox.ShowNotice();
						break;
					}
				case 29:
					{
						Integer value = (Integer)ew.Data;
						// A null Data skips the request; codes 29 and 30 behave the same.
						if (value == null)
						{
							break;
						}
						GameClient.SendUseRequest(value.intValue());
						AlertBox.ShowNotice();
						break;
					}
				case 30:
					{
						Integer value = (Integer)ew.Data;
						if (value == null)
						{
							break;
						}
						GameClient.SendUseRequest(value.intValue());
						AlertBox.ShowNotice();
						break;
					}
				case 31:
					{
						MessageScreen screen = new MessageScreen();
						screen.ShowMainMenu(true);
						screen.PushScreen(1, true);
						break;
					}
				case 32:
					{
						((AlertBox)new ProfileDialog()).Activate(true);
						break;
					}
				case 33:
					{
						// Filters the values in BuddyScreen.Registry by the prefix in the first
						// field, and an empty prefix matches everything. num5 limits the loop to
						// the table size, and num4 caps the list at 100 entries. Example: prefix
						// "an" over "anna", "bob" and "andy" lists two entries, in the
						// enumeration's order.
						if (GameScreen.ActivePopup != null && GameScreen.ActivePopup is SelectionPanel && ((SelectionPanel)GameScreen.ActivePopup).Options.Length > 0)
						{
							Hashtable hashtable = BuddyScreen.Registry;
							string text5 = ((SelectionPanel)GameScreen.ActivePopup).Options[0].GetText();
							if (hashtable != null && hashtable.size() > 0)
							{
								Enumeration enumeration = hashtable.elements();
								Vector v = new Vector();
								int num3 = hashtable.size();
								IImage image = ImageLoader.a("/common.dat", 14);
								int num4 = 0;
								int num5 = 0;
								while (num5 < num3 && num4 < 100)
								{
									string text = (string)enumeration.nextElement();
									if (String.instancehelper_startsWith(text, text5) || String.instancehelper_equals(text5, ""))
									{
										ItemDefinition dk = new ItemDefinition
										{
											Level = 0,
											Caption = text,
											Description = "",
											Variant = 1,
											Image = image,
											IconName = "",
											SelectedIconName = ""
										};
										v.addElement(dk);
										num4++;
									}
									num5++;
								}
								if (v.size() > 0)
								{
									string title = GameMessageHub.GetText(311);
									MenuCommand.StaticInit();
									// Opens the matches as a modal list with code 34 as the select
									// action.
									Instance.ShowSelectableList(0, -1, title, v, true, false, null, new MenuCommand(34, GameMessageHub.GetText(10), Instance), MenuCommand.CancelInstance);
								}
							}
						}
						break;
					}
				case 34:
					{
						AlertBox popup = GameScreen.ActivePopup;
						if (popup == null)
						{
							break;
						}
						// Dismisses the picker first. If the active popup is then a SelectionPanel
						// with fields, the picked caption is written into its first field.
						Widget selected = popup.GetFocusedWidget(true);
						if (selected != null && selected is GrainPanel)
						{
							GrainPanel panel = (GrainPanel)selected;
							popup.Dismiss();
							if (GameScreen.ActivePopup != null && GameScreen.ActivePopup is SelectionPanel)
							{
								SelectionPanel g5 = (SelectionPanel)GameScreen.ActivePopup;
								if (g5.Options != null && g5.Options.Length > 0)
								{
									g5.Options[0].SetText(((ItemDefinition)panel.content).Caption);
								}
							}
						}
						break;
					}
				case 35:
					{
						string[] itemSms = new string[]
						{
							" Gửi tới : ",
							"Tin nhắn:"
						};
						int[] itemSmsStr = new int[2];
						// Opens a two-field message dialog that sends through code 36. The
						// recipient field gets its own select command, code 33, to search names,
						// and the main action is relabelled.
						AlertBox.OpenChoiceDialog("Nhắn tin", itemSms, itemSmsStr, new MenuCommand(36, "", this), MenuCommand.CancelInstance);
						if (GameScreen.ActivePopup == null)
						{
							break;
						}
						TextField ep = ((SelectionPanel)GameScreen.ActivePopup).Options[0];
						MenuCommand.StaticInit();
						ep.SelectCommand = new MenuCommand(33, "T.kiếm", Instance);
						if (GameScreen.ActivePopup.SelectCommand != null)
						{
							GameScreen.ActivePopup.SelectCommand.Label = "Gửi";
						}
						break;
					}
				case 36:
					{
						if (GameScreen.ActivePopup != null && GameScreen.ActivePopup is SelectionPanel)
						{
							SelectionPanel g7 = (SelectionPanel)GameScreen.ActivePopup;
							string text = g7.GetOptionText(0);
							string text2 = g7.GetOptionText(1);
							GameMessageHub.SendStringPair(text, text2);
						}
						((GameScreen)BaseCanvas.GetScreen()).RemovePopup(GameScreen.ActivePopup);
						break;
					}
				case 37:
					{
						((GameScreen)BaseCanvas.CurrentScreen).RemovePopup(GameScreen.ActivePopup);
						// The popup closes even when Data is null; Data is the string that
						// ShowMessage attached.
						if (ew.Data == null)
						{
							break;
						}
						string text = (string)ew.Data;
						AlertBox.ShowNotice();
						GameMessageHub.SendNameRequest(text);
						break;
					}
				case 38:
					{
						// Every option built here routes back into Receive on Instance, with codes
						// 39, 4, 8, 23 and 40.
						Vector vector = new Vector();
						MenuCommand.StaticInit();
						vector.addElement(new MenuCommand(39, GameMessageHub.GetText(24), Instance));
						MenuCommand.StaticInit();
						vector.addElement(new MenuCommand(4, GameMessageHub.GetText(62), Instance));
						MenuCommand.StaticInit();
						vector.addElement(new MenuCommand(8, GameMessageHub.GetText(231), Instance));
						MenuCommand.StaticInit();
						vector.addElement(new MenuCommand(23, GameMessageHub.GetText(294), Instance));
						MenuCommand.StaticInit();
						vector.addElement(new MenuCommand(40, GameMessageHub.GetText(555), Instance));
						((GameScreen)BaseCanvas.CurrentScreen).ShowOptions(vector, 0);
						break;
					}
				case 39:
					{
						MessageWriter em4 = new MessageWriter(122);
						try
						{
							em4.c().writeByte(2);
							em4.c().writeByte(7);
						}
						catch (Exception)
						{
						}
						GameClient.Outbox.a(em4);
						em4.d();
						AlertBox.ShowNotice();
						break;
					}
				case 40:
					{
						new ChatScreen().Detach();
						break;
					}
				case 41:
					{
						// IsHidden is set on the receiving object, which is not necessarily
						// Instance.
						this.IsHidden = false;
						GameClient.SendToggleRequest(false);
						break;
					}
				case 42:
					{
						this.IsHidden = true;
						GameClient.SendToggleRequest(true);
						break;
					}
				case 43:
					{
						if (GameScreen.ActivePopup is ItemListDialog)
						{
							ItemListDialog dialog = (ItemListDialog)GameScreen.ActivePopup;
							try
							{
								// Any failure is caught and nothing is sent, for example a focused
								// widget that is not a GrainPanel or content that is not an
								// ItemDefinition.
								ItemDefinition dk2 = (ItemDefinition)((GrainPanel)dialog.GetFocusedWidget(true)).content;
								GameClient.SendRangeRequest(dialog.OwnerId, dk2.Level);
								AlertBox.ShowNotice();
							}
							catch (Exception)
							{
							}
						}
						break;
					}
			}
		}

		/// <summary>
		/// Stores only ids above 0 that are not the current player's, and keeps an existing entry
		/// instead of replacing it. At 500 or more entries, it removes whichever key the
		/// enumeration yields first. With i &gt; 0 and a null CurrentPlayer, it throws.
		/// </summary>
		public static void CacheById(Hashtable h, int i, string str)
		{
			if (i > 0 && i != GameState.CurrentPlayer.Id)
			{
				if (h == null)
				{
					h = new Hashtable();
				}
				else if (h.size() >= 500)
				{
					Enumeration enumeration = h.keys();
					h.remove(enumeration.nextElement());
				}
				if (h.get(Integer.valueOf(i)) == null)
				{
					h.put(Integer.valueOf(i), str);
				}
			}
		}

		public static void ShowMessage(string str)
		{
			MenuCommand.StaticInit();
			// The name travels in Data so that code 37 can send it when the user confirms.
			MenuCommand right = new MenuCommand(37, GameMessageHub.GetText(59), Instance)
			{
				Data = str
			};
			AlertBox.ShowWithActions(new StringBuilder().append(GameMessageHub.GetText(58)).append(" ").append(str).toString(), right, MenuCommand.CancelInstance);
		}

		public static void ShowListScreen(string str, Vector v)
		{
			ShopScreen eg = new ShopScreen(255, 2, 255)
			{
				StatusText = str
			};
			eg.ShowCatalog(v);
			((GameScreen)eg).PushScreen(1, true);
		}

		public static void ShowArenaList(Vector v)
		{
			ShopScreen eg;
			// Reuses the current screen when its Title is SHOP_SCREEN instead of building a new
			// ShopScreen. Either way it is pushed with false, unlike ShowListScreen.
			if (String.instancehelper_equals(((GameScreen)BaseCanvas.CurrentScreen).Title, "SHOP_SCREEN"))
			{
				eg = (ShopScreen)BaseCanvas.CurrentScreen;
			}
			else
			{
				eg = new ShopScreen(255, 5, 255)
				{
					StatusText = "Lôi đài"
				};
			}
			eg.ShowSellList(v);
			((GameScreen)eg).PushScreen(1, false);
		}

		public void OpenMenuWithList(Vector v, byte b, string str, string[] strarr, MenuCommand i, MenuCommand j, MenuCommand k)
		{
			// Narrowing to sbyte and back leaves the bits unchanged. This menu always opens
			// non-modal.
			int num = (sbyte)b;
			TextPanel local1 = new TextPanel(this, v, (byte)num, str, strarr, i, j, k);
			((AlertBox)local1).Modal = false;
			local1.showing = false;
			((AlertBox)local1).Activate(true);
		}

		public void OpenMenuById(int i, byte b, string str, string[] strarr, MenuCommand j, MenuCommand k, MenuCommand l)
		{
			int num = (sbyte)b;
			// This menu always opens modal.
			TextPanel local1 = new TextPanel(this, i, (byte)num, str, strarr, j, k, l);
			((AlertBox)local1).Modal = true;
			local1.showing = true;
			((AlertBox)local1).Activate(true);
		}

		public void OpenGridMenu(int i, string str, string[] strarr, byte[] barr, bool b, MenuCommand j, MenuCommand k, MenuCommand l)
		{
			int flag = b ? 1 : 0;
			MessageDialog local1 = new MessageDialog(this, i, str, strarr, barr, j, k, l);
			local1.Modal = flag != 0;
			local1.showing = flag != 0;
			((AlertBox)local1).Activate(true);
		}

		public void OpenTextMenu(int i, string str1, string str2, string[] strarr, bool b1, bool b2)
		{
			int flag = b2 ? 1 : 0;
			int flag2 = b1 ? 1 : 0;
			// b2 goes into the constructor and b1 sets modality, the reverse of their order in the
			// parameter list.
			TextPanel local1 = new TextPanel(this, i, str1, strarr, str2, flag != 0);
			((AlertBox)local1).Modal = flag2 != 0;
			local1.showing = flag2 != 0;
			((AlertBox)local1).Activate(true);
		}

		/// <summary>
		/// Callback for most commands built in the static methods. It starts null, so it must be
		/// assigned before they run.
		/// </summary>
		public static MenuHandler Instance = null;

		/// <summary>
		/// When set, ClearSelection calls its Receive with null.
		/// </summary>
		public static IDataCallback PendingCallback = null;

		public static MenuCommand SharedCommand = null;

		public IDataCallback Listener;

		/// <summary>
		/// Written by ShowPage, which sets it on Instance, and read by code 26.
		/// </summary>
		private string pageUrl;

		public static bool IsBusy = false;

		public bool IsHidden = false;
	}
}
