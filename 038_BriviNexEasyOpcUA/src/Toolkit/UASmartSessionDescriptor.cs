/*
 * Identifies a smart session by an endpoint descriptor together with an isolator, with value
 * equality so it can serve as a dictionary key. Two descriptors are equal only when they have the
 * same runtime type and both their endpoints and their isolators are equal. The hash uses the
 * endpoint alone, which stays consistent with that equality. A copy constructor duplicates the
 * endpoint descriptor and shares the isolator.
 */
#region Using Directives

using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.Engine;

using PureAttribute = System.Diagnostics.Contracts.PureAttribute;

#endregion


namespace BriviNex.EasyOpc.UA.Toolkit
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class UASmartSessionDescriptor
    {
        #region Constructors

        /// <summary>
        /// Both arguments are required. The invariant later relies on neither property being null.
        /// </summary>
        public UASmartSessionDescriptor([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UASmartClientIsolator isolator)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(isolator, "isolator");
            this.EndpointDescriptor = endpointDescriptor;
            this.Isolator = isolator;
        }

        /// <summary>
        /// Builds a new UAEndpointDescriptor from the source's endpoint but reuses the same
        /// isolator reference. The base call reads the source's endpoint before the checks in the
        /// body run.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UASmartSessionDescriptor([NotNull] UASmartSessionDescriptor smartSessionDescriptor)
            : this(new UAEndpointDescriptor(smartSessionDescriptor.EndpointDescriptor), smartSessionDescriptor.Isolator)
        {
            ContractUtils.RequiresNotNull(smartSessionDescriptor, "smartSessionDescriptor");
            Contract.Requires(smartSessionDescriptor.EndpointDescriptor != null);
        }

        #endregion

        #region Operators

        // ReSharper disable InconsistentNaming
        public static bool operator ==([CanBeNull] UASmartSessionDescriptor left,
            [CanBeNull] UASmartSessionDescriptor right)
        {
            // The static object.Equals treats two nulls as equal and one null as unequal.
            // Otherwise it calls the virtual Equals(object) below.
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UASmartSessionDescriptor left,
            [CanBeNull] UASmartSessionDescriptor right)
        {
            return !Equals(left, right);
        }
        // ReSharper restore InconsistentNaming

        #endregion

        #region EndpointDescriptor Property

        [NotNull]
        public UAEndpointDescriptor EndpointDescriptor
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                return this._endpointDescriptor;
            }
            private set
            {
                this._endpointDescriptor = value;
            }
        }

        #endregion

        #region Isolator Property

        [NotNull]
        public UASmartClientIsolator Isolator
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                return this._isolator;
            }
            private set
            {
                this._isolator = value;
            }
        }

        #endregion

        #region Public Methods and Operators

        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires the exact same runtime type, so a derived descriptor never equals a base
            // one even when its fields match.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            return this.Equals((UASmartSessionDescriptor)obj);
        }

        public override int GetHashCode()
        {
            // Only the endpoint feeds the hash, which is consistent with Equals because equal
            // descriptors have equal endpoints. Descriptors that differ only in isolator share a
            // hash bucket but still compare unequal.
            return unchecked(this.EndpointDescriptor.GetHashCode());
        }

        #endregion

        #region Private and Internal Methods

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UASmartSessionDescriptor other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // The isolator is compared with Equals, so whatever equality UASmartClientIsolator
            // defines decides whether two sessions can be shared.
            return Equals(this.EndpointDescriptor, other.EndpointDescriptor)
                && Equals(this.Isolator, other.Isolator);
        }

        #endregion

        #region Object Invariant

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.EndpointDescriptor != null);
            Contract.Invariant(this.Isolator != null);
        }

        #endregion

        #region Fields

        [NotNull]
        private UAEndpointDescriptor _endpointDescriptor;

        [NotNull]
        private UASmartClientIsolator _isolator;

        #endregion
    }
}
