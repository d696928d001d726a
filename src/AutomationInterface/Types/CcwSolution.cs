using System;

namespace SELDALOR.AutomationInterface.Types
{
    /// <summary>
    /// A solution in a folder. Close tells every project of the solution that it closes.
    /// </summary>
    public class CcwSolution : ICcwSolution
    {
        public CcwSolution(string solutionPath)
        {
            SolutionPath = solutionPath;
        }

        public string SolutionPath { get; private set; }

        public event EventHandler SolutionClosing;

        public void Close()
        {
            var handler = SolutionClosing;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
