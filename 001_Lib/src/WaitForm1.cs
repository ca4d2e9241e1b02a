/*
 * A DevExpress wait form with a bold caption band over a description; SetCaption and
 * SetDescription write straight into the two labels.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Lib
{
    /// <summary>
    /// The wait form Loader shows: a caption and a description line.
    /// </summary>
    public class WaitForm1 : DevExpress.XtraWaitForm.WaitForm
    {
        public Label lblBaslik = new Label { Dock = DockStyle.Top, Height = 30, Font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold), TextAlign = ContentAlignment.MiddleCenter };
        public Label lblAciklama = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public WaitForm1()
        {
            Size = new Size(260, 80);
            // Order matters: WinForms docks in reverse z-order, so the caption, added last, claims
            // its top band before the description fills the rest.
            Controls.Add(lblAciklama);
            Controls.Add(lblBaslik);
        }

        public override void SetCaption(string caption)
        {
            lblBaslik.Text = caption;
        }

        public override void SetDescription(string description)
        {
            lblAciklama.Text = description;
        }
    }
}
