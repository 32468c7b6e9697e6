using System;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Extensions.Internal;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary>
    /// Represents a PubSub group element in the PubSub configuration.
    /// </summary>
    [Designable]
    [DisplayName("OPC UA PubSub Group Element")]
    [Description("Represents a PubSub group element in the PubSub configuration.")]
    [Serializable]
    [CLSCompliant(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof (_UAPubSubGroupElement))]
    [ComVisible(false)]
    [Guid("E37C035E-1726-442C-9AEA-AAD44CDA06A6")]
    public class UAPubSubGroupElement : UAPubSubComponentElement, _UAPubSubGroupElement
    {
        public UAPubSubGroupElement([NotNull] UAPubSubComponentElement pubSubComponentElement)
            : base(Always.PassThroughNonNull(pubSubComponentElement))
        {
        }

        internal UAPubSubGroupElement()
        {
        }


        internal UAPubSubGroupElement([NotNull] string name)
            : base(Check.PassThroughNonNull(name))
        {
        }


        /// <summary>
        /// Runs the component-element copy first through the cast to the base type, then copies the
        /// group-specific fields.
        /// </summary>
        internal UAPubSubGroupElement([NotNull] UAPubSubGroupElement pubSubGroupElement)
            : this((UAPubSubComponentElement) Check.PassThroughNonNull(pubSubGroupElement))
        {
            // Goes through the setter, but the source value already passed the 0 to 0xffffffff
            // range check.
            MaximumNetworkMessageSize = pubSubGroupElement.MaximumNetworkMessageSize;
            // Each key server is copied with new UADiscoveryElement, so the clone's collection
            // does not share element instances with the source.
            pubSubGroupElement.SecurityKeyServices.ForAll(element =>
                _securityKeyServices.Add(new UADiscoveryElement(element)));
            _securityGroupId = pubSubGroupElement.SecurityGroupId;
            SecurityMode = pubSubGroupElement.SecurityMode;
        }

        public static bool operator ==([CanBeNull] UAPubSubGroupElement left,
            [CanBeNull] UAPubSubGroupElement right)
        {
            return Equals(left, right);
        }


        public static bool operator !=([CanBeNull] UAPubSubGroupElement left,
            [CanBeNull] UAPubSubGroupElement right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Indicates the maximum size in bytes for network messages created by the writer group.
        /// </summary>
        [PropertyBehavior(true)]
        [ValueLimits(0L, 0xffffffffL)]
        [DefaultValue(0L)]
        [ColumnDisplay(MaximumWidth = 10)]
        [Description("Indicates the maximum size in bytes for network messages created by the writer group.")]
        [Display(ShortName = "Maximum Network Message Size", AutoGenerateField = true, Order = 204)]
        [DisplayName("Maximum Network Message Size")]
        public long MaximumNetworkMessageSize
        {
            get => _maximumNetworkMessageSize;
            [Throws(typeof (ArgumentOutOfRangeException))]
            set
            {
                // Range matches an unsigned 32-bit size: 0 through 4294967295 are accepted, -1 or
                // 4294967296 throw.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0 && value <= 0xffffffff, nameof(value));
                _maximumNetworkMessageSize = value;
            }
        }

        /// <summary>
        /// Indicates the maximum size in bytes for network messages, as 32-bit signed integer.
        /// </summary>
        [PropertyBehavior(true)]
        [ValueLimits(0, int.MaxValue)]
        [DefaultValue(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        [ColumnDisplay(MaximumWidth = 10, RefinementRank = 2)]
        [Description("Indicates the maximum size in bytes for network messages, as 32-bit signed integer.")]
        [Display(ShortName = "Maximum Network Message Size Int32", AutoGenerateField = false, Order = 205)]
        [DisplayName("Maximum Network Message Size Int32")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int MaximumNetworkMessageSizeInt32
        {
            get
            {
                // Values from 2147483648 to 4294967295 are valid for the long property but do not
                // fit in int, so reading them here throws OverflowException instead of wrapping to
                // a negative number.
                if (MaximumNetworkMessageSize > int.MaxValue)
                    throw new OverflowException().SetErrorId("BriviNex.{2AED3E95}");
                return (int) _maximumNetworkMessageSize;
            }
            [Throws(typeof (ArgumentOutOfRangeException))]
            set
            {
                // Negative values are rejected here; every non-negative int is inside the long
                // property's range.
                Always.Requires<ArgumentOutOfRangeException>(0 <= value, nameof(value));
                MaximumNetworkMessageSize = value;
            }
        }

        
        /// <summary>
        /// The identifier for a security group in the security key server (SKS).
        /// </summary>
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        [DefaultValue("")]
        [Description("The identifier for a security group in the security key server (SKS).")]
        [Display(ShortName = "Security Group Id", AutoGenerateField = true, Order = 203)]
        [DisplayName("Security Group Id")]
        public string SecurityGroupId
        {
            get => _securityGroupId;
            set => _securityGroupId = Always.PassThroughNonNull(value);
        }

        
        /// <summary>
        /// Defines one or more security key servers (SKS) that manage the security keys for the security group assigned to the PubSub group.
        /// </summary>
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [Description("Defines one or more security key servers (SKS) that manage the security keys for the security group assigned to the PubSub group.")]
        [Display(ShortName = "Security Key Services", AutoGenerateField = false, Order = 202)]
        [DisplayName("Security Key Services")]
        public UADiscoveryElementCollection SecurityKeyServices
        {
            get => _securityKeyServices;
            // Rejects a null collection and, going by the method name, null items, consistent with
            // the ItemNotNull field.
            set => _securityKeyServices = Always.PassThroughAllNonNull(value);
        }
        
        /// <summary>
        /// Indicates the level of security applied to the network messages published by a writer group or received by a reader group.
        /// </summary>
        [PropertyBehavior(true)]
        [DefaultValue(UAMessageSecurityModes.None)]
        [Description(
            "Indicates the level of security applied to the network messages published by a writer group or received by a reader group.")]
        [Display(ShortName = "Security Mode", AutoGenerateField = true, Order = 201)]
        [DisplayName("Security Mode")]
        public UAMessageSecurityModes SecurityMode
        {
            get => _securityMode;
            set
            {
                // Only a precise value or None is accepted, so mode combinations other than None
                // are rejected.
                Always.Requires(value.ArePrecise() || value == UAMessageSecurityModes.None, nameof(value));
                _securityMode = value;
            }
        }


        /// <summary>
        /// Returns whether this object is equal to the other specified object.
        /// </summary>
        /// <param name="obj">The other object.</param>
        /// <returns>
        /// True if this object is equal to the other specified object.
        /// </returns>
        public override bool Equals(object? obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAPubSubGroupElement) obj);
        }

        /// <summary>
        /// Returns a hash code for this object.
        /// </summary>
        /// <returns>
        /// A hash code for this object.
        /// </returns>
        public override int GetHashCode()
        {
            // The multiply by 397 is allowed to wrap. Key services and message size are left out
            // of the hash, which is allowed because equal groups still hash equally.
            unchecked
            {
                var hashCode = base.GetHashCode();
                hashCode = (hashCode*397) ^ _securityGroupId.GetHashCode();
                hashCode = (hashCode*397) ^ (int) SecurityMode;
                return hashCode;
            }
        }

        /// <summary>
        /// Formats the value of the current instance using the specified format.
        /// </summary>
        /// <param name="format">The <see cref="string" /> specifying the format to use.</param>
        /// <param name="formatProvider">The provider to use to format the value or <b>null</b> to obtain the numeric format information from the current locale setting 
        /// of the operating system.</param>
        /// <returns>
        /// The <see cref="string" /> representation of the value of this instance as specified by format.
        /// </returns>
        public override string ToString(string? format, IFormatProvider? formatProvider)
        {
            // The result keeps the base quoted name and adds the security mode, for example "G1",
            // SecurityMode=None.
            return ((FormattableString) $"{base.ToString(format, formatProvider)}, SecurityMode={SecurityMode}")
                .ToString(formatProvider);
        }

        #region Non-public members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _maximumNetworkMessageSize;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAMessageSecurityModes _securityMode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _securityGroupId = string.Empty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ItemNotNull]
        private UADiscoveryElementCollection _securityKeyServices = new UADiscoveryElementCollection();

        /// <summary>
        /// Returns whether this object is equal to the other specified object.
        /// </summary>
        /// <param name="other">The other object.</param>
        /// <returns>
        /// True if this object is equal to the other specified object.
        /// </returns>
        protected bool Equals([NotNull] UAPubSubGroupElement other)
        {
            Always.RequiresNotNull(other);
            return base.Equals(other) && _maximumNetworkMessageSize == other._maximumNetworkMessageSize &&
                   string.Equals(_securityGroupId, other._securityGroupId) &&
                   _securityKeyServices.SequenceEqual(other._securityKeyServices) &&
                   SecurityMode == other.SecurityMode;
        }


        /// <summary>
        /// Checks constitutional invariants.
        /// </summary>
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
        }

        #region Designer Support

        private void ResetSecurityKeyServices()
        {
            SecurityKeyServices.Clear();
        }


        private bool ShouldSerializeSecurityKeyServices()
        {
            return SecurityKeyServices.Count > 0;
        }

        #endregion

        #region COM Support

        /// <summary>
        /// Implements the <see cref="_UAPubSubGroupElement.DisplayString" /> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAPubSubGroupElement.DisplayString => ToString();

        /// <summary>
        /// Implements the <see cref="_UAPubSubGroupElement.GetType" /> method.
        /// </summary>
        Type _UAPubSubGroupElement.GetType()
        {
            return base.GetType();
        }

        /// <summary>
        /// Implements the <see cref="_UAPubSubGroupElement.Name" /> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string? _UAPubSubGroupElement.Name
        {
            get => Name;
            set => Name = value ?? String.Empty;
        }

        /// <summary>
        /// Implements the <see cref="_UAPubSubGroupElement.SecurityGroupId" /> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string? _UAPubSubGroupElement.SecurityGroupId
        {
            get => SecurityGroupId;
            // COM null is mapped to the empty string so the non-null rule of SecurityGroupId is
            // kept.
            set => SecurityGroupId = value ?? String.Empty;
        }


        #endregion

        #endregion
    }
}
