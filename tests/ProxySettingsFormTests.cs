using System.Windows.Forms;
using Xunit;

public class ProxySettingsFormTests
{
	static readonly string[] Boxes = { "hostTextBox", "portTextBox", "userTextBox", "passwordTextBox" };

	static ProxySettingsForm Open()
	{
		ProxySettingsForm form = new ProxySettingsForm();
		form.Show();
		return form;
	}

	static void Fill(ProxySettingsForm form, params string[] texts)
	{
		for (int i = 0; i < 4; i++) {
			Ui.Field<TextBox>(form, Boxes[i]).Text = texts[i];
		}
	}

	[Fact]
	public void SaveStoresTheValuesAndConfirmsBeforeClosing()
	{
		Ui.FreshRegistry();
		string[] values = { "proxy.test", "8080", "alice", "secret" };
		ProxySettingsForm form = Open();
		bool openAtConfirm = false;
		ProxySettingsForm.ConfirmCallback = () => openAtConfirm = !form.IsDisposed && form.Visible;
		try {
			Fill(form, values);
			Ui.Field<Button>(form, "saveButton").PerformClick();
		}
		finally {
			ProxySettingsForm.ConfirmCallback = null;
		}
		Assert.True(openAtConfirm);
		Assert.True(form.IsDisposed);
		Assert.Equal(StringLookup.GetString(679701819), Ui.Stored(679700619));
		using (form = Open()) {
			Assert.Equal(values, Ui.Texts(form, Boxes));
		}
	}

	[Fact]
	public void EmptyHostAndPortStoreTheFixedValues()
	{
		Ui.FreshRegistry();
		ProxySettingsForm form = Open();
		Fill(form, "", "", "", "");
		Ui.Field<Button>(form, "saveButton").PerformClick();
		Assert.Equal(StringLookup.GetString(679700660), Ui.Stored(679700619));
		using (form = Open()) {
			Assert.Equal(new[] { StringLookup.GetString(679700694), StringLookup.GetString(679700723), "", "" }, Ui.Texts(form, Boxes));
		}
	}

	[Fact]
	public void TestWithNonNumericPortFails()
	{
		using (ProxySettingsForm form = Open()) {
			Fill(form, "proxy.test", "abc", "", "");
			Ui.Field<Button>(form, "testButton").PerformClick();
			Assert.Equal(StringLookup.GetString(679703973), Ui.Field<Label>(form, "statusLabel").Text);
		}
	}
}
