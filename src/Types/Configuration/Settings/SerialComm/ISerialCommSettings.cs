namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Settings of the serial port; the driver tells which settings class holds them.
    /// </summary>
    public interface ISerialCommSettings
    {
        SerialCommDriver Driver { get; }
    }
}
