/*
 * Builds System.Drawing fonts. fontla loads a bundled TrueType file into a PrivateFontCollection.
 * The font and MenuFont overloads return Calibri, either at a fixed size or at a size picked from
 * the text length. Only fontla catches errors; it logs them through Log.Yzdb and falls back to
 * Calibri 11.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;

namespace Lib
{
    public class FNT
    {
        /// <summary>
        /// Supplies the connection used only for logging fontla failures.
        /// </summary>
        private static dbHelper db = new dbHelper();

        public static Font fontla(FontTipi tip, int buyukluk)
        {
            try
            {
                PrivateFontCollection pfc = new PrivateFontCollection();
                string fnt = "";
                FontStyle tur = FontStyle.Regular;
                switch (tip)
                {
                    case FontTipi.Digital:
                        fnt = "digital-7 (italic).ttf";
                        tur = FontStyle.Italic;
                        break;
                    case FontTipi.Roboto:
                        fnt = "Roboto-Regular.ttf";
                        tur = FontStyle.Regular;
                        break;
                }

                // The file name is relative, so it resolves against the process's current
                // directory; a missing file throws and leads to the Calibri fallback.
                pfc.AddFontFile(fnt);
                // Families[0] is the family just added; the size is in points, the Font default
                // unit.
                return new Font(pfc.Families[0], buyukluk, tur);
            }
            catch (Exception ex)
            {
                Log.Yzdb(db.con(), ex, MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().Name, "");
                return new Font("Calibri", 11);
            }
        }

        public static Font font()
        {
            return new Font("Calibri", 11);
        }

        public static Font font(int buyukluk)
        {
            return new Font("Calibri", buyukluk);
        }

        public static Font font(int buyukluk, bool kalin)
        {
            if (kalin)
                return new Font("Calibri", buyukluk, FontStyle.Bold);
            else
                return new Font("Calibri", buyukluk);
        }

        public static Font font(string metin)
        {
            int px = 11;
            int uz = metin.Length;
            // Longer text gets a smaller size: up to 15 characters gives 11, 16 to 21 gives 10,
            // and 22 or more gives 9. A null string throws.
            if (uz > 15 && uz < 22) px = 10;
            else if (uz > 21) px = 9;
            return new Font("Calibri", px);
        }

        public static Font MenuFont(string metin)
        {
            int px = 17;
            int uz = metin.Length;
            // Bold captions shrink the same way: up to 7 characters gives 17, 8 to 17 gives 13,
            // and 18 or more gives 11.
            if (uz > 7 && uz < 18) px = 13;
            else if (uz > 17) px = 11;
            return new Font("Calibri", px, FontStyle.Bold);
        }
    }
}
