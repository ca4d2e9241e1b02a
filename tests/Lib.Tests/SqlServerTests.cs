/*
 * Runs Lib's SqlClient and Dapper code against a live server reached through the connection string
 * below. The tests check that a row's typed values survive a write and a read, that text and date
 * comparisons follow the server's rules, that errors arrive as SqlException carrying the server's
 * error numbers, and that AutoYedek.Yedekle writes a backup file. Each test opens its own
 * connection.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Dapper;
using Xunit;

namespace Lib.Tests
{
    /// <summary>
    /// The SQL Server stand-in (stubs/SqlServer, started by .ci/run) as Lib's SqlClient + Dapper code
    /// meets it: typed values both ways, SQL Server's case-insensitive text and date-literal
    /// comparisons, errors as SqlException, and BACKUP DATABASE through AutoYedek.
    /// </summary>
    public class SqlServerTests
    {
        /// <summary>
        /// Hard-coded, so this class needs no registry settings; it has no Collection attribute and
        /// does not use Ortam.
        /// </summary>
        const string Cs = "Server=127.0.0.1,1433;Database=RESTORAN;User Id=sa;Password=<SQL_PASSWORD>";

        /// <summary>
        /// Dapper maps columns to these properties by name; KasiyerId is int? so that a NULL column
        /// can be read.
        /// </summary>
        class Satir { public int Id { get; set; } public int FisNo { get; set; } public decimal SatisFiyat { get; set; } public bool Ikram { get; set; } public DateTime Tarih { get; set; } public string Aciklama { get; set; } public int? KasiyerId { get; set; } }

        [Fact]
        public void Dapper_TurlerGidipGelir_MetinBuyukKucukHarfDuyarsiz()
        {
            using (var con = new SqlConnection(Cs))
            {
                // A fresh receipt number makes the count queries below match only this test's row.
                int fisNo = VT.YeniFis(con);
                var tarih = new DateTime(2024, 2, 29, 13, 45, 10);
                int id = con.Query<int>(@"INSERT INTO [dbo].[frFis] ([FisNo],[SatisFiyat],[Miktar],[Ikram],[Tarih],[Aciklama],[KasiyerId],[SubeId])
                                          VALUES (@fisNo, @fiyat, 1, @ikram, @tarih, @aciklama, @kasiyer, 1) SELECT SCOPE_IDENTITY()",
                    new { fisNo, fiyat = 12.345m, ikram = true, tarih, aciklama = "Çığ köfte İŞLİ", kasiyer = (int?)null }).Single();

                var s = con.Query<Satir>("select * from frFis where Id = @id", new { id }).Single();
                // decimal(18,2) rounds like SQL Server; NULL stays NULL
                Assert.Equal((fisNo, 12.35m, true, tarih, "Çığ köfte İŞLİ", (int?)null), (s.FisNo, s.SatisFiyat, s.Ikram, s.Tarih, s.Aciklama, s.KasiyerId));

                // the default collation (Turkish_CI_AS) ignores case, Turkish I/ı and İ/i included;
                // Format.Trh's 'yyyy-MM-dd' literal compares as a date
                string sql = $"select count(*) from frFis where FisNo = {fisNo} and Aciklama = N'ÇIĞ KÖFTE işli' and Aciklama like N'%köf%' and Tarih >= {Format.Trh(tarih.Date, false)} and Tarih < {Format.Trh(tarih.Date.AddDays(1), false)}";
                // One match proves that equality and LIKE ignore case and that the two date
                // literals bound a whole day.
                Assert.Equal(1, con.Query<int>(sql).Single());
                // The literal with time equals the stored timestamp to the second, so the strict >
                // excludes the row and the count is 0.
                Assert.Equal(0, con.Query<int>($"select count(*) from frFis where FisNo = {fisNo} and Tarih > {Format.Trh(tarih, true)}").Single());
            }
        }

        [Fact]
        public void Hata_SqlExceptionOlarakGelir()
        {
            using (var con = new SqlConnection(Cs))
            {
                var e = Assert.Throws<SqlException>(() => con.Query<int>("select count(*) from frYokTablo").ToList());
                // 208 is the server's error number for an unknown object.
                Assert.Equal((208, "Invalid object name 'frYokTablo'."), (e.Number, e.Errors[0].Message));
            }
            // A wrong password fails only when the connection opens, with login error 18456.
            using (var yanlis = new dbHelper().conTest("127.0.0.1,1433", "RESTORAN", "yanlis"))
                Assert.Equal(18456, Assert.Throws<SqlException>(() => yanlis.Open()).Number);
        }

        [Fact]
        public void Yedekle_SunucuDosyayaYazar_YazilamayanYerdeBaskaYerIster()
        {
            string yol = Path.Combine(Path.GetTempPath(), "yedek_" + Guid.NewGuid().ToString("N"));
            using (var con = new SqlConnection(Cs))
            {
                // Yedekle reports success and writes exactly one RESTORAN_*.bak into the new
                // folder; Single fails on zero files or on several.
                Assert.Equal("Yedek Alındı", AutoYedek.Yedekle(yol, con));
                var bak = Directory.GetFiles(yol, "RESTORAN_*.bak").Single();
                Assert.True(new FileInfo(bak).Length > 0);

                // A path that cannot be written returns a request to choose another location
                // instead of throwing.
                Assert.Equal("Lütfen farklı bir lokasyon seçip tekrar deneyiniz!", AutoYedek.Yedekle("/proc/yok", con));
            }
            Directory.Delete(yol, true);
        }
    }
}
