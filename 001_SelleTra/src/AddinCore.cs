using Toolbox.Core;
using Toolbox.Core.Interfaces;

namespace SelleTra
{
    /// <summary>
    /// The add-in's core: the Toolbox.Core base that every EA callback forwards to.
    /// </summary>
    public partial class Addin : IToolboxAddin
    {
        private readonly AddinBase _core;
    }
}
