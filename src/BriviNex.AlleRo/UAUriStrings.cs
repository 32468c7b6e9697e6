using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// <b>UAUriStrings</b> is a class with constants.
    /// </summary>
	/// <remarks>
	/// <para><b>UAUriStrings</b> class defines some well-known definitions of the OPC-UA URI strings.</para>
	/// </remarks>
	[ComVisible(false)]
	public static class UAUriStrings
	{
		/// <summary>
		/// BriviNex Custom Namespace URI.
		/// </summary>
		public const string CustomNamespace = @"http://brivinex.com/OpcUA/Custom";

		/// <summary>
		/// BriviNex Predefined Namespace URI.
		/// </summary>
		public const string PredefinedNamespace = @"http://brivinex.com/OpcUA/Predefined";

		/// <summary>
		/// BriviNex PubSub Namespace URI.
		/// </summary>
		public const string PubSubNamespace = @"http://brivinex.com/OpcUA/PubSub";

		/// <summary>
		/// Root namespace URI of BriviNex OPC-UA implementation.
		/// </summary>
		public const string RootNamespace = @"http://brivinex.com/OpcUA";
	}
}
