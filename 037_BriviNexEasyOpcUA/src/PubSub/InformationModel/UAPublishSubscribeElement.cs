/*
 * Holds the set of transport profile URIs that a publish-subscribe element supports, with value
 * semantics layered on the Info base. Equality and hashing combine the base state with the URI
 * set. Clone makes an independent copy through the copy constructor, and ToString joins the URIs
 * with commas. COM clients reach it through an explicit interface that reuses ToString and
 * GetType.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel
{
    /// <summary>
    /// Represents a publish-subscribe object element in the PubSub information model.
    /// </summary>
    [Serializable]
    [BriviNex.BaseLib.Annotations.Designable]
    [DisplayName("OPC UA Publish-Subscribe Element")]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Guid("CA74823A-5F32-4A95-A0DD-EDF7A18D768A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UAPublishSubscribeElement))]
    [Description("Represents a publish-subscribe object element in the PubSub information model.")]
    public class UAPublishSubscribeElement : BriviNex.BaseLib.Info, ComTypes._UAPublishSubscribeElement
    {
        /// <summary>
        /// Kept non-null: it is initialized here, the setter checks its value, and ObjectInvariant
        /// and Equals assert it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private StringSet _supportedTransportProfileUriStringSet = new StringSet();

        public UAPublishSubscribeElement()
        {
        }

        /// <summary>
        /// Passes the source to the base after a null check, then adds its URIs into this
        /// instance's own set created by the field initializer. After that, adding or removing URIs
        /// in either set leaves the other unchanged.
        /// </summary>
        public UAPublishSubscribeElement([NotNull] UAPublishSubscribeElement publishSubscribeElement) :
            base(Always.PassThroughNonNull(publishSubscribeElement, nameof(publishSubscribeElement)))
        {
            _supportedTransportProfileUriStringSet.AddRange(publishSubscribeElement.SupportedTransportProfileUriStringSet);
        }

        public static bool operator ==([CanBeNull] UAPublishSubscribeElement? left, [CanBeNull] UAPublishSubscribeElement? right)
        {
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UAPublishSubscribeElement? left, [CanBeNull] UAPublishSubscribeElement? right)
        {
            return !Equals(left, right);
        }

        [Description("A list of transport profile URI strings supported by the server (better: publisher or subscriber).")]
        [DisplayName("Supported Transport Profile URI String Set")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public StringSet SupportedTransportProfileUriStringSet
        {
            get => _supportedTransportProfileUriStringSet;
            // Stores the given set object itself after checking it and its elements for null, so
            // the caller and this instance then share one set.
            set => _supportedTransportProfileUriStringSet = Always.PassThroughAllNonNull(value, nameof(value));
        }

        /// <summary>
        /// Returns true only for a non-null object of exactly the same runtime type, so a derived
        /// instance never equals a base instance even if they hold the same URIs.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            return obj.GetType() == GetType() && Equals((UAPublishSubscribeElement)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // unchecked lets the multiplication wrap on overflow instead of throwing. For
                // example, a base hash of 2 becomes 794 before being XORed with the hash of the
                // URI elements.
                return base.GetHashCode() * 397 ^ _supportedTransportProfileUriStringSet.HashCodeOfElements();
            }
        }

        public override string ToString()
        {
            // An empty set yields an empty string.
            return string.Join(", ", SupportedTransportProfileUriStringSet);
        }

        public override object? Clone()
        {
            return DeepClone();
        }

        // ReSharper disable once UnusedMemberInSuper.Global
        // ReSharper disable once PossiblyImpureMethodCallOnReadonlyVariable
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAPublishSubscribeElement.DisplayString => ToString();

        /// <summary>
        /// Compares base state first, then the two sets element by element in enumeration order
        /// with SequenceEqual. The asserts run only in debug builds.
        /// </summary>
        protected bool Equals([NotNull] UAPublishSubscribeElement other)
        {
            Debug.Assert(other != null);
            Debug.Assert(_supportedTransportProfileUriStringSet != null);

            return base.Equals(other) &&
                _supportedTransportProfileUriStringSet.SequenceEqual(other._supportedTransportProfileUriStringSet);
        }

        [NotNull]
        private UAPublishSubscribeElement DeepClone()
        {
            return new UAPublishSubscribeElement(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Debug.Assert(_supportedTransportProfileUriStringSet != null);
        }

        // Property helpers

        private void ResetSupportedTransportProfileUriStringSet()
        {
            // Empties the existing set in place rather than replacing it, which the component
            // model's ResetX naming convention uses to restore the default.
            SupportedTransportProfileUriStringSet.Clear();
        }

        /// <summary>
        /// By the ShouldSerializeX naming convention, the property is serialized only when the set
        /// holds at least one URI.
        /// </summary>
        private bool ShouldSerializeSupportedTransportProfileUriStringSet()
        {
            return SupportedTransportProfileUriStringSet.Count != 0;
        }

        Type ComTypes._UAPublishSubscribeElement.GetType()
        {
            return GetType();
        }
    }
}
