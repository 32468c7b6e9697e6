using JetBrains.Annotations;

// ReSharper disable CheckNamespace
namespace BriviNex.DotProlog.Predicates.LogicAndControl
{
    /// <summary>
    /// Contains Prolog predicates related to logic and control.
    /// </summary>
    [UsedImplicitly]
    // ReSharper disable once InconsistentNaming
    internal class NamespaceDoc
    {
    }
}
