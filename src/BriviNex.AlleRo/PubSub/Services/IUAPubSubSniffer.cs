using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.PubSub.Services.OperationModel;

namespace BriviNex.EasyOpc.UA.PubSub.Services
{
    /// <summary>
    /// Delegate for <see cref="IUAPubSubSniffer.Capture"/>.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="T:BriviNex.EasyOpc.UA.PubSub.Services.OperationModel.UAPubSubCaptureEventArgs"/> instance containing the event data.</param>
    [ComVisible(false)]
    public delegate void UAPubSubCaptureEventHandler([NotNull] object sender, [NotNull] UAPubSubCaptureEventArgs e);

    /// <summary>
    /// <para>Provides low-level functionality for OPC UA PubSub sniffing.</para>
    /// </summary>
    [ComVisible(false)]
    public interface IUAPubSubSniffer
    {
        /// <summary>Tests for a known capture subscription handle.</summary>
        /// <param name="captureSubscriptionHandle">The capture subscription handle.</param>
        /// <returns><c>true</c> for known capture subscription handle, <c>false</c> otherwise.</returns>
        bool IsKnownCaptureSubscriptionHandle(int captureSubscriptionHandle);

        /// <summary>
        /// Subscribes this component to capture of OPC UA PubSub message.
        /// After that, event <see cref="Capture"/> can be received.
        /// </summary>
        /// <param name="subscribeCaptureArguments">The arguments for subscribing the OPC UA PubSub capture.</param>
        /// <returns>Capture subscription handle.</returns>
        /// <exception cref="T:System.ObjectDisposedException">
        /// At the time this method was called, object has been disposed of.</exception>
        /// <remarks>
        /// <para>At least one <see cref="Capture"/> event handler has to be assigned prior to calling this method, otherwise
        /// an exception occurs.</para>
        /// </remarks>
        int SubscribeCapture([NotNull] UAPubSubSubscribeCaptureArguments subscribeCaptureArguments);

        /// <summary>
        /// Unsubscribes the capture subscription.
        /// </summary>
        /// <param name="captureSubscriptionHandle">The capture subscription handle.</param>
        /// <exception cref="T:System.ObjectDisposedException">
        /// At the time this method was called, object has been disposed of.</exception>
        void UnsubscribeCapture(int captureSubscriptionHandle);

        /// <summary>
        /// Occurs when an OPC UA PubSub message has been captured.
        /// </summary>
        /// <value>An event handler.</value>
        /// <seealso cref="SubscribeCapture"/>
        event UAPubSubCaptureEventHandler Capture;
    }
}
