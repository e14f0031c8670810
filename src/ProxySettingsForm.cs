/*
 * Provides a settings dialog for a proxy host, port, user name and password, kept as strings in a
 * current-user ProfileStore under looked-up key names. Load fills the text boxes from the store.
 * Save writes them back, calls the static ConfirmCallback and closes the form. Test makes one
 * download through the typed proxy and shows the outcome in the status label, without saving
 * anything.
 */
using System;
using System.Net;
using System.Windows.Forms;
using MetroFramework.Controls;
using MetroFramework.Forms;

sealed public class ProxySettingsForm : MetroForm { 

    System.ComponentModel.IContainer components;
    MetroTextBox hostTextBox;
    MetroButton saveButton;
    MetroTextBox portTextBox;
    MetroLabel hostLabel;
    MetroLabel portLabel;
    MetroButton testButton;
    MetroLabel statusLabel;
    MetroTextBox userTextBox;
    MetroTextBox passwordTextBox;
    MetroLabel userLabel;
    MetroLabel passwordLabel;

    public delegate void ConfirmHandler();
    /// <summary>
    /// Static, so it is shared by every instance and is called after the new values are written,
    /// letting a listener read them back from the store.
    /// </summary>
    public static ConfirmHandler ConfirmCallback;
    ProfileStore store = new ProfileStore(StringLookup.GetString(679700471), ProfileStore.StoreKind.CurrentUser);

    public ProxySettingsForm() {
        InitializeComponent();
    }

    void SaveButton_Click(object sender, EventArgs e) {
        // An empty host writes looked-up defaults to both the host key and a companion key. A
        // non-empty host writes a different looked-up value to the companion key plus the typed
        // host.
        if (hostTextBox.Text == string.Empty | hostTextBox.Text == null) {
            store.SetValue(StringLookup.GetString(679700619), StringLookup.GetString(679700660), ProfileStore.StoreOption.String);
            store.SetValue(StringLookup.GetString(679700651), StringLookup.GetString(679700694), ProfileStore.StoreOption.String);
        }
        else {
            store.SetValue(StringLookup.GetString(679700619), StringLookup.GetString(679701819), ProfileStore.StoreOption.String);
            store.SetValue(StringLookup.GetString(679700651), hostTextBox.Text, ProfileStore.StoreOption.String);
        }

        // An empty port stores a looked-up default instead of an empty string, while an empty user
        // or password is stored as empty.
        if (portTextBox.Text == string.Empty | portTextBox.Text == null) {
            store.SetValue(StringLookup.GetString(679700678), StringLookup.GetString(679700723), ProfileStore.StoreOption.String);
        }
        else {
            store.SetValue(StringLookup.GetString(679700678), portTextBox.Text, ProfileStore.StoreOption.String);
        }

        if (userTextBox.Text == string.Empty | userTextBox.Text == null) {
            store.SetValue(StringLookup.GetString(679700728), string.Empty, ProfileStore.StoreOption.String);
        }
        else {
            store.SetValue(StringLookup.GetString(679700728), userTextBox.Text, ProfileStore.StoreOption.String);
        }

        if (passwordTextBox.Text == string.Empty | passwordTextBox.Text == null) {
            store.SetValue(StringLookup.GetString(679700715), string.Empty, ProfileStore.StoreOption.String);
        }
        else {
            store.SetValue(StringLookup.GetString(679700715), passwordTextBox.Text, ProfileStore.StoreOption.String);
        }

        if(ConfirmCallback != null) {
            ConfirmCallback();
        }
        Close();
    }

    void TestButton_Click(object sender, EventArgs e) {
        statusLabel.Text = string.Empty;

        string host = hostTextBox.Text;
        int port;
        // A non-numeric port shows the same message as a failed connection test.
        if (!int.TryParse(portTextBox.Text, out port)) {
            statusLabel.Text = StringLookup.GetString(679703973);
            return;
        }
        string user = userTextBox.Text;
        string password = passwordTextBox.Text;

        if (TestProxy(host, port, user, password)) {
            statusLabel.Text = StringLookup.GetString(679703986);
        }
        else {
            statusLabel.Text = StringLookup.GetString(679703973);
        }
    }

    bool TestProxy(string host, int port, string user, string password) {
        try {
            using (WebClient client = new WebClient()) {
                client.Proxy = new WebProxy(host, port);
                // Explicit credentials are used only when both user and password are non-empty;
                // otherwise the process's default credentials are sent.
                if (user != string.Empty && password != string.Empty) {
                    client.Credentials = new NetworkCredential(user, password);
                }
                else {
                    client.Credentials = CredentialCache.DefaultCredentials;
                }
                string url = StringLookup.GetString(679704024);
                // The response body is discarded. Reaching this line means success, and any
                // exception, including from building the WebProxy, turns into false.
                client.DownloadString(url);
                return true;
            }
        }
        catch {
            return false;
        }
    }

    void ProxySettingsForm_Load(object sender, EventArgs e) {
        // Reads the same keys that SaveButton_Click writes, so the key lookups in the two methods
        // must stay in step.
        string host = store.GetValue(StringLookup.GetString(679700651)).ToString();
        string port = store.GetValue(StringLookup.GetString(679700678)).ToString();
        string user = store.GetValue(StringLookup.GetString(679700728)).ToString();
        string password = store.GetValue(StringLookup.GetString(679700715)).ToString();
        hostTextBox.Text = host;
        portTextBox.Text = port;
        userTextBox.Text = user;
        passwordTextBox.Text = password;
    }

    /// <summary>Dispose resources.</summary>
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and places the controls and wires Save, Test and Load. The form is top-most, 80%
    /// opaque and not resizable. The status label starts at zero size with AutoSize, so it grows
    /// when text is set.
    /// </summary>
    void InitializeComponent() {
        hostTextBox = new MetroTextBox();
        saveButton = new MetroButton();
        portTextBox = new MetroTextBox();
        hostLabel = new MetroLabel();
        portLabel = new MetroLabel();
        testButton = new MetroButton();
        statusLabel = new MetroLabel();
        userTextBox = new MetroTextBox();
        passwordTextBox = new MetroTextBox();
        userLabel = new MetroLabel();
        passwordLabel = new MetroLabel();
        SuspendLayout();
        // 
        // hostTextBox
        // 
        // 
        // 
        // 
        hostTextBox.CustomButton.Image = null;
        hostTextBox.CustomButton.Location = new System.Drawing.Point(96, 1);
        hostTextBox.CustomButton.Name = string.Empty;
        hostTextBox.CustomButton.Size = new System.Drawing.Size(21, 21);
        hostTextBox.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
        hostTextBox.CustomButton.TabIndex = 1;
        hostTextBox.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
        hostTextBox.CustomButton.UseSelectable = true;
        hostTextBox.CustomButton.Visible = false;
        hostTextBox.Lines = new string[0];
        hostTextBox.Location = new System.Drawing.Point(74, 58);
        hostTextBox.MaxLength = 32767;
        hostTextBox.Name = StringLookup.GetString(679704052);
        hostTextBox.PasswordChar = '\0';
        hostTextBox.ScrollBars = ScrollBars.None;
        hostTextBox.SelectedText = string.Empty;
        hostTextBox.SelectionLength = 0;
        hostTextBox.SelectionStart = 0;
        hostTextBox.ShortcutsEnabled = true;
        hostTextBox.Size = new System.Drawing.Size(118, 23);
        hostTextBox.TabIndex = 0;
        hostTextBox.UseSelectable = true;
        hostTextBox.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
        hostTextBox.WaterMarkFont = new System.Drawing.Font(StringLookup.GetString(679703606), 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
        // 
        // saveButton
        // 
        saveButton.Location = new System.Drawing.Point(244, 131);
        saveButton.Name = StringLookup.GetString(679704040);
        saveButton.Size = new System.Drawing.Size(75, 23);
        saveButton.TabIndex = 1;
        saveButton.Text = StringLookup.GetString(679704093);
        saveButton.UseSelectable = true;
        saveButton.Click += SaveButton_Click;
        // 
        // portTextBox
        // 
        // 
        // 
        // 
        portTextBox.CustomButton.Image = null;
        portTextBox.CustomButton.Location = new System.Drawing.Point(61, 1);
        portTextBox.CustomButton.Name = string.Empty;
        portTextBox.CustomButton.Size = new System.Drawing.Size(21, 21);
        portTextBox.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
        portTextBox.CustomButton.TabIndex = 1;
        portTextBox.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
        portTextBox.CustomButton.UseSelectable = true;
        portTextBox.CustomButton.Visible = false;
        portTextBox.Lines = new string[0];
        portTextBox.Location = new System.Drawing.Point(236, 58);
        portTextBox.MaxLength = 32767;
        portTextBox.Name = StringLookup.GetString(679704074);
        portTextBox.PasswordChar = '\0';
        portTextBox.ScrollBars = ScrollBars.None;
        portTextBox.SelectedText = string.Empty;
        portTextBox.SelectionLength = 0;
        portTextBox.SelectionStart = 0;
        portTextBox.ShortcutsEnabled = true;
        portTextBox.Size = new System.Drawing.Size(83, 23);
        portTextBox.Style = MetroFramework.MetroColorStyle.Silver;
        portTextBox.TabIndex = 0;
        portTextBox.UseSelectable = true;
        portTextBox.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
        portTextBox.WaterMarkFont = new System.Drawing.Font(StringLookup.GetString(679703606), 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
        // 
        // hostLabel
        // 
        hostLabel.AutoSize = true;
        hostLabel.Location = new System.Drawing.Point(23, 60);
        hostLabel.Name = StringLookup.GetString(679703816);
        hostLabel.Size = new System.Drawing.Size(51, 19);
        hostLabel.TabIndex = 2;
        hostLabel.Text = StringLookup.GetString(679700651);
        // 
        // portLabel
        // 
        portLabel.AutoSize = true;
        portLabel.Location = new System.Drawing.Point(198, 60);
        portLabel.Name = StringLookup.GetString(679704126);
        portLabel.Size = new System.Drawing.Size(37, 19);
        portLabel.TabIndex = 3;
        portLabel.Text = StringLookup.GetString(679700678);
        // 
        // testButton
        // 
        testButton.Location = new System.Drawing.Point(160, 131);
        testButton.Name = StringLookup.GetString(679704108);
        testButton.Size = new System.Drawing.Size(75, 23);
        testButton.TabIndex = 5;
        testButton.Text = StringLookup.GetString(679704129);
        testButton.UseSelectable = true;
        testButton.Click += TestButton_Click;
        // 
        // statusLabel
        // 
        statusLabel.AutoSize = true;
        statusLabel.Location = new System.Drawing.Point(74, 135);
        statusLabel.Name = StringLookup.GetString(679704142);
        statusLabel.Size = new System.Drawing.Size(0, 0);
        statusLabel.TabIndex = 6;
        // 
        // userTextBox
        // 
        // 
        // 
        // 
        userTextBox.CustomButton.Image = null;
        userTextBox.CustomButton.Location = new System.Drawing.Point(96, 1);
        userTextBox.CustomButton.Name = string.Empty;
        userTextBox.CustomButton.Size = new System.Drawing.Size(21, 21);
        userTextBox.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
        userTextBox.CustomButton.TabIndex = 1;
        userTextBox.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
        userTextBox.CustomButton.UseSelectable = true;
        userTextBox.CustomButton.Visible = false;
        userTextBox.Lines = new string[0];
        userTextBox.Location = new System.Drawing.Point(74, 87);
        userTextBox.MaxLength = 32767;
        userTextBox.Name = StringLookup.GetString(679704188);
        userTextBox.PasswordChar = '\0';
        userTextBox.ScrollBars = ScrollBars.None;
        userTextBox.SelectedText = string.Empty;
        userTextBox.SelectionLength = 0;
        userTextBox.SelectionStart = 0;
        userTextBox.ShortcutsEnabled = true;
        userTextBox.Size = new System.Drawing.Size(118, 23);
        userTextBox.TabIndex = 7;
        userTextBox.UseSelectable = true;
        userTextBox.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
        userTextBox.WaterMarkFont = new System.Drawing.Font(StringLookup.GetString(679703606), 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
        // 
        // passwordTextBox
        // 
        // 
        // 
        // 
        passwordTextBox.CustomButton.Image = null;
        passwordTextBox.CustomButton.Location = new System.Drawing.Point(61, 1);
        passwordTextBox.CustomButton.Name = string.Empty;
        passwordTextBox.CustomButton.Size = new System.Drawing.Size(21, 21);
        passwordTextBox.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
        passwordTextBox.CustomButton.TabIndex = 1;
        passwordTextBox.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
        passwordTextBox.CustomButton.UseSelectable = true;
        passwordTextBox.CustomButton.Visible = false;
        passwordTextBox.Lines = new string[0];
        passwordTextBox.Location = new System.Drawing.Point(236, 87);
        passwordTextBox.MaxLength = 32767;
        passwordTextBox.Name = StringLookup.GetString(679704208);
        passwordTextBox.PasswordChar = '\0';
        passwordTextBox.ScrollBars = ScrollBars.None;
        passwordTextBox.SelectedText = string.Empty;
        passwordTextBox.SelectionLength = 0;
        passwordTextBox.SelectionStart = 0;
        passwordTextBox.ShortcutsEnabled = true;
        passwordTextBox.Size = new System.Drawing.Size(83, 23);
        passwordTextBox.TabIndex = 7;
        passwordTextBox.UseSelectable = true;
        passwordTextBox.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
        passwordTextBox.WaterMarkFont = new System.Drawing.Font(StringLookup.GetString(679703606), 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
        // 
        // userLabel
        // 
        userLabel.AutoSize = true;
        userLabel.Location = new System.Drawing.Point(23, 88);
        userLabel.Name = StringLookup.GetString(679704196);
        userLabel.Size = new System.Drawing.Size(51, 19);
        userLabel.TabIndex = 8;
        userLabel.Text = StringLookup.GetString(679700728);
        // 
        // passwordLabel
        // 
        passwordLabel.AutoSize = true;
        passwordLabel.Location = new System.Drawing.Point(198, 89);
        passwordLabel.Name = StringLookup.GetString(679704250);
        passwordLabel.Size = new System.Drawing.Size(37, 19);
        passwordLabel.TabIndex = 9;
        passwordLabel.Text = StringLookup.GetString(679700715);
        // 
        // ProxySettingsForm
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(353, 187);
        Controls.Add(passwordLabel);
        Controls.Add(userLabel);
        Controls.Add(passwordTextBox);
        Controls.Add(userTextBox);
        Controls.Add(statusLabel);
        Controls.Add(testButton);
        Controls.Add(portLabel);
        Controls.Add(hostLabel);
        Controls.Add(saveButton);
        Controls.Add(portTextBox);
        Controls.Add(hostTextBox);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = StringLookup.GetString(679704232);
        Opacity = 0.8D;
        Resizable = false;
        Text = StringLookup.GetString(679704276);
        TopMost = true;
        Load += ProxySettingsForm_Load;
        ResumeLayout(false);
        PerformLayout();
    }
}
