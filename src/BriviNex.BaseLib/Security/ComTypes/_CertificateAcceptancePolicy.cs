using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Security.ComTypes
{
    /// <summary>
    /// Contains parameters that determine which certificates are accepted.
    /// </summary>
    [ComVisible(true)]
    [Description("Contains parameters that determine which certificates are accepted.")]
    [Guid("3C0D5A8E-6B1F-4E27-9A4D-0F5B2E7C91A6")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _CertificateAcceptancePolicy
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
        [NotNull, Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// Determines whether any certificate is accepted.
        /// </summary>
        bool AcceptAnyCertificate {[Description("Determines whether any certificate is accepted.")] get; set;}
    }
}
