/*
 * Sets up the window's frame as the shared navigation frame, opens the start page, and builds a
 * 12-character random session key stored in Helper.KeySession; the back button steps back through
 * the frame's history.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace FillingColumn
{
    /// <summary>
    /// Логика взаимодействия для MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            // Must be assigned before navigating, because the next line navigates through
            // ManagerFrame.MainFrame.
            ManagerFrame.MainFrame = MainFrame;
            ManagerFrame.MainFrame.Navigate(new StartWorkPage());

            GenerateKeySession();
        }
        /// <summary>
        /// Ключ сессии.
        /// </summary>
        public void GenerateKeySession()
        {
            string symblsForKey = "qwertyuiopasdfghjklzxcvbnm1234567890";
            string key = "";
            // With 36 symbols, limit is 256 - 4 = 252; rejecting bytes 252–255 gives each symbol
            // exactly 7 byte values, so no symbol is favoured.
            int limit = 256 - 256 % symblsForKey.Length;
            using (RandomNumberGenerator rnd = RandomNumberGenerator.Create())
            {
                byte[] buffer = new byte[1];
                for (int i = 0; i < 12; i++)
                {
                    do
                    {
                        rnd.GetBytes(buffer);
                    } while (buffer[0] >= limit);
                    key += symblsForKey[buffer[0] % symblsForKey.Length];
                }
            }
            Helper.KeySession = key;
        }


        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            ManagerFrame.MainFrame.GoBack();
        }

        private void MainFrame_ContentRendered(object sender, EventArgs e)
        {
            // Runs after each navigation, so the button only shows while there is a page to go
            // back to.
            BtnBack.Visibility = (ManagerFrame.MainFrame.CanGoBack) ? Visibility.Visible : Visibility.Hidden;
        }
    }
}
