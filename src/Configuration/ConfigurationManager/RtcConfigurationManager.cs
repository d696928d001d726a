/*
 * Reads and writes two real-time clock flags: run-mode clock change and the firmware
 * (free-running) clock option. Both sit on the RealTimeClock object found by its RTC file GUID in
 * the configuration container. Each getter returns null and each setup throws
 * CipObjectNotSupportedException when that object is missing or of another type, and all four
 * lookups run under one instance lock. Only GetEnableFirmwareRtcSetting checks the controller
 * version; it returns null below R12_MAJORVERSION before taking the lock.
 */
using SELDALOR.AutomationInterface.Micro800.Configuration.ConfigurationManager.BaseClass;
using SELDALOR.AutomationInterface.Micro800.Configuration.ConfigurationManager.Interface;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.RTC;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.ConfigurationManager;
using SELDALOR.AutomationInterface.Micro800.Types.Exceptions;
using SELDALOR.Micro800Validator;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System;
using System.Diagnostics;
using System.Linq;
using IAllowRTCChangedInRunMode = SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.RTC.IAllowRtcChangedInRunModeSetting;
using IEnableFirmwareRtc = SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.RTC.IEnableFirmwareRtcSetting;

namespace SELDALOR.AutomationInterface.Micro800.Configuration.ConfigurationManager
{
    public class RtcConfigurationManager : ConfigurationManagerBase, IConfigurationManager, IRtcConfigurationManager
    {
        #region Fields
        /// <summary>
        /// Shared by all four methods, so their container lookups and flag writes on this instance
        /// run one at a time.
        /// </summary>
        private readonly object syncObj = new object();
        #endregion

        #region Properties
        public Guid ConfigurationManagerId
        {
            #region Getter

            [DebuggerStepThrough]
            get
            {
                return Micro800FeatureConstants.RealTimeClockFeatureGuid;
            }
            #endregion
        }
        #endregion

        #region Public Method

        /// <summary>
        /// Gets a settings of a radio button determining if the system allows real-time clock to 
        /// be changed when the controller is in Run mode.
        /// </summary>
        public IAllowRTCChangedInRunMode GetAllowRtcChangedInRunModeSetting()
        {
            lock (syncObj)
            {
                // Null results both when no entry has GUID_RTCFile and when the entry is not a
                // RealTimeClock.
                var rtcConfigObject = Micro800ConfigContainer.FirstOrDefault(obj => obj.GetGuid()
                    == SuperTDBConstants.GUID_RTCFile) as RealTimeClock;
                if (null == rtcConfigObject)
                {
                    return null;
                }
                // The returned object holds a copy of IsRunModeClockChangeEnabled; changing it has
                // no effect until it is passed to SetupAllowRtcChangedInRunModeSetting.
                return new AllowRtcChangedInRunModeSetting
                {
                    AllowRtcChangedInRunMode = rtcConfigObject.IsRunModeClockChangeEnabled,
                };
            }
        }

        /// <summary>
        /// Sets up a radio button determining if the system allows real-time clock to be changed 
        /// when the controller is in Run mode.
        /// </summary>
        public void SetupAllowRtcChangedInRunModeSetting(IAllowRTCChangedInRunMode settings)
        {
            // Null is rejected before the lock, so no lookup happens for a bad argument.
            if (null == settings)
            {
                throw new ArgumentNullException("settings", "Real time clock settings cannot be null.");
            }
            lock (syncObj)
            {
                var rtcConfigObject = Micro800ConfigContainer.FirstOrDefault(obj => obj.GetGuid() ==
                    SuperTDBConstants.GUID_RTCFile) as RealTimeClock;
                if (null != rtcConfigObject)
                {
                    rtcConfigObject.IsRunModeClockChangeEnabled = settings.AllowRtcChangedInRunMode;
                }
                else
                {
                    // GetControllerData is called only on this path, so this method needs
                    // Micro800DataProvider just to build the error message.
                    throw new CipObjectNotSupportedException("Real time clock configuration is not support in "
                        + "the controller type: " + Micro800DataProvider.GetControllerData().CatalogId);
                }
            }
        }

        /// <summary>
        /// Gets the setting for if firmware real-time clock is enabled.
        /// </summary>
        public IEnableFirmwareRtc GetEnableFirmwareRtcSetting()
        {
            // For a CcwVersion below R12_MAJORVERSION this returns null, the same result as a
            // missing RealTimeClock, so the result alone does not tell the two cases apart.
            if (Micro800DataProvider.GetControllerData().CcwVersion < PPICDConstants.R12_MAJORVERSION)
            {
                return null;
            }
            lock (syncObj)
            {
                var rtcConfigObject = Micro800ConfigContainer.FirstOrDefault(obj => obj.GetGuid()
                    == SuperTDBConstants.GUID_RTCFile) as RealTimeClock;
                if (null == rtcConfigObject)
                {
                    return null;
                }
                // Maps IsFreeRunningRtcOptionEnabled on the container object to EnableFirmwareRtc
                // on the returned settings.
                return new EnableFirmwareRtcSetting
                {
                    EnableFirmwareRtc = rtcConfigObject.IsFreeRunningRtcOptionEnabled
                };
            }
        }

        /// <summary>
        /// Sets up the setting for if firmware real-time clock is enabled.
        /// </summary>
        public void SetupEnableFirmwareRtcSetting(IEnableFirmwareRtc settings)
        {
            if (null == settings)
            {
                throw new ArgumentNullException("settings", "Real time clock settings cannot be null.");
            }
            lock (syncObj)
            {
                var rtcConfigObject = Micro800ConfigContainer.FirstOrDefault(obj => obj.GetGuid()
                    == SuperTDBConstants.GUID_RTCFile) as RealTimeClock;
                if (null != rtcConfigObject)
                {
                    // No version check precedes this write; only the lookup result decides between
                    // writing and throwing.
                    rtcConfigObject.IsFreeRunningRtcOptionEnabled = settings.EnableFirmwareRtc;
                }
                else
                {
                    throw new CipObjectNotSupportedException("Real time clock configuration is not support in "
                        + "the controller type: " + Micro800DataProvider.GetControllerData().CatalogId);
                }
            }
        }
        #endregion
    }
}
