namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm
{
    /// <summary>
    /// Medium of a Modbus RTU link.
    /// </summary>
    public enum CommMedia
    {
        Rs232,
        ModbusRtuMaster,
        ModbusRtuSlave
    }
}
