using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Graphs
{

/// <summary>
/// Supports enumeration over a tree-like structure, with the ability to enumerate a node's child nodes.
/// </summary>
/// <typeparam name="T">
/// The type of objects to enumerate.
/// </typeparam>
#region Example
/// <example>
/// Assuming that the declaration <code>ITreeEnumerator&lt;string&gt; treeStrings;</code> was made, the following shows
/// how to recursively enumerate the structure.
/// <code>
/// public void Traverse(TreeEnumerator&lt;string&gt; treeStrings)
/// {
///     // Input contract
///     System.Diagnostics.Contracts.Contract.Requires(treeStrings != null);
///     while (treeStrings.MoveNext())
///     {
///         string s = treeStrings.Current;
///         // Recursive call
///         Traverse(treeStrings.GetChildEnumerator());
///     }
/// }
/// </code>
/// </example>
#endregion
[ComVisible(false)]
public interface ITreeEnumerator<T> : IEnumerator<T>, IDisposable, IEnumerator
{
    /// <summary>
    /// Returns an enumerator for the child nodes of the current node.
    /// </summary>
    /// <returns>
    /// A new <see cref="ITreeEnumerator"/> object that iterates through the collection of the child nodes of the current node.
    /// If the node is childless, null is returned.
    /// </returns>
    #region Usage Example
    /// <example>
    /// See the <see cref="TreeEnumerator{T}"/> class contents.
    /// </example>
    #endregion
    [CanBeNull]
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    ITreeEnumerator<T> GetChildEnumerator();
}

} // namespace BriviNex.BaseLib.Graphs
