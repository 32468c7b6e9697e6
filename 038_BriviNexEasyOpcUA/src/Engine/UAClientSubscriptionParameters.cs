using System;
using System.Collections.Generic;
using System.ComponentModel;
#if !(WIN32 || WIN64 || WINCE_ARM || SILVERLIGHT)
using System.ComponentModel.DataAnnotations;
#endif
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Collections;
#if !(WIN32 || WIN64 || WINCE_ARM || SILVERLIGHT)
using BriviNex.BaseLib.Data;
#endif
using BriviNex.BaseLib.Interop;
using BriviNex.BaseLib.Language;
using BriviNex.BaseLib.Objects;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// Contains parameters that influence the behavior of the component on the subscription level.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UAClientSubscriptionParameters))]
    [ComVisible(true)]
    [Guid("E35F93F4-7F3C-4787-95D5-AF8FE737531D")]
    [Description("Contains parameters that influence the behavior of the component on the subscription level.")]
    [Designable]
    [Instances(
        "BriviNex.EasyOpcFactory.UA.Engine.UAClientSubscriptionParametersInstances, BriviNex.EasyOpcFactory, " + SRef.VersionQualifier)]
    [Instances(typeof(UAClientSubscriptionParameters))]
    [Tester(
        "BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, " + SRef.UnitTestLibVersionQualifier)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase",
        Justification = "Single ctor uses constants stored in specific properties.")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface",
        Justification = SRef.ComTypesJustification)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UAClientSubscriptionParameters : Parameters, ComTypes._UAClientSubscriptionParameters
    {
        /// <summary>
        /// Allow "Publish time ahead" status code for notifications - default value.
        /// </summary>
        public const bool DefaultAllowPublishTimeAhead = true;
        
        /// <summary>
        /// Allow "Publish time stale" status code for notifications - default value.
        /// </summary>
        public const bool DefaultAllowPublishTimeStale = true;

        /// <summary>
        /// Assumed minimum keep-alive count - default value for <see cref="AssumedMinimumKeepAliveCount"/>.
        /// </summary>
        public const int DefaultAssumedMinimumKeepAliveCount = 2;

        /// <summary>
        /// Assumed minimum lifetime count - default value for <see cref="AssumedMinimumLifetimeCount"/>.
        /// </summary>
        public const int DefaultAssumedMinimumLifetimeCount = 6;

        /// <summary>
        /// Assumed minimum publish interval - default value for <see cref="AssumedMinimumPublishingInterval"/>.
        /// </summary>
        public const int DefaultAssumedMinimumPublishingInterval = 100;
        
        /// <summary>
        /// Check subscription ID   - default value.
        /// </summary>
        public const bool DefaultCheckSubscriptionId = false;
        
        /// <summary>
        /// The fastest keep-alive interval that the client will request from the server - default value.
        /// </summary>
        public const int DefaultFastestKeepAliveInterval = 5000;
        
        /// <summary>
        /// The fastest keep-alive interval when debugger is attached - default value.
        /// </summary>
        public const int DefaultFastestKeepAliveIntervalDebug = 24 * 60 * 60 * 1000; // 1 day

        /// <summary>
        /// The fastest lifetime interval that the client will request from the server - default value.
        /// </summary>
        public const int DefaultFastestLifetimeInterval = 15000;
        
        /// <summary>
        /// The fastest lifetime interval when debugger is attached - default value.
        /// </summary>
        public const int DefaultFastestLifetimeIntervalDebug = 3 * 24 * 60 * 60 * 1000; // 3 days
        
        /// <summary>
        /// Keep-alive count - default value.
        /// </summary>
        public const int DefaultKeepAliveCount = 10;
        
        /// <summary>
        /// Lifetime count - default value.
        /// </summary>
        public const int DefaultLifetimeCount = 1000;
        
        /// <summary>
        /// Maximum lifetime due time - default value.
        /// </summary>
        public const double DefaultMaximumLifetimeDueTime = 2147483646;
        
        /// <summary>
        /// Retrial delay - default value.
        /// </summary>
        public const int DefaultRetrialDelay = 3000; // Milliseconds.
        
        /// <summary>
        /// Publishing halted probationary period - default value.
        /// </summary>
        public const int DefaultPublishingHaltedProbationaryPeriod = 5000; // Milliseconds.

        /// <summary>
        /// Capacity of the queue that holds publish status changes - default value.
        /// </summary>
        public const int DefaultPublishStatusChangedQueueLimit = 100;
        
        /// <summary>
        /// Enforces that the revised lifetime count returned by the server is at least 3 times the revised keep alive count - default value
        /// </summary>
        public const bool DefaultRequireMinimumRevisedLifetimeCount = false;

        //
        // Backing store
        //

        /// <summary>
        /// Allow "Publish time ahead" status code for notifications.
        /// </summary>
        private bool allowPublishTimeAhead;
        
        /// <summary>
        /// Allow "Publish time stale" status code for notifications.
        /// </summary>
        private bool allowPublishTimeStale;

        /// <summary>
        /// Assumed minimum keep-alive count.
        /// </summary>
        private int assumedMinimumKeepAliveCount;

        /// <summary>
        /// Assumed minimum lifetime count.
        /// </summary>
        private int assumedMinimumLifetimeCount;
        
        /// <summary>
        /// Assumed minimum publishing interval.
        /// </summary>
        private int assumedMinimumPublishingInterval;

        /// <summary>
        /// Check subscription ID.
        /// </summary>
        private bool checkSubscriptionId;
        
        /// <summary>
        /// The fastest keep-alive interval that the client will request from the server.
        /// </summary>
        private int fastestKeepAliveInterval;
        
        /// <summary>
        /// The fastest keep-alive interval when debugger is attached.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This value is expected to be higher than <see cref="FastestKeepAliveInterval"/>.
        /// </para>
        /// <para>
        /// This property provides the backing-store for <see cref="FastestKeepAliveIntervalDebug"/>.
        /// </para>
        /// </remarks>
        private int fastestKeepAliveIntervalDebug;

        /// <summary>
        /// The fastest lifetime interval that the client will request from the server.
        /// </summary>
        private int fastestLifetimeInterval;
        
        /// <summary>
        /// The fastest lifetime interval when debugger is attached.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This value is expected to be higher than <see cref="FastestLifetimeInterval"/>.
        /// </para>
        /// <para>
        /// This property provides the backing-store for <see cref="FastestLifetimeIntervalDebug"/>.
        /// </para>
        /// </remarks>
        private int fastestLifetimeIntervalDebug;
        
        /// <summary>
        /// Number of empty publishing cycles before the server returns a keep-alive message.
        /// </summary>
        private int keepAliveCount;

        /// <summary>
        /// Lifetime count.
        /// </summary>
        private int lifetimeCount;
        
        /// <summary>
        /// Maximum lifetime due time.
        /// </summary>
        private double maximumLifetimeDueTime;
        
        /// <summary>
        /// The period before a subscription with stopped publishing is considered halted.
        /// </summary>
        private int publishingHaltedProbationaryPeriod;
        
        /// <summary>
        /// Capacity of the queue that holds publish status changes.
        /// </summary>
        private int publishStatusChangedQueueLimit;
        
        /// <summary>
        /// Enforces that the revised lifetime count returned by the server is at least 3 times the revised keep alive count.
        /// </summary>
        private bool requireMinimumRevisedLifetimeCount;
        
        /// <summary>
        /// A delay before the component will try to recreate the subscription.
        /// </summary>
        private int retrialDelay;

        /// <summary>
        /// Initializes a new instance of the <see cref="UAClientSubscriptionParameters"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAClientSubscriptionParameters()
        {
            this.Reset();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAClientSubscriptionParameters"/> class from the specified
        /// instance.
        /// </summary>
        /// <param name="clientSubscriptionParameters">
        /// An <see cref="UAClientSubscriptionParameters"/> instance that is used for the initialization.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAClientSubscriptionParameters([NotNull] UAClientSubscriptionParameters clientSubscriptionParameters)
            : base(clientSubscriptionParameters)
        {
            ContractUtils.RequiresNotNull(clientSubscriptionParameters, "clientSubscriptionParameters");

            this.AllowPublishTimeAhead = clientSubscriptionParameters.AllowPublishTimeAhead;
            this.AllowPublishTimeStale = clientSubscriptionParameters.AllowPublishTimeStale;
            this.AssumedMinimumKeepAliveCount = clientSubscriptionParameters.AssumedMinimumKeepAliveCount;
            this.AssumedMinimumLifetimeCount = clientSubscriptionParameters.AssumedMinimumLifetimeCount;
            this.AssumedMinimumPublishingInterval = clientSubscriptionParameters.AssumedMinimumPublishingInterval;
            this.CheckSubscriptionId = clientSubscriptionParameters.CheckSubscriptionId;
            this.FastestKeepAliveInterval = clientSubscriptionParameters.FastestKeepAliveInterval;
            this.FastestKeepAliveIntervalDebug = clientSubscriptionParameters.FastestKeepAliveIntervalDebug;
            this.FastestLifetimeInterval = clientSubscriptionParameters.FastestLifetimeInterval;
            this.FastestLifetimeIntervalDebug = clientSubscriptionParameters.FastestLifetimeIntervalDebug;
            this.KeepAliveCount = clientSubscriptionParameters.KeepAliveCount;
            this.LifetimeCount = clientSubscriptionParameters.LifetimeCount;
            this.MaximumLifetimeDueTime = clientSubscriptionParameters.MaximumLifetimeDueTime;
            this.PublishingHaltedProbationaryPeriod = clientSubscriptionParameters.PublishingHaltedProbationaryPeriod;
            this.PublishStatusChangedQueueLimit = clientSubscriptionParameters.PublishStatusChangedQueueLimit;
            this.RequireMinimumRevisedLifetimeCount = clientSubscriptionParameters.RequireMinimumRevisedLifetimeCount;
            this.RetrialDelay = clientSubscriptionParameters.RetrialDelay;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAClientSubscriptionParameters"/> class
        /// specialized for deserialization.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The deserialization context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAClientSubscriptionParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");

            this.AllowPublishTimeAhead = info.GetBoolean("AllowPublishTimeAhead");
            this.AllowPublishTimeStale = info.GetBoolean("AllowPublishTimeStale");
            this.AssumedMinimumKeepAliveCount = info.GetInt32("AssumedMinimumKeepAliveCount");
            this.AssumedMinimumLifetimeCount = info.GetInt32("AssumedMinimumLifetimeCount");
            this.AssumedMinimumPublishingInterval = info.GetInt32("AssumedMinimumPublishingInterval");
            this.CheckSubscriptionId = info.GetBoolean("CheckSubscriptionId");
            this.FastestKeepAliveInterval = info.GetInt32("FastestKeepAliveInterval");
            this.FastestKeepAliveIntervalDebug = info.GetInt32("FastestKeepAliveIntervalDebug");
            this.FastestLifetimeInterval = info.GetInt32("FastestLifetimeInterval");
            this.FastestLifetimeIntervalDebug = info.GetInt32("FastestLifetimeIntervalDebug");
            this.KeepAliveCount = info.GetInt32("KeepAliveCount");
            this.LifetimeCount = info.GetInt32("LifetimeCount");
            this.MaximumLifetimeDueTime = info.GetDouble("MaxLifetimeDueTime");
            this.PublishingHaltedProbationaryPeriod = info.GetInt32("PublishingHaltedProbationaryPeriod");
            this.PublishStatusChangedQueueLimit = info.GetInt32("PublishStatusChangedQueueLimit");
            this.RequireMinimumRevisedLifetimeCount = info.GetBoolean("RequireMinimumRevisedLifetimeCount");
            this.RetrialDelay = info.GetInt32("RetrialDelay");
        }

        /// <summary>
        /// Gets an instance of <see cref="UAClientSubscriptionParameters"/>
        /// initialized with default values.
        /// </summary>
        [NotNull]
        public static UAClientSubscriptionParameters Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAClientSubscriptionParameters>();
                return new UAClientSubscriptionParameters();
            }
        }

        /// <summary>
        /// Gets an instance of <see cref="UAClientSubscriptionParameters"/>
        /// initialized in accordance with OPC Specification.
        /// </summary>
        [NotNull]
        public static UAClientSubscriptionParameters OpcCompliance
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAClientSubscriptionParameters>();

                var result = new UAClientSubscriptionParameters();

                // This is more or less standard (but no standard exists).
                result.AllowPublishTimeAhead = true;
                result.AllowPublishTimeStale = true;
                
                return result;
            }
        }
        
        /// <summary>
        /// Determines whether two instances of the <see cref="UAClientSubscriptionParameters"/> are equal.
        /// </summary>
        /// <param name="left">The first instance.</param>
        /// <param name="right">The second instance.</param>
        /// <returns>True if both instances are equal; false otherwise.</returns>
        public static bool operator ==([CanBeNull] UAClientSubscriptionParameters left,
            [CanBeNull] UAClientSubscriptionParameters right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two instances of the <see cref="UAClientSubscriptionParameters"/> are inequal.
        /// </summary>
        /// <param name="left">The first instance.</param>
        /// <param name="right">The second instance.</param>
        /// <returns>True if the instances are inequal; false otherwise.</returns>
        public static bool operator !=([CanBeNull] UAClientSubscriptionParameters left,
            [CanBeNull] UAClientSubscriptionParameters right)
        {
            return !Equals(left, right);
        }

        // UAClientSubscriptionParameters.AllowPublishTimeAhead Property

        /// <summary>
        /// Determines whether notification messages with publish time that is too much ahead will be accepted for
        /// processing.
        /// </summary>
        [DefaultValue(DefaultAllowPublishTimeAhead)]
        [Description("Determines whether notification messages with publish time that is too much ahead will be " +
                     "accepted for processing.")]
        [DisplayName("Allow Publish Time Ahead")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool AllowPublishTimeAhead
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get
            {
                return this.allowPublishTimeAhead;
            }
            set
            {
                this.allowPublishTimeAhead = value;
            }
        }

        // UAClientSubscriptionParameters.AllowPublishTimeStale Property

        /// <summary>
        /// Determines whether notification messages with publish time that is too much stale will be accepted for
        /// processing.
        /// </summary>
        [DefaultValue(DefaultAllowPublishTimeStale)]
        [Description("Determines whether notification messages with publish time that is too much stale will be " +
                     "accepted for processing.")]
        [DisplayName("Allow Publish Time Stale")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool AllowPublishTimeStale
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get
            {
                return this.allowPublishTimeStale;
            }
            set
            {
                this.allowPublishTimeStale = value;
            }
        }

        // UAClientSubscriptionParameters.AssumedMinimumKeepAliveCount Property
        
        /// <summary>
        /// Assumed minimum keep-alive count. For client overflow protection.
        /// </summary>
        [Category("[Advanced]")]
        [DefaultValue(DefaultAssumedMinimumKeepAliveCount)]
        [Description("Assumed minimum publishing interval. For client overflow protection.")]
        [DisplayName("Assumed Minimum Keep-alive Count")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [InvalidValue(-1, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof (ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(Int32.MaxValue)]
        public int AssumedMinimumKeepAliveCount
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get
            {
                return this.assumedMinimumKeepAliveCount;
            }
            set
            {
                this.assumedMinimumKeepAliveCount = value;
            }
        }
        
        // UAClientSubscriptionParameters.AssumedMinimumLifetimeCount Property
        
        /// <summary>
        /// Assumed minimum lifetime count. For client overflow protection.
        /// </summary>
        [Category("[Advanced]")]
        [DefaultValue(DefaultAssumedMinimumLifetimeCount)]
        [Description("Assumed minimum publishing interval. For client overflow protection.")]
        [DisplayName("Assumed Minimum Lifetime Count")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [InvalidValue(-1, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof (ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(Int32.MaxValue)]
        public int AssumedMinimumLifetimeCount
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get
            {
                return this.assumedMinimumLifetimeCount;
            }
            set
            {
                this.assumedMinimumLifetimeCount = value;
            }
        }

        // UAClientSubscriptionParameters.AssumedMinimumPublishingInterval Property

        /// <summary>
        /// Assumed minimum publishing interval. For client overflow protection.
        /// </summary>
        [Category("[Advanced]")]
        [DefaultValue(DefaultAssumedMinimumPublishingInterval)]
        [Description("Assumed minimum publishing interval. For client overflow protection.")]
        [DisplayName("Assumed Minimum Publishing Interval")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Editor(SRef.NonzeroMillisecondsInt32EditorQualifier, typeof(UITypeEditor))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(Int32.MaxValue)]
        public int AssumedMinimumPublishingInterval
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get
            {
                return this.assumedMinimumPublishingInterval;
            }
            set
            {
                this.assumedMinimumPublishingInterval = value;
            }
        }

        // UAClientSubscriptionParameters.CheckSubscriptionId Property

        /// <summary>
        /// Check the subscription ID.
        /// </summary>
        [DefaultValue(DefaultCheckSubscriptionId)]
        [Description("Check the subscription ID.")]
        [DisplayName("Check Subscription ID")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool CheckSubscriptionId
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get
            {
                return this.checkSubscriptionId;
            }
            set
            {
                this.checkSubscriptionId = value;
            }
        }

        // UAClientSubscriptionParameters.FastestKeepAliveInterval Property

        /// <summary>
        /// The fastest keep-alive interval that the client will request from the server.
        /// </summary>
        [DefaultValue(DefaultFastestKeepAliveInterval)]
        [Description("The fastest keep-alive interval that the client will request from the server.")]
        [DisplayName("Fast Keep-alive Interval")]
        [Editor(SRef.NonzeroMillisecondsInt32EditorQualifier, typeof(UITypeEditor))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(Int32.MaxValue)]
        public int FastestKeepAliveInterval
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get
            {
                return this.fastestKeepAliveInterval;
            }
            set
            {
                this.fastestKeepAliveInterval = value;
            }
        }
        
        // UAClientSubscriptionParameters.FastestKeepAliveIntervalDebug Property

        /// <summary>
        /// The fastest keep-alive interval that the client will request from the server when a debugger is attached.
        /// </summary>
        [DefaultValue(UAClientSubscriptionParameters.DefaultFastestKeepAliveIntervalDebug)]
        [Description("The fastest keep-alive interval that the client will request from the server when a " +
                     "debugger is attached.")]
        [DisplayName("Fastest Keep-alive Interval Debug")]
        [Editor(SRef.NonzeroMillisecondsInt32EditorQualifier, typeof(UITypeEditor))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(Int32.MaxValue)]
        public int FastestKeepAliveIntervalDebug
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get
            {
                return this.fastestKeepAliveIntervalDebug;
            }
            set
            {
                this.fastestKeepAliveIntervalDebug = value;
            }
        }

        // UAClientSubscriptionParameters.FastestLifetimeInterval Property

        /// <summary>
        /// The fastest lifetime interval that the client will request from the server.
        /// </summary>
        [DefaultValue(DefaultFastestLifetimeInterval)]
        [Description("The fastest lifetime interval that the client will request from the server.")]
        [DisplayName("Fastest Lifetime Interval")]
        [Editor(SRef.NonzeroMillisecondsInt32EditorQualifier, typeof(UITypeEditor))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(Int32.MaxValue)]
        public int FastestLifetimeInterval
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get
            {
                return this.fastestLifetimeInterval;
            }
            set
            {
                this.fastestLifetimeInterval = value;
            }
        }
        
        // UAClientSubscriptionParameters.FastestLifetimeIntervalDebug Property

        /// <summary>
        /// The fastest lifetime interval that the client will request from the server when a debugger is attached.
        /// </summary>
        [DefaultValue(UAClientSubscriptionParameters.DefaultFastestLifetimeIntervalDebug)]
        [Description("The fastest lifetime interval that the client will request from the server when a " +
                     "debugger is attached.")]
        [DisplayName("Fastest Lifetime Interval Debug")]
        [Editor(SRef.NonzeroMillisecondsInt32EditorQualifier, typeof(UITypeEditor))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(Int32.MaxValue)]
        public int FastestLifetimeIntervalDebug
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get
            {
                return this.fastestLifetimeIntervalDebug;
            }
            set
            {
                this.fastestLifetimeIntervalDebug = value;
            }
        }

        // UAClientSubscriptionParameters.KeepAliveCount Property

        /// <summary>
        /// Number of empty publishing cycles before the server returns a keep-alive message.
        /// </summary>
        [DefaultValue(DefaultKeepAliveCount)]
        [Description("Number of empty publishing cycles before the server returns a keep-alive message.")]
        [DisplayName("Keep-alive Count")]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(1000)]
        [ValidValue(Int32.MaxValue)]
        public int KeepAliveCount
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get
            {
                return this.keepAliveCount;
            }
            set
            {
                this.keepAliveCount = value;
            }
        }

        // UAClientSubscriptionParameters.LifetimeCount Property
        
        /// <summary>
        /// Lifetime count.
        /// </summary>
        [Category("[Advanced]")]
        [DefaultValue(DefaultLifetimeCount)]
        [Description("Number of missing publishing cycles before the server closes the subscription.")]
        [DisplayName("Lifetime Count")]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(1)]
        [ValidValue(1000)]
        [ValidValue(Int32.MaxValue)]
        public int LifetimeCount
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get
            {
                return this.lifetimeCount;
            }
            set
            {
                this.lifetimeCount = value;
            }
        }

        // UAClientSubscriptionParameters.MaximumLifetimeDueTime Property

        /// <summary>
        /// Maximum lifetime due time. For server overflow protection.
        /// </summary>
        [DefaultValue(UAClientSubscriptionParameters.DefaultMaximumLifetimeDueTime)]
        [Description("Maximum lifetime due time. For server overflow protection.")]
        [DisplayName("Maximum Lifetime Due Time")]
        [Editor(SRef.NonzeroMillisecondsDoubleEditorQualifier, typeof(UITypeEditor))]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [InvalidValue(Double.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-double.Epsilon, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1d, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000d, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0d, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(1d)]
        [ValidValue(Double.Epsilon)]
        [ValidValue(2000d)]
        [ValidValue(2147483647d)]
        [ValidValue(2147483647.001)]
        [ValidValue(Double.MaxValue)]
        public double MaximumLifetimeDueTime
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get
            {
                return this.maximumLifetimeDueTime;
            }
            set
            {
                this.maximumLifetimeDueTime = value;
            }
        }
        
        // UAClientSubscriptionParameters.PublishingHaltedProbationaryPeriod Property

        /// <summary>
        /// The period before a subscription with stopped publishing is considered halted.
        /// </summary>
        [DefaultValue(UAClientSubscriptionParameters.DefaultPublishingHaltedProbationaryPeriod)]
        [Description("The period before a subscription with stopped publishing is considered halted.")]
        [DisplayName("Publishing Halted Probationary Period")]
        [Editor(SRef.MillisecondsInt32EditorQualifier, typeof(UITypeEditor))]
        [InvalidValue(-2, typeof(ArgumentException))]
        [InvalidValue(-2000, typeof(ArgumentException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(-1)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(Int32.MaxValue)]
        public int PublishingHaltedProbationaryPeriod
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get
            {
                return this.publishingHaltedProbationaryPeriod;
            }
            set
            {
                this.publishingHaltedProbationaryPeriod = value;
            }
        }

        // UAClientSubscriptionParameters.PublishStatusChangedQueueLimit Property

        /// <summary>
        /// Capacity of the queue that holds publish status changes.
        /// </summary>
        [DefaultValue(DefaultPublishStatusChangedQueueLimit)]
        [Description("Capacity of the queue that holds publish status changes.")]
        [DisplayName("Publish Status Changed Queue Limit")]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(Int32.MaxValue)]
        public int PublishStatusChangedQueueLimit
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get
            {
                return this.publishStatusChangedQueueLimit;
            }
            set
            {
                this.publishStatusChangedQueueLimit = value;
            }
        }
        
        // UAClientSubscriptionParameters.RequireMinimumRevisedLifetimeCount Property

        /// <summary>
        /// Enforces that the revised lifetime count returned by the server is at least 3 times the revised keep alive count.
        /// </summary>
        [DefaultValue(DefaultRequireMinimumRevisedLifetimeCount)]
        [Description("Enforces that the revised lifetime count returned by the server is at least 3 times the " +
                     "revised keep alive count.")]
        [DisplayName("Require Minimum Revised Lifetime Count")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool RequireMinimumRevisedLifetimeCount
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get
            {
                return this.requireMinimumRevisedLifetimeCount;
            }
            set
            {
                this.requireMinimumRevisedLifetimeCount = value;
            }
        }

        // UAClientSubscriptionParameters.RetrialDelay Property

        /// <summary>
        /// A delay before the component will try to recreate the subscription (in milliseconds).
        /// </summary>
        [DefaultValue(UAClientSubscriptionParameters.DefaultRetrialDelay)]
        [Description("A delay before the component will try to recreate the subscription (in milliseconds).")]
        [DisplayName("Retrial Delay")]
        [Editor(SRef.NonzeroMillisecondsInt32EditorQualifier, typeof(UITypeEditor))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(Int32.MaxValue)]
        public int RetrialDelay
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get
            {
                return this.retrialDelay;
            }
            set
            {
                this.retrialDelay = value;
            }
        }

        /// <summary>
        /// Returns a value indicating whether this instance is equal to a specified object.</summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>True if <paramref name="obj"/> equals the type and value of this
        /// instance; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // ReSharper disable once AssignNullToNotNullAttribute
            if (ReferenceEquals(this, obj))
                return true;

            if (obj.GetType() != this.GetType())
                return false;

            return Equals((UAClientSubscriptionParameters)obj);
        }

        /// <summary>
        /// Returns an integer that represents the value of this object, for use in algorithms like hash tables.
        /// Two equal instances have the same hash code.
        /// </summary>
        /// <returns>The value of this object (integer).</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                var result = 0;

                // ReSharper disable NonReadonlyMemberInGetHashCode
                result = (result*397) ^ this.AllowPublishTimeAhead.GetHashCode();
                result = (result*397) ^ this.AllowPublishTimeStale.GetHashCode();
                result = (result*397) ^ this.AssumedMinimumKeepAliveCount.GetHashCode();
                result = (result*397) ^ this.AssumedMinimumLifetimeCount.GetHashCode();
                result = (result*397) ^ this.AssumedMinimumPublishingInterval.GetHashCode();
                result = (result*397) ^ this.CheckSubscriptionId.GetHashCode();
                result = (result*397) ^ this.FastestKeepAliveInterval.GetHashCode();
                result = (result*397) ^ this.FastestKeepAliveIntervalDebug.GetHashCode();
                result = (result*397) ^ this.FastestLifetimeInterval.GetHashCode();
                result = (result*397) ^ this.FastestLifetimeIntervalDebug.GetHashCode();
                result = (result*397) ^ this.KeepAliveCount.GetHashCode();
                result = (result*397) ^ this.LifetimeCount.GetHashCode();
                result = (result*397) ^ this.MaximumLifetimeDueTime.GetHashCode();
                result = (result*397) ^ this.PublishingHaltedProbationaryPeriod.GetHashCode();
                result = (result*397) ^ this.PublishStatusChangedQueueLimit.GetHashCode();
                result = (result*397) ^ this.RequireMinimumRevisedLifetimeCount.GetHashCode();
                result = (result*397) ^ this.RetrialDelay;
                // ReSharper restore NonReadonlyMemberInGetHashCode

                return result;
            }
        }
        
        /// <summary>
        /// Resets all values for all properties to defaults.
        /// </summary>
        public void Reset()
        {
            this.AllowPublishTimeAhead = DefaultAllowPublishTimeAhead;
            this.AllowPublishTimeStale = DefaultAllowPublishTimeStale;
            this.AssumedMinimumKeepAliveCount = DefaultAssumedMinimumKeepAliveCount;
            this.AssumedMinimumLifetimeCount = DefaultAssumedMinimumLifetimeCount;
            this.AssumedMinimumPublishingInterval = DefaultAssumedMinimumPublishingInterval;
            this.CheckSubscriptionId = DefaultCheckSubscriptionId;
            this.FastestKeepAliveInterval = DefaultFastestKeepAliveInterval;
            this.FastestKeepAliveIntervalDebug = DefaultFastestKeepAliveIntervalDebug;
            this.FastestLifetimeInterval = DefaultFastestLifetimeInterval;
            this.FastestLifetimeIntervalDebug = DefaultFastestLifetimeIntervalDebug;
            this.KeepAliveCount = DefaultKeepAliveCount;
            this.LifetimeCount = DefaultLifetimeCount;
            this.MaximumLifetimeDueTime = DefaultMaximumLifetimeDueTime;
            this.PublishingHaltedProbationaryPeriod = DefaultPublishingHaltedProbationaryPeriod;
            this.PublishStatusChangedQueueLimit = DefaultPublishStatusChangedQueueLimit;
            this.RequireMinimumRevisedLifetimeCount = DefaultRequireMinimumRevisedLifetimeCount;
            this.RetrialDelay = DefaultRetrialDelay;
        }

        /// <summary>
        /// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents the current <see cref="Object"/>.
        /// </returns>
        [NotNull]
        public override string ToString()
        {
            return String.Format(CultureInfo.CurrentCulture, "{{RetrialDelay={0}}}", this.RetrialDelay);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="UAClientSubscriptionParameters"/> class that is a deep copy
        /// of this instance.
        /// </summary>
        /// <returns>
        /// A deep copy of this instance.
        /// </returns>
        public override Object Clone()
        {
            return this.DeepClone();
        }

        //
        // ISerializable, IXmlSerializable support
        // 
        
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "info.AddValue(System.String,System.Boolean)", Justification = "No string comparison performed")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "info.AddValue(System.String,System.Int32)", Justification = "No string comparison performed")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = SRef.OverrideOptimized)]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification = SRef.OverrideOptimized)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // base class
            base.GetObjectData(info, context);

            // add our own
            info.AddValue("AllowPublishTimeAhead", this.AllowPublishTimeAhead);
            info.AddValue("AllowPublishTimeStale", this.AllowPublishTimeStale);
            info.AddValue("AssumedMinimumKeepAliveCount", this.AssumedMinimumKeepAliveCount);
            info.AddValue("AssumedMinimumLifetimeCount", this.AssumedMinimumLifetimeCount);
            info.AddValue("AssumedMinimumPublishingInterval", this.AssumedMinimumPublishingInterval);
            info.AddValue("CheckSubscriptionId", this.CheckSubscriptionId);
            info.AddValue("FastestKeepAliveInterval", this.FastestKeepAliveInterval);
            info.AddValue("FastestKeepAliveIntervalDebug", this.FastestKeepAliveIntervalDebug);
            info.AddValue("FastestLifetimeInterval", this.FastestLifetimeInterval);
            info.AddValue("FastestLifetimeIntervalDebug", this.FastestLifetimeIntervalDebug);
            info.AddValue("KeepAliveCount", this.KeepAliveCount);
            info.AddValue("LifetimeCount", this.LifetimeCount);
            info.AddValue("MaxLifetimeDueTime", this.MaximumLifetimeDueTime);
            info.AddValue("PublishingHaltedProbationaryPeriod", this.PublishingHaltedProbationaryPeriod);
            info.AddValue("PublishStatusChangedQueueLimit", this.PublishStatusChangedQueueLimit);
            info.AddValue("RequireMinimumRevisedLifetimeCount", this.RequireMinimumRevisedLifetimeCount);
            info.AddValue("RetrialDelay", this.RetrialDelay);
        }
        
        #region ComTypes

        string ComTypes._UAClientSubscriptionParameters.DisplayString
        {
            get { return this.ToString(); }
        }

        string ComTypes._UAClientSubscriptionParameters.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName;
            }
            set
            {
                ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value;
            }
        }

        #endregion
        #region Protected and Private

        /// <summary>
        /// Indicates whether this instance and a specified other object are equal.
        /// </summary>
        /// <param name="other">The other object.</param>
        /// <returns>True if <paramref name="other"/> and this instance are the same type and represent the same
        /// value.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UAClientSubscriptionParameters other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            return
                // base elements
                base.Equals(other) &&
                // own elements
                this.AllowPublishTimeAhead == other.AllowPublishTimeAhead &&
                this.AllowPublishTimeStale == other.AllowPublishTimeStale &&
                this.AssumedMinimumKeepAliveCount == other.AssumedMinimumKeepAliveCount &&
                this.AssumedMinimumLifetimeCount == other.AssumedMinimumLifetimeCount &&
                this.AssumedMinimumPublishingInterval == other.AssumedMinimumPublishingInterval &&
                this.CheckSubscriptionId == other.CheckSubscriptionId &&
                this.FastestKeepAliveInterval == other.FastestKeepAliveInterval &&
                this.FastestKeepAliveIntervalDebug == other.FastestKeepAliveIntervalDebug &&
                this.FastestLifetimeInterval == other.FastestLifetimeInterval &&
                this.FastestLifetimeIntervalDebug == other.FastestLifetimeIntervalDebug &&
                this.KeepAliveCount == other.KeepAliveCount &&
                this.LifetimeCount == other.LifetimeCount &&
                Equals(this.MaximumLifetimeDueTime, other.MaximumLifetimeDueTime) &&
                this.PublishingHaltedProbationaryPeriod == other.PublishingHaltedProbationaryPeriod &&
                this.PublishStatusChangedQueueLimit == other.PublishStatusChangedQueueLimit &&
                this.RequireMinimumRevisedLifetimeCount == other.RequireMinimumRevisedLifetimeCount &&
                this.RetrialDelay == other.RetrialDelay;
        }
        
        /// <summary>
        /// Reads as much contents as necessary from the <see cref="XmlReader"/>
        /// to initialize the entity's data members.
        /// </summary>
        /// <param name="reader">The <see cref="XmlReader"/> to read the entity from.
        /// Its current position is at this entity's opening element.
        /// Set to the closing element of this entity when the method returns.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // base class
            base.ReadXmlElement(reader);
            
            this.AllowPublishTimeAhead = reader.ReadElementContentAsBooleanWithDefault("AllowPublishTimeAhead", this.XmlNs,
                UAClientSubscriptionParameters.DefaultAllowPublishTimeAhead);
            this.AllowPublishTimeStale = reader.ReadElementContentAsBooleanWithDefault("AllowPublishTimeStale", this.XmlNs,
                UAClientSubscriptionParameters.DefaultAllowPublishTimeStale);
            this.AssumedMinimumKeepAliveCount = reader.ReadElementContentAsIntWithDefault("AssumedMinimumKeepAliveCount", this.XmlNs,
                UAClientSubscriptionParameters.DefaultAssumedMinimumKeepAliveCount);
            this.AssumedMinimumLifetimeCount = reader.ReadElementContentAsIntWithDefault("AssumedMinimumLifetimeCount", this.XmlNs,
                UAClientSubscriptionParameters.DefaultAssumedMinimumLifetimeCount);
            this.AssumedMinimumPublishingInterval = reader.ReadElementContentAsIntWithDefault("AssumedMinimumPublishingInterval", this.XmlNs,
                UAClientSubscriptionParameters.DefaultAssumedMinimumPublishingInterval);
            this.CheckSubscriptionId = reader.ReadElementContentAsBooleanWithDefault("CheckSubscriptionId", this.XmlNs,
                UAClientSubscriptionParameters.DefaultCheckSubscriptionId);
            this.FastestKeepAliveInterval = reader.ReadElementContentAsIntWithDefault("FastestKeepAliveInterval", this.XmlNs,
                UAClientSubscriptionParameters.DefaultFastestKeepAliveInterval);
            this.FastestKeepAliveIntervalDebug = reader.ReadElementContentAsIntWithDefault("FastestKeepAliveIntervalDebug", this.XmlNs,
                UAClientSubscriptionParameters.DefaultFastestKeepAliveIntervalDebug);
            this.FastestLifetimeInterval = reader.ReadElementContentAsIntWithDefault("FastestLifetimeInterval", this.XmlNs,
                UAClientSubscriptionParameters.DefaultFastestLifetimeInterval);
            this.FastestLifetimeIntervalDebug = reader.ReadElementContentAsIntWithDefault("FastestLifetimeIntervalDebug", this.XmlNs,
                UAClientSubscriptionParameters.DefaultFastestLifetimeIntervalDebug);
            this.KeepAliveCount = reader.ReadElementContentAsIntWithDefault("KeepAliveCount", this.XmlNs,
                UAClientSubscriptionParameters.DefaultKeepAliveCount);
            this.LifetimeCount = reader.ReadElementContentAsIntWithDefault("LifetimeCount", this.XmlNs,
                UAClientSubscriptionParameters.DefaultLifetimeCount);
            this.MaximumLifetimeDueTime = reader.ReadElementContentAsDoubleWithDefault("MaxLifetimeDueTime", this.XmlNs,
                UAClientSubscriptionParameters.DefaultMaximumLifetimeDueTime);
            this.PublishingHaltedProbationaryPeriod = reader.ReadElementContentAsIntWithDefault("PublishingHaltedProbationaryPeriod", this.XmlNs,
                UAClientSubscriptionParameters.DefaultPublishingHaltedProbationaryPeriod);
            this.PublishStatusChangedQueueLimit = reader.ReadElementContentAsIntWithDefault("PublishStatusChangedQueueLimit", this.XmlNs,
                UAClientSubscriptionParameters.DefaultPublishStatusChangedQueueLimit);
            this.RequireMinimumRevisedLifetimeCount = reader.ReadElementContentAsBooleanWithDefault("RequireMinimumRevisedLifetimeCount", this.XmlNs,
                UAClientSubscriptionParameters.DefaultRequireMinimumRevisedLifetimeCount);
            this.RetrialDelay = reader.ReadElementContentAsIntWithDefault("RetrialDelay", this.XmlNs,
                UAClientSubscriptionParameters.DefaultRetrialDelay);
        }
        
        /// <summary>
        /// Writes as much contents as necessary to the <see cref="XmlWriter"/>
        /// to reconstruct the entity's data members later when
        /// deserializing from the <see cref="XmlReader"/>.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter"/> to write the entity to.
        /// Its current position is at this entity's opening element.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // base class
            base.WriteXmlElement(writer);
            
            writer.WriteElementStringAsBooleanWithDefault("AllowPublishTimeAhead", this.XmlNs, this.AllowPublishTimeAhead, UAClientSubscriptionParameters.DefaultAllowPublishTimeAhead);
            writer.WriteElementStringAsBooleanWithDefault("AllowPublishTimeStale", this.XmlNs, this.AllowPublishTimeStale, UAClientSubscriptionParameters.DefaultAllowPublishTimeStale);
            writer.WriteElementStringAsIntWithDefault("AssumedMinimumKeepAliveCount", this.XmlNs, this.AssumedMinimumKeepAliveCount, UAClientSubscriptionParameters.DefaultAssumedMinimumKeepAliveCount);
            writer.WriteElementStringAsIntWithDefault("AssumedMinimumLifetimeCount", this.XmlNs, this.AssumedMinimumLifetimeCount, UAClientSubscriptionParameters.DefaultAssumedMinimumLifetimeCount);
            writer.WriteElementStringAsIntWithDefault("AssumedMinimumPublishingInterval", this.XmlNs, this.AssumedMinimumPublishingInterval, UAClientSubscriptionParameters.DefaultAssumedMinimumPublishingInterval);
            writer.WriteElementStringAsBooleanWithDefault("CheckSubscriptionId", this.XmlNs, this.CheckSubscriptionId, UAClientSubscriptionParameters.DefaultCheckSubscriptionId);
            writer.WriteElementStringAsIntWithDefault("FastestKeepAliveInterval", this.XmlNs, this.FastestKeepAliveInterval, UAClientSubscriptionParameters.DefaultFastestKeepAliveInterval);
            writer.WriteElementStringAsIntWithDefault("FastestKeepAliveIntervalDebug", this.XmlNs, this.FastestKeepAliveIntervalDebug, UAClientSubscriptionParameters.DefaultFastestKeepAliveIntervalDebug);
            writer.WriteElementStringAsIntWithDefault("FastestLifetimeInterval", this.XmlNs, this.FastestLifetimeInterval, UAClientSubscriptionParameters.DefaultFastestLifetimeInterval);
            writer.WriteElementStringAsIntWithDefault("FastestLifetimeIntervalDebug", this.XmlNs, this.FastestLifetimeIntervalDebug, UAClientSubscriptionParameters.DefaultFastestLifetimeIntervalDebug);
            writer.WriteElementStringAsIntWithDefault("KeepAliveCount", this.XmlNs, this.KeepAliveCount, UAClientSubscriptionParameters.DefaultKeepAliveCount);
            writer.WriteElementStringAsIntWithDefault("LifetimeCount", this.XmlNs, this.LifetimeCount, UAClientSubscriptionParameters.DefaultLifetimeCount);
            writer.WriteElementStringAsDoubleWithDefault("MaxLifetimeDueTime", this.XmlNs, this.MaximumLifetimeDueTime, UAClientSubscriptionParameters.DefaultMaximumLifetimeDueTime);
            writer.WriteElementStringAsIntWithDefault("PublishingHaltedProbationaryPeriod", this.XmlNs, this.PublishingHaltedProbationaryPeriod, UAClientSubscriptionParameters.DefaultPublishingHaltedProbationaryPeriod);
            writer.WriteElementStringAsIntWithDefault("PublishStatusChangedQueueLimit", this.XmlNs, this.PublishStatusChangedQueueLimit, UAClientSubscriptionParameters.DefaultPublishStatusChangedQueueLimit);
            writer.WriteElementStringAsBooleanWithDefault("RequireMinimumRevisedLifetimeCount", this.XmlNs, this.RequireMinimumRevisedLifetimeCount, UAClientSubscriptionParameters.DefaultRequireMinimumRevisedLifetimeCount);
            writer.WriteElementStringAsIntWithDefault("RetrialDelay", this.XmlNs, this.RetrialDelay, UAClientSubscriptionParameters.DefaultRetrialDelay);
        }
        
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return SRef.UAEngineXmlNamespace;
            }
        }

        /// <summary>
        /// Creates a new instance of the <see cref="UAClientSubscriptionParameters"/> class that is a deep copy of
        /// this instance.
        /// </summary>
        /// <returns>
        /// A deep copy of this instance.
        /// </returns>
        [NotNull]
        private UAClientSubscriptionParameters DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAClientSubscriptionParameters>();
            return new UAClientSubscriptionParameters(this);
        }
        #endregion
        #region ComTypes type access

        Type ComTypes._UAClientSubscriptionParameters.GetType()
        {
            return base.GetType();
        }

        #endregion
    }
}
