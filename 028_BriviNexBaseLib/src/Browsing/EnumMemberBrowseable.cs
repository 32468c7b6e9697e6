using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// Standard browseable that provides browse methods that allow the user to choose a value from an enumeration type.
    /// </summary>
    /// <typeparam name="TEnum">
    /// Type (of the enumeration type) that acts as generic type parameter.
    /// </typeparam>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class EnumMemberBrowseable<TEnum> : IBrowseable
        where TEnum : struct
    {
        /// <summary>
        /// Browse method that returns no branches nodes and no errors.
        /// </summary>
        /// <param name="parentNode">
        /// <para>Tne browse operation is conducted on a list of children of this parent node.</para>
        /// <para>Can be <see langword="null"/> to signify the root node.</para>
        /// </param>
        /// <param name="nodeFilter">Node filter used to filter browsed leaves.</param>
        /// <param name="branches">
        /// Output parameter that is assigned a reference to a series of branches.
        /// </param>
        /// <param name="exceptions">
        /// Output parameter that is assigned a reference to a series of exceptions.
        /// </param>
        public void BrowseBranches(object parentNode, object nodeFilter,
            out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
        {
            // Enum members are only ever leaves, so there are never branches.
            branches = Enumerable.Empty<object>();
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        /// Method that always raises an <see cref="ArgumentException"/> exception.
        /// </summary>
        public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
        {
            // Enum values are fixed, so nothing can be created; this throws instead of reporting
            // via the out parameter.
            throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
                // ReSharper disable once LocalizableElement
                "Node of type '{0}' cannot be created by this enum member browseable.", type), "type");
        }

        /// <summary>
        /// Method that always returns empty enumerable.
        /// </summary>
        public IEnumerable<Type> GetAddableBranchTypes(object parentNode)
        {
            return Enumerable.Empty<Type>();
        }

        /// <summary>
        /// Method that always returns empty enumerable.
        /// </summary>
        public IEnumerable<Type> GetAddableLeafTypes(object parentNode)
        {
            return Enumerable.Empty<Type>();
        }

        /// <summary>
        /// Determines whether the node has children.
        /// </summary>
        public void HasChildren(object parentNode, out bool parentHasBranches,
            out bool parentHasLeaves, out IEnumerable<Exception> exceptions)
        {
            // Leaves exist exactly when the enum type declares at least one value; an enum with no
            // members gives false.
            parentHasBranches = false;
            Type enumType = typeof(TEnum);
            // Enum.GetValues throws ArgumentException if TEnum is a struct that is not an enum,
            // because the struct constraint alone does not enforce that.
            Array values = Enum.GetValues(enumType);
            parentHasLeaves = values.Length > 0;
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void InvalidateCache(object parentNode)
        {
            // Nothing.
        }

        /// <summary>
        /// IsBranch method that returns always returns <see langword="false"/>.
        /// </summary>
        /// <param name="parentNode">Node to which the node in question belongs.</param>
        /// <param name="node">Node.</param>
        /// <returns><see langword="false"/>.</returns>
        public bool IsBranch(object parentNode, object node)
        {
            // Consistent with BrowseBranches returning nothing.
            return false;
        }

        /// <summary>
        /// IsLeaf method that returns always <see langword="true"/> iff <see paramref="node"/>
        /// is of type <see cref="EnumMemberBrowseNode{TEnum}"/>.
        /// </summary>
        /// <param name="parentNode">Node to which the node in question belongs.</param>
        /// <param name="node">Node.</param>
        /// <returns><see langword="true"/>.</returns>
        public bool IsLeaf(object parentNode, object node)
        {
            // Only nodes of the exact closed generic node type count; raw TEnum values or null
            // give false.
            return node is EnumMemberBrowseNode<TEnum>;
        }

        /// <summary>
        /// Returns <see langword="true"/> iff <see paramref="node"/>
        /// is of type <see cref="EnumMemberBrowseNode{TEnum}"/>.
        /// </summary>
        public bool IsSelectable(object parentNode, object node)
        {
            // Every enum member node can be chosen, which is the purpose of this browseable.
            return node is EnumMemberBrowseNode<TEnum>;
        }

        /// <summary>
        /// Match method that specifies that the nodes are equal according to the <see cref="EnumMemberBrowseNode{TEnum}.Value"/> property.
        /// </summary>
        /// <param name="parentNode">ID of root node (NULL).</param>
        /// <param name="nodeA">Node A.</param>
        /// <param name="nodeB">Node B.</param>
        /// <returns>
        /// <see langword="true"/> iff both are nodes of type <see cref="EnumMemberBrowseNode{TEnum}"/>
        /// and their <see cref="EnumMemberBrowseNode{TEnum}.Value"/> properties are equal.
        /// </returns>
        public bool MatchNode(object parentNode, object nodeA, object nodeB)
        {
            // The as casts turn nodes of any other type, including null, into null, so mismatched
            // nodes fall through to false.
            EnumMemberBrowseNode<TEnum> enumMemberBrowseNodeA = nodeA as EnumMemberBrowseNode<TEnum>;
            EnumMemberBrowseNode<TEnum> enumMemberBrowseNodeB = nodeB as EnumMemberBrowseNode<TEnum>;
            // Both must be enum member nodes; a single null never matches, and neither do two
            // nulls.
            if (enumMemberBrowseNodeA != null && enumMemberBrowseNodeB != null)
            {
                // To make it simple, we use .Equals() instead of using comparer here
                bool enumMemberEquals = enumMemberBrowseNodeA.Value.Equals(enumMemberBrowseNodeB.Value);
                // Equals on a boxed enum compares both type and underlying value.
                return enumMemberEquals;
            }
            // Reached for any non-enum-member node, so such nodes never match even themselves.
            return false;
        }
    }
}
