namespace SELDALOR.AutomationInterface.Logger
{
    /// <summary>
    /// Writes debug messages of the automation interface.
    /// </summary>
    public interface IAILogger
    {
        void Debug(string message);

        void DebugFormat(string format, params object[] args);
    }
}
