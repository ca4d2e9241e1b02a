/*
 * Exposes controller actions that each return a JSON string: success wraps a payload in ApiResult
 * with Response "Success" and Status true, and every failure goes through hataFirlat with Response
 * "Error" and Status false. Most actions first load the branch list, take the first branch with
 * MasterSube set and store it on Ayar, so later reads of Ayar.SubeId in the same action use that
 * branch; AdisyonBas and Sil skip that step and read whatever Ayar.SubeId already holds. Several
 * actions accept fisNo 0 with salonId and masaId and then take the fiş number from the matching
 * table entry, but only when its FisTutar and FisNo are both positive. Data changes go either
 * through typed insert calls or through SQL text built with string.Format and handed to VT.Exec.
 * Exceptions inside each action's try block are turned into error JSON instead of propagating.
 */
using Lib;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace GarsonWebYeni.Controllers
{
    /// <summary>
    /// Actions return plain strings, so the MVC framework sends the serialized JSON text as the
    /// response body; the client must parse Message a second time whenever it holds a nested
    /// serialization.
    /// </summary>
    public class ApiController : Controller
    {
        /// <summary>
        /// One dbHelper per controller instance; every query calls db.con() again instead of
        /// keeping its result in a local.
        /// </summary>
        dbHelper db = new dbHelper();
        /// <summary>
        /// Runs before every action, including those without the SubeSec block, so
        /// Ayar.FiyatsizUrunleriGoster is true even where no master branch is looked up; any
        /// exception from the assignment is swallowed so the action still runs.
        /// </summary>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            try
            {
                Ayar.FiyatsizUrunleriGoster = true;
            }
            catch { }
            // The base call keeps the normal MVC filter pipeline running after the flag is set.
            base.OnActionExecuting(filterContext);
        }
        public ActionResult Index()
        {
            return View();
        }       
        /// <summary>
        /// Returns the VT.Salonlar result as a JSON string inside Message, and then serializes the
        /// whole ApiResult, so the payload is JSON nested inside JSON.
        /// </summary>
        public string Salonlar()
        {
            try
            {
                #region SubeSec
                //Şube bilgilerini oku
                var subeler = VT.ListSube(db.con());

                //Master şubeyi bul
                var sube = subeler.Where(u => u.MasterSube).FirstOrDefault();

                // When no branch has MasterSube set, nothing is assigned and Ayar keeps whatever
                // values it held before this call; no error is raised for that case.
                if (sube != null)
                {
                    //Subem
                    Ayar.Subem = sube;
                    //SubeId
                    Ayar.SubeId = sube.Id;
                    //FiyatsizUrunleriGoster
                    Ayar.FiyatsizUrunleriGoster = true;
                }
                #endregion

                var liste = VT.Salonlar(db.con());
                var pavoResult1 = new ApiResult
                {
                    Response = "Success",
                    Message = JsonConvert.SerializeObject(liste),
                    Status = true
                };
                return JsonConvert.SerializeObject(pavoResult1);
            }
            catch (Exception ex)
            {
                // The exception text is prefixed and sent back as an error result instead of
                // throwing.
                return hataFirlat("hata : " + ex.Message.ToString()); ;
            }
        }

        /// <summary>
        /// The table list is filtered by Ayar.SubeId and salonId, so a missing master branch means
        /// the previously stored SubeId is used.
        /// </summary>
        public string Masalar(int salonId)
        {
            try
            {
                #region SubeSec
                //Şube bilgilerini oku
                var subeler = VT.ListSube(db.con());

                //Master şubeyi bul
                var sube = subeler.Where(u => u.MasterSube).FirstOrDefault();

                if (sube != null)
                {
                    //Subem
                    Ayar.Subem = sube;
                    //SubeId
                    Ayar.SubeId = sube.Id;
                    //FiyatsizUrunleriGoster
                    Ayar.FiyatsizUrunleriGoster = true;
                }
                #endregion

                var liste = VT.Masalar(db.con(),Ayar.SubeId, salonId);
                var pavoResult1 = new ApiResult
                {
                    Response = "Success",
                    Message = JsonConvert.SerializeObject(liste),
                    Status = true
                };
                return JsonConvert.SerializeObject(pavoResult1);
            }
            catch (Exception ex)
            {
                return hataFirlat("Hata : " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// The int parola is passed to Bilgi.KullaniciMobilPavo; a null result turns into the
        /// "Kullanıcı bulunamadı" error while any other result is serialized whole into Message.
        /// </summary>
        public string Kullanici(int parola)
        {
            try
            {
                #region SubeSec
                //Şube bilgilerini oku
                var subeler = VT.ListSube(db.con());

                //Master şubeyi bul
                var sube = subeler.Where(u => u.MasterSube).FirstOrDefault();

                if (sube != null)
                {
                    //Subem
                    Ayar.Subem = sube;
                    //SubeId
                    Ayar.SubeId = sube.Id;
                    //FiyatsizUrunleriGoster
                    Ayar.FiyatsizUrunleriGoster = true;
                }
                #endregion

                

                var user = Bilgi.KullaniciMobilPavo(db.con(),parola);
                if (user != null)
                {                    
                    var pavoResult1 = new ApiResult
                    {
                        Response = "Success",
                        Message = JsonConvert.SerializeObject(user),
                        Status = true
                    };
                    return JsonConvert.SerializeObject(pavoResult1);
                }
                else
                    return hataFirlat("Hata : Kullanıcı bulunamadı");
            }
            catch (Exception ex)
            {
                return hataFirlat("Hata : " + ex.Message.ToString());                
            }
        }
        /// <summary>
        /// Private shape serialized into Message by SatisBilgi and ParcaliOdemeListe and filled in
        /// OdemeAlParcali to decide whether anything is left to pay. Kalan is always computed as
        /// Toplam − Iskonto − Odenen, e.g. 100 − 10 − 30 = 60.
        /// </summary>
        private class PavoSatisBilgi {
            public List<frFis> Satirlar { get; set; }
            public decimal Toplam { get; set; }
            public decimal Odenen { get; set; }
            public decimal Iskonto { get; set; }
            public decimal Kalan { get; set; }
            public int FisNo { get; set; }
            public List<frSalon> Salonlar { get; set; }
            public List<frMasa> Masalar { get; set; }
        }
        /// <summary>
        /// Builds a PavoSatisBilgi for one fiş: its lines, discount, sum of payments, total,
        /// remainder, plus the hall and table lists so the client can render them in one response.
        /// </summary>
        public string SatisBilgi(int salonId, int masaId, int fisNo)
        {

            try
            {
                #region SubeSec
                //Şube bilgilerini oku
                var subeler = VT.ListSube(db.con());

                //Master şubeyi bul
                var sube = subeler.Where(u => u.MasterSube).FirstOrDefault();

                if (sube != null)
                {
                    //Subem
                    Ayar.Subem = sube;
                    //SubeId
                    Ayar.SubeId = sube.Id;
                    //FiyatsizUrunleriGoster
                    Ayar.FiyatsizUrunleriGoster = true;
                }
                #endregion
                // Set to false before VT.IskontoSor is called below, so the discount lookup in
                // this action always runs with that setting.
                Ayar.YeniIskonto = false;
                int _fisNo = fisNo;
                // Fallback when the client sends fisNo 0: for masaId 7 whose entry has FisNo 42
                // and FisTutar 15, _fisNo becomes 42; if FisTutar is 0 or the table is not in the
                // list, _fisNo stays 0 and every query below runs with fiş 0.
                if (_fisNo == 0) {                    
                    var masalar = VT.Masalar(db.con(), Ayar.SubeId, salonId);
                    var masa = masalar.Where(u => u.Id == masaId).FirstOrDefault();
                    if (masa != null) {
                        if (masa.FisTutar > 0 && masa.FisNo>0)
                        {
                            _fisNo = masa.FisNo;
                        }
                    }
                }

                var model = new PavoSatisBilgi();
                model.Satirlar = VT.SatisBilgi(db.con(), _fisNo,0,Ayar.SubeId);                
                model.Iskonto = VT.IskontoSor(db.con(), _fisNo,Ayar.SubeId);
                // Sums Tutar over all payment rows; an empty payment list gives 0, so Kalan then
                // equals Toplam minus Iskonto.
                model.Odenen = VT.OdemeBilgi(db.con(), _fisNo,Ayar.SubeId).Sum(u => u.Tutar);
                model.Toplam = model.Satirlar.Sum(u => u.Tutar);
                model.Kalan = model.Toplam - model.Iskonto - model.Odenen;
                model.FisNo = _fisNo;
                // Only halls whose Tip equals SalonTipi.Masa are kept in Salonlar.
                var _salonlar = VT.ListSalon(db.con(),Ayar.SubeId).Where(u => u.Tip == (int)SalonTipi.Masa).ToList();
                model.Salonlar = _salonlar;
                model.Masalar = VT.ListMasa(db.con(), 0);

                var pavoResult1 = new ApiResult
                {
                    Response = "Success",
                    Message = JsonConvert.SerializeObject(model),
                    Status = true
                };
                return JsonConvert.SerializeObject(pavoResult1);
            }                
            catch (Exception ex)
            {
                return hataFirlat("Hata : " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Splits every unpaid line of the fiş with a whole quantity above 1 into single-unit
        /// lines, so each unit can be chosen for payment on its own, then returns the unpaid lines
        /// with display strings.
        /// </summary>
        public string ParcaliOdemeListe(int fisNo)
        {            
            try
            {
                #region SubeSec
                //Şube bilgilerini oku
                var subeler = VT.ListSube(db.con());

                //Master şubeyi bul
                var sube = subeler.Where(u => u.MasterSube).FirstOrDefault();

                if (sube != null)
                {
                    //Subem
                    Ayar.Subem = sube;
                    //SubeId
                    Ayar.SubeId = sube.Id;
                    //FiyatsizUrunleriGoster
                    Ayar.FiyatsizUrunleriGoster = true;
                }
                #endregion
                Ayar.YeniIskonto = false;                
                // Only lines with Alindi false are considered, both for splitting and for the
                // model built later.
                var fisler = VT.SatisBilgi(db.con(), fisNo, 0, Ayar.SubeId).Where(u => u.Alindi == false).ToList();                
                foreach (var fis in fisler)
                {
                    // The ilave rows are read with the line's original Id before the loop below
                    // changes fis.Id, so every copy gets the same ilave set as the original.
                    var ilaveler = VT.FisIlaveBilgi(db.con(), fis.Id);
                    // Whole-number test through text: 3 formats as "3,000" under a culture with a
                    // comma decimal separator and passes, while 2.5 gives "2,500" and is skipped.
                    // Under a culture that formats with a dot no line matches, so nothing is
                    // split.
                    if (!fis.Miktar.ToString("n3").EndsWith(",000"))
                    {
                        continue;
                    }
                    else {
                        // A quantity of exactly 1 is already a single-unit line and is left as it
                        // is.
                        if (fis.Miktar == 1)
                        {
                            continue;
                        }
                        else {
                            // The original row is passed to DB.EkleFis with its own Id and Miktar
                            // 1 first; the loop then adds the remaining units. For Miktar 3 the
                            // loop runs for mik 3 and 2, adding two copies, so the fiş ends with
                            // three lines of quantity 1.
                            decimal mik = fis.Miktar;
                            fis.Miktar = 1;
                            DB.EkleFis(db.con(), fis);
                            while (mik > 1) {
                                // Id is reset to 0 before each copy, and the value returned by
                                // DB.EkleFis is used as the new line's id for its ilave rows.
                                fis.Id = 0;
                                fis.Miktar = 1;
                                var sonFisId = DB.EkleFis(db.con(), fis);
                                // The same ilave objects are reused on each pass with Id reset to
                                // 0 and FisId pointed at the newest copy, so each copy gets its
                                // own ilave rows.
                                foreach (var item in ilaveler)
                                {
                                    item.FisId = sonFisId;                                    
                                    item.Id = 0;
                                    Ekle.FisIlave(db.con(), item);
                                }
                                mik = mik - 1;
                            }
                        }
                    }

                }
                // Read again after splitting so the model holds the new single-unit lines and
                // their Ids rather than the pre-split objects.
                fisler = VT.SatisBilgi(db.con(), fisNo, 0, Ayar.SubeId).Where(u => u.Alindi == false).ToList();

                var model = new PavoSatisBilgi();
                model.Satirlar = fisler;
                model.Iskonto = VT.IskontoSor(db.con(), fisNo, Ayar.SubeId);
                model.Odenen = VT.OdemeBilgi(db.con(), fisNo, Ayar.SubeId).Sum(u => u.Tutar);
                // Unlike SatisBilgi, Toplam here sums only lines with Alindi false, while Odenen
                // still sums every payment row of the fiş.
                model.Toplam = model.Satirlar.Sum(u => u.Tutar);
                model.Kalan = model.Toplam - model.Iskonto - model.Odenen;
                model.FisNo = fisNo;
                foreach (var item in model.Satirlar)
                {
                    // MiktarStr drops ",000", so 1 shows as "1" while 2.5 stays "2,500"; price and
                    // amount strings use the discounted values with two decimals.
                    item.MiktarStr = item.Miktar.ToString("n3").Replace(",000","");
                    item.strFiyat = item.SatisFiyatIndirimli.ToString("n2");
                    item.strTutar = item.TutarIndirimli.ToString("n2");
                }
                
                var pavoResult1 = new ApiResult
                {
                    Response = "Success",
                    Message = JsonConvert.SerializeObject(model),
                    Status = true
                };
                return JsonConvert.SerializeObject(pavoResult1);
            }
            catch (Exception ex)
            {
                return hataFirlat("Hata : " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Moves every line of fiş fisNo to table yeniMasaId, merging into the target's open fiş
        /// when it has one. A target found by VT.DoluMasalar with onay 0 makes the call return
        /// "SOR" without changes, and the client repeats the call with a nonzero onay to proceed.
        /// </summary>
        public string MasaTasi(int yeniSalonId, int yeniMasaId, int fisNo,int onay)
        {
            try
            {
                #region SubeSec
                //Şube bilgilerini oku
                var subeler = VT.ListSube(db.con());

                //Master şubeyi bul
                var sube = subeler.Where(u => u.MasterSube).FirstOrDefault();

                if (sube != null)
                {
                    //Subem
                    Ayar.Subem = sube;
                    //SubeId
                    Ayar.SubeId = sube.Id;
                    //FiyatsizUrunleriGoster
                    Ayar.FiyatsizUrunleriGoster = true;
                }
                #endregion

                //Yeni bölüm geriye uyumluluk açısından burada sıfırlanıyor.
                Ayar.YeniIskonto = false;

                //Şu anki masa bilgisi alınıp masa nosu bulunuyor.
                var fisler = VT.SatisBilgi(db.con(), fisNo, 0, Ayar.SubeId);
                // The current table comes from the first line of the fiş; with no lines
                // FirstOrDefault returns null, the property read throws, and the catch returns the
                // exception text as an error.
                var eskiMasaId = fisler.FirstOrDefault().MasaId;
                var masa = Bilgi.Masa(db.con(), eskiMasaId);
                var salonId = masa.SalonId;

                // The target counts as occupied when its Id appears in the VT.DoluMasalar result
                // for yeniSalonId.
                var doluMasa = VT.DoluMasalar(db.con(), false, yeniSalonId).Where(u => u.Id == yeniMasaId).FirstOrDefault();
                if (doluMasa != null && onay == 0)
                {
                    var pavoResult1 = new ApiResult
                    {
                        Response = "Success",
                        Message = "SOR",
                        Status = true
                    };
                    return JsonConvert.SerializeObject(pavoResult1);
                }

                var yeniSalonMasalar = new List<frMasa>();
                var masalar = VT.Masalar(db.con(), Ayar.SubeId, salonId);
                // When both tables are in the same hall the list already read is reused instead of
                // being queried a second time.
                if (salonId == yeniSalonId)
                {
                    yeniSalonMasalar = masalar;
                }
                else {
                    yeniSalonMasalar = VT.Masalar(db.con(), Ayar.SubeId, yeniSalonId);
                }

                var eskiMasa = masalar.Where(u => u.Id == eskiMasaId).FirstOrDefault();
                var yeniMasa = yeniSalonMasalar.Where(u => u.Id == yeniMasaId).FirstOrDefault();

                // A new fiş number is taken only when the target table has none; when it has one,
                // acilanFisNo stays 0 and is not used.
                int acilanFisNo = 0;

                if (yeniMasa.FisNo == 0)
                {
                    acilanFisNo = VT.YeniFis(db.con());
                }

                if (eskiMasa != null)
                {
                    if (eskiMasa.FisNo > 0)
                    {
                        // Example: old fiş 10 and target fiş 25 gives yeniFisNo 25, merging both;
                        // with an empty target the number opened above is used.
                        int yeniFisNo = yeniMasa.FisNo > 0 ? yeniMasa.FisNo : acilanFisNo;

                        // Payment rows are counted for the old fiş and, when the target already
                        // has a fiş, for that one too; any payment on either side stops the move.
                        var ode = VT.Say(db.con(), string.Format("select count(Id) from frOdeme where FisNo = {0} and SubeId = {1}", eskiMasa.FisNo, Ayar.SubeId));
                        int odeHedef = 0;
                        if (yeniMasa.FisNo > 0)
                        {
                            odeHedef = VT.Say(db.con(), string.Format("select count(Id) from frOdeme where FisNo = {0} and SubeId = {1}", yeniMasa.FisNo, Ayar.SubeId));
                        }
    

                        if (ode > 0 || odeHedef > 0)
                        {
                            return hataFirlat("Hata : Ödemesi bulunan masada taşıma işlemi yapılamaz!");
                        }

                        // The discount lookup is made with both false and true for the old fiş; a
                        // non-null result from either call stops the move.
                        var iskontoCheck = VT.FisIskontoBilgi(db.con(), eskiMasa.FisNo, false, Ayar.SubeId);
                        if (iskontoCheck != null)
                        {
                            return hataFirlat("Hata : İndirim bulunan masada taşıma işlemi yapılamaz!");
                        }
                        iskontoCheck = VT.FisIskontoBilgi(db.con(), eskiMasa.FisNo, true, Ayar.SubeId);
                        if (iskontoCheck != null)
                        {
                            return hataFirlat("Hata : İndirim bulunan masada taşıma işlemi yapılamaz!");
                        }

                        if (yeniMasa != null)
                        {
                            // One update rewrites MasaId and FisNo on every line of the old fiş in
                            // this branch, which both moves and, when the target was open, merges
                            // the lines.
                            VT.Exec(db.con(), string.Format("update frFis set MasaId = {0}, FisNo = {1} where Fisno = {2} and SubeId = {3}", yeniMasaId, yeniFisNo, eskiMasa.FisNo, Ayar.SubeId));
                            var pavoResult1 = new ApiResult
                            {
                                Response = "Success",
                                Message = "OK",
                                Status = true
                            };
                            return JsonConvert.SerializeObject(pavoResult1);
                        }
                    }
                }

                // Reached when the old table is not in the hall's list, has FisNo 0, or the target
                // entry is null.
                return hataFirlat("Hata : Bir sorun oluştu.");
            }
            catch (Exception ex)
            {
                return hataFirlat("Hata : " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Resolves the fiş the same way as SatisBilgi, sets Onaylandi = 1 on its frTabletMutfak
        /// rows and inserts an frTabletAdisyon row with Yazdirildi 0; success is returned right
        /// after the insert, with no wait on the Yazdirildi flag.
        /// </summary>
        public string AdisyonBas(int fisNo,int salonId,int masaId)
        {
            try
            {
                int _fisNo = fisNo;
                // No SubeSec block runs here, so Ayar.SubeId is whatever an earlier call stored;
                // if the fallback finds nothing both statements run with fiş 0.
                if (_fisNo == 0) {
                    var masalar = VT.Masalar(db.con(), Ayar.SubeId, salonId);
                    var masa = masalar.Where(u => u.Id == masaId).FirstOrDefault();
                    if (masa != null) {
                        if (masa.FisTutar > 0 && masa.FisNo>0)
                        {
                            _fisNo = masa.FisNo;
                        }
                    }
                }                
                VT.Exec(db.con(), string.Format("update frTabletMutfak set Onaylandi = 1 where FisNo = {0}", _fisNo));
                VT.Exec(db.con(), string.Format(@"INSERT INTO [dbo].[frTabletAdisyon]
                                                   ([FisNo]
                                                   ,[Yazdirildi])
                                             VALUES
                                                   ({0}
                                                   ,0)", _fisNo));
                var pavoResult1 = new ApiResult
                {
                    Response = "Success",
                    Message = "Adisyon Yazdırıldı",
                    Status = true
                };
                return JsonConvert.SerializeObject(pavoResult1);
            }
            catch (Exception ex)
            {
                return hataFirlat("Hata : " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Takes a single payment for the whole remaining amount of a fiş after setting Onaylandi =
        /// 1 on its frTabletMutfak rows.
        /// </summary>
        public string OdemeAl(int fisNo, int odemeTipi,int salonId,int masaId)
        {
            try
            {
                #region SubeSec
                //Şube bilgilerini oku
                var subeler = VT.ListSube(db.con());

                //Master şubeyi bul
                var sube = subeler.Where(u => u.MasterSube).FirstOrDefault();

                if (sube != null)
                {
                    //Subem
                    Ayar.Subem = sube;
                    //SubeId
                    Ayar.SubeId = sube.Id;
                    //FiyatsizUrunleriGoster
                    Ayar.FiyatsizUrunleriGoster = true;
                }
                #endregion

                int _fisNo = fisNo;
                if (_fisNo == 0)
                {
                    var masalar = VT.Masalar(db.con(), Ayar.SubeId, salonId);
                    var masa = masalar.Where(u => u.Id == masaId).FirstOrDefault();
                    if (masa != null)
                    {
                        if (masa.FisTutar > 0 && masa.FisNo > 0)
                        {
                            _fisNo = masa.FisNo;
                        }
                    }
                }

                // Nothing is paid when no fiş number could be resolved or the fiş has no lines;
                // those cases fall through to the generic error.
                if (_fisNo > 0)
                {
                    var fisler = VT.SatisBilgi(db.con(), _fisNo,0,Ayar.SubeId);
                    if (fisler != null)
                    {
                        if (fisler.Count > 0)
                        {
                            VT.Exec(db.con(), string.Format("update frTabletMutfak set Onaylandi = 1 where FisNo = {0}", _fisNo));
                            var toplam = fisler.Sum(u => u.Tutar);
                            // The paid amount is taken from the Odenen field of the first line
                            // instead of summing payment rows. Example: toplam 120, Odenen 20 and
                            // iskonto 10 give kalan 90, and 90 is the amount sent.
                            var odenen = fisler.Count > 0 ? fisler.FirstOrDefault().Odenen : 0;
                            var kalan = toplam - odenen;
                            var iskonto = VT.IskontoSor(db.con(), _fisNo,Ayar.SubeId);
                            kalan = kalan - iskonto;
                            // A remainder of exactly 0 still leads to a VT.OdemeAl call; a
                            // negative remainder skips payment and returns the generic error.
                            if (kalan >= 0)
                            {
                                bool odemeSonuc = false;
                                var taksitler = VT.OdemeTipleri(db.con());
                                // When odemeTipi is positive, the Id of the first entry from
                                // VT.OdemeTipleri is passed in that argument; when it is 0 or
                                // negative, odemeTipi itself is passed.
                                if (odemeTipi > 0)
                                {
                                    odemeSonuc = VT.OdemeAl(db.con(), _fisNo, taksitler.FirstOrDefault().Id, 1, 0, kalan, 0, null, Ayar.SubeId);
                                }
                                else
                                {
                                    odemeSonuc = VT.OdemeAl(db.con(), _fisNo, odemeTipi, 1, 0, kalan, 0, null, Ayar.SubeId);
                                }
                                // A false result from VT.OdemeAl is not reported separately; it
                                // reaches the generic error below.
                                if (odemeSonuc)
                                {
                                    var pavoResult1 = new ApiResult
                                    {
                                        Response = "Success",
                                        Message = "Ödeme Alındı",
                                        Status = true
                                    };
                                    return JsonConvert.SerializeObject(pavoResult1);
                                }

                            }
                        }
                    }
                }
                return hataFirlat("Hata : Bir sorun oluştu."); ;
            }
            catch (Exception ex)
            {
                return hataFirlat("Hata : " + ex.Message.ToString()); ;
            }
        }

        /// <summary>
        /// Pays for the lines listed in receiptIds, a comma-separated list with a trailing comma,
        /// and reports whether the fiş still has a balance.
        /// </summary>
        public string OdemeAlParcali(string receiptIds, int odemeTipi, int fisNo,int kullaniciId)
        {
            try
            {
                #region SubeSec
                //Şube bilgilerini oku
                var subeler = VT.ListSube(db.con());

                //Master şubeyi bul
                var sube = subeler.Where(u => u.MasterSube).FirstOrDefault();

                if (sube != null)
                {
                    //Subem
                    Ayar.Subem = sube;
                    //SubeId
                    Ayar.SubeId = sube.Id;
                    //FiyatsizUrunleriGoster
                    Ayar.FiyatsizUrunleriGoster = true;
                }
                #endregion
                Ayar.YeniIskonto = false;
                // The caller's kullaniciId is stored on Login before the payment call so it is in
                // place when VT.OdemeAl runs.
                Login.KullaniciId = kullaniciId;
                if (!string.IsNullOrEmpty(receiptIds))
                {
                    // The list must contain at least one comma; its last character is always
                    // dropped, so "12,15," becomes "12,15" and splits into two ids, while a lone
                    // "12" with no comma returns the generic error.
                    if (receiptIds.Contains(","))
                    {
                        if (receiptIds.Length > 1)
                        {
                            receiptIds = receiptIds.Substring(0, receiptIds.Length - 1);
                            var idList = receiptIds.Split(',');
                            decimal toplamTutar = 0;
                            var fisler = VT.SatisBilgi(db.con(), fisNo, 0, Ayar.SubeId);
                            var idListTutar = new List<int>();                                                       
                            foreach (var item in idList)
                            {
                                try
                                {
                                    var fis = fisler.Where(u => u.Id == Convert.ToInt32(item)).FirstOrDefault();
                                    if (fis != null)
                                    {
                                        toplamTutar += fis.TutarIndirimli;
                                        idListTutar.Add(Convert.ToInt32(item));
                                    }
                                }
                                catch { }
                            }
                            //Tutarı sıfır olan seçimler ödemeye alınmıyor.
                            if (toplamTutar > 0)
                            {
                                //Ödenen rakam masadaki son ödenen rakamla iskonto tutarını geçiyor mu kontrol ediyor.
                                var tutarUygunMu = VT.FazlaParaKontrol(db.con(), fisNo, toplamTutar, 0, Ayar.SubeId);
                                // When VT.FazlaParaKontrol returns false, nothing is paid and "Fiş
                                // tutarı aşılamaz!" is returned.
                                if (tutarUygunMu)
                                {
                                    var taksitList = VT.OdemeTipleri(db.con());
                                    // An empty payment-type list skips payment even when odemeTipi
                                    // is 0, so the call ends with the generic error.
                                    if (taksitList.Count > 0)
                                    {
                                        // Only the ids that matched a line are passed; the
                                        // argument after toplamTutar is 0 for odemeTipi 0 and the
                                        // first payment type's Id otherwise.
                                        var odemeSonuc = VT.OdemeAl(db.con(), fisNo, odemeTipi, 1, 0, toplamTutar, odemeTipi == 0 ? 0 : taksitList.FirstOrDefault().Id, idListTutar, Ayar.SubeId);
                                        if (odemeSonuc)
                                        {
                                            // Totals are recomputed after paying, the same way as
                                            // in SatisBilgi: for Toplam 100, Iskonto 0 and Odenen
                                            // 100 Kalan is 0, so "TAMAMIALINDI" is returned; any
                                            // positive Kalan returns "OK" and the client can take
                                            // further partial payments.
                                            var kalanKontrol = new PavoSatisBilgi();
                                            kalanKontrol.Satirlar = VT.SatisBilgi(db.con(), fisNo, 0, Ayar.SubeId);
                                            kalanKontrol.Iskonto = VT.IskontoSor(db.con(), fisNo, Ayar.SubeId);
                                            kalanKontrol.Odenen = VT.OdemeBilgi(db.con(), fisNo, Ayar.SubeId).Sum(u => u.Tutar);
                                            kalanKontrol.Toplam = kalanKontrol.Satirlar.Sum(u => u.Tutar);
                                            kalanKontrol.Kalan = kalanKontrol.Toplam - kalanKontrol.Iskonto - kalanKontrol.Odenen;
                                            if (kalanKontrol.Kalan > 0)
                                            {
                                                var pavoResult1 = new ApiResult
                                                {
                                                    Response = "Success",
                                                    Message = "OK",
                                                    Status = true
                                                };
                                                return JsonConvert.SerializeObject(pavoResult1);
                                            }
                                            else {
                                                var pavoResult1 = new ApiResult
                                                {
                                                    Response = "Success",
                                                    Message = "TAMAMIALINDI",
                                                    Status = true
                                                };
                                                return JsonConvert.SerializeObject(pavoResult1);
                                            }
                                        }
                                    }
                                }
                                else {
                                    return hataFirlat("Hata : Fiş tutarı aşılamaz!"); ;
                                }
                            }
                        }
                    }
                }
                return hataFirlat("Hata : Bir sorun oluştu.");
            }
            catch (Exception ex)
            {
                return hataFirlat("Hata : " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Serializes the VT.KategDoldur result into Message; a null result returns the error JSON.
        /// </summary>
        public string Kategoriler()
        {
            try
            {
                #region SubeSec
                //Şube bilgilerini oku
                var subeler = VT.ListSube(db.con());

                //Master şubeyi bul
                var sube = subeler.Where(u => u.MasterSube).FirstOrDefault();

                if (sube != null)
                {
                    //Subem
                    Ayar.Subem = sube;
                    //SubeId
                    Ayar.SubeId = sube.Id;
                    //FiyatsizUrunleriGoster
                    Ayar.FiyatsizUrunleriGoster = true;
                }
                #endregion

                var kategoriler = VT.KategDoldur(db.con());



                if (kategoriler != null)
                {
                    var pavoResult1 = new ApiResult
                    {
                        Response = "Success",
                        Message = JsonConvert.SerializeObject(kategoriler),
                        Status = true
                    };
                    return JsonConvert.SerializeObject(pavoResult1);
                }
                else
                    return hataFirlat("Hata : Kullanıcı bulunamadı");
            }
            catch (Exception ex)
            {
                return hataFirlat("Hata : " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// With altKategId 0 the response holds the category's products and its subcategory list.
        /// With a subcategory id, the subcategory list is replaced by an empty one and the
        /// subcategory's products are returned, so subcategories are only offered at category
        /// level.
        /// </summary>
        public string Urunler(int kategId,int altKategId)
        {
            try
            {
                #region SubeSec
                //Şube bilgilerini oku
                var subeler = VT.ListSube(db.con());

                //Master şubeyi bul
                var sube = subeler.Where(u => u.MasterSube).FirstOrDefault();

                if (sube != null)
                {
                    //Subem
                    Ayar.Subem = sube;
                    //SubeId
                    Ayar.SubeId = sube.Id;
                    //FiyatsizUrunleriGoster
                    Ayar.FiyatsizUrunleriGoster = true;
                }
                #endregion

                var urunModel = new UrunModel();
                var altKategoriler = VT.AltKategDoldur(db.con(),new { KategoriId = kategId });                
                if (altKategId == 0)
                {
                    urunModel.Urunler = VT.KategUrunDoldur(db.con(), kategId, false);
                }
                else {
                    altKategoriler = new List<frAltKategori>();
                    urunModel.Urunler = VT.AltKategUrunDoldur(db.con(), altKategId);
                }
                urunModel.AltKategoriler = altKategoriler;                


                    var pavoResult1 = new ApiResult
                    {
                        Response = "Success",
                        Message = JsonConvert.SerializeObject(urunModel),
                        Status = true
                    };
                    return JsonConvert.SerializeObject(pavoResult1);
                
            }
            catch (Exception ex)
            {
                return hataFirlat("Hata : " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Returns the product from Bilgi.Urun together with the VT.FisIlaveleri result for the
        /// same urunId; an unknown urunId returns "Ürün bulunamadı." and nothing else is read.
        /// </summary>
        public string UrunDetay(int urunId)
        {
            try
            {
                #region SubeSec
                //Şube bilgilerini oku
                var subeler = VT.ListSube(db.con());

                //Master şubeyi bul
                var sube = subeler.Where(u => u.MasterSube).FirstOrDefault();

                if (sube != null)
                {
                    //Subem
                    Ayar.Subem = sube;
                    //SubeId
                    Ayar.SubeId = sube.Id;
                    //FiyatsizUrunleriGoster
                    Ayar.FiyatsizUrunleriGoster = true;
                }
                #endregion

                var urunModel = new UrunModel();
                var urun = Bilgi.Urun(db.con(),urunId);
                if (urun != null)
                {
                    urunModel.Urun = urun;
                    urunModel.Ilaveler = VT.FisIlaveleri(db.con(), urunId);
                }
                else {
                    return hataFirlat("Hata : Ürün bulunamadı.");
                }

                var pavoResult1 = new ApiResult
                {
                    Response = "Success",
                    Message = JsonConvert.SerializeObject(urunModel),
                    Status = true
                };
                return JsonConvert.SerializeObject(pavoResult1);
            }
            catch (Exception ex)
            {
                return hataFirlat("Hata : " + ex.Message.ToString());
            }
        }      

        /// <summary>
        /// Adds one product line to a fiş, attaches the chosen ilave options listed in receiptIds,
        /// and then sends the line on through MutfakFisEkle.
        /// </summary>
        public string SepeteEkle(int urunId, int salonId, int masaId, int fisNo, int garsonId, decimal mik, string aciklama,string receiptIds)
        {
            try
            {
                #region SubeSec
                //Şube bilgilerini oku
                var subeler = VT.ListSube(db.con());

                //Master şubeyi bul
                var sube = subeler.Where(u => u.MasterSube).FirstOrDefault();

                if (sube != null)
                {
                    //Subem
                    Ayar.Subem = sube;
                    //SubeId
                    Ayar.SubeId = sube.Id;
                    //FiyatsizUrunleriGoster
                    Ayar.FiyatsizUrunleriGoster = true;
                }
                #endregion

                int _fisNo = fisNo;
                if (_fisNo == 0)
                {
                    var masalar = VT.Masalar(db.con(), Ayar.SubeId, salonId);
                    var masa = masalar.Where(u => u.Id == masaId).FirstOrDefault();
                    if (masa != null)
                    {
                        if (masa.FisTutar > 0 && masa.FisNo > 0)
                        {
                            _fisNo = masa.FisNo;
                        }
                    }
                }

                // The price is read from the product before any fiş is opened, and this line
                // carries it with Indirimli false.
                var fiyat = VT.FiyatOgren(db.con(),urunId);
                // A new fiş number is opened whenever no number was sent and the fallback found
                // none, including a table with FisNo 42 but FisTutar 0, which gets a new number
                // rather than 42.
                if(_fisNo == 0)_fisNo = VT.YeniFis(db.con());

                var pozisyon = new
                {
                    UrunId = urunId,
                    Fiyat = fiyat,
                    FisNo = _fisNo,
                    MasaId = masaId,
                    GarsonId = garsonId,
                    Indirimli = false,
                    Miktar = mik,
                    Aciklama = aciklama,
                    SubeId = Ayar.SubeId

                };

                int sonEklenenFisId = VT.Sat(db.con(), pozisyon);

                // A returned id of 0 or less means nothing usable was added and the generic error
                // is returned.
                if (sonEklenenFisId > 0) {

                    if (!string.IsNullOrEmpty(receiptIds))
                    {
                        // Unlike OdemeAlParcali, no comma is required here, but the last character
                        // is always dropped: "7,9," becomes "7,9", and a single-character string
                        // is ignored.
                        if (receiptIds.Length > 1)
                        {
                            receiptIds = receiptIds.Substring(0, receiptIds.Length - 1);
                            var idList = receiptIds.Split(',');                            
                            foreach (var item in idList)
                            {
                                try
                                {
                                    // An ilave id already present among the new line's ilave rows
                                    // is skipped.
                                    var ilaveKontrol = VT.FisIlaveBilgi(db.con(), sonEklenenFisId).Where(u => u.IlaveId == Convert.ToInt32(item)).ToList();
                                    if (ilaveKontrol.Count() == 0)
                                    {
                                        // An unknown ilave id is skipped; bad ids that throw in
                                        // Convert.ToInt32 are swallowed per item so the remaining
                                        // ids are still processed.
                                        var ilave = VT.IlaveBilgi(db.con(), Convert.ToInt32(item));
                                        if (ilave != null)
                                        {
                                            var ilaveFis = new frFisIlave
                                            {
                                                FisId = sonEklenenFisId,
                                                Fiyat = ilave.Fiyat,
                                                UrunId = ilave.UrunId,
                                                IlaveId = Convert.ToInt32(item),
                                                FisNo = _fisNo,
                                                SubeId=Ayar.SubeId
                                            };
                                            DB.EkleFisIlave(db.con(), ilaveFis);
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                    }

                    // If this step fails the product line and its ilave rows stay on the fiş, and
                    // the caller gets an error saying the item was added but not sent on.
                    if (!MutfakFisEkle(sonEklenenFisId, mik, false))
                        return hataFirlat("Hata : Ürün fişe eklendi, mutfağa gönderilemedi.");

                    var pavoResult1 = new ApiResult
                    {
                        Response = "Success",
                        Message = "OK",
                        Status = true
                    };
                    return JsonConvert.SerializeObject(pavoResult1);
                }
                return hataFirlat("Hata : Bir sorun oluştu.");


            }
            catch (Exception ex)
            {
                return hataFirlat("Hata : " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Calls VT.Sepetle for each non-null item from VT.FisUrunEkle and stops with false at the
        /// first result of 0, leaving earlier items in place. A null or empty list returns true,
        /// and any exception returns false.
        /// </summary>
        public bool MutfakFisEkle(int fisId, decimal mik, bool iptal)
        {
            try
            {
                var sonuc = VT.FisUrunEkle(db.con(), fisId, mik, iptal);
                if (sonuc != null)
                {
                    if (sonuc.Count > 0)
                    {
                        foreach (var item in sonuc)
                        {
                            if (item != null)
                            {
                                if (VT.Sepetle(db.con(), item) == 0) return false;
                            }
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
        /// Sets Onaylandi = 1 on every frTabletMutfak row with this fiş number, with no branch
        /// filter; success is returned whether or not any row matched.
        /// </summary>
        public string Onayla(int fisNo)
        {
            try
            {                               
                    VT.Exec(db.con(), string.Format("update frTabletMutfak set Onaylandi = 1 where FisNo = {0}", fisNo));
                    var pavoResult1 = new ApiResult
                    {
                        Response = "Success",
                        Message = "OK",
                        Status = true
                    };
                    return JsonConvert.SerializeObject(pavoResult1);               
            }
            catch (Exception ex)
            {
                return hataFirlat("Hata : " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Removes one fiş line and its frTabletMutfak rows only while VT.YazdirildiMiFisId reports
        /// false; otherwise the message says the order has already gone to the kitchen and must be
        /// cancelled at the till.
        /// </summary>
        public string Sil(int fisId,int yetkiTipi)
        {
            try
            {
                var yazdirildiMi = VT.YazdirildiMiFisId(db.con(), fisId);
                if (!yazdirildiMi)
                {

                    // Both delete statements go in one batch, joined by a newline; the frFis
                    // delete is limited to Ayar.SubeId, which keeps whatever value an earlier call
                    // stored.
                    VT.Exec(db.con(), string.Format("delete from frFis where Id = {0} and SubeId = {1}\n" +
                        "                                               delete from frTabletMutfak where FisId = {2} ", fisId,Ayar.SubeId, fisId));
                    var pavoResult1 = new ApiResult
                    {
                        Response = "Success",
                        Message = "Silindi",
                        Status = true
                    };
                    return JsonConvert.SerializeObject(pavoResult1);
                }
                else {
                    return hataFirlat("Mutfağa gitmiş sipariş kasadan iptal edilir!");
                }                               
            }
            catch (Exception ex)
            {
                return hataFirlat("Hata : " + ex.Message.ToString());
            }
        }


        #region helper
        /// <summary>
        /// Builds the Error result; Message holds plain text here, unlike success payloads that
        /// often carry a nested JSON string.
        /// </summary>
        string hataFirlat(string metin)
        {
            var pavoResult1 = new ApiResult
            {
                Response = "Error",
                Message = metin,
                Status = false
            };
            return JsonConvert.SerializeObject(pavoResult1);
        }
        #endregion        
    }
}
