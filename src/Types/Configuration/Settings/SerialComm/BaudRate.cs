namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Baud rate of the serial port; each value is the baud number.
    /// </summary>
    public enum BaudRate
    {
        B1200 = 1200,
        B2400 = 2400,
        B4800 = 4800,
        B9600 = 9600,
        B19200 = 19200,
        B38400 = 38400,
        B57600 = 57600
    }
}
