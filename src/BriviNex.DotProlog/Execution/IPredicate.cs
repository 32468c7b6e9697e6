namespace BriviNex.DotProlog.Execution;

/// <summary>
/// A predicate: a procedure defined by clauses or built into the engine, as opposed to a control
/// construct.
/// </summary>
public interface IPredicate : IProcedure
{
}
