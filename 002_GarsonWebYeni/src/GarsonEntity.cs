/*
 * Property bags that group Lib lists for one view. UrunModel carries the menu lists plus one
 * selected product. SatisModel carries receipts, halls and tables with a table id and a receipt
 * number.
 */
using System.Collections.Generic;
using System.Web;

namespace GarsonWebYeni
{
    public class GarsonEntity
    {
    }

    public class UrunModel
    {
        public List<Lib.frKategori> Kategoriler { get; set; }
        public List<Lib.frAltKategori> AltKategoriler { get; set; }
        public List<Lib.frUrun> Urunler { get; set; }
        public List<Lib.frIlave> Ilaveler { get; set; }
        public Lib.frUrun Urun { get; set; }
    }

    public class SatisModel
    {
        public List<Lib.frFis> Fisler { get; set; }
        /// <summary>
        /// MasaId and FisNo stay 0 when not set.
        /// </summary>
        public int MasaId { get; set; }
        public int FisNo { get; set; }
        public List<Lib.frSalon> Salonlar { get; set; }
        public List<Lib.frMasa> Masalar { get; set; }
    }
}
