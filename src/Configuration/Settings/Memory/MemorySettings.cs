using System.Text;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Memory;

namespace SELDALOR.AutomationInterface.Micro800.Configuration.Settings.Memory
{
    /// <summary>
    /// Represents the Memory Settings.
    /// </summary>
    public class MemorySettings : IMicro800MemorySettings
    {
        /// <summary>
        /// Represents the Temporary Variable Size.
        /// </summary>
        public ushort TempVariableSize
        {
            get;set;
        }

        /// <summary>
        /// Represents the RMC Reserve Space Size
        /// </summary>
        public RmcReserveSpaceSize RMCReserveSpace
        {
            get;set;
        }

        /// <summary>
        /// Initializes a new instance of the MemorySettings Class.
        /// </summary>
        public MemorySettings()
        {
            // A new instance has no RMC reserve space and a temporary variable size of 0.
            this.RMCReserveSpace = RmcReserveSpaceSize.NoReserveSpace;
            this.TempVariableSize = 0;
        }

        /// <summary>
        /// Returns the String Representation of MemorySettings.
        /// </summary>
        /// <returns>String representation of Memory Settings.</returns>
        public override string ToString()
        {
            var ObjOutString = new StringBuilder();

            // Each value is printed on its own line with a trailing newline. The enum is printed
            // by its member name, not its number.
            ObjOutString.AppendLine("Temp Variable Size: " + this.TempVariableSize);
            ObjOutString.AppendLine("RMC Reserved Space: " + this.RMCReserveSpace);
            return ObjOutString.ToString();
        }
    }
}
