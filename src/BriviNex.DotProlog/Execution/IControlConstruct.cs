using System.Collections.Generic;
using JetBrains.Annotations;

namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// A control construct.
    /// </summary>

    public interface IControlConstruct : IProcedure
    {
        /// <summary>
        /// Gets the list of goal argument indexes.
        /// </summary>

        [NotNull]
        IList<int> GoalArgumentIndexes { get; }
    }
}
