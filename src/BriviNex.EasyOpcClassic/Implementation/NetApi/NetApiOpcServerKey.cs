using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.Implementation.NetApi
{
    /// <summary>
    /// The network API OPC server key.
    /// </summary>
    internal class NetApiOpcServerKey
    {
        /// <summary>
        /// No null check on the descriptor; a null here would make Equals and GetHashCode throw
        /// later.
        /// </summary>
        public NetApiOpcServerKey([NotNull] ServerDescriptor serverDescriptor, Guid isolatedGuid)
        {
            ServerDescriptor = serverDescriptor;
            IsolatedGuid = isolatedGuid;
        }

        /// <summary>
        /// Copies the descriptor so that later changes to the source key's descriptor cannot alter
        /// this key's equality or hash.
        /// </summary>
        public NetApiOpcServerKey([NotNull] NetApiOpcServerKey key)
            : this(new ServerDescriptor(Check.PassThroughNonNull(key, "key").ServerDescriptor), Check.PassThroughNonNull(key, "key").IsolatedGuid)
        {
        }

        /// <summary>
        /// Forms half of the key identity together with the descriptor; it must stay unchanged
        /// while the key is in a dictionary.
        /// </summary>
        public Guid IsolatedGuid { get; private set; }

        [NotNull]
        public ServerDescriptor ServerDescriptor { get; }

        /// <summary>
        /// Determines whether the specified <see cref="Object" />, is equal to this instance.
        /// </summary>
        [MustUseReturnValue]
        public override bool Equals([CanBeNull] object obj)
        {
            // Exact type match is required, so a derived key never equals a base key even with the
            // same fields.
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((NetApiOpcServerKey) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyFieldInGetHashCode -- For now, we consider the hash code immutable; affects hashed collections, but that's fine for now
            return (IsolatedGuid.GetHashCode()*397) ^ ServerDescriptor.GetHashCode();
            // ReSharper restore NonReadonlyFieldInGetHashCode
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        [MustUseReturnValue]
        public override string ToString()
        {
            // ReSharper disable HeuristicUnreachableCode -- Defensive
            return ServerDescriptor?.ToString() + "(IsolatedGuid: " + IsolatedGuid.ToString() + ")";
            // ReSharper restore HeuristicUnreachableCode
        }

        /// <summary>
        /// Determines whether the specified <see cref="NetApiOpcServerKey"/> is equal to this instance.
        /// </summary>
        protected bool Equals([NotNull] NetApiOpcServerKey other)
        {
            // Must agree with GetHashCode, which combines the same two fields.
            return IsolatedGuid.Equals(other.IsolatedGuid) && ServerDescriptor.Equals(other.ServerDescriptor);
        }

        // --------------------------------------------------------------------
        // Class invariant
        // --------------------------------------------------------------------

        // ReSharper disable once UnusedMember.Local
        // ReSharper disable once UnusedParameter.Local
        [UsedImplicitlyAttribute]
        private void ObjectInvariant()
        {
        }
    }
}
