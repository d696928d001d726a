namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Control line of the serial port.
    /// </summary>
    public enum ControlLine
    {
        None,
        Rts,
        Dtr
    }
}
