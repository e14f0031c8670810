using Microsoft.Win32;

/// <summary>
/// Per-user settings kept in a registry subkey under HKEY_CURRENT_USER.
/// </summary>
internal sealed class ProfileStore
{
	public enum StoreKind
	{
		CurrentUser
	}

	/// <summary>
	/// Each option is the registry value kind it is written as.
	/// </summary>
	public enum StoreOption
	{
		String = (int)RegistryValueKind.String
	}

	private RegistryKey key;

	public ProfileStore(string name, StoreKind kind)
	{
		key = Registry.CurrentUser.CreateSubKey(name);
	}

	public void SetValue(string name, string value, StoreOption option)
	{
		key.SetValue(name, value, (RegistryValueKind)option);
	}

	/// <summary>
	/// A value never saved reads as an empty string.
	/// </summary>
	public object GetValue(string name)
	{
		return key.GetValue(name, string.Empty);
	}
}
