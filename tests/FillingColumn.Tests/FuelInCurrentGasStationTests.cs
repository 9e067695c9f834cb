using System.Globalization;
using Xunit;

namespace FillingColumn.Tests
{
    public class FuelInCurrentGasStationTests
    {
        /// <summary>
        /// Строка в списке топлива: наименование, цена с двумя знаками после запятой и «руб.»
        /// </summary>
        [Fact]
        public void NameAndPriceFuel_ShowsNameAndPriceWithTwoDecimals()
        {
            // Culture is fixed to ru-RU so the decimal separator is a comma, as in the expected
            // "52,30".
            CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
            FuelInCurrentGasStation fuel = new FuelInCurrentGasStation { NameFuelType = "АИ-95", Price = 52.3 };

            // The price 52.3 is padded to two decimals, giving 52,30.
            Assert.Equal("АИ-95 - 52,30 руб.", fuel.NameAndPriceFuel);
        }
    }
}
