/*
 * Static fields shared by every window as application-wide state: station, session key, found car,
 * entered card, no-money choice, camera data and PIN.
 */
using Newtonsoft.Json;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;

namespace FillingColumn
{
    public class Helper
    {
        public static RootDataOfGasStation CurrentGasStation;
        public static string KeySession;
        public static RootDataOfCar FindCar;
        public static RootDataOfCard EnterBankCard;
        /// <summary>
        /// Holds 0 to 3 as set by NoMoneyWindow; 0 means no option was chosen.
        /// </summary>
        public static int TypeOfNoMoney;
        public static DataOfCamera DataFromCamera;
        public static string EnterPIN;
       
    }
}
