/*
 * Declares the COM primary interface that exposes the JSON-specific dataset reader message
 * parameters to COM clients. It covers the standard object members, a display string, cloning, the
 * standard-name member taken from the general dataset reader parameters, and the two JSON content
 * masks. Because the interface derives from IUnknown, clients bind through its vtable, so the
 * member order and the Guid together form its binary contract.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    /// <summary>
    /// The members named by MembersFrom are declared again here instead of being inherited, so each
    /// one gets a vtable slot. Reordering or inserting members shifts the slots that compiled
    /// clients call.
    /// </summary>
    [CLSCompliant(false), ComVisible(true)]
    [Description("Represents JSON message mapping specific dataset reader parameters.")]
    [Guid("1AFA8307-A142-4A4A-91E3-FEB7D2ED9270")]
    [InterfaceKind(ComInterfaceKind.Primary)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_UADataSetReaderMessageParameters))]
    public interface _UAJsonDataSetReaderMessageParameters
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
        /// DispId 0 marks DisplayString as the default member for late-bound callers. It is
        /// declared as implemented through object.ToString, so it returns the same text as
        /// ToString.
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


        // Members from _UADataSetReaderMessageParameters.

        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            [ThrowsNothing]
            get;
            // The setter accepts null and is declared to throw ArgumentException, while the getter
            // is declared never to throw.
            [Throws(typeof(ArgumentException))]
            [param: CanBeNull]
            set;
        }

        // Properties.

        UAJsonDataSetMessageContentMask DataSetMessageContentMask
        {
            [Description("Indicates the optional header fields included in the dataset messages.")]
            get;
            set;
        }

        /// <summary>
        /// The reader carries both the dataset mask and the network message mask, while each JSON
        /// writer interface carries only one of them.
        /// </summary>
        UAJsonNetworkMessageContentMask NetworkMessageContentMask
        {
            [Description("Indicates the optional header fields included in the received network messages.")]
            get;
            set;
        }
    }
}
