/*
 * Synchronizes one firm's stored menu with an incoming list of categories and products, and asks a
 * hosted language model for menu translations. MenuGonder and MenuGonderAzpos share one pattern:
 * load the firm's current categories and products once, walk the incoming list to insert missing
 * rows and update changed ones, record every incoming category name and product EpId in two sets,
 * then delete stored rows whose key is missing from those sets and stamp the firm's SonGiris.
 * MenuGonder keys categories by AdTr on conMenu. MenuGonderAzpos keys them by AdAz on conMenuAzpos
 * and also fills the other language columns through Cevir. The Cevir5Dil methods each post one
 * prompt to the OpenAI Responses API over the shared _http client, take the first output_text, cut
 * it with CleanJson and deserialize it into MultiTranslateResponse, giving null on any failure.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Dynamic;
using System.Linq;
using System.Media;
using System.Net;
using System.Net.Http;
using System.Text;
using Dapper;
using Newtonsoft.Json;
using RestSharp;

namespace Lib
{
    public partial class QR
    {
        /// <summary>
        /// Returns "Menü Güncellendi" once the loop and the deletions finish, even when single
        /// categories or products threw and were only logged. Only an exception that reaches the
        /// outer handler gives "Error : " plus the message, for example a failed snapshot load or a
        /// null ListeKategori, since foreach over null throws.
        /// </summary>
        public static string MenuGonder(MenuGuncelleModelV2 modelim)
        {

            try
            {
                dbHelper dbHelper = new dbHelper();
                Log.TestLog(dbHelper.conMobil(), "MenuGonder girdi");
                // The menu connection is opened once and reused by every lookup, insert, update
                // and delete below. It is disposed when the using block ends, including on the
                // return inside it.
                using (var con = dbHelper.conMenu())
                {
                    con.Open();

                    // Snapshot of the firm's stored categories and products, taken once before the
                    // loop. Inserts below do not add to these lists, so every lookup and the
                    // deletion phase see only rows that existed at the start.
                    var beyKateg = Liste.MenuKategori(con, modelim.FirmaId, false).ToList();  
                    var beyUrun = Liste.MenuUrun(con, modelim.FirmaId).ToList();            

                    //  eski kategori + ürün smap lari ki duplicate gerilmesin
                    var gelenKategoriAdlari = new HashSet<string>();
                    // Keys that mark stored rows to keep: categories by AdTr text, products by
                    // EpId. A stored row whose key never lands in these sets is deleted after the
                    // loop, so adding a key is what protects a row.
                    var gelenUrunEpIdleri = new HashSet<int>();


                    // Each category runs in its own try, so one failure does not stop the rest.
                    // Its catch protects that category's products from deletion.
                    foreach (var localKategori in modelim.ListeKategori)
                    {
                        try
                        {
                            // The firm id from the request overrides whatever the incoming
                            // category carries, so an insert below writes under this firm.
                            localKategori.FirmaId = modelim.FirmaId;


                            // Categories are matched by exact Turkish name within the firm. A
                            // renamed category is therefore not found and gets inserted as new,
                            // while the old name never reaches the set and its row is deleted
                            // later.
                            var dbKateg = beyKateg.FirstOrDefault(k => k.AdTr == localKategori.AdTr && k.FirmaId == modelim.FirmaId);

                            // gelen kategoriyi kaydet (silmemek için)
                            gelenKategoriAdlari.Add(localKategori.AdTr);

                            int kategoriId;

                            // A new category is inserted and the Id returned by Ekle.MenuKategori
                            // is used for its products. An existing one reuses its stored Id and
                            // is not updated.
                            if (dbKateg == null)
                            {
                                kategoriId = Ekle.MenuKategori(con, localKategori);
                            }
                            else
                            {
                                kategoriId = dbKateg.Id;
                            }

                            // A category without a product list is kept but contributes no EpIds,
                            // so stored products that belonged to it are removed in the deletion
                            // phase unless another category lists them.
                            if (localKategori.Urunler == null) continue;

                            // Each product runs in its own try, so one bad product does not stop
                            // the rest of its category.
                            foreach (var localUrun in localKategori.Urunler)
                            {
                                try
                                {
                                    // Firm and category are overwritten from the request and the
                                    // resolved category, so an incoming product is placed under
                                    // the category it was listed in.
                                    localUrun.FirmaId = modelim.FirmaId;
                                    localUrun.KategoriId = kategoriId;

                                    // gelen urun smap
                                    gelenUrunEpIdleri.Add(localUrun.EpId);

                                    // Products are matched by EpId within the firm, so a rename or
                                    // a move between categories updates the same row. The EpId was
                                    // put into the set just above, before any database call, so a
                                    // product whose insert or update throws is still kept out of
                                    // the deletion phase.
                                    var dbUrun = beyUrun.FirstOrDefault(u => u.EpId == localUrun.EpId && u.FirmaId == modelim.FirmaId);

                                    if (dbUrun == null)
                                    {
                                        Ekle.MenuUrun(con, localUrun);
                                    }
                                    else
                                    {
                                        // Change score: 100 for a name change, 1000 for a
                                        // description change and 1 each for order, price or
                                        // category. Here only sayi > 0 matters. For example, a new
                                        // price alone gives 1 and a new name plus a new price
                                        // gives 101, and both write the full row.
                                        int sayi = 0;
                                        if (localUrun.AdTr != dbUrun.AdTr) sayi += 100;
                                        if (localUrun.AciklamaTr != dbUrun.AciklamaTr) sayi += 1000;
                                        if (localUrun.Sira != dbUrun.Sira) sayi ++;
                                        if (localUrun.Fiyat != dbUrun.Fiyat) sayi ++;
                                        if (dbUrun.KategoriId != kategoriId) sayi ++;

                                        // Nothing is written when all five compared fields match.
                                        if (sayi > 0)
                                        {
                                         
                                            // One statement rewrites all five editable columns
                                            // from the incoming product, so unchanged fields are
                                            // written again with their current values. The row is
                                            // addressed by EpId and FirmaId, not by the stored Id.
                                            con.Execute(
                                                @"update frMenuUrun
                                                                   set Sira       = @Sira,
                                                                       AdTr       = @AdTr,
                                                                       AciklamaTr = @AciklamaTr,
                                                                       Fiyat      = @Fiyat,
                                                                       KategoriId = @KategoriId
                                                                  where EpId   = @EpId
                                                                  and FirmaId = @FirmaId",
                                                new
                                                {
                                                    localUrun.Sira,
                                                    localUrun.AdTr,
                                                    localUrun.AciklamaTr,
                                                    localUrun.Fiyat,
                                                    KategoriId = kategoriId,
                                                    localUrun.EpId,
                                                    modelim.FirmaId
                                                });
                                        }
                                    }
                                  
                                }
                                catch (Exception ex)
                                {
                                    // A failed product is logged and skipped. Its EpId is already
                                    // in the set, so its stored row survives the deletion phase.
                                    Log.TestLog(dbHelper.conMobil(), "MenuGonder localurun exc : " + ex.Message);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A category that failed leaves its products where they are: their EpIds
                            // and their current categories are kept out of the deletion phase.
                            if (localKategori.Urunler != null)
                                foreach (var localUrun in localKategori.Urunler)
                                {
                                    gelenUrunEpIdleri.Add(localUrun.EpId);
                                    var dbUrun = beyUrun.FirstOrDefault(u => u.EpId == localUrun.EpId && u.FirmaId == modelim.FirmaId);
                                    // If the product's stored category is not in the snapshot,
                                    // FirstOrDefault yields null and null is added.
                                    // HashSet<string> accepts a null entry without affecting the
                                    // other names.
                                    if (dbUrun != null) gelenKategoriAdlari.Add(beyKateg.FirstOrDefault(k => k.Id == dbUrun.KategoriId)?.AdTr);
                                }
                            Log.TestLog(dbHelper.conMobil(), "MenuGonder exc : " + ex.Message);
                        }
                    }

                    // 1) gelen listede OLMAYAN urunleri sil
                    foreach (var dbUrun in beyUrun)
                    {
                        // Every stored product whose EpId was neither listed in the request nor
                        // protected by a failed category is deleted by its Id. For example, stored
                        // EpIds {5, 7, 9} against incoming {5, 9} delete only the row with EpId 7.
                        if (!gelenUrunEpIdleri.Contains(dbUrun.EpId))
                        {
                            // db'de var gelende yok -> sil
                            VT.Exec(con,
                                $@"delete from frMenuUrun where Id = {dbUrun.Id} and FirmaId = {modelim.FirmaId}");
                        }
                    }

                    //  2) gelen listede OLMAYAN kategorileri sil
                    foreach (var dbKateg in beyKateg)
                    {
                        // Runs after all product updates. A product that was moved into a kept
                        // category no longer carries this category's Id, so it survives the
                        // product delete below. Only products still pointing at the removed
                        // category go with it.
                        if (!gelenKategoriAdlari.Contains(dbKateg.AdTr))
                        {
                            // kategori silinince altındaki urunleri de sil
                            VT.Exec(con,
                                $@"delete from frMenuUrun where KategoriId = {dbKateg.Id} and FirmaId = {modelim.FirmaId}");

                            // The category row is deleted after its products, so no product is
                            // left pointing at a deleted category Id.
                            VT.Exec(con,
                                $@"delete from frMenuKategori where Id = {dbKateg.Id} and FirmaId = {modelim.FirmaId}");
                        }
                    }


                    //log yaz son giris tarihi
                    VT.Exec(con, $@"update frMenuFirma set SonGiris = GETDATE() where Id = {modelim.FirmaId}");

                    return "Menü Güncellendi";
                }
            }
            catch (Exception ex)
            {
                // A new dbHelper is created because the one in the try block is out of scope here.
                // The error is logged and handed back as text rather than rethrown.
                dbHelper dbHelper = new dbHelper();
                Log.TestLog(dbHelper.conMobil(), "QR.MenuGonder exc : " + ex.Message);

                return "Error : " + ex.Message.ToString();
            }
        }

        
        /// <summary>
        /// Same sync as MenuGonder, run against conMenuAzpos and keyed by AdAz. It differs in three
        /// ways: it fills the En, Ru, Ar, Tr and De columns through Cevir on inserts and on name or
        /// description changes, it updates category order, and it swallows item failures without
        /// logging.
        /// </summary>
        public static string MenuGonderAzpos(MenuGuncelleModelV2 modelim)
        {

            try
            {
                // Each database call below obtains its connection from a new db.conMenuAzpos()
                // call rather than from one local variable.
                dbHelper db = new dbHelper();
               
                    // Snapshot taken once, as in MenuGonder. Inserts below do not add to these
                    // lists, so lookups and deletions see only rows that existed at the start.
                    var beyKateg = Liste.MenuKategori(db.conMenuAzpos(), modelim.FirmaId, false).ToList();  
                    var beyUrun = Liste.MenuUrun(db.conMenuAzpos(), modelim.FirmaId).ToList();             

                    //  eski kategori + ürün smap lari ki duplicate gerilmesin
                    var gelenKategoriAdlari = new HashSet<string>();
                    var gelenUrunEpIdleri = new HashSet<int>();


                    // Per-category try, as in MenuGonder. An exception from Cevir, the insert or
                    // an update reaches the catch that protects this category's products.
                    foreach (var localKategori in modelim.ListeKategori)
                    {
                        try
                        {
                            localKategori.FirmaId = modelim.FirmaId;


                            // Matched by exact Azerbaijani name within the firm. A stored category
                            // whose AdAz no longer arrives is deleted after the loop.
                            var dbKateg = beyKateg.FirstOrDefault(k => k.AdAz == localKategori.AdAz && k.FirmaId == modelim.FirmaId);

                            // gelen kategoriyi kaydet (silmemek için)
                            gelenKategoriAdlari.Add(localKategori.AdAz);

                            int kategoriId;

                            // A new category gets its other language names before the insert, so
                            // one Ekle.MenuKategori call writes all five columns.
                            if (dbKateg == null)
                            {
                                // Cevir returns its input lower-cased and then title-cased, or ""
                                // for null or empty input. Each of these columns therefore
                                // receives that form of AdAz.
                                localKategori.AdEn = Cevir(localKategori.AdAz, "az", "en");
                                localKategori.AdRu = Cevir(localKategori.AdAz, "az", "ru");
                                localKategori.AdAr = Cevir(localKategori.AdAz, "az", "ar");
                                localKategori.AdTr = Cevir(localKategori.AdAz, "az", "tr");
                                localKategori.AdDe = Cevir(localKategori.AdAz, "az", "de");
                                kategoriId = Ekle.MenuKategori(db.conMenuAzpos(), localKategori);
                            }
                            else
                            {
                                // Existing category: its stored Id is reused for the products
                                // below.
                                kategoriId = dbKateg.Id;
                                int sayi = 0;
                                if (localKategori.AdAz != dbKateg.AdAz) sayi += 100;
                                if (localKategori.Sira != dbKateg.Sira) sayi ++;

                                // A value of exactly 1 means only Sira differs. Only the order
                                // column is written, and the row is found by AdAz and firm, the
                                // same key used to match it.
                                if (sayi == 1)
                                {
                                    //sadece sıra degismis
                                    db.conMenuAzpos().Execute(
                                        @"update frMenuKategori 
                                                               set Sira = @Sira
                                                              where AdAz   = @AdAz
                                                              and FirmaId = @FirmaId",
                                        new { localKategori.Sira, localKategori.AdAz, modelim.FirmaId });
                                }

                                if (sayi >= 100)
                                {
                                    //ad degismis
                                    db.conMenuAzpos().Execute(
                                        @"update frMenuKategori 
                                                                      set AdEn = @AdEn,
                                                                          AdRu = @AdRu,
                                                                          AdAr = @AdAr,
                                                                          AdTr = @AdTr,
                                                                          AdDe = @AdDe
                                                                      where AdAz   = @AdAz
                                                                      and FirmaId = @FirmaId",
                                        new
                                        {
                                            AdEn = Cevir(localKategori.AdAz, "az", "en"),
                                            AdRu = Cevir(localKategori.AdAz, "az", "ru"),
                                            AdAr = Cevir(localKategori.AdAz, "az", "ar"),
                                            AdTr = Cevir(localKategori.AdAz, "az", "tr"),
                                            AdDe = Cevir(localKategori.AdAz, "az", "de"),
                                            localKategori.AdAz,
                                            modelim.FirmaId
                                        });
                                }
                            }

                            // Products of a category with no list are not recorded, so their
                            // stored rows fall to the deletion phase.
                            if (localKategori.Urunler == null) continue;

                            // Per-product try with an empty catch: a failing product is skipped
                            // without any log entry.
                            foreach (var localUrun in localKategori.Urunler)
                            {
                                try
                                {
                                    localUrun.FirmaId = modelim.FirmaId;
                                    localUrun.KategoriId = kategoriId;

                                    // gelen urun smap
                                    gelenUrunEpIdleri.Add(localUrun.EpId);

                                    // Matched by EpId within the firm. The EpId was recorded in
                                    // the set just above, before any database or Cevir call, so a
                                    // product that throws below is still kept from deletion.
                                    var dbUrun = beyUrun.FirstOrDefault(u => u.EpId == localUrun.EpId && u.FirmaId == modelim.FirmaId);

                                    if (dbUrun == null)
                                    {
                                        // A new product gets every name column from Cevir on AdAz.
                                        // The description columns are filled only when AciklamaAz
                                        // has text; otherwise they keep whatever the incoming
                                        // model holds.
                                        localUrun.AdEn = Cevir(localUrun.AdAz, "az", "en");
                                        localUrun.AdRu = Cevir(localUrun.AdAz, "az", "ru");
                                        localUrun.AdAr = Cevir(localUrun.AdAz, "az", "ar");
                                        localUrun.AdTr = Cevir(localUrun.AdAz, "az", "tr");
                                        localUrun.AdDe = Cevir(localUrun.AdAz, "az", "de");

                                        if (!string.IsNullOrEmpty(localUrun.AciklamaAz))
                                        {
                                            localUrun.AciklamaEn = Cevir(localUrun.AciklamaAz, "az", "en");
                                            localUrun.AciklamaRu = Cevir(localUrun.AciklamaAz, "az", "ru");
                                            localUrun.AciklamaAr = Cevir(localUrun.AciklamaAz, "az", "ar");
                                            localUrun.AciklamaTr = Cevir(localUrun.AciklamaAz, "az", "tr");
                                            localUrun.AciklamaDe = Cevir(localUrun.AciklamaAz, "az", "de");
                                        }
                                        
                                        // Inserted after all language columns are set, so one call
                                        // writes the whole row.
                                        Ekle.MenuUrun(db.conMenuAzpos(), localUrun);
                                    }
                                    else
                                    {
                                        // Same change score as MenuGonder, but here it also picks
                                        // the follow-up writes. At 100 or more the name columns
                                        // are refreshed from AdAz, and at 1000 or more the
                                        // description columns are refreshed too. A
                                        // description-only change scores 1000, which also passes
                                        // the 100 test, so it refreshes the names as well. A
                                        // name-only change (100) refreshes the names only.
                                        int sayi = 0;
                                        if (localUrun.AdAz != dbUrun.AdAz) sayi += 100;
                                        if (localUrun.AciklamaAz != dbUrun.AciklamaAz) sayi += 1000;
                                        if (localUrun.Sira != dbUrun.Sira) sayi ++;
                                        if (localUrun.Fiyat != dbUrun.Fiyat) sayi ++;
                                        if (dbUrun.KategoriId != kategoriId) sayi ++;

                                        if (sayi > 0)
                                        {

                                            // The base update writes order, AdAz, AciklamaAz,
                                            // price and category. The other language columns are
                                            // left to the two follow-up updates below.
                                            db.conMenuAzpos().Execute(
                                                @"update frMenuUrun 
                                                                   set Sira       = @Sira,
                                                                       AdAz       = @AdAz,
                                                                       AciklamaAz = @AciklamaAz,
                                                                       Fiyat      = @Fiyat,
                                                                       KategoriId = @KategoriId
                                                                  where EpId   = @EpId
                                                                  and FirmaId = @FirmaId",
                                                new
                                                {
                                                    localUrun.Sira,
                                                    localUrun.AdAz,
                                                    localUrun.AciklamaAz,
                                                    localUrun.Fiyat,
                                                    KategoriId = kategoriId,
                                                    localUrun.EpId,
                                                    modelim.FirmaId
                                                });

                                            // Recomputes the five other name columns from the new
                                            // AdAz. This also runs for a description-only change,
                                            // because its score of 1000 passes the same test.
                                            if (sayi >= 100)
                                            {
                                                db.conMenuAzpos().Execute(
                                                    @"update frMenuUrun 
                                                                      set AdEn = @AdEn,
                                                                          AdRu = @AdRu,
                                                                          AdAr = @AdAr,
                                                                          AdTr = @AdTr,
                                                                          AdDe = @AdDe
                                                                      where EpId   = @EpId
                                                                      and FirmaId = @FirmaId",
                                                    new
                                                    {
                                                        AdEn = Cevir(localUrun.AdAz, "az", "en"),
                                                        AdRu = Cevir(localUrun.AdAz, "az", "ru"),
                                                        AdAr = Cevir(localUrun.AdAz, "az", "ar"),
                                                        AdTr = Cevir(localUrun.AdAz, "az", "tr"),
                                                        AdDe = Cevir(localUrun.AdAz, "az", "de"),
                                                        localUrun.EpId,
                                                        modelim.FirmaId
                                                    });
                                            }

                                            // Reached only when the description changed, since
                                            // every other combination adds at most 103. If
                                            // AciklamaAz is now null or empty, Cevir gives "" for
                                            // each column.
                                            if (sayi >= 1000)
                                            {
                                                db.conMenuAzpos().Execute(
                                                    @"update frMenuUrun 
                                                                      set AciklamaEn = @AciklamaEn,
                                                                          AciklamaRu = @AciklamaRu,
                                                                          AciklamaAr = @AciklamaAr,
                                                                          AciklamaTr = @AciklamaTr,
                                                                          AciklamaDe = @AciklamaDe
                                                                      where EpId   = @EpId
                                                                      and FirmaId = @FirmaId",
                                                    new
                                                    {
                                                        AciklamaEn = Cevir(localUrun.AciklamaAz, "az", "en"),
                                                        AciklamaRu = Cevir(localUrun.AciklamaAz, "az", "ru"),
                                                        AciklamaAr = Cevir(localUrun.AciklamaAz, "az", "ar"),
                                                        AciklamaTr = Cevir(localUrun.AciklamaAz, "az", "tr"),
                                                        AciklamaDe = Cevir(localUrun.AciklamaAz, "az", "de"),
                                                        localUrun.EpId,
                                                        modelim.FirmaId
                                                    });
                                            }
                                        }
                                    }

                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // A category that failed leaves its products where they are: their EpIds
                            // and their current categories are kept out of the deletion phase.
                            if (localKategori.Urunler != null)
                                foreach (var localUrun in localKategori.Urunler)
                                {
                                    gelenUrunEpIdleri.Add(localUrun.EpId);
                                    var dbUrun = beyUrun.FirstOrDefault(u => u.EpId == localUrun.EpId && u.FirmaId == modelim.FirmaId);
                                    // The key added is the stored category's AdAz, so the category
                                    // these products currently sit in survives even if the request
                                    // did not list it.
                                    if (dbUrun != null) gelenKategoriAdlari.Add(beyKateg.FirstOrDefault(k => k.Id == dbUrun.KategoriId)?.AdAz);
                                }
                        }
                    }

                    // 1) gelen listede OLMAYAN urunleri sil
                    foreach (var dbUrun in beyUrun)
                    {
                        // Deletes by stored Id every product whose EpId is absent from the set.
                        if (!gelenUrunEpIdleri.Contains(dbUrun.EpId))
                        {
                            // db'de var gelende yok -> sil
                            VT.Exec(db.conMenuAzpos(),
                                $@"delete from frMenuUrun where Id = {dbUrun.Id} and FirmaId = {modelim.FirmaId}");
                        }
                    }

                    //  2) gelen listede OLMAYAN kategorileri sil
                    foreach (var dbKateg in beyKateg)
                    {
                        // Runs after all product updates, so only products still pointing at an
                        // unlisted category are deleted with it. The product delete comes before
                        // the category row delete.
                        if (!gelenKategoriAdlari.Contains(dbKateg.AdAz))
                        {
                            // kategori silinince altındaki urunleri de sil
                            VT.Exec(db.conMenuAzpos(),
                                $@"delete from frMenuUrun where KategoriId = {dbKateg.Id} and FirmaId = {modelim.FirmaId}");

                            VT.Exec(db.conMenuAzpos(),
                                $@"delete from frMenuKategori where Id = {dbKateg.Id} and FirmaId = {modelim.FirmaId}");
                        }
                    }


                    //log yaz son giris tarihi
                    VT.Exec(db.conMenuAzpos(), $@"update frMenuFirma set SonGiris = GETDATE() where Id = {modelim.FirmaId}");

                    // Returned after the deletions even when single items failed, because those
                    // failures are caught inside the loop and not recorded anywhere.
                    return "Menü Güncellendi";
                
            }
            catch (Exception ex)
            {
                // Unlike MenuGonder, an outer failure is not logged; the message goes back only in
                // the returned text.
                return "Error : " + ex.Message.ToString();
            }
        }


        /// <summary>
        /// One HttpClient shared by every translation call. Each call sets
        /// DefaultRequestHeaders.Authorization on it before posting, so that header is shared state
        /// across all callers rather than part of a single request.
        /// </summary>
        private static readonly HttpClient _http = new HttpClient();
        
        //chatgpt 5 dil tek istekte
        public static MultiTranslateResponse Cevir5DilKateg_TekIstek(string nameTr)
        {
            // Asks for a Turkish category name in five languages in one request and returns the
            // parsed MultiTranslateResponse. It returns null on an error status, on a reply
            // without output_text, on unparsable JSON or on any exception.
            try
            {
                string apiKey = "YOUR_OPENAI_API_KEY";

                // The prompt fixes the answer to a JSON object whose name member holds one string
                // per target language (en, ru, ar, az, de). The doubled braces are literal braces
                // inside the interpolated verbatim string.
                string prompt = $@"Sen profesyonel bir çevirmen gibi davran. Bu bir karekod menü çevirisidir. Bu türkçe isimli kategori adını çevirmelisin.
Kurallar:
- Sadece geçerli JSON döndür.
- JSON dışında hiçbir şey yazma.
- Kategori isimlerini kısa ve menü stilinde çevir, ekstra kelime ekleme.

Hedef diller: en, ru, ar, az, de

Çevirilecek kategori adı:
name_tr: {nameTr}

Çıkış JSON şeması:
{{
  ""name"": {{ ""en"": """", ""ru"": """", ""ar"": """", ""az"": """", ""de"": """" }}
}}";

                // Request body for the Responses API: a model name and the prompt as plain input
                // text.
                var request = new
                {
                    model = "gpt-4o-mini",
                    input = prompt
                };

                // Newtonsoft serializes the anonymous object's member names as the JSON keys model
                // and input.
                string body = JsonConvert.SerializeObject(request);
                var content = new StringContent(body, Encoding.UTF8, "application/json");

                _http.DefaultRequestHeaders.Authorization =
                    new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", apiKey);

                // The call blocks on .Result. A network failure surfaces as an exception and ends
                // in the catch, returning null.
                var resp = _http.PostAsync("https://api.openai.com/v1/responses", content).Result;
                string respJson = resp.Content.ReadAsStringAsync().Result;

                if (!resp.IsSuccessStatusCode)
                {
                    return null;
                }

                // The reply is read as dynamic JSON. The model's text sits in an entry of type
                // output_text inside the content of an output item of type message.
                dynamic parsed = JsonConvert.DeserializeObject(respJson);

                string outputText = null;
                // The inner break only leaves the content loop. The check after it ends the outer
                // loop once a non-blank text has been found, so the first such text wins.
                foreach (var outItem in parsed.output)
                {
                    if ((string)outItem.type == "message")
                    {
                        foreach (var contentItem in outItem.content)
                        {
                            if ((string)contentItem.type == "output_text")
                            {
                                outputText = (string)contentItem.text;
                                break;
                            }
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(outputText))
                        break;
                }

                if (string.IsNullOrWhiteSpace(outputText))
                    return null;

                outputText = outputText.Trim();
                // The model may wrap its JSON in a fenced block or add text around it. CleanJson
                // keeps only the span from the first { to the last }.
                outputText = CleanJson(outputText);

                // A deserialization error is caught below and gives null; a JSON null literal also
                // gives null.
                var result = JsonConvert.DeserializeObject<MultiTranslateResponse>(outputText);
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }


        // chatgpt 5 dil tek istekte
        public static MultiTranslateResponse Cevir5Dil_TekIstek(string nameTr, string descTrOrEmpty, string kategori)
        {
            // Product version of the category call: it sends the name and optional description of
            // a Turkish product and gives the category name in the prompt as context. It returns
            // null on the same failures.
            try
            {
                string apiKey = "YOUR_OPENAI_API_KEY";
                // açıklama yoksa desc null dönsün diye prompte kural koyuyoruz
                bool hasDesc = !string.IsNullOrWhiteSpace(descTrOrEmpty);

                // hasDesc decides both the desc_tr value and the schema. With a description, the
                // desc member is an object per language; without one, it is null. For example, a
                // description of only spaces gives hasDesc false, an empty desc_tr line and desc:
                // null.
                string prompt = $@"Sen profesyonel bir çevirmen gibi davran. Bu bir karekod menü çevirisidir. Bu türkçe isimli ürün {kategori} kategorisine bağlı.
Kurallar:
- Sadece geçerli JSON döndür.
- JSON dışında hiçbir şey yazma.
- Ürün isimlerini kısa ve menü stilinde çevir, ekstra kelime ekleme.
- Eğer açıklama boşsa desc alanını null yap.

Hedef diller: en, ru, ar, az, de

Çevirilecekler:
name_tr: {nameTr}
desc_tr: {(hasDesc ? descTrOrEmpty : "")}

Çıkış JSON şeması:
{{
  ""name"": {{ ""en"": """", ""ru"": """", ""ar"": """", ""az"": """", ""de"": """" }},
  ""desc"": {(hasDesc ? @"{ ""en"": """", ""ru"": """", ""ar"": """", ""az"": """", ""de"": """" }" : @"null")}
}}";

                var request = new
                {
                    model = "gpt-4o-mini",
                    input = prompt
                };

                string body = JsonConvert.SerializeObject(request);
                var content = new StringContent(body, Encoding.UTF8, "application/json");

                _http.DefaultRequestHeaders.Authorization =
                    new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", apiKey);

                // Posting, reading output_text and parsing follow the same steps as
                // Cevir5DilKateg_TekIstek. A change to reply handling has to be made in each of
                // the four translation methods.
                var resp = _http.PostAsync("https://api.openai.com/v1/responses", content).Result;
                string respJson = resp.Content.ReadAsStringAsync().Result;

                if (!resp.IsSuccessStatusCode)
                {
                    return null;
                }

                dynamic parsed = JsonConvert.DeserializeObject(respJson);

                string outputText = null;
                // Walks output items until a message item yields a non-blank output_text. The
                // inner break alone would not stop the outer loop.
                foreach (var outItem in parsed.output)
                {
                    if ((string)outItem.type == "message")
                    {
                        foreach (var contentItem in outItem.content)
                        {
                            if ((string)contentItem.type == "output_text")
                            {
                                outputText = (string)contentItem.text;
                                break;
                            }
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(outputText))
                        break;
                }

                if (string.IsNullOrWhiteSpace(outputText))
                    return null;

                outputText = outputText.Trim();
                outputText = CleanJson(outputText);

                var result = JsonConvert.DeserializeObject<MultiTranslateResponse>(outputText);
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }
        
        
        // chatgpt 5 dil tek istekte azerbaycan dilinden, kategori
        public static MultiTranslateResponse Cevir5DilKateg_TekIstek_Az(string nameAz)
        {
            // Azerbaijani-source category call. The target list becomes tr, en, ru, ar and de, and
            // the name object's keys follow that order instead of including az.
            try
            {
                string apiKey = "YOUR_OPENAI_API_KEY";

                // Only the source language and the target keys differ from the Turkish category
                // prompt. The JSON-only rules are the same, so CleanJson and
                // MultiTranslateResponse handle both replies alike.
                string prompt = $@"Sen profesyonel bir çevirmen gibi davran. Bu bir karekod menü çevirisidir. Bu azerbaycan dilindeki kategori adını çevirmelisin.
Kurallar:
- Sadece geçerli JSON döndür.
- JSON dışında hiçbir şey yazma.
- Kategori isimlerini kısa ve menü stilinde çevir, ekstra kelime ekleme.

Hedef diller: tr, en, ru, ar, de

Çevirilecek kategori adı:
name_az: {nameAz}

Çıkış JSON şeması:
{{
  ""name"": {{ ""tr"": """", ""en"": """", ""ru"": """", ""ar"": """", ""de"": """" }}
}}";

                var request = new
                {
                    model = "gpt-4o-mini",
                    input = prompt
                };

                string body = JsonConvert.SerializeObject(request);
                var content = new StringContent(body, Encoding.UTF8, "application/json");

                _http.DefaultRequestHeaders.Authorization =
                    new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", apiKey);

                // Blocks on .Result like the other calls, so the caller waits for the whole model
                // reply.
                var resp = _http.PostAsync("https://api.openai.com/v1/responses", content).Result;
                string respJson = resp.Content.ReadAsStringAsync().Result;

                if (!resp.IsSuccessStatusCode)
                {
                    return null;
                }

                dynamic parsed = JsonConvert.DeserializeObject(respJson);

                string outputText = null;
                foreach (var outItem in parsed.output)
                {
                    if ((string)outItem.type == "message")
                    {
                        foreach (var contentItem in outItem.content)
                        {
                            if ((string)contentItem.type == "output_text")
                            {
                                outputText = (string)contentItem.text;
                                break;
                            }
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(outputText))
                        break;
                }

                // A reply with no message text, or only whitespace, gives null rather than an
                // empty response object.
                if (string.IsNullOrWhiteSpace(outputText))
                    return null;

                outputText = outputText.Trim();
                outputText = CleanJson(outputText);

                var result = JsonConvert.DeserializeObject<MultiTranslateResponse>(outputText);
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }


        // chatgpt 5 dil tek istekte azerbaycan dilinden urun
        public static MultiTranslateResponse Cevir5Dil_TekIstek_Az(string nameAz, string descAzOrEmpty, string kategori)
        {
            // Azerbaijani-source product call. It sends the name and optional description and
            // applies the same hasDesc rule, so the desc member is requested as null when the
            // description is blank.
            try
            {
                string apiKey = "YOUR_OPENAI_API_KEY";
                // açıklama yoksa desc null dönsün diye prompte kural koyuyoruz
                bool hasDesc = !string.IsNullOrWhiteSpace(descAzOrEmpty);

                // The category name is inserted only as context. It is not requested back in the
                // schema, so the result carries just name and desc.
                string prompt = $@"Sen profesyonel bir çevirmen gibi davran. Bu bir karekod menü çevirisidir. Bu azerbaycan dilindeki ürün {kategori} kategorisine bağlı.
Kurallar:
- Sadece geçerli JSON döndür.
- JSON dışında hiçbir şey yazma.
- Ürün isimlerini kısa ve menü stilinde çevir, ekstra kelime ekleme.
- Eğer açıklama boşsa desc alanını null yap.

Hedef diller: tr, en, ru, ar, de

Çevirilecekler:
name_az: {nameAz}
desc_az: {(hasDesc ? descAzOrEmpty : "")}

Çıkış JSON şeması:
{{
  ""name"": {{ ""tr"": """", ""en"": """", ""ru"": """", ""ar"": """", ""de"": """" }},
  ""desc"": {(hasDesc ? @"{ ""tr"": """", ""en"": """", ""ru"": """", ""ar"": """", ""de"": """" }" : @"null")}
}}";

                var request = new
                {
                    model = "gpt-4o-mini",
                    input = prompt
                };

                string body = JsonConvert.SerializeObject(request);
                var content = new StringContent(body, Encoding.UTF8, "application/json");

                _http.DefaultRequestHeaders.Authorization =
                    new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", apiKey);

                // Any exception from here on, in the request, the parsing loop or the
                // deserialization, ends in the catch and returns null.
                var resp = _http.PostAsync("https://api.openai.com/v1/responses", content).Result;
                string respJson = resp.Content.ReadAsStringAsync().Result;

                if (!resp.IsSuccessStatusCode)
                {
                    return null;
                }

                dynamic parsed = JsonConvert.DeserializeObject(respJson);

                string outputText = null;
                foreach (var outItem in parsed.output)
                {
                    if ((string)outItem.type == "message")
                    {
                        foreach (var contentItem in outItem.content)
                        {
                            if ((string)contentItem.type == "output_text")
                            {
                                outputText = (string)contentItem.text;
                                break;
                            }
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(outputText))
                        break;
                }

                if (string.IsNullOrWhiteSpace(outputText))
                    return null;

                outputText = outputText.Trim();
                outputText = CleanJson(outputText);

                var result = JsonConvert.DeserializeObject<MultiTranslateResponse>(outputText);
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        
        /// <summary>
        /// Cuts a model reply down to the JSON object. A leading fence line is dropped up to its
        /// first newline, and everything from the last fence on is dropped; then the text is sliced
        /// from the first { to the last }. For example, ```json, a newline, {"a":1}, a newline and
        /// ``` becomes {"a":1}. Null or blank input is returned as given.
        /// </summary>
        private static string CleanJson(string s)
        {
            if (string.IsNullOrWhiteSpace(s)) return s;

            s = s.Trim();

            // ```json ... ``` temizle
            if (s.StartsWith("```"))
            {
                // If the fence has no newline, nothing is removed here. The LastIndexOf below then
                // finds the fence at index 0 and leaves an empty string.
                int firstNewLine = s.IndexOf('\n');
                if (firstNewLine >= 0) s = s.Substring(firstNewLine + 1);

                int lastFence = s.LastIndexOf("```", StringComparison.Ordinal);
                if (lastFence >= 0) s = s.Substring(0, lastFence);

                s = s.Trim();
            }

            // sadece JSON'u al
            int start = s.IndexOf('{');
            int end = s.LastIndexOf('}');
            // The slice needs both braces, with the closing one after the opening one; otherwise
            // the trimmed text passes through unchanged and the deserializer decides.
            if (start >= 0 && end > start) s = s.Substring(start, end - start + 1);

            return s.Trim();
        }

    }
}
