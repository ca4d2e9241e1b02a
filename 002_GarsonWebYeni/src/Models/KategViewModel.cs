/*
 * Carries the category list with the current receipt, table, waiter and hall ids and names; unset
 * ids stay 0 and unset names stay null.
 */
using System.Collections.Generic;
using System.Web;

namespace GarsonWebYeni.Models
{
    public class KategViewModel
    {
        public List<Lib.frKategori> Kategoriler { get; set; }
        public int FisNo { get; set; }
        public int MasaId { get; set; }
        public string GarsonAdi { get; set; }
        public string SalonAdi { get; set; }
        public string MasaAdi { get; set; }
        public int GarsonId { get; set; }
        public int SalonId { get; set; }
    }
}
