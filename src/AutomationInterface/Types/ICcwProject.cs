/*
 * Contract for a project of a solution: its owning solution, three editable names, the
 * IsBuildInCCW flag and Save.
 */
namespace SELDALOR.AutomationInterface.Types
{
    /// <summary>
    /// A project of a solution.
    /// </summary>
    public interface ICcwProject
    {
        ICcwSolution Solution { get; }
        string ProjectName { get; set; }
        string ProjectFolderName { get; set; }
        string ProjectFileName { get; set; }
        bool IsBuildInCCW { get; }

        void Save();
    }
}
