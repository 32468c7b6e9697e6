using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Syntax
{
    /// <summary>
    /// Defines the interface for an operator table type.
    /// </summary>
    public interface IOperatorTable : IEnumerable<Operator>
    {
        /// <summary>
        /// Adds an operator defined by <see cref="Operator"/> object to the table.
        /// </summary>
        /// <param name="operator">
        /// The operator to add.
        /// </param>
        void Add([NotNull] Operator @operator);

        /// <summary>
        /// Finds an <see cref="Operator"/> in the table.
        /// </summary>
        /// <param name="operatorClass">
        /// The class (prefix, postfix, or infix) of the operator to find.
        /// </param>
        /// <param name="name">
        /// The name of the operator to find.
        /// </param>
        /// <returns>
        /// The <see cref="Operator"/> found, or <see langword="null"/> if not found.
        /// </returns>
        [CanBeNull]
        Operator Find(OperatorClass operatorClass, [NotNull] Atom name);
    }
}
