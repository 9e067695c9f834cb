using System.Windows.Controls;

namespace FillingColumn
{
    public class ManagerFrame
    {
        public static Frame MainFrame;
    }
}
