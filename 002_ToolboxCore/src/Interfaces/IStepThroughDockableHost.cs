/*
 * Host side of the pairing. It exposes a title and config path, holds the Dockable, and answers
 * per-item enable, visibility and command requests by name.
 */
namespace Toolbox.Core.Interfaces
{
    public interface IStepThroughDockableHost
    {
        string DockableTitle { get; }
        string DockableConfigPath { get; }
        IStepThroughDockable Dockable { get; set; }
        bool IsItemEnabled(string itemName);
        bool IsItemVisible(string itemName);
        void ExecuteCommand(string command, string parameter);
    }
}
