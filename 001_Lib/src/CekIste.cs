/*
 * Mutable data record with no logic: a Tarih timestamp, three integer ids, two boolean flags and
 * an integer OdemeTipi.
 */
using System;
namespace Lib
{
    public class CekIste
    {
        public DateTime Tarih { get; set; }
        public int EpMasaId { get; set; }
        public bool Alindi { get; set; }
        public bool Hesap { get; set; }
        public int OdemeTipi { get; set; }
        public int Id { get; set; }
        public int FirmaId { get; set; }

    }
}
