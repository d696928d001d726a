using System.Text;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Startup;

namespace SELDALOR.AutomationInterface.Micro800.Configuration.Settings.Startup
{
    /// <summary>
    /// Represents the Startup Setting of the Micro800 Controllers
    /// </summary>
    public class StartupSettings : IStartupSettings
    {
        /// <summary>
        /// Initializes a new instance of the StartupSettings Class.
        /// </summary>
        public StartupSettings()
        {
            // Both flags start false, the same as the bool default. Setting them here keeps the
            // startup defaults visible in one place.
            this.RemoteRun = false;
            this.ClearFault = false;
        }
        #region Public Members

        /// <summary>
        /// Whether or not to Enter Remote Run at Startup
        /// </summary>
        public bool RemoteRun
        {
            get;set;
        }
        /// <summary>
        /// Whether or not to Clear Fault at Startup
        /// </summary>
        public bool ClearFault
        {
            get;set;
        }
        #endregion 

        /// <summary>
        /// Returns the Startup settings as a string.
        /// </summary>
        /// <returns>String representation of the Startup Settings.</returns>
        public override string ToString()
        {
            var ObjOutString = new StringBuilder();
            // Clear Fault is printed before Remote Run, the reverse of the property order. Keep
            // this order if anything compares the text.
            ObjOutString.AppendLine("Clear Fault During Startup: " + this.ClearFault.ToString());
            ObjOutString.AppendLine("Enter Remote Run During Startup: " + this.RemoteRun.ToString());
            return ObjOutString.ToString();
        }
    }
}
