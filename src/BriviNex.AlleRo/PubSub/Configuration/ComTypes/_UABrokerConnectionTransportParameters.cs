using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    /// <summary>
    /// Represents the broker specific transport mapping parameters for the PubSub connection.
    /// </summary>
    [ComVisible(true), CLSCompliant(false)]
    [Description("Represents the broker specific transport mapping parameters for the PubSub connection.")]
    [Guid("03974A3E-6CF1-4C4C-A6EF-6E14D75A4E24")]
    [InterfaceKind(ComInterfaceKind.ComType)]
    [MembersFrom(typeof(_UAConnectionTransportParameters))]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _UABrokerConnectionTransportParameters
    {
        #region Object members

        /// <summary>
        ///   Returns a string that represents the current object.
        /// </summary>
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        ///   Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        ///   Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        ///   Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        ///   The display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString { [Description("The display string for the current object.")] get; }

        #endregion

        #region Properties

        /// <summary>
        ///   A symbolic name of the current parameter combination if it has a standard name.
        ///   Empty otherwise.
        /// </summary>
        /// <exception cref="ArgumentException">
        ///   Cannot set StandardName to given value.
        /// </exception>
        [NotNull]
        string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] [ThrowsNothing] get; [param: CanBeNull, Throws(typeof(ArgumentException))] set; }

        /// <summary>
        ///   Allows the selection of the authentication protocol used by the transport implementation. A URI string.
        /// </summary>
        [NotNull]
        string AuthenticationProfileUriString { [Description("Allows the selection of the authentication protocol used by the transport implementation. A URI string.")] get; [param: CanBeNull] set; }

        /// <summary>
        ///   URI string of the configured key to use for authenticating access to the specified queue.
        /// </summary>
        [NotNull]
        string ResourceUriString { [Description("URI string of the configured key to use for authenticating access to the specified queue.")] get; [param: CanBeNull] set; }

        #endregion

        #region Methods

        /// <summary>
        ///   Creates a new object that is a copy of the current instance.
        /// </summary>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        #endregion
    }
}
