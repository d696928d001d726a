namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Error detection of the DF1 driver.
    /// </summary>
    public enum ErrorDetection
    {
        Bcc,
        Crc
    }
}
