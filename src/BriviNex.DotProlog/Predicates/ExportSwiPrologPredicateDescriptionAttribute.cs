namespace BriviNex.DotProlog.Predicates;

using System;

using JetBrains.Annotations;

/// <summary>
/// Marks a built-in predicate class with the SWI-Prolog predicate whose description it follows.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class ExportSwiPrologPredicateDescriptionAttribute : Attribute
{
    /// <summary>
    /// Constructor for a predicate that is not a meta-predicate.
    /// </summary>
    public ExportSwiPrologPredicateDescriptionAttribute([NotNull] string name, int arity) : this(false, name, arity)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="isMetaPredicate">Whether the predicate takes goals as arguments, as once/1 does.</param>
    /// <param name="name">The predicate name.</param>
    /// <param name="arity">The predicate arity.</param>
    public ExportSwiPrologPredicateDescriptionAttribute(bool isMetaPredicate, [NotNull] string name, int arity)
    {
        IsMetaPredicate = isMetaPredicate;
        Name = name;
        Arity = arity;
    }

    public int Arity { get; }

    public bool IsMetaPredicate { get; }

    [NotNull]
    public string Name { get; }
}
