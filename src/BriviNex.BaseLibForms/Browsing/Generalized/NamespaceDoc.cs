namespace BriviNex.BaseLib.Forms.Browsing.Generalized
{
	/// <summary>
	/// Namespace BriviNex.BaseLib.Forms.Browsing.Generalized provides base types for the object browsing infrastructure
	/// (browsing UI, object selection dialog, combo box, etc. ).
	/// </summary>
	class NamespaceDoc
  {
  }
}
