/*
 * Holds a static Frame for page navigation and the data classes for cars, cards, gas stations,
 * payments and refuelings. The classes nest: a car holds a list of cards, a payment refers to one
 * card and one refueling, and a refueling refers to a car and a camera record. They carry only
 * properties, with no logic.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;

namespace FillingColumn
{
    public class ManagerFrame
    {
        /// <summary>
        /// Static and shared by the whole application; null until assigned.
        /// </summary>
        public static Frame MainFrame;
    }
     public class RootDataOfCar
    {
        public int CarID { get; set; }
        public string CarNumber { get; set; }
        /// <summary>
        /// Nullable, so a car may have no known tank volume.
        /// </summary>
        public int? VolumeTank { get; set; }

        public List<RootDataOfCard> CardOfCars { get; set; }
    }
    public class RootDataOfCard
    {
        public int CardID { get; set; }
        public string NumberCard { get; set; }
        public string CardExpDate { get; set; }
        public decimal Balance { get; set; }
        public int IDCardType { get; set; }

        /// <summary>
        /// Nullable, though AddDataOfCardWindow always sets it from the chosen issuer.
        /// </summary>
        public int? IDCardIssuer { get; set; }
        public string CardHolder { get; set; }
    }
    public class RootDataOfGasStation
    {
        public int GasStationID { get; set; }
        public string Address { get; set; }
        public List<FuelInCurrentGasStation> FuelInCurrentGasStation { get; set; }
    }
    public class RootDataOfPayment
    {
        public int PaymentID { get; set; }
        public decimal PriceRefueling { get; set; }
        public bool Status { get; set; }
        public string TransactionCode { get; set; }
        public RootDataOfCard RootDataOfCard { get; set; }
        public RootDataOfRefuling RootDataOfRefuling { get; set; }
    }
    public class RootDataOfRefuling
    {
        public int RefuelingID { get; set; }
        public RootDataOfCar Car { get; set; }
        public int CurrentFuelID { get; set; }
        public int GasStationID { get; set; }
        public int VolumeFuel { get; set; }
        public DataOfCamera DataOfCamera { get; set; }
        public string KeySession { get; set; }
    }
}
