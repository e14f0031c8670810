using System.Windows.Forms;
using Xunit;

public class SettingsFormTests
{
	static readonly string[] Boxes = { "firstKeyTextBox", "secondKeyTextBox", "thirdKeyTextBox", "fourthKeyTextBox" };

	[Fact]
	public void KeyNamesAreShownSavedAndLoadedBack()
	{
		Ui.FreshRegistry();
		Keys[] keys = { Keys.F5, Keys.A, Keys.Escape, Keys.F12 };
		string[] names = { "F5", "A", "Escape", "F12" };
		int closes = 0;
		SettingsForm.CloseCallback = () => closes++;
		try {
			SettingsForm form = new SettingsForm();
			form.Show();
			for (int i = 0; i < 4; i++) {
				Ui.Call(Ui.Field<TextBox>(form, Boxes[i]), typeof(Control), "OnKeyUp", new KeyEventArgs(keys[i]));
			}
			Assert.Equal(names, Ui.Texts(form, Boxes));
			Ui.Field<Button>(form, "saveButton").PerformClick();
			Assert.True(form.IsDisposed);
			Assert.Equal(1, closes);
			Assert.Equal("Escape", Ui.Stored(679700768));
		}
		finally {
			SettingsForm.CloseCallback = null;
		}
		using (SettingsForm form = new SettingsForm()) {
			form.Show();
			Assert.Equal(names, Ui.Texts(form, Boxes));
		}
	}

	[Fact]
	public void FreshRegistryGivesEmptyBoxes()
	{
		Ui.FreshRegistry();
		using (SettingsForm form = new SettingsForm()) {
			form.Show();
			Assert.Equal(new[] { "", "", "", "" }, Ui.Texts(form, Boxes));
		}
	}
}
