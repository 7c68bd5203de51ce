using System;
using EA;

namespace Toolbox.Core.Events
{
    /// <summary>
    /// Raised when a repository is opened or closed; IsOpen tells which.
    /// </summary>
    public class ActiveRepositoryChangedEventArgs : EventArgs
    {
        public ActiveRepositoryChangedEventArgs(Repository repository, bool hasVisibleModel)
        {
            Repository = repository;
            IsOpen = hasVisibleModel;
        }

        public Repository Repository { get; }

        public bool IsOpen { get; }
    }
}
