using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

public class ScreenshotOverlayFormTests
{
	static ScreenshotOverlayForm Open()
	{
		Clipboard.Clear();
		ScreenshotOverlayForm form = new ScreenshotOverlayForm();
		form.Show();
		return form;
	}

	static void Drag(ScreenshotOverlayForm form, int x, int y, int width, int height)
	{
		Ui.Call(form, typeof(Control), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
		Ui.Call(form, typeof(Control), "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x + width, y + height, 0));
		Ui.Call(form, typeof(Control), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x + width, y + height, 0));
	}

	static void Send(ScreenshotOverlayForm form, int id)
	{
		Message m = Message.Create(form.Handle, 0x0312, (IntPtr)id, IntPtr.Zero);
		Ui.Call(form, typeof(ScreenshotOverlayForm), "WndProc", m);
	}

	[Fact]
	public void CoversThePrimaryScreenWithTheCapture()
	{
		using (ScreenshotOverlayForm form = Open()) {
			Rectangle screen = Screen.PrimaryScreen.Bounds;
			Assert.Equal(screen, form.Bounds);
			Assert.Equal(screen.Size, form.BackgroundImage.Size);
			Assert.Equal(screen.Size, form.screenshot.Size);
		}
	}

	/// <summary>
	/// Mono's clipboard hands the image out only when asked, so the region is one that the overlay
	/// enlarges into an image of its own, not the bitmap it disposes after copying.
	/// </summary>
	[Fact]
	public void DragCopiesTheRegionAndCloses()
	{
		ScreenshotOverlayForm form = Open();
		Drag(form, 10, 20, 40, 20);
		Assert.True(Clipboard.ContainsImage());
		Assert.True(form.IsDisposed);
	}

	[Fact]
	public void SmallRegionIsEnlargedToCoverTheTarget()
	{
		Image image = (Image)Ui.Call(null, typeof(ScreenshotOverlayForm), "ScaleToCover", new Bitmap(40, 20), new Size(100, 100));
		Assert.Equal(new Size(200, 100), image.Size);
	}

	[Fact]
	public void DragOfThreePixelsCopiesNothingAndCloses()
	{
		ScreenshotOverlayForm form = Open();
		Drag(form, 10, 20, 3, 50);
		Assert.False(Clipboard.ContainsImage());
		Assert.True(form.IsDisposed);
	}

	[Fact]
	public void OnlyTheEscapeHotkeyCloses()
	{
		ScreenshotOverlayForm form = Open();
		Send(form, 2019);
		Assert.False(form.IsDisposed);
		Send(form, 2018);
		Assert.True(form.IsDisposed);
	}
}
