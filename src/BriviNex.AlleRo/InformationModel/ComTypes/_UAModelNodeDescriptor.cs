using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.InformationModel.ComTypes
{
    #region Ancillary interface declarations

    /// <summary>
    /// Interface of <see cref="UAModelNodeDescriptor"/>.
    /// </summary>
    /// <remarks><note type="inherit">When inheriting, please document only differences from the base type.</note></remarks>
    [CLSCompliant(false), ComVisible(true), Guid("44FDAC9F-DE45-452B-BF72-AD1F9D5D6428"),
    InterfaceKind(ComInterfaceKind.DispatchInterface), InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
    [Description("Identifies a node in OPC UA information model.")]
    public interface _UAModelNodeDescriptor
    {
        #region General methods

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>String that represents the current object.</returns>
        [NotNull, Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"></see> to compare with the current object.</param>
        /// <returns>true if the specified <see cref="T:System.Object"></see> is equal to the current object; otherwise, false.</returns>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        /// <returns>Hash code for the current object.</returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the <see cref="T:System.Type"></see> of the current instance.
        /// </summary>
        /// <returns>The exact runtime type of the current instance.</returns>
        [ThrowsNothing, CanBeNull, Description("Gets the Type of the current instance.")]
        System.Type GetType();

        #endregion

        #region Public properties

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0), ImplementedThrough(typeof(object), nameof(object.ToString)), CanBeNull]
        string DisplayString
        {
            // DispId 0 makes this the COM default member, implemented through object.ToString.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// The endpoint descriptor of the model node.
        /// </summary>
        [NotNull]
        [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        UAEndpointDescriptor EndpointDescriptor
        {
            // Null is rejected with ArgumentNullException; an unset endpoint is represented by a
            // descriptor object rather than by null.
            [Description("The endpoint descriptor of the model node.")]
            get;
            set;
        }

        /// <summary>
        /// Determines whether the model node descriptor is null, i.e. specifies neither endpoint descriptor nor node descriptor.
        /// </summary>
        bool IsNull
        {
            // True only when neither the endpoint descriptor nor the node descriptor specifies
            // anything.
            [Description("Determines whether the model node descriptor is null, i.e. specifies neither endpoint descriptor nor node descriptor.")]
            get;
        }

        /// <summary>
        /// The node descriptor of the model node.
        /// </summary>
        [NotNull]
        [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        UANodeDescriptor NodeDescriptor
        {
            // Null is rejected with ArgumentNullException, in the same way as EndpointDescriptor.
            [Description("The node descriptor of the model node.")]
            get;
            set;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// Creates a copy of the model node descriptor with an absolute node descriptor.
        /// </summary>
        /// <returns>A model node descriptor with an absolute node descriptor.</returns>
        [Description("Creates a copy of the model node descriptor with an absolute node descriptor.")]
        [NotNull]
        UAModelNodeDescriptor ToAbsolute();

        #endregion
    }

    #endregion
}
