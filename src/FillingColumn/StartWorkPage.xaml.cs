/*
 * Lets the operator enter a station ID, then fetches that station's data from the local terminal
 * over TCP. The data is stored in Helper.CurrentGasStation, and only after that is RefuelingPage
 * opened, since its constructor reads it.
 */
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace FillingColumn
{
    /// <summary>
    /// Логика взаимодействия для StartWorkPage.xaml
    /// </summary>
    public partial class StartWorkPage : Page
    {
        public StartWorkPage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// По endpoint-у подключается к серверу методом GetdataOfGasStation. В ответе сервер получает информацию об АЗС 
        /// </summary>
        /// <param name="IDGasStation">ID АЗС, к которой нужно подключиться </param>
        public async void ConnectToServer(string IDGasStation)
        {
            try
            {
                // The port is "102" plus the ID padded to two digits, so "7" gives 10207 and an
                // empty ID leaves port 102. Non-numeric text fails Convert.ToInt32 and, like a
                // refused connection, lands in the catch.
                if (IDGasStation.Length == 1)
                {
                    IDGasStation = IDGasStation.Insert(0, "0");
                }
                string port = "102" + IDGasStation;
                IPEndPoint IpPoint = new IPEndPoint(IPAddress.Parse("127.0.0.1"), Convert.ToInt32(port));
                Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                socket.Connect(IpPoint);
                string request = "GetDataOfGasStation";
                byte[] data = Encoding.UTF8.GetBytes(request);
                socket.Send(data);
                data = new byte[256];
                StringBuilder builder = new StringBuilder();
                Decoder decoder = Encoding.UTF8.GetDecoder();
                char[] chars = new char[Encoding.UTF8.GetMaxCharCount(data.Length)];
                int bytes = 0;
                // Reads until the terminal closes its side, with a Decoder keeping UTF-8
                // characters that are split across 256-byte reads intact.
                do
                {
                    bytes = socket.Receive(data, data.Length, 0);
                    builder.Append(chars, 0, decoder.GetChars(data, 0, bytes, chars, 0));
                }
                while (bytes > 0);
                // Must be set before navigating, because RefuelingPage's constructor binds the
                // fuel types and the title from it.
                Helper.CurrentGasStation = JsonConvert.DeserializeObject<RootDataOfGasStation>(builder.ToString());
                socket.Shutdown(SocketShutdown.Both);
                socket.Close();
                ManagerFrame.MainFrame.Navigate(new RefuelingPage());
            }
            catch (Exception)
            {
                MessageBox.Show("Нет ответа от АЗС", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);

            }

        }
        private void BtnConnectToStation_Click(object sender, RoutedEventArgs e)
        {
            ConnectToServer(TxtIDStation.Text);
        }
    }
}
