/*
 * Builds a service environment and component model on first use, then hands out project bindings,
 * an exchange importer and the port controller service from them. Each getter checks
 * _componentModel and, while it is null, runs InitializeCam5Environment before
 * InitializeComponentModel. That order matters because the model is registered in the
 * ServiceContainer the environment step creates. The environment step registers a shell, a no-op
 * output service, a feature matrix, a file info provider and a port controller service, each only
 * if still unset. It then loads a new local feature matrix with access set to Deny.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using ISaGRAF.Acf.ComponentModel.Composition.Hosting;
using ISaGRAF.Acf.Core.Authoring;
using ISaGRAF.Acf.Core.DistributedComponents;
using ISaGRAF.Acf.Core.Rights;
using ISaGRAF.Acf.Core.Shell;
using ISaGRAF.Acf.DataImport;
using ISaGRAF.Acf.Environment.Internal;
using ISaGRAF.Workbench.ExchangeImportExport.Internal;
using SELDALOR.AutomationInterface.Micro800.Utilities;
using SELDALOR.Vsx.Standard;

namespace SELDALOR.AutomationInterface.Micro800
{
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    internal class Cam5Resource
    {
        #region  Fields
        /// <summary>
        /// Stays null until InitializeComponentModel runs, and the getters treat it as the flag
        /// that setup has happened.
        /// </summary>
        private AcfComponentModel _componentModel;
        #endregion

        #region  Private Properties

        /// <summary>
        /// Created lazily; every service is registered here, and it is passed to the shell, feature
        /// matrix, port controller and document manager.
        /// </summary>
        private System.ComponentModel.Design.ServiceContainer Cam5ServiceContainer { get; set; }
        private AcfShell ShellCam5 { get; set; }
        private AcfFeatureMatrix Cam5FeatureMatrixService { get; set; }
        private Cam5FileInfoProvider Cam5FileInfoProvider { get; set; }

        #endregion
        #region Public Properties
        /// <summary>
        /// A value assigned before first use is kept but never added to the container, because the
        /// environment step creates and registers one only when this is null.
        /// </summary>
        public IAcfPortControllerService AcfPortControllerService { get; set; }

        #endregion

        #region  Methods
        private void InitializeComponentModel()
        {
            var factory = AcfCatalogSettingsUtils.CreateDefaultCompositionCatalogsFactory();
            // Add-ins are loaded from the same folder that Cam5FileInfoProvider reads Product.ini
            // from.
            var addinFolder = Directory.GetParent(ControllerProjectUtils.GetCcwPackagesToLoadDirectoryInfo().FullName).FullName;
            var comContainer = new CompositionContainer(factory.CreateCatalog(addinFolder),
                                                        CompositionOptions.ExportCompositionService);

            // comContainer is used only when no model exists yet.
            if (_componentModel == null)
            {
                _componentModel = new AcfComponentModel(comContainer);

                // This registration makes IAcfComponentModel resolvable from Cam5ServiceContainer,
                // so that container must already exist.
                Cam5ServiceContainer.AddService(typeof(IAcfComponentModel), _componentModel);
            }
        }

        private void InitializeCam5Environment()
        {

            if (Cam5ServiceContainer == null)
            {
                Cam5ServiceContainer = new System.ComponentModel.Design.ServiceContainer();
            }

            if (ShellCam5 == null)
            {
                var cam5OutputService = new Cam5OutputService();
                ShellCam5 = new AcfShell(Cam5ServiceContainer);
                // The true argument is ServiceContainer's promote flag.
                Cam5ServiceContainer.AddService(typeof(IAcfShell), ShellCam5, true);
                Cam5ServiceContainer.AddService(typeof(IAcfOutput), cam5OutputService, true);
            }

            if (Cam5FeatureMatrixService == null)
            {
                Cam5FeatureMatrixService = new AcfFeatureMatrix(Cam5ServiceContainer);
                Cam5ServiceContainer.AddService(typeof(SAcfFeatureMatrix), new AcfFeatureMatrix(ShellCam5), true);
            }

            if (Cam5FileInfoProvider == null)
            {
                Cam5FileInfoProvider = new Cam5FileInfoProvider();
                Cam5ServiceContainer.AddService(typeof(IAcfFileInfoProvider), Cam5FileInfoProvider, true);
            }

            if (AcfPortControllerService == null)
            {
                AcfPortControllerService = new AcfPortControllerService(Cam5ServiceContainer);
                Cam5ServiceContainer.AddService(typeof(IAcfPortControllerService), AcfPortControllerService, true);
            }
            // Runs each time environment setup runs, even when every service above already
            // existed.
            InitializeFeatureMatrixPermission();
        }

        private void InitializeFeatureMatrixPermission()
        {

            // A fresh Guid keys a new local matrix inside the global one, so each setup gets its
            // own matrix.
            var loadedGuidId = AcfFeatureMatrixUtility.GlobalFeatureMatrix.New(Guid.NewGuid());
            var localFeatureMatrix = AcfFeatureMatrixUtility.GlobalFeatureMatrix.GetLocalFeatureMatrix(loadedGuidId);
            localFeatureMatrix.New(System.Security.SecurityElement.FromString(Properties.Resources.FeatureDefinitions));
            // Permission access is set to Deny only after the FeatureDefinitions resource has been
            // loaded.
            localFeatureMatrix.FeaturePermissionAccess = AcfFeaturePermissionAccess.Deny;

        }

        internal IAcfCamProject GetCamProject(String projectFilePath)
        {
            if (_componentModel == null)
            {
                InitializeCam5Environment();
                InitializeComponentModel();
            }

            // A new document manager is created for each call, and the result is null when the
            // bound document is not an IAcfCamProject.
            var camdocmgr = new Isa5DocumentManagerExpress(Cam5ServiceContainer);
            return camdocmgr.Bind(projectFilePath) as IAcfCamProject;
        }

        internal IWbExchangeImporter GetExchangeImporter()
        {
            if (_componentModel == null)
            {
                InitializeCam5Environment();
                InitializeComponentModel();
            }
            // GetExportedValueOrDefault returns null when no IWbExchangeImporter export exists and
            // throws when more than one does.
            return _componentModel.DefaultExportProvider.GetExportedValueOrDefault<IWbExchangeImporter>();
        }

        internal IAcfPortControllerService GetXmlDataImporter()
        {
            if (_componentModel == null)
            {
                InitializeCam5Environment();
                InitializeComponentModel();
            }
            // The same instance is returned on every call, whether it was created during setup or
            // assigned earlier through the public setter.
            return AcfPortControllerService;
        }
        #endregion
    }
}
