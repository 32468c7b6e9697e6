/*
 * Declares the COM primary interface for a PubSub component element. It exposes the object
 * members, a default display string and cloning. It also exposes the custom property dictionary
 * and name copied from the PubSub object element, and it adds an enabled flag. The connection and
 * group element interfaces repeat this same member sequence before adding their own members.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    /// <summary>
    /// The members of the MembersFrom type are redeclared in the same order here, because the
    /// IUnknown vtable only carries members declared in this interface.
    /// </summary>
    [CLSCompliant(false), ComVisible(true)]
    [Description("Represents a PubSub component element in the PubSub configuration.")]
    [Guid("23743679-F5CD-408E-8CCF-4E849341B7EB")]
    [InterfaceKind(ComInterfaceKind.Primary)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_UAPubSubObjectElement))]
    public interface _UAPubSubComponentElement
    {
        // Base members.

        [Description("Returns a string that represents the current object.")]
        [NotNull]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing, CanBeNull]
        Type GetType();

        /// <summary>
        /// DispId 0 makes DisplayString the default member, implemented through object.ToString.
        /// </summary>
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        // Members from _UAPubSubObjectElement.

        [NotNull]
        UAKeyValueDictionary CustomPropertyValueDictionary
        {
            [Description("Specifies additional properties for the configured PubSub object.")]
            get;
            set;
        }

        /// <summary>
        /// Name never returns null, even though its setter accepts null.
        /// </summary>
        [NotNull]
        string Name
        {
            [Description("The name of the PubSub object.")]
            get;
            [param: CanBeNull]
            set;
        }

        // Properties.

        bool Enabled
        {
            // Enabled is the only member this level adds to the object element members.
            [Description("The enabled state of the PubSub component.")]
            get;
            set;
        }
    }
}
