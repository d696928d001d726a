/*
 * Holds the DF1 serial driver options. Driver is fixed to Df1, and every other property is a plain
 * auto-property with no range checks.
 */
namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Settings of the serial port running the DF1 driver.
    /// </summary>
    public class Df1SerialCommSettings : ISerialCommSettings
    {
        public SerialCommDriver Driver
        {
            get { return SerialCommDriver.Df1; }
        }

        public BaudRate BaudRate { get; set; }

        public Parity Parity { get; set; }

        /// <summary>
        /// The address, timeout and retry counts are ushort, so each lies between 0 and 65535.
        /// </summary>
        public ushort StationAddress { get; set; }

        public ushort AckTimeout { get; set; }

        public ushort NakRetries { get; set; }

        public ushort TransmitRetries { get; set; }

        public ushort EnqRetries { get; set; }

        public bool DetectDuplication { get; set; }

        public ErrorDetection ErrorDetection { get; set; }

        public EmbeddedResponse EmbeddedResponse { get; set; }
    }
}
