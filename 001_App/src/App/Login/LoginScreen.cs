/*
 * Runs the login and registration screen: it lays out username, password and confirm-password
 * fields over a drawn panel beneath a sliding banner, with the farm scene painted behind. Menu
 * commands built in BuildLayout all route back to Receive. Receive validates the fields, switches
 * between login mode (mode 0) and register mode (mode 1), and opens the server-picker dialog
 * filled by BuildServerList. Picking a server copies its host and port into ClientNetwork; a
 * pending callback is then set and either run at once when a connection exists, or left in place
 * while Connect runs. The server list is kept in the "server_list" record, written by
 * SaveServerList and read back by LoadServerList in the same field order.
 */
using game.platform;
using java.io;
using java.lang;
using java.util;
using vn.me.core;
using vn.me.Callbacks;
using vn.me.Geometry;
using vn.me.Ui;
using App.Callbacks2;
using App.Client;
using App.Dialogs;
using App.Dispatch;
using App.Game.Farm.Messages;
using App.Game.Views;
using App.Hotline;
using App.Me.Screens;
using App.Screens;
using App.Widgets.Animation;

namespace App.Login
{
  public sealed class LoginScreen : GameScreen
  {
    private string hotlineText;
    private string versionText;
    private string creditPrefix;
    private string creditName;
    public static bool isInitialized;
    /// <summary>
    /// Credentials are static so Login and the server-selection branch of Receive can pass them on
    /// after the picker closes; Receive fills them just before opening the picker.
    /// </summary>
    public static string UserName;
    public static string Password;
    private TextField userNameField;
    private TextField passwordField;
    private TextField confirmPasswordField;
    private BoardCell optionToggle;
    /// <summary>
    /// Left edge and width of the text fields; both are 0 until the first BuildLayout, which
    /// replaces the bounds the constructor gives the fields.
    /// </summary>
    private int fieldX;
    private int fieldWidth;
    /// <summary>
    /// Height of the rounded panel behind the fields, set by BuildLayout for each form and also
    /// given to the server dialog.
    /// </summary>
    private int panelHeight;
    /// <summary>
    /// Current banner top; Update moves it halfway toward bannerTargetY each frame, and
    /// ResetAnimation puts it one banner height above the screen.
    /// </summary>
    private int bannerY;
    private int bannerTargetY;
    /// <summary>
    /// 0 while the login form is shown, 1 while the register form is shown; Receive reads it to
    /// decide whether codes 1, 2 and 16 submit, switch forms, or pick a callback.
    /// </summary>
    private byte mode;
    private MenuCommand loginCommand;
    private MenuCommand registerCommand;
    private MenuCommand forgotPasswordCommand;
    private MenuCommand forgotPasswordInputCommand;
    private MenuCommand confirmResetCommand;
    private MenuCommand cancelResetCommand;
    private MenuCommand aboutCommand;
    private MenuCommand exitCommand;
    private MenuCommand hotlineCommand;
    private ScrollingLabel serverLabel;
    public long timestamp;
    private bool showPanel;
    /// <summary>
    /// Server picker; recreated by every BuildLayout call and refilled by BuildServerList.
    /// </summary>
    private AlertBox serverDialog;
    private IImage serverIcon;
    private IImage banner;
    private int horizontalPadding;
    private int spare;

    /// <summary>
    /// GameScreen statics are set up before isInitialized is raised.
    /// </summary>
    static LoginScreen()
    {
      GameScreen.InitStatics();
      LoginScreen.isInitialized = true;
    }

    public static void InitializeType()
    {
    }

    /// <summary>
    /// Refills the server picker from the stored list and slides it in: a header of title plus
    /// border, then a scrollable container with one cell per ServerList entry, in list order, each
    /// firing command 16. Receive relies on the list container being the dialog's second child and
    /// on cell order matching ServerList order.
    /// </summary>
    public void BuildServerList()
    {
      LoginScreen.LoadServerList();
      if (this.serverIcon == null)
        this.serverIcon = ImageLoader.a("/basic.dat", 0);
      this.serverDialog.ClearChildren();
      ScrollingLabel.InitializeStatics();
      ScrollingLabel titleLabel = new ScrollingLabel(GameClient.LookupText(428), Fonts.TextRenderer);
      titleLabel.SetBounds(0, 0, this.serverDialog.Width, titleLabel.Height);
      titleLabel.Anchor = 17;
      BorderDecorator border = new BorderDecorator();
      border.SetBounds(0, titleLabel.Height, this.serverDialog.Width, border.Height);
      int headerHeight = titleLabel.Height + border.Height;
      Container.EnsureInitialized2();
      Container header = new Container(0, 0, this.serverDialog.Width, headerHeight);
      header.AddChild(titleLabel);
      header.AddChild(border);
      Container.EnsureInitialized2();
      Container serverList = new Container(0, titleLabel.Height + 2, this.serverDialog.Width, this.serverDialog.Height - headerHeight - 2);
      int count = ClientNetwork.ServerList.size();
      for (int index = 0; index < count; ++index)
      {
        LabelEntry entry = (LabelEntry) ClientNetwork.ServerList.elementAt(index);
        BoardCell cell = new BoardCell();
        cell.SetImage(this.serverIcon);
        RichText font = Fonts.TextRenderer;
        cell.SetFonts(font, font);
        cell.Text = entry.Title;
        MenuCommand.StaticInit();
        cell.SelectCommand = new MenuCommand(16, GameClient.LookupText(337), this);
        cell.focusColor = -13538619;
        // Cells stack one footer height apart below a 2-pixel gap; e.g. with FooterHeight 20 the
        // entry at index 2 starts at y 42.
        cell.SetBounds(0, index * Theme.FooterHeight + 2, this.serverDialog.Width, Theme.FooterHeight);
        serverList.AddChild(cell);
      }
      // Centred horizontally and started above the screen with a negative y; TargetY then places
      // it just over the username field, where the panel is drawn.
      this.serverDialog.SetBounds(BaseCanvas.ScreenWidth - this.serverDialog.Width >> 1, -(BaseCanvas.ScreenHeight - this.serverDialog.Height >> 1), this.serverDialog.Width, this.serverDialog.Height);
      this.serverDialog.Height = this.panelHeight;
      this.serverDialog.TargetY = this.userNameField.Y2 - Theme.IconPadding;
      this.serverDialog.AddChild(header);
      this.serverDialog.AddChild(serverList);
      serverList.SetLayoutMode(0);
      this.serverDialog.SetLayoutMode(0);
      serverList.VerticallyScrollable = true;
      this.serverDialog.Activate(true);
      // An empty list leaves nothing to focus; otherwise the first server is preselected.
      if (serverList.GetChildCount() <= 0)
        return;
      serverList.GetChild(0).SetFocused(true);
    }

    public LoginScreen()
      : base(true)
    {
      this.versionText = GameState.ServerName + " beta";
      this.creditPrefix = "Một ứng dụng của";
      this.creditName = "LorviRix.";
      this.mode = 0;
      this.showPanel = true;
      this.spare = 2;
      this.IsPaused = true;
      this.DefaultFont = Assets.TextPainter;
      this.Title = "LOGIN_SCREEN";
      this.horizontalPadding = Theme.Padding;
      TextField.InitStatics();
      // fieldX and fieldWidth are still 0 here; BuildLayout below sets the real bounds.
      this.userNameField = new TextField(this.fieldX, BaseCanvas.CenterY - Theme.FooterHeight - Theme.IconPadding, this.fieldWidth, Theme.FooterHeight);
      TextField.InitStatics();
      this.passwordField = new TextField(this.fieldX, BaseCanvas.CenterY, this.fieldWidth, Theme.FooterHeight);
      TextField.InitStatics();
      this.confirmPasswordField = new TextField(this.fieldX, BaseCanvas.CenterY + Theme.FooterHeight + Theme.IconPadding, this.fieldWidth, Theme.FooterHeight);
      this.optionToggle = new BoardCell(1);
      ScrollingLabel.InitializeStatics();
      this.serverLabel = new ScrollingLabel(GameClient.LookupText(331), Fonts.TextRenderer);
      this.banner = ImageLoader.a("/banner.dat", 0);
      this.BuildLayout(0);
      // Loads the farm scene that PaintBackground draws behind the form and offsets its camera
      // from the screen centre.
      FarmScene.LoadScene(1);
      FarmScene.SetCameraOffset(BaseCanvas.CenterX - 160, BaseCanvas.CenterY - 160);
      MenuHandler.PendingCallback = new LogoutCallback(this);
      this.userNameField.SetFocused(true);
    }

    /// <summary>
    /// Stores the credentials and flag in shared statics, then runs LoginCallback. If a connection
    /// exists it runs at once; otherwise a timed notice is shown and Connect starts with the
    /// callback already set in ClientNetwork.PendingCallback. Receive codes 6, 16, 18 and 151
    /// follow the same connect-or-run pattern with other callbacks.
    /// </summary>
    public static void Login(string str1, string str2, bool b)
    {
      HotlineManager.HotlineEnabled = b;
      LoginScreen.UserName = str1;
      LoginScreen.Password = str2;
      ClientNetwork.PendingCallback = new LoginCallback();
      if (ClientNetwork.IsConnectedToServer())
      {
        java.lang.System.@out.println("Have Connected. Now just login");
        ClientNetwork.PendingCallback.Receive(null);
        return;
      }
      App.Me.Screens.AlertBox.ShowTimed(GameClient.LookupText(83), true);
      ClientNetwork.Connect();
    }

    /// <summary>
    /// Serialises ServerList as an int count followed, per entry, by Title and Text as UTF strings
    /// and Count as an int. LoadServerList reads this exact order back, so the two must change
    /// together.
    /// </summary>
    public static void SaveServerList()
    {
      try
      {
        ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
        DataOutputStream dataOutputStream = new DataOutputStream(byteArrayOutputStream);
        int size = ClientNetwork.ServerList.size();
        dataOutputStream.writeInt(size);
        int index = 0;
        while (index < size)
        {
          LabelEntry entry = (LabelEntry) ClientNetwork.ServerList.elementAt(index);
          dataOutputStream.writeUTF(entry.Title);
          dataOutputStream.writeUTF(entry.Text);
          dataOutputStream.writeInt(entry.Count);
          ++index;
        }
        dataOutputStream.close();
        // The old record is removed first, then the new bytes are written under the same key.
        GameClient.DeleteRecord("server_list");
        GameClient.SaveRecord("server_list", byteArrayOutputStream.toByteArray());
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Draws the banner, then the panel, so the panel and hotline text land over the banner each
    /// frame. Anchor 17 is the MIDP horizontal-centre plus top pair, which is why callers pass the
    /// screen's centre x.
    /// </summary>
    private void DrawBanner(IGraphics graphics, int x, int y)
    {
      graphics.drawImage(this.banner, x, y, 17);
      this.DrawPanel();
    }

    /// <summary>
    /// Computes field geometry and panel height for the given form (0 login, 1 register) and
    /// positions every widget. It then rebuilds all menu commands, the main container and the
    /// server dialog, so each call replaces the command and dialog objects made by the previous
    /// one.
    /// </summary>
    private void BuildLayout(int layoutMode)
    {
      string prefix;
      if (BaseCanvas.ScreenWidth > 240)
        prefix = GameClient.LookupText(331);
      else
        prefix = new StringBuilder().append(GameClient.LookupText(330)).append(" ").append(GameClient.LookupText(362)).toString();
      // Finds a form width from the prefix plus a trial string, trimming the trial string one
      // character per pass until the measure fits within ScreenWidth minus two IconPaddings. E.g.
      // ScreenWidth 240, IconPadding 4: a measure of 250 clamps width to 232 and stops; 200 is
      // kept as is; 236 fits the screen but not 232, so the string is shortened and measured
      // again.
      ScrollingLabel probe = new ScrollingLabel("000000");
      int width;
      do
      {
        int measured = probe.NormalFont.MeasureWidth(new StringBuilder().append(prefix).append(probe.Text).toString()) + (Theme.IconPadding << 1);
        width = measured;
        if (measured >= BaseCanvas.ScreenWidth)
        {
          width = BaseCanvas.ScreenWidth - (Theme.IconPadding << 1);
          break;
        }
        probe.Text = probe.Text.Substring(0, probe.Text.Length - 1);
      }
      while (width > BaseCanvas.ScreenWidth - (Theme.IconPadding << 1) && probe.Text.Length > 0);
      // Fields are inset by horizontalPadding on each side of the centred form; e.g. ScreenWidth
      // 240, width 200, padding 6 gives fieldX 26 and fieldWidth 188.
      this.fieldWidth = width - (this.horizontalPadding << 1);
      this.fieldX = (BaseCanvas.ScreenWidth - width >> 1) + this.horizontalPadding;
      // Login form: two field rows, the toggle row and the server label, with four paddings.
      // Register form: three field rows with six paddings. Any other value keeps the previous
      // height.
      if (layoutMode == 0)
        this.panelHeight = (Theme.IconPadding << 2) + (Theme.FooterHeight << 1) + this.serverLabel.Height + this.optionToggle.Height;
      else if (layoutMode == 1)
        this.panelHeight = Theme.IconPadding * 6 + Theme.FooterHeight * 3;
      if (BaseCanvas.ScreenHeight >= 176)
        this.bannerTargetY = Theme.FooterHeight + (Theme.Padding << 1);
      else
        this.bannerTargetY = Theme.FooterHeight + Theme.IconPadding;
      // top becomes the password field's y: the panel is first pushed against the footer, then
      // raised to share spare room between banner and panel.
      int top = BaseCanvas.ScreenHeight - Theme.FooterHeight - this.panelHeight;
      if (BaseCanvas.ScreenWidth > 240 && BaseCanvas.ScreenHeight > 240)
      {
        // On large screens, room above the username row beyond the banner's resting bottom is
        // halved and the panel moves up by that half. E.g. top 200, FooterHeight 20, IconPadding
        // 4, and a banner 60 high resting at 30 leave 176 - 90 = 86, so top becomes 157.
        if (top - Theme.FooterHeight - Theme.IconPadding > this.banner.getHeight() + this.bannerTargetY)
          top -= top - Theme.FooterHeight - Theme.IconPadding - this.banner.getHeight() - this.bannerTargetY >> 1;
      }
      else if (top - Theme.FooterHeight - Theme.IconPadding > this.banner.getHeight() + this.bannerTargetY - 20)
        top -= top - Theme.FooterHeight - Theme.IconPadding - this.banner.getHeight() - this.bannerTargetY + 20 >> 1;
      // The username row sits one footer height and one padding above top; this clamp keeps it
      // from starting above 2 × IconPadding.
      if (top - Theme.FooterHeight - Theme.IconPadding * 3 < 0)
        top = Theme.FooterHeight + Theme.IconPadding * 3;
      this.userNameField.SetBounds(this.fieldX, top - Theme.FooterHeight - Theme.IconPadding, this.fieldWidth, Theme.FooterHeight);
      this.userNameField.SetLabel(GameClient.LookupText(298));
      this.userNameField.SetInputMode(3);
      this.passwordField.SetBounds(this.fieldX, top, this.fieldWidth, Theme.FooterHeight);
      // The confirm field takes the row below the password; the toggle is placed at that same y.
      this.confirmPasswordField.SetBounds(this.fieldX, top + Theme.FooterHeight + Theme.IconPadding, this.fieldWidth, Theme.FooterHeight);
      this.passwordField.SetInputMode(2);
      this.confirmPasswordField.SetInputMode(2);
      this.optionToggle.SetText(GameClient.LookupText(488));
      BoardCell toggle = this.optionToggle;
      RichText font = Fonts.TextRenderer;
      toggle.SetFonts(font, font);
      // The toggle is centred, shifted left by one padding, and widened by the width of Fonts.d
      // plus one padding for the image set on the next line.
      this.optionToggle.SetBounds((BaseCanvas.ScreenWidth >> 1) - (this.optionToggle.Width >> 1) - Theme.IconPadding, top + Theme.FooterHeight + Theme.IconPadding, this.optionToggle.Width + Fonts.d.getWidth() + Theme.Padding, this.optionToggle.Height);
      this.optionToggle.SetImageOnly(Fonts.d, new Point(Fonts.d.getWidth(), Fonts.d.getWidth()));
      int labelWidth;
      // Screens 240 wide or more get the longer label set, narrower ones the shorter set. In both
      // cases the confirm label's width plus five paddings becomes one label width for all three
      // fields, so their inputs line up.
      if (BaseCanvas.ScreenWidth >= 240)
      {
        this.serverLabel.SetText(GameClient.LookupText(331));
        this.userNameField.SetLabel(GameClient.LookupText(298));
        this.passwordField.SetLabel(GameClient.LookupText(375));
        this.confirmPasswordField.SetLabel(GameClient.LookupText(397));
        labelWidth = Fonts.TextRenderer.MeasureWidth(GameClient.LookupText(397)) + Theme.IconPadding * 5;
      }
      else
      {
        this.serverLabel.SetText(new StringBuilder().append(GameClient.LookupText(330)).append(" ").append(GameClient.LookupText(362)).toString());
        this.userNameField.SetLabel(GameClient.LookupText(298));
        this.passwordField.SetLabel(GameClient.LookupText(348));
        this.confirmPasswordField.SetLabel(GameClient.LookupText(482));
        labelWidth = Fonts.TextRenderer.MeasureWidth(GameClient.LookupText(482)) + Theme.IconPadding * 5;
      }
      this.userNameField.SetLabelWidth(labelWidth);
      this.passwordField.SetLabelWidth(labelWidth);
      this.confirmPasswordField.SetLabelWidth(labelWidth);
      // The server label sits below the toggle row, spanning the full screen width.
      this.serverLabel.SetBounds(0, this.optionToggle.Y2 + this.optionToggle.Height, BaseCanvas.ScreenWidth, this.serverLabel.Height);
      this.serverLabel.Anchor = 17;
      this.MainContainer.AddChild(this.serverLabel);
      MenuCommand.StaticInit();
      // These codes are what Receive switches on; only the login label goes through ShortenLabel.
      this.registerCommand = new MenuCommand(1, GameClient.LookupText(385), this);
      MenuCommand.StaticInit();
      this.loginCommand = new MenuCommand(2, LoginScreen.ShortenLabel(GameClient.LookupText(266)), this);
      this.MiddleCommand = this.loginCommand;
      MenuCommand.StaticInit();
      this.LeftCommand = new MenuCommand(3, GameClient.LookupText(275), this);
      MenuCommand.StaticInit();
      this.forgotPasswordCommand = new MenuCommand(4, GameClient.LookupText(154), this);
      MenuCommand.StaticInit();
      this.forgotPasswordInputCommand = new MenuCommand(5, GameClient.LookupText(337), this);
      MenuCommand.StaticInit();
      this.confirmResetCommand = new MenuCommand(6, GameClient.LookupText(580), this);
      MenuCommand.StaticInit();
      this.cancelResetCommand = new MenuCommand(7, GameClient.LookupText(300), this);
      MenuCommand.StaticInit();
      this.aboutCommand = new MenuCommand(8, GameClient.LookupText(222), this);
      MenuCommand.StaticInit();
      this.exitCommand = new MenuCommand(9, GameClient.LookupText(139), this);
      MenuCommand.StaticInit();
      this.hotlineCommand = new MenuCommand(11, GameClient.LookupText(205), this);
      Container.EnsureInitialized2();
      // A fresh container replaces the previous one; the widgets are added to it below.
      this.MainContainer = new Container(0, 0, BaseCanvas.ScreenWidth, BaseCanvas.ScreenHeight);
      this.ResetAnimation();
      this.MainContainer.Navigating = true;
      // Saved "nick" and "pass" records prefill the form; the toggle starts on only when the saved
      // username is non-empty.
      this.userNameField.SetText(GameClient.LoadStringRecord("nick"));
      this.passwordField.SetText(GameClient.LoadStringRecord("pass"));
      this.optionToggle.toggled = this.userNameField.GetText().Length > 0;
      this.optionToggle.RightCommand = this.loginCommand;
      this.AddTextInput(this.confirmPasswordField);
      this.hotlineText = new StringBuilder().append(GameClient.LookupText(205)).append(": ").append(HotlineManager.LoadHotline()).toString();
      this.AddWidget(this.userNameField);
      this.AddWidget(this.passwordField);
      this.AddWidget(this.confirmPasswordField);
      this.AddWidget(this.optionToggle);
      this.AddWidget(this.serverLabel);
      App.Me.Screens.AlertBox.ResetDefaults();
      // The dialog matches the form width and starts 120 high; BuildServerList later resizes and
      // positions it.
      this.serverDialog = new AlertBox(BaseCanvas.ScreenWidth - width >> 1, 0, width, 120);
      AlertBox dialog1 = this.serverDialog;
      MenuCommand.StaticInit();
      // Dialog soft keys: code 152 fetches server info, code 17 closes the dialog.
      dialog1.LeftCommand = new MenuCommand(152, GameClient.LookupText(548), this);
      AlertBox dialog2 = this.serverDialog;
      MenuCommand.StaticInit();
      dialog2.RightCommand = new MenuCommand(17, GameClient.LookupText(41), this);
      this.serverDialog.Y2 = -100;
    }

    /// <summary>
    /// Only on screens 128 pixels wide or less are the login and register texts swapped for
    /// abbreviated forms. Other labels, and every label on wider screens, pass unchanged, and the
    /// trimmed copy is returned only in the narrow case.
    /// </summary>
    private static string ShortenLabel(string label)
    {
      if (BaseCanvas.ScreenWidth <= 128)
      {
        if ((label = label.Trim()).Equals(GameClient.LookupText(266)))
          return "Đ.nhập";
        else
          return label.Equals(GameClient.LookupText(385)) ? "Đ.ký" : label;
      }
      else
        return label;
    }

    /// <summary>
    /// Lays out the three-field form, makes the register command the middle soft key and hides the
    /// toggle and server label. ResetAnimation returns fields and banner to their start values so
    /// they animate in again. Show treats a hidden server label as meaning this form was last
    /// shown.
    /// </summary>
    private void SwitchToRegister()
    {
      this.BuildLayout(1);
      this.MiddleCommand = this.registerCommand;
      this.mode = 1;
      this.userNameField.Visible = true;
      this.passwordField.Visible = true;
      this.confirmPasswordField.Visible = true;
      this.optionToggle.Visible = false;
      this.serverLabel.Visible = false;
      this.ResetAnimation();
    }

    /// <summary>
    /// Restores the login form: both fields, toggle and server label visible, the login command in
    /// the middle, and the animation restarted.
    /// </summary>
    private void SwitchToLogin()
    {
      this.mode = 0;
      this.BuildLayout(0);
      this.MainContainer.HandleItemSelection(this.confirmPasswordField);
      this.optionToggle.Visible = true;
      this.serverLabel.Visible = true;
      this.userNameField.Visible = true;
      this.passwordField.Visible = true;
      this.MiddleCommand = this.loginCommand;
      this.ResetAnimation();
    }

    /// <summary>
    /// Fills a rounded rectangle behind the fields, starting 5 pixels above the username row,
    /// panelHeight tall, fieldWidth plus both paddings wide and centred. The frame is 2 pixels
    /// wider on each side, and the hotline text is drawn at the top right on every pass.
    /// </summary>
    private void DrawPanel()
    {
      if (!this.showPanel)
        return;
      BaseCanvas.Graphics.setColor(4945818);
      IGraphics graphics = BaseCanvas.Graphics;
      int x = BaseCanvas.ScreenWidth - this.fieldWidth - (this.horizontalPadding << 1) >> 1;
      int y = this.userNameField.Y2 - 5;
      int width = this.fieldWidth + (this.horizontalPadding << 1);
      int height = this.panelHeight;
      int radius = Theme.CornerRadius;
      graphics.fillRoundRect(x, y, width, height, radius, radius);
      Theme.DrawRoundedFrame((BaseCanvas.ScreenWidth - this.fieldWidth - (this.horizontalPadding << 1) >> 1) - 2, this.userNameField.Y2 - 5, this.fieldWidth + (this.horizontalPadding << 1) + 4, this.panelHeight);
      Assets.TextPainter.Draw(BaseCanvas.Graphics, this.hotlineText, BaseCanvas.ScreenWidth - 2, 1, 24);
    }

    /// <summary>
    /// Username, confirm field and toggle get -fieldX; the password field gets the mirror value
    /// ScreenWidth + fieldX. The banner is lifted one full banner height above the top so Update
    /// eases it back down.
    /// </summary>
    private void ResetAnimation()
    {
      this.userNameField.X2 = -this.fieldX;
      this.passwordField.X2 = BaseCanvas.ScreenWidth + this.fieldX;
      this.confirmPasswordField.X2 = -this.fieldX;
      this.optionToggle.X2 = -this.fieldX;
      this.bannerY = -this.banner.getHeight();
    }

    /// <summary>
    /// Clears ServerList and rebuilds it from the record in SaveServerList's order, with the last
    /// two LabelEntry arguments as zero. Returns true only when the record reads through. On an
    /// IOException it returns false, keeping entries read so far. With no record it adds one
    /// default entry from the current ServerHost and ServerPort and returns false.
    /// </summary>
    private static bool LoadServerList()
    {
      ClientNetwork.ServerList.removeAllElements();
      byte[] data;
      if ((data = GameClient.ReadRecord("server_list")) != null)
      {
        try
        {
          DataInputStream input = new DataInputStream(new ByteArrayInputStream(data));
          int count = input.readInt();
          int index = 0;
          while (index < count)
          {
            LabelEntry entry = new LabelEntry(input.readUTF(), input.readUTF(), input.readInt(), 0, 0);
            ClientNetwork.ServerList.addElement(entry);
            ++index;
          }
          input.close();
          return true;
        }
        catch (IOException)
        {
        }
      }
      else
        ClientNetwork.ServerList.addElement(new LabelEntry("Máy chủ 1", ClientNetwork.ServerHost, ClientNetwork.ServerPort, 3500, 0));
      return false;
    }

    /// <summary>
    /// Leaving the screen resets the animation and copies the current host and port into the
    /// configured pair. Event entries are loaded and started only if they are not already running.
    /// </summary>
    public override void Hide()
    {
      base.Hide();
      this.ResetAnimation();
      ClientNetwork.ConfiguredHost = ClientNetwork.ServerHost;
      ClientNetwork.ConfiguredPort = ClientNetwork.ServerPort;
      if (EventEntry.IsRunning)
        return;
      EventEntry.LoadEntries();
      EventEntry.Start();
    }

    /// <summary>
    /// Eases the banner by half the remaining distance per frame using an arithmetic shift; e.g.
    /// toward target 30 from -60: -60, -15, 7, 18.
    /// </summary>
    public override void Update()
    {
      base.Update();
      if (this.bannerTargetY == this.bannerY)
        return;
      this.bannerY += this.bannerTargetY - this.bannerY >> 1;
    }

    /// <summary>
    /// Nothing is drawn until the farm scene's tiles are loaded.
    /// </summary>
    public override void Render()
    {
      if (!FarmScene.TilesLoaded)
        return;
      base.Render();
    }

    public override void PaintBackground()
    {
      FarmScene.ClearBackdrop();
      FarmScene.DrawBackground();
    }

    /// <summary>
    /// Paints the banner, and through DrawBanner the panel and hotline text, 20 pixels higher
    /// unless the screen is at least 240 wide and over 240 tall; this matches the allowance in
    /// BuildLayout. Credits and version text are drawn above the footer before base.Update2 runs.
    /// </summary>
    public override void Update2()
    {
      if (BaseCanvas.ScreenWidth >= 240)
      {
        if (BaseCanvas.ScreenHeight > 240)
          this.DrawBanner(BaseCanvas.Graphics, BaseCanvas.CenterX, this.bannerY);
        else
          this.DrawBanner(BaseCanvas.Graphics, BaseCanvas.CenterX, this.bannerY - 20);
      }
      else
        this.DrawBanner(BaseCanvas.Graphics, BaseCanvas.CenterX, this.bannerY - 20);
      if (this.versionText != null)
      {
        int y = BaseCanvas.ScreenHeight - Theme.FooterHeight - Assets.TextPainter.GetHeight() - 1;
        // Credits take two left-aligned lines; shorter screens use offsets of +5 and +1 instead of
        // -1, while the version stays on the bottom line at the right edge.
        if (BaseCanvas.ScreenHeight >= 240)
        {
          Assets.TextPainter.Draw(BaseCanvas.Graphics, this.creditPrefix, 1, BaseCanvas.ScreenHeight - Theme.FooterHeight - 2 * Assets.TextPainter.GetHeight() - 1, 20);
          Assets.TextPainter.Draw(BaseCanvas.Graphics, this.creditName, 1, BaseCanvas.ScreenHeight - Theme.FooterHeight - Assets.TextPainter.GetHeight() - 1, 20);
        }
        else
        {
          Assets.TextPainter.Draw(BaseCanvas.Graphics, this.creditPrefix, 1, BaseCanvas.ScreenHeight - Theme.FooterHeight - 2 * Assets.TextPainter.GetHeight() + 5, 20);
          Assets.TextPainter.Draw(BaseCanvas.Graphics, this.creditName, 1, BaseCanvas.ScreenHeight - Theme.FooterHeight - Assets.TextPainter.GetHeight() + 1, 20);
        }
        Assets.TextPainter.Draw(BaseCanvas.Graphics, this.versionText, BaseCanvas.ScreenWidth - 1, y, 24);
      }
      base.Update2();
    }

    /// <summary>
    /// After base.Show and a farm offset refresh, the server label's visibility tells which form
    /// was last shown, and that form is rebuilt and reanimated.
    /// </summary>
    public override void Show()
    {
      base.Show();
      FarmScene.UpdateLayoutOffsets();
      if (this.serverLabel.Visible)
      {
        this.BuildLayout(0);
        this.SwitchToLogin();
      }
      else
      {
        this.BuildLayout(1);
        this.SwitchToRegister();
      }
    }

    /// <summary>
    /// Handles every command on this screen; obj is an object array whose first item is the
    /// MenuCommand. Codes 1 and 2 work in two steps. In the other mode they only switch forms; in
    /// their own mode they validate and open the server picker. The network step happens in code 16
    /// after a server is chosen.
    /// </summary>
    public override void Receive(object obj)
    {
      MenuCommand command = (MenuCommand) ((object[]) obj)[0];
      java.lang.System.@out.println(new StringBuilder("actionPerformed crm ID = ").append(command.Code).toString());
      switch (command.Code)
      {
        case 0:
        case 10:
          base.RemovePopup(GameScreen.ActivePopup);
          break;
        case 1:
          if (this.mode == 1)
          {
            // The username is lowercased and trimmed before checks; the password is kept as typed.
            // Checks run in order (empty name, empty password, mismatch), each focusing the field
            // at fault.
            LoginScreen.UserName = this.userNameField.GetText().ToLower().Trim();
            LoginScreen.Password = this.passwordField.GetText();
            string str = this.confirmPasswordField.GetText();
            if ((LoginScreen.UserName ?? "").Equals(""))
            {
              this.userNameField.Focus();
              App.Me.Screens.AlertBox.Show(GameClient.LookupText(132));
            }
            else if ((LoginScreen.Password ?? "").Equals(""))
            {
              this.passwordField.Focus();
              App.Me.Screens.AlertBox.Show(GameClient.LookupText(133));
            }
            else if (!(LoginScreen.Password ?? "").Equals(str ?? ""))
            {
              this.confirmPasswordField.Focus();
              App.Me.Screens.AlertBox.Show(GameClient.LookupText(322));
            }
            else
              this.BuildServerList();
          }
          else
            this.SwitchToRegister();
          break;
        case 2:
          if (this.mode == 0)
          {
            LoginScreen.UserName = this.userNameField.GetText().ToLower().Trim();
            LoginScreen.Password = this.passwordField.GetText();
            if ((LoginScreen.UserName ?? "").Equals(""))
            {
              this.userNameField.Focus();
              App.Me.Screens.AlertBox.Show(GameClient.LookupText(393));
            }
            else if ((LoginScreen.Password ?? "").Equals(""))
            {
              this.passwordField.Focus();
              App.Me.Screens.AlertBox.Show(GameClient.LookupText(394));
            }
            else
              this.BuildServerList();
          }
          else
            this.SwitchToLogin();
          break;
        case 3:
          Vector vector1;
          (vector1 = new Vector()).addElement(this.mode != 0 ? this.loginCommand : this.registerCommand);
          vector1.addElement(this.forgotPasswordCommand);
          vector1.addElement(this.hotlineCommand);
          vector1.addElement(HotlineManager.RegisterCommand);
          vector1.addElement(this.exitCommand);
          this.ShowOptions(vector1, 0);
          break;
        case 4:
          java.lang.System.@out.println("srcCmd == cmdForgetPass ");
          SelectionPanel.InitializeStatics();
          // The popup's confirm command is code 5, which reads the popup's input.
          this.ShowPopup(new SelectionPanel(new StringBuilder().append(GameClient.LookupText(519)).append(":").toString(), this.forgotPasswordInputCommand, MenuCommand.CancelInstance, 0));
          break;
        case 5:
          java.lang.System.@out.println("srcCmd == cmdForgetPassInut ");
          // The popup's text is stored in HotlineManager.ReplyPrefix before the check. Non-empty
          // text asks for confirmation through codes 6 and 7; empty text shows a notice.
          if ((HotlineManager.ReplyPrefix = ((SelectionPanel) GameScreen.ActivePopup).Input.GetText()) != null && HotlineManager.ReplyPrefix.Length != 0)
          {
            App.Me.Screens.AlertBox.ShowFull(GameClient.LookupText(356), this.confirmResetCommand, null, this.cancelResetCommand, true);
            break;
          }
          App.Me.Screens.AlertBox.ShowChoice(GameClient.LookupText(178), true);
          break;
        case 6:
          App.Me.Screens.AlertBox.ShowDefaultNotice();
          // Same connect-or-run pattern as Login, with SmsSyntaxCallback.
          ClientNetwork.PendingCallback = new SmsSyntaxCallback(this);
          if (ClientNetwork.IsConnectedToServer())
          {
            ClientNetwork.PendingCallback.Receive(null);
            break;
          }
          App.Me.Screens.AlertBox.ShowTimed(GameClient.LookupText(83), true);
          ClientNetwork.Connect();
          break;
        case 7:
          App.Me.Screens.AlertBox.ShowChoice(GameClient.LookupText(174), true);
          break;
        case 8:
          // About lines: the app name from the MIDlet-Name property, the app version, and two
          // fixed texts.
          string[] strArray = new string[4]
          {
            new StringBuilder().append(GameClient.LookupText(371)).append(": ").append(DriverManager.appProperties.getAppProperty("MIDlet-Name")).toString(),
            new StringBuilder().append(GameClient.LookupText(557)).append(": ").append(HotlineManager.GetAppVersion()).toString(),
            GameClient.LookupText(353),
            GameClient.LookupText(354)
          };
          MenuHandler.Instance.OpenDialog("", GameClient.LookupText(222), strArray, null, null, null, false);
          break;
        case 9:
          HotlineManager.Shutdown();
          break;
        case 11:
          Vector vector2;
          (vector2 = new Vector()).addElement(this.aboutCommand);
          vector2.addElement(HotlineManager.InfoCommand);
          vector2.addElement(HotlineManager.ConfirmCommand);
          vector2.addElement(HotlineManager.StartCommand);
          Vector vector3 = vector2;
          MenuCommand.StaticInit();
          // This entry, code 18, is built anew each time the submenu opens.
          MenuCommand menuCommand = new MenuCommand(18, GameMessageHub.GetText(294), this);
          vector3.addElement(menuCommand);
          this.ShowOptions(vector2, 0);
          break;
        case 16:
          // Child 1 is the list container because BuildServerList adds the header first. The
          // focused cell's index maps straight into ServerList because cells were added in list
          // order.
          Container serverList = (Container) this.serverDialog.GetChild(1);
          LabelEntry entry;
          // Live and configured host and port both take the entry's Text and Count, as stored by
          // SaveServerList.
          ClientNetwork.ServerHost = ClientNetwork.ConfiguredHost = (entry = (LabelEntry) ClientNetwork.ServerList.elementAt(serverList.FindFocusedIndex())).Text;
          ClientNetwork.ServerPort = ClientNetwork.ConfiguredPort = entry.Count;
          // Disconnect comes after the new host and port are set and before the connect-or-run
          // step below.
          ClientNetwork.Disconnect();
          if (this.mode == 0)
          {
            // Login mode passes the toggle state as Login's flag.
            LoginScreen.Login(LoginScreen.UserName, LoginScreen.Password, this.optionToggle.toggled);
            break;
          }
          if (this.mode != 1)
            break;
          // Register mode uses RetryLoginCallback with the same connect-or-run pattern.
          ClientNetwork.PendingCallback = new RetryLoginCallback(this);
          if (ClientNetwork.IsConnectedToServer())
          {
            ClientNetwork.PendingCallback.Receive(null);
            break;
          }
          App.Me.Screens.AlertBox.ShowTimed(GameClient.LookupText(83), true);
          ClientNetwork.Connect();
          break;
        case 17:
          this.serverDialog.Dismiss();
          break;
        case 18:
          ClientNetwork.PendingCallback = new ExitCallback(this);
          if (ClientNetwork.IsConnectedToServer())
          {
            ClientNetwork.PendingCallback.Receive(null);
            break;
          }
          App.Me.Screens.AlertBox.ShowTimed(GameClient.LookupText(83), true);
          ClientNetwork.Connect();
          break;
        case 151:
          ClientNetwork.PendingCallback = new RegisterCallback(this);
          if (ClientNetwork.IsConnectedToServer())
          {
            ClientNetwork.PendingCallback.Receive(null);
            break;
          }
          App.Me.Screens.AlertBox.ShowTimed(GameClient.LookupText(83), true);
          ClientNetwork.Connect();
          break;
        case 152:
          // The dialog's left command asks the network layer for server info, with CloseCallback
          // as the handler.
          ClientNetwork.FetchServerInfo(new CloseCallback(this), null);
          break;
        default:
          // Codes not handled here go to GameScreen.
          base.Receive(obj);
          break;
      }
    }
  }
}
