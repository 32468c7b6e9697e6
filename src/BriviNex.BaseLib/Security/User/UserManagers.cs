#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Security.Subject;
using BriviNex.BaseLib.Security.User.Extensions;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.BaseLib.Security.User;

/// <summary>
/// Contains multiple user managers for different authentication methods.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Description("Contains multiple user managers for different authentication methods.")]
[Designable(true)]
[DisplayName("User Managers")]
[ExceptionContractAnnotation]
[ExceptionContractVerification]
public class UserManagers : Info
{
    /// <summary>
    /// Anonymous user manager.
    /// </summary>
    [CanBeNull]
    [DefaultValue(null)]
    [Description("Gets or sets the anonymous user manager.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DisplayName("Anonymous")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [PropertyBehavior(true)]
    [ThrowsNothing]
    public IAnonymousUserManager Anonymous { get; set; }

    /// <summary>
    /// The name-and-password user manager.
    /// </summary>
    [CanBeNull]
    [DefaultValue(null)]
    [Description("Gets or sets the name and password user manager.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DisplayName("Name And Password")]
    [PropertyBehavior(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ThrowsNothing]
    public INameAndPasswordUserManager? NameAndPassword
    {
        // Both NameAndPassword and ReadOnlyNameAndPassword read this one field. The getter returns
        // null when the stored manager implements only the read-only interface.
        get => ReadOnlyNameAndPassword as INameAndPasswordUserManager;

        // Setting this replaces ReadOnlyNameAndPassword, and null clears it. Setting
        // ReadOnlyNameAndPassword changes what this property returns.
        set => ReadOnlyNameAndPassword = value;
    }

    /// <summary>
    /// The read-only name-and-password user manager.
    /// </summary>
    [CanBeNull]
    [DefaultValue(null)]
    [Description("Gets or sets the read-only name and password user manager.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    [DisplayName("Read-Only Name and Password")]
    [PropertyBehavior(true)]
    [ThrowsNothing]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public IReadOnlyNameAndPasswordUserManager ReadOnlyNameAndPassword { get; set; }

    /// <summary>
    /// Standard constructor that initializes the object to default state.
    /// </summary>
    [ThrowsNothing]
    public UserManagers()
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="other">
    /// The other object to copy properties from.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    public UserManagers([NotNull] UserManagers other)
    {
        Always.RequiresNotNull(other, nameof(other));

        // NameAndPassword is not copied on its own, because it reads the same field as
        // ReadOnlyNameAndPassword.
        Anonymous = other.Anonymous;
        ReadOnlyNameAndPassword = other.ReadOnlyNameAndPassword;
    }

    /// <summary>
    /// Deserialization constructor.
    /// </summary>
    /// <param name="info">
    /// The place to get serialized data from.
    /// </param>
    /// <param name="context">
    /// The streaming context.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    protected UserManagers([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // These names must match the ones GetObjectData writes. Renaming either property changes
        // the serialized key.
        Anonymous = info.GetObject<IAnonymousUserManager?>(nameof(Anonymous));
        ReadOnlyNameAndPassword = info.GetObject<IReadOnlyNameAndPasswordUserManager?>(nameof(ReadOnlyNameAndPassword));
    }

    /// <summary>
    /// Determines whether the specified object instances are considered equal.
    /// </summary>
    /// <param name="left">
    /// The first object to compare.
    /// </param>
    /// <param name="right">
    /// The second object to compare.
    /// </param>
    /// <returns>
    /// <b>true</b> if objects are considered equal; <b>false</b> otherwise.
    /// </returns>
    /// <remarks>
    /// A typesafe equality operator for this class.
    /// </remarks>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] UserManagers? left, [CanBeNull] UserManagers? right)
    {
        // The static Equals returns true when both are null and false when only one is. Otherwise
        // it calls the override.
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether the specified object instances are considered not equal.
    /// </summary>
    /// <param name="left">
    /// The first object to compare.
    /// </param>
    /// <param name="right">
    /// The second object to compare.
    /// </param>
    /// <returns>
    /// <b>true</b> if objects are considered not equal; <b>false</b> otherwise.
    /// </returns>
    /// <remarks>
    /// A typesafe non-equality operator for this class.
    /// </remarks>
    [ThrowsNothing]
    public static bool operator !=([CanBeNull] UserManagers? left, [CanBeNull] UserManagers? right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Determines whether the specified object instances are considered equal.
    /// </summary>
    /// <param name="obj">
    /// The other object to compare to.
    /// </param>
    /// <returns>
    /// <b>true</b> if objects are considered equal; <b>false</b> otherwise.
    /// </returns>
    [MustUseReturnValue]
    [ThrowsNothing]
    public override bool Equals(object? obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Exact type comparison keeps a subclass instance from equaling a base instance, so
        // equality stays symmetric.
        if (obj.GetType() != GetType())
            return false;
        // This cast cannot fail after the type check above.
        return Equals((UserManagers) obj);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="T:System.Object" />.
    /// </returns>
    [MustUseReturnValue]
    [ThrowsNothing]
    public override int GetHashCode()
    {
        unchecked
        {
            // This hashes the same fields that Equals compares, so equal instances get equal
            // hashes. Unchecked lets the multiply by 397 wrap instead of throwing.
            int result = base.GetHashCode();
            result = (result * 397) ^ (Anonymous != null ? Anonymous.GetHashCode() : 0);
            result = (result * 397) ^(ReadOnlyNameAndPassword != null ? ReadOnlyNameAndPassword.GetHashCode() : 0);
            return result;
        }
    }

    /// <summary>
    /// Stores serialization information.
    /// </summary>
    /// <param name="info">
    /// The instance of <see cref="SerializationInfo"/> class that will be populated with serialization data.
    /// </param>
    /// <param name="context">
    /// The place where serialized data is stored.
    /// </param>
    [Throws(typeof(SerializationException))]
    [Throws(typeof(ArgumentNullException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        base.GetObjectData(info, context);
        // A manager that is not set is written as a null value.
        info.AddValue(nameof(Anonymous), Anonymous);
        info.AddValue(nameof(ReadOnlyNameAndPassword), ReadOnlyNameAndPassword);
    }

    /// <summary>
    /// Retrieves a list of security role identifiers of the specified user.
    /// </summary>
    /// <param name="userIdentity">
    /// The user identity whose security role identifier list is retrieved.
    /// </param>
    /// <param name="securityRoleIdList">
    /// Security role identifier list of the user, or <b>null</b> if the user is unknown. May be an empty list, as well.
    /// </param>
    /// <returns>
    /// True if there is a user manager that recognizes the user, and the list was successfully retrieved; false otherwise.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public bool GetSecurityRoleIds([NotNull] IUserIdentity userIdentity, [CanBeNull] [ItemNotNull] out IReadOnlyList<string>? securityRoleIdList)
    {
        // Hardening
        Always.RequiresNotNull(userIdentity, nameof(userIdentity));

        // An anonymous identity takes the anonymous manager's whole role set. A user-name identity
        // is looked up by its SecurityId.
        switch (userIdentity)
        {
            case AnonymousTokenUserIdentity:
                if (Anonymous != null)
                {
                    securityRoleIdList = Anonymous.SecurityRoleIdSet.AsIReadOnlyList();
                    return true;
                }

                // Falls through to the failure result when no anonymous manager is set.
                break;
            case UserNameTokenUserIdentity userNameTokenUserIdentity:
                if (ReadOnlyNameAndPassword != null)
                {
                    // The read-only manager sets both the result and the out list, including for
                    // an unknown security ID.
                    return ReadOnlyNameAndPassword.GetSecurityRoleIdList(userNameTokenUserIdentity.SecurityId, out securityRoleIdList);
                }

                // Falls through to the failure result when no name-and-password manager is set.
                break;
        }

        // Anonymous or not recognized user
        securityRoleIdList = null;
        // Also reached for identity types other than the two handled above.
        return false;
    }

    /// <summary>
    /// Returns a comma-separated list of the names of the user managers that are set.
    /// </summary>
    /// <returns>
    /// The names of the user managers that are set.
    /// </returns>
    [ThrowsNothing]
    public override string ToString()
    {
        var sequence = new List<string>();
        if (Anonymous != null)
            sequence.Add(nameof(Anonymous));
        // The else keeps one manager from being listed twice, since both properties read the same
        // field. With both managers set, the result is "Anonymous, NameAndPassword", or
        // "Anonymous, ReadOnlyNameAndPassword" when the second manager is read-only. With none
        // set, it is an empty string.
        if (NameAndPassword != null)
            sequence.Add(nameof(NameAndPassword));
        else if (ReadOnlyNameAndPassword != null)
            sequence.Add(nameof(ReadOnlyNameAndPassword));
        return string.Join(", ", sequence);
    }

    /// <summary>
    /// Verifies the user identity token, using the user manager wrapped by this instance
    /// that handles the kind of the token.
    /// </summary>
    /// <param name="userIdentityToken">
    /// The user identity token to verify.
    /// </param>
    /// <param name="userIdentity">
    /// When the method returns, the container of this parameter is updated by the outcome.
    /// </param>
    /// <returns>
    /// The outcome of user verification.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    public UserVerificationOutcome VerifyUserIdentityToken([NotNull] IUserIdentityToken userIdentityToken, [CanBeNull] out IUserIdentity? userIdentity)
    {
        // Hardening
        Always.RequiresNotNull(userIdentityToken, nameof(userIdentityToken));

        // Cleared first so every outcome except Verified leaves userIdentity null.
        userIdentity = null;
        switch (userIdentityToken)
        {
            case AnonymousUserIdentityToken:
                if (Anonymous != null)
                {
                    // No credential check is made here: any anonymous token is verified while an
                    // anonymous manager is set.
                    userIdentity = new AnonymousTokenUserIdentity();
                    return UserVerificationOutcome.Verified;
                }

                // Not recognized user
                return UserVerificationOutcome.Unsupported;
            case UserNameUserIdentityToken userNameUserIdentityToken:
                if (ReadOnlyNameAndPassword != null)
                {
                    try
                    {
                        // The extension can throw NotSupportedException. It is mapped to a
                        // rejection so callers always get an outcome.
                        return ReadOnlyNameAndPassword.VerifyUserNameUserIdentityToken(userNameUserIdentityToken, out userIdentity);
                    }
                    catch (NotSupportedException)
                    {
                        return UserVerificationOutcome.RejectedIdentityToken;
                    }
                }

                // Not recognized user
                return UserVerificationOutcome.Unsupported;
            // Token types with no matching manager give the same outcome as a manager that is not
            // set.
            default:
                // Not recognized user
                return UserVerificationOutcome.Unsupported;
        }
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance, using a deep clone.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    [ThrowsNothing]
    public override object Clone()
    {
        return DeepClone();
    }

    /// <summary>
    /// Determines whether the specified object instances are considered equal.
    /// </summary>
    /// <param name="other">
    /// The other object to compare to.
    /// </param>
    /// <returns>
    /// <b>true</b> if objects are considered equal; <b>false</b> otherwise.
    /// </returns>
    [MustUseReturnValue]
    [Throws(typeof(ArgumentNullException))]
    protected bool Equals([NotNull] UserManagers other)
    {
        // Hardening
        Always.RequiresNotNull(other, nameof(other));

        // The static Equals makes two unset managers compare equal.
        return base.Equals(other) &&
            Equals(Anonymous, other.Anonymous) &&
            Equals(ReadOnlyNameAndPassword, other.ReadOnlyNameAndPassword);
    }

    /// <summary>
    /// Gets a deep clone (independent object) of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    [NotNull]
    [ThrowsNothing]
    private Info DeepClone()
    {
        // Cloning goes through the copy constructor.
        return new UserManagers(this);
    }
}
