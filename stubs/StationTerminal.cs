// Заглушка: терминал АЗС, с которым говорит колонка (StartWorkPage.ConnectToServer, RefuelingPage.FindCar и PostDataOfPayment).
// Рабочая замена: данные АЗС и автомобилей читает при запуске из StationData.json и меняет их в памяти.
// TCP, один запрос на соединение, текст UTF-8 без разделителя; после ответа терминал закрывает свою сторону.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace FillingColumn.Stubs
{
    public class StationTerminal
    {
        private const string RequestOfGasStation = "GetDataOfGasStation";
        private const string RequestOfCamera = "POST data of camera=";
        private const string RequestOfPayment = "POST data of payment=";
        private readonly JObject station;
        private readonly JArray cars;
        private readonly object locker = new object();

        public StationTerminal(JObject data)
        {
            station = (JObject)data["GasStation"];
            cars = (JArray)data["Cars"];
        }

        /// <summary>
        /// Порт, как его считает колонка: "102" + ID АЗС двумя цифрами
        /// </summary>
        public int Port => Convert.ToInt32("102" + ((int)station["GasStationID"]).ToString("00"));

        public async Task RunAsync()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            while (true)
            {
                TcpClient client = await listener.AcceptTcpClientAsync();
                _ = Task.Run(() => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                client.ReceiveTimeout = 30000;
                NetworkStream stream = client.GetStream();
                MemoryStream received = new MemoryStream();
                byte[] buffer = new byte[4096];
                string request = "";
                int bytes;
                while (!IsWhole(request) && (bytes = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    received.Write(buffer, 0, bytes);
                    request = Encoding.UTF8.GetString(received.ToArray());
                }
                string answer = Answer(request);
                Console.WriteLine("Терминал: {0}\n  -> {1}", request, answer);
                byte[] data = Encoding.UTF8.GetBytes(answer);
                stream.Write(data, 0, data.Length);
                client.Client.Shutdown(SocketShutdown.Send);
                while (stream.Read(buffer, 0, buffer.Length) > 0)
                {
                    // ждём, пока колонка закроет свою сторону
                }
            }
        }

        /// <summary>
        /// Запрос пришёл целиком: имя запроса, а после «=» — законченный JSON
        /// </summary>
        private static bool IsWhole(string request)
        {
            if (request == RequestOfGasStation)
            {
                return true;
            }
            int start = request.IndexOf('=');
            if (start < 0)
            {
                return false;
            }
            try
            {
                JToken.Parse(request.Substring(start + 1));
                return true;
            }
            catch (JsonReaderException)
            {
                return false;
            }
        }

        public string Answer(string request)
        {
            lock (locker)
            {
                if (request == RequestOfGasStation)
                {
                    return JsonConvert.SerializeObject(station);
                }
                if (request.StartsWith(RequestOfCamera))
                {
                    string carNumber = (string)JObject.Parse(request.Substring(RequestOfCamera.Length))["CarNumber"];
                    JToken car = cars.FirstOrDefault(x => string.Equals((string)x["CarNumber"], carNumber, StringComparison.OrdinalIgnoreCase));
                    return JsonConvert.SerializeObject(car);
                }
                if (request.StartsWith(RequestOfPayment))
                {
                    return Pay(JObject.Parse(request.Substring(RequestOfPayment.Length)));
                }
                return "Неизвестный запрос";
            }
        }

        /// <summary>
        /// Списывает литры с запаса топлива и сумму с карты автомобиля; карту, введённую вручную, списал банк
        /// </summary>
        private string Pay(JObject payment)
        {
            JToken refueling = payment["RootDataOfRefuling"];
            int volume = (int)refueling["VolumeFuel"];
            decimal price = (decimal)payment["PriceRefueling"];
            string numberCard = (string)payment["RootDataOfCard"]["NumberCard"];
            JToken fuel = station["FuelInCurrentGasStation"].First(x => (int)x["IDFuelType"] == (int)refueling["CurrentFuelID"]);
            if ((int)fuel["AmountOfFuel"] < volume)
            {
                return string.Format("Отказано: {0} осталось {1} л., запрошено {2} л.", fuel["NameFuelType"], fuel["AmountOfFuel"], volume);
            }
            fuel["AmountOfFuel"] = (int)fuel["AmountOfFuel"] - volume;
            JToken card = cars.SelectMany(x => x["CardOfCars"]).FirstOrDefault(x => (string)x["NumberCard"] == numberCard);
            string balance = "оплачено через банк";
            if (card != null)
            {
                card["Balance"] = (decimal)card["Balance"] - price;
                balance = string.Format("остаток на карте {0:F2} руб.", (decimal)card["Balance"]);
            }
            return string.Format("Заправка окончена. Транзакция {0}: {1}, {2} л., {3:F2} руб., карта {4}, {5}",
                payment["TransactionCode"], fuel["NameFuelType"], volume, price, numberCard, balance);
        }
    }
}
