using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{
    /// <summary>
    /// A COM-visible interface corresponding to class <see cref="UAApplicationDiscoveryQuery"/>.
    /// </summary>
    /// <exclude/>
    [ComVisible(true), Description("Specifies an OPC UA application discovery query.")]
    [Guid("A75A9B68-EA3C-4DE5-BD2F-9C272B691E0B")]
    [InterfaceKind(ComInterfaceKind.ClassInterface)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [CLSCompliant(false)]
    [MembersFrom(typeof(_UADiscoveryQuery))]
    public interface _UAApplicationDiscoveryQuery
    {
        /// <summary>
        /// Gets a <see cref="String" /> that represents this <see cref="Object" />.
        /// </summary>
        /// <exclude/>
        /// <returns>String representation of the object.</returns>
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified <see cref="Object" /> is equal to the current <see cref="Object" />.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="Object" /> is equal to the current
        /// <see cref="Object" />; otherwise, <c>false</c>.
        /// </returns>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Returns a hash code for the current <see cref="Object" />.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="Object" />, suitable
        /// for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>Gets the <see cref="Type" /> of the current instance.</summary>
        /// <returns>The exact runtime type of the current instance.</returns>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        new Type GetType();

        /// <summary>
        /// The display string for the current <see cref="Object" />.
        /// </summary>
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        [CanBeNull]
        string DisplayString
        {
            // DispId 0 makes this the default COM member, implemented through ToString.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// Determines whether one element will be returned for each discovery URI.
        /// </summary>
        [PropertyBehavior(true)]
        bool Flat
        {
            [Description("Determines whether one element will be returned for each discovery URI.")]
            get;
            set;
        }
    }
}
