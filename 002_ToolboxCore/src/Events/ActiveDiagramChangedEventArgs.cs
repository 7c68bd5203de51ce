using EA;

namespace Toolbox.Core.Events
{
    /// <summary>
    /// Raised when a diagram is opened, shown again or closed; IsOpen tells which.
    /// </summary>
    public class ActiveDiagramChangedEventArgs : ActiveRepositoryChangedEventArgs
    {
        public ActiveDiagramChangedEventArgs(Repository repository, Diagram diagram, bool hasVisibleModel)
            : base(repository, hasVisibleModel)
        {
            Diagram = diagram;
        }

        public Diagram Diagram { get; }
    }
}
