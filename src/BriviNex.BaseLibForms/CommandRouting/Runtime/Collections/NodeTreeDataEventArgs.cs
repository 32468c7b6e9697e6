using System;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime.Collections
{
    /// <summary>
    ///    Provides data for the events executed during enumeration of <see cref="INodeTree{T}"/>.
    /// </summary>
    /// <category>Helpers</category>
    /// <typeparam name="T">
    ///    Type of value associated with the tree node.
    /// </typeparam>
    internal class NodeTreeDataEventArgs<T> : EventArgs
    {
        /// <summary>
        ///    Data passed into an event.
        /// </summary>
        [CanBeNull]
        private readonly T _data;

        /// <summary>
        ///    Data passed into an event.
        /// </summary>
        [CanBeNull]
        public T Data
        {
            // Returns whatever was stored at construction, which may be null, so handlers must
            // check before use.
            get { return _data; }
        }

        /// <summary>
        ///    Initializes a new instance of the <see cref="NodeTreeDataEventArgs{T}"/> class.
        /// </summary>
        /// <param name="data">
        ///    Data to be passed into the event.
        /// </param>
        public NodeTreeDataEventArgs([CanBeNull] T data)
        {
            // No null check is made here; a null or default value of T is stored as given and
            // passed on unchanged.
            _data = data;
        }
    }
}
