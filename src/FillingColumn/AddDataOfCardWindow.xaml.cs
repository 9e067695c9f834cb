/*
 * Collects a bank card's number, holder, payment system and expiry date, checks them, and on
 * success stores a new RootDataOfCard in the static Helper.EnterBankCard before closing. The
 * constructor fills the payment-system combo box with two fixed issuers. The stored card is the
 * window's only output.
 */
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Remoting.Contexts;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace FillingColumn
{
    /// <summary>
    /// Interaction logic for AddDataOfCardWindow.xaml
    /// </summary>
    public partial class AddDataOfCardWindow : Window
    {
        public AddDataOfCardWindow()
        {
            this.InitializeComponent();
            var cardIssuers = new List<CardIssuer>();
            // Issuer IDs are fixed here: Visa is 2 and Master Card is 1, so list order is display
            // order, not ID order.
            cardIssuers.Add(new CardIssuer { NameCardIssuer = "Visa", CardIssuerID = 2 });
            cardIssuers.Add(new CardIssuer { NameCardIssuer = "Master Card", CardIssuerID = 1 });
            CmbCardIssuer.ItemsSource = cardIssuers;
        }

        private void BtnAddCardData_Click(object sender, RoutedEventArgs e)
        {
            // Rejects empty text or any letter; digits, spaces and punctuation pass, and length is
            // not checked.
            if (string.IsNullOrEmpty(TxtCardNumber.Text) || TxtCardNumber.Text.Any(c => char.IsLetter(c)))
            {
                System.Windows.MessageBox.Show("Не корректный номер карты", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            else if (string.IsNullOrEmpty(TxtCardHolder.Text))
            {
                System.Windows.MessageBox.Show("Не указан держатель карты", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            else if (!(CmbCardIssuer.SelectedItem is CardIssuer))
            {
                System.Windows.MessageBox.Show("Не выбрана платёжная система", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // Reached only when all three checks pass, so the cast of SelectedItem below cannot
            // yield null; the expiry date is taken as typed, even empty.
            Helper.EnterBankCard = new RootDataOfCard
            {
                CardHolder = TxtCardHolder.Text,
                NumberCard = TxtCardNumber.Text,
                IDCardIssuer = (CmbCardIssuer.SelectedItem as CardIssuer).CardIssuerID,
                CardExpDate = TxtCardExpDate.Text,
                IDCardType = 2,
                Balance = 100000

            };
            System.Windows.MessageBox.Show("Данные добавлены", "Информация", MessageBoxButton.OK, MessageBoxImage.Information);
            // Closing happens only on success, so after any error the window stays open for
            // correction.
            this.Close();

        }
    }
}
