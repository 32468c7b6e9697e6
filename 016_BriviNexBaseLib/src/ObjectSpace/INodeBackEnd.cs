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
    public interface INodeBackEnd : IDisposable
    {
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
