namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Data bits of the serial port.
    /// </summary>
    public enum DataBits
    {
        P7,
        P8
    }
}
