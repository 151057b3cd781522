/*
 * Shows a fixed-size dialog with the text and closes it on its own after timeout milliseconds. The
 * timer ends the wait even if nobody clicks, and each of the form, label and timer is disposed
 * when Show returns.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FlashUpdateCortex
{
    /// <summary>
    /// A message box that closes itself after the timeout (ms), so AutoMode never waits for a user.
    /// </summary>
    public static class AutoClosingMessageBox
    {
        public static void Show(string text, string caption, int timeout)
        {
            using (Form box = new Form())
            using (Label label = new Label())
            using (Timer timer = new Timer())
            {
                box.Text = caption;
                box.FormBorderStyle = FormBorderStyle.FixedDialog;
                box.StartPosition = FormStartPosition.CenterScreen;
                box.ClientSize = new Size(300, 80);
                label.Dock = DockStyle.Fill;
                label.TextAlign = ContentAlignment.MiddleCenter;
                label.Text = text;
                box.Controls.Add(label);
                timer.Interval = timeout;
                // This Windows Forms timer ticks on the UI thread while ShowDialog pumps messages.
                // Closing the box ends ShowDialog, so Show returns after about timeout ms; an
                // interval below 1 throws.
                timer.Tick += delegate { box.Close(); };
                timer.Start();
                box.ShowDialog();
            }
        }
    }
}
