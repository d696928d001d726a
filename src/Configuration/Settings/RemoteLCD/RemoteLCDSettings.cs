using System.Text;
using SELDALOR.AutomationInterface.Micro800.Configuration.Settings.LCD;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.RemoteLCD;

namespace SELDALOR.AutomationInterface.Micro800.Configuration.Settings.RemoteLCD
{
    /// <summary>
    /// Represents the Remote LCD Settings of Micro800 controllers.
    /// </summary>
    public class RemoteLcdSettings : LcdSettings,
        IRemoteLcdSettings
    {
        /// <summary>
        /// Initializes a new instance of the RemoteLCDSettings Class.
        /// </summary>
        public RemoteLcdSettings()
        {
            // The base LcdSettings constructor runs before this body, so these assignments
            // override any defaults it sets for the same members.
            this.EnableConfiguration = true;
            this.FontSize = BootUpMessageFontSize.MediumFontSize;
            this.BootUpMessage = "2080-REMLCD";
            // Seconds, held in a ushort, so the range is 0 to 65,535. The default shows the boot
            // message for 3 seconds.
            this.BootMessageDisplayTime = 3;
        }

        #region Public Members

        /// <summary>
        /// The Boot Up Message for the Remote LCD.
        /// </summary>
        public string BootUpMessage
        {
            get;set;
        }

        /// <summary>
        /// The Boot Up Message Size    
        /// </summary>
        public BootUpMessageFontSize FontSize
        {
            get; set;
        }
        
        /// <summary>
        /// The Boot Up Time duration (in Seconds). Maximum is 65,535 seconds.
        /// </summary>
        public ushort BootMessageDisplayTime
        {
            get;set;
        }
        #endregion 

        /// <summary>
        /// Returns the Remote LCD settings as a string.
        /// </summary>
        /// <returns>String representation of the Remote LCD Settings.</returns>
        public override string ToString()
        {
            var ObjOutString = new StringBuilder();
            // The first six lines print members inherited from LcdSettings. The last three print
            // the boot message members declared in this class.
            ObjOutString.AppendLine("Enable Configuration: " + this.EnableConfiguration.ToString());
            ObjOutString.AppendLine("Enable Push Button: " + this.EnablePushButton.ToString());
            // Printed exactly as stored, without going through LcdContrastHelper.
            ObjOutString.AppendLine("LCD Contrast: " + this.LcdContrast);
            ObjOutString.AppendLine("Backlight Time: " + this.BacklightTime);
            ObjOutString.AppendLine("Backlight Mode: " + this.BacklightMode);
            ObjOutString.AppendLine("Load Memory Operation: " + this.Operation);
            ObjOutString.AppendLine("Boot Up Message: " + this.BootUpMessage);
            ObjOutString.AppendLine("Boot Up Message Font Size: " + this.FontSize);
            ObjOutString.AppendLine("Boot Up Message Display Time: " + this.BootMessageDisplayTime);
            return ObjOutString.ToString();
        }
    }
}
