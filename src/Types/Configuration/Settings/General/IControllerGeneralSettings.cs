namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.General
{
    /// <summary>
    /// Name and description of the controller, with the vendor, catalog and version it reports.
    /// </summary>
    public interface IControllerGeneralSettings
    {
        string ControllerName { get; set; }
        string Description { get; set; }
        string VendorName { get; set; }
        string CatalogId { get; set; }
        int ProjectVersion { get; set; }
    }
}
