using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Communication.Internal
{
    /// <summary>
    /// An object that departs from <see cref="ITalker"/> and arrives to <see cref="IListener"/>
    /// </summary>
    /// 
    /// <typeparam name="TMessageSend">
    /// Send message type.
    /// </typeparam>
    [PublicAPI]
    [ComVisible(false)]
    public abstract class TalkerListener<TMessageSend> : DisposableObject
    {
        /// <summary>
        /// Halts (terminates) the object.
        /// </summary>
        /// <exception cref="ObjectDisposedException">
        /// The object has already been disposed.
        /// </exception>
        // Requires NotDisposed
        // Modifies Nothing
        [Throws(typeof(ObjectDisposedException))]
        public abstract void Halt();

        /// <summary>
        /// Runs the object.
        /// </summary>
        /// <exception cref="ObjectDisposedException">
        /// The object has already been disposed.
        /// </exception>
        // Requires NotDisposed
        // Modifies this
        [Throws(typeof(ObjectDisposedException))]
        public abstract void Run();

        /// <summary>
        /// Says (sends) the specified <paramref name="buffer"/>.
        /// </summary>
        /// <param name="buffer">
        /// The buffer to send. Cannot be <c>null</c>.
        /// </param>
        /// <exception cref="ObjectDisposedException">
        /// The object has already been disposed.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="buffer"/> is a <c>null</c> reference (<c>Nothing</c> in Visual Basic).
        /// </exception>
        [CanBeNull]
        [Throws(typeof(ObjectDisposedException))]
        // Requires NotDisposed
        // Requires NotNull    $buffer
        // Modifies Nothing
        public abstract Exception? Say([NotNull] TMessageSend buffer);
    }
}
