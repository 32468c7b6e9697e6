using BriviNex.EasyOpc;

namespace BriviNex.EasyOpcForms.Tests
{
	/// <summary>
	/// The OPC Classic stand-in servers of stubs/OpcNetApi, reached by URL (a server is created, with the default address
	/// space or areas, when first connected to). Under Mono the .NET API DA client refuses "opcda" (no COM), so DA is
	/// reached over the stand-in's XML-DA factory; A&amp;E has only COM, which the stand-in serves in process.
	/// </summary>
	internal static class ClassicServers
	{
		public static ServerDescriptor Da(string name) => new ServerDescriptor("http://localhost/StandIn/" + name);

		public static ServerDescriptor Ae(string progId) => new ServerDescriptor("opcae://localhost/" + progId);
	}
}
