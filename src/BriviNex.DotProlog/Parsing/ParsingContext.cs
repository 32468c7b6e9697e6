namespace BriviNex.DotProlog.Parsing;

using System.Collections.Generic;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.DotProlog.Terms;

/// <summary>
/// The variables met while one term is read: by name, in order of appearance, and the names seen
/// only once so far (singletons).
/// </summary>
public class ParsingContext
{
    /// <summary>
    /// Gets the named variables that have occurred exactly once so far.
    /// </summary>
    [NotNull, ElementsNotNull]
    public IDictionary<string, Variable> SingletonDictionary { get; } = new Dictionary<string, Variable>();

    /// <summary>
    /// Gets every variable occurrence, in the order read (anonymous ones included).
    /// </summary>
    [NotNull, ItemNotNull]
    public IList<Variable> VariableList { get; } = new List<Variable>();

    /// <summary>
    /// Gets the named variables by name; each name maps to one variable within the term.
    /// </summary>
    [NotNull, ElementsNotNull]
    public IDictionary<string, Variable> VariableNameDictionary { get; } = new Dictionary<string, Variable>();
}
