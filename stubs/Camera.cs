// Заглушка устройства: камера АЗС, которую раз в 5 секунд опрашивает RefuelingPage.Timer_Tick.
// Простая замена: отдаёт DataOfCamera с гос. номером, заданным при запуске; без номера отвечает 404.
using Newtonsoft.Json;
using System;

namespace FillingColumn.Stubs
{
    public class Camera
    {
        public const string Address = "http://127.0.0.1:7070/getDataFromCamera/";
        private readonly string carNumber;
        private int dataFromCameraID;

        public Camera(string carNumber)
        {
            this.carNumber = carNumber;
        }

        public string Answer(string request)
        {
            if (carNumber == null)
            {
                return null;
            }
            dataFromCameraID++;
            return JsonConvert.SerializeObject(new
            {
                DataFromCameraID = dataFromCameraID,
                Date = DateTime.Now,
                Status = true,
                CarNumber = carNumber,
                NameImage = "camera_" + dataFromCameraID + ".jpg"
            });
        }
    }
}
