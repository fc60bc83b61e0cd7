/*
 * Runs the hotline and SMS menus. The constructor builds MenuCommands bound to this instance, and
 * each one comes back through IDataCallback.Receive into HandleCommand, which branches on the
 * command's code. Commands that need the server install a small handler as
 * ClientNetwork.PendingCallback, then either run it at once or call Connect first. Sending an SMS
 * shares instance state: ReceiveMessage stores a text and an address, SendStoredSms sends them,
 * and SendSmsHandler reads them back through GetMessageText and GetAddress. Static helpers dial
 * and cache the hotline number, shut the application down, and read network identifiers from
 * device system properties.
 */
using System.Runtime.CompilerServices;

using App.Callbacks2;
using App.Client;
using App.Dialogs;
using App.Dispatch;
using App.Game.Farm.Messages;
using App.Me.Screens;
using game.platform;
using javax.microedition.io;
using vn.me.Callbacks;
using vn.me.Ui;
using vn.me.core;

namespace App.Hotline
{
	public sealed class HotlineManager : java.lang.Object, IDataCallback
	{
		public static bool HotlineEnabled;

		/// <summary>
		/// Cached hotline number, filled by DialHotline when it gets a non-null number or lazily by
		/// LoadHotline.
		/// </summary>
		private static string hotline;

		/// <summary>
		/// Target of the quit command built for code 100; Shutdown sets it to null.
		/// </summary>
		public static HotlineManager Instance;

		/// <summary>
		/// Set together with address by ReceiveMessage and sent by SendStoredSms.
		/// </summary>
		private string messageText;

		private string address;

		public static string StatusText;

		/// <summary>
		/// One-shot suffix for the next type-1 SMS reply; HandleSmsReceived consumes it and resets
		/// it to null.
		/// </summary>
		public static string ReplyPrefix;

		private static MenuCommand quitCommand;
        
		public static MenuCommand StartCommand;
		public static MenuCommand ConfirmCommand;
		public static MenuCommand InfoCommand;
		public static MenuCommand RegisterCommand;

		/// <summary>
		/// Each MenuCommand is preceded by MenuCommand.StaticInit(). Codes 5, 8, 3, 4 and 6 match
		/// branches in HandleCommand, and the code-5 command is not kept in a field.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HotlineManager()
		{
			MenuCommand.StaticInit();
			new MenuCommand(5, GameClient.LookupText(64), this);
			MenuCommand.StaticInit();
			RegisterCommand = new MenuCommand(8, GameClient.LookupText(503), this);
			MenuCommand.StaticInit();
			StartCommand = new MenuCommand(3, GameClient.LookupText(40), this);
			MenuCommand.StaticInit();
			ConfirmCommand = new MenuCommand(4, GameClient.LookupText(63), this);
			MenuCommand.StaticInit();
			InfoCommand = new MenuCommand(6, GameClient.LookupText(605), this);
		}

		/// <summary>
		/// A non-null number is dialed, saved in the "Hotline" record and cached; a failed save is
		/// ignored and caching still happens. A null number dials LoadHotline's result. If
		/// platformRequest throws ConnectionNotFoundException, nothing is saved or cached.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DialHotline(string number)
		{
			try
			{
				if (number != null)
				{
					BaseCanvas.Application.m.platformRequest("tel:" + number);
					try
					{
						GameClient.SaveRecord("Hotline", java.lang.String.instancehelper_getBytes(number));
					}
					catch (System.Exception)
					{
					}
					hotline = number;
				}
				else
				{
					BaseCanvas.Application.m.platformRequest("tel:" + LoadHotline());
				}
			}
			catch (ConnectionNotFoundException)
			{
			}
		}

		/// <summary>
		/// This accessor and GetAddress let the handler classes read what ReceiveMessage stored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetMessageText(HotlineManager manager)
		{
			return manager.messageText;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetAddress(HotlineManager manager)
		{
			return manager.address;
		}

		/// <summary>
		/// Clears the running flags and Instance, then notifies the platform that the application
		/// is destroyed before dropping BaseCanvas.Application. The null checks let this run even
		/// if no client or application exists.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Shutdown()
		{
			EventEntry.IsRunning = false;
			BaseCanvas.Running = false;
			Instance = null;
			if (ClientNetwork.ActiveClient != null)
			{
				ClientNetwork.ActiveClient.a();
			}

			if (BaseCanvas.Application != null)
			{
				BaseCanvas.Application.m.notifyDestroyed();
			}
			BaseCanvas.Application = null;
		}

		/// <summary>
		/// Looks first at the cache, then the "Hotline" record, then the "Hotline" application
		/// property. The property result is cached as well, so if it is null the next call repeats
		/// the lookup.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string LoadHotline()
		{
			if (hotline == null)
			{
				java.lang.System.@out.println("Call getHotline()");
				if ((hotline = GameClient.LoadString("Hotline")) == null)
					return hotline = DriverManager.appProperties.getAppProperty("Hotline");
			}

			return hotline;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SendStoredSms()
		{
			// Uses whatever ReceiveMessage last stored; SendSmsHandler is the first callback and
			// CancelSmsHandler the second.
			ClientNetwork.SendSms(messageText, "sms://" + address, new SendSmsHandler(this), new CancelSmsHandler(this));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetAppVersion()
		{
			return DriverManager.appProperties.getAppProperty("MIDlet-Version");
		}

		void IDataCallback.Receive(object obj)
		{
			HandleCommand(obj);
		}

		/// <summary>
		/// obj must be an object[] whose element 0 is a MenuCommand, and only its Code is used.
		/// Codes without a branch here do nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void HandleCommand(object obj)
		{
			int code = ((MenuCommand)((object[])obj)[0]).Code;
			if (code != -1)
			{
				if (code != 0 && code != 1)
				{
					if (code != 2)
					{
						if (code != 3)
						{
							if (code != 4)
							{
								if (code != 5)
								{
									if (code != 6)
									{
										if (code != 7)
										{
											if (code != 8)
											{
												if (code != 10)
												{
													if (code != 100)
													{
														if (code != 101)
														{
															if (code != 401)
															{
																// Code 402 is the back choice built for code 4, and
																// code 401 is its continue choice.
																if (code == 402)
																{
																	((GameScreen)BaseCanvas.GetScreen()).RemovePopup(GameScreen.ActivePopup);
																}
															}
															else
															{
																// After removing the other records, the game
																// confirms with text 390.
																GameClient.DeleteOtherRecords();
																AlertBox.ShowChoice(GameClient.LookupText(390), true);
															}
														}
														else
														{
															// Code 101 is the quit choice built for code 100.
															Shutdown();
														}
													}
													else
													{
														MenuCommand.StaticInit();
														// Rebuilt on every code-100 prompt and bound to
														// Instance rather than this.
														quitCommand = new MenuCommand(101, GameClient.LookupText(580), Instance);
														// The two client counters are summed and shifted
														// right by 10, which divides by 1024 and truncates:
														// a sum of 5000 shows as 4.
														AlertBox.ShowWithThreeActions(GameClient.LookupText(604) + ((ClientNetwork.ActiveClient.BytesSent + ClientNetwork.ActiveClient.e) >> 10) + GameClient.LookupText(140), quitCommand, null, MenuCommand.CancelInstance);
													}
												}
												else
												{
													// Code 10 assumes the active popup is a
													// SelectionPanel with a name in option 0 and an
													// amount in option 1.
													SelectionPanel panel = (SelectionPanel)GameScreen.ActivePopup;
													string name = panel.GetOptionText(0);
													string amountText = panel.GetOptionText(1);
													try
													{
														// Empty amount text counts as 0, so "12" gives 12
														// and "" gives 0. Non-numeric text throws, and the
														// catch below swallows it, so no confirmation
														// appears.
														int amount = java.lang.Integer.parseInt(java.lang.String.instancehelper_length(amountText) != 0 ? amountText : "0");
														string message = GameClient.LookupText(299) + " " + name + ". " + GameClient.LookupText(376) + " " + amount + ".";
														MenuCommand.StaticInit();
														AlertBox.ShowWithThreeActions(message, new MenuCommand(1001, GameClient.LookupText(580), this), null, MenuCommand.CancelInstance);
													}
													catch (System.Exception)
													{
													}
												}
											}
											else
											{
												// Code 8: when connected the callback runs at once
												// and is then cleared; otherwise it stays set while
												// Connect is called.
												ClientNetwork.PendingCallback = new ShowInfoHandler(this);
												if (ClientNetwork.IsConnectedToServer())
												{
													ClientNetwork.PendingCallback.Receive(null);
													ClientNetwork.PendingCallback = null;
												}
												else
												{
													AlertBox.ShowSimple(GameClient.LookupText(83));
													ClientNetwork.Connect();
												}
											}
										}
										else
										{
											try
											{
												// Code 7; a platform that cannot handle the URL is
												// ignored.
												BaseCanvas.Application.m.platformRequest(ClientNetwork.LegalPageUrl);
											}
											catch (ConnectionNotFoundException)
											{
											}
										}
									}
									else
									{
										// Code 6; the second line includes LoadHotline's result,
										// which may read storage on first use.
										string[] lines = new string[2] { GameMessageHub.GetText(303), GameMessageHub.GetText(316) + ": " + LoadHotline() };
										MenuHandler.Instance.OpenDialog("", GameClient.LookupText(605), lines, null, null, null, false);
									}
								}
								else
								{
									GameScreen.PopScreen(null);
								}
							}
							else
							{
								MenuCommand.StaticInit();
								string continueLabel = GameClient.LookupText(87);
								// On screens 128 pixels wide or less, the trimmed continue label
								// is replaced with a shorter form if it equals one exact text.
								if (BaseCanvas.ScreenWidth <= 128)
								{
									continueLabel = java.lang.String.instancehelper_trim(continueLabel);
									if (continueLabel == "Tiếp tục")
									{
										continueLabel = "T.tục";
									}
								}
								MenuCommand continueCommand = new MenuCommand(401, continueLabel, this);
								MenuCommand.StaticInit();
								MenuCommand backCommand = new MenuCommand(402, GameClient.LookupText(103), this);
								AlertBox.ShowWithActions(GameClient.LookupText(73), continueCommand, backCommand);
							}
						}
						else
						{
							// Code 3: StartServiceHandler is the pending action and
							// DialHotlineHandler the failure fallback. When connected, the pending
							// action runs immediately and is not cleared here.
							ClientNetwork.PendingCallback = new StartServiceHandler(this);
							ClientNetwork.FailureCallback = new DialHotlineHandler(this);
							if (!ClientNetwork.IsConnectedToServer())
							{
								AlertBox.ShowSimple(GameClient.LookupText(83));
								ClientNetwork.Connect();
							}
							else
							{
								ClientNetwork.PendingCallback.Receive(null);
							}
						}
					}
					else
					{
						// Code 2 resends the text and address stored by ReceiveMessage.
						SendStoredSms();
					}
				}
				else
				{
					((GameScreen)BaseCanvas.GetScreen()).RemovePopup(GameScreen.ActivePopup);
				}
			}
			else
			{
				// Code -1 unpauses the canvas before calling into the application.
				BaseCanvas.Paused = false;
				BaseCanvas.Application.b();
			}
		}

		/// <summary>
		/// Only type 1 is handled. With a non-empty ReplyPrefix, syntax is cut at its first '?' and
		/// the prefix appended, so "ABC?x" with prefix "XY" sends "ABCXY" to number. Syntax without
		/// '?' makes Substring(0, -1) throw. Without a prefix, the game only shows text 178.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void HandleSmsReceived(byte type, string syntax, string number)
		{
			int kind = type;
			if (kind == 1)
			{
				if (ReplyPrefix != null && ReplyPrefix.Length != 0)
				{
					AlertBox.ShowChoice(GameClient.LookupText(435), true);
					int end = syntax.IndexOf('?');
					ClientNetwork.SendSms(syntax.Substring(0, end) + ReplyPrefix,
					"sms://" + number, new ConfirmSmsHandler(this), new ErrorSmsHandler(this));
					ReplyPrefix = null;
					return;
				}
				AlertBox.ShowChoice(GameClient.LookupText(178), true);
			}
		}

		/// <summary>
		/// Text and number are stored even when sendSms is false, so a later code-2 command can
		/// still send them. In that case only a prompt with the title is shown.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReceiveMessage(string title, bool sendSms, string text, string number)
		{
			int n = sendSms ? 1 : 0;
			messageText = text;
			address = number;
			if (n == 0)
			{
				AlertBox.ShowChoice(title + " " + GameClient.LookupText(167), true);
			}
			else
			{
				java.lang.System.@out.println("Gui tin nhan toi :" + text + ":" + number);
				SendStoredSms();
			}
		}

		/// <summary>
		/// Tries system properties in order, treating null, the literal "null" and "" as missing.
		/// The last value is returned as is, except that null becomes "", so "null" can still come
		/// back. Any exception also yields "".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetLocationAreaCode()
		{
			try
			{
				string m = java.lang.System.getProperty("lac");
				if ((m == null) || (m == "null") || (m == ""))
				{
					m = java.lang.System.getProperty("com.nokia.mid.lac");
				}

				if ((m == null) || (m == "null") || (m == ""))
				{
					m = java.lang.System.getProperty("LocAreaCode");
				}

				if ((m == null) || (m == "null") || (m == ""))
				{
					m = java.lang.System.getProperty("phone.lac");
				}

				if (m == null)
				{
					return "";
				}
				return m;
			}
			catch (System.Exception)
			{
				return "";
			}
		}
        
		/// <summary>
		/// Same fallback pattern as GetLocationAreaCode, over five country-code property names.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetCountryCode()
		{
			try
			{
				string m = java.lang.System.getProperty("mcc");
				if ((m == null) || (m == "null") || (m == ""))
				{
					m = java.lang.System.getProperty("phone.mcc");
				}

				if ((m == null) || (m == "null") || (m == ""))
				{
					m = java.lang.System.getProperty("com.nokia.mid.mcc");
				}

				if ((m == null) || (m == "null") || (m == ""))
				{
					m = java.lang.System.getProperty("com.nokia.mid.countrycode");
				}

				if ((m == null) || (m == "null") || (m == ""))
				{
					m = java.lang.System.getProperty("com.lge.cmcc");
				}

				if (m == null)
				{
					return "";
				}
				return m;
			}
			catch (System.Exception)
			{
				return "";
			}
		}

		/// <summary>
		/// Same fallback pattern, over five network-code property names.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetNetworkCode()
		{
			try
			{
				string m = java.lang.System.getProperty("mnc");
				if ((m == null) || (m == "null") || (m == ""))
				{
					m = java.lang.System.getProperty("phone.mnc");
				}

				if ((m == null) || (m == "null") || (m == ""))
				{
					m = java.lang.System.getProperty("com.nokia.mid.networkid");
				}

				if ((m == null) || (m == "null") || (m == ""))
				{
					m = java.lang.System.getProperty("com.nokia.mid.mnc");
				}
				if ((m == null) || (m == "null") || (m == ""))
				{
					m = java.lang.System.getProperty("com.lge.cmnc");
				}

				if (m == null)
				{
					return "";
				}
				return m;
			}
			catch (System.Exception)
			{
				return "";
			}
		}

		/// <summary>
		/// Same fallback pattern, over six cell-id property names.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetCellId()
		{
			try
			{
				string m = java.lang.System.getProperty("Cell-ID");
				if ((m == null) || (m == "null") || (m == ""))
				{
					m = java.lang.System.getProperty("CellID");
				}

				if ((m == null) || (m == "null") || (m == ""))
				{
					m = java.lang.System.getProperty("com.nokia.mid.cellid");
				}

				if ((m == null) || (m == "null") || (m == ""))
				{
					m = java.lang.System.getProperty("phone.cid");
				}

				if ((m == null) || (m == "null") || (m == ""))
				{
					m = java.lang.System.getProperty("com.samsung.cellid");
				}

				if ((m == null) || (m == "null") || (m == ""))
				{
					m = java.lang.System.getProperty("com.siemens.cellid");
				}
				
				if (m == null)
				{
					return "";
				}
				return m;
			}
			catch (System.Exception)
			{
				return "";
			}
		}
	}
}
