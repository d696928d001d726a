namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.LCD
{
    /// <summary>
    /// Backlight behaviour of the LCD; the values are the ones the remote LCD stores in its control word.
    /// </summary>
    public enum BacklightMode : ushort
    {
        LcdOffPushOnFirstReady = 0,
        LcdAlwaysOn = 1,
        LcdOnFirstReady = 2
    }
}
