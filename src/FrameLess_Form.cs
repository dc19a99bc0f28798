using System.Windows.Forms;

namespace Arma2BetaList
{
    public class FrameLess_Form : Form
    {
        #region variables

        /// <summary>
        /// Distance in pixels from a screen edge within which the window snaps to that edge.
        /// </summary>
        public const int dockPos = 25;
        public const int slideSpeed = 24;
        
        public const int slideWidth = 875;
        public const int slideStartWidth = 182;

        protected bool gMove;
        private int gX;
        private int gY;
        #endregion

        public FrameLess_Form()
            : base()
        {
        }

        /// <summary>
        /// Keeps the form inside the working area of its screen. On the right edge it also snaps
        /// when within dockPos, for example a 300-wide form at Left 1600 on an area whose right
        /// edge is 1920 gives 1925 &gt;= 1920, so Left becomes 1620.
        /// </summary>
        protected void alignPos()
        {
            Screen s = Screen.FromControl(this);
            //0X
            if (s.WorkingArea.Right <= this.Left + this.Width + dockPos) //szelesseg nagyobb mint a monitor
            {
                //jobb falhoz kozeliti a formot
                this.Left = s.WorkingArea.Right - this.Width;
            }
            else
            {
                // Reached only when the right edge is more than dockPos inside the area, so this
                // clamp never applies there and only the left bound can act.
                if (s.WorkingArea.Right < this.Left + this.Width)
                    this.Left = s.WorkingArea.Right - this.Width;
                else
                    if (s.WorkingArea.Left > this.Left)
                        this.Left = s.WorkingArea.Left;
            }

            //0Y
            if (s.WorkingArea.Bottom < this.Top + this.Height)
            {
                this.Top = s.WorkingArea.Bottom - this.Height;
            }
            else
            {
                if (s.WorkingArea.Top > this.Top)
                    this.Top = s.WorkingArea.Top;
            }
        }

        /// <summary>
        /// Records the cursor offset from the form's top-left so the form keeps the same grip point
        /// while moving.
        /// </summary>
        protected void grabForm(object sender, MouseEventArgs e)
        {
            gX = Control.MousePosition.X - this.Left;
            gY = Control.MousePosition.Y - this.Top;

            gMove = true;
        }
        protected void releaseForm(object sender, MouseEventArgs e)
        {
            gMove = false; 
        }
        /// <summary>
        /// Moves the form only between grabForm and releaseForm. A position within dockPos of any
        /// edge of the working area snaps flush to it, for example tmpX 10 on an area whose left
        /// edge is 0 gives Left 0.
        /// </summary>
        protected void moveForm(object sender, MouseEventArgs e)
        {
            if (gMove)
            {
                Screen s = Screen.FromControl(this);

                int tmpX = 0, tmpY = 0;

                tmpX = Control.MousePosition.X - gX;
                tmpY = Control.MousePosition.Y - gY;
                if (s.WorkingArea.Left + dockPos > tmpX)  //0X expand
                {
                    this.Left = s.WorkingArea.Left;
                }
                else
                {                   
                    //expandX
                    if (s.WorkingArea.Right - dockPos < tmpX + this.Width)
                    {
                        this.Left = s.WorkingArea.Right - this.Width;
                    }
                    else
                    {
                        this.Left = tmpX;
                    }
                }
                if (s.WorkingArea.Top + dockPos > tmpY)  //0Y expand
                {
                    this.Top = s.WorkingArea.Top;
                }
                else
                {
                    //expandY
                    if (s.WorkingArea.Bottom - dockPos < tmpY + this.Height)
                    {
                        this.Top = s.WorkingArea.Bottom - this.Height;
                    }
                    else
                    {
                        this.Top = tmpY;
                    }
                }
            }
        }
    }
}
