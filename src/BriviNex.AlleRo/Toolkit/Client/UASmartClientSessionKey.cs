using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Aliasing.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IdentityModel.Subject;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{

/// <summary>
/// Represents smart OPC UA client session keys and allows them to be compared.
/// </summary>
/// <remarks>
/// A session key uniquely identifies a session, and also allows sessions to be compared.
/// This class is immutable.
/// </remarks>
/// <seealso cref="UASmartClientEngine.GetClientSession"/>
/// <seealso cref="UASmartClientEngine.ReleaseClientSession"/>
/// <seealso cref="UASmartClientSession.SmartClientSessionKey"/>
class UASmartClientSessionKey
{
    /// <summary>
    /// Compares two signatures for equality.
    /// </summary>
    /// <param name="left">Reference to the object on the left-hand side of the equality comparison operator.</param>
    /// <param name="right">Reference to the object on the right-hand side of the equality comparison operator.</param>
    /// <returns>
    /// An object reference which can be converted to <c>bool</c>,
    /// specifying whether the signatures are equal.
    /// </returns>
    /// <remarks>
    /// <para>
    /// For equality and identity definition, see the <see cref="Equals(object?)"/> method.
    /// </para>
    /// </remarks>
    public static bool operator ==([CanBeNull] UASmartClientSessionKey? left, [CanBeNull] UASmartClientSessionKey? right)
    {
        // Static Equals handles nulls: two nulls are equal, and one null is not equal to a key.
        return Equals(left, right);
    }

    /// <summary>
    /// Compares two signatures for inequality.
    /// </summary>
    /// <param name="left">Reference to the object on the left-hand side of the inequality comparison operator.</param>
    /// <param name="right">Reference to the object on the right-hand side of the inequality comparison operator.</param>
    /// <returns>
    /// An object reference which can be converted to <c>bool</c>,
    /// specifying whether the signatures are inequal (not equal).
    /// </returns>
    /// <remarks>
    /// <para>
    /// For equality and identity definition, see the <see cref="Equals(object?)"/> method.
    /// </para>
    /// </remarks>
    public static bool operator !=([CanBeNull] UASmartClientSessionKey? left, [CanBeNull] UASmartClientSessionKey? right)
    {
        return !Equals(left, right);
    }

    public UASmartClientSessionKey([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UAClientAdaptableParameters adaptableParameters, [CanBeNull] AliasResolver<UserIdentityInfo>? aliasResolver)
    {
        AliasResolver = aliasResolver;
        this.endpointDescriptor = endpointDescriptor;
        this.adaptableParameters = adaptableParameters;
    }

    [CanBeNull]
    public AliasResolver<UserIdentityInfo>? AliasResolver { get; }

    [NotNull]
    public UAEndpointDescriptor EndpointDescriptor
    {
        [Pure]
        get { return endpointDescriptor; }
    }

    [NotNull]
    public UAClientAdaptableParameters AdaptableParameters
    {
        [Pure]
        get { return adaptableParameters; }
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    /// <returns>
    /// <c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method returns <c>true</c> if the specified object denotes the same OPC UA client session key,
    /// i.e. same endpoint descriptor, same adaptable parameters and same alias resolver;
    /// <c>false</c> otherwise.
    /// </para>
    /// </remarks>
    [MustUseReturnValue]
    public override bool Equals([CanBeNull] object? obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        if (obj.GetType() != this.GetType())
            return false;
        // The exact type check means a key of a derived type never equals a base key, even with
        // the same fields.
        return Equals((UASmartClientSessionKey)obj);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>
    /// An integer hash value.
    /// </returns>
    [MustUseReturnValue]
    public override int GetHashCode()
    {
        unchecked
        {
            var hashCode = 0;
            // Only the endpoint is hashed. Equal keys always share an equal endpoint, so this
            // stays consistent with Equals, though keys that differ only in parameters or resolver
            // collide.
            hashCode = (hashCode * 397) ^ endpointDescriptor.GetHashCode();
            return hashCode;
        }
    }

    /// <summary>
    /// Returns the string representation of this object instance.
    /// </summary>
    /// <returns>The string representation of the object.</returns>
    [MustUseReturnValue]
    public override string ToString()
    {
        return FormattableString.Invariant($"\"{endpointDescriptor}\"");
    }

    protected bool Equals([NotNull] UASmartClientSessionKey other)
    {
        // Parameters and resolver are compared by reference. Keys with equal but separate
        // parameter objects are different keys and get different sessions.
        return endpointDescriptor.Equals(other.endpointDescriptor)
            && ReferenceEquals(adaptableParameters, other.adaptableParameters)
            && ReferenceEquals(AliasResolver, other.AliasResolver);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #region Instance Fields

    [NotNull]
    private readonly UAEndpointDescriptor endpointDescriptor;

    [NotNull]
    private readonly UAClientAdaptableParameters adaptableParameters;


    #endregion

    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    /// <param name="smartClientSessionKey">The smart client session key to clone.</param>
    public UASmartClientSessionKey([NotNull] UASmartClientSessionKey smartClientSessionKey)
        : this(new UAEndpointDescriptor(Check.PassThroughNonNull(smartClientSessionKey, "smartClientSessionKey").EndpointDescriptor),
        Check.PassThroughNonNull(smartClientSessionKey, "smartClientSessionKey").AdaptableParameters,
        smartClientSessionKey.AliasResolver)
    {
    }
}

}
