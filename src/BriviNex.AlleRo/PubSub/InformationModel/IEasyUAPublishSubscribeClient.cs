using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.IO;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService;

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel
{
    /// <summary>
    /// A specialized OPC UA client object for PubSub.
    /// </summary>
    [ComVisible(false)]
    [ExceptionContractAnnotation(true)]
    public interface IEasyUAPublishSubscribeClient : IEasyUASpecializedClient
    {
        /// <summary>
        /// Provides a way to load a read-only PubSub configuration in "UABinary" file format
        /// from various sources.
        /// </summary>
        [Description("Provides a way to load a read-only PubSub configuration in \"UABinary\" file format from various sources.")]
        [NotNull]
        StreamLoader<IUAReadOnlyPubSubConfiguration> UAEncodedReadOnlyConfigurationLoader { [ThrowsNothing] get; }

        /// <summary>
        /// Provides read-only access to PubSub configuration provided by an OPC UA server
        /// via its configuration model.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint descriptor.</param>
        /// <returns>The interface to read-only PubSub configuration.</returns>
        /// <exception cref="T:System.ObjectDisposedException">
        /// At the time this method was called, object has been disposed of.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        IUAReadOnlyPubSubConfiguration AccessReadOnlyConfiguration([NotNull] UAEndpointDescriptor endpointDescriptor);

        /// <summary>
        /// Provides read-only access to PubSub Security Key Service model (SKS) provided by an OPC UA server.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint descriptor.</param>
        /// <returns>The interface for read-only access.</returns>
        /// <exception cref="T:System.ObjectDisposedException">
        /// At the time this method was called, object has been disposed of.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        IUAReadOnlyPubSubSecurityKeyService AccessReadOnlySecurityKeyService([NotNull] UAEndpointDescriptor endpointDescriptor);

        /// <summary>
        /// Provides access to PubSub Security Key Service model (SKS) provided by an OPC UA server.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint descriptor.</param>
        /// <returns>The interface for access.</returns>
        /// <exception cref="T:System.ObjectDisposedException">
        /// At the time this method was called, object has been disposed of.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        IUAPubSubSecurityKeyService AccessSecurityKeyService([NotNull] UAEndpointDescriptor endpointDescriptor);

        /// <summary>
        /// Gets the publish-subscribe object element in the PubSub information model.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint descriptor.</param>
        /// <returns>The element.</returns>
        /// <exception cref="T:System.ObjectDisposedException">
        /// At the time this method was called, object has been disposed of.</exception>
        /// <exception cref="T:BriviNex.EasyOpc.UA.OperationModel.UAException">There is an error in configuration.</exception>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        UAPublishSubscribeElement GetPublishSubscribeElement([NotNull] UAEndpointDescriptor endpointDescriptor);

        /// <summary>
        /// Determines whether the specified OPC UA server provides a PubSub configuration model.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint descriptor.</param>
        /// <returns><c>true</c> if it has PubSub configuration model; otherwise, <c>false</c>.</returns>
        /// <exception cref="T:System.ObjectDisposedException">
        /// At the time this method was called, object has been disposed of.</exception>
        /// <exception cref="T:BriviNex.EasyOpc.UA.OperationModel.UAException">There is an error in configuration.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        bool HasConfigurationModel([NotNull] UAEndpointDescriptor endpointDescriptor);

        /// <summary>
        /// Determines whether the specified OPC UA server provides a PubSub Security Key Service (SKS) model.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint descriptor.</param>
        /// <returns><c>true</c> if it has PubSub SKS model; otherwise, <c>false</c>.</returns>
        /// <exception cref="T:System.ObjectDisposedException">
        /// At the time this method was called, object has been disposed of.</exception>
        /// <exception cref="T:BriviNex.EasyOpc.UA.OperationModel.UAException">There is an error in configuration.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        bool HasSecurityKeyServiceModel([NotNull] UAEndpointDescriptor endpointDescriptor);

    }
}
