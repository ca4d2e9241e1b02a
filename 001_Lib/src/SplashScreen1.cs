/*
 * Sizes the splash to 400 by 120 and fills its two public labels from Ayar.ProgramAdi and
 * Dil.Aciliyor when it is constructed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Lib
{
    /// <summary>
    /// The start-up splash: the edition's name over the "opening" text.
    /// </summary>
    public class SplashScreen1 : DevExpress.XtraSplashScreen.SplashScreen
    {
        public Label lblBaslik = new Label { Dock = DockStyle.Top, Height = 50, Font = new Font(FontFamily.GenericSansSerif, 18, FontStyle.Bold), TextAlign = ContentAlignment.MiddleCenter };
        public Label lblAciklama = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public SplashScreen1()
        {
            Size = new Size(400, 120);
            lblBaslik.Text = Ayar.ProgramAdi;
            lblAciklama.Text = Dil.Aciliyor + "...";
            // Added before the title because the last control added is docked first: the title
            // takes its top 50 pixels and this label fills the rest.
            Controls.Add(lblAciklama);
            Controls.Add(lblBaslik);
        }
    }
}
