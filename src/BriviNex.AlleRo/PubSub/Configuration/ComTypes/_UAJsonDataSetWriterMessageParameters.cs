/*
 * Declares the COM primary interface for the JSON-specific parameters of a dataset writer. It
 * combines the object members, a default display string, cloning and the standard name copied from
 * the general dataset writer parameters with a single JSON dataset message content mask. COM
 * clients reach these members through the IUnknown vtable, in the order they are declared.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    /// <summary>
    /// Members from the type named by MembersFrom are redeclared here instead of inherited, so they
    /// occupy vtable slots. The Guid and the member order must stay fixed for clients that were
    /// compiled against them.
    /// </summary>
    [CLSCompliant(false), ComVisible(true)]
    [Description("Represents JSON dataset message mapping specific dataset writer parameters.")]
    [Guid("001D188D-67A3-4BE3-82FC-9EE06DF4E527")]
    [InterfaceKind(ComInterfaceKind.Primary)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_UADataSetWriterMessageParameters))]
    public interface _UAJsonDataSetWriterMessageParameters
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
        /// DispId 0 makes this property the default member. It is declared to be implemented
        /// through object.ToString.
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


        // Members from _UADataSetWriterMessageParameters.

        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            [ThrowsNothing]
            get;
            // A null value is allowed by the setter's annotation, and the setter lists
            // ArgumentException as a possible exception.
            [Throws(typeof(ArgumentException))]
            [param: CanBeNull]
            set;
        }

        // Properties.

        UAJsonDataSetMessageContentMask DataSetMessageContentMask
        {
            // This is the only JSON-specific property on the writer. The network message mask is
            // set on the writer group interface instead.
            [Description("Defines the flags for the content of the dataset message header.")]
            get;
            set;
        }
    }
}
