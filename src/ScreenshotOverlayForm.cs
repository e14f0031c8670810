/*
 * Shows a frozen full-screen capture in a borderless, topmost window and lets the user drag out a
 * region, which is copied to the clipboard. The constructor runs InitializeComponent first, which
 * captures the screen into the background image. Load copies that image into screenshot, the
 * untouched source for every redraw and crop. The mouse handlers share isSelecting,
 * selectionStart, selectionRect and copyPending to track one drag. Escape, registered as a global
 * hotkey with id 2018, closes the form through WndProc, and FormClosing unregisters it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Automation;
using System.Windows.Forms;


public sealed class ScreenshotOverlayForm : Form {
	/// <summary>
	/// The client point where the current left-button drag began.
	/// </summary>
	public Point selectionStart;

	public bool copyPending;

	public bool isSelecting;

	public Bitmap screenshot;

	/// <summary>
	/// The drag rectangle with the smaller corner as its top-left, so its size is never negative;
	/// MouseUp crops from it.
	/// </summary>
	public Rectangle selectionRect;

	public Image thumbnail;

	public int overlayOffsetX;

	public int overlayOffsetY;

	private IContainer components;

	[DllImport("user32.dll", EntryPoint = "RegisterHotKey", SetLastError = true)]
	public static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, Keys vk);

	[DllImport("user32.dll", EntryPoint = "UnregisterHotKey", SetLastError = true)]
	public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

	[DllImport("user32", EntryPoint = "FindWindow")]
	public static extern int FindWindow(string lpClassName, string lpWindowName);

	[DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
	public static extern bool SetForegroundWindow(IntPtr hWnd);

	[DllImport("user32.dll", EntryPoint = "FindWindow")]
	public static extern IntPtr FindWindowHandle(string lpClassName, string lpWindowName);

	[DllImport("user32.dll", EntryPoint = "MoveWindow")]
	public static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

	/// <summary>
	/// Also brings to the foreground the top-level window whose title matches the one
	/// InitializeComponent sets.
	/// </summary>
	public ScreenshotOverlayForm() {
		this.InitializeComponent();

		SetForegroundWindow(FindWindowHandle(null, "SpecKit™"));

		// Id 2018 must match the checks in OnHotKey and in FormClosing. Escape closes the
		// overlay while the hotkey is registered.
		RegisterHotKey(Handle, 2018, 0, Keys.Escape);
	}

	/// <summary>
	/// Covers targetSize with the aspect ratio kept, overshooting on one side. Example: a 40x20
	/// image for 100x100 has ratios 2.5 and 5, so the zoom is 5 and the result is a 200x100 bitmap.
	/// </summary>
	private static Image ScaleToCover(Image image, Size targetSize) {
		//判断原图宽度和高度
		int originalWidth = image.Width;
		int originalHeight = image.Height;
		float zoomPercent = 0f;
		float percentWidth = 0f;
		float percentHeight = 0f;
		//按比例缩小或放大图片
		//将宽度的缩放百分比和高度的缩放百分比进行比较
		//原因：按百分比较大的值进行缩放可保证图片不变形
		percentWidth = (float)targetSize.Width / originalWidth;
		percentHeight = (float)targetSize.Height / originalHeight;
		if (percentWidth < percentHeight) {
			zoomPercent = percentHeight;
		} else {
			zoomPercent = percentWidth;
		}//缩放后的宽度和高度
		int scaledWidth = (int)(originalWidth * zoomPercent);
		int scaledHeight = (int)(originalHeight * zoomPercent);
		//根据缩放大小，利用高质量的模式重画图片，消除锯齿
		Bitmap scaledBitmap = new Bitmap(scaledWidth, scaledHeight);
		Graphics imageBuffer = Graphics.FromImage(scaledBitmap);
		imageBuffer.InterpolationMode =
InterpolationMode.HighQualityBicubic;
		imageBuffer.DrawImage(image, 0, 0, scaledWidth, scaledHeight);
		imageBuffer.Dispose();
		return scaledBitmap;
	}

	private void ScreenshotForm_MouseDown(object sender, MouseEventArgs e) {
		if (e.Button == MouseButtons.Left && !isSelecting) {
			isSelecting = true;
			selectionStart = new Point(e.X, e.Y);
		}
	}

	/// <summary>
	/// Each move draws on a fresh clone of screenshot, so the previous rectangle and label
	/// disappear. The frame is then painted straight onto the form.
	/// </summary>
	void ScreenshotForm_MouseMove(object sender, MouseEventArgs e) {
		if (isSelecting) {
			Bitmap frame = (Bitmap)screenshot.Clone();
			Graphics graphics = Graphics.FromImage(frame);
			Pen pen = new Pen(Color.FromArgb(0, 122, 204), 2);
			int width = Math.Abs(e.X - selectionStart.X);
			int height = Math.Abs(e.Y - selectionStart.Y);
			Point topLeft = selectionStart;

			if (e.X < selectionStart.X) {
				topLeft.X = e.X;
			}
			if (e.Y < selectionStart.Y) {
				topLeft.Y = e.Y;
			}
			selectionRect = new Rectangle(topLeft, new Size(width, height));
			graphics.DrawRectangle(pen, selectionRect);
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			// The label shows the drag's start point, not the normalised top-left, along with the
			// current width and height.
			String label = "X:" + selectionStart.X.ToString() + "  Y:" + selectionStart.Y.ToString() 
							+ "  W:" + width + "  H:" + height;
			Font font = new Font("微软雅黑", this.Font.Size, FontStyle.Bold);
			SizeF labelSize = graphics.MeasureString(label, font);
			// The label box sits 20 pixels above the rectangle's top edge and is 16 pixels tall.
			Rectangle labelRect = new Rectangle(topLeft.X - 1,
			topLeft.Y - 20, Convert.ToInt32(labelSize.Width) + 1, 16);
			Brush labelBrush = new SolidBrush(Color.FromArgb(150, 0, 0, 0));
			graphics.FillRectangle(labelBrush, labelRect);
			graphics.DrawString(label, font, Brushes.White, labelRect, format);
			graphics.Dispose();
			pen.Dispose();
			font.Dispose();
			labelBrush.Dispose();
			format.Dispose();
			Graphics formGraphics = this.CreateGraphics();
			formGraphics.DrawImage(frame, new Point(0, 0));
			formGraphics.Dispose();
			frame.Dispose();
		}
	}

	private void ScreenshotForm_MouseUp(object sender, MouseEventArgs e) {
		if (e.Button == MouseButtons.Left && isSelecting) {
			isSelecting = false;
			copyPending = true;
		}
		// A region is copied only if it is more than 3 pixels in each dimension. A region under 80
		// in either dimension is first enlarged with ScaleToCover to cover 100x100.
		if (e.Button == MouseButtons.Left && copyPending &&
		selectionRect.Width > 3 && selectionRect.Height > 3) {
			Bitmap region = new Bitmap(selectionRect.Width, selectionRect.Height);
			Image copied = region;
			Graphics graphics = Graphics.FromImage(region);
			graphics.DrawImage(screenshot, new Rectangle(0, 0, selectionRect.Width,
				selectionRect.Height), selectionRect, GraphicsUnit.Pixel);
			if (region.Width < 80 || region.Height < 80) {
				copied = ScaleToCover(region, new Size(100, 100));
			}
			Clipboard.SetImage(copied);
			graphics.Dispose();
			copyPending = false;
			region.Dispose();
			System.Threading.Thread.Sleep(100);
			DialogResult = DialogResult.OK;
			Close();
		}
		// Every mouse-up reaches this Close. A right-click or a drag that is too small therefore
		// ends the overlay without copying anything.
		Close();
	}

	private void ScreenshotForm_Load(object sender, EventArgs e) {
		KeyPreview = true;
		// WS_EX_COMPOSITED comes from CreateParams. It and the paint styles reduce flicker while
		// redrawing.
		this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		UpdateStyles();
		 // A separate copy of the capture, kept unchanged for MouseMove and MouseUp.
		 screenshot = new Bitmap(this.BackgroundImage);
	}

	protected override CreateParams CreateParams {
		get {
			CreateParams cp = base.CreateParams;
			// 0x02000000 is WS_EX_COMPOSITED.
			cp.ExStyle |= 0x02000000;
			return cp;
		}
	}

	private void OnHotKey(Message m) {
		string hotKeyId = m.WParam.ToString();
		// WParam carries the hotkey id that was given to RegisterHotKey.
		if (hotKeyId == "2018") {
			Close();
		}
	}

	protected override void WndProc(ref Message m) {
		int wMsg = m.Msg;
		// 0x0312 is WM_HOTKEY; every message, including this one, still goes on to the base
		// handler.
		if (wMsg == 0x0312) {
			OnHotKey(m);
		}
		base.WndProc(ref m);
	}

	private void ScreenshotForm_FormClosing(object sender, FormClosingEventArgs e) {
		// Releases the global Escape registration so other windows receive Escape again.
		UnregisterHotKey(Handle, 2018);
	}

	protected override void Dispose(bool disposing) {
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Captures Screen.AllScreens[0] starting from screen point (0,0) at that screen's bounds size,
	/// then sizes and moves the form to match. It also sets the title the constructor looks up,
	/// hides the form from the taskbar, keeps it topmost and wires the event handlers.
	/// </summary>
	private void InitializeComponent() {
		SuspendLayout();
		FormBorderStyle = FormBorderStyle.None;

		Bitmap capture = new Bitmap(Screen.AllScreens[0].Bounds.Width,
Screen.AllScreens[0].Bounds.Height);
		Graphics g = Graphics.FromImage(capture);
		//全屏大小
		g.CopyFromScreen(new Point(0, 0), new Point(0, 0), new
 Size(Screen.AllScreens[0].Bounds.Width,
 Screen.AllScreens[0].Bounds.Height));
		g.Dispose();
		BackgroundImage = capture;
	


		AutoScaleDimensions = new SizeF(6F,12F);
		Cursor = Cursors.Cross;
		BackColor = Color.FromArgb(255, 255, 255);

		Size = capture.Size;
		MoveWindow(Handle, 0, 0, capture.Width, capture.Height, true);
		// Manual keeps this location when the window is created again, as the ShowInTaskbar change
		// below does.
		StartPosition = FormStartPosition.Manual;
		Location = new Point(0, 0);
		Name = "SpecKit™";
		Opacity = 1;
		ShowIcon = false;
		ShowInTaskbar = false;
		Text = "SpecKit™";
		TopMost = true;
		FormClosing += new FormClosingEventHandler(ScreenshotForm_FormClosing);
		Load += new EventHandler(ScreenshotForm_Load);
		MouseDown += new MouseEventHandler(ScreenshotForm_MouseDown);
		MouseMove += new MouseEventHandler(ScreenshotForm_MouseMove);
		MouseUp += new MouseEventHandler(ScreenshotForm_MouseUp);
		ResumeLayout(false);
	}
}
