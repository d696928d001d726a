/*
 * Implements IAcfOutput with every member as a no-op, so output-window, debug and status-bar
 * messages sent through the registered output service are discarded.
 */
using ISaGRAF.Acf.Core.Shell;

namespace SELDALOR.AutomationInterface.Micro800
{
    internal class Cam5OutputService : IAcfOutput
    {
        /// <summary>
        /// Clearing needs no output window, so either overload can be called at any time.
        /// </summary>
        public void ClearOutputWindow(string wndName)
        {
            // Do nothing
        }

        public void ClearOutputWindow()
        {
            // Do nothing
        }

        public void PrintToDebugOutputWindow(string message, bool show)
        {
            // Do nothing
        }

        public void PrintToOutputWindow(string message, bool show, string wndName)
        {
            // Do nothing
        }

        public void PrintToOutputWindow(string message, bool show)
        {
            // Do nothing
        }

        public void PrintToOutputWindow(string message, string wndName)
        {
            // Do nothing
        }

        public void PrintToOutputWindow(string message, bool show, bool activeFocus)
        {
            // Do nothing
        }

        /// <summary>
        /// Every PrintToOutputWindow overload ignores its message, visibility, focus and window
        /// name alike.
        /// </summary>
        public void PrintToOutputWindow(string message)
        {
            // Do nothing
        }

        /// <summary>
        /// Status-bar text is dropped too, with nothing stored and nothing thrown.
        /// </summary>
        public void WriteToStatusBar(string message)
        {
            // Do nothing
        }
    }
}
