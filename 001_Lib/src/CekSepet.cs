/*
 * Mutable data record with no logic: a Tarih timestamp, five integer ids, an integer Miktar, one
 * Alindi flag and an Aciklama string, null until set.
 */
using System;

namespace Lib
{
    public class CekSepet
    {
        public DateTime Tarih { get; set; }
        public int EpMasaId { get; set; }
        public int EpUrunId { get; set; }
        public string Aciklama { get; set; }
        public bool Alindi { get; set; }
        public int UrunId { get; set; }
        public int Miktar { get; set; }
        public int Id { get; set; }
        public int FirmaId { get; set; }
    }
}
