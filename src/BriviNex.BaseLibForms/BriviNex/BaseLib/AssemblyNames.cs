namespace BriviNex.BaseLib
{
	/// <summary>
	/// BriviNex assembly names.
	/// </summary>
#pragma warning disable IDE1006 // Naming Styles - BriviNex uses a different naming style here.
	internal static class AssemblyNames
	{
		/// <summary>
		/// BriviNex.BaseLib assembly name.
		/// </summary>
		public const string BaseLib = "BriviNex.BaseLib, Version=5.63.246.1, Culture=neutral, PublicKeyToken=" +
			PublicKeyTokens.BriviNex2004;

		/// <summary>
		/// BriviNex.BaseLibPresentation.Design assembly name.
		/// </summary>
		public const string BaseLibPresentationDesign = "BriviNex.BaseLibPresentation.Design, Version=5.63.246.1, Culture=neutral, PublicKeyToken=" +
			PublicKeyTokens.BriviNex2004;

		/// <summary>
		/// BriviNex.BaseLibFactory assembly name.
		/// </summary>
		public const string BaseLibFactory = "BriviNex.BaseLibFactory, Version=5.63.246.1, Culture=neutral, PublicKeyToken=" +
			PublicKeyTokens.BriviNexTest2018;

		/// <summary>
		/// BriviNex.BaseLibForms assembly name.
		/// </summary>
		public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.63.246.1, Culture=neutral, PublicKeyToken=" +
			PublicKeyTokens.BriviNex2004;

		/// <summary>
		/// BriviNex.BaseLibPresentation assembly name.
		/// </summary>
		public const string BaseLibPresentation = "BriviNex.BaseLibPresentation, Version=5.63.246.1, Culture=neutral, PublicKeyToken=" +
			PublicKeyTokens.BriviNex2004;

		/// <summary>
		/// BriviNex.BaseLibVSToolbox assembly name.
		/// </summary>
		public const string BaseLibVSToolbox = "BriviNex.BaseLibVSToolbox, Version=5.63.246.1, Culture=neutral, PublicKeyToken=" +
			PublicKeyTokens.BriviNex2004;

		/// <summary>
		/// BriviNex.MqttNet assembly name.
		/// </summary>
		public const string MqttNet = "BriviNex.MqttNet, Version=5.63.246.1, Culture=neutral, PublicKeyToken=" +
			PublicKeyTokens.BriviNex2004;

		/// <summary>
		/// BriviNex.Pcap assembly name.
		/// </summary>
		public const string Pcap = "BriviNex.Pcap, Version=5.63.246.1, Culture=neutral, PublicKeyToken=" +
			PublicKeyTokens.BriviNex2004;

		/// <summary>
		/// BriviNex.UAPubSubJson assembly name.
		/// </summary>
		public const string UAPubSubJson = "BriviNex.UAPubSubJson, Version=5.63.246.1, Culture=neutral, PublicKeyToken=" +
			PublicKeyTokens.BriviNex2004;

		/// <summary>
		/// BriviNex.UnitTestLib assembly name.
		/// </summary>
		public const string UnitTestLib = "BriviNex.UnitTestLib, Version=5.63.246.1, Culture=neutral, PublicKeyToken=" +
			PublicKeyTokens.BriviNexTest2018;
	}
#pragma warning restore IDE1006 // Naming Styles
}
