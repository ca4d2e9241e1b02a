/*
 * Shows a message in a modal box with only an OK button, captioned and iconed as a warning or as
 * information; each call blocks until the user closes it.
 */
using System.Windows.Forms;

namespace Lib
{
    /// <summary>
    /// Modal message boxes.
    /// </summary>
    public static class Msj
    {
        public static void UyariGoster(string mesaj)
        {
            MessageBox.Show(mesaj, "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void BilgiGoster(string mesaj)
        {
            MessageBox.Show(mesaj, "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
