using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Communication
{
    /// <summary>
    /// The object performing the talking and listening function of a <see cref="TalkerListenerMessageChannel{TChannelDescriptor, TMessageReceive, TMessageSend}"/>.
    /// </summary>
    /// <typeparam name="TMessageSend">The type of the message send.</typeparam>
    /// <remarks>
    /// A simple channel to keep typical simple cases simple.
    /// </remarks>
    [ComVisible(false)]
    public abstract class TalkerListener<TMessageSend> :
        DisposableObject
    {
        /// <summary>
        /// Instructs the listener side to stop what it is doing.
        /// </summary>
        /// <remarks>
        /// This method is called when the channel is closed.
        /// </remarks>
        public abstract void Halt();

        /// <summary>
        /// When overridden in a derived class, executes the logic of the listener side.
        /// </summary>
        /// <remarks>
        /// This method is executed on a thread of its own.
        /// </remarks>
        public abstract void Run();

        /// <summary>
        /// Sends a message (aka buffer or packet).
        /// </summary>
        /// <param name="buffer">The buffer to be sent.</param>
        /// <returns>An exception, or null when there was no error.</returns>
        /// <remarks>
        /// This method is executed on the thread that sends the message through the channel.
        /// </remarks>
        [CanBeNull]
        public abstract Exception? Say([NotNull] TMessageSend buffer);
    }
}
