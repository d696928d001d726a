using System;
using System.Diagnostics;
using System.Globalization;

namespace SELDALOR.AutomationInterface.Logger
{
    /// <summary>
    /// Writes debug messages through System.Diagnostics.Trace, each under the name of the type
    /// that logs it.
    /// </summary>
    public class AILogger : IAILogger
    {
        private readonly string _category;

        private AILogger(Type type)
        {
            _category = type.FullName;
        }

        public static IAILogger GetLogger(Type type)
        {
            return new AILogger(type);
        }

        public void Debug(string message)
        {
            Trace.WriteLine(message, _category);
        }

        public void DebugFormat(string format, params object[] args)
        {
            Debug(args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args));
        }
    }
}
