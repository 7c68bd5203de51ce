using Framework.Attributes;

namespace Toolbox.Core.Model
{
	/// <summary>
	/// TransformationWizards
	/// </summary>
	public enum TransformationWizards
	{
		/// <summary>None</summary>
		None,
		/// <summary>Functional Architecture Structure</summary>
		[ReferenceData(@"Configurations\fas.smd")]
		FAS
	}
}
