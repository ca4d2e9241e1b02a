/*
 * Plain data holder for one payment item: integer amount, batch, currency, operator, status,
 * transaction number and type, plus a text description.
 */
namespace Lib
{
    public class PaymentItemWebhookData
    {
        public int amount { get; set; }
        public int BatchNo { get; set; }
        public int currencyId { get; set; }
        public string description { get; set; }
        public int operatorId { get; set; }
        public int status { get; set; }
        public int TxnNo { get; set; }
        public int type { get; set; }
    }
}
