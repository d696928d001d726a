namespace SELDALOR.AutomationInterface.Micro800.Configuration.Settings.General
{
    using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.General;

    /// <summary>
    /// Controller general settings class which contains the class properties 
    /// </summary>
    public class ControllerGeneralSettings : IControllerGeneralSettings
    {
        /// <summary>
        /// Gets or sets the controller name
        /// </summary>
        public string ControllerName { get; set; }

        /// <summary>
        /// Gets or sets the controller description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the vendor name
        /// </summary>
        public string VendorName { get; set; }

        /// <summary>
        /// Gets or sets the catalog id
        /// </summary>
        public string CatalogId { get; set; }

        /// <summary>
        /// Gets or sets the project version
        /// </summary>
        public int ProjectVersion { get; set; }

        /// <summary>
        /// Method which returns all the fields values of this class
        /// </summary>
        /// <returns>the object fields values to string</returns>
        public override string ToString()
        {
            // No constructor sets these properties, so unset strings stay null and ProjectVersion
            // shows 0.
            var output = new System.Text.StringBuilder();

            // A null string appends as empty text, leaving only the label on its line, so null and
            // empty values look the same.
            output.AppendLine("Controller Name: " + this.ControllerName);
            output.AppendLine("Description: " + this.Description);
            output.AppendLine("Vendor Name: " + this.VendorName);
            output.AppendLine("Catalog Id: " + this.CatalogId);
            output.AppendLine("Project Version: " + this.ProjectVersion);
            return output.ToString();
        }       
    }
}
