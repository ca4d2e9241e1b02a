using System.IO.Ports;

namespace Lib
{
    /// <summary>
    /// The weighing scale on serial port Ayar.TeraziPort.
    /// </summary>
    public static class Tem
    {
        /// <summary>
        /// Set by Dinle: true when the scale sent a reading.
        /// </summary>
        public static bool okuyalim;

        /// <summary>
        /// Opens the scale's port and reads one line (1 s timeout, which throws). False when no port is set.
        /// </summary>
        public static bool Dinle()
        {
            okuyalim = false;
            if (string.IsNullOrEmpty(Ayar.TeraziPort)) return false;
            using (SerialPort port = new SerialPort(Ayar.TeraziPort, 9600))
            {
                port.ReadTimeout = 1000;
                port.Open();
                okuyalim = port.ReadLine().Trim() != "";
            }
            return true;
        }
    }
}
