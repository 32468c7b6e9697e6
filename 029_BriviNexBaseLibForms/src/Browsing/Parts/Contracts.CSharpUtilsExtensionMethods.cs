/*
 * Requires a non-null object before resetting its properties, then returns the int default.
 */
namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
	using JetBrains.Annotations;

	using BriviNex.BaseLib.Diagnostics.Contracts;

	internal static class CSharpUtilsExtensionMethods
	{
		public static int ResetPropertiesUsingDefaultAttributes([NotNull] object o, bool initInheritedProperties)
		{
			ContractUtils.RequiresNotNull(o, "o");
            return default;
		}
	}
}
