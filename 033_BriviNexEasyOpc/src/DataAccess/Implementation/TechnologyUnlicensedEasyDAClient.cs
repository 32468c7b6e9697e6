/*
 * Builds a failing client from a set of supported technologies, handed to the base class, and a
 * delegate that produces the inner exception; the base class uses CreateInnerException to get that
 * exception.
 */
using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Internal;

namespace BriviNex.EasyOpc.DataAccess.Implementation;

/// <summary>
/// Failing <see cref="IEasyDAClient"/> events and commands with a "license not valid for technology" exception.
/// </summary>
//
// For internal purposes only.
[InheritTesters(false)]
internal sealed class TechnologyUnlicensedEasyDAClient : FailingEasyDAClient
{
    #region Private Fields

    /// <summary>
    /// Kept rather than a ready-made exception, so each call can produce a new exception object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
    private readonly Func<Exception> _createInnerExceptionFunction;

    #endregion

    #region Constructor

    /// <summary />
    public TechnologyUnlicensedEasyDAClient(OpcTechnologies supportedTechnologies, [NotNull] Func<Exception> createInnerExceptionFunction)
        : base(supportedTechnologies)
    {
        _createInnerExceptionFunction = createInnerExceptionFunction;
    }

    #endregion

    #region Implementation of FailingEasyDAClient

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected override int HandleOffset => 901_000_000;

    protected override Exception CreateInnerException(ServerDescriptor serverDescriptor)
    {
        // The server descriptor is ignored, so every server gets an exception from the same
        // delegate.
        return _createInnerExceptionFunction();
    }

    #endregion
}
