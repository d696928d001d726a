namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Protocol driver of the serial port.
    /// </summary>
    public enum SerialCommDriver
    {
        NoProtocol,
        Ascii,
        Df1,
        Modbus
    }
}
