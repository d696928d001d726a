/*
 * Holds the Modbus RTU serial driver options. Driver is fixed to Modbus, and every other property
 * is a plain auto-property with no checks. Nothing ties Role to CommMedia, even though CommMedia
 * also has master and slave values.
 */
namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Settings of the serial port running the Modbus RTU driver.
    /// </summary>
    public class ModBusRtuSerialCommSettings : ISerialCommSettings
    {
        public SerialCommDriver Driver
        {
            get { return SerialCommDriver.Modbus; }
        }

        public BaudRate BaudRate { get; set; }

        public Parity Parity { get; set; }

        public StopBits StopBits { get; set; }

        public ModbusRole Role { get; set; }

        public CommMedia CommMedia { get; set; }

        /// <summary>
        /// The unit address and every timing value are ushort, between 0 and 65535.
        /// </summary>
        public ushort UnitAddress { get; set; }

        public ushort ResponseTimer { get; set; }

        public ushort BroadcastPause { get; set; }

        public ushort InterFrameDelay { get; set; }

        public ushort RtsPreDelay { get; set; }

        public ushort RtsPostDelay { get; set; }
    }
}
