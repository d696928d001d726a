namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Parity of the serial port.
    /// </summary>
    public enum Parity
    {
        None,
        Odd,
        Even
    }
}
