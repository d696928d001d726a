namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Shuts the serial port down: no protocol runs on it.
    /// </summary>
    public class ShutDownSerialCommSettings : ISerialCommSettings
    {
        public SerialCommDriver Driver
        {
            get { return SerialCommDriver.NoProtocol; }
        }
    }
}
