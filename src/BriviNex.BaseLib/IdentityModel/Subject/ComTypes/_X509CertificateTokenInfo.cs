using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Security;

namespace BriviNex.BaseLib.IdentityModel.Subject.ComTypes
{
#pragma warning disable 1591 // disable "Missing XML comment for publicly visible type or member"

#if (BRIVINEX_UNITTESTLIB)
#else
    [CLSCompliant(false)]
    [ComVisible(true), Guid("ECC7A2FB-7AF9-4736-ABB1-84D6E7DAD05A")]
    [Annotations.InterfaceKind(Annotations.ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Annotations.MembersFrom(typeof(_TokenInfo))]
    [Description("A token info represented by an X.509 certificate.")]
    public interface _X509CertificateTokenInfo
    {
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        String ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        Boolean Equals([CanBeNull] Object obj);

        [Description("Returns a hash code for the current object.")]
        Int32 GetHashCode();

        [CanBeNull]
        [Annotations.ThrowsNothing]
        [Description("Gets the Type of the current instance.")]
        Type GetType();

        [DispId(0), CanBeNull]
        [Annotations.ImplementedThrough(typeof(Object), nameof(ToString))]
        String DisplayString { [Description("The display string for the current object.")] get; }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        Object Clone();

        [NotNull]
        String StandardName
        {
            [Description(@"A symbolic name of the current parameter combination if it has a standard name. "
                + "Empty otherwise.")]
            [Annotations.ThrowsNothing]
            get;
            [CanBeNull]
            [Annotations.Throws(typeof(ArgumentException))]
            set;
        }

        Boolean IsAnonymous { [Description("Determines whether this token represents an anonymous user token.")] get; }

        Boolean IsConfigured { [Description("Determines whether the token info is (sufficiently) configured.")] get; }

        [DisplayName("Token Profile URI String")]
        [NotNull]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        String TokenProfileUriString { [Description(@"The URI string of a token profile of this token info.")] get; }

        [Description("Deconfigures the token info.")]
        void Deconfigure();

        [Description("Determines whether this token info can be used with a given token info policy.")]
        Boolean IsApplicable([NotNull] Object tokenInfoPolicy);

        [NotNull]
        CertificateQuery CertificateQuery { [Description("The criteria for supplying the certificate.")] get; set; }

        Boolean IsNull { [Description("Determines whether the token info is a null token info.")] get; }

        [NotNull]
        [Description("Creates a X.509 certificate from the information configured in the token info.")]
        OperationModel.ValueResult LoadCertificate();
    }

#endif // BRIVINEX_UNITTESTLIB
}
