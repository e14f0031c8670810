using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

/// <summary>
/// Reaches the forms' private controls and handlers as the program's own events would.
/// </summary>
internal static class Ui
{
	const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

	internal static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, Private).GetValue(owner);
	}

	/// <summary>
	/// The texts of the named boxes of a form.
	/// </summary>
	internal static string[] Texts(object form, string[] boxes)
	{
		return System.Array.ConvertAll(boxes, box => Field<TextBox>(form, box).Text);
	}

	/// <summary>
	/// Calls a protected or private method, such as Control.OnKeyUp or a form's WndProc.
	/// </summary>
	internal static object Call(object owner, System.Type type, string name, params object[] args)
	{
		return type.GetMethod(name, Private | BindingFlags.Static).Invoke(owner, args);
	}

	/// <summary>
	/// The program's settings start from a fresh state.
	/// </summary>
	internal static void FreshRegistry()
	{
		Registry.CurrentUser.DeleteSubKeyTree(StringLookup.GetString(679700471), false);
	}

	internal static string Stored(int id)
	{
		using (RegistryKey key = Registry.CurrentUser.OpenSubKey(StringLookup.GetString(679700471))) {
			return (string)key.GetValue(StringLookup.GetString(id));
		}
	}
}
