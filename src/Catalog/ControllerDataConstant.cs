/*
 * Holds string constants pairing each Micro800 Series controller family name with its catalog
 * identifier, plus a separate key for the simulator.
 */
namespace SELDALOR.AutomationInterface.Micro800.Catalog
{
    /// <summary>
    /// Catalog identifiers and family names of the Micro800 Series controllers
    /// </summary>
    public static class ControllerDataConstant
    {
        public const string Micro800CatalogId = "LC00";
        public const string Micro810CatalogId = "LC10";
        public const string Micro820CatalogId = "LC20";
        public const string Micro830CatalogId = "LC30";
        public const string Micro850CatalogId = "LC50";
        public const string Micro870CatalogId = "LC70";
        /// <summary>
        /// Unlike the other identifiers, this one is a key rather than a catalog identifier, and it
        /// has no matching family name constant.
        /// </summary>
        public const string SimulatorCatalogIdKey = "SIM";
        public const string Micro800FamilyName = "Micro800";
        public const string Micro810FamilyName = "Micro810";
        public const string Micro820FamilyName = "Micro820";
        public const string Micro830FamilyName = "Micro830";
        public const string Micro850FamilyName = "Micro850";
        public const string Micro870FamilyName = "Micro870";
    }
}
