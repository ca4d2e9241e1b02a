/*
 * Asks a remote API whether a newer program version applies to the given database name and
 * program, and returns the company record only when an automatic update is due.
 */
using Newtonsoft.Json;
using System;
using System.Data.SqlClient;
using System.Net.Http;
using System.Web;
using System.Windows.Forms;

namespace Lib
{
    public class AutoGuncelle
    {

        /// <summary>
        /// The record is returned only when the company is active, VeriAl and OtoGuncelle are set,
        /// and the server version is higher. Local 41 against server 42 returns it with
        /// SunucuVersiyonTemp 42; 42 against 42 returns null.
        /// </summary>
        public static frApiFirma Firma(string dataAdi, int localVersiyon)
        {
            try
            {
                string msg = RestCek.Veri("https://api.posvendor.example/api/Firma?dbAdi=" + dataAdi + "&p=" + Ayar.ProgramAdiGuncelleme);
                // Empty or "Hata:"-prefixed replies count as no update, like every other failure;
                // exceptions are only logged.
                if (msg != "")
                {
                    if (!msg.StartsWith("Hata:"))
                    {
                        ApiResult res = JsonConvert.DeserializeObject<ApiResult>(msg);

                        if (res != null)
                        {
                            if (res.Status)
                            {
                                frApiFirma cs = JsonConvert.DeserializeObject<frApiFirma>(res.Message);
                                if (cs != null)
                                {
                                    if (!string.IsNullOrEmpty(cs.SatisUyari))
                                    {
                                        // SatisUyari is copied before the remaining checks, so the
                                        // announcement is set even when null is returned.
                                        Ayar.Duyuru = cs.SatisUyari;
                                    }
                                    if (cs.Aktif)
                                    {
                                        if (cs.VeriAl)
                                        {
                                            if (cs.OtoGuncelle)
                                            {
                                                int sunucuVersiyon = res.SunucuVersiyon;
                                                if (sunucuVersiyon > localVersiyon)
                                                {
                                                    cs.SunucuVersiyonTemp = res.SunucuVersiyon;
                                                    return cs;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return null;
            }
            catch (Exception exc)
            {
                Log.YazTxt("AutoGuncelle firma exc : " + exc.Message.ToString());
                return null;
            }
        }
    }
}
