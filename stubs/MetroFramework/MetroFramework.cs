// Stand-in for the MetroFramework UI library, which no package registry serves. It holds only the
// members that SettingsForm and ProxySettingsForm use, on plain Windows Forms controls.
using System.Drawing;
using System.Windows.Forms;

namespace MetroFramework
{
	public enum MetroColorStyle
	{
		Blue,
		Silver
	}

	public enum MetroThemeStyle
	{
		Light
	}
}

namespace MetroFramework.Forms
{
	public class MetroForm : Form
	{
		/// <summary>
		/// False gives a fixed border, so the window cannot be resized.
		/// </summary>
		public bool Resizable
		{
			get { return FormBorderStyle == FormBorderStyle.Sizable; }
			set { FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle; }
		}
	}
}

namespace MetroFramework.Controls
{
	public class MetroLabel : Label
	{
	}

	public class MetroButton : Button
	{
		public bool UseSelectable { get; set; }

		public MetroColorStyle Style { get; set; }

		public MetroThemeStyle Theme { get; set; }
	}

	public class MetroTextBox : TextBox
	{
		private readonly MetroButton customButton = new MetroButton();

		public MetroButton CustomButton
		{
			get { return customButton; }
		}

		public MetroColorStyle Style { get; set; }

		public bool UseSelectable { get; set; }

		public Color WaterMarkColor { get; set; }

		public Font WaterMarkFont { get; set; }
	}
}
