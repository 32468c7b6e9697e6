using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Transformation;
using BriviNex.EasyOpc.UA.Services.ComTypes;
using BriviNex.EasyOpc.UA.Services.ComTypes.Implementation;

namespace BriviNex.EasyOpc.UA.Services;

/// <summary>
/// Provides methods to control the OPC UA client connections to the server.
/// </summary>
/// <include file="docs.xml" path="//Interface[@Name='EasyUAClientConnectionControl']/Docs/*" />
/// <example>
/// This C# example demonstrates basic connection monitoring.
/// <code source="..\..\Examples\Classic.Net\ClientConnectionMonitoring\ClientConnectionMonitoring\Program.cs" region="Section01" lang="cs" />
/// </example>
/// <example>
/// This Visual Basic example demonstrates basic connection monitoring.
/// <code source="..\..\Examples\Classic.Net\ClientConnectionMonitoring\VBClientConnectionMonitoring\Module1.vb" region="Section01" lang="vbnet" />
/// </example>
[ComVisible(false)]
[ComInterface(typeof(_EasyUAClientConnectionControl))]
[Description("Provides methods to control the OPC UA client connections to the server.")]
[CLSCompliant(true)]
[InterfaceTransformer(typeof(ComEasyUAClientConnectionControl), null, new[] { typeof(IEasyUAClientConnectionControl), typeof(_EasyUAClientConnectionControl) })]
public interface IEasyUAClientConnectionControl
{
	/// <summary>
	/// Locks a connection to the specified endpoint descriptor.
	/// </summary>
	/// <param name="endpointDescriptor">Endpoint descriptor for the connection to be locked.</param>
	/// <returns>
	/// Handle to be used to close the connection while the lock is not needed
	/// and to unlock the connection back again.
	/// </returns>
	/// <include file="docs.xml" path="//Interface[@Name='EasyUAClientConnectionControl']/Methods/Method[@Name='LockConnection/Docs/*'][count(@Overload)=0]" />
	[Description("Locks a connection to the specified endpoint descriptor.")]
#if DESIGN
	[DisplayName("Lock Connection")]
#endif
	[Throws(typeof(ArgumentNullException))]
	int LockConnection([NotNull] UAEndpointDescriptor endpointDescriptor);

	/// <summary>
	/// Unlocks a connection.
	/// </summary>
	/// <param name="lockHandle">
	/// Handle in a form previously returned by the
	/// <see cref="IEasyUAClientConnectionControl.LockConnection"/> method.
	/// </param>
	/// <include file="docs.xml" path="//Interface[@Name='EasyUAClientConnectionControl']/Methods/Method[@Name='UnlockConnection/Docs/*'][count(@Overload)=0]" />
	[Description("Unlocks a connection.")]
#if DESIGN
	[DisplayName("Unlock Connection")]
#endif
	[Throws(typeof(ArgumentException))]
	void UnlockConnection(int lockHandle);
}
