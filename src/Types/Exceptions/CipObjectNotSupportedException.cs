using System;

namespace SELDALOR.AutomationInterface.Micro800.Types.Exceptions
{
    /// <summary>
    /// Thrown when a setting needs a configuration object that this controller type does not have.
    /// </summary>
    public class CipObjectNotSupportedException : Exception
    {
        public CipObjectNotSupportedException(string message)
            : base(message)
        {
        }
    }
}
