using System;

namespace SELDALOR.AutomationInterface.Types
{
    /// <summary>
    /// The solution folder that holds the projects; it tells them when it closes.
    /// </summary>
    public interface ICcwSolution
    {
        string SolutionPath { get; }

        event EventHandler SolutionClosing;
    }
}
