namespace Toolbox.Core.Model
{
	/// <summary>
	/// Stability (development stage) types
	/// </summary>
	public enum StabilityTypes
	{
		/// <summary>First state, the developement is ongoing</summary>
		Alpha,
		/// <summary>Second state, the functionality is there, but there can be bugs/issues</summary>
		Beta,
		/// <summary>The product is stable and without significant issues</summary>
		Stable
	}
}
