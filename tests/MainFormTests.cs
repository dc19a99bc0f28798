using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Arma2BetaList.Tests
{
    /// <summary>
    /// Opens MainForm as Main does and drags it by raising mouse events on the form itself, with
    /// Cursor.Position for the pointer. The README's Xvfb has a 1280x1024 primary monitor at the
    /// origin and a 1280x824 second one at (1280,200); the form is 300x200.
    /// </summary>
    public class MainFormTests : RegistryTest
    {
        private static MainForm open(int left, int top)
        {
            Settings.Instance.PositionLeft = left;
            Settings.Instance.PositionTop = top;
            MainForm form = new MainForm();
            form.Show();
            return form;
        }

        private static void mouse(MainForm form, string handler, int x, int y)
        {
            Cursor.Position = new Point(x, y);
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
        }

        [Theory]
        [InlineData(100, 100, 100, 100)]    // inside: stays
        [InlineData(970, 100, 980, 100)]    // within dockPos of the right edge: snaps to it
        [InlineData(-50, -50, 0, 0)]        // off the left and top: clamped
        [InlineData(100, 900, 100, 824)]    // off the bottom: clamped
        [InlineData(2250, 900, 2260, 824)]  // second monitor: its right edge snaps, its bottom clamps
        public void Start_OpensAtStoredPositionInsideWorkingArea(int left, int top, int expectedLeft, int expectedTop)
        {
            using (MainForm form = open(left, top))
            {
                Assert.Equal(new Point(expectedLeft, expectedTop), form.Location);
            }
        }

        [Fact]
        public void Drag_MovesWhileButtonIsDownAndStoresPositionForNextStart()
        {
            using (MainForm form = open(100, 100))
            {
                mouse(form, "OnMouseDown", 150, 150);
                mouse(form, "OnMouseMove", 450, 350);
                Assert.Equal(new Point(400, 300), form.Location);
                mouse(form, "OnMouseUp", 450, 350);

                mouse(form, "OnMouseMove", 600, 600);
                Assert.Equal(new Point(400, 300), form.Location);
            }

            Settings restarted = new Settings();
            restarted.LoadSettings();
            Assert.Equal(400, restarted.PositionLeft);
            Assert.Equal(300, restarted.PositionTop);
        }

        [Theory]
        [InlineData(100, 100, 160, 160, 0, 0)]          // 10 from the left and top edges
        [InlineData(100, 100, 1120, 964, 980, 824)]     // 10 from the right and bottom edges
        [InlineData(1400, 300, 1440, 360, 1280, 200)]   // second monitor: its left and top edges
        [InlineData(1400, 300, 2400, 964, 2260, 824)]   // second monitor: its right and bottom edges
        public void Drag_SnapsFlushToEdgeWithinDockPos(int left, int top, int x, int y, int expectedLeft, int expectedTop)
        {
            using (MainForm form = open(left, top))
            {
                mouse(form, "OnMouseDown", left + 150, top + 150);
                mouse(form, "OnMouseMove", x, y);
                Assert.Equal(new Point(expectedLeft, expectedTop), form.Location);
            }
        }
    }
}
