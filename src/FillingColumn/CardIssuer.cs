/*
 * Pairs a payment system's numeric ID with its display name.
 */
namespace FillingColumn
{
    public class CardIssuer
    {
        public int CardIssuerID { get; set; }
        public string NameCardIssuer { get; set; }
    }
}
