using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Analysis
{

/// <summary>
/// Information on a <see cref="GenericDiagnostic"/>.
/// </summary>
/// <remarks>
/// This is useful in situations when a <see cref="GenericDiagnostic"/> needs to be passed
/// to an API that accepts only simple types. In special cases, the <see cref="GenericDiagnosticInfo"/> class
/// can also be returned, subclassed or wrapped in another class.
/// </remarks>
[CLSCompliant(true)]
[ComVisible(false)]
public class GenericDiagnosticInfo
{
    /// <summary>
    /// Holds a reference to the diagnostic rather than a copy, so Id and Message are read from it
    /// each time they are requested.
    /// </summary>
    public GenericDiagnosticInfo([NotNull] GenericDiagnostic genericDiagnostic)
    {
        // Checked here so the properties can dereference the field without testing for null.
        Always.RequiresNotNull(genericDiagnostic, nameof(genericDiagnostic));

        _genericDiagnostic = genericDiagnostic;
    }

    /// <summary>
    /// ID.
    /// </summary>
    /// <value>The ID cannot be null.</value>
    [NotNull]
    public string Id => _genericDiagnostic.Descriptor.Id;

    /// <summary>
    /// Message.
    /// </summary>
    /// <value>The message cannot be null.</value>
    [NotNull]
    public string Message => _genericDiagnostic.Message;

    /// <summary>
    /// Hidden from the debugger, because the Id and Message properties already show the useful
    /// parts of it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly GenericDiagnostic _genericDiagnostic;
}

}
