using System;
using System.Runtime.InteropServices;
using System.IO;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reflection;

namespace BriviNex.BaseLib.Security.KeyManagement.Implementation
{
    #region Declarations

    /// <summary>
    /// Holds the signature size, the signing function and the message nonce size that describe how
    /// messages are protected.
    /// </summary>
    [PublicAPI, ComVisible(false)]
    [Designable(false)]
    public class SecurityMethods : Object2
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityMethods"/> object.
        /// </summary>
        /// <param name="signatureSize">Size of the signature, in bytes.</param>
        /// <param name="signingFunction">Function that computes a signature over provided data.</param>
        /// <param name="messageNonceSize">Size of the message nonce.</param>
        public SecurityMethods(int signatureSize, [CanBeNull] Func<Stream, byte[]> signingFunction, int messageNonceSize)
        {
            // Sizes can be zero but never negative.
            Always.Requires(signatureSize >= 0, nameof(signatureSize));
            Always.Requires(messageNonceSize >= 0, nameof(messageNonceSize));
            MessageNonceSize = messageNonceSize;
            SignatureSize = signatureSize;
            SigningFunction = signingFunction;
        }
        #endregion
        #region Public properties

        public int MessageNonceSize { get; }


        public int SignatureSize { get; }


        [CanBeNull]
        public Func<Stream, byte[]> SigningFunction { get; }
        #endregion
        #region Comparisons

        public static bool operator ==([CanBeNull] SecurityMethods left, [CanBeNull] SecurityMethods right)
        {
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] SecurityMethods left, [CanBeNull] SecurityMethods right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/>, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requiring the exact type keeps a SecurityMethods from matching a
            // ReceiverSecurityMethods in either direction.
            if (obj.GetType() != GetType())
                return false;
            return Equals((SecurityMethods) obj);
        }


        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // MessageNonceSize is left out of the hash, just as it is left out of equality. The
            // hash therefore stays consistent with Equals.
            return (SignatureSize * 397) ^ (SigningFunction != null ? SigningFunction.GetHashCode() : 0);
        }
        #endregion
        #region Overridden methods

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            return $"{GetType().Name}; Signature size: {SignatureSize}, message nonce size: {MessageNonceSize}";
        }
        #endregion
        #region Protected methods

        protected bool Equals([NotNull] SecurityMethods other)
        {
            Always.RequiresNotNull(other, nameof(other));
            // Only the signature size and the signing function decide equality. Two objects that
            // differ only in nonce size compare equal.
            return SignatureSize == other.SignatureSize &&
                Equals(SigningFunction, other.SigningFunction);
        }
        #endregion
    }
}
