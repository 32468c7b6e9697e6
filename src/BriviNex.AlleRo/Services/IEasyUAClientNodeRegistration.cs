using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Transformation;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Services.ComTypes;
using BriviNex.EasyOpc.UA.Services.ComTypes.Implementation;

namespace BriviNex.EasyOpc.UA.Services;

/// <summary>
/// Provides methods to control the client-side node registrations.
/// </summary>
/// <include file="docs.xml" path="//Interface[@Name='EasyUAClientNodeRegistration']/Docs/*" />
[ComVisible(false)]
[ComInterface(typeof(_EasyUAClientNodeRegistration))]
[CLSCompliant(true)]
[InterfaceTransformer(typeof(ComEasyUAClientNodeRegistration), null, new[] { typeof(IEasyUAClientNodeRegistration), typeof(_EasyUAClientNodeRegistration) })]
public interface IEasyUAClientNodeRegistration
{
	/// <summary>
	/// Registers the nodes specified by an array of node arguments (endpoint descriptor and node descriptor in each arguments object).
	/// </summary>
	/// <param name="nodeArgumentsArray">
	/// Array of <see cref="UANodeArguments"/> objects. Each element denotes an endpoint descriptor and a node descriptor
	/// describing the node.
	/// </param>
	/// <returns>
	/// Array of registration handles, one for each element of the input array.
	/// </returns>
	/// <include file="docs.xml" path="//Interface[@Name='EasyUAClientNodeRegistration']/Methods/Method[@Name='RegisterMultipleNodes/Docs/*'][count(@Overload)=0]" />
	[Description("Registers the nodes specified by an array of node arguments (endpoint descriptor and node descriptor in each arguments object).")]
#if DESIGN
	[DisplayName("Register Multiple Nodes")]
#endif
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	int[] RegisterMultipleNodes([NotNull, ItemNotNull] UANodeArguments[] nodeArgumentsArray);

	/// <summary>
	/// Unregisters the nodes specified by their registration handles.
	/// </summary>
	/// <param name="handlesToUnregister">
	/// Enumeration specifying registration handles of
	/// the nodes to unregister. They must be handles previously returned from the
	/// <see cref="IEasyUAClientNodeRegistration.RegisterMultipleNodes"/> method.
	/// </param>
	/// <include file="docs.xml" path="//Interface[@Name='EasyUAClientNodeRegistration']/Methods/Method[@Name='UnregisterMultipleNodes/Docs/*'][count(@Overload)=0]" />
	[Description("Unregisters the nodes specified by their registration handles.")]
#if DESIGN
	[DisplayName("Unregister Multiple Nodes")]
#endif
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(ArgumentNullException))]
	void UnregisterMultipleNodes([NotNull] IEnumerable<int> handlesToUnregister);
}
