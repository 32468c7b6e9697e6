#if (UANET || VANILLA || OPCUA)
using JetBrains.Annotations;

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Engine.ComTypes;

namespace BriviNex.EasyOpc.UA.Engine
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAClientSessionParameters))]
    [ComVisible(true)]
    [Description("Contains parameters that influence the behavior of the component on the enhanced session level.")]
    [Designable]
    [DisplayName("OPC-UA Enhanced Client Session Parameters")]
    [Guid("3F2A5922-8393-486D-B8D2-FD82E006971F")]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.UAEnhancedClientSessionParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(UAEnhancedClientSessionParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UAEnhancedClientSessionParameters : UAClientSessionParameters, _UAEnhancedClientSessionParameters
    {
        public const bool DefaultEnableStatusSubscription = true;
        public const int DefaultServerShutdownRetrialDelay = 10000;
        public const int DefaultStatusSubscriptionSamplingInterval = 15000;

        public UAEnhancedClientSessionParameters()
        {
        }

        public UAEnhancedClientSessionParameters([NotNull] UAClientSessionParameters clientSessionParameters)
            : base(Always.PassThroughNonNull(clientSessionParameters, nameof(clientSessionParameters)))
        {
        }

        public UAEnhancedClientSessionParameters([NotNull] UAEnhancedClientSessionParameters enhancedSessionParameters)
            : base((UAClientSessionParameters)Always.PassThroughNonNull(enhancedSessionParameters, nameof(enhancedSessionParameters)))
        {
            EnableStatusSubscription = enhancedSessionParameters.EnableStatusSubscription;
            MaximumMonitoredItemsPerSubscription = enhancedSessionParameters.MaximumMonitoredItemsPerSubscription;
            ServerShutdownRetrialDelay = enhancedSessionParameters.ServerShutdownRetrialDelay;
            StatusSubscriptionSamplingInterval = enhancedSessionParameters.StatusSubscriptionSamplingInterval;
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected UAEnhancedClientSessionParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            EnableStatusSubscription = info.GetBoolean("EnableStatusSubscription");
            MaximumMonitoredItemsPerSubscription = info.GetInt32("MaximumMonitoredItemsPerSubscription");
            ServerShutdownRetrialDelay = info.GetInt32("ServerShutdownRetrialDelay");
            StatusSubscriptionSamplingInterval = info.GetInt32("StatusSubscriptionSamplingInterval");
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAEnhancedClientSessionParameters Default
        {
            [ThrowsNothing]
            get { return new UAEnhancedClientSessionParameters(); }
        }

        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UAEnhancedClientSessionParameters left, [CanBeNull] UAEnhancedClientSessionParameters right)
        {
            return Equals(left, right);
        }

        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UAEnhancedClientSessionParameters left, [CanBeNull] UAEnhancedClientSessionParameters right)
        {
            return !Equals(left, right);
        }

        [DefaultValue(DefaultEnableStatusSubscription)]
        [Description("Determines whether the server status monitoring subscription will be enabled.")]
        [DisplayName("Enable Status Subscription")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValue(true)]
        [ValidValue(false)]
        public bool EnableStatusSubscription { get; set; }

        [DefaultValue(-1)]
        [Description("The maximum number of monitored items the client will put into one subscription.")]
        [DisplayName("Maximum Monitored Items Per Subscription")]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(-1)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(1, int.MaxValue)]
        public int MaximumMonitoredItemsPerSubscription
        {
            [ThrowsNothing]
            get { return _maximumMonitoredItemsPerSubscription; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= -1, nameof(value));
                _maximumMonitoredItemsPerSubscription = value;
            }
        }

        [DefaultValue(DefaultServerShutdownRetrialDelay)]
        [Description("Retrial delay after server shutdown (in milliseconds).")]
        [DisplayName("Server Shutdown Retrial Delay")]
        [Editor("BriviNex.BaseLib.Forms.Design.MillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [UnitOfMeasure("ms")]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(1, int.MaxValue)]
        public int ServerShutdownRetrialDelay
        {
            [ThrowsNothing]
            get { return _serverShutdownRetrialDelay; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value > 0, nameof(value));
                _serverShutdownRetrialDelay = value;
            }
        }

        [DefaultValue(DefaultStatusSubscriptionSamplingInterval)]
        [Description("The sampling interval the client uses when subscribing to server status information (in milliseconds).")]
        [DisplayName("Status Subscription Sampling Interval")]
        [Editor("BriviNex.BaseLib.Forms.Design.MillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1000, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [UnitOfMeasure("ms")]
        [ValidValue(-1)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(-1, int.MaxValue)]
        public int StatusSubscriptionSamplingInterval
        {
            [ThrowsNothing]
            get { return _statusSubscriptionSamplingInterval; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                UAUtilities.ValidateSamplingInterval(value, nameof(value));
                _statusSubscriptionSamplingInterval = value;
            }
        }

        [ThrowsNothing]
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAEnhancedClientSessionParameters)obj);
        }

        [ThrowsNothing]
        public override int GetHashCode()
        {
            return (base.GetHashCode() * 397 ^ ServerShutdownRetrialDelay) * 397 ^ StatusSubscriptionSamplingInterval;
        }

        [ThrowsNothing]
        public override void Reset()
        {
            base.Reset();
            EnableStatusSubscription = DefaultEnableStatusSubscription;
            MaximumMonitoredItemsPerSubscription = -1;
            ServerShutdownRetrialDelay = DefaultServerShutdownRetrialDelay;
            StatusSubscriptionSamplingInterval = DefaultStatusSubscriptionSamplingInterval;
        }

        [ThrowsNothing]
        public override object Clone()
        {
            return DeepClone();
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            info.AddValue("EnableStatusSubscription", EnableStatusSubscription);
            info.AddValue("MaximumMonitoredItemsPerSubscription", MaximumMonitoredItemsPerSubscription);
            info.AddValue("ServerShutdownRetrialDelay", ServerShutdownRetrialDelay);
            info.AddValue("StatusSubscriptionSamplingInterval", StatusSubscriptionSamplingInterval);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UAEnhancedClientSessionParameters.DisplayString
        {
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string _UAEnhancedClientSessionParameters.StandardName
        {
            [ThrowsNothing]
            get { return ((_Parameters)this).StandardName; }
            [Throws(typeof(ArgumentException))]
            set { ((_Parameters)this).StandardName = value; }
        }

        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] UAEnhancedClientSessionParameters other)
        {
            Always.RequiresNotNull(other, nameof(other));
            if (!base.Equals((UAClientSessionParameters)other))
                return false;
            return EnableStatusSubscription == other.EnableStatusSubscription &&
                   MaximumMonitoredItemsPerSubscription == other.MaximumMonitoredItemsPerSubscription &&
                   ServerShutdownRetrialDelay == other.ServerShutdownRetrialDelay &&
                   StatusSubscriptionSamplingInterval == other.StatusSubscriptionSamplingInterval;
        }

        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));
            base.ReadXmlElement(reader);
            EnableStatusSubscription = reader.ReadElementContentAsBooleanWithDefault("EnableStatusSubscription", XmlNs, DefaultEnableStatusSubscription);
            MaximumMonitoredItemsPerSubscription = reader.ReadElementContentAsIntWithDefault("MaximumMonitoredItemsPerSubscription", XmlNs, -1);
            ServerShutdownRetrialDelay = reader.ReadElementContentAsIntWithDefault("ServerShutdownRetrialDelay", XmlNs, DefaultServerShutdownRetrialDelay);
            StatusSubscriptionSamplingInterval = reader.ReadElementContentAsIntWithDefault("StatusSubscriptionSamplingInterval", XmlNs, DefaultStatusSubscriptionSamplingInterval);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsBooleanWithDefault("EnableStatusSubscription", XmlNs, EnableStatusSubscription, DefaultEnableStatusSubscription);
            writer.WriteElementStringAsIntWithDefault("MaximumMonitoredItemsPerSubscription", XmlNs, MaximumMonitoredItemsPerSubscription, -1);
            writer.WriteElementStringAsIntWithDefault("ServerShutdownRetrialDelay", XmlNs, ServerShutdownRetrialDelay, DefaultServerShutdownRetrialDelay);
            writer.WriteElementStringAsIntWithDefault("StatusSubscriptionSamplingInterval", XmlNs, StatusSubscriptionSamplingInterval, DefaultStatusSubscriptionSamplingInterval);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            [ThrowsNothing]
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }

        [NotNull]
        [ThrowsNothing]
        private UAEnhancedClientSessionParameters DeepClone()
        {
            return new UAEnhancedClientSessionParameters(this);
        }

        Type _UAEnhancedClientSessionParameters.GetType()
        {
            return GetType();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _serverShutdownRetrialDelay;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _statusSubscriptionSamplingInterval;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _maximumMonitoredItemsPerSubscription = -1;
    }
}
#endif
