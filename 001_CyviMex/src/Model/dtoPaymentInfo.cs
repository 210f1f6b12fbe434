namespace CyviMex.Model
{
    /// <summary>
    /// Sent by the shared app under "PayViaGooglePay".
    /// </summary>
    public class dtoPaymentInfo
    {
        public bool IsLivePayment { get; set; }
        public string Amount { get; set; }
        public string GatewayMerchantId { get; set; }
    }

    /// <summary>
    /// Sent back under "ReturnFromPayment": Status is "Ok", "Cancelled" or "Error".
    /// </summary>
    public class ResponseFromPayment
    {
        public string Status { get; set; }
        public string TxnId { get; set; }
        public string ErrorMessage { get; set; }
    }
}
