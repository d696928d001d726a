using ISaGRAF.Acf.Core.Authoring;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration;
using SELDALOR.Micro800Validator.Factory;
using SELDALOR.Micro800Validator.Interface.Factory;
using FenlevioAutomation.ConnectedComponentsWorkbench.InfoModelBase;
using FenlevioAutomation.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using System.Collections.Generic;
using IAcfCamProject = ISaGRAF.Acf.Core.Authoring.IAcfCamProject;
namespace SELDALOR.AutomationInterface.Micro800.Configuration.ConfigurationManager.BaseClass
{
    /// <summary>
    /// Common state for all managers: the controller data provider, the configuration container and
    /// the ISaGRAF project, all injected by setters.
    /// </summary>
    public class ConfigurationManagerBase
    {
        #region Fields
        /// <summary>
        /// Micro800 validator factory object
        /// </summary>
        private IMicro800ValidatorFactory validatorFactory;
        #endregion

        #region Properties

        /// <summary>
        /// Configuration data provider, gives access to the current controller data.
        /// </summary>
        public IMicro800DataProvider Micro800DataProvider { get; set; }

        /// <summary>
        /// Connected component workbench Data Container
        /// </summary>
        public List<ICIPConfigObject> Micro800ConfigContainer { protected get; set; }

        /// <summary>
        /// Derived managers cast this to the ISaGRAF library interface and treat a failed cast as
        /// no project.
        /// </summary>
        public IAcfCamProject AcfCamProject { protected get; set; }
        #endregion Properties

        #region Protected Methods

        /// <summary>
        /// To get validator factory and return
        /// </summary>
        protected IMicro800ValidatorFactory ValidatorFactory
        {
            // Created lazily on first access; without a lock two threads may each create a
            // factory, the last one kept.
            get
            {
                if (validatorFactory == null)
                {
                    validatorFactory = GetMicro800ValidatorFactory();
                }
                return validatorFactory;
            }
        }
        #endregion

        #region Private Method

        /// <summary>
        /// To Get Micro800 Validator Factory
        /// </summary>
        /// <returns>Micro800ValidatorFactory</returns>
        private IMicro800ValidatorFactory GetMicro800ValidatorFactory()
        {
            return new Micro800ValidatorFactory();
        }
        #endregion
    }
}
