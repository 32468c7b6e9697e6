namespace BriviNex.BaseLib.IO.IsolatedStorage {
	#region NamespaceDoc
	/// <summary>
	/// Contains classes that support working with isolated storage.
	/// </summary>
	internal class NamespaceDoc
	{
	}
	#endregion
}
