/*
 * Exposes an add-in's assembly info, owning add-in, step-through dockable host, logger,
 * development stage, technology and reference data paths, and short name.
 */
using Toolbox.Core.Helpers;
using Toolbox.Core.Model;

namespace Toolbox.Core.Interfaces
{
	/// <summary>
	/// Toolbox Info interface
	/// </summary>
	public interface IToolboxInfo
	{
		AssemblyInfo Info { get; set; }

		IToolboxAddin AddIn { get; }

		IStepThroughDockableHost DockableHost { get; }

		Logger Logger { get; set; }

		/// <summary>
		/// Development stage of the add-in: Alpha, Beta or Stable.
		/// </summary>
		StabilityTypes Stability { get; set; }

		string MdgTechnologyPath { get; }

		string ReferenceDataPath { get; }

		string AddinShortName { get; }
	}
}
