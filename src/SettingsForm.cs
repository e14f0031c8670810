/*
 * A settings window that records four key choices: releasing a key inside any of the four text
 * boxes replaces that box's text with the key's name. On load, each box is filled from a
 * ProfileStore created with StoreKind.CurrentUser. The save button writes all four boxes back
 * under the same lookup keys and then closes the form. Closing by any route calls the static
 * CloseCallback, if one is set.
 */
using MetroFramework.Controls;
using MetroFramework.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
#pragma warning disable 1591


public sealed class SettingsForm : MetroForm
{
    public delegate void CloseAction();

    /// <summary>
    /// Static, so every instance shares one callback; it is raised from FormClosing, whether the
    /// form closes through saving or otherwise.
    /// </summary>
    public static CloseAction CloseCallback;

    private IContainer components;

    private MetroLabel firstKeyLabel;

    private MetroLabel secondKeyLabel;

    private MetroLabel thirdKeyLabel;

    private MetroTextBox firstKeyTextBox;

    private MetroTextBox secondKeyTextBox;

    private MetroTextBox thirdKeyTextBox;

    private MetroButton saveButton;

    private MetroLabel headerLabel;

    private MetroLabel fourthKeyLabel;

    private MetroTextBox fourthKeyTextBox;

    private ProfileStore store = new ProfileStore(StringLookup.GetString(679700471), ProfileStore.StoreKind.CurrentUser);

    public SettingsForm()
    {
        InitializeComponent();
    }

    private void FirstKeyTextBox_KeyUp(object sender, KeyEventArgs e)
    {
        // KeyCode's name replaces the whole text, so a typed character is overwritten on release;
        // pressing F leaves just "F", one key name per box.
        firstKeyTextBox.Text = e.KeyCode.ToString();
    }

    private void SecondKeyTextBox_KeyUp(object sender, KeyEventArgs e)
    {
        secondKeyTextBox.Text = e.KeyCode.ToString();
    }

    private void ThirdKeyTextBox_KeyUp(object sender, KeyEventArgs e)
    {
        thirdKeyTextBox.Text = e.KeyCode.ToString();
    }

    private void FourthKeyTextBox_KeyUp(object sender, KeyEventArgs e)
    {
        fourthKeyTextBox.Text = e.KeyCode.ToString();
    }

    private void SaveButton_Click(object sender, EventArgs e)
    {
        // Each value is stored with StoreOption.String, which matches the ToString reads in
        // SettingsForm_Load.
        store.SetValue(StringLookup.GetString(679700752), firstKeyTextBox.Text, ProfileStore.StoreOption.String);
        store.SetValue(StringLookup.GetString(679700744), secondKeyTextBox.Text, ProfileStore.StoreOption.String);
        store.SetValue(StringLookup.GetString(679700768), thirdKeyTextBox.Text, ProfileStore.StoreOption.String);
        store.SetValue(StringLookup.GetString(679700824), fourthKeyTextBox.Text, ProfileStore.StoreOption.String);
        // Close raises FormClosing, so CloseCallback runs only after all four values are written.
        Close();
    }

    private void SettingsForm_Load(object sender, EventArgs e)
    {
        // The same lookup keys are used in SaveButton_Click, so each box reads back the value it
        // saved.
        firstKeyTextBox.Text = store.GetValue(StringLookup.GetString(679700752)).ToString();
        secondKeyTextBox.Text = store.GetValue(StringLookup.GetString(679700744)).ToString();
        thirdKeyTextBox.Text = store.GetValue(StringLookup.GetString(679700768)).ToString();
        fourthKeyTextBox.Text = store.GetValue(StringLookup.GetString(679700824)).ToString();
    }

    private void SettingsForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Without this check, closing with no callback assigned would throw.
        if (CloseCallback != null)
        {
            CloseCallback();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        firstKeyLabel = new MetroLabel();
        secondKeyLabel = new MetroLabel();
        thirdKeyLabel = new MetroLabel();
        firstKeyTextBox = new MetroTextBox();
        secondKeyTextBox = new MetroTextBox();
        thirdKeyTextBox = new MetroTextBox();
        saveButton = new MetroButton();
        headerLabel = new MetroLabel();
        fourthKeyLabel = new MetroLabel();
        fourthKeyTextBox = new MetroTextBox();
        SuspendLayout();
        firstKeyLabel.AutoSize = true;
        firstKeyLabel.Location = new Point(35, 97);
        firstKeyLabel.Name = StringLookup.GetString(679704261);
        firstKeyLabel.Size = new Size(65, 19);
        firstKeyLabel.TabIndex = 0;
        firstKeyLabel.Text = StringLookup.GetString(679700752);
        secondKeyLabel.AutoSize = true;
        secondKeyLabel.Location = new Point(35, 127);
        secondKeyLabel.Name = StringLookup.GetString(679704311);
        secondKeyLabel.Size = new Size(65, 19);
        secondKeyLabel.TabIndex = 1;
        secondKeyLabel.Text = StringLookup.GetString(679700744);
        thirdKeyLabel.AutoSize = true;
        thirdKeyLabel.Location = new Point(35, 157);
        thirdKeyLabel.Name = StringLookup.GetString(679704289);
        thirdKeyLabel.Size = new Size(65, 19);
        thirdKeyLabel.TabIndex = 2;
        thirdKeyLabel.Text = StringLookup.GetString(679700768);
        firstKeyTextBox.CustomButton.Image = null;
        firstKeyTextBox.CustomButton.Location = new Point(29, 1);
        firstKeyTextBox.CustomButton.Name = string.Empty;
        firstKeyTextBox.CustomButton.Size = new Size(21, 21);
        firstKeyTextBox.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
        firstKeyTextBox.CustomButton.TabIndex = 1;
        firstKeyTextBox.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
        firstKeyTextBox.CustomButton.UseSelectable = true;
        firstKeyTextBox.CustomButton.Visible = false;
        firstKeyTextBox.Lines = new string[0];
        firstKeyTextBox.Location = new Point(158, 93);
        firstKeyTextBox.MaxLength = 32767;
        firstKeyTextBox.Name = StringLookup.GetString(679704339);
        firstKeyTextBox.PasswordChar = '\0';
        firstKeyTextBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
        firstKeyTextBox.SelectedText = string.Empty;
        firstKeyTextBox.SelectionLength = 0;
        firstKeyTextBox.SelectionStart = 0;
        firstKeyTextBox.ShortcutsEnabled = true;
        firstKeyTextBox.Size = new Size(51, 23);
        firstKeyTextBox.TabIndex = 3;
        firstKeyTextBox.UseSelectable = true;
        firstKeyTextBox.WaterMarkColor = Color.FromArgb(109, 109, 109);
        firstKeyTextBox.WaterMarkFont = new Font(StringLookup.GetString(679703606), 12f, FontStyle.Italic, GraphicsUnit.Pixel);
        firstKeyTextBox.KeyUp += FirstKeyTextBox_KeyUp;
        secondKeyTextBox.CustomButton.Image = null;
        secondKeyTextBox.CustomButton.Location = new Point(29, 1);
        secondKeyTextBox.CustomButton.Name = string.Empty;
        secondKeyTextBox.CustomButton.Size = new Size(21, 21);
        secondKeyTextBox.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
        secondKeyTextBox.CustomButton.TabIndex = 1;
        secondKeyTextBox.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
        secondKeyTextBox.CustomButton.UseSelectable = true;
        secondKeyTextBox.CustomButton.Visible = false;
        secondKeyTextBox.Lines = new string[0];
        secondKeyTextBox.Location = new Point(158, 122);
        secondKeyTextBox.MaxLength = 32767;
        secondKeyTextBox.Name = StringLookup.GetString(679704323);
        secondKeyTextBox.PasswordChar = '\0';
        secondKeyTextBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
        secondKeyTextBox.SelectedText = string.Empty;
        secondKeyTextBox.SelectionLength = 0;
        secondKeyTextBox.SelectionStart = 0;
        secondKeyTextBox.ShortcutsEnabled = true;
        secondKeyTextBox.Size = new Size(51, 23);
        secondKeyTextBox.TabIndex = 3;
        secondKeyTextBox.UseSelectable = true;
        secondKeyTextBox.WaterMarkColor = Color.FromArgb(109, 109, 109);
        secondKeyTextBox.WaterMarkFont = new Font(StringLookup.GetString(679703606), 12f, FontStyle.Italic, GraphicsUnit.Pixel);
        secondKeyTextBox.KeyUp += SecondKeyTextBox_KeyUp;
        thirdKeyTextBox.CustomButton.Image = null;
        thirdKeyTextBox.CustomButton.Location = new Point(29, 1);
        thirdKeyTextBox.CustomButton.Name = string.Empty;
        thirdKeyTextBox.CustomButton.Size = new Size(21, 21);
        thirdKeyTextBox.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
        thirdKeyTextBox.CustomButton.TabIndex = 1;
        thirdKeyTextBox.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
        thirdKeyTextBox.CustomButton.UseSelectable = true;
        thirdKeyTextBox.CustomButton.Visible = false;
        thirdKeyTextBox.Lines = new string[0];
        thirdKeyTextBox.Location = new Point(158, 151);
        thirdKeyTextBox.MaxLength = 32767;
        thirdKeyTextBox.Name = StringLookup.GetString(679704371);
        thirdKeyTextBox.PasswordChar = '\0';
        thirdKeyTextBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
        thirdKeyTextBox.SelectedText = string.Empty;
        thirdKeyTextBox.SelectionLength = 0;
        thirdKeyTextBox.SelectionStart = 0;
        thirdKeyTextBox.ShortcutsEnabled = true;
        thirdKeyTextBox.Size = new Size(51, 23);
        thirdKeyTextBox.TabIndex = 3;
        thirdKeyTextBox.UseSelectable = true;
        thirdKeyTextBox.WaterMarkColor = Color.FromArgb(109, 109, 109);
        thirdKeyTextBox.WaterMarkFont = new Font(StringLookup.GetString(679703606), 12f, FontStyle.Italic, GraphicsUnit.Pixel);
        thirdKeyTextBox.KeyUp += ThirdKeyTextBox_KeyUp;
        saveButton.Location = new Point(158, 223);
        saveButton.Name = StringLookup.GetString(679704355);
        saveButton.Size = new Size(51, 23);
        saveButton.TabIndex = 4;
        saveButton.Text = StringLookup.GetString(679704093);
        saveButton.UseSelectable = true;
        saveButton.Click += SaveButton_Click;
        headerLabel.AutoSize = true;
        headerLabel.Location = new Point(24, 60);
        headerLabel.Name = StringLookup.GetString(679703816);
        headerLabel.Size = new Size(93, 19);
        headerLabel.TabIndex = 5;
        headerLabel.Text = StringLookup.GetString(679704365);
        fourthKeyLabel.AutoSize = true;
        fourthKeyLabel.Location = new Point(35, 186);
        fourthKeyLabel.Name = StringLookup.GetString(679704126);
        fourthKeyLabel.Size = new Size(93, 19);
        fourthKeyLabel.TabIndex = 6;
        fourthKeyLabel.Text = StringLookup.GetString(679704386);
        fourthKeyTextBox.CustomButton.Image = null;
        fourthKeyTextBox.CustomButton.Location = new Point(29, 1);
        fourthKeyTextBox.CustomButton.Name = string.Empty;
        fourthKeyTextBox.CustomButton.Size = new Size(21, 21);
        fourthKeyTextBox.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
        fourthKeyTextBox.CustomButton.TabIndex = 1;
        fourthKeyTextBox.CustomButton.Theme = MetroFramework.MetroThemeStyle.Light;
        fourthKeyTextBox.CustomButton.UseSelectable = true;
        fourthKeyTextBox.CustomButton.Visible = false;
        fourthKeyTextBox.Lines = new string[0];
        fourthKeyTextBox.Location = new Point(158, 180);
        fourthKeyTextBox.MaxLength = 32767;
        fourthKeyTextBox.Name = StringLookup.GetString(679704437);
        fourthKeyTextBox.PasswordChar = '\0';
        fourthKeyTextBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
        fourthKeyTextBox.SelectedText = string.Empty;
        fourthKeyTextBox.SelectionLength = 0;
        fourthKeyTextBox.SelectionStart = 0;
        fourthKeyTextBox.ShortcutsEnabled = true;
        fourthKeyTextBox.Size = new Size(51, 23);
        fourthKeyTextBox.TabIndex = 7;
        fourthKeyTextBox.UseSelectable = true;
        fourthKeyTextBox.WaterMarkColor = Color.FromArgb(109, 109, 109);
        fourthKeyTextBox.WaterMarkFont = new Font(StringLookup.GetString(679703606), 12f, FontStyle.Italic, GraphicsUnit.Pixel);
        fourthKeyTextBox.KeyUp += FourthKeyTextBox_KeyUp;
        base.AutoScaleDimensions = new SizeF(6f, 12f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.ClientSize = new Size(250, 269);
        base.Controls.Add(fourthKeyTextBox);
        base.Controls.Add(fourthKeyLabel);
        base.Controls.Add(headerLabel);
        base.Controls.Add(saveButton);
        base.Controls.Add(thirdKeyTextBox);
        base.Controls.Add(secondKeyTextBox);
        base.Controls.Add(firstKeyTextBox);
        base.Controls.Add(thirdKeyLabel);
        base.Controls.Add(secondKeyLabel);
        base.Controls.Add(firstKeyLabel);
        base.MaximizeBox = false;
        base.Name = StringLookup.GetString(679704421);
        base.Opacity = 0.85;
        base.Resizable = false;
        Text = StringLookup.GetString(679701900);
        base.TopMost = true;
        FormClosing += SettingsForm_FormClosing;
        Load += SettingsForm_Load;
        ResumeLayout(false);
        PerformLayout();
    }
}

#pragma warning restore 1591
