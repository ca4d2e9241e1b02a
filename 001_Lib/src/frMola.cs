/*
 * Data holder built on Entity for a user's timed entry: planned and actual duration, type, note,
 * branch and date, with nullable start and end times.
 */
using System;

namespace Lib
{
    public class frMola : Entity
    {
        public int KullaniciId { get; set; }
        public string KullaniciAdi { get; set; }
        public DateTime? BaslangicTarihi { get; set; }
        public DateTime? BitisTarihi { get; set; }
        public int PlanlananSure { get; set; }
        public int Sure { get; set; }
        public string MolaTipi { get; set; }
        public string Aciklama { get; set; }
        public int SubeId { get; set; }
        public DateTime Tarih { get; set; }
    }
}
