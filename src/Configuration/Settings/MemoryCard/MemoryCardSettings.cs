using System.Text;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.MemoryCard;

namespace SELDALOR.AutomationInterface.Micro800.Configuration.Settings.MemoryCard
{
    /// <summary>
    /// Represents the Memory Card Settings of Micro800 Controller.
    /// </summary>
    public class MemoryCardSettings : IMemoryCardSettings
    {
        /// <summary>
        /// Initializes a new instance of the MemoryCardSettings Class.
        /// </summary>
        public MemoryCardSettings()
        {
            // Here LoadMemoryOperation on the right names the enum type, not this property,
            // because the property and the type share a name.
            this.LoadMemoryOperation = LoadMemoryOperation.None;
            // OverwriteEthernetSettings is not set here, so a new instance reports False for it.
            this.IncludeLogicalValue = false;
        }
        #region Public Members

        /// <summary>
        /// The Load  New Program from Memory Card Operation
        /// </summary>
        public LoadMemoryOperation LoadMemoryOperation
        {
            get;set;
        }
        
        /// <summary>
        /// Whether or not to Include Logical Value from Memory Card
        /// </summary>
        public bool IncludeLogicalValue
        {
            get;set;
        }
        /// <summary>
        /// Whether or not to Overwite Ethernet Settings on the controller.
        /// </summary>
        public bool OverwriteEthernetSettings
        {
            get; set;

        }
        #endregion 

        /// <summary>
        /// Returns the Memory Card settings as a string.
        /// </summary>
        /// <returns>String representation of the Memory Card Settings.</returns>
        public override string ToString()
        {
            var ObjOutString = new StringBuilder();
            // The enum prints as its member name, so renaming an enum member changes this text.
            ObjOutString.AppendLine("Load Memory Operation: " + this.LoadMemoryOperation);
            ObjOutString.AppendLine("Include Logical Value: " + this.IncludeLogicalValue.ToString());
            ObjOutString.AppendLine("Overwrite Ethernet Settings: " + this.OverwriteEthernetSettings.ToString());
            return ObjOutString.ToString();
        }
    }
}
