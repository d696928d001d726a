namespace SELDALOR.AutomationInterface.Micro800.Properties
{
    /// <summary>
    /// Strongly typed access to the strings of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager(
                    "SELDALOR.AutomationInterface.Micro800.Properties.Resources", typeof(Resources).Assembly));
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        /// Controller general settings cannot be null.
        /// </summary>
        internal static string ControllerGeneralSettingsNullMessage
        {
            get { return ResourceManager.GetString("ControllerGeneralSettingsNullMessage", Culture); }
        }

        /// <summary>
        /// The feature definitions of the workbench feature matrix, as XML.
        /// </summary>
        internal static string FeatureDefinitions
        {
            get { return ResourceManager.GetString("FeatureDefinitions", Culture); }
        }

        /// <summary>
        /// The controller data is not Micro800 catalog data.
        /// </summary>
        internal static string Micro800IncorrectDeviceData
        {
            get { return ResourceManager.GetString("Micro800IncorrectDeviceData", Culture); }
        }
    }
}
