using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

public class SettingsFormTests
{
	static readonly string[] Boxes = { "firstKeyTextBox", "secondKeyTextBox", "thirdKeyTextBox", "fourthKeyTextBox" };

	internal static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}

	internal static void Raise(Control control, string method, object args)
	{
		typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new[] { args });
	}

	internal static void FreshRegistry()
	{
		Registry.CurrentUser.DeleteSubKeyTree(StringLookup.GetString(679700471), false);
	}

	[Fact]
	public void KeyNamesAreSavedAndLoadedBack()
	{
		FreshRegistry();
		Keys[] keys = { Keys.F5, Keys.A, Keys.Escape, Keys.F12 };
		using (SettingsForm form = new SettingsForm()) {
			form.Show();
			for (int i = 0; i < 4; i++) {
				Raise(Field<TextBox>(form, Boxes[i]), "OnKeyUp", new KeyEventArgs(keys[i]));
			}
			Field<Button>(form, "saveButton").PerformClick();
		}
		using (SettingsForm form = new SettingsForm()) {
			form.Show();
			for (int i = 0; i < 4; i++) {
				Assert.Equal(keys[i].ToString(), Field<TextBox>(form, Boxes[i]).Text);
			}
		}
	}
}
