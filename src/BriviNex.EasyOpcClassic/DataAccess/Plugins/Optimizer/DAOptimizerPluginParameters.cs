using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.DataAccess.Plugins.Optimizer.ComTypes;
using BriviNex.EasyOpc.DataAccess.Optimization;

namespace BriviNex.EasyOpc.DataAccess.Plugins.Optimizer
{
    /// <summary>
    /// Contains standard parameters for OPC-DA Optimizer plug-in.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DAOptimizerPluginParameters))]
    [ComVisible(true)]
    [Description("Contains parameters for OPC-DA Optimizer plug-in.")]
    [BriviNex.BaseLib.Annotations.Designable]
    [DisplayName("OPC-DA Optimizer Plug-in Parameters")]
    [Guid("604D1739-EE3A-40BC-B866-95AC5691E1D3")]
    [InheritTesters(false)]
    [Instances(typeof(DAOptimizerPluginParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class DAOptimizerPluginParameters : Parameters, _DAOptimizerPluginParameters
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="DAOptimizerPluginParameters"/> class.
        /// </summary>
        public DAOptimizerPluginParameters()
        {
            // Reset gives the four nested-parameter fields non-null values. The property
            // initializers cover only the flags, so without this call a new instance would break
            // the not-null rule the getters and ObjectInvariant rely on.
            Reset();
        }

        /// <summary>
        /// Creates a new instance of the <see cref="DAOptimizerPluginParameters"/> class, by copying from another instance.
        /// </summary>
        /// <param name="optimizerPluginParameters">Instance of the <see cref="DAOptimizerPluginParameters"/> class to copy from.</param>
        public DAOptimizerPluginParameters([NotNull] DAOptimizerPluginParameters optimizerPluginParameters)
            : base(Always.PassThroughNonNull(optimizerPluginParameters, nameof(optimizerPluginParameters)))
        {
            // The base constructor call has already checked the argument through
            // PassThroughNonNull. This check repeats the same guard before any member of the
            // argument is read.
            Always.RequiresNotNull(optimizerPluginParameters, nameof(optimizerPluginParameters));

            // The sub-parameter objects are copied through their copy constructors rather than by
            // sharing the reference. Changing a nested setting on the copy then leaves the source
            // untouched. Clone relies on this for its deep copy.
            this.AutoSubscribingParameters = new DAAutoSubscribingParameters(optimizerPluginParameters.AutoSubscribingParameters);

            // The flags are bools, so plain assignment copies them fully.
            this.EnableAutoSubscribing = optimizerPluginParameters.EnableAutoSubscribing;
            this.EnableItemCaching = optimizerPluginParameters.EnableItemCaching;
            this.EnableParameterBucketing = optimizerPluginParameters.EnableParameterBucketing;
            this.EnableParameterRestricting = optimizerPluginParameters.EnableParameterRestricting;
            this.EnableServerDatabase = optimizerPluginParameters.EnableServerDatabase;
            this.EnableRequestChunking = optimizerPluginParameters.EnableRequestChunking;
            this.EnableRequestMerging = optimizerPluginParameters.EnableRequestMerging;
            this.EnableSubscriptionBlending = optimizerPluginParameters.EnableSubscriptionBlending;

            this.ParameterBucketingParameters = new DAParameterBucketingParameters(optimizerPluginParameters
                .ParameterBucketingParameters);

            this.ParameterRestrictingParameters = new DAParameterRestrictingParameters(optimizerPluginParameters
                .ParameterRestrictingParameters);

            this.RequestChunkingParameters = new DARequestChunkingParameters(optimizerPluginParameters
                .RequestChunkingParameters);
        }

        /// <summary>
        /// Creates an instance of the <see cref="DAOptimizerPluginParameters"/> class,
        /// by deserializing the specified <see cref="SerializationInfo"/>.
        /// </summary>
        /// <param name="info">Serialization info to deserialize from.</param>
        /// <param name="context">Streaming context for the deserialization.</param>
        private DAOptimizerPluginParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            Debug.Assert(info != null);

            // Fields are assigned directly here, so the setters' null checks are bypassed.
            // GetObjectNotNull takes over that guard. The keys must match those written in
            // GetObjectData, and nameof ties them to the property names. Renaming a property
            // therefore changes the key and stops older binary payloads from loading.
            _autoSubscribingParameters = info.GetObjectNotNull<DAAutoSubscribingParameters>(nameof(AutoSubscribingParameters));
            EnableAutoSubscribing = info.GetBoolean(nameof(EnableAutoSubscribing));
            EnableItemCaching = info.GetBoolean(nameof(EnableItemCaching));
            EnableParameterBucketing = info.GetBoolean(nameof(EnableParameterBucketing));
            EnableParameterRestricting = info.GetBoolean(nameof(EnableParameterRestricting));
            EnableServerDatabase = info.GetBoolean(nameof(EnableServerDatabase));
            EnableRequestChunking = info.GetBoolean(nameof(EnableRequestChunking));
            EnableRequestMerging = info.GetBoolean(nameof(EnableRequestMerging));
            EnableSubscriptionBlending = info.GetBoolean(nameof(EnableSubscriptionBlending));
            _parameterBucketingParameters = info.GetObjectNotNull<DAParameterBucketingParameters>(nameof(ParameterBucketingParameters));
            _parameterRestrictingParameters = info.GetObjectNotNull<DAParameterRestrictingParameters>(nameof(ParameterRestrictingParameters));
            _requestChunkingParameters = info.GetObjectNotNull<DARequestChunkingParameters>(nameof(RequestChunkingParameters));
        }

        #endregion

        #region Declarations

        /// <summary>
        /// Gets a new instance of the <see cref="DAOptimizerPluginParameters"/> class
        /// initialized to its default value.
        /// </summary>
        /// <remarks>
        /// <para>Its purpose is to prevent a repetitive creation of a default instance,
        /// e.g. inside a loop.</para>
        /// </remarks>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        // Not const!
        public static DAOptimizerPluginParameters Default => new DAOptimizerPluginParameters();

        /// <summary>
        /// Gets the default value of the <see cref="DAOptimizerPluginParameters.AutoSubscribingParameters"/> property.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        // Not const!
        public static DAAutoSubscribingParameters DefaultAutoSubscribingParameters => DAAutoSubscribingParameters.Default;

        /// <summary>
        /// Gets the default value of the <see cref="DAOptimizerPluginParameters.ParameterBucketingParameters"/> property.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        // Not const!
        public static DAParameterBucketingParameters DefaultParameterBucketingParameters => DAParameterBucketingParameters.Default;

        /// <summary>
        /// Gets the default value of the <see cref="DAOptimizerPluginParameters.ParameterRestrictingParameters"/> property.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        // Not const!
        public static DAParameterRestrictingParameters DefaultParameterRestrictingParameters => DAParameterRestrictingParameters.Default;

        /// <summary>
        /// Gets the default value of the <see cref="DAOptimizerPluginParameters.RequestChunkingParameters"/> property.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        // Not const!
        public static DARequestChunkingParameters DefaultRequestChunkingParameters => DARequestChunkingParameters.Default;

        #endregion

        #region Operators

        /// <summary>
        /// Equality for two objects.
        /// </summary>
        public static bool operator ==([CanBeNull] DAOptimizerPluginParameters first, [CanBeNull] DAOptimizerPluginParameters second)
        {
            // ReSharper disable once AssignNullToNotNullAttribute
            return ReferenceEquals(first, second) || ((first is not null) && (second is not null) && first.Equals(second));
        }

        /// <summary>
        /// Inequality for two objects.
        /// </summary>
        public static bool operator !=([CanBeNull] DAOptimizerPluginParameters first, [CanBeNull] DAOptimizerPluginParameters second)
        {
            return !(first == second);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the auto-subscribing parameters.
        /// </summary>
        /// <value>
        /// The value is of the <see cref="DAAutoSubscribingParameters"/> class.
        /// </value>
        [Description("Contains parameters for OPC-DA auto-subscribing client.")]
        [DisplayName("Auto-Subscribing Parameters")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        // No [DebuggerBrowsable] attribute needed.
        public DAAutoSubscribingParameters AutoSubscribingParameters
        {
            // This returns the stored instance itself, not a copy, so changes made through it
            // modify this object.
            [Pure]
            get { return _autoSubscribingParameters; }
            set
            {
                // Check preconditions
                Always.RequiresNotNull(value, nameof(value));

                // The reference is stored as given, so the caller and this object share the same
                // nested instance afterwards.
                _autoSubscribingParameters = value;
            }
        }

        /// <summary>
        /// Gets or sets a flag telling whether auto-subscribing is enabled.
        /// </summary>
        /// <value>
        /// The value is a flag telling whether auto-subscribing is enabled.
        /// </value>
        [Description("Determines whether auto-subscribing is enabled.")]
        [DisplayName("Enable Auto-Subscribing")]
        [DefaultValue(false)]
        [PropertyBehavior(true)]
        // No [DebuggerBrowsable] attribute needed.
        public bool EnableAutoSubscribing { get; set; }

        /// <summary>
        /// Gets or sets a flag telling whether item caching is enabled.
        /// </summary>
        /// <value>
        /// The value is a flag telling whether item caching is enabled.
        /// </value>
        [Description("Determines whether item caching is enabled.")]
        [DisplayName("Enable Item Caching")]
        [DefaultValue(true)]
        [PropertyBehavior(true)]
        // No [DebuggerBrowsable] attribute needed.
        public bool EnableItemCaching { get; set; } = true;

        /// <summary>
        /// Gets or sets a flag telling whether parameter bucketing is enabled.
        /// </summary>
        /// <value>
        /// The value is a flag telling whether parameter bucketing is enabled.
        /// </value>
        [Description("Determines whether parameter bucketing is enabled.")]
        [DisplayName("Enable Parameter Bucketing")]
        [DefaultValue(true)]
        [PropertyBehavior(true)]
        // No [DebuggerBrowsable] attribute needed.
        public bool EnableParameterBucketing { get; set; } = true;

        /// <summary>
        /// Gets or sets a flag telling whether parameter restricting is enabled.
        /// </summary>
        /// <value>
        /// The value is a flag telling whether parameter restricting is enabled.
        /// </value>
        [Description("Determines whether parameter restricting is enabled.")]
        [DisplayName("Enable Parameter Restricting")]
        [DefaultValue(true)]
        [PropertyBehavior(true)]
        // No [DebuggerBrowsable] attribute needed.
        public bool EnableParameterRestricting { get; set; } = true;

        /// <summary>
        /// Gets or sets a flag telling whether ProgID database is enabled.
        /// </summary>
        /// <value>
        /// The value is a flag telling whether ProgID database is enabled.
        /// </value>
        [Description("Determines whether ProgID database is enabled.")]
        [DisplayName("Enable Server Database")]
        [DefaultValue(true)]
        [PropertyBehavior(true)]
        // No [DebuggerBrowsable] attribute needed.
        public bool EnableServerDatabase { get; set; } = true;

        /// <summary>
        /// Gets or sets a flag telling whether request chunking is enabled.
        /// </summary>
        /// <value>
        /// The value is a flag telling whether request chunking is enabled.
        /// </value>
        [Description("Determines whether request chunking is enabled.")]
        [DisplayName("Enable Request Chunking")]
        [DefaultValue(true)]
        [PropertyBehavior(true)]
        // No [DebuggerBrowsable] attribute needed.
        public bool EnableRequestChunking { get; set; } = true;

        /// <summary>
        /// Gets or sets a flag telling whether request merging is enabled.
        /// </summary>
        /// <value>
        /// The value is a flag telling whether request merging is enabled.
        /// </value>
        [Description("Determines whether request merging is enabled.")]
        [DisplayName("Enable Request Merging")]
        [DefaultValue(true)]
        [PropertyBehavior(true)]
        // No [DebuggerBrowsable] attribute needed.
        public bool EnableRequestMerging { get; set; } = true;

        /// <summary>
        /// Gets or sets a flag telling whether subscription blending is enabled.
        /// </summary>
        /// <value>
        /// The value is a flag telling whether subscription blending is enabled.
        /// </value>
        [Description("Determines whether subscription blending is enabled.")]
        [DisplayName("Enable Subscription Blending")]
        [DefaultValue(true)]
        [PropertyBehavior(true)]
        // No [DebuggerBrowsable] attribute needed.
        public bool EnableSubscriptionBlending { get; set; } = true;

        /// <summary>
        /// Gets or sets the parameter bucketing parameters.
        /// </summary>
        /// <value>
        /// The value is of the <see cref="DAParameterBucketingParameters"/> class.
        /// </value>
        [Description("Contains parameters for OPC-DA parameter bucketing client.")]
        [DisplayName("Parameter Bucketing Parameters")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        // No [DebuggerBrowsable] attribute needed.
        public DAParameterBucketingParameters ParameterBucketingParameters
        {
            [Pure]
            get { return _parameterBucketingParameters; }
            set
            {
                // Check preconditions
                Always.RequiresNotNull(value, nameof(value));

                _parameterBucketingParameters = value;
            }
        }

        /// <summary>
        /// Gets or sets the parameter restricting parameters.
        /// </summary>
        /// <value>
        /// The value is of the <see cref="DAParameterRestrictingParameters"/> class.
        /// </value>
        [Description("Contains parameters for OPC-DA parameter restricting client.")]
        [DisplayName("Parameter Restricting Parameters")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        // No [DebuggerBrowsable] attribute needed.
        public DAParameterRestrictingParameters ParameterRestrictingParameters
        {
            [Pure]
            get { return _parameterRestrictingParameters; }
            set
            {
                // Check preconditions
                Always.RequiresNotNull(value, nameof(value));

                _parameterRestrictingParameters = value;
            }
        }

        /// <summary>
        /// Gets or sets the request chunking parameters.
        /// </summary>
        /// <value>
        /// The value is of the <see cref="DARequestChunkingParameters"/> class.
        /// </value>
        [Description("Contains parameters for OPC-DA request chunking client.")]
        [DisplayName("Request Chunking Parameters")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        // No [DebuggerBrowsable] attribute needed.
        public DARequestChunkingParameters RequestChunkingParameters
        {
            [Pure]
            get { return _requestChunkingParameters; }
            set
            {
                // Check preconditions
                Always.RequiresNotNull(value, nameof(value));

                _requestChunkingParameters = value;
            }
        }

        // This gives COM clients the same text as ToString.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _DAOptimizerPluginParameters.DisplayString => ToString();

        // IgnoreDataMember keeps this COM-only view out of data-contract serialization. That way
        // the base's StandardName is not stored twice.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string _DAOptimizerPluginParameters.StandardName
        {
            // This forwards to the base class's _Parameters implementation, so COM and .NET
            // callers share one stored value.
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        #endregion

        #region Standard implementations

        /// <summary>
        /// Determines whether the specified <see cref="object"/> instance is equal to the current instance.
        /// </summary>
        /// <param name="obj">The object to compare with the current instance.</param>
        /// <returns>True if the specified Object is equal to the current Object; otherwise, false.</returns>
        /// <see href="https://stackoverflow.com/questions/2826668"/>
        public override bool Equals(object obj)
        {
            // ReSharper disable once HeapView.SuspiciousBaseCallOfVirtualMember
            return
                obj is not null &&
                (ReferenceEquals(this, obj) ||
                (obj.GetType() == GetType() && Equals((DAOptimizerPluginParameters)obj)));
        }

        /// <summary>
        /// Determines whether the specified <see cref="DAOptimizerPluginParameters"/> instance is equal to the current instance.
        /// </summary>
        /// <param name="other">Instance of the <see cref="DAOptimizerPluginParameters"/> class to compare with the current instance.</param>
        /// <returns>True if the specified <see cref="DAOptimizerPluginParameters"/> is equal to the current <see cref="DAOptimizerPluginParameters"/>; otherwise, false.</returns>
        public bool Equals([CanBeNull] DAOptimizerPluginParameters other)
        {
            // Nested parameter objects are compared with their own == operators, so equality
            // depends on how those types define it. The base part of the state is compared first,
            // through base.Equals.
            return
                !(other is null) &&
                // ReSharper disable once HeapView.SuspiciousBaseCallOfVirtualMember
                base.Equals(other) &&
                other.AutoSubscribingParameters == AutoSubscribingParameters &&
                other.EnableAutoSubscribing == EnableAutoSubscribing &&
                other.EnableItemCaching == EnableItemCaching &&
                other.EnableParameterBucketing == EnableParameterBucketing &&
                other.EnableParameterRestricting == EnableParameterRestricting &&
                other.EnableServerDatabase == EnableServerDatabase &&
                other.EnableRequestChunking == EnableRequestChunking &&
                other.EnableRequestMerging == EnableRequestMerging &&
                other.EnableSubscriptionBlending == EnableSubscriptionBlending &&
                other.ParameterBucketingParameters == ParameterBucketingParameters &&
                other.ParameterRestrictingParameters == ParameterRestrictingParameters &&
                other.RequestChunkingParameters == RequestChunkingParameters;
        }

        /// <summary>
        /// Returns a hash code for the current instance.
        /// </summary>
        /// <returns>A 32-bit hash code for the current instance.</returns>
        public override int GetHashCode()
        {
            // ReSharper disable once HeapView.SuspiciousBaseCallOfVirtualMember
            return base.GetHashCode() ^ RequestChunkingParameters.GetHashCode();
        }

        /// <summary>
        /// Returns string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current <see cref="DAOptimizerPluginParameters"/>.</returns>
        public override string ToString()
        {
            // This is a fixed text, so it never reflects the current settings. Two different
            // instances produce the same string.
            return "DA Optimizer Parameters";
        }

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        /// <returns>Cloned object.</returns>
        public override object Clone()
        {
            // Clone returns a new instance built by the copy constructor, with separate nested
            // parameter objects.
            return DeepClone();
        }

        /// <summary>
        /// Serializes this object to the <see cref="SerializationInfo"/>.
        /// </summary>
        /// <param name="info">Serialization info to serialize to.</param>
        /// <param name="context">Streaming context for the serialization.</param>
        /// <exception cref="ArgumentNullException">Argument <paramref name="info"/> is null.</exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Check preconditions
            Always.RequiresNotNull(info, nameof(info));

            // Add serialized fields
            base.GetObjectData(info, context);
            // The keys written here are the ones the deserialization constructor reads. The base
            // data is added first, and all twelve values are always written, whether or not they
            // equal their defaults.
            info.AddValue(nameof(AutoSubscribingParameters), AutoSubscribingParameters);
            info.AddValue(nameof(EnableAutoSubscribing), EnableAutoSubscribing);
            info.AddValue(nameof(EnableItemCaching), EnableItemCaching);
            info.AddValue(nameof(EnableParameterBucketing), EnableParameterBucketing);
            info.AddValue(nameof(EnableParameterRestricting), EnableParameterRestricting);
            info.AddValue(nameof(EnableServerDatabase), EnableServerDatabase);
            info.AddValue(nameof(EnableRequestChunking), EnableRequestChunking);
            info.AddValue(nameof(EnableRequestMerging), EnableRequestMerging);
            info.AddValue(nameof(EnableSubscriptionBlending), EnableSubscriptionBlending);
            info.AddValue(nameof(ParameterBucketingParameters), ParameterBucketingParameters);
            info.AddValue(nameof(ParameterRestrictingParameters), ParameterRestrictingParameters);
            info.AddValue(nameof(RequestChunkingParameters), RequestChunkingParameters);
        }

        // This exposes the runtime type through the COM interface, since COM clients cannot call
        // System.Object.GetType directly.
        Type _DAOptimizerPluginParameters.GetType()
        {
            return GetType();
        }

        /// <summary>
        /// Reads the element from the XML reader.
        /// </summary>
        /// <param name="reader">XML reader to read from.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // XmlReader reads forward only, so these reads must stay in the same order as the
            // writes in WriteXmlElement. The base element content comes first on both sides. Each
            // missing element yields the given default, which must agree with Reset and the
            // DefaultValue attributes.
            base.ReadXmlElement(reader);
            this.AutoSubscribingParameters = reader.DeserializeWithDefault<DAAutoSubscribingParameters>(nameof(AutoSubscribingParameters),
                XmlNs, DefaultAutoSubscribingParameters);
            // The false here, unlike the true on the other flags, matches DefaultValue(false) and
            // Reset for EnableAutoSubscribing.
            this.EnableAutoSubscribing = reader.ReadElementContentAsBooleanWithDefault(nameof(EnableAutoSubscribing), XmlNs, false);
            this.EnableItemCaching = reader.ReadElementContentAsBooleanWithDefault(nameof(EnableItemCaching), XmlNs, true);
            this.EnableParameterBucketing = reader.ReadElementContentAsBooleanWithDefault(nameof(EnableParameterBucketing), XmlNs, true);
            this.EnableParameterRestricting = reader.ReadElementContentAsBooleanWithDefault(nameof(EnableParameterRestricting), XmlNs, true);
            this.EnableServerDatabase = reader.ReadElementContentAsBooleanWithDefault(nameof(EnableServerDatabase), XmlNs, true);
            this.EnableRequestChunking = reader.ReadElementContentAsBooleanWithDefault(nameof(EnableRequestChunking), XmlNs, true);
            this.EnableRequestMerging = reader.ReadElementContentAsBooleanWithDefault(nameof(EnableRequestMerging), XmlNs, true);
            this.EnableSubscriptionBlending = reader.ReadElementContentAsBooleanWithDefault(nameof(EnableSubscriptionBlending), XmlNs, true);
            // These element names are string literals rather than nameof, so renaming the property
            // will not change them. They must stay identical to the names used in WriteXmlElement.
            this.ParameterBucketingParameters = reader.DeserializeWithDefault<DAParameterBucketingParameters>("ParameterBucketingParameters", XmlNs, DefaultParameterBucketingParameters);
            this.ParameterRestrictingParameters = reader.DeserializeWithDefault<DAParameterRestrictingParameters>("ParameterRestrictingParameters", XmlNs, DefaultParameterRestrictingParameters);
            this.RequestChunkingParameters = reader.DeserializeWithDefault<DARequestChunkingParameters>(nameof(RequestChunkingParameters),
                XmlNs, DefaultRequestChunkingParameters);
        }

        /// <summary>
        /// Writes the element to the XML writer.
        /// </summary>
        /// <param name="writer">XML writer to write to.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Write order must mirror ReadXmlElement. With the WithDefault helpers, the explicit
            // defaults passed here must equal those used when reading. Otherwise a value equal to
            // one side's default could be written out and then read back differently.
            base.WriteXmlElement(writer);
            writer.SerializeWithDefault(nameof(AutoSubscribingParameters),
                XmlNs, AutoSubscribingParameters, DefaultAutoSubscribingParameters);
            writer.WriteElementStringAsBooleanWithDefault(nameof(EnableAutoSubscribing), XmlNs, EnableAutoSubscribing, false);
            writer.WriteElementStringAsBooleanWithDefault(nameof(EnableItemCaching), XmlNs, EnableItemCaching, true);
            writer.WriteElementStringAsBooleanWithDefault(nameof(EnableParameterBucketing), XmlNs, EnableParameterBucketing, true);
            writer.WriteElementStringAsBooleanWithDefault(nameof(EnableParameterRestricting), XmlNs, EnableParameterRestricting, true);
            writer.WriteElementStringAsBooleanWithDefault(nameof(EnableServerDatabase), XmlNs, EnableServerDatabase, true);
            writer.WriteElementStringAsBooleanWithDefault(nameof(EnableRequestChunking), XmlNs, EnableRequestChunking, true);
            writer.WriteElementStringAsBooleanWithDefault(nameof(EnableRequestMerging), XmlNs, EnableRequestMerging, true);
            writer.WriteElementStringAsBooleanWithDefault(nameof(EnableSubscriptionBlending), XmlNs, EnableSubscriptionBlending, true);
            // These are literal names, the same as the ones read in ReadXmlElement. Changing one
            // side alone means the element is not found on read, and the reader falls back to the
            // default.
            writer.SerializeWithDefault("ParameterBucketingParameters", XmlNs, ParameterBucketingParameters, DefaultParameterBucketingParameters);
            writer.SerializeWithDefault("ParameterRestrictingParameters", XmlNs, ParameterRestrictingParameters, DefaultParameterRestrictingParameters);
            writer.SerializeWithDefault(nameof(RequestChunkingParameters),
                XmlNs, RequestChunkingParameters, DefaultRequestChunkingParameters);
        }

        /// <summary>
        /// Gets the namespace to which the <see cref="DAOptimizerPluginParameters"/> class belongs,
        /// as used by XML (de)serialization.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        // - Not a constant, but we do not want to have to hardwire the value here.  
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<DAOptimizerPluginParameters>(this);

        #endregion

        #region Non-standard implementations

        // The copy constructor does the work. Anything added to the class has to be copied there,
        // or clones will silently lose it.
        [NotNull]
        private DAOptimizerPluginParameters DeepClone()
        {
            return new DAOptimizerPluginParameters(this);
        }

        // Conditional("FullDebug") removes every call to this method unless that symbol is
        // defined. The checks therefore cost nothing in normal builds.
        [UsedImplicitly]
        [Conditional("FullDebug")]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
            // Every constructor and setter keeps these four references non-null. The setters throw
            // ArgumentNullException on null, as the InvalidValue attributes also declare.
            Debug.Assert(_autoSubscribingParameters != null);
            Debug.Assert(_parameterBucketingParameters != null);
            Debug.Assert(_parameterRestrictingParameters != null);
            Debug.Assert(_requestChunkingParameters != null);
        }

        // These values are the single place where the defaults are applied. They must stay in step
        // with the DefaultValue attributes, the XML read and write defaults, and the Default*
        // properties. The one exception is EnableAutoSubscribing, which defaults to false while
        // the other flags default to true.
        private void Reset()
        {
            // Each nested default comes from that type's own Default property.
            this.AutoSubscribingParameters = DefaultAutoSubscribingParameters;
            this.EnableAutoSubscribing = false;
            this.EnableItemCaching = true;
            this.EnableParameterBucketing = true;
            this.EnableParameterRestricting = true;
            this.EnableServerDatabase = true;
            this.EnableRequestChunking = true;
            this.EnableRequestMerging = true;
            this.EnableSubscriptionBlending = true;
            this.ParameterBucketingParameters = DefaultParameterBucketingParameters;
            this.ParameterRestrictingParameters = DefaultParameterRestrictingParameters;
            this.RequestChunkingParameters = DefaultRequestChunkingParameters;
        }

        // ReSharper disable once UnusedMember.Local
        private void ResetAutoSubscribingParameters()
        {
            // The ResetX and ShouldSerializeX naming lets System.ComponentModel find these methods
            // by reflection, for example in a property grid. That is why they look unused.
            // Renaming either the property or the method breaks the pairing.
            AutoSubscribingParameters = DefaultAutoSubscribingParameters;
        }

        // ReSharper disable once UnusedMember.Local
        private bool ShouldSerializeAutoSubscribingParameters()
        {
            // This uses the nested type's != operator against a freshly fetched default. Only a
            // value that differs from the default is marked for serialization.
            return AutoSubscribingParameters != DefaultAutoSubscribingParameters;
        }

        // ReSharper disable once UnusedMember.Local
        private void ResetParameterBucketingParameters()
        {
            ParameterBucketingParameters = DefaultParameterBucketingParameters;
        }

        // ReSharper disable once UnusedMember.Local
        private bool ShouldSerializeParameterBucketingParameters()
        {
            return ParameterBucketingParameters != DefaultParameterBucketingParameters;
        }

        // ReSharper disable once UnusedMember.Local
        private void ResetParameterRestrictingParameters()
        {
            ParameterRestrictingParameters = DefaultParameterRestrictingParameters;
        }

        // ReSharper disable once UnusedMember.Local
        private bool ShouldSerializeParameterRestrictingParameters()
        {
            return ParameterRestrictingParameters != DefaultParameterRestrictingParameters;
        }

        // ReSharper disable once UnusedMember.Local
        private void ResetRequestChunkingParameters()
        {
            RequestChunkingParameters = DefaultRequestChunkingParameters;
        }

        // ReSharper disable once UnusedMember.Local
        private bool ShouldSerializeRequestChunkingParameters()
        {
            return RequestChunkingParameters != DefaultRequestChunkingParameters;
        }

        #endregion

        #region Private and protected members

        // This field holds the state behind the properties. It is hidden from the debugger so that
        // only the property is shown.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DAAutoSubscribingParameters _autoSubscribingParameters;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DAParameterBucketingParameters _parameterBucketingParameters;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DAParameterRestrictingParameters _parameterRestrictingParameters;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DARequestChunkingParameters _requestChunkingParameters;

        #endregion
    }
}
