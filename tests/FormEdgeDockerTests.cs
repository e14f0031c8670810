using System.Drawing;
using System.Windows.Forms;
using Xunit;

public class FormEdgeDockerTests
{
	/// <summary>
	/// Moves the form to location, puts the pointer inside or outside it, and runs one poll.
	/// </summary>
	static Point Poll(Form form, FormEdgeDocker docker, Point location, bool pointerInside)
	{
		form.Location = location;
		Cursor.Position = pointerInside ? new Point(form.Left + 5, form.Top + 1) : new Point(500, 500);
		Ui.Call(docker, typeof(FormEdgeDocker), "Timer_Tick", null, System.EventArgs.Empty);
		return form.Location;
	}

	[Fact]
	public void HidesAtAnEdgeAndRevealsUnderThePointer()
	{
		int screenWidth = Screen.PrimaryScreen.Bounds.Width;
		using (Form form = new Form()) {
			form.Size = new Size(300, 200);
			form.Show();
			FormEdgeDocker docker = new FormEdgeDocker(form);
			docker.PausePolling();
			Assert.Equal(new Point(100, -(form.Height - 2)), Poll(form, docker, new Point(100, 0), false));
			Assert.Equal(new Point(100, 0), Poll(form, docker, form.Location, true));
			Assert.Equal(new Point(-(form.Width - 2), 100), Poll(form, docker, new Point(0, 100), false));
			Assert.Equal(new Point(0, 100), Poll(form, docker, form.Location, true));
			Point right = new Point(screenWidth - form.Width, 100);
			Assert.Equal(new Point(screenWidth - 2, 100), Poll(form, docker, right, false));
			Assert.Equal(right, Poll(form, docker, new Point(screenWidth - 2, 100), true));
			Assert.Equal(new Point(100, 100), Poll(form, docker, new Point(100, 100), false));
		}
	}
}
