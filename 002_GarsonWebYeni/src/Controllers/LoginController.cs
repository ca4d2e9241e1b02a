/*
 * Drives a step-by-step ordering screen: choosing a garson from a list or by password, then a
 * salon, a masa, a kategori and products, adding lines to a fis, flagging it for the kitchen and
 * bill tables, and moving a fis between masalar. Most actions return a partial view for the next
 * screen or JSON for the client. On a caught exception they return a fixed JSON value such as
 * "geribas", false, 0 or "". State passes between requests through Session keys (GarsonId,
 * GarsonParola, Kullanici, GarsonAdi, FisNo, SalonId, SalonAdi, MasaId, MasaAdi) and through
 * Ayar.SubeId, which OnActionExecuting fills before an action while it is still 0.
 */
using Lib;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace GarsonWebYeni.Controllers
{
    public class LoginController : Controller
    {
        /// <summary>
        /// Each action passes db.con() into its VT and DB calls. Some actions make several such
        /// calls in a row.
        /// </summary>
        dbHelper db = new dbHelper();
       
        /// <summary>
        /// Runs before every action. It fills Ayar.SubeId only while it is 0 and sets
        /// FiyatsizUrunleriGoster to true on each request. The empty catch ensures a failure here
        /// never stops base.OnActionExecuting or the action from running.
        /// </summary>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            try
            {
                if (Ayar.SubeId == 0) SubeAyarla();

                Ayar.FiyatsizUrunleriGoster = true;
            }
            catch
            {

            }
            base.OnActionExecuting(filterContext);
        }

        /// <summary>
        /// Unlike OnActionExecuting, this calls SubeAyarla on every visit, even when Ayar.SubeId is
        /// already set, so the start page re-reads the master sube.
        /// </summary>
        public ActionResult Index()
        {
            SubeAyarla();

            return View();
        }

        /// <summary>
        /// Sets Ayar.SubeId to the Id of the first sube whose MasterSube flag is true. If none is
        /// flagged, SubeId keeps its old value, possibly 0, and the method still returns true. It
        /// returns false only when an exception is thrown.
        /// </summary>
        bool SubeAyarla()
        {
            try
            {
                //subeler
                List<frCari> subeler = VT.ListSube(db.con());
                var subeMaster = subeler.Where(u => u.MasterSube).FirstOrDefault();
                if (subeMaster != null)
                    Ayar.SubeId = subeMaster.Id;

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Re-checks the garson already held in Session. It succeeds only when GarsonId is above 0
        /// and a garson with that Id also has the stored GarsonParola. If GarsonParola was never
        /// set, ToString throws and the catch answers "geribas". On success it rewrites the session
        /// entries and returns the Id.
        /// </summary>
        public JsonResult GarsonSeciliMi()
        {
            //Garsonlu adisyon modu icin

            try
            {
                //Id
                int Id = Convert.ToInt32(Session["GarsonId"]);

                if (Id > 0)
                {
                    //Parola
                    string parola = Session["GarsonParola"].ToString();

                    //Garson
                    frKullanici garson = VT.Garsonlar(db.con()).Where(u => u.Parola == parola && u.Id == Id).FirstOrDefault();
                    if (garson != null)
                    {
                        Session["GarsonId"] = Id;
                        Session["GarsonParola"] = parola;
                        Session["Kullanici"] = garson;
                        Session["GarsonId"] = garson.Id;
                        Session["GarsonAdi"] = garson.Ad;
                        return Json(Id);

                    }
                }
                return Json("geribas");
            }
            catch
            {
                return Json("geribas");
            }
        }

        /// <summary>
        /// Clears only the four garson keys. FisNo, SalonId, SalonAdi, MasaId and MasaAdi stay in
        /// Session.
        /// </summary>
        public JsonResult GarsonLogout()
        {
            Session["GarsonId"] = null;
            Session["GarsonParola"] = null;
            Session["Kullanici"] = null;
            Session["GarsonAdi"] = null;
            return Json(true);
        }

        /// <summary>
        /// Signs in by password alone, taking the first garson whose Parola matches. The response
        /// type differs by outcome: a _Salonlar partial view on success, JSON "geribas" otherwise.
        /// The client must handle both.
        /// </summary>
        public ActionResult GarsonLogin(string parola)
        {
            try
            {
                //Garson
                var garson = VT.Garsonlar(db.con()).Where(u => u.Parola == parola).FirstOrDefault();

                if (garson != null)
                {
                    Session["GarsonId"] = garson.Id;
                    Session["GarsonParola"] = parola;
                    Session["Kullanici"] = garson;
                    Session["GarsonAdi"] = garson.Ad;

                    //salonlar
                    List<frSalon> salonlar = VT.Salonlar(db.con());

                    ViewBag.GarsonAdi = garson.Ad;
                    ViewBag.GarsonId = garson.Id;
                    return PartialView("_Salonlar", salonlar);
                }
                else
                {
                    return Json("geribas");
                }
            }
            catch
            {
                return Json("geribas");
            }
        }

        /// <summary>
        /// Resets Session FisNo to 0 before showing the list, so a later MutfakYaz or AdisyonYaz
        /// acts on no fis until a masa or product is chosen again.
        /// </summary>
        public ActionResult GarsonList()
        {
            Session["FisNo"] = 0;

            List<frKullanici> garsonlar = VT.Garsonlar(db.con());
            return PartialView("_GarsonList", garsonlar);
        }

        /// <summary>
        /// Called by SepeteEkle after a line is sold, but also reachable as an action. Each
        /// non-null item returned by VT.FisUrunEkle for the fis line is passed to VT.Sepetle. The
        /// result is true even when nothing came back, and false only when an exception is thrown.
        /// </summary>
        public bool MutfakFisEkle(int fisId, decimal mik, bool iptal)
        {
            try
            {
                var fisler = VT.FisUrunEkle(db.con(), fisId, mik, iptal);

                if (fisler != null && fisler.Count > 0)
                {
                    foreach (var item in fisler)
                    {
                        if (item != null)
                        {
                            VT.Sepetle(db.con(), item);
                        }
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Lists the masalar of a salon for the current sube, leaving out suankiMasaId so the
        /// client cannot choose the masa it is moving from.
        /// </summary>
        public JsonResult MasalariCek(int salonId, int suankiMasaId)
        {
            try
            {
                List<frMasa> masalar = VT.Masalar(db.con(), Ayar.SubeId, salonId).Where(u => u.Id != suankiMasaId).ToList();
                return Json(masalar);
            }
            catch
            {
                return Json(new List<frMasa>());
            }
        }

        /// <summary>
        /// True when ym appears in the list VT.DoluMasalar returns for yeniSalon with false as its
        /// flag. An exception yields "" instead of a boolean.
        /// </summary>
        public JsonResult MasaDoluMu(int eskiSalon, int yeniSalon, int ym)
        {
            try
            {
                var masa = VT.DoluMasalar(db.con(), false, yeniSalon).Where(u => u.Id == ym).FirstOrDefault();
                if (masa == null)
                    return Json(false);
                else
                    return Json(true);
            }
            catch
            {
                return Json("");
            }
        }

        /// <summary>
        /// Moves or merges the fis of masa em into masa ym. When both salons are equal, the list
        /// already loaded is reused. Returns false when the move is refused or fails.
        /// </summary>
        public JsonResult MasaTasi(int eskiSalon, int yeniSalon, int em, int ym)
        {
            try
            {
                bool rst = false;

                List<frMasa> yeniSalonMasalar = new List<frMasa>();

                List<frMasa> masalar = VT.Masalar(db.con(), Ayar.SubeId, eskiSalon);

                if (eskiSalon == yeniSalon)
                {
                    //Masaya git secildiginde
                    yeniSalonMasalar = masalar;
                }
                else
                {
                    //Masa tasima
                    yeniSalonMasalar = VT.Masalar(db.con(), Ayar.SubeId, yeniSalon);
                }

                var eskimasa = masalar.Where(u => u.Id == em).FirstOrDefault();
                var yenimasa = yeniSalonMasalar.Where(u => u.Id == ym).FirstOrDefault();

                //Ayni masaya gectiginde
                int fisNoyuYaz = 0;

                // When the target masa has no fis, a new fis number is taken before any check. For
                // example, em with FisNo 10 moving to an empty ym takes number N from VT.YeniFis,
                // and the rows of fis 10 are renumbered to N.
                if (yenimasa.FisNo == 0)
                {
                    //yeni bir fis
                    fisNoyuYaz = VT.YeniFis(db.con());
                }

                if (eskimasa != null)
                {
                    if (eskimasa.FisNo > 0)
                    {
                        // A target with its own fis keeps its number, so the two merge. For
                        // example, em with FisNo 10 and ym with FisNo 12 means the rows of 10
                        // become FisNo 12 on ym.
                        var fisno = yenimasa.FisNo > 0 ? yenimasa.FisNo : fisNoyuYaz;

                        // Counts frOdeme rows for the source fis and, only if the target has one,
                        // for the target fis. Any row on either side refuses the move.
                        int oEsk = VT.Say(db.con(), string.Format("select count(Id) from frOdeme where FisNo = {0} and SubeId = {1}", eskimasa.FisNo, Ayar.SubeId));
                        int oYeni = 0;

                        if (yenimasa.FisNo > 0)
                        {
                            oYeni = VT.Say(db.con(), string.Format("select count(Id) from frOdeme where FisNo = {0} and SubeId = {1}", yenimasa.FisNo, Ayar.SubeId));
                        }

                        if (oEsk > 0 || oYeni > 0)
                        {
                            //odemeli fisleri yer degistiremeyiz.
                            return Json(false);
                        }

                        //Fisnoya gore iskonto var mi kontrol
                        var iskNorm = VT.FisIskontoBilgi(db.con(), eskimasa.FisNo, false, Ayar.SubeId);
                        if (iskNorm != null)
                        {
                            return Json(false);
                        }

                        var iskOdm = VT.FisIskontoBilgi(db.con(), eskimasa.FisNo, true, Ayar.SubeId);
                        if (iskOdm != null)
                        {
                            return Json(false);
                        }

                        if (yenimasa != null)
                        {
                            // A single update rewrites MasaId and FisNo on every frFis row of the
                            // old fis in this sube. rst stays false when the source masa has no
                            // fis.
                            rst = VT.Exec(db.con(), string.Format("update frFis set MasaId = {0}, FisNo = {1} where Fisno = {2} and SubeId = {3}", ym, fisno, eskimasa.FisNo, Ayar.SubeId));
                        }
                    }
                }

                return Json(rst);
            }
            catch
            {
                return Json(false);
            }
        }

        /// <summary>
        /// Returns the masa's GeciciAd, or "" when the masa is not found, the value is null, or an
        /// exception occurs.
        /// </summary>
        public JsonResult MasaGeciciAdGetir(int masaId)
        {
            try
            {
                var masa = VT.MasaBilgisi(db.con(), masaId);
                return Json(masa == null ? "" : masa.GeciciAd ?? "");
            }
            catch
            {
                return Json("");
            }
        }

        /// <summary>
        /// Trims the name and turns null into "". The whole masa object is then passed to
        /// DB.EkleMasa. Returns false if the masa does not exist or an error occurs.
        /// </summary>
        [HttpPost]
        public JsonResult MasaGeciciAdKaydet(int masaId, string ad)
        {
            try
            {
                var masa = VT.MasaBilgisi(db.con(), masaId);
                if (masa == null) return Json(false);
                masa.GeciciAd = (ad ?? "").Trim();
                DB.EkleMasa(db.con(), masa);
                return Json(true);
            }
            catch
            {
                return Json(false);
            }
        }

        /// <summary>
        /// Returns the garson's Ad, or "" when the id matches no one or an exception occurs.
        /// </summary>
        public JsonResult GarsonAdiBul(int garsonId)
        {
            try
            {
                frKullanici garson = VT.Garsonlar(db.con()).Where(u => u.Id == garsonId).FirstOrDefault();
                if (garson != null)
                {
                    return Json(garson.Ad);
                }

                return Json("");
            }
            catch
            {
                return Json("");
            }
        }

        /// <summary>
        /// Returns the only salon's Id when exactly one exists. 0 covers none, several, and an
        /// error alike.
        /// </summary>
        public JsonResult SalonTekMi()
        {
            try
            {
                List<frSalon> salon = VT.Salonlar(db.con());
                if (salon.Count == 1)
                {
                    frSalon s = salon.FirstOrDefault();
                    return Json(s.Id);
                }

                return Json(0);
            }
            catch
            {
                return Json(0);
            }
            
        }

        /// <summary>
        /// Same rule as SalonTekMi, applied to the garson list.
        /// </summary>
        public JsonResult GarsonTekMi()
        {
            try
            {
                List<frKullanici> garson = VT.Garsonlar(db.con());
                if (garson.Count == 1)
                {
                    frKullanici s = garson.FirstOrDefault();
                    return Json(s.Id);
                }

                return Json(0);
            }
            catch
            {
                return Json(0);
            }            
        }

        /// <summary>
        /// Sets Onaylandi = 1 on every frTabletMutfak row for the fis held in Session FisNo. A
        /// missing session value makes the cast throw, which returns 0.
        /// </summary>
        public JsonResult MutfakYaz()
        {
            try
            {
                int fisNo = (int)Session["FisNo"];

                VT.Exec(db.con(), string.Format("update frTabletMutfak set Onaylandi = 1 where FisNo = {0}", fisNo));

                return Json(1);
            }
            catch
            {
                return Json(0);
            }
        }

        /// <summary>
        /// Deletes the frFis line and its frTabletMutfak rows in one batch, but only while
        /// VT.YazdirildiMiFisId reports it as not printed. A printed line and a failed delete both
        /// return the same Turkish message. "OK" means the delete call reported success.
        /// </summary>
        public JsonResult SilSiparis(int fisId)
        {
            //Masaya siparis gonderdikten sonra pisman olur
            try
            {
                bool rt = false;

                bool yazdirildiMi = VT.YazdirildiMiFisId(db.con(), fisId);

                if (!yazdirildiMi)
                {
                    rt = VT.Exec(db.con(), string.Format(@"delete from frFis where Id = {0} and SubeId = {1}
                                               delete from frTabletMutfak where FisId = {2} ", fisId, Ayar.SubeId, fisId));
                }

                if (rt)
                    return Json("OK");
                else
                    return Json("Yazdırılmış ürün silinemez, lütfen kasiyere bilgi veriniz");
            }
            catch
            {
                return Json("Bir hata oluştu!");
            }
        }

        /// <summary>
        /// Inserts one frTabletAdisyon row for Session FisNo with Yazdirildi set to 0, then returns
        /// a Turkish confirmation. FisNo 0 returns "". An error returns the number 0, not a string.
        /// </summary>
        public JsonResult AdisyonYaz()
        {
            try
            {
                int fisNo = (int)Session["FisNo"];
                if (fisNo > 0)
                {
                    VT.Exec(db.con(), string.Format(@"INSERT INTO [dbo].[frTabletAdisyon]
                                                   ([FisNo]
                                                   ,[Yazdirildi])
                                             VALUES
                                                   ({0}
                                                   ,0)", fisNo));

                    return Json("Adisyon Yazdırıldı");
                }

                return Json("");


            }
            catch
            {
                return Json(0);
            }
        }

        /// <summary>
        /// Expects receiptIds to end with one trailing separator: "3,7," becomes "3,7" and then the
        /// ids 3 and 7. An empty string makes Substring throw, so the result is false.
        /// </summary>
        public JsonResult FiseIlaveEkle(string receiptIds, int fisId)
        {
            try
            {
                if (fisId > 0)
                {
                    var fis = VT.FisIdToFis(db.con(), fisId);

                    if (fis != null)
                    {
                        receiptIds = receiptIds.Substring(0, receiptIds.Length - 1);
                        string[] ilaveIdler = receiptIds.Split(',');
                        foreach (var ilaveId in ilaveIdler)
                        {
                            try
                            {
                                // An extra whose IlaveId is already on this fis line is skipped,
                                // so sending the same id twice adds it once. A bad id only fails
                                // its own inner try, and the loop continues.
                                List<frFisIlave> fisilave = VT.FisIlaveBilgi(db.con(), fisId).Where(u => u.IlaveId == Convert.ToInt32(ilaveId)).ToList();
                                if (fisilave.Count == 0)
                                {
                                    //ilave
                                    var il = VT.IlaveBilgi(db.con(), Convert.ToInt32(ilaveId));
                                    if (il != null)
                                    {
                                        // Price and UrunId are copied from the extra's own record.
                                        // FisNo comes from the fis line, and SubeId comes from
                                        // Ayar.
                                        frFisIlave ekle = new frFisIlave()
                                        {
                                            FisId = fisId,
                                            Fiyat = il.Fiyat,
                                            UrunId = il.UrunId,
                                            IlaveId = Convert.ToInt32(ilaveId),
                                            FisNo = fis.FisNo,
                                            SubeId = Ayar.SubeId
                                        };

                                        DB.EkleFisIlave(db.con(), ekle);
                                    }
                                }
                            }
                            catch
                            {

                            }
                        }
                    }
                }

                return Json(true);
            }
            catch
            {
                return Json(false);
            }
        }

        /// <summary>
        /// Adds one product line and returns the stored fis line as JSON, or 0 when nothing was
        /// sold or an error occurred.
        /// </summary>
        public JsonResult SepeteEkle(int fisNo, int garsonId, int urunId, int masaId, decimal mik, string aciklama)
        {
            try
            {
                frMasa temp = VT.MasaBilgiEnt(db.con(), masaId);
                List<frMasa> masalar = VT.Masalar(db.con(), Ayar.SubeId, temp.SalonId);
                frMasa masa = masalar.Where(u => u.Id == masaId).FirstOrDefault();

                if (masa != null)
                {
                    // A masa that already holds a fis with an amount wins over the client's fisNo.
                    // For example, client 0 with masa FisNo 42 and FisTutar 15.5 gives 42. If
                    // FisTutar is 0, the client value is kept, and a 0 there takes a new number
                    // below.
                    if (masa.FisTutar > 0 && masa.FisNo > 0)
                    {
                        fisNo = masa.FisNo;
                    }
                }

                if (fisNo == 0)
                    fisNo = VT.YeniFis(db.con());

                Session["FisNo"] = fisNo;
                // The sale goes ahead only once a sube is known. If SubeAyarla still leaves SubeId
                // at 0, nothing is sold and 0 is returned, though Session FisNo is already
                // updated.
                if (Ayar.SubeId == 0)
                {
                    SubeAyarla();
                }

                if (Ayar.SubeId > 0)
                {
                    //Fiyat
                    decimal fiyat = VT.FiyatOgren(db.con(), urunId);

                    // Price is looked up on the server from urunId, not taken from the client.
                    // VT.Sat returns the new line's Id, and 0 or less means no line.
                    int fisId = VT.Sat(db.con(), new
                    {
                        UrunId = urunId,
                        Fiyat = fiyat,
                        FisNo = fisNo,
                        MasaId = masaId,
                        GarsonId = garsonId,
                        IskontoliMi = false,
                        Miktar = mik,
                        Aciklama = aciklama,
                        SubeId = Ayar.SubeId
                    });

                    if (fisId > 0)
                    {
                        var fis = VT.FisIdToFis(db.con(), fisId);
                        if (fis != null)
                        {
                            var urun = VT.UrunBilgi(db.con(), fis.UrunId);
                            if (urun != null)
                            {
                                // Kategori and KategoriId are filled only on the object sent back
                                // to the client.
                                fis.Kategori = urun.Kategori;
                                fis.KategoriId = urun.KategoriId;
                            }
                        }
                        // The kitchen rows are added with iptal false. Its true or false result is
                        // not checked, so the sale is reported even if this step fails.
                        MutfakFisEkle(fisId, mik, false);
                        Session["FisNo"] = fisNo;
                        return Json(fis);


                    }
                }
                return Json(0);
            }
            catch
            {
                return Json(0);
            }
        }

        /// <summary>
        /// Stores the garson chosen by id into Session without a password and without setting
        /// GarsonParola. GarsonSeciliMi therefore answers "geribas" for a garson chosen this way
        /// unless an earlier login left a matching password.
        /// </summary>
        [HttpPost]
        public ActionResult LoginControl(int garsonId)
        {
            var garson = VT.Garsonlar(db.con()).Where(u => u.Id == garsonId).FirstOrDefault();
            Session["Kullanici"] = garson;
            Session["GarsonId"] = garsonId;
            Session["GarsonAdi"] = garson.Ad;

            List<frSalon> salonlar = VT.Salonlar(db.con());

            ViewBag.GarsonAdi = garson.Ad;
            ViewBag.GarsonId = garsonId;
            return PartialView("_Salonlar", salonlar);
        }

        /// <summary>
        /// Shows the masalar of the chosen salon for the current sube. The salon name comes from
        /// VT.BulSalon, while the garson name and id are taken from the request as given.
        /// </summary>
        [HttpPost]
        public ActionResult SalonSec(int salonId, string garsonAdi, int garsonId)
        {
            //Masalar
            List<frMasa> masalar = VT.Masalar(db.con(), Ayar.SubeId, salonId);

            ViewBag.GarsonAdi = garsonAdi;
            var salon = VT.BulSalon(db.con(), salonId);
            ViewBag.SalonAdi = salon.Salon;

            Session["SalonId"] = salonId;
            Session["SalonAdi"] = salon.Salon;
            Session["GarsonAdi"] = garsonAdi;
            Session["GarsonId"] = garsonId;
            ViewBag.SalonId = salonId;

            ViewBag.GarsonId = garsonId;
            return PartialView("_Masalar", masalar);
        }

        /// <summary>
        /// Opens the sales screen for a masa. The masa's open fis replaces _fisNo by the same rule
        /// as SepeteEkle.
        /// </summary>
        [HttpPost]
        public ActionResult MasaSec(int _fisNo, string garsonAdi, string salonAdi, int salonId, string masaAdi, string garsonId, int masaId)
        {
            //Fis masadan bulunacak

            List<frMasa> masalarPer = VT.Masalar(db.con(), Ayar.SubeId, salonId);
            frMasa masaPer = masalarPer.Where(u => u.Id == masaId).FirstOrDefault();
            if (masaPer != null)
            {
                if (masaPer.FisTutar > 0 && masaPer.FisNo > 0)
                {
                    _fisNo = masaPer.FisNo;
                }
            }

            Session["FisNo"] = _fisNo;

            SatisModel sm = new SatisModel();
            // Salonlar are filtered by the current sube. Masalar come from VT.ListMasa with 0, and
            // fis lines are read only when a fis number exists, otherwise the list stays empty.
            var salonlar = VT.ListSalon(db.con(), Ayar.SubeId);
            sm.Salonlar = salonlar;
            var masalar = VT.ListMasa(db.con(), 0);
            sm.Masalar = masalar;
            sm.Fisler = new List<frFis>();
            if (_fisNo > 0)
                sm.Fisler = VT.SatisBilgi(db.con(), _fisNo, 0, Ayar.SubeId);

            sm.FisNo = _fisNo;
            sm.MasaId = masaId;

            ViewBag.GarsonAdi = garsonAdi;
            ViewBag.SalonAdi = salonAdi;
            ViewBag.SalonId = salonId;
            ViewBag.MasaAdi = masaAdi;
            ViewBag.GarsonId = garsonId;
            ViewBag.MasaId = masaId;
            Session["FisNo"] = _fisNo;
            Session["GarsonAdi"] = garsonAdi;
            Session["SalonAdi"] = salonAdi;
            Session["MasaAdi"] = masaAdi;

            return PartialView("_Satis", sm);
        }

        /// <summary>
        /// Copies the navigation values into the model, ViewBag and Session together. GarsonId and
        /// SalonId are not written to Session here, unlike in SalonSec.
        /// </summary>
        [HttpPost]
        public ActionResult KategSec(int _fisNo, int masaId, string garsonAdi, string salonAdi, string masaAdi, int garsonId, int salonId)
        {
            GarsonWebYeni.Models.KategViewModel model = new Models.KategViewModel();
            model.FisNo = _fisNo;
            model.MasaId = masaId;
            model.GarsonAdi = garsonAdi;
            model.SalonAdi = salonAdi;
            model.MasaAdi = masaAdi;
            model.GarsonId = garsonId;
            model.SalonId = salonId;

            List<frKategori> kategoriler = VT.KategDoldur(db.con());
            model.Kategoriler = kategoriler;

            ViewBag.FisNo = _fisNo;
            ViewBag.MasaId = masaId;
            ViewBag.GarsonAdi = garsonAdi;
            ViewBag.SalonAdi = salonAdi;
            ViewBag.MasaAdi = masaAdi;
            ViewBag.GarsonId = garsonId;
            ViewBag.SalonId = salonId;

            Session["FisNo"] = _fisNo;
            Session["MasaId"] = masaId;
            Session["GarsonAdi"] = garsonAdi;
            Session["SalonAdi"] = salonAdi;
            Session["MasaAdi"] = masaAdi;

            return PartialView("_Kategler", model);
        }

        /// <summary>
        /// Loads the subcategories and products of kategId plus the full extras list for the
        /// _AltKategVeUrunler view. When no products are found, Urunler stays an empty list.
        /// </summary>
        [HttpPost]
        public ActionResult UrunSec(int _fisNo, int masaId, int kategId, string salonAdi,
           int salonId, int garsonId, string masaAdi, string kategoriAdi, string garsonAdi)
        {
            Session["FisNo"] = _fisNo;

            UrunModel model = new UrunModel();

            //alt kategoriler
            List<frAltKategori> altkateg = VT.AltKategDoldur(db.con(), new { id = kategId });
            model.AltKategoriler = new List<frAltKategori>();

            if (altkateg.Count > 0)
                model.AltKategoriler.AddRange(altkateg);

            //urunler
            List<frUrun> urunler = VT.KategUrunDoldur(db.con(), kategId, false);
            model.Urunler = new List<frUrun>();
            if (urunler.Count > 0)
                model.Urunler = urunler;

            ViewBag.SalonAdi = salonAdi;
            ViewBag.MasaAdi = masaAdi;
            ViewBag.KategoriAdi = kategoriAdi;
            ViewBag.FisNo = _fisNo;
            ViewBag.GarsonId = garsonId;
            ViewBag.MasaId = masaId;
            ViewBag.GarsonAdi = garsonAdi;
            ViewBag.SalonId = salonId;


            List<frIlave> ilaveler = VT.FisIlaveleriTumu(db.con());
            model.Ilaveler = ilaveler;

            return PartialView("_AltKategVeUrunler", model);
        }

        /// <summary>
        /// Same view as UrunSec, but kategId is treated as a subcategory. The subcategory list is
        /// always empty, and products come from VT.AltKategUrunDoldur.
        /// </summary>
        [HttpPost]
        public ActionResult UrunSecAltKateg(int _fisNo, int masaId, int kategId, string salonAdi,
            int salonId, int garsonId, string masaAdi, string kategoriAdi, string garsonAdi)
        {
            Session["FisNo"] = _fisNo;

            UrunModel model = new UrunModel();

            //alt kategoriler
            model.AltKategoriler = new List<frAltKategori>();

            //urunler
            List<frUrun> urunler = VT.AltKategUrunDoldur(db.con(), kategId);
            model.Urunler = new List<frUrun>();
            if (urunler.Count > 0)
                model.Urunler = urunler;

            ViewBag.SalonAdi = salonAdi;
            ViewBag.MasaAdi = masaAdi;
            ViewBag.KategoriAdi = kategoriAdi;
            ViewBag.FisNo = _fisNo;
            ViewBag.GarsonId = garsonId;
            ViewBag.MasaId = masaId;
            ViewBag.GarsonAdi = garsonAdi;
            ViewBag.SalonId = salonId;

            List<frIlave> ilaveler = VT.FisIlaveleriTumu(db.con());
            model.Ilaveler = ilaveler;

            return PartialView("_AltKategVeUrunler", model);
        }
    }
}
