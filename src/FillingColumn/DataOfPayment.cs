/*
 * Groups a refueling price with card details, PIN, session key and station ID; plain properties
 * with no logic.
 */
namespace FillingColumn
{

    public class DataOfPayment
    {
        public decimal PriceRefueling { get; set; }
        public string NumberCard { get; set; }
        public string CardExpDate { get; set; }
        public decimal Balance { get; set; }
        public string CardHolder { get; set; }
        public string PIN { get; set; }
        public string KeySession { get; set; }
        public int IDGasStation { get; set; }
       


    }
}
