namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Role of the controller on a Modbus RTU link.
    /// </summary>
    public enum ModbusRole
    {
        Server,
        Client,
        Maintainer
    }
}
