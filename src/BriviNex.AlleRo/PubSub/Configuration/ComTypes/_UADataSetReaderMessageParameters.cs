using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    /// <summary>
    /// Represents message mapping specific dataset reader parameters.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("An abstract base type for message mapping specific dataset reader parameters.")]
    [Guid("C31CF355-AAB9-4CFB-B9DC-D79266DF4D37")]
    [InterfaceKind(ComInterfaceKind.InterfaceIsIUnknown)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    public interface _UADataSetReaderMessageParameters
    {
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull]object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// Gets the display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(Object.ToString))]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// Gets the message mapping URI
        /// (should be <c>http://opcfoundation.org/UA-Profile/PubSub-JSON</c>, <c>http://opcfoundation.org/UA-Profile/PubSub-UADP</c>, or <c>http://opcfoundation.org/UA-Profile/PubSub-XML</c>.)
        /// </summary>
        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise."), ThrowsNothing]
            get;
            [param: CanBeNull]
            [Throws(typeof(ArgumentException))]
            set;
        }
    }
}
