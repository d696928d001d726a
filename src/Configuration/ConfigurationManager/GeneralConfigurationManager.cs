/*
 * Reads and writes the download-source-code option, which is kept not in the configuration
 * container but as the IsEmbeddingSource flag of the project's first resource. Both methods first
 * reject controllers whose CcwVersion is below R12_MAJORVERSION with InvalidOperationException.
 * They then reach the resource through AcfCamProject cast to IIsa5Library, taking
 * Configurations[0].Resources[0]. When the project is not a library, the getter returns null and
 * the setup does nothing. When the resource has the wrong type, the getter returns null but the
 * setup throws SystemException.
 */
using SELDALOR.AutomationInterface.Micro800.Configuration.ConfigurationManager.BaseClass;
using SELDALOR.AutomationInterface.Micro800.Configuration.ConfigurationManager.Interface;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.General;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.ConfigurationManager;
using SELDALOR.Micro800Validator;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System;
using IDownloadSource = SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.General.IDownloadSourceCodeSettings;
using IIsa5Lib = ISaGRAF.ISaGRAF5.Control.Iec61131.IIsa5Library;
using IIsa5Res = ISaGRAF.ISaGRAF5.Control.Iec61131.IIsa5Resource;
namespace SELDALOR.AutomationInterface.Micro800.Configuration.ConfigurationManager
{
    public class GeneralConfigurationManager : ConfigurationManagerBase, IConfigurationManager, IGeneralConfigurationManager
    {
        #region Fields
        private readonly object syncObj = new object();
        #endregion

        #region Properties
        public Guid ConfigurationManagerId
        {
            #region Getter

            get
            {
                return Micro800FeatureConstants.GeneralFeatureGuid;
            }
            #endregion
        }
        #endregion

        #region Public Method

        /// <summary>
        /// Gets Download Source Code setting for the system.
        /// </summary>
        public IDownloadSource GetDownloadSourceCodeSetting()
        {
            lock (syncObj)
            {
                // The version check comes before any project access, so an old controller fails
                // even when the project holds a usable resource.
                if (Micro800DataProvider.GetControllerData().CcwVersion < PPICDConstants.R12_MAJORVERSION)
                {
                    throw new InvalidOperationException("Download Source Code configuration is not support"
                        + " in the controller version: " + Micro800DataProvider.GetControllerData().CcwVersion);
                }
                // A null AcfCamProject also fails this cast and gives the null result below.
                var isaLib = AcfCamProject as IIsa5Lib;
                if (null == isaLib)
                {
                    return null;
                }
                // Index zero on both collections assumes the project has at least one
                // configuration with at least one resource.
                var isaRes = isaLib.Configurations[0].Resources[0] as IIsa5Res;
                if (null == isaRes)
                {
                    return null;
                }
                // IsDownloadSourceCode is overwritten here, so the constructor's default of true
                // only shows when a caller builds the object itself.
                return new DownloadSourceCodeSettings
                {
                    IsDownloadSourceCode = isaRes.IsEmbeddingSource,
                };
            }
        }

        /// <summary>
        /// Setup Download Source Code settings
        /// </summary>
        public void SetupDownloadSourceCodeSetting(IDownloadSource settings)
        {
            if (null == settings)
            {
                throw new ArgumentNullException("settings", "Download Source Code settings cannot be null.");
            }
            // This runs after the null check, so a null argument on an old controller reports
            // ArgumentNullException rather than this version error.
            if (Micro800DataProvider.GetControllerData().CcwVersion < PPICDConstants.R12_MAJORVERSION)
            {
                throw new InvalidOperationException("Download Source Code configuration is not support"
                    + " in the controller version: " + Micro800DataProvider.GetControllerData().CcwVersion);
            }
            var isaLib = AcfCamProject as IIsa5Lib;
            if (null == isaLib)
            {
                return;
            }
            var isaRes = isaLib.Configurations[0].Resources[0] as IIsa5Res;
            if (null != isaRes)
            {
                // Writes straight into the project resource; this manager keeps no copy of the
                // value.
                isaRes.IsEmbeddingSource = settings.IsDownloadSourceCode;
            }
            else
            {
                throw new SystemException("Failed to get current project resource.");
            }
        }
        #endregion
    }
}
