/*
 * Slides a form almost entirely off the top, left or right edge of the primary screen, leaving a
 * 2-pixel strip, and slides it back while the cursor is over it. LocationChanged records the last
 * on-screen position and recomputes DockEdge. A WinForms timer polls the cursor and, on each tick,
 * calls RevealFromEdge or HideToEdge for that edge. DockEdge is the only state the two paths
 * share, and PausePolling and ResumePolling stop and restart the timer that drives them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Minimize to the Edge of the screen.
/// </summary>
sealed public class FormEdgeDocker {

    Timer timer = new Timer();
    internal AnchorStyles DockEdge;
    Form form;
    Point lastLocation;
    Point restoreLocation;

    public FormEdgeDocker(Form form) {
        this.form = form;
        this.form.LocationChanged += Form_LocationChanged;
        timer.Tick += Timer_Tick;
        timer.Interval = 500;
        timer.Start();
    }

    public FormEdgeDocker(Form form, int interval) {
        this.form = form;
        this.form.LocationChanged += Form_LocationChanged;
        timer.Tick += Timer_Tick;
        timer.Interval = interval;
        timer.Start();
    }

    public void ResumePolling() {
        timer.Start();
    }

    public void PausePolling() {
        timer.Stop();
    }

    void Form_LocationChanged(object sender, EventArgs e) {
        // Windows reports (-32000, -32000) for a minimized window, so that position is not
        // recorded; the last real position becomes the restore point instead.
        if (form.Location.X == -32000 && form.Location.Y == -32000) {
            restoreLocation = lastLocation;
        }
        else {
            lastLocation = form.Location;
        }
        // The hide moves also raise this event, but each keeps the form on the same edge: a
        // top-hidden form has a negative Top, a left-hidden one a negative Left, and a
        // right-hidden one sits at screen width minus 2.
        UpdateDockEdge();
    }

    void Timer_Tick(object sender, EventArgs e) {
        if (form.Bounds.Contains(Cursor.Position)) {
            RevealFromEdge();
        }
        else {
            HideToEdge();
        }
    }

    void UpdateDockEdge() {
        // Top is tested before Left, so a form in the top-left corner docks upward. Right is
        // measured against the primary screen only: with width 1920 and a 400-wide form, any Left
        // of 1520 or more counts.
        if (form.Top <= 0) {
            DockEdge = AnchorStyles.Top;
            return;
        }
        if (form.Left <= 0) {
            DockEdge = AnchorStyles.Left;
            return;
        }
        if (form.Left >= Screen.PrimaryScreen.Bounds.Width - form.Width) {
            DockEdge = AnchorStyles.Right;
            return;
        }
        DockEdge = AnchorStyles.None;
    }

    public void RevealFromEdge() {
        switch (DockEdge) {
            case AnchorStyles.Top: {
                form.Location = new Point(form.Location.X, 0);
                break;
            }
            case AnchorStyles.Left: {
                form.Location = new Point(0, form.Location.Y);
                break;
            }
            case AnchorStyles.Right: {
                form.Location = new Point(Screen.PrimaryScreen.Bounds.Width - form.Width, form.Location.Y);
                break;
            }
        }
    }

    void HideToEdge() {
        switch (DockEdge) {
            case AnchorStyles.Top: {
                // A minimized top-docked form is moved to the position saved before minimizing
                // instead of being hidden.
                if (form.WindowState == FormWindowState.Minimized) {
                    form.Location = restoreLocation;
                    break;
                }
                // Example: a 300-pixel-high form goes to Y = -298, so only its bottom 2 pixels
                // stay on screen.
                form.Location = new Point(form.Location.X, (form.Height - 2) * -1);
                break;
            }
            case AnchorStyles.Left: {
                form.Location = new Point(-1 * (form.Width - 2), form.Location.Y);
                break;
            }
            case AnchorStyles.Right: {
                form.Location = new Point(Screen.PrimaryScreen.Bounds.Width - 2, form.Location.Y);
                break;
            }
        }
    }
}
