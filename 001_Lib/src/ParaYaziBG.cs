/*
 * Spells a decimal euro amount in Bulgarian words: YaziyaCevirBG splits it into whole euros and
 * cents, SayiToBg turns each integer into words by recursing through billions, millions and
 * thousands, and UcBasamakToBg spells every 0 to 999 chunk. 120.50 gives "Словом : сто и двадесет
 * EUR петдесет цента".
 */
using System;

namespace Lib
{
    public static class ParaYaziBG
    {
        public static string YaziyaCevirBG(decimal tutar)
        {
            int euro = (int)Math.Truncate(tutar);
            // Math.Round defaults to banker's rounding, so 12.5 cents becomes 12. A negative
            // amount keeps its sign on the euros only: -1.50 gives "минус един EUR петдесет цента".
            int centi = (int)Math.Round(Math.Abs(tutar - euro) * 100, 0);

            // Rounding reaches a full euro when the fraction is 0.995 or more: 4.999 gives 100
            // cents, which becomes 5 euros and 0 cents, and -4.999 becomes -5.
            if (centi == 100)
            {
                euro += tutar < 0 ? -1 : 1;
                centi = 0;
            }

            // SayiToBg(0) gives "нула" with no sign, so amounts between -1 and 0 get the minus
            // here: -0.40 reads "минус нула EUR четиридесет цента".
            string euroPart = (tutar < 0 && euro == 0 ? "минус " : "") + SayiToBg(euro);
            string centPart = SayiToBg(centi);

            return "Словом : " + euroPart + " EUR " + centPart + " цента";
        }

        /// <summary>
        /// Zero and negatives are handled first, numbers below 1000 go straight to UcBasamakToBg,
        /// and larger ones split into a scale part and a remainder. A remainder under 100 is joined
        /// with " и ", others with a space: 1005 gives "хиляда и пет", 1500 "хиляда петстотин".
        /// </summary>
        private static string SayiToBg(int number)
        {
            if (number == 0) return "нула";
            if (number < 0) return "минус " + SayiToBg(Math.Abs(number));

            if (number < 1000) return UcBasamakToBg(number);

            if (number < 1_000_000)
            {
                int thousands = number / 1000;
                int rest = number % 1000;

                string thousandPart;
                if (thousands == 1) thousandPart = "хиляда";
                else
                {
                    // Before the feminine "хиляди" one and two take their feminine forms:
                    // 2000 gives "две хиляди", 21000 "двадесет и една хиляди".
                    thousandPart = SayiToBg(thousands);
                    if (thousandPart.EndsWith("един")) thousandPart = thousandPart.Substring(0, thousandPart.Length - 4) + "една";
                    else if (thousandPart.EndsWith("два")) thousandPart = thousandPart.Substring(0, thousandPart.Length - 3) + "две";
                    thousandPart += " хиляди";
                }

                if (rest == 0) return thousandPart;
                if (rest < 100) return thousandPart + " и " + SayiToBg(rest);
                return thousandPart + " " + SayiToBg(rest);
            }

            if (number < 1_000_000_000)
            {
                int millions = number / 1_000_000;
                int rest = number % 1_000_000;

                string millionPart;
                // Unlike thousands, the count before милиона keeps its masculine form: 2000000
                // gives "два милиона".
                if (millions == 1) millionPart = "един милион";
                else millionPart = SayiToBg(millions) + " милиона";

                if (rest == 0) return millionPart;
                if (rest < 100) return millionPart + " и " + SayiToBg(rest);
                return millionPart + " " + SayiToBg(rest);
            }

            // basit sınır
            int billions = number / 1_000_000_000;
            // number is an int, so billions is at most 2 and int.MaxValue reads "два милиарда"
            // followed by the rest.
            int rest2 = number % 1_000_000_000;

            string billionPart;
            if (billions == 1) billionPart = "един милиард";
            else billionPart = SayiToBg(billions) + " милиарда";

            if (rest2 == 0) return billionPart;
            if (rest2 < 100) return billionPart + " и " + SayiToBg(rest2);
            return billionPart + " " + SayiToBg(rest2);
        }

        /// <summary>
        /// Teens come from the on table, other tens and units are joined with " и ", and the
        /// hundreds word is joined to the rest with " и " as well, so 345 gives "триста и
        /// четиридесет и пет" and 112 "сто и дванадесет". Zero gives an empty string.
        /// </summary>
        private static string UcBasamakToBg(int number)
        {
            string[] birler = { "", "един", "два", "три", "четири", "пет", "шест", "седем", "осем", "девет" };
            string[] on = { "десет", "единадесет", "дванадесет", "тринадесет", "четиринадесет", "петнадесет",
                            "шестнадесет", "седемнадесет", "осемнадесет", "деветнадесет" };
            string[] onlar = { "", "", "двадесет", "тридесет", "четиридесет", "петдесет", "шестдесет", "седемдесет", "осемдесет", "деветдесет" };
            string[] yuzler = { "", "сто", "двеста", "триста", "четиристотин", "петстотин", "шестстотин", "седемстотин", "осемстотин", "деветстотин" };

            int y = number / 100;
            int rem = number % 100;
            int o = rem / 10;
            int b = rem % 10;

            string res = "";
            if (y > 0) res = yuzler[y];

            if (rem > 0)
            {
                string part = "";
                if (rem < 10) part = birler[b];
                else if (rem < 20) part = on[rem - 10];
                else
                {
                    part = onlar[o];
                    if (b > 0) part = part + " и " + birler[b];
                }

                if (res == "") res = part;
                else res = res + " и " + part;
            }

            return res;
        }
    }
}
