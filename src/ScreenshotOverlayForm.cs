using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Automation;
using System.Windows.Forms;


/// <summary>
/// A borderless topmost form that shows a frozen capture of the primary screen. The user drags out
/// a region, and it is copied to the clipboard.
/// </summary>
public sealed class ScreenshotOverlayForm : Form {
	public Point selectionStart;

	public bool copyPending;

	public bool isSelecting;

	public Bitmap screenshot;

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

	public ScreenshotOverlayForm() {
		this.InitializeComponent();

		SetForegroundWindow(FindWindowHandle(null, "SpecKit™"));

		// Id 2018 must match the checks in WindBind_WndProc and in FormClosing. Escape closes the
		// overlay while the hotkey is registered.
		RegisterHotKey(Handle, 2018, 0, Keys.Escape);
	}

	/// <summary>
	/// Scales the image by the larger of the width and height ratios, so the aspect ratio is kept
	/// and the result covers the target size. For example, a 40x20 image with a 100x100 target
	/// scales by 5 and becomes 200x100.
	/// </summary>
	private static Image ImageClones(Image Button, Size Switchenleft) {
		//判断原图宽度和高度
		int originalWidth = Button.Width;
		int originalHeight = Button.Height;
		float zoomPercent = 0f;
		float percentWidth = 0f;
		float percentHeight = 0f;
		//按比例缩小或放大图片
		//将宽度的缩放百分比和高度的缩放百分比进行比较
		//原因：按百分比较大的值进行缩放可保证图片不变形
		percentWidth = ((float)Switchenleft.Width / (float)originalWidth);
		percentHeight = ((float)Switchenleft.Height / (float)originalHeight);
		if (percentWidth < percentHeight) {
			zoomPercent = percentHeight;
		} else {
			zoomPercent = percentWidth;
		}//缩放后的宽度和高度
		int switchWidth = (int)(originalWidth * zoomPercent);
		int switchHeight = (int)(originalHeight * zoomPercent);
		//根据缩放大小，利用高质量的模式重画图片，消除锯齿
		Bitmap SwitchBitmap = new Bitmap(switchWidth, switchHeight);
		Graphics imageBuffer = Graphics.FromImage(SwitchBitmap);
		imageBuffer.InterpolationMode =
InterpolationMode.HighQualityBicubic;
		imageBuffer.DrawImage(Button, 0, 0, switchWidth, switchHeight);
		imageBuffer.Dispose();
		return SwitchBitmap;
	}

	private void ScreenshotForm_MouseDown(object sender, MouseEventArgs e) {
		if (e.Button == MouseButtons.Left && !isSelecting) {
			isSelecting = true;
			selectionStart = new Point(e.X, e.Y);
		}
	}

	void ScreenshotForm_MouseMove(object sender, MouseEventArgs e) {
		if (isSelecting) {
			Graphics DriverName;
			// Each move redraws onto a fresh copy of the frozen screenshot, so the previous
			// rectangle and label do not remain.
			Bitmap ResizableTextBox = (Bitmap)screenshot.Clone();
			DriverName = Graphics.FromImage(ResizableTextBox);
			Pen Input = new Pen(Color.FromArgb(0, 122, 204), 2);
			int proofCopyAndPaste = Math.Abs(e.X - selectionStart.X);
			int Begin = Math.Abs(e.Y - selectionStart.Y);
			Point porpotionComputer = new Point(selectionStart.X, selectionStart.Y);

			// The top-left corner is normalised so that dragging up or left still gives a positive
			// width and height.
			if (e.X < selectionStart.X) {
				porpotionComputer.X = e.X;
			}
			if (e.Y < selectionStart.Y) {
				porpotionComputer.Y = e.Y;
			}
			selectionRect = new Rectangle(porpotionComputer, new Size(proofCopyAndPaste, Begin));
			DriverName.DrawRectangle(Input, selectionRect);
			StringFormat file = new StringFormat();
			file.Alignment = StringAlignment.Center;
			file.LineAlignment = StringAlignment.Center;
			String Record = "X:" + selectionStart.X.ToString() + "  Y:" + selectionStart.Y.ToString() 
							+ "  W:" + proofCopyAndPaste + "  H:" + Begin;
			Font word = new Font("微软雅黑", this.Font.Size, FontStyle.Bold);
			SizeF Length = DriverName.MeasureString(Record, word);
			// The label sits 20 px above the selection and is 16 px tall.
			Rectangle isTarget = new Rectangle(porpotionComputer.X - 1,
			porpotionComputer.Y - 20, Convert.ToInt32(Length.Width) + 1, 16);
			Brush Browsable = new SolidBrush(Color.FromArgb(150, 0, 0, 0));
			DriverName.FillRectangle(Browsable, isTarget);
			Brush Byte = Brushes.White;
			DriverName.DrawString(Record, word, Byte, isTarget, file);
			DriverName.Dispose();
			Input.Dispose();
			word.Dispose();
			Browsable.Dispose();
			file.Dispose();
			Graphics Buttons = this.CreateGraphics();
			Buttons.DrawImage(ResizableTextBox, new Point(0, 0));
			Buttons.Dispose();
			ResizableTextBox.Dispose();
		}
	}

	private void ScreenshotForm_MouseUp(object sender, MouseEventArgs e) {
		if (e.Button == MouseButtons.Left && isSelecting) {
			isSelecting = false;
			copyPending = true;
		}
		// Selections of 3 px or less in either dimension copy nothing, and the overlay simply
		// closes.
		if (e.Button == MouseButtons.Left && copyPending &&
		Convert.ToInt32(selectionRect.Width) > 3 && Convert.ToInt32(selectionRect.Height) > 3) {
			Image isSet;
			Bitmap ResizableTextBox = new Bitmap(selectionRect.Width, selectionRect.Height);
			isSet = ResizableTextBox;
			Graphics Buttons = Graphics.FromImage(ResizableTextBox);
			Buttons.DrawImage(screenshot, new Rectangle(0, 0, selectionRect.Width,
				selectionRect.Height), selectionRect, GraphicsUnit.Pixel);
			// If either side is under 80 px, the image is enlarged to cover 100x100 before
			// copying.
			if (ResizableTextBox.Width < 80 || ResizableTextBox.Height < 80) {
				isSet = ImageClones(ResizableTextBox, new Size(100, 100));
			}
			Clipboard.SetImage(isSet);
			Buttons.Dispose();
			copyPending = false;
			ResizableTextBox.Dispose();
			System.Threading.Thread.Sleep(100);
			DialogResult = DialogResult.OK;
			Close();
		}
		Close();
	}

	private void ScreenshotForm__Load(object sender, EventArgs e) {
		KeyPreview = true;
		// WS_EX_COMPOSITED comes from CreateParams. It and the paint styles reduce flicker while
		// redrawing.
		this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		UpdateStyles();
		 // The copy is taken from BackgroundImage so MouseMove and MouseUp can draw from an
		 // independent bitmap.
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

	private void WindBind_WndProc(Message m) {
		IntPtr zaddress = m.WParam;
		string chars = zaddress.ToString();
		if (chars == "2018") {
			Close();
		}
	}

	protected override void WndProc(ref Message m) {
		int wMsg = m.Msg;
		// 0x0312 is WM_HOTKEY. Its WParam carries the hotkey id.
		if (wMsg == 0x0312) {
			WindBind_WndProc(m);
		}
		base.WndProc(ref m);
	}

	private void ScreenshotForm_FormClosing(object sender, FormClosingEventArgs e) {
		UnregisterHotKey(Handle, 2018);
	}

	protected override void Dispose(bool disposing) {
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
		SuspendLayout();
		FormBorderStyle = FormBorderStyle.None;

		Bitmap Data = new Bitmap(Screen.AllScreens[0].Bounds.Width,
Screen.AllScreens[0].Bounds.Height);
		Graphics g = Graphics.FromImage(Data);
		//全屏大小
		g.CopyFromScreen(new Point(0, 0), new Point(0, 0), new
 Size(Screen.AllScreens[0].Bounds.Width,
 Screen.AllScreens[0].Bounds.Height));
		g.Dispose();
		BackgroundImage = Data;
	


		AutoScaleDimensions = new SizeF(6F,12F);
		Cursor = Cursors.Cross;
		BackColor = Color.FromArgb(255, 255, 255);

		Size = Data.Size;
		MoveWindow(Handle, 0, 0, Data.Width, Data.Height, true);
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
		Load += new EventHandler(ScreenshotForm__Load);
		MouseDown += new MouseEventHandler(ScreenshotForm_MouseDown);
		MouseMove += new MouseEventHandler(ScreenshotForm_MouseMove);
		MouseUp += new MouseEventHandler(ScreenshotForm_MouseUp);
		ResumeLayout(false);
	}
}
