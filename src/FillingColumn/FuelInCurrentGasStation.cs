namespace FillingColumn
{
    /// <summary>
    /// Fuel type with its per-litre price. NameAndPriceFuel shows Price with two decimals in the
    /// current culture, e.g. Price 52.5 gives "52.50 руб.".
    /// </summary>
    public class FuelInCurrentGasStation
    {
        /// <summary>
        /// Id вида топлива
        /// </summary>
        public int IDFuelType { get; set; }
        /// <summary>
        /// Наименование вида топлива
        /// </summary>
        public string NameFuelType { get; set; }
        /// <summary>
        /// Цена за литр
        /// </summary>
        public double Price { get; set; }
        /// <summary>
        /// количество топлива (в литрах)
        /// </summary>
        public int AmountOfFuel { get; set; }
        /// <summary>
        /// Наименование топлива и цена. Строка
        /// </summary>
        public string NameAndPriceFuel => NameFuelType + " - " + Price.ToString("F2") + " руб.";
    }
}
