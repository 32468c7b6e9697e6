using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.BaseLib.Security.ComTypes
{
    /// <summary>
    /// Contains rankings for various communication security objectives.
    /// </summary>
    [ComVisible(true)]
    [Description("Contains rankings for various communication security objectives.")]
    [Guid("4221B798-BA7B-419F-BDA3-47B8DEFDC9C7")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_Info))]
    public interface _CommunicationSecurityRanking
    {
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [NotNull, Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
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
        /// <returns>
        /// The exact runtime type of the current instance.
        /// </returns>
        [CanBeNull, Description("Gets the Type of the current instance."), ThrowsNothing]
        Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [CanBeNull, DispId(0), ImplementedThrough(typeof(object), nameof(ToString))]
        string DisplayString {[Description("The display string for the current object.")] get;}

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [NotNull, Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// The authentication ranking of the communication.
        /// </summary>
        Sign Authentication {[Description("The authentication ranking of the communication.")] get; set;}

        /// <summary>
        /// The confidentiality ranking of the communication.
        /// </summary>
        Sign Confidentiality {[Description("The confidentiality ranking of the communication.")] get; set;}

        /// <summary>
        /// The integrity ranking of the communication.
        /// </summary>
        Sign Integrity {[Description("The confidentiality ranking of the communication.")] get; set;}
    }
}
