using System.ComponentModel;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.LiveMapping
{
	/// <summary>
	/// Mapped OPC node.
	/// </summary>
	[DisplayName("Common OPC Mapped Node")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class CommonMappedNode : MappedObject
	{
		/// <summary>
		/// OPC Server.
		/// </summary>
		[MetaMember("ServerDescriptor")]
		[DefaultValue(null)]
		[Description("The OPC server involved in the operation.")]
		[DisplayName("Server Descriptor")]
		[JetBrains.Annotations.CanBeNull]
		public ServerDescriptor ServerDescriptor { get; set; }
	}
}
