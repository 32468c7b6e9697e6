using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Internal
{

/// <summary>
/// Implements <see cref="IEasyDAClient"/> interface as a failing client, for technologies that are not licensed.
/// The exceptions in the results wrap inner exceptions created by a supplied function.
/// </summary>
[ComVisible(false)]
[InheritTesters(false)]
public sealed class TechnologyUnlicensedEasyDAClient : FailingEasyDAClient
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="supportedTechnologies">The technologies to support.</param>
	/// <param name="createInnerExceptionFunction">Function to create exceptions to wrap in the results of the client calls, as an inner exception.</param>
	public TechnologyUnlicensedEasyDAClient(OpcTechnologies supportedTechnologies, [NotNull] Func<Exception> createInnerExceptionFunction) : base(supportedTechnologies)
	{
		// The function is called once for every exception created, so it must return a fresh
		// exception each time.
		Always.RequiresNotNull(createInnerExceptionFunction, nameof(createInnerExceptionFunction));
		_createInnerExceptionFunction = createInnerExceptionFunction;
	}

	/// <summary>Offset to add to all item subscription handles</summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected override int HandleOffset => 901000000;

	/// <summary>
	/// Creates inner exception object.
	/// </summary>
	protected override Exception CreateInnerException(ServerDescriptor serverDescriptor)
	{
		// serverDescriptor is ignored; every server gets the same kind of inner exception.
		return _createInnerExceptionFunction();
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly Func<Exception> _createInnerExceptionFunction;
}

}
