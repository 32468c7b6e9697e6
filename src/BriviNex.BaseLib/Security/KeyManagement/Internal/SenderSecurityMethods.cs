using System;
using System.Linq;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Security.KeyManagement.Implementation;

namespace BriviNex.BaseLib.Security.KeyManagement.Internal
{
// Sender security methods.

/// <summary>
///Represents a collection of methods used for sending secured messages.
/// </summary>
[ComVisible(false)]
[DesignableAttribute(false)]
public class SenderSecurityMethods : SecurityMethods
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public SenderSecurityMethods
    (
        int signatureSize,
        [CanBeNull] Func<System.IO.Stream, byte[]> signingFunction,
        int messageNonceSize,
        [NotNull] byte[] securityToken,
        [NotNull] Func<byte[]> createMessageNonceFunction,
        [CanBeNull] Func<long, long> computeEncryptedSizeFunction,
        [CanBeNull] Func<byte[], System.IO.Stream, System.IO.Stream> encryptingFunction
    ) : base(signatureSize, signingFunction, messageNonceSize)
    {
        // CodeContracts
        Always.RequiresNotNull(securityToken, "securityToken");
        // Only the token and the nonce factory are checked here; the size-computing and encrypting
        // functions may stay null, so a sender can sign and number messages without encrypting
        // them.
        Always.RequiresNotNull(createMessageNonceFunction, "createMessageNonceFunction");

        this.ComputeEncryptedSizeFunction = computeEncryptedSizeFunction;
        this.CreateMessageNonceFunction = createMessageNonceFunction;
        this.EncryptingFunction = encryptingFunction;
        // The token array is stored as given, so changing it afterwards also changes equality, the
        // hash code and the displayed value.
        this.SecurityToken = securityToken;
    }

    /// <summary>
    ///Gets a function that computes encrypted size.
    /// </summary>
    [CanBeNull]
    public Func<long, long> ComputeEncryptedSizeFunction { get; }

    /// <summary>
    ///Gets a function that must be called to create a new message nonce.
    /// </summary>
    [NotNull]
    public Func<byte[]> CreateMessageNonceFunction { get; }

    /// <summary>
    ///Gets a function that returns an encrypting stream. Can be <see langword="null"/>.
    /// </summary>
    [CanBeNull]
    public Func<byte[], System.IO.Stream, System.IO.Stream> EncryptingFunction { get; }

    /// <summary>
    ///Gets the security token.
    /// </summary>
    [NotNull]
    public byte[] SecurityToken { get; }

    #region Overrides of Object

    /// <summary>
    /// Returns a value indicating whether this instance is equal to a specified instance.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Exact type match keeps equality symmetric when a subclass adds state the base comparison
        // does not see.
        if (obj.GetType() != this.GetType())
            return false;
        return this.Equals((SenderSecurityMethods) obj);
    }

    /// <summary>
    /// Returns a hash code for the instance suitable for a hash algorithm and data structures like
    /// a hash table.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            // The size-computing function is left out of the hash; that is allowed because equal
            // instances still get equal hashes, they just collide more.
            var hashCode = base.GetHashCode();
            hashCode = (hashCode * 397) ^ this.CreateMessageNonceFunction.GetHashCode();
            hashCode = (hashCode * 397) ^ (this.EncryptingFunction != null ? this.EncryptingFunction.GetHashCode() : 0);
            // The token is hashed by its elements, matching the element-wise comparison in Equals;
            // hashing the array reference would give equal instances different hashes.
            hashCode = (hashCode * 397) ^ this.SecurityToken.HashCodeOfElements();
            return hashCode;
        }
    }

    /// <summary>
    /// Returns a displayable string qualification of the instance.
    /// </summary>
    public override string ToString()
    {
        var result = base.ToString()
            + ", security token: " + this.SecurityToken.ToStringWithCount(null, ArrayFormattingParameters.Dense);
        // Tokens of 2, 4 or 8 bytes are also shown as an unsigned number, read most significant
        // byte first; other lengths show only the bytes.
        switch (this.SecurityToken.Length)
        {
            case 2:
                // Reversing before BitConverter assumes a little-endian machine, so the bytes {
                // 0x01, 0x02 } display as 258.
                result += $@" ({BitConverter.ToUInt16(Enumerable.Reverse(this.SecurityToken).ToArray(), 0)})";
                break;
            case 4:
                result += $@" ({BitConverter.ToUInt32(Enumerable.Reverse(this.SecurityToken).ToArray(), 0)})";
                break;
            case 8:
                result += $@" ({BitConverter.ToUInt64(Enumerable.Reverse(this.SecurityToken).ToArray(), 0)})";
                break;
        }
        return result;
    }

    /// <summary>
    /// Returns a value indicating whether this instance is equal to a specified instance.
    /// </summary>
    protected bool Equals([NotNull] SenderSecurityMethods other)
    {
        // CodeContracts
        Always.RequiresNotNull(other, "other");

        // Delegates compare by target and method, so two instances built from separately created
        // lambdas are unequal even when they behave the same.
        return
            base.Equals(other) &&
            Equals(this.ComputeEncryptedSizeFunction, other.ComputeEncryptedSizeFunction) &&
            Equals(this.CreateMessageNonceFunction, other.CreateMessageNonceFunction) &&
            Equals(this.EncryptingFunction, other.EncryptingFunction) &&
            this.MessageNonceSize == other.MessageNonceSize &&
            this.SecurityToken.SequenceEqual(other.SecurityToken);
    }

    #endregion

    #region Operator overloads
    /// <summary>
    /// Returns a value indicating whether values of two specified instances are equal.
    /// </summary>
    public static bool operator == ([CanBeNull] SenderSecurityMethods left, [CanBeNull] SenderSecurityMethods right)
    {
        // This calls object.Equals, which handles nulls and then the virtual override, so both
        // sides may be null without throwing.
        return Equals(left, right);
    }

    /// <summary>
    /// Returns a value indicating whether values of two specified instances are not equal.
    /// </summary>
    public static bool operator != ([CanBeNull] SenderSecurityMethods left, [CanBeNull] SenderSecurityMethods right)
    {
        return !Equals(left, right);
    }
    #endregion
}

}
