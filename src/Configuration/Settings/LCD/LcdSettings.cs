namespace SELDALOR.AutomationInterface.Micro800.Configuration.Settings.LCD
{
    using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.LCD;
    using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.MemoryCard;

    /// <summary>
    /// LCD settings class which contains the class properties 
    /// </summary>
    public class LcdSettings : ILcdSettings
    {
        /// <summary>
        /// Contains the default value of the Lcd contrast field
        /// </summary>
        private const int ContrastDefaultValue = 50;

        /// <summary>
        /// Contains the default value of the Backlight time field
        /// </summary>
        private const int BacklightDefaultValue = 30;

        /// <summary>
        /// Initializes a new instance of the <see cref="LcdSettings"/> class
        /// </summary>
        public LcdSettings()
        {
            // A new instance starts with configuration and push button disabled and memory-card
            // loads set to overwrite.
            this.EnableConfiguration = false;
            this.EnablePushButton = false;
            this.BacklightMode = BacklightMode.LcdOffPushOnFirstReady;
            // LcdContrast and BacklightTime are ushort while these defaults are int constants; the
            // assignment compiles only because each constant fits 0..65535, so a negative or
            // larger default would stop the build.
            this.BacklightTime = BacklightDefaultValue;
            this.LcdContrast = ContrastDefaultValue; 
            this.Operation = LoadMemoryOperation.LoadAlways;
        }

        /// <summary>
        /// Gets or sets a value indicating whether is the configuration enabled
        /// </summary>
        public bool EnableConfiguration { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is the push button enabled
        /// </summary>
        public bool EnablePushButton { get; set; }

        /// <summary>
        /// Gets or sets the Lcd contrast value
        /// </summary>
        public ushort LcdContrast { get; set; }

        /// <summary>
        /// Gets or sets the Backlight time value
        /// </summary>
        public ushort BacklightTime { get; set; }

        /// <summary>
        /// Gets or sets the Backlight mode value
        /// </summary>
        public BacklightMode BacklightMode { get; set; }

        /// <summary>
        /// Gets or sets the load memory operation type
        /// </summary>
        public LoadMemoryOperation Operation { get; set; }

        /// <summary>
        /// Method which returns all the fields values of this class
        /// </summary>
        /// <returns>the object fields values to string</returns>
        public override string ToString()
        {
            var output = new System.Text.StringBuilder();

            // Booleans render as True or False; every line, including the last, ends with a
            // newline.
            output.AppendLine("Enable Configuration: " + this.EnableConfiguration.ToString());
            output.AppendLine("Enable Push Button: " + this.EnablePushButton.ToString());
            output.AppendLine("LCD Contrast: " + this.LcdContrast);
            output.AppendLine("Backlight Time: " + this.BacklightTime);
            // Enum values render by member name, or as their plain number when the value has no
            // named member.
            output.AppendLine("Backlight Mode: " + this.BacklightMode);
            output.AppendLine("Load Memory Operation: " + this.Operation);
            return output.ToString();
        }
    }
}
