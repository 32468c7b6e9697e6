using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ObjectSpace
{
    /// <summary>
    /// Node in the Object Space.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public interface INode
    {
        /// <summary>
        /// Gets the declaration string of the node. This string fully declares the state needed to recreate the node.
        /// </summary>
        /// <value>
        /// The declaration string.
        /// </value>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        string DeclarationString { get; }


        /// <summary>
        /// Gets a value indicating whether this instance is a branch.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is a branch; otherwise, <c>false</c>.
        /// </value>
        bool IsBranch { get; }


        /// <summary>
        /// Gets a value indicating whether this instance is a leaf.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is a leaf; otherwise, <c>false</c>.
        /// </value>
        bool IsLeaf { get; }


        /// <summary>
        /// Gets a value indicating whether this instance is a root node.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is a root node; otherwise, <c>false</c>.
        /// </value>
        bool IsRoot { get; }


        /// <summary>
        /// Gets the name of the node.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        string Name { get; }
    }
}
