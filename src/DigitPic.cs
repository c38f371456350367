using System.Windows.Forms;

namespace Nonosweeper2011
{
    /// <summary>
    /// One digit of a DigitalCounter, drawn over the PictureBox's background image.
    /// </summary>
    public class DigitPic : PictureBox
    {
        private int digit;

        public int Digit
        {
            get { return digit; }
            set
            {
                digit = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            pe.Graphics.DrawString(digit.ToString(), Globals.fontArialB10, Globals.redBrush, ClientRectangle, Globals.stringFormatCentred);
        }
    }
}
