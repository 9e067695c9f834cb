/*
 * Drives a fuel-pump screen: a five-second timer polls a local camera service for a recognised
 * plate, forwards it over TCP to the station terminal and keeps the returned car in
 * Helper.FindCar, which decides which payment options the combo box offers. The user picks fuel,
 * refuelling mode and payment, and the text-changed handlers keep litres and roubles in step. The
 * pay button reads the computed labels and routes to one of three payment methods. Each payment
 * method builds a payment record with a nested refuelling record and hands its JSON to
 * PostDataOfPayment, which sends it to the same terminal port. State is shared through static
 * Helper fields, so Helper.CurrentGasStation must be set before this page is built.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace FillingColumn
{
    /// <summary>
    /// Логика взаимодействия для RefuelingPage.xaml
    /// </summary>
    public partial class RefuelingPage : Page
    {
        public RefuelingPage()
        {
            InitializeComponent();

            // Ticks on the UI thread every five seconds, so Timer_Tick can write to text blocks
            // directly.
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 5);
            timer.IsEnabled = true;
            timer.Tick += Timer_Tick;
            timer.Start();
            // Fills the refuelling modes and the payment options known so far; each successful
            // camera poll calls it again through FindCar to add card-based options.
            AddTypeOFRefueling();
            // Reads Helper.CurrentGasStation, which StartWorkPage sets before navigating here; the
            // items are FuelInCurrentGasStation objects, which the payment and text-changed
            // handlers cast back to read price and ID.
            CmbTypeOfFuel.ItemsSource = Helper.CurrentGasStation.FuelInCurrentGasStation;
            Title = string.Format("Работа с колонкой на АЗС {0}", Helper.CurrentGasStation.GasStationID);
        }
        /// <summary>
        /// Таймер, который проверяет, есть ли подключение к камере. В случае успешного подключения, запускает доп. метод
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Timer_Tick(object sender, EventArgs e)
        {
            // Any failure in this block lands in the catch below and is reported as no camera
            // reply. That includes a refused connection, unreadable JSON, or an exception from
            // FindCar's socket work, since FindCar has no catch of its own.
            try
            {
                HttpClient client = new HttpClient();
                HttpResponseMessage response = await client.GetAsync("http://127.0.0.1:7070/getDataFromCamera/");
                string Body = await response.Content.ReadAsStringAsync();
                DataOfCamera CameraModel = JsonConvert.DeserializeObject<DataOfCamera>(Body);
                Helper.DataFromCamera = CameraModel;
                TxtDataOfCamera.Text = "Гос. номер распознан: " + CameraModel.CarNumber;
                // Passes the raw camera JSON rather than the parsed model, so the terminal
                // receives exactly what the camera sent.
                FindCar(Body);
            }
            catch (Exception)
            {
                TxtDataOfCamera.Text = "Нет ответа от камеры";
                // Forgets the last recognised car, so the tank-volume prefill and the bank-card
                // fallback stop using it; the payment list itself is rebuilt only on the next
                // successful poll.
                Helper.FindCar = null;
            }
        }
        /// <summary>
        /// Отправляет данные распознанного номера машины в терминал на АЗС, в ответ получаем информацию о автомобиле
        /// </summary>
        /// <param name="JsonDataOfCamera">Данные распознаных номеров</param>
        public void FindCar(string JsonDataOfCamera)
        {
            // The port is "102" followed by the station ID padded to two digits: ID 5 gives 10205
            // and ID 12 gives 10212. An ID of 100 or more gives a six-digit number above 65535,
            // which IPEndPoint rejects with an exception.
            string IDGasStation = Helper.CurrentGasStation.GasStationID.ToString();
            if (IDGasStation.Length == 1)
            {
                IDGasStation = IDGasStation.Insert(0, "0");
            }
            string port = "102" + IDGasStation;
            IPEndPoint IpPoint = new IPEndPoint(IPAddress.Parse("127.0.0.1"), Convert.ToInt32(port));
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.Connect(IpPoint);
            // Same prefix-then-JSON framing that PostDataOfPayment uses with "POST data of
            // payment=".
            string request = "POST data of camera=" + JsonDataOfCamera;
            byte[] data = Encoding.UTF8.GetBytes(request);
            socket.Send(data);
            data = new byte[256];
            StringBuilder builder = new StringBuilder();
            // A stateful Decoder keeps a multi-byte UTF-8 character intact when it is split across
            // two 256-byte reads; chars is sized for the worst case of one full chunk.
            Decoder decoder = Encoding.UTF8.GetDecoder();
            char[] chars = new char[Encoding.UTF8.GetMaxCharCount(data.Length)];
            int bytes = 0;
            // Loops until Receive returns 0, which happens once the terminal closes its sending
            // side, so the reply is complete only when the terminal ends the connection.
            do
            {
                bytes = socket.Receive(data, data.Length, 0);
                builder.Append(chars, 0, decoder.GetChars(data, 0, bytes, chars, 0));
            }
            while (bytes > 0);
            // Stores the car, then rebuilds the payment options so saving-card or credit-card
            // choices appear for this car.
            Helper.FindCar = JsonConvert.DeserializeObject<RootDataOfCar>(builder.ToString());
            AddTypeOFRefueling();
            socket.Shutdown(SocketShutdown.Both);
            socket.Close();
        }
        /// <summary>
        /// Заполняет ComboBox видами заправок по виду оплаты и виду заправки
        /// </summary>
        public void AddTypeOFRefueling()
        {
            // Positions matter: index 0 is fixed volume, 1 fixed price and 2 full tank. The
            // selection handler and BtnPayment_Click test these indices, not the text.
            List<string> TypeOfRefuling = new List<string>();
            TypeOfRefuling.Add("Фиксированный объем");
            TypeOfRefuling.Add("Фиксированная цена");
            TypeOfRefuling.Add("До полного бака с ограничением по объему");


            List<string> TypeOfPayment = new List<string>();
            TypeOfPayment.Add("Банковской картой");
            // Bank card is always offered. A card with IDCardType 3 adds the saving-card option
            // and one with IDCardType 1 adds credit card; these strings must match the cases in
            // BtnPayment_Click.
            if (Helper.FindCar != null)
            {
                if (Helper.FindCar.CardOfCars !=null)
                {
                    if (Helper.FindCar.CardOfCars.FirstOrDefault(x=>x.IDCardType == 3)!=null)
                    {
                        TypeOfPayment.Add("Накопительной картой");
                    }
                    if (Helper.FindCar.CardOfCars.FirstOrDefault(x => x.IDCardType == 1) != null)
                    {
                        TypeOfPayment.Add("Кредитной картой");
                    }
                }
            }
            // The list is replaced only when its contents differ, so a poll that finds the same
            // car leaves the list and the user's selection untouched.
            if (CmbTypeOfPayment.ItemsSource == null || !TypeOfPayment.SequenceEqual(CmbTypeOfPayment.ItemsSource.Cast<string>()))
            {
                CmbTypeOfPayment.ItemsSource = TypeOfPayment;
            }
            // The modes never change, so they are bound only once.
            if (CmbTypeOfRefueling.ItemsSource == null)
            {
                CmbTypeOfRefueling.ItemsSource = TypeOfRefuling;
            }
        }
        /// <summary>
        /// Открывает окно для ручного ввода данных банковской карты
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnEnterDataOfCard_Click(object sender, RoutedEventArgs e)
        {
            // Shown modally; PaymentBankCard uses Helper.EnterBankCard when it is set, ahead of
            // the car's own bank card.
            AddDataOfCardWindow window = new AddDataOfCardWindow();
            window.ShowDialog();
        }
        /// <summary>
        /// Условия для работы кнопки, закрыта если не все выполнены
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnPayment_Click(object sender, RoutedEventArgs e)
        {
            // Checks run in order and stop at the first failure. Mode 1 (fixed price) needs
            // TbCost; the other two modes need TbAmount.
            if (CmbTypeOfFuel.SelectedItem == null || CmbTypeOfRefueling.SelectedIndex == -1 || CmbTypeOfPayment.SelectedValue == null)
            {
                MessageBox.Show("Не выбран вид топлива, заправки или оплаты", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (TbAmount.Text == string.Empty && CmbTypeOfRefueling.SelectedIndex != 1)
            {
                MessageBox.Show("Не указан объём топлива", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (TbCost.Text == string.Empty && CmbTypeOfRefueling.SelectedIndex == 1)
            {
                MessageBox.Show("Не указана стоимость для заправки", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (TxtErroreMessage.Visibility == Visibility.Visible)
            {
                // TxtErroreMessage is shared by both text-changed handlers, so a visible error
                // from either box blocks payment.
                MessageBox.Show("Не корректные данные", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                // Cost always comes from the number before " руб." in the TxtCost label. In
                // fixed-price mode TbCost_TextChanged writes the whole-litre price there, so
                // entering 1000 at 48.5 per litre charges 970.00, not 1000. Convert.ToDecimal uses
                // the current culture, the same one ToString("F2") wrote with.
                decimal cost = Convert.ToDecimal(TxtCost.Text.Split(' ')[0]);
                // Litres come from TbAmount when typed, otherwise from the TxtAmount label, such
                // as "20 л." in fixed-price mode.
                int amount = TbAmount.Text == "" ? Convert.ToInt32(TxtAmount.Text.Split(' ')[0]) : Convert.ToInt32(TbAmount.Text);
                int FuelID = (CmbTypeOfFuel.SelectedItem as FuelInCurrentGasStation).IDFuelType;
                // Matches the displayed option text, so these strings must stay identical to those
                // added in AddTypeOFRefueling.
                switch (CmbTypeOfPayment.SelectedValue.ToString())
                {
                    case "Банковской картой":
                        PaymentBankCard(cost, amount, FuelID);
                        break;
                    case "Накопительной картой":
                        PaymentSavingCard(cost, amount, FuelID);
                        break;
                    case "Кредитной картой":
                        PaymentCreditCard(cost, amount, FuelID);
                        break;
                }
            }
        }
        /// <summary>
        /// Аутентификация зарегистрированной карты 
        /// </summary>
        /// <param name="cost">Сумма заправки в рублях</param>
        /// <param name="amount">Количество л. топлива</param>
        /// <param name="FuelID">ID топлива</param>
        public async void PaymentBankCard(decimal cost, int amount, int FuelID)
        {
            // Cleared first so a PIN from an earlier payment cannot pass the empty-PIN check
            // below.
            Helper.EnterPIN = string.Empty;
            // Proceeds only with a manually entered card or a car card of IDCardType 2; the
            // null-conditional chain treats a missing car or a missing card list as no card.
            if (Helper.EnterBankCard == null && (Helper.FindCar?.CardOfCars?.FirstOrDefault(x => x.IDCardType == 2) == null))
            {
                MessageBox.Show("Введите информацию о карте", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            FuelInCurrentGasStation CurrentFuel = Helper.CurrentGasStation.FuelInCurrentGasStation.FirstOrDefault(x => x.IDFuelType == FuelID);
            // The stock check runs before the PIN dialog, so an order larger than AmountOfFuel is
            // refused without asking for a PIN.
            if (CurrentFuel.AmountOfFuel < amount)
            {
                MessageBox.Show(string.Format("Не достаточно топлива в хранилище! Доступно {0} л.", CurrentFuel.AmountOfFuel), "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // A manually entered card takes precedence over the car's own bank card.
            RootDataOfCard BankCard = Helper.EnterBankCard == null ? Helper.FindCar.CardOfCars.FirstOrDefault(x => x.IDCardType == 2) : Helper.EnterBankCard;
            EnterPINWindow enterPINWindow = new EnterPINWindow();
            enterPINWindow.ShowDialog();
            // If Helper.EnterPIN is still empty after the dialog closes, payment stops here.
            if (Helper.EnterPIN == string.Empty)
            {
                MessageBox.Show("Введите ПИН", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // The bank request carries the card details, the session key, the PIN and the amount
            // in roubles; the litre count is not sent to the bank.
            DataOfPayment BankPayment = new DataOfPayment
            {
                PriceRefueling = cost,
                NumberCard = BankCard.NumberCard,
                CardExpDate = BankCard.CardExpDate,
                Balance = BankCard.Balance,
                CardHolder = BankCard.CardHolder,
                KeySession = Helper.KeySession,
                PIN = Helper.EnterPIN
            };
            HttpClient BankClient = new HttpClient();
            string Json = JsonConvert.SerializeObject(BankPayment);
            var content = new StringContent(Json, Encoding.UTF8);
            HttpResponseMessage response;
            try
            {
                // A failed connection is reported as no reply from the bank and stops the payment
                // before anything reaches the terminal.
                response = await BankClient.PostAsync("http://127.0.0.1:8081/pay", content);
            }
            catch (Exception)
            {
                MessageBox.Show("Нет ответа от банка", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            string ResponseMessage = await response.Content.ReadAsStringAsync();
            MessageBox.Show(ResponseMessage == null ? "" : ResponseMessage, "Информация", MessageBoxButton.OK, MessageBoxImage.Information);
            // A reply containing "Отклонено" ends the payment after it has been shown; any other
            // text lets the refuelling record go on to the terminal.
            if (ResponseMessage.Contains("Отклонено")) return;
            RootDataOfRefuling rootDataOfRefuling = new RootDataOfRefuling
            {
                Car = Helper.FindCar,
                KeySession = Helper.KeySession,
                DataOfCamera = Helper.DataFromCamera,
                VolumeFuel = amount,
                CurrentFuelID = CurrentFuel.IDFuelType,
                GasStationID = Helper.CurrentGasStation.GasStationID,
            };
            // Status is set to true, and TransactionCode is built from the local time down to the
            // second.
            RootDataOfPayment root = new RootDataOfPayment
            {
                RootDataOfCard = BankCard,
                PriceRefueling = cost,
                Status = true,
                TransactionCode = DateTime.Now.ToString("ddMMyyyy-hhmmss"),
                RootDataOfRefuling = rootDataOfRefuling
            };
            string RootJson = JsonConvert.SerializeObject(root);
            // PostDataOfPayment is async void, so this method returns before the terminal replies.
            PostDataOfPayment(RootJson);
        }
        /// <summary>
        /// Аутентификация накопительной карты. Если баланс меньше введенной пользователем суммы, открывается окно с 
        /// рекомендацией покупки меньшего объёма или объединение с банковской картой 
        /// </summary>
        /// <param name="cost">Сумма заправки в рублях</param>
        /// <param name="amount">Количество л. топлива</param>
        /// <param name="FuelID">ID топлива</param>
        public void PaymentSavingCard(decimal cost, int amount, int FuelID)
        {
            FuelInCurrentGasStation CurrentFuel = Helper.CurrentGasStation.FuelInCurrentGasStation.FirstOrDefault(x => x.IDFuelType == FuelID);
            if (CurrentFuel.AmountOfFuel < amount)
            {
                MessageBox.Show(string.Format("Не достаточно топлива в хранилище! Доступно {0} л.", CurrentFuel.AmountOfFuel), "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                // The saving-card option is offered only when the car has a card of IDCardType 3.
                RootDataOfCard SavingCard = Helper.FindCar.CardOfCars.FirstOrDefault(x => x.IDCardType == 3);
                if (SavingCard.Balance < cost)
                {
                    // Works out how many whole litres the balance buys: a balance of 500 at a
                    // price of 48.5 gives 10.31, truncated to 10 litres costing 485.
                    double amountFilletLitres = Convert.ToDouble(SavingCard.Balance) / CurrentFuel.Price;
                    double lowCost = Math.Truncate(amountFilletLitres) * CurrentFuel.Price;

                    bool isCreditCard = Helper.FindCar.CardOfCars.FirstOrDefault(x => x.IDCardType == 1) != null;
                    // The shortfall is measured against the full balance: a cost of 1000 leaves
                    // 500 to cover.
                    decimal amountRub = cost - SavingCard.Balance;
                    // A credit card is offered for the shortfall only if it exists and its balance
                    // covers amountRub. With no credit card, the lifted comparison is false and
                    // isCreditCard stays false from the line above.
                    if (Helper.FindCar.CardOfCars.FirstOrDefault(x => x.IDCardType == 1)?.Balance < amountRub)
                    {
                        isCreditCard = false;
                    }
                    NoMoneyWindow window = new NoMoneyWindow(amountRub, isCreditCard, Convert.ToInt32(Math.Truncate(amountFilletLitres)));
                    window.ShowDialog();
                    // Helper.TypeOfNoMoney holds the choice made in NoMoneyWindow: 0 cancels, 1
                    // pays the whole order by bank card instead, 2 shrinks the order to the whole
                    // litres the balance buys, and 3 splits it. Any other value leaves cost and
                    // amount unchanged and posts the full order against the saving card.
                    switch (Helper.TypeOfNoMoney)
                    {
                        case 0:
                            return;
                        case 1:
                            PaymentBankCard(cost, amount, FuelID);
                            return;
                        case 2:
                            amount = Convert.ToInt32(Math.Truncate(amountFilletLitres));
                            cost = (decimal)lowCost;
                            break;
                        case 3:
                            // With the numbers above and an order of 20 litres, the credit card is
                            // charged 1000 − 485 = 515 for 20 − 10 = 10 litres and posted first.
                            // The saving card's 485 for 10 litres is then posted below as a
                            // separate terminal request.
                            PaymentCreditCard(cost - (decimal)lowCost, amount - Convert.ToInt32(Math.Truncate(amountFilletLitres)), FuelID); //Добиваем доп суммой
                            amount = Convert.ToInt32(Math.Truncate(amountFilletLitres));
                            cost = (decimal)lowCost;
                            break;
                    }
                }
                // Reached with the full order when the balance suffices, or with the reduced
                // figures from case 2 or 3.
                RootDataOfRefuling rootDataOfRefuling = new RootDataOfRefuling
                {
                    Car = Helper.FindCar,
                    KeySession = Helper.KeySession,
                    DataOfCamera = Helper.DataFromCamera,
                    VolumeFuel = amount,
                    CurrentFuelID = CurrentFuel.IDFuelType,
                    GasStationID = Helper.CurrentGasStation.GasStationID,
                };
                RootDataOfPayment root = new RootDataOfPayment
                {
                    RootDataOfCard = SavingCard,
                    PriceRefueling = cost,
                    Status = true,
                    TransactionCode = DateTime.Now.ToString("ddMMyyyy-hhmmss"),
                    RootDataOfRefuling = rootDataOfRefuling
                };
                string RootJson = JsonConvert.SerializeObject(root);
                PostDataOfPayment(RootJson);
            }
        }
        /// <summary>
        /// Аутентификация кредитной карты
        /// </summary>
        /// <param name="cost">Сумма заправки в рублях</param>
        /// <param name="amount">Количество л. топлива</param>
        /// <param name="FuelID">ID топлива</param>
        public void PaymentCreditCard(decimal cost, int amount, int FuelID)
        {
            FuelInCurrentGasStation CurrentFuel = Helper.CurrentGasStation.FuelInCurrentGasStation.FirstOrDefault(x => x.IDFuelType == FuelID);
            if (CurrentFuel.AmountOfFuel < amount)
            {
                MessageBox.Show(string.Format("Не достаточно топлива в хранилище! Доступно {0} л.", CurrentFuel.AmountOfFuel), "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                // Called either from the credit-card option or from the split case, and both
                // require a card of IDCardType 1 on the car.
                RootDataOfCard CreditCard = Helper.FindCar.CardOfCars.FirstOrDefault(x => x.IDCardType == 1);
                // Unlike the saving card, a shortfall here is refused outright; when called from
                // the split case, cost is only the remainder.
                if (CreditCard.Balance < cost)
                {
                    MessageBox.Show("Не достаточно средств на карте", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                RootDataOfRefuling rootDataOfRefuling = new RootDataOfRefuling
                {
                    Car = Helper.FindCar,
                    KeySession = Helper.KeySession,
                    DataOfCamera = Helper.DataFromCamera,
                    VolumeFuel = amount,
                    CurrentFuelID = CurrentFuel.IDFuelType,
                    GasStationID = Helper.CurrentGasStation.GasStationID,
                };
                RootDataOfPayment root = new RootDataOfPayment
                {
                    RootDataOfCard = CreditCard,
                    PriceRefueling = cost,
                    Status = true,
                    TransactionCode = DateTime.Now.ToString("ddMMyyyy-hhmmss"),
                    RootDataOfRefuling = rootDataOfRefuling
                };
                string RootJson = JsonConvert.SerializeObject(root);
                PostDataOfPayment(RootJson);
            }



        }
        /// <summary>
        /// Отправляет данные по оплате и заправке на арм. В ответе получает информацию "Заправка окончена" с 
        /// итоговой состоянием данных о транзакции 
        /// </summary>
        /// <param name="JsonDataOfPayment">Данные по оплате и заправке</param>
        public async void PostDataOfPayment(string JsonDataOfPayment)
        {
            try
            {
                // Opens a fresh connection per payment with the same port scheme as FindCar, so
                // station 5 gives 10205; any failure, including an out-of-range port, shows no
                // reply from the station.
                string IDGasStation = Helper.CurrentGasStation.GasStationID.ToString();
                if (IDGasStation.Length == 1)
                {
                    IDGasStation = IDGasStation.Insert(0, "0");
                }
                string port = "102" + IDGasStation;
                IPEndPoint IpPoint = new IPEndPoint(IPAddress.Parse("127.0.0.1"), Convert.ToInt32(port));
                Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                socket.Connect(IpPoint);
                // The payment JSON follows this prefix, in the same framing FindCar uses for
                // camera data.
                string request = "POST data of payment=" + JsonDataOfPayment;
                byte[] data = Encoding.UTF8.GetBytes(request);
                socket.Send(data);
                data = new byte[256];
                StringBuilder builder = new StringBuilder();
                Decoder decoder = Encoding.UTF8.GetDecoder();
                char[] chars = new char[Encoding.UTF8.GetMaxCharCount(data.Length)];
                int bytes = 0;
                do
                {
                    bytes = socket.Receive(data, data.Length, 0);
                    builder.Append(chars, 0, decoder.GetChars(data, 0, bytes, chars, 0));
                }
                while (bytes > 0);
                // Shows the terminal's reply as it is; nothing here parses or checks it.
                MessageBox.Show(builder.ToString());
                socket.Shutdown(SocketShutdown.Both);
                socket.Close();
            }
            catch (Exception)
            {
                MessageBox.Show("Нет ответа от АЗС", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Отслеживает изминения в ComboBox. В зависимости от выбранного типа заправки TextBox-ы для указания количества л.топлива или денег меняются
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmbTypeOfRefueling_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing both boxes fires their TextChanged handlers, which blank the computed
            // labels, so no value from the previous mode carries over.
            TbAmount.Text = "";
            TbCost.Text = "";
            // Modes 0 and 2 take litres and show the computed cost; mode 1 takes roubles and shows
            // the computed litres.
            if (CmbTypeOfRefueling.SelectedIndex == 0)
            {
                TbAmount.Visibility = Visibility.Visible;
                TxtAmount.Visibility = Visibility.Hidden;
                TbCost.Visibility = Visibility.Hidden;
                TxtCost.Visibility = Visibility.Visible;
            }

            if (CmbTypeOfRefueling.SelectedIndex == 1)
            {
                TbAmount.Visibility = Visibility.Hidden;
                TxtAmount.Visibility = Visibility.Visible;
                TbCost.Visibility = Visibility.Visible;
                TxtCost.Visibility = Visibility.Hidden;
            }
            if (CmbTypeOfRefueling.SelectedIndex == 2)
            {
                TbAmount.Visibility = Visibility.Visible;
                TxtAmount.Visibility = Visibility.Hidden;
                TbCost.Visibility = Visibility.Hidden;
                TxtCost.Visibility = Visibility.Visible;
                // Set after the clearing above, so this prefill fires TbAmount_TextChanged and
                // shows the cost of a full tank: VolumeTank 50 at 48.5 gives 2425.00 руб. With no
                // recognised car, the box stays empty.
                TbAmount.Text = Helper.FindCar?.VolumeTank.ToString() ?? string.Empty;
            }
        }
        /// <summary>
        /// Метод слушает изменения в TbAmount, при вводе данных формат TxtCost меняется
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TbAmount_TextChanged(object sender, TextChangedEventArgs e)
        {
            // With no fuel selected there is no price, so the label is cleared rather than
            // computed.
            if (TbAmount.Text.Length == 0 || CmbTypeOfFuel.SelectedItem == null)
            {
                TxtErroreMessage.Visibility = Visibility.Hidden;
                TxtCost.Text = string.Empty;
            }

            else if (TbAmount.Text.All(char.IsDigit))
            {
                TxtErroreMessage.Visibility = Visibility.Hidden;
                FuelInCurrentGasStation CurrentFuel = CmbTypeOfFuel.SelectedItem as FuelInCurrentGasStation;
                // Only whole litres pass: "20" at 48.5 gives 970.00 руб., while "20.5" or "-1"
                // fails the digit test and shows the error that blocks payment.
                var cost = Convert.ToInt32(TbAmount.Text) * CurrentFuel.Price;
                TxtCost.Text = cost.ToString("F2") + " руб.";
            }
            else
            {
                TxtErroreMessage.Text = "Не корректное количество!";
                TxtErroreMessage.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Метод слушает изменения в TbCost, при вводе данных формат TxtAmount меняется
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TbCost_TextChanged(object sender, TextChangedEventArgs e)
        {
            // As in TbAmount_TextChanged, an empty box or a missing fuel choice clears the
            // computed label instead of showing an error.
            if (TbCost.Text.Length == 0 || CmbTypeOfFuel.SelectedItem == null)
            {
                TxtErroreMessage.Visibility = Visibility.Hidden;
                TxtAmount.Text = string.Empty;
            }

            else if (double.TryParse(TbCost.Text, out double sum))
            {
                TxtErroreMessage.Visibility = Visibility.Hidden;
                FuelInCurrentGasStation CurrentFuel = CmbTypeOfFuel.SelectedItem as FuelInCurrentGasStation;
                // Rounds the order down to whole litres and rewrites the cost to match: 1000 at
                // 48.5 gives 20.62, so the labels show 20 л. and 970.00 руб., and 970.00 is what
                // BtnPayment_Click charges. TryParse uses the current culture's decimal separator.
                double amountFilletLitres = sum / CurrentFuel.Price;
                double lowCost = Math.Truncate(amountFilletLitres) * CurrentFuel.Price;
                TxtCost.Text = lowCost.ToString("F2") + " руб.";
                TxtAmount.Text = Convert.ToInt32(Math.Truncate(amountFilletLitres)).ToString() + " л.";

            }
            else
            {
                // Any text that does not parse as a number shows this error, which
                // BtnPayment_Click treats as blocking.
                TxtErroreMessage.Text = "Не корректная сумма!";
                TxtErroreMessage.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Прячет кнопку для ручного вводо данных, если выбрана не банковская карта
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmbTypeOfPayment_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Manual card entry matters only for bank-card payment, the only path in this page
            // that reads Helper.EnterBankCard.
            if (CmbTypeOfPayment.SelectedValue?.ToString() == "Банковской картой")
            {
                BtnEnterDataOfCard.Visibility = Visibility.Visible;
            }
            else
            {
                BtnEnterDataOfCard.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Changing fuel changes the price, so every typed and computed value is cleared rather
        /// than left at the old price.
        /// </summary>
        private void CmbTypeOfFuel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TxtAmount.Text = "";
            TbAmount.Text = "";
            TxtCost.Text = "";
            TbCost.Text = "";
        }
    }
}
