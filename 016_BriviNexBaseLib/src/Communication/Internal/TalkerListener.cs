using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Communication.Internal
{

#region TalkerListener class

/// <preliminary/>
/// <summary>
/// Base class for objects that both send and receive messages, using a common channel or connection.
/// </summary>
/// <typeparam name="TMessageSend">The type of objects that are sent to the channel.</typeparam>
[ComVisible(false)]
public abstract class TalkerListener<TMessageSend> :
	DisposableObject
{
	/// <summary>
	/// Responds to requests to stop conversation.
	/// </summary>
	[Throws(typeof(ObjectDisposedException))]
	public abstract void Halt();

	/// <summary>
	/// Runs the conversation loop.
	/// </summary>
	/// <remarks>
	/// This method must handle exceptions on its own, because it is invoked from a newly spawned thread.
	/// </remarks>
	[Throws(typeof(ObjectDisposedException))]
	public abstract void Run();

	/// <summary>
	/// Sends the specified message.
	/// </summary>
	/// <param name="buffer">The message to send.</param>
	/// <returns>The resulting exception, if any.</returns>
	[CanBeNull]
	[Throws(typeof(ObjectDisposedException))]
	public abstract Exception Say([NotNull] TMessageSend buffer);
}

#endregion // TalkerListener class

} // namespace BriviNex.BaseLib.Communication.Internal
