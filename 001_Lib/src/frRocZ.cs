/*
 * Holds one record of counts, decimal amounts, dates and strings, with no behaviour of its own.
 * Every member is an auto-property with a public getter and setter, so callers fill and read it
 * directly. Blank comment markers split the members into groups: an unprefixed block of receipt
 * counts and amounts, the same block repeated with Perakende, Cari and Toplam prefixes, then
 * collection, cash, bonus and result figures, and finally string copies of dates. No member is
 * computed from another, so any relationship between them holds only if the code that fills the
 * object keeps it.
 */
using System;
using System.Collections.Generic;

namespace Lib
{
	/// <summary>
	/// There is no constructor, so a new instance starts with every number at zero, every DateTime
	/// at DateTime.MinValue, and the list and strings at null.
	/// </summary>
	public class frRocZ
    {
        public int Id { get; set; }
        /// <summary>
        /// Id and FirmaId are plain ints that default to 0, and nothing here checks that they are
        /// set.
        /// </summary>
        public int FirmaId { get; set; }
        //
        public DateTime Bas { get; set; }
        /// <summary>
        /// Bas and Bit are stored independently, and nothing checks that Bas comes before Bit.
        /// </summary>
        public DateTime Bit { get; set; }
        //
        public List<frRocUrunSatislari> UrunSatislari { get; set; }
        //
        public int FisSatisSayi { get; set; }
        /// <summary>
        /// These counts are int, while every amount below is decimal, so amounts keep exact
        /// fractional values.
        /// </summary>
        public int FisIadeSayi { get; set; }
        //
        public decimal SatisTutar { get; set; }
        public decimal IndirimliSatisTutar { get; set; }
        public decimal IadeTutar { get; set; }
        public decimal IndirimliIadeTutar { get; set; }
        public decimal SatisUrunIsk { get; set; }
        /// <summary>
        /// The unprefixed block has no ToplamIsk member, unlike the Perakende, Cari and Toplam
        /// blocks that follow.
        /// </summary>
        public decimal SatisDipIsk { get; set; }
        public decimal IadeUrunIsk { get; set; }
        public decimal IadeDipIsk { get; set; }
        public decimal Maliyet { get; set; }
        public decimal IadeMaliyet { get; set; }
        public decimal Kar { get; set; }
        public decimal IndirimliKar { get; set; }
        public decimal IadeNakitTutar { get; set; }
        public decimal IadeKartTutar { get; set; }
        //
        public int PerakendeFisSatisSayi { get; set; }
        public int PerakendeFisIadeSayi { get; set; }
        //
        public decimal PerakendeSatisTutar { get; set; }
        public decimal PerakendeIndirimliSatisTutar { get; set; }
        public decimal PerakendeIadeTutar { get; set; }
        public decimal PerakendeIndirimliIadeTutar { get; set; }
        public decimal PerakendeSatisUrunIsk { get; set; }
        public decimal PerakendeSatisDipIsk { get; set; }
        /// <summary>
        /// PerakendeSatisToplamIsk is stored rather than derived, so it equals
        /// PerakendeSatisUrunIsk plus PerakendeSatisDipIsk only if the caller sets it that way, and
        /// the same holds for every other ToplamIsk member.
        /// </summary>
        public decimal PerakendeSatisToplamIsk { get; set; }
        public decimal PerakendeIadeUrunIsk { get; set; }
        public decimal PerakendeIadeDipIsk { get; set; }
        public decimal PerakendeIadeToplamIsk { get; set; }
        public decimal PerakendeMaliyet { get; set; }
        public decimal PerakendeIadeMaliyet { get; set; }
        public decimal PerakendeKar { get; set; }
        public decimal PerakendeIndirimliKar { get; set; }
        //
        public int CariFisSatisSayi { get; set; }
        public int CariFisIadeSayi { get; set; }
        //
        public decimal CariSatisTutar { get; set; }
        public decimal CariIndirimliSatisTutar { get; set; }
        public decimal CariIadeTutar { get; set; }
        public decimal CariIndirimliIadeTutar { get; set; }
        public decimal CariSatisUrunIsk { get; set; }
        public decimal CariSatisDipIsk { get; set; }
        public decimal CariSatisToplamIsk { get; set; }
        public decimal CariIadeUrunIsk { get; set; }
        public decimal CariIadeDipIsk { get; set; }
        public decimal CariIadeToplamIsk { get; set; }
        public decimal CariMaliyet { get; set; }
        public decimal CariIadeMaliyet { get; set; }
        public decimal CariKar { get; set; }
        public decimal CariIndirimliKar { get; set; }
        //
        public int ToplamFisSatisSayi { get; set; }
        /// <summary>
        /// Nothing here sums the Perakende and Cari counts into the Toplam counts, so both must be
        /// set explicitly.
        /// </summary>
        public int ToplamFisIadeSayi { get; set; }
        //
        public decimal ToplamSatisTutar { get; set; }
        public decimal ToplamIndirimliSatisTutar { get; set; }
        public decimal ToplamIadeTutar { get; set; }
        public decimal ToplamIndirimliIadeTutar { get; set; }
        public decimal ToplamSatisUrunIsk { get; set; }
        public decimal ToplamSatisDipIsk { get; set; }
        public decimal ToplamSatisToplamIsk { get; set; }
        public decimal ToplamIadeUrunIsk { get; set; }
        public decimal ToplamIadeDipIsk { get; set; }
        public decimal ToplamIadeToplamIsk { get; set; }
        public decimal ToplamMaliyet { get; set; }
        public decimal ToplamIadeMaliyet { get; set; }
        public decimal ToplamKar { get; set; }
        public decimal ToplamIndirimliKar { get; set; }
        //
        public decimal NakitTahsilat { get; set; }
        public decimal KartTahsilat { get; set; }
        /// <summary>
        /// ToplamTahsilat is set separately and does not follow changes to NakitTahsilat or
        /// KartTahsilat.
        /// </summary>
        public decimal ToplamTahsilat { get; set; }
        public decimal IadeNakitTahsilat { get; set; }
        public decimal IadeKartTahsilat { get; set; }
        public decimal IadeToplamTahsilat { get; set; }
        //
        public decimal KasayaGelen { get; set; }
        public decimal KasadanCikan { get; set; }
        public decimal Masraf { get; set; }
        public decimal HarcananBonus { get; set; }
        //
        public decimal CariNakitGelir { get; set; }
        public decimal CariKartGelir { get; set; }
        public decimal CariNakitGider { get; set; }
        public decimal CariKartGider { get; set; }
        public decimal CariToplamGelir { get; set; }
        /// <summary>
        /// CariToplamGelir and CariToplamGider are independent of their Nakit and Kart parts in the
        /// same way.
        /// </summary>
        public decimal CariToplamGider { get; set; }
        //
        public decimal SaticiNakitGider { get; set; }
        public decimal SaticiKartGider { get; set; }
        public decimal SaticiToplamGider { get; set; }
        //
        public decimal SaticiBonusKazanc { get; set; }
        public decimal SaticiBonusIade { get; set; }
        //
        public decimal KazanilmisBonusMusteri { get; set; }
        public decimal IadeBonusMusteri { get; set; }
        //
        public decimal SonucNakit { get; set; }
        public decimal SonucKart { get; set; }
        /// <summary>
        /// Sonuc is not recalculated from SonucNakit and SonucKart when either of them changes.
        /// </summary>
        public decimal Sonuc { get; set; }
        //
        public string strBas { get; set; }
        /// <summary>
        /// strBas and strBit are separate text values, so setting Bas or Bit does not update them,
        /// and they stay null until assigned.
        /// </summary>
        public string strBit { get; set; }
        //
        public string strTarih { get; set; }
        //
        public string strSonGuncelleme { get; set; }
        /// <summary>
        /// strSonGuncellemeFark is also plain text with a null default, and nothing here formats or
        /// fills it.
        /// </summary>
        public string strSonGuncellemeFark { get; set; }
    }
}
