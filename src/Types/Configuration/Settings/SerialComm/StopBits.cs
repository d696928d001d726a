namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Stop bits of the serial port.
    /// </summary>
    public enum StopBits
    {
        B1,
        B2
    }
}
