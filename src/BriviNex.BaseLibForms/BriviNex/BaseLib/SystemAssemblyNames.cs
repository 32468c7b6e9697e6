namespace BriviNex.BaseLib
{
	// This file should only be compiled when reference to System.Design.dll is added!

	/// <summary>
	/// Assembly names.
	/// </summary>
#pragma warning disable IDE1006 // Naming Styles - BriviNex uses a different naming style here.
	internal static class SystemAssemblyNames
	{
		/// <summary>
		/// System.Design assembly name.
		/// </summary>
		public const string Design = "System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";

		/// <summary>
		/// System.Drawing assembly name.
		/// </summary>
		public const string Drawing = "System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
	}
#pragma warning restore IDE1006 // Naming Styles
}
