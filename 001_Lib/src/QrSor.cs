/*
 * Polls a remote order service for the firm set in Ayar.MenuFirmaId and applies what it returns to
 * the local database. PaketBekleyen and PaketOnaylandi fetch and confirm waiting packages;
 * QrSiparisSor turns pending QR baskets into frQRSiparis rows and sets the table status; QrSor
 * handles table requests by updating frMasa. Handled items are acknowledged back to the service by
 * Id through its Update calls, and which items get acknowledged depends on whether the local
 * writes succeeded. SesCal plays an alert when a table change succeeded, blocking the caller while
 * it repeats.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Dynamic;
using System.Linq;
using System.Media;
using System.Threading;
using Dapper;
using Newtonsoft.Json;

namespace Lib
{
    public partial class QR
    {
        /// <summary>
        /// Returns the waiting packages as deserialized from the reply. An empty reply, a reply
        /// starting with "Hata:" or any exception gives an empty list, and an exception is also
        /// logged to text. A reply of JSON null would come back as null rather than as an empty
        /// list.
        /// </summary>
        public static List<mnPaket> PaketBekleyen()
        {
            try
            {
                string sonuc = RestCek.Veri("https://api.orders-hub.example/Bey/CekPaketBekleyen?FirmaId=" + Ayar.MenuFirmaId);

                if (sonuc == "")
                {
                    return new List<mnPaket>();
                }

                if (!sonuc.StartsWith("Hata:"))
                {
                    var modelim = JsonConvert.DeserializeObject<List<mnPaket>>(sonuc);
                    return modelim;
                }

               
                return new List<mnPaket>();
            }
            catch (Exception ex)
            {
                Log.YazTxt("QrSor : " + ex.Message.ToString());
                return new List<mnPaket>();
            }
        }

        /// <summary>
        /// Reports package paketId as confirmed under receipt fisNo. Only an empty reply or an
        /// exception gives false; any other reply, including one starting with "Hata:", counts as
        /// success.
        /// </summary>
        public static bool PaketOnaylandi(int fisNo, int paketId)
        {
            try
            {
                string sonuc = RestCek.Veri("https://api.orders-hub.example/Bey/PaketOnaylandi?FirmaId=" + Ayar.MenuFirmaId
                    + "&DalvoLinFisId=" + fisNo + "&Id=" + paketId);

                if (sonuc == "")
                {
                    return false;
                }

                return true;
                
            }
            catch (Exception ex)
            {
                Log.YazTxt("QrSor : " + ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Fetches pending QR baskets, groups them by EpMasaId and handles each table's group as
        /// one unit. The result is false on every path, so callers see the outcome only through
        /// inserted rows, table status and acknowledgements.
        /// </summary>
        public static bool QrSiparisSor(SqlConnection con, string yol)
        {
            try
            {
                string sonuc = RestCek.Veri("https://api.orders-hub.example/Bey/CekSepet?FirmaId=" + Ayar.MenuFirmaId);
                if (sonuc == "")
                {
                    return false;
                }
                if (!sonuc.StartsWith("Hata:"))
                {
                    var modelim = JsonConvert.DeserializeObject<List<CekSepet>>(sonuc);
                    if (modelim != null)
                    {
                        if (modelim.Count > 0)
                        {
                            // Grouping lets one status update, one acknowledgement call and at
                            // most one sound cover all lines for the same table.
                            var qrlist = modelim.GroupBy(u => u.EpMasaId).ToList();
                            foreach (var item in qrlist)
                            {
                                if (item != null)
                                {
                                    if (item.ToList().Count() > 0)
                                    {
                                        var it = item.FirstOrDefault();
                                        if (it != null)
                                        {
                                            frMasa masam = Bilgi.Masa(con, it.EpMasaId);

                                            // Unknown table: the group's baskets are acknowledged
                                            // to the service without being stored locally.
                                            if (masam == null)
                                            {
                                                List<CekSepet> qrSepetleriniz = item.ToList();
                                                // Builds the comma list of basket Ids. For example,
                                                // baskets 12 and 15 give "12,15," and then "12,15"
                                                // once the trailing comma is cut.
                                                string updateid = "";
                                                foreach (var eleman in qrSepetleriniz)
                                                {
                                                    updateid += eleman.Id + ",";
                                                }
                                                if (updateid.EndsWith(","))
                                                {
                                                    updateid = updateid.Substring(0, updateid.Length - 1);
                                                }

                                                var sonuc2 = RestCek.Veri("https://api.orders-hub.example/Bey/UpdateSepet?FirmaId=" + Ayar.MenuFirmaId + "&Id=" + updateid);
                                            }
                                            else if (masam != null)
                                            {
                                                List<CekSepet> qrSepetleriniz = item.ToList();
                                                int eklenenSayisi = 0;
                                                // Each basket line becomes an unconfirmed,
                                                // not-cancelled frQRSiparis for the same table. A
                                                // line counts as added only if Ekle.QRSiparis
                                                // returns a value above 0.
                                                foreach (var eleman in qrSepetleriniz)
                                                {
                                                    frQRSiparis sip = new frQRSiparis();
                                                    sip.Aciklama = eleman.Aciklama;
                                                    sip.MasaId = eleman.EpMasaId;
                                                    sip.Miktar = eleman.Miktar;
                                                    sip.Onaylandi = false;
                                                    sip.Tarih = eleman.Tarih;
                                                    sip.UrunId = eleman.EpUrunId;
                                                    sip.Vazgecildi = false;

                                                    int sonuc1 = Ekle.QRSiparis(con, sip);
                                                    if (sonuc1 > 0)
                                                    {
                                                        eklenenSayisi++;
                                                    }
                                                }

                                                // If no line was added, nothing is acknowledged and
                                                // the table is untouched, so the whole group stays
                                                // unacknowledged. If at least one was added, all
                                                // lines of the group are acknowledged, including any
                                                // that failed to insert.
                                                if (eklenenSayisi > 0)
                                                {
                                                    // The table status is set to 3; whether this
                                                    // succeeds decides only the sound below.
                                                    bool masaGuncellendi = VT.Exec(con, $@"update frMasa set DurumId = 3 where Id = {it.EpMasaId}");

                                                    // The stored rows are acknowledged even if the
                                                    // status update fails, so the next poll does not
                                                    // store them again; only the sound is left out.
                                                    {
                                                        string updateid = "";
                                                        foreach (var eleman in qrSepetleriniz)
                                                        {
                                                            updateid += eleman.Id + ",";
                                                        }
                                                        if (updateid.EndsWith(","))
                                                        {
                                                            updateid = updateid.Substring(0, updateid.Length - 1);
                                                        }

                                                        var sonuc2 = RestCek.Veri("https://api.orders-hub.example/Bey/UpdateSepet?FirmaId=" + Ayar.MenuFirmaId + "&Id=" + updateid);

                                                        if (masaGuncellendi) SesCal(yol, "siparis");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {

                Log.YazTxt("QrSiparisSor : " + ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Fetches table requests and handles each one. A request with Hesap set goes through the
        /// open-balance check; any other request sets the table status to 1. The result is false on
        /// every path.
        /// </summary>
        public static bool QrSor(SqlConnection con, string yol)
        {
            try
            {
                string sonuc = RestCek.Veri("https://api.orders-hub.example/Bey/CekIste?FirmaId=" + Ayar.MenuFirmaId);

                if (sonuc == "")
                {
                    return false;
                }

                if (!sonuc.StartsWith("Hata:"))
                {
                    var modelim = JsonConvert.DeserializeObject<List<CekIste>>(sonuc);

                    if (modelim != null)
                    {
                        if (modelim.Count>0)
                        {
                            foreach (var item in modelim)
                            {
                                if (item.Hesap)
                                {
                                    // Counts the table's open receipts with SubeId 1: receipts
                                    // with FisNo above 0, not cancelled, on an active table, whose
                                    // total of Miktar × SatisFiyat minus discounts minus payments
                                    // is above 0. For example, a total of 100 with a discount of
                                    // 10 and payments of 50 leaves 40 and counts; payments of 90
                                    // leave 0 and do not count.
                                    string qry = $@"select count(E.Id) from (
                                                        select T.Id, T.Masa,  T.FisNo, T.MasaId, T.Tutar, T.Odenen from (
                                                        select m.Id, m.Masa,
	                                                        f.FisNo, f.MasaId,
	                                                        sum(f.Miktar * f.SatisFiyat) as Tutar,
	                                                        isnull(((select isnull((SUM(Tutar)),0) from frFisIskonto where FisNo = f.FisNo)),0) as Isk,
	                                                        isnull(((select isnull((sum(Tutar)),0) from frOdeme where FisNo = f.FisNo)),0) as Odenen
	                                                         from frFis f
		                                                        inner join frMasa m on m.Id = f.MasaId
		                                                         where m.Aktif = 1 and f.Iptal = 0 and f.SubeId = 1 and m.SubeId = 1  and f.MasaId = {item.EpMasaId}
		                                                         and f.FisNo > 0
		                                                         group by f.MasaId, f.FisNo, m.Id, m.Masa, m.SalonId
		                                                         ) as T where ((T.Tutar - T.Isk) - T.Odenen) > 0
		                                                         ) as E";

                                    int hesapvarmi = VT.ExecInt(con, qry);
                                    // With an open balance, the table is set to status 2 with
                                    // Genislik 1, or Genislik 2 when OdemeTipi is above 1. The
                                    // request is acknowledged and the sound is played only if that
                                    // update succeeded, so a failed update leaves the request
                                    // unacknowledged.
                                    if (hesapvarmi > 0)
                                    {

                                        string hesapyazqry = $@"update frMasa set DurumId = 2, Genislik = 1 where Id = {item.EpMasaId}";
                                        if(item.OdemeTipi > 1)
                                        {
                                            hesapyazqry = $@"update frMasa set DurumId = 2, Genislik = 2 where Id = {item.EpMasaId}";
                                        }

                                        bool masaGuncellendi = VT.Exec(con, hesapyazqry);
                                        if (masaGuncellendi)
                                        {
                                            var sonuc2 = RestCek.Veri("https://api.orders-hub.example/Bey/UpdateIste?FirmaId=" + Ayar.MenuFirmaId + "&Id=" + item.Id);

                                            SesCal(yol, "hesap");
                                        }
                                    }
                                    else
                                    {
                                        // No open balance: the request is acknowledged without
                                        // touching the table or playing a sound.
                                        var sonuc2 = RestCek.Veri("https://api.orders-hub.example/Bey/UpdateIste?FirmaId=" + Ayar.MenuFirmaId + "&Id=" + item.Id);
                                    }
                                }
                                else
                                {
                                    // Any request without Hesap: status 1 is written and the
                                    // request is acknowledged whether or not the update succeeded.
                                    // Only the sound depends on the update.
                                    bool masaGuncellendi = VT.Exec(con, $@"update frMasa set DurumId = 1 where Id = {item.EpMasaId}");
                                    var sonuc2 = RestCek.Veri("https://api.orders-hub.example/Bey/UpdateIste?FirmaId=" + Ayar.MenuFirmaId + "&Id=" + item.Id);

                                    if (masaGuncellendi)
                                    {
                                        SesCal(yol, "garson");
                                    }
                                }
                            }
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                
                Log.YazTxt("QrSor : " + ex.Message.ToString());
                return false;
            }
        }

        /// <summary>
        /// Plays yol\ses.wav QrUyariSayisi times and sleeps QrUyariAralikSaniye seconds after each
        /// play, including the last. For example, 3 plays at 2 seconds block the calling thread for
        /// 6 seconds. A count of 0 or less plays nothing and still returns true. A file that does not load
        /// is logged and gives false.
        /// </summary>
        private static bool SesCal(string yol, string ses)
        {
            try
            {
                SoundPlayer player = new SoundPlayer();
                string yollocal = yol + "\\" + ses + ".wav";
                player.SoundLocation = yollocal;
                // Load reads the file synchronously, so a missing or unreadable file throws here
                // and ends in the catch before anything plays.
                player.Load();
                // A count of exactly 1 skips the loop and its sleep, so a single alert does not
                // block. Any other count goes through the loop, where SoundPlayer.Play starts the
                // sound and returns at once; the sleep is what spaces the repeats.
                if (Ayar.QrUyariSayisi == 1)
                {
                    player.Play();
                }
                else
                {
                    for (int i = 0; i < Ayar.QrUyariSayisi; i++)
                    {
                        player.Play();

                        if (Ayar.QrUyariAralikSaniye > 0)
                        {
                            // Seconds are converted to milliseconds, so 2 becomes 2000.
                            Thread.Sleep(Ayar.QrUyariAralikSaniye*1000);
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Log.YazTxt("Qr SesCal : " + ex.Message.ToString());
                Log.YazTxt(ex.Message.ToString());
                return false;
            }
        }
    }
}
