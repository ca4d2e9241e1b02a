/*
 * Shows and closes DevExpress splash and wait forms through the static SplashScreenManager, and
 * reports success as a bool instead of throwing. SetLoading moves the show or close onto the UI
 * thread of the given form with Invoke, then hands off to the two-argument Ac or to Kapat. Both Ac
 * overloads refuse to open a second form while one is visible, and Kapat closes only when a form
 * is visible, so repeated calls do nothing extra.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;

namespace Lib
{
    public class Loader
    {
        public static bool SetLoading(bool displayLoader, Form frm)
        {
            bool result;
            try
            {
                if (displayLoader)
                {
                    // Invoke blocks until the delegate has run on the thread that owns frm; a form
                    // whose handle is not yet created or is already disposed makes it throw, which
                    // ends in the catch below.
                    frm.Invoke(new MethodInvoker(delegate
                    {
                        Lib.Loader.Ac(Lib.Dil.Aciliyor, Lib.Dil.LutfenBekleyiniz); // bekle
                    }));
                }
                else
                {
                    frm.Invoke(new MethodInvoker(delegate
                    {
                        Lib.Loader.Kapat();
                    }));
                }
                result = true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message.ToString());
                // On failure the form is closed directly from the calling thread, and false is
                // returned.
                Lib.Loader.Kapat();
                result = false;
            }
            return result;
        }

        public static bool Ac()
        {
            try
            {
                if (SplashScreenManager.Default != null && SplashScreenManager.Default.IsSplashFormVisible)
                {
                    // False tells the caller that no new form was opened, for example on a second
                    // Ac while the first wait form is still showing.
                    return false;
                }
                SplashScreenManager.ShowForm(typeof(WaitForm1));
                SplashScreenManager.Default.SetWaitFormCaption(Lib.Dil.Aciliyor);
                SplashScreenManager.Default.SetWaitFormDescription(Lib.Dil.LutfenBekleyiniz + "...");
                return true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message.ToString());
                return false;
            }
        }

        public static bool Ac(string baslik, string aciklama)
        {
            try
            {
                if (SplashScreenManager.Default != null && SplashScreenManager.Default.IsSplashFormVisible)
                {
                    return false;
                }
                SplashScreenManager.ShowForm(typeof(WaitForm1));
                SplashScreenManager.Default.SetWaitFormCaption(baslik);
                // Three dots are always appended, so a description of "Wait" is shown as
                // "Wait...".
                SplashScreenManager.Default.SetWaitFormDescription(aciklama + "...");
                return true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message.ToString());
                return false;
            }
        }
        public static bool SplashAc()
        {
            try
            {
                SplashScreenManager.ShowForm(typeof(SplashScreen1));
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message.ToString());
                return false;
            }
        }

        public static bool Kapat()
        {
            try
            {
                if (SplashScreenManager.Default != null && SplashScreenManager.Default.IsSplashFormVisible)
                {
                    SplashScreenManager.CloseForm();
                }
                return true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message.ToString());
                return false;
            }
        }

    }
}
