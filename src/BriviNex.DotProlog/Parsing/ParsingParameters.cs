namespace BriviNex.DotProlog.Parsing;

using System.Diagnostics;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.DotProlog.Syntax;

/// <summary>
/// Settings that steer how a term is read: the operators known and what a double-quoted text
/// becomes.
/// </summary>
public class ParsingParameters : IParsingParameters
{
    /// <summary>
    /// Constructor with the standard operator table; double-quoted text reads as a code list, as the
    /// ISO default of the double_quotes flag says.
    /// </summary>
    public ParsingParameters() : this(Syntax.OperatorTable.Standard, DoubleQuotesFlag.Codes)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public ParsingParameters([NotNull] IOperatorTable operatorTable, DoubleQuotesFlag doubleQuotesFlag)
    {
        Always.RequiresNotNull(operatorTable, nameof(operatorTable));

        OperatorTable = operatorTable;
        DoubleQuotesFlag = doubleQuotesFlag;
    }

    /// <summary>
    /// Gets new default parameters on every read.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static ParsingParameters Default => new();

    public DoubleQuotesFlag DoubleQuotesFlag { get; }

    public IOperatorTable OperatorTable { get; }
}
