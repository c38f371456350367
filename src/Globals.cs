/*
 * Keeps shared drawing resources (fonts, brushes, a pen, two text formats and one Skin) in static
 * fields, so all code uses the same instances.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace Nonosweeper2011 {
    public static class Globals {
        public static StringFormat stringFormatCentred;
        public static StringFormat stringFormatLeft;
        public static Font fontArial10 = new Font("Arial", 10);
        public static Font fontArialB10 = new Font("Arial", 10, FontStyle.Bold);
        public static Font fontArialB12 = new Font("Arial", 12, FontStyle.Bold);

        /// <summary>
        /// The first three brushes come from SystemBrushes and follow the user's colour scheme,
        /// while white and red are fixed colours.
        /// </summary>
        public static Brush dgreyBrush = SystemBrushes.ControlDark;
        public static Brush greyBrush = SystemBrushes.Control;
        public static Brush blackBrush = SystemBrushes.ControlText;
        public static Brush whiteBrush = new SolidBrush(Color.White);
        public static Brush redBrush = new SolidBrush(Color.Red );
        
        public static Pen blackPen = SystemPens.ControlText;

        public static Skin skin;

        /// <summary>
        /// Runs once, after the field initialisers and before any Globals member is first used.
        /// </summary>
        static Globals() {
            skin = new Skin();

            stringFormatCentred = new StringFormat();
            stringFormatCentred.Alignment = StringAlignment.Center;
            stringFormatCentred.LineAlignment = StringAlignment.Center;

            // Like the centred format it centres text vertically, but it places text at the left
            // edge.
            stringFormatLeft = new StringFormat();
            stringFormatLeft.Alignment = StringAlignment.Near;
            stringFormatLeft.LineAlignment = StringAlignment.Center;
        }
    }
}
