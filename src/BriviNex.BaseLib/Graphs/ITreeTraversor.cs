using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Graphs
{
    /// <summary>
    /// Represents a generic tree traversor.
    /// </summary>
    /// <typeparam name="T">Generic type parameter.</typeparam>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    public interface ITreeTraversor<T> : IEnumerator<T>
    {
        /// <summary>
        /// Returns a new tree enumerator enumerating children of the current node.
        /// </summary>
        /// <returns>
        /// Returns a new tree enumerator enumerating children of the current node or <i>null</i>
        /// when the enumerator does not support children.
        /// </returns>
        [CanBeNull]
        ITreeTraversor<T> GetChildTraversor();
    }
}
