using System;
using SELDALOR.AutomationInterface.Types.DeviceInfo;

namespace SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo
{
    /// <summary>
    /// Catalog data of one Micro800 controller: its model, firmware and what it supports.
    /// </summary>
    public interface IMicro800Data : IDeviceData
    {
        ushort CcwVersion { get; }
        Version FirmwareOSRevision { get; }
        Int32 NumberOfPluginModules { get; }
        string ProductFamilyName { get; }

        bool IsMicro810();
        bool IsMicro820();
        bool IsMicro830();
        bool IsMicro850();
        bool IsMicro870();
        bool IsSimulator();
        bool IsDataProtectionSupported();
        bool IsHscSupported();
        bool IsFeedbackMotionSupported();
    }
}
