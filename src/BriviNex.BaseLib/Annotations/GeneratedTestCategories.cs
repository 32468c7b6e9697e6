using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Annotations
{
	/// <summary>
	/// Names of the generated test categories (those given with <see cref="GeneratedTestCategoryAttribute"/>).
	/// </summary>
	[ComVisible(false)]
	public static class GeneratedTestCategories
	{
		/// <summary>OPC UA.</summary>
		public const string OpcUA = "OpcUA";
	}
}
