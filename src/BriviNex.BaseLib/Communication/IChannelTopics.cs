using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.BaseLib.Communication
{
    /// <summary>
    /// This interface represents a set of topics associated with a communication channel (<see cref="MessageChannel&lt;TChannelDescriptor,TMessageReceive,TMessageSend&gt;"/>).
    /// </summary>
    [ComVisible(false)]
    public interface IChannelTopics<in TReceiveTopicDescriptor, in TSendTopicDescriptor>
    {
        /// <summary>
        /// Fires when the status of a receive topic changes.
        /// </summary>
        event ValueEventHandler ReceiveTopicStatusChanged;


        /// <summary>
        /// Fires when the status of a send topic changes.
        /// </summary>
        event ValueEventHandler SendTopicStatusChanged;


        /// <summary>
        /// Determines whether the message channel supports receiving messages in topics.
        /// </summary>
        bool CanReceive { get; }


        /// <summary>
        /// Determines whether the message channel supports sending messages in topics.
        /// </summary>
        bool CanSend { get; }


        /// <summary>
        /// Closes the specified receive topic.
        /// </summary>
        /// <param name="receiveTopicHandle">The receive topic handle.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="receiveTopicHandle"/> is a null reference (<c>Nothing</c> in Visual Basic).</exception>
        void CloseReceiveTopic([NotNull] object receiveTopicHandle);


        /// <summary>
        /// Closes the specified send topic.
        /// </summary>
        /// <param name="sendTopicHandle">The send topic handle.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="sendTopicHandle"/> is a null reference (<c>Nothing</c> in Visual Basic).</exception>
        void CloseSendTopic([NotNull] object sendTopicHandle);


        /// <summary>
        /// Opens a new receive topic that will share the channel.
        /// </summary>
        /// <param name="receiveTopicDescriptor">The receive topic descriptor.</param>
        /// <param name="state">An optional asynchronous state.</param>
        /// <returns>
        /// Handle of the newly opened topic.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="receiveTopicDescriptor"/> is a null reference (<c>Nothing</c> in Visual Basic).</exception>
        [NotNull]
        object OpenReceiveTopic([NotNull] TReceiveTopicDescriptor receiveTopicDescriptor, [CanBeNull] object? state);


        /// <summary>
        /// Opens a new send topic that will share the channel.
        /// </summary>
        /// <param name="sendTopicDescriptor">The send topic descriptor.</param>
        /// <param name="state">An optional asynchronous state.</param>
        /// <returns>
        /// Handle of the newly opened topic.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="sendTopicDescriptor"/> is a null reference (<c>Nothing</c> in Visual Basic).</exception>
        [NotNull]
        object OpenSendTopic([NotNull] TSendTopicDescriptor sendTopicDescriptor, [CanBeNull] object? state);
    }
}
