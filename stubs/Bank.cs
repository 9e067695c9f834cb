// Заглушка: банк, который принимает оплату заправки банковской картой покупателя (RefuelingPage.PaymentBankCard).
// Простая замена: «Отклонено» без ПИН или при балансе меньше суммы, иначе «Одобрено».
using Newtonsoft.Json.Linq;

namespace FillingColumn.Stubs
{
    public static class Bank
    {
        public const string Address = "http://127.0.0.1:8081/pay/";

        public static string Answer(string request)
        {
            JObject payment = JObject.Parse(request);
            if (string.IsNullOrEmpty((string)payment["PIN"]) || (decimal)payment["Balance"] < (decimal)payment["PriceRefueling"])
            {
                return "Отклонено";
            }
            return "Одобрено";
        }
    }
}
