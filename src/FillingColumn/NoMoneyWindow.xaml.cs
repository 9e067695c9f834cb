/*
 * Offers choices when funds are short and records the choice in Helper.TypeOfNoMoney before
 * closing: 1 to pay by card, 2 to refuel on points, 3 to add the missing sum by credit card.
 */
using System.Windows;
using System.Windows.Controls;

namespace FillingColumn
{
    /// <summary>
    /// Логика взаимодействия для NoMoneyWindow.xaml
    /// </summary>
    public partial class NoMoneyWindow : Window
    {
        public NoMoneyWindow(decimal MissingAmount, bool CreditCardIsEnable, int AvailableAmountFuel)
        {
            InitializeComponent();
            // Reset first so a choice from an earlier window does not carry over; closing without
            // a button leaves 0.
            Helper.TypeOfNoMoney = 0;
            TxtRefulingOnAll.Text = $"Заправить {AvailableAmountFuel} литров за накопленные баллы";
            // When false, the credit option cannot be chosen, so 3 is never set.
            BtnAddOnCreditCard.IsEnabled = CreditCardIsEnable;
            // F2 gives two decimals, so 12.5 shows as 12.50.
            TxtAddOnCreditCard.Text = $"Добавить недостающую сумму " + MissingAmount.ToString("F2") + " рублей с помощью кредитной карты";
        }

        private void BtnPaymentOFCard_Click(object sender, RoutedEventArgs e)
        {
            Helper.TypeOfNoMoney = 1;
            this.Close();
        }

        private void BtnRefulingOnAll_Click(object sender, RoutedEventArgs e)
        {
            Helper.TypeOfNoMoney = 2;
            this.Close();
        }

        private void BtnAddOnCreditCard_Click(object sender, RoutedEventArgs e)
        {
            Helper.TypeOfNoMoney = 3;
            this.Close();
        }
    }
}
