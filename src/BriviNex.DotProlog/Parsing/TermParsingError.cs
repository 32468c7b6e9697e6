using System;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.DotProlog.Parsing;

/// <summary>
/// Term parsing error (often syntax error).
/// </summary>
/// <threadsafety static="false" instance="false" />
/// <preliminary/>
[PublicAPI]
public class TermParsingError : GenericError
{
    /// <summary>
    /// Initializes a new instance of the <see cref="TermParsingError" /> class.
    /// </summary>
    /// <param name="code">Error code identifying the error that has occurred.</param>
    [Obsolete("You should provide a message with each term parsing error.")]
    public TermParsingError([NotNull] Enum code)
        : this(Always.PassThroughNonNull(code), MakeDefaultMessage(code))
    {
    }

    /// <summary>
    /// Initializes this object.
    /// </summary>
    /// <param name="code">Error code identifying the error that has occurred.</param>
    /// <param name="message">Message describing the error.</param>
    public TermParsingError([NotNull] Enum code, [NotNull] [LocalizationRequired] string message)
        : this(Always.PassThroughNonNull(code), Always.PassThroughNonNull(message), null)
    {
    }

    /// <summary>
    /// Initializes this object.
    /// </summary>
    /// <param name="code">Error code identifying the error that has occurred.</param>
    /// <param name="message">Message describing the error.</param>
    /// <param name="innerException">Inner exception.</param>
    public TermParsingError([NotNull] Enum code, [NotNull] [LocalizationRequired] string message, [CanBeNull] Exception innerException)
        : base(Always.PassThroughNonNull(code), Always.PassThroughNonNull(message), innerException)
    {
    }
}
