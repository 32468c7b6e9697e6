using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// A client mapping source that represents OPC Data Access item.
    /// An OPC Data Access item is also called an "OPC Data Access tag".
    [System.Runtime.InteropServices.ComVisible(false)]
    [Description("A client mapping source that represents OPC Data Access item.")]
    [DisplayName("OPC-DA Client Item Source")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, "
            + "Version=5.84.374.1, Culture=neutral, "
            + "PublicKeyToken=c45dd07c296c13ff")]
    public sealed class DAClientItemSource : DAItemSource
    {
        /// Initializes a new instance of the class.
        /// serverDescriptor: Reference to the OPC server.
        /// itemDescriptor: The "tag name", e.g. "Pressure" or "Channel1.Device1.Pressure".
        public DAClientItemSource([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor)
            : this(Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)), Always.PassThroughNonNull(itemDescriptor, nameof(itemDescriptor)), null, null)
        {
        }

        /// Initializes a new instance of the class.
        /// serverDescriptor: Reference to the OPC server.
        /// itemDescriptor: The "tag name", e.g. "Pressure" or "Channel1.Device1.Pressure".
        /// groupParameters: Provides parameters of the group (subscription) object.
        public DAClientItemSource([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor, [NotNull] DAGroupParameters groupParameters)
            : this(Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)), Always.PassThroughNonNull(itemDescriptor, nameof(itemDescriptor)), Always.PassThroughNonNull(groupParameters, nameof(groupParameters)), null)
        {
        }

        /// Initializes a new instance of the class.
        /// serverDescriptor: Reference to the OPC server.
        /// itemDescriptor: The "tag name", e.g. "Pressure" or "Channel1.Device1.Pressure".
        /// readParameters: Provides specific read parameters.
        public DAClientItemSource([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor, [NotNull] DAReadParameters readParameters)
            : this(Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)), Always.PassThroughNonNull(itemDescriptor, nameof(itemDescriptor)), null, Always.PassThroughNonNull(readParameters, nameof(readParameters)))
        {
        }

        /// Initializes a new instance of the class.
        /// serverDescriptor: Reference to the OPC server.
        /// itemDescriptor: The "tag name", e.g. "Pressure" or "Channel1.Device1.Pressure".
        /// groupParameters: Provides parameters of the group (subscription) object.
        /// readParameters: Provides specific read parameters.
        public DAClientItemSource([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor, [CanBeNull] DAGroupParameters groupParameters, [CanBeNull] DAReadParameters readParameters)
            : base(Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)), Always.PassThroughNonNull(itemDescriptor, nameof(itemDescriptor)))
        {
            // Either parameter object may be null, meaning no specific settings were given; both
            // take part in equality and hashing, so sources that differ only in these settings are
            // distinct.
            GroupParameters = groupParameters;
            ReadParameters = readParameters;
        }

        /// The OPC item involved in the operation.
        [NotNull]
        [Description("The OPC item involved in the operation.")]
        [DisplayName("Item Descriptor")]
        public DAItemDescriptor ItemDescriptor { get { return (DAItemDescriptor)NodeDescriptor; } }

        /// An object containing parameters of the subscription, such as the requested update rate.
        [CanBeNull]
        [DefaultValue(null)]
        [Description("An object containing subscription parameters, such as the requested update rate.")]
        [DisplayName("Group Parameters")]
        public DAGroupParameters GroupParameters { get; private set; }
        
        /// The read parameters (such as data source or value age).
        [CanBeNull]
        [DefaultValue(null)]
        [Description("The read parameters (such as data source or value age).")]
        [DisplayName("Read Parameters")]
        public DAReadParameters ReadParameters { get; private set; }

        /// Gets the number of subscriptions tied to this source.
        [DefaultValue(0)]
        [Description("Gets the number of subscriptions tied to this source.")]
        [DisplayName("Subscription Count")]
        public Int32 SubscriptionCount { get; internal set; }

        // Handle of the OPC group.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Int32 SubscriptionHandle { get; set; }

        /// Indicates whether the current object is equal to another object of the same type.
        public bool Equals([CanBeNull] DAClientItemSource other)
        {
            // The cast to object avoids calling the overloaded == operator, which would route back
            // through Equals and recurse.
            if ((object)other == null)
                return false;
            // Optimization for a common case
            if (ReferenceEquals(this, other))
                return true;
            // Check the base and all fields here.
            return
                (
                base.Equals((DAMappingSource)other) &&
                Equals(other.GroupParameters, GroupParameters) &&
                Equals(other.ReadParameters, ReadParameters)
                );
        }

        /// Determines whether the specified object is equal to the current object.
        public override Boolean Equals(Object obj)
        {
            if (obj == null)
                return false;
            // optimization for a common success case
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match is required, so a subclass or another DAItemSource for the same
            // server and tag never compares equal to this type.
            if (obj.GetType() != typeof(DAClientItemSource))
                return false;
            return Equals((DAClientItemSource)obj);
        }

        /// Serves as a hash function for a particular type.
        public override int GetHashCode()
        {
            // Multiplication may overflow Int32; unchecked lets it wrap instead of throwing, which
            // is acceptable for a hash.
            unchecked
            {
                var result = base.GetHashCode();
                // The base hash is mixed with the group parameters by multiplying by 397, then
                // XORed with the read parameters; a null parameter object contributes 0, matching
                // Equals, which treats two null parameters as equal.
                result = (result*397) ^ (GroupParameters != null ? GroupParameters.GetHashCode() : 0);
                result = result ^ (ReadParameters != null ? ReadParameters.GetHashCode() : 0);
                return result;
            }
        }

        /// Indicates whether two objects are considered as identical values.
        public static bool operator == ([CanBeNull] DAClientItemSource left, [CanBeNull] DAClientItemSource right)
        {
            // The static object.Equals handles two nulls (true) and one null (false) before
            // calling the overridden Equals, so these operators accept null on either side.
            return Equals(left, right);
        }

        /// Indicates whether two objects are considered as different values.
        public static bool operator != ([CanBeNull] DAClientItemSource left, [CanBeNull] DAClientItemSource right)
        {
            return !Equals(left, right);
        }

        /// Invoked when an item changes.
        internal void ItemChanged([NotNull] Object sender, [NotNull] EasyDAItemChangedEventArgs eventArgs)
        {
            // The incoming change arguments are treated as the single result handed to every bound
            // member; the same object is passed to each mapping, not a per-mapping copy.
            var changedEventArgs = (DAVtqResult)eventArgs;
            // The mapper that owns this subscription travels in the subscription's State, so
            // failures are reported to the mapper that started it rather than to any mapper this
            // source may also be used by.
            var mapper = (DAClientMapper) eventArgs.Arguments.State;
            foreach (var mapping in Mappings)
            {
                // Mappings that are bound but not currently subscribed are skipped, so one tag
                // change reaches only the members whose subscription is active.
                if (mapping.Subscribed)
                {
                    // A failure in one member is caught per mapping, so the remaining mappings
                    // still receive the value and each failure is reported separately with this
                    // source as its origin.
                    try
                    {
                        mapping.SetResult(changedEventArgs);
                    }
                    catch (Exception exception)
                    {
                        mapper.RaiseUpdateFailure(exception, this);
                    }
                }
            }
        }

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IEnumerable<DAClientItemMapping> Mappings
        {
            // Every mapping attached to this source is expected to be a DAClientItemMapping; any
            // other type throws InvalidCastException during enumeration.
            get { return base.Mappings.Cast<DAClientItemMapping>(); }
        }
    }
}
