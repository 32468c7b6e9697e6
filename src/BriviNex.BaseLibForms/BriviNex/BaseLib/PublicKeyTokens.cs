namespace BriviNex.BaseLib
{
	/// <summary>
	/// Public key tokens.
	/// </summary>
#pragma warning disable IDE1006 // Naming Styles - BriviNex uses a different naming style here.
	internal static class PublicKeyTokens
	{
		/// <summary>
		/// BriviNex 2004 public key token.
		/// </summary>
		public const string BriviNex2004 = "6faddca41dacb409";

		/// <summary>
		/// BriviNexTest2018 public key token.
		/// </summary>
		public const string BriviNexTest2018 = "c45dd07c296c13ff";
	}
#pragma warning restore IDE1006 // Naming Styles
}
