/*
 * Holds whether the controller restarts during a hard fault, off by default, and renders that
 * setting as one text line.
 */
using System.Text;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.HardFault;

namespace SELDALOR.AutomationInterface.Micro800.Configuration.Settings.HardFault
{
    public class HardFaultSettings : IHardFaultSettings
    {
        public HardFaultSettings()
        {
            RestartController = false;
        }

        public bool RestartController { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();

            // The result ends with the environment newline and shows True or False.
            sb.AppendLine("Restart Controller value During hard fault: " + RestartController);

            return sb.ToString();
        }
    }
}
