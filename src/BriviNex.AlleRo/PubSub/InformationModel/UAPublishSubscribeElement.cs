using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

namespace BriviNex.EasyOpc.UA.PubSub.InformationModel
{
    /// <summary>
    /// Represents a publish-subscribe object element in the PubSub information model.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(ComTypes._UAPublishSubscribeElement))]
    [System.Runtime.InteropServices.Guid("CA74823A-5F32-4A95-A0DD-EDF7A18D768A")]
    [System.CLSCompliant(true)]
    [BriviNex.BaseLib.Annotations.Designable]
    [System.ComponentModel.DisplayName("OPC UA Publish-Subscribe Element")]
    [System.ComponentModel.Description("Represents a publish-subscribe object element in the PubSub information model.")]
    public class UAPublishSubscribeElement : BriviNex.BaseLib.Info, ComTypes._UAPublishSubscribeElement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UAPublishSubscribeElement"/> class.
        /// </summary>
        public UAPublishSubscribeElement()
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="UAPublishSubscribeElement"/> class.
        /// </summary>
        /// <param name="publishSubscribeElement">The information object to be used as a template to construct this object.</param>
        public UAPublishSubscribeElement([NotNull] UAPublishSubscribeElement publishSubscribeElement)
            : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(publishSubscribeElement, nameof(publishSubscribeElement)))
        {
            // The base copies its own state. This line then copies the URI strings into this
            // element's set, which the field initializer has already created, so the copy does not
            // share the template's set.
            _supportedTransportProfileUriStringSet.AddRange(publishSubscribeElement.SupportedTransportProfileUriStringSet);
        }
        
        /// <summary>
        /// Specifies whether two object instances are equal.
        /// </summary>
        /// <param name="left">The left-hand side of the comparison.</param>
        /// <param name="right">The right-hand side of the comparison.</param>
        /// <returns>True if objects are equal.</returns>
        public static bool operator ==([CanBeNull] UAPublishSubscribeElement left, [CanBeNull] UAPublishSubscribeElement right)
        {
            // This calls object.Equals(left, right). It handles null on either side and then
            // dispatches to the virtual Equals(object).
            return Equals(left, right);
        }
        
        /// <summary>
        /// Specifies whether two object instances are not equal.
        /// </summary>
        /// <param name="left">The left-hand side of the comparison.</param>
        /// <param name="right">The right-hand side of the comparison.</param>
        /// <returns>True if objects are not equal.</returns>
        public static bool operator !=([CanBeNull] UAPublishSubscribeElement left, [CanBeNull] UAPublishSubscribeElement right)
        {
            return !Equals(left, right);
        }
        
        /// <summary>
        /// Assigning null throws ArgumentNullException. The set must never be null, because Equals,
        /// GetHashCode and ToString all use it without a null check.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue((string)null, typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [System.ComponentModel.Description("A list of transport profile URI strings supported by the server (better: publisher or subscriber).")]
        [System.ComponentModel.DisplayName("Supported Transport Profile URI String Set")]
        public BriviNex.BaseLib.Collections.Specialized.StringSet SupportedTransportProfileUriStringSet
        {
            get => _supportedTransportProfileUriStringSet;
            // The setter stores the given set itself, not a copy. Later changes to that set show
            // up in this element.
            set => _supportedTransportProfileUriStringSet = BriviNex.BaseLib.Diagnostics.Always.PassThroughAllNonNull(value, nameof(value));
        }
        
        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare to.</param>
        /// <returns>True if objects are equal.</returns>
        public override bool Equals(object? obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact type equality is required, so a derived instance never equals a base instance
            // even when their sets match.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAPublishSubscribeElement)obj);
        }
        
        /// <summary>
        /// Returns a hash code for this object instance.
        /// </summary>
        /// <returns>A hash code.</returns>
        public override int GetHashCode()
        {
            // This must stay consistent with Equals. Both use the base state and the elements of
            // the set.
            return (base.GetHashCode() * 397) ^ _supportedTransportProfileUriStringSet.HashCodeOfElements(false);
        }
        
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return string.Join(", ", SupportedTransportProfileUriStringSet);
        }
        
        /// <summary>
        /// Creates a new object as a copy of the current object.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of the current instance.
        /// </returns>
        [NotNull]
        public override object Clone()
        {
            // Clone goes through the copy constructor, so the clone gets its own set of URI
            // strings.
            return DeepClone();
        }

        #region ComTypes._UAPublishSubscribeElement

        System.Type ComTypes._UAPublishSubscribeElement.GetType()
        {
            return GetType();
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string ComTypes._UAPublishSubscribeElement.DisplayString { get => ToString(); }
        
        #endregion
        
        [NotNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [ItemNotNull]
        private BriviNex.BaseLib.Collections.Specialized.StringSet _supportedTransportProfileUriStringSet =
            new BriviNex.BaseLib.Collections.Specialized.StringSet();
    
        /// <summary>
        /// Determines whether the instances are equal from the point of view of this class.
        /// </summary>
        /// <param name="other">The <see cref="UAPublishSubscribeElement" /> object to compare to.</param>
        /// <returns>True if objects are equal; otherwise false.</returns>
        protected bool Equals([NotNull] UAPublishSubscribeElement other)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(other, nameof(other));
            // The two sets match when they hold the same strings, in any order.
            return
                base.Equals(other) &&
                _supportedTransportProfileUriStringSet.SetEquals(other._supportedTransportProfileUriStringSet);
        }

        [NotNull]
        private UAPublishSubscribeElement DeepClone()
        {
            return new UAPublishSubscribeElement(this);
        }

        // ReSharper disable once UnusedMemberInSuper.Global
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// This method follows the ComponentModel Reset naming pattern. Through that pattern it
        /// lets a property grid reset the property to an empty set.
        /// </summary>
        private void ResetSupportedTransportProfileUriStringSet()
        {
            SupportedTransportProfileUriStringSet.Clear();
        }
        
        /// <summary>
        /// This method follows the ShouldSerialize naming pattern. An empty set is treated as the
        /// default value and is not written out.
        /// </summary>
        private bool ShouldSerializeSupportedTransportProfileUriStringSet()
        {
            return (SupportedTransportProfileUriStringSet.Count != 0);
        }
    }
}
