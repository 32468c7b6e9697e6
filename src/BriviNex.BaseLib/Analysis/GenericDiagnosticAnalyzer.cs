using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Analysis
{

/// <summary>Base class for analyzing an object or value, to check for problems associated with the object or value.
/// </summary>
/// <threadsafety static="true" instance="true"/>
/// <exceptionmodel>
///   <usesAnnotations/>
///   <revalidation mode="hostCode"/>
/// </exceptionmodel>
[CLSCompliant(true)]
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
public abstract class GenericDiagnosticAnalyzer
{
    /// <summary>
    /// Supported diagnostics.
    /// </summary>
    /// <value>The list of supported diagnostics.</value>
    /// <remarks>
    /// See <see cref="Microsoft.CodeAnalysis.Diagnostics.DiagnosticAnalyzer.SupportedDiagnostics"/>.
    /// </remarks>
    /// <threadsafety static="true" instance="true"/>
    /// <exceptionmodel>
    ///   <usesAnnotations/>
    ///   <revalidation mode="hostCode"/>
    /// </exceptionmodel>
    [ItemNotNull]
    [NotNull]
    [ThrowsNothing]
    public abstract System.Collections.Generic.IReadOnlyList<GenericDiagnosticDescriptor> SupportedDiagnostics { get; }

    /// <summary>Initializes an instance of the <see cref="GenericDiagnosticAnalyzer"/> class.
    /// </summary>
    [ThrowsNothing]
    protected GenericDiagnosticAnalyzer()
        : base()
    {
    }
}

}
