namespace Toolbox.Core.Helpers
{
    using System;

    /// <summary>
    /// Command built from a step-through item: executing it hands the command itself, with its
    /// CommandString and CommandParam, to the action.
    /// </summary>
    public class ProxyCommand : DelegateCommand
    {
        public ProxyCommand(Action<object> action) : base(action)
        {
        }

        public string CommandString { get; set; }

        public string CommandParam { get; set; }

        public override void Execute(object parameter)
        {
            base.Execute(this);
        }
    }
}
