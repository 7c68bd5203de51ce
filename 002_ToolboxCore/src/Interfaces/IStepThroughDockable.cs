/*
 * Contract for a dockable panel that gets its host, toolbox info and paths through set-only
 * properties, loads configuration, and reacts to string commands.
 */
namespace Toolbox.Core.Interfaces
{
    using System.Collections.Generic;

    public interface IStepThroughDockable
    {
        IStepThroughDockableHost Host { set; }
        IToolboxInfo Toolbox { set; }

        string ConfigPath { set; }

        string ShowExplanationChapter { set; }

        void changeState(string command);

        void LoadConfig();

        void LoadConfig(List<string> models);

        void RefreshDockableGui();
    }
}
