/*
 * Holds one camera record: ID, timestamp, status flag, car number and image name.
 */
using System;

namespace FillingColumn
{
    public class DataOfCamera
    {
        public int DataFromCameraID { get; set; }
        public DateTime Date { get; set; }
        public bool Status { get; set; }
        public string CarNumber { get; set; }
        public string NameImage { get; set; }
    }
}
