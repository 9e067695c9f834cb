// Заглушки для колонки: запускает на 127.0.0.1 терминал АЗС, камеру и банк.
// Аргумент командной строки — гос. номер автомобиля, который «видит» камера; без него автомобиля у колонки нет.
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Threading.Tasks;

namespace FillingColumn.Stubs
{
    public class Program
    {
        public static async Task Main(string[] args)
        {
            JObject data = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "StationData.json")));
            StationTerminal terminal = new StationTerminal(data);
            Camera camera = new Camera(args.Length > 0 ? args[0] : null);
            Console.WriteLine("Терминал АЗС: 127.0.0.1:{0}", terminal.Port);
            Console.WriteLine("Камера: {0}", Camera.Address);
            Console.WriteLine("Банк: {0}", Bank.Address);
            await await Task.WhenAny(
                terminal.RunAsync(),
                HttpStandIn.RunAsync(Camera.Address, camera.Answer),
                HttpStandIn.RunAsync(Bank.Address, Bank.Answer));
        }
    }
}
