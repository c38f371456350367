/*
 * Shows a number from 0 to 999 on three digit controls (hundreds, tens, ones), splitting it into
 * digits on set and rebuilding it from them on get.
 */
using System.Windows.Forms;

namespace Nonosweeper2011
{
    public partial class DigitalCounter : UserControl
    {
        public DigitalCounter()
        {
            InitializeComponent();
        }

        public int CounterValue
        {
            get
            {
                return digitPic100.Digit * 100 + digitPic10.Digit * 10 + digitPic1.Digit;
            }
            set
            {
                // Only 00-999 supported for the time being.
                if (value >= 0 && value <= 999)
                {
                    // Splits the value, for example 407 into 4, 0, 7; out-of-range values leave
                    // the display unchanged.
                    digitPic100.Digit = value / 100;
                    digitPic10.Digit = (value % 100) / 10;
                    digitPic1.Digit = value % 10;
                }
            }
        }
    }
}
