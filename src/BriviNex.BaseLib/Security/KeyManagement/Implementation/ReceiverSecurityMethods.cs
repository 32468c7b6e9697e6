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
    /// Adds the decrypting function to the base methods. It takes part in equality and in the hash.
    /// </summary>
    [PublicAPI, ComVisible(false)]
    [Designable(false)]
    public class ReceiverSecurityMethods : SecurityMethods
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReceiverSecurityMethods"/> object.
        /// </summary>
        public ReceiverSecurityMethods(int signatureSize, [CanBeNull] Func<Stream, byte[]> signingFunction, 
            int messageNonceSize, [CanBeNull] Func<byte[], Stream, Stream> decryptingFunction)
            : base(signatureSize, signingFunction, messageNonceSize)
        {
            DecryptingFunction = decryptingFunction;
        }


        [CanBeNull]
        public Func<byte[], Stream, Stream> DecryptingFunction { get; }
        #endregion
        #region Comparisons

        public static bool operator ==([CanBeNull] ReceiverSecurityMethods left, [CanBeNull] ReceiverSecurityMethods right)
        {
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] ReceiverSecurityMethods left, [CanBeNull] ReceiverSecurityMethods right)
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
            // An exact type match is required, so a base instance is never equal to a derived one,
            // which keeps equality symmetric.
            if (obj.GetType() != GetType())
                return false;
            return Equals((ReceiverSecurityMethods) obj);
        }


        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // The base hash is mixed in first, with the same multiply-and-XOR scheme as the base,
            // so equal objects hash the same.
            return (base.GetHashCode() * 397) ^ (DecryptingFunction != null ? DecryptingFunction.GetHashCode() : 0);
        }


        protected bool Equals([NotNull] ReceiverSecurityMethods other)
        {
            Always.RequiresNotNull(other, nameof(other));
            // Delegates are compared by target and method, so two separately created lambdas are
            // not equal.
            return base.Equals(other) && Equals(DecryptingFunction, other.DecryptingFunction);
        }

        #endregion
    }
}
