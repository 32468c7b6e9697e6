using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.IO.ComTypes;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel.ComTypes
{
    /// <summary>
    /// A specialized OPC UA client object for PubSub.
    /// </summary>
    [CLSCompliant(false)]
    [Description("A specialized OPC UA client object for PubSub.")]
    [Guid("4CF8E5E7-2DFF-4BF7-B3E5-32767D5FCD0B")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [InterfaceKind(ComInterfaceKind.Service)]
    [MembersFrom(typeof(_EasyUASpecializedClient))]
    public interface _EasyUAPublishSubscribeClient
    {
        #region Inherited

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString
        {
            // The description sits on the getter rather than on the property, so tools that read
            // accessor metadata pick it up there. DispId 0 makes this the default member for COM
            // and scripting clients, so evaluating the object without naming a member reads this
            // value. The ImplementedThrough attribute names object.ToString as where the value
            // comes from, so no separate storage is declared for it.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Can be used to distinguish otherwise equal widgets.
        /// </summary>
        [NotNull]
        string CustomReference
        {
            // The description sits on the getter, matching how the other accessors in this
            // interface carry their metadata. The property is declared non-null on read, so
            // scripting callers may use the value directly without a null check.
            [Description("Can be used to distinguish otherwise equal widgets.")]
            get;
            // The setter is annotated to accept null while the property is declared non-null on
            // read. An implementation must therefore turn an assigned null into some non-null
            // value before it is read back. Changing either annotation alone breaks this contract
            // for callers on one side or the other.
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        /// <param name="serviceType">The type of the service object to get.</param>
        [CanBeNull]
        [Description("Gets the service object of the specified type.")]
        [Throws(typeof(ArgumentNullException))]
        object GetService([NotNull] Type serviceType);

        /// <summary>
        /// Gets the service object of the specified type, given by type name.
        /// </summary>
        /// <param name="serviceTypeName">The name of the type of the service object to get.</param>
        [CanBeNull]
        [Description("Gets the service object of the specified type, given by type name.")]
        object GetServiceByName([CanBeNull] string serviceTypeName);

        /// <summary>
        /// Determines whether this instance has the same value as a given other instance.
        /// </summary>
        /// <param name="other">The other instance.</param>
        [Description("Determines whether this instance has the same value as a given other instance.")]
        bool ValueEquals([CanBeNull] object other);

        /// <summary>
        /// The selector of the client object that is used for the specialized client operations.
        /// </summary>
        [CanBeNull]
        EasyUAClientSelector ClientSelector
        {
            // Reading the selector is declared to throw nothing, but it may return null. Callers
            // must therefore handle a missing selector when they read it. The endpoint parameters
            // documented below fall back to this selector when they are null, so this value
            // matters for every call that omits an endpoint.
            [Description("The selector of the client object that is used for the specialized client operations.")]
            [ThrowsNothing]
            get;
            // Assigning null is declared to throw ArgumentNullException, even though reading may
            // still yield null. Once a selector has been set, it can be replaced but never cleared
            // through this setter. Code that wants to reset the selector has no null assignment to
            // rely on.
            [Throws(typeof(ArgumentNullException))]
            set;
        }

        /// <summary>
        /// Determines whether this specialized client has been derived from an OPC UA client object.
        /// </summary>
        bool IsDerived
        {
            // This property is read-only, so whether the client is derived can only be queried
            // from COM, not changed. The description is placed on the getter like the other
            // accessors here, so metadata readers find it in the same place.
            [Description("Determines whether this specialized client has been derived from an OPC UA client object.")]
            get;
        }

        /// <summary>
        /// Returns the client object upon which this specialized client is built.
        /// </summary>
        [Description("Returns the client object upon which this specialized client is built.")]
        [NotNull]
        [Throws(typeof(NotSupportedException))]
        _EasyUAClient AsClient();

        #endregion

        #region Extended

        /// <summary>
        /// Provides a way to load a read-only PubSub configuration in "UABinary" file format
        /// from various sources.
        /// </summary>
        [NotNull]
        _StreamLoader UAEncodedReadOnlyConfigurationLoader
        {
            // COM cannot expose generic types, so this property returns the non-generic
            // _StreamLoader. The .NET interface returns StreamLoader of
            // IUAReadOnlyPubSubConfiguration in the same place. Both members are meant to describe
            // the same UABinary loader, so keep their descriptions aligned.
            [Description("Provides a way to load a read-only PubSub configuration in \"UABinary\" file format from various sources.")]
            get;
        }

        /// <summary>
        /// Provides read-only access to the PubSub configuration provided by an OPC UA server,
        /// either by using the PubSub configuration model,
        /// or optionally by loading it from an OPC UA file object.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint descriptor.
        /// If <c>null</c>, take the value from <see cref="EasyUAClientSelector"/>.</param>
        /// <param name="pubSubConfigurationAccessMethod">The method how to get PubSub configuration.</param>
        /// <returns>The interface to read-only PubSub configuration.</returns>
        /// <exception cref="T:System.ObjectDisposedException">
        /// At the time this method was called, object has been disposed of.</exception>
        /// <exception cref="T:BriviNex.EasyOpc.UA.OperationModel.UAException">There is an error in configuration.</exception>
        [Description("Provides read-only access to the PubSub configuration provided by an OPC UA server, either by using the PubSub configuration model, or optionally by loading it from an OPC UA file object.")]
        [NotNull]
        _UAReadOnlyPubSubConfiguration AccessOrLoadReadOnlyConfiguration([NotNull] object endpointDescriptor, UAPubSubConfigurationAccessMethod pubSubConfigurationAccessMethod);

        /// <summary>
        /// Provides read-only access to PubSub configuration provided by the specified OPC UA server.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint descriptor.
        /// If <c>null</c>, take the value from <see cref="EasyUAClientSelector"/>.</param>
        /// <returns>The interface to read-only PubSub configuration.</returns>
        /// <exception cref="T:System.ObjectDisposedException">
        /// At the time this method was called, object has been disposed of.</exception>
        /// <exception cref="T:BriviNex.EasyOpc.UA.OperationModel.UAException">There is an error in configuration.</exception>
        [Description("Provides read-only access to PubSub configuration provided by the specified OPC UA server.")]
        [NotNull]
        _UAReadOnlyPubSubConfiguration AccessReadOnlyConfiguration([NotNull] object endpointDescriptor);

        /// <summary>
        /// Provides read-only access to PubSub security key service (SKS) provided by the specified OPC UA server.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint descriptor.
        /// If <c>null</c>, take the value from <see cref="EasyUAClientSelector"/>.</param>
        /// <returns>The interface for read-only access.</returns>
        /// <exception cref="T:System.ObjectDisposedException">
        /// At the time this method was called, object has been disposed of.</exception>
        /// <exception cref="T:BriviNex.EasyOpc.UA.OperationModel.UAException">There is an error in configuration.</exception>
        [Description("Provides read-only access to PubSub security key service (SKS) provided by the specified OPC UA server.")]
        [NotNull]
        _UAReadOnlyPubSubSecurityKeyService AccessReadOnlySecurityKeyService([NotNull] object endpointDescriptor);

        /// <summary>
        /// Provides access to PubSub security key service (SKS) provided by the specified OPC UA server.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint descriptor.
        /// If <c>null</c>, take the value from <see cref="EasyUAClientSelector"/>.</param>
        /// <returns>The interface for access.</returns>
        /// <exception cref="T:System.ObjectDisposedException">
        /// At the time this method was called, object has been disposed of.</exception>
        /// <exception cref="T:BriviNex.EasyOpc.UA.OperationModel.UAException">There is an error in configuration.</exception>
        [Description("Provides access to PubSub security key service (SKS) provided by the specified OPC UA server.")]
        [NotNull]
        _UAPubSubSecurityKeyService AccessSecurityKeyService([NotNull] object endpointDescriptor);

        /// <summary>
        /// Gets the publish-subscribe object element in the PubSub information model.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint descriptor.
        /// If <c>null</c>, take the value from <see cref="EasyUAClientSelector"/>.</param>
        /// <returns>The element.</returns>
        /// <exception cref="T:System.ObjectDisposedException">
        /// At the time this method was called, object has been disposed of.</exception>
        /// <exception cref="T:BriviNex.EasyOpc.UA.OperationModel.UAException">There is an error in configuration.</exception>
        [Description("Gets the publish-subscribe object element in the PubSub information model.")]
        [NotNull]
        UAPublishSubscribeElement GetPublishSubscribeElement([NotNull] object endpointDescriptor);

        /// <summary>
        /// Determines whether there is a node representing the PubSub configuration as an OPC UA file object.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint descriptor.
        /// If <c>null</c>, take the value from <see cref="EasyUAClientSelector"/>.</param>
        /// <returns><c>true</c> if it has PubSub configuration model; otherwise, <c>false</c>.</returns>
        /// <exception cref="T:System.ObjectDisposedException">
        /// At the time this method was called, object has been disposed of.</exception>
        /// <exception cref="T:BriviNex.EasyOpc.UA.OperationModel.UAException">There is an error in configuration.</exception>
        [Description("Determines whether there is a node representing the PubSub configuration as an OPC UA file object.")]
        bool HasConfigurationFileNode([NotNull] object endpointDescriptor);

        /// <summary>
        /// Determines whether the specified OPC UA server provides a PubSub configuration model.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint descriptor.
        /// If <c>null</c>, take the value from <see cref="EasyUAClientSelector"/>.</param>
        /// <returns><c>true</c> if it has PubSub configuration model; otherwise, <c>false</c>.</returns>
        /// <exception cref="T:System.ObjectDisposedException">
        /// At the time this method was called, object has been disposed of.</exception>
        /// <exception cref="T:BriviNex.EasyOpc.UA.OperationModel.UAException">There is an error in configuration.</exception>
        [Description("Determines whether the specified OPC UA server provides a PubSub configuration model.")]
        bool HasConfigurationModel([NotNull] object endpointDescriptor);

        /// <summary>
        /// Determines whether the specified OPC UA server provides a PubSub Security Key Service (SKS) model.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint descriptor.
        /// If <c>null</c>, take the value from <see cref="P:BriviNex.EasyOpc.UA.ComTypes._EasyUASpecializedClient.ClientSelector"/>.</param>
        /// <returns><c>true</c> if it has PubSub SKS model; otherwise, <c>false</c>.</returns>
        /// <exception cref="T:System.ObjectDisposedException">
        /// At the time this method was called, object has been disposed of.</exception>
        /// <exception cref="T:BriviNex.EasyOpc.UA.OperationModel.UAException">There is an error in configuration.</exception>
        [Description("Determines whether the specified OPC UA server provides a PubSub Security Key Service (SKS) model.")]
        bool HasSecurityKeyServiceModel([NotNull] object endpointDescriptor);

        /// <summary>
        /// Loads the PubSub configuration from a specified file.
        /// </summary>
        /// <param name="filePathAndName">Path and name of the file to load.</param>
        /// <returns>The interface to read-only PubSub configuration.</returns>
        /// <exception cref="T:System.ObjectDisposedException">
        /// At the time this method was called, object has been disposed of.</exception>
        /// <exception cref="T:BriviNex.BaseLib.FileException">There was a file access error.</exception>
        /// <exception cref="T:BriviNex.EasyOpc.UA.OperationModel.UAException">There is an error in configuration.</exception>
        [Description("Loads the PubSub configuration from a specified file.")]
        [NotNull]
        _UAReadOnlyPubSubConfiguration LoadReadOnlyConfiguration([CanBeNull] string filePathAndName);

        /// <summary>
        /// Loads the PubSub configuration from a well-known OPC UA file object in the information model.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint descriptor.
        /// If <c>null</c>, take the value from <see cref="EasyUAClientSelector"/>.</param>
        /// <returns>The interface to read-only PubSub configuration.</returns>
        /// <exception cref="T:System.ObjectDisposedException">
        /// At the time this method was called, object has been disposed of.</exception>
        /// <exception cref="T:BriviNex.EasyOpc.UA.OperationModel.UAException">There is an error in configuration.</exception>
        [Description("Loads the PubSub configuration from a well-known OPC UA file object in the information model.")]
        [NotNull]
        _UAReadOnlyPubSubConfiguration LoadReadOnlyConfigurationFromFileNode([NotNull] object endpointDescriptor);

        #endregion
    }
}
