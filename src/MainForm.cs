/*
 * Shows the main window without a border at the position kept in Settings and writes its position
 * back there on every mouse-up. The constructor only wires handlers; placement waits for Load, and
 * the drag itself runs through grabForm, moveForm and releaseForm.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Arma2BetaList
{
    /// <summary>
    /// The main window: frameless, opened at the stored position and moved with the mouse.
    /// </summary>
    public class MainForm : FrameLess_Form
    {
        public MainForm()
            : base()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            // Manual lets the Left and Top set in placeForm stand instead of a system-chosen start
            // position.
            this.StartPosition = FormStartPosition.Manual;
            this.Size = new Size(300, 200);
            this.Text = Settings.NAME;
            this.TopMost = Settings.Instance.AlwasyOnTop;

            this.Load += new EventHandler(this.placeForm);
            this.MouseDown += new MouseEventHandler(this.grabForm);
            this.MouseMove += new MouseEventHandler(this.moveForm);
            this.MouseUp += new MouseEventHandler(this.releaseForm);
            // Handlers run in subscription order, so storePosition saves the position releaseForm
            // leaves.
            this.MouseUp += new MouseEventHandler(this.storePosition);
        }

        private void placeForm(object sender, EventArgs e)
        {
            this.Left = Settings.Instance.PositionLeft;
            this.Top = Settings.Instance.PositionTop;
            // alignPos runs only after both stored coordinates are applied.
            this.alignPos();
        }

        private void storePosition(object sender, MouseEventArgs e)
        {
            Settings.Instance.PositionLeft = this.Left;
            Settings.Instance.PositionTop = this.Top;
        }
    }
}
