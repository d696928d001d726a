namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.ConfigurationManager
{
    /// <summary>
    /// Manager of the memory feature.
    /// </summary>
    public interface IMemoryConfigurationManager
    {

    }
}
