/*
 * A payment entry that defaults to description NAKIT, a zero amount and type 0.
 */
namespace Lib
{
    public class PaymentItem
    {
        public string description { get; set; } = "NAKIT";
        public int amount { get; set; } = 0;
        public int type { get; set; } = 0;
    }
}
