using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Timing;

namespace BriviNex.BaseLib.Communication.Internal
{

#region TalkerListenerMessageChannel abstract class

/// <preliminary/>
/// <summary>
/// Base class for objects that both receive messages and send messages through a channel.
/// </summary>
/// <typeparam name="TChannelDescriptor">The type of objects that describe the physical channel.</typeparam>
/// <typeparam name="TMessageReceive">The type of messages sent from the server.</typeparam>
/// <typeparam name="TMessageSend">The type of messages sent to the server.</typeparam>
[ComVisible(false)]
public abstract class TalkerListenerMessageChannel<TChannelDescriptor, TMessageReceive, TMessageSend> :
	MessageChannelBase<TChannelDescriptor, TMessageReceive, TMessageSend>
	where TChannelDescriptor : MessageChannelDescriptor
{
	#region Private fields

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[CanBeNull]
	private TalkerListener<TMessageSend> _talkerListener;

	#endregion // Private fields

	#region Protected methods

	/// <summary>
	/// Creates a new instance of the <see cref="TalkerListener{TMessageSend}"/> specific class, that
	/// can be used as a <see cref="TalkerListener{TMessageSend}"/> object.
	/// </summary>
	/// <returns>An instance of a class that can be used as a <see cref="TalkerListener{TMessageSend}"/> object.</returns>
	[NotNull]
	protected abstract TalkerListener<TMessageSend> NewTalkerListener();

	#endregion // Protected methods

	#region Construction and destruction

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="channelDescriptor">
	/// A descriptor of a physical channel.
	/// </param>
	/// <param name="timing">
	/// An instance of a class that implements <see cref="ITiming"/> interface, which can be
	/// considered physically existing (or real) and correct.
	/// </param>
	/// <param name="systemClock">
	/// An instance of a class that implements <see cref="ISystemClock"/> interface, which can be
	/// considered physically existing (or real) and correct.
	/// </param>
	/// <param name="serviceProvider">
	/// An object responsible for providing services required by this message channel.
	/// This is commonly used for integration with another code or environment.
	/// </param>
	protected TalkerListenerMessageChannel([NotNull] TChannelDescriptor channelDescriptor,
		[NotNull] ITiming timing, [NotNull] ISystemClock systemClock, [NotNull] IServiceProvider serviceProvider) :
		base(Always.PassThroughNonNull(channelDescriptor, nameof(channelDescriptor)),
			Always.PassThroughNonNull(timing, nameof(timing)), Always.PassThroughNonNull(systemClock, nameof(systemClock)),
			Always.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
	{
	}

	#endregion // Construction and destruction

	#region Public properties

	/// <summary>
	/// Indicates whether the message channel has already been started, i.e. the channel is open.
	/// </summary>
	public bool IsStarted
	{
		// Being started means a talker-listener exists. The field is set in Open and cleared in
		// Close.
		get { return _talkerListener != null; }
	}

	#endregion // Public properties

	#region Public methods

	/// <summary>
	/// Closes the message channel.
	/// </summary>
	public override void Close()
	{
		// Close is allowed only while a talker-listener exists, so a second Close throws before
		// touching anything.
		Always.RequiresState(IsStarted);

		// Halt comes before Dispose, which lets the conversation loop on its background thread
		// stop before its resources are released. The field is cleared afterwards so IsStarted
		// turns false and a later Open can make a new talker-listener.
		_talkerListener.Halt();
		_talkerListener.Dispose();
		_talkerListener = null;

		base.Close();
	}

	/// <summary>
	/// Opens the message channel.
	/// </summary>
	public override void Open()
	{
		Always.RequiresState(!IsStarted);

		// The base channel opens before the talker-listener is created, so that anything it needs
		// from the base is ready first.
		base.Open();

		_talkerListener = CreateTalkerListener();

		// Run runs on its own thread and has to handle its own exceptions. An exception it does
		// not catch would end the thread outside any caller.
		var thread = ThreadFactory.Instance.Create(_talkerListener.Run);
		// A background thread does not keep the process alive, so an application can exit even if
		// Halt was never called.
		thread.IsBackground = true;
		thread.Name = ThreadUtilities.FormatSpawnedThreadName(Thread.CurrentThread, $"{nameof(BriviNex)}.{nameof(TalkerListener<TMessageSend>)}.{nameof(TalkerListener<TMessageSend>.Run)}");
		thread.Start();
	}

	/// <summary>
	/// Sends the specified message.
	/// </summary>
	/// <param name="message">A message.</param>
	/// <returns>The resulting exception, if any.</returns>
	public override Exception SendMessage(TMessageSend message)
	{
		Always.RequiresNotNull(message, nameof(message));
		// Only a started channel can send, since Say needs the live talker-listener. Calling this
		// before Open or after Close throws.
		Always.RequiresState(IsStarted);

		return _talkerListener.Say(message);
	}

	#endregion // Public methods

	#region Protected methods

	/// <summary>
	/// Performs further setup of the specified newly created <see cref="TalkerListener{TMessageSend}"/>.
	/// </summary>
	/// <param name="talkerListener">The <see cref="TalkerListener{TMessageSend}"/> instance to set up.</param>
	/// <remarks>
	/// This <see cref="SetupTalkerListener"/> method is invoked on a <see cref="TalkerListener{TMessageSend}"/> object
	/// that has been just created (through <see cref="NewTalkerListener"/>),
	/// but has not yet been started. It gives its descendants a chance to set up certain properties of the object that
	/// need to be set up before it is started.
	/// </remarks>
	protected virtual void SetupTalkerListener([NotNull] TalkerListener<TMessageSend> talkerListener)
	{
		Always.RequiresNotNull(talkerListener, nameof(talkerListener));
	}

	#endregion // Protected methods

	#region Private methods

	[NotNull]
	private TalkerListener<TMessageSend> CreateTalkerListener()
	{
		// NewTalkerListener must not return null. SetupTalkerListener checks this and throws if it
		// does.
		var talkerListener = NewTalkerListener();
		// Setup runs before the thread starts, so any properties a subclass sets are in place when
		// Run begins.
		SetupTalkerListener(talkerListener);
		return talkerListener;
	}

	#endregion // Private methods
}

#endregion // TalkerListenerMessageChannel abstract class

} // namespace BriviNex.BaseLib.Communication.Internal
