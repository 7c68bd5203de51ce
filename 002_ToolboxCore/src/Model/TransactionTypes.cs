namespace Toolbox.Core.Model
{
	/// <summary>
	/// Transaction Types
	/// </summary>
	public enum TransactionTypes
	{
		/// <summary>AddConnection transaction</summary>
		AddConnection,

		/// <summary>RemoveConnection transaction</summary>
		RemoveConnection
	}
}
