using System.Windows;

namespace FillingColumn
{
    /// <summary>
    /// Логика взаимодействия для EnterPINWindow.xaml
    /// </summary>
    public partial class EnterPINWindow : Window
    {
        public EnterPINWindow()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Сохраняет введённый ПИН и закрывает окно
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnEnterPIN_Click(object sender, RoutedEventArgs e)
        {
            // The PIN is left in the static Helper.EnterPIN because the window closes at once; an
            // empty box stores an empty string.
            Helper.EnterPIN = TbPIN.Password;
            this.Close();
        }
    }
}
