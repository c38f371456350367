/*
 * Groups the colours and images for one visual theme: start and end colour pairs for the
 * background, blocks and cleared cells, plus four face images. It has no behaviour, so callers
 * fill and read the fields directly.
 */
using System.Drawing;

namespace Nonosweeper2011
{
    public class Skin
    {
        public Color BGStartColor;
        public Color BGEndColor;
        public Image BGImage;
        public Color HighlightColor;
        public Color BlockStartColor;
        public Color BlockEndColor;
        public Color BlockBackColor;
        public Color BlockRimColor;
        public Color BlockPenColor;
        public Color ClearedStartColor;
        public Color ClearedEndColor;
        public Image FaceImage1;
        public Image FaceImage2;
        public Image FaceImage3;
        public Image FaceImage4;
    }
}
