using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections
{
    /// <summary>
    /// Represents event arguments for <see cref="NodeTree{T}"/> events that only get tree root node passed.
    /// </summary>
    /// <typeparam name="T">Type of data of the tree node.</typeparam>
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    // ncrunch: no coverage start
    internal class NodeTreeDataEventArgs<T> : EventArgs
    // ncrunch: no coverage end
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NodeTreeDataEventArgs{T}"/> class.
        /// </summary>
        /// <param name="data">
        /// The <paramref name="data"/>.
        /// </param>
        public NodeTreeDataEventArgs([CanBeNull] T data)
        {
            // Data is not validated. Null is accepted here, unlike the node argument of the
            // sibling event-argument types.
            _data = data;
        }

        /// <summary>
        /// Gets the data of the tree node.
        /// </summary>
        /// <value>
        /// The data of the tree node.
        /// </value>
        [CanBeNull]
        public T Data
        {
            get { return _data; }
        }

        /// <summary>
        /// Because the field is readonly, every handler of one event sees the same Data value.
        /// </summary>
        [CanBeNull]
        private readonly T _data;
    }
}
