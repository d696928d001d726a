using System;

namespace SELDALOR.AutomationInterface.Types
{
    /// <summary>
    /// Base of the projects of a solution: a project closes with its solution.
    /// </summary>
    public abstract class CcwProjectBase : ICcwProject
    {
        protected CcwProjectBase(ICcwSolution solution, Guid projectGuid)
        {
            Solution = solution;
            ProjectGuid = projectGuid;
            solution.SolutionClosing += (sender, e) => OnSolutionClose();
        }

        public ICcwSolution Solution { get; private set; }

        public Guid ProjectGuid { get; private set; }

        public abstract string ProjectName { get; set; }

        public abstract string ProjectFolderName { get; set; }

        public abstract string ProjectFileName { get; set; }

        public virtual bool IsBuildInCCW
        {
            get { return false; }
        }

        public abstract void Save();

        /// <summary>
        /// Called when the solution closes.
        /// </summary>
        protected virtual void OnSolutionClose()
        {
        }
    }
}
