using System;
using System.Windows.Forms;

internal static class Program
{
	[STAThread]
	private static void Main(string[] args)
	{
		Application.EnableVisualStyles();
		string mode = args.Length > 0 ? args[0] : string.Empty;
		if (mode == "screenshot") {
			Application.Run(new ScreenshotOverlayForm());
			return;
		}
		Form form = mode == "proxy" ? (Form)new ProxySettingsForm() : new SettingsForm();
		new FormEdgeDocker(form);
		Application.Run(form);
	}
}
