/*
 * Holds identifying details of one HID device, all set once by the constructor and read-only
 * outside this class.
 */
namespace FENTANEX
{
    public class HIDInfo
    {
        public string Path { get; private set; }
        /// <summary>
        /// Stored as signed short, so an id above 0x7FFF, such as 0x8000, reads back as -32768.
        /// </summary>
        public short Vid { get; private set; }
        public short Pid { get; private set; }
        public string Product { get; private set; }
        public string Manufacturer { get; private set; }
        public string SerialNumber { get; private set; }
        
        /// <summary>
        /// Arguments come in a different order from the properties, with serial second and path
        /// fourth.
        /// </summary>
        public HIDInfo(string product, string serial, string manufacturer, string
path, short vid, short pid)
        {
            Product = product;
            SerialNumber = serial;
            Manufacturer = manufacturer;
            Path = path;
            Vid = vid;
            Pid = pid;
        }
    }
}
