namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
    #region Used namespaces

    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    using System.Runtime.Serialization;
    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.OperationModel;
    using BriviNex.BaseLib.Testing;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Security;
    using System.Xml;
    using BriviNex.BaseLib.Xml;

        #endregion


    /// <summary>
    /// Represents the arguments of an acknowledge condition operation.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.OperationModel.AEAcknowledgeConditionArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public class AEAcknowledgeConditionArguments : OperationArguments, ICloneable
    {
        #region Public constants

        /// <summary>
        /// The value of the <see cref="AcknowledgerId"/> property that designates the default value.
        /// </summary>
        public const string DefaultAcknowledgerId = "{BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.AEAcknowledgeConditionArguments}";

        /// <summary>
        /// The value of the <see cref="Comment"/> property that designates the default value.
        /// </summary>
        public const string DefaultComment = "";

        /// <summary>
        /// The value of the <see cref="ConditionName"/> property that designates unknown condition.
        /// </summary>
        public const string DefaultConditionName = "";

        #endregion


        #region Public constructors

        /// <summary>
        /// Instance constructor.
        /// </summary>
        public AEAcknowledgeConditionArguments() :
            this(DefaultServerDescriptor, DefaultSourceDescriptor, DefaultConditionName, DateTime.MinValue,
                0, DefaultAcknowledgerId)
        {
        }


        /// <summary>
        /// Instance constructor.
        /// </summary>
        /// <param name="acknowledgeConditionArguments">An instance of <see cref="AEAcknowledgeConditionArguments"/>
        ///   to initialize the new instance with.</param>
        /// <exception cref="ArgumentNullException">
        ///   <paramref name="acknowledgeConditionArguments"/> is a null reference (Nothing in Visual Basic).</exception>
        /// <exception cref="ArgumentException">
        ///   <paramref name="acknowledgeConditionArguments"/> contains property value that is a null reference (Nothing in Visual
        ///   Basic).</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEAcknowledgeConditionArguments([NotNull] AEAcknowledgeConditionArguments acknowledgeConditionArguments)
            : base(acknowledgeConditionArguments)
        {
            // The source's properties are checked before being copied, because every setter below
            // rejects null.
            ContractUtils.RequiresNotNull(acknowledgeConditionArguments, "acknowledgeConditionArguments");
            Contract.Requires<ArgumentException>(acknowledgeConditionArguments.ServerDescriptor != null);
            Contract.Requires<ArgumentException>(acknowledgeConditionArguments.SourceDescriptor != null);
            Contract.Requires<ArgumentException>(acknowledgeConditionArguments.ConditionName != null);
            Contract.Requires<ArgumentException>(acknowledgeConditionArguments.AcknowledgerId != null);
            Contract.Requires<ArgumentException>(acknowledgeConditionArguments.Comment != null);

            // Assigning through the setters re-validates each value, and for ActiveTime this also
            // runs ValidateTime.
            ServerDescriptor = acknowledgeConditionArguments.ServerDescriptor;
            SourceDescriptor = acknowledgeConditionArguments.SourceDescriptor;
            ConditionName = acknowledgeConditionArguments.ConditionName;
            // ActiveTime goes through its setter, so the time check still runs even though the
            // other constructors call ValidateTime directly.
            ActiveTime = acknowledgeConditionArguments.ActiveTime;
            Cookie = acknowledgeConditionArguments.Cookie;
            AcknowledgerId = acknowledgeConditionArguments.AcknowledgerId;
            Comment = acknowledgeConditionArguments.Comment;
        }

        /// <summary>
        /// Instance constructor.
        /// </summary>
        /// <param name="serverDescriptor">See <see cref="ServerDescriptor" />.</param>
        /// <param name="sourceDescriptor">See <see cref="SourceDescriptor" />.</param>
        /// <param name="conditionName">See <see cref="ConditionName" />.</param>
        /// <param name="activeTime">See <see cref="ActiveTime" />.</param>
        /// <param name="cookie">See <see cref="Cookie" />.</param>
        /// <param name="acknowledgerId">See <see cref="AcknowledgerId" />.</param>
        /// <param name="comment">See <see cref="Comment" />.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEAcknowledgeConditionArguments([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor sourceDescriptor,
            [NotNull] string conditionName, DateTime activeTime, long cookie,
            [NotNull] string acknowledgerId, [NotNull] string comment)
            : this(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, acknowledgerId, comment, null)
        {
            // These checks repeat the chained constructor's checks, so a null argument is reported
            // under this constructor's parameter names.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(sourceDescriptor, "sourceDescriptor");
            ContractUtils.RequiresNotNull(conditionName, "conditionName");
            AEUtilities.ValidateTime(activeTime, "activeTime");
            ContractUtils.RequiresNotNull(acknowledgerId, "acknowledgerId");
            ContractUtils.RequiresNotNull(comment, "comment");
            Contract.EndContractBlock();
        }

        /// <summary>
        /// Instance constructor.
        /// </summary>
        /// <param name="serverDescriptor">See <see cref="ServerDescriptor" />.</param>
        /// <param name="sourceDescriptor">See <see cref="SourceDescriptor" />.</param>
        /// <param name="conditionName">See <see cref="ConditionName" />.</param>
        /// <param name="activeTime">See <see cref="ActiveTime" />.</param>
        /// <param name="cookie">See <see cref="Cookie" />.</param>
        /// <param name="acknowledgerId">See <see cref="AcknowledgerId" />.</param>
        /// <param name="comment">See <see cref="Comment" />.</param>
        /// <param name="state">See <see cref="OperationArguments.State" />.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEAcknowledgeConditionArguments([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor sourceDescriptor,
            [NotNull] string conditionName, DateTime activeTime, long cookie,
            [NotNull] string acknowledgerId, [NotNull] string comment, [CanBeNull] object state)
            : base(state)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(sourceDescriptor, "sourceDescriptor");
            ContractUtils.RequiresNotNull(conditionName, "conditionName");
            AEUtilities.ValidateTime(activeTime, "activeTime");
            ContractUtils.RequiresNotNull(acknowledgerId, "acknowledgerId");
            ContractUtils.RequiresNotNull(comment, "comment");
            Contract.EndContractBlock();

            // Each setter checks its value again, so the object invariant holds once construction
            // ends.
            ServerDescriptor = serverDescriptor;
            SourceDescriptor = sourceDescriptor;
            ConditionName = conditionName;
            ActiveTime = activeTime;
            Cookie = cookie;
            AcknowledgerId = acknowledgerId;
            Comment = comment;
        }

        /// <summary>
        /// Instance constructor.
        /// </summary>
        /// <param name="serverDescriptor">See <see cref="ServerDescriptor" />.</param>
        /// <param name="sourceDescriptor">See <see cref="SourceDescriptor" />.</param>
        /// <param name="conditionName">See <see cref="ConditionName" />.</param>
        /// <param name="activeTime">See <see cref="ActiveTime" />.</param>
        /// <param name="cookie">See <see cref="Cookie" />.</param>
        /// <param name="acknowledgerId">See <see cref="AcknowledgerId" />.</param>
        public AEAcknowledgeConditionArguments([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor sourceDescriptor,
            [NotNull] string conditionName, DateTime activeTime, long cookie,
            [NotNull] string acknowledgerId)
            : this(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, acknowledgerId, DefaultComment)
        {
            // Comment is not checked here because DefaultComment is supplied to the chained
            // constructor.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(sourceDescriptor, "sourceDescriptor");
            ContractUtils.RequiresNotNull(conditionName, "conditionName");
            AEUtilities.ValidateTime(activeTime, "activeTime");
            ContractUtils.RequiresNotNull(acknowledgerId, "acknowledgerId");
            Contract.EndContractBlock();
        }

        /// <summary>
        /// Instance constructor.
        /// </summary>
        /// <param name="serverDescriptor">See <see cref="ServerDescriptor" />.</param>
        /// <param name="sourceDescriptor">See <see cref="SourceDescriptor" />.</param>
        /// <param name="conditionName">See <see cref="ConditionName" />.</param>
        /// <param name="activeTime">See <see cref="ActiveTime" />.</param>
        /// <param name="cookie">See <see cref="Cookie" />.</param>
        public AEAcknowledgeConditionArguments([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor sourceDescriptor,
            [NotNull] string conditionName, DateTime activeTime, long cookie)
            : this(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, DefaultAcknowledgerId)
        {
            // The acknowledger check is left out because DefaultAcknowledgerId is supplied further
            // down the chain.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(sourceDescriptor, "sourceDescriptor");
            ContractUtils.RequiresNotNull(conditionName, "conditionName");
            AEUtilities.ValidateTime(activeTime, "activeTime");
            Contract.EndContractBlock();
        }


        /// <summary>
        /// Instance constructor.
        /// </summary>
        /// <param name="machineName">Name of the computer to connect to.</param>
        /// <param name="serverClass">OPC server class to connect to.</param>
        /// <param name="qualifiedSourceName">OPC server event source, by name.</param>
        /// <param name="conditionName">See <see cref="ConditionName" />.</param>
        /// <param name="activeTime">See <see cref="ActiveTime" />.</param>
        /// <param name="cookie">See <see cref="Cookie" />.</param>
        /// <param name="acknowledgerId">See <see cref="AcknowledgerId" />.</param>
        /// <param name="comment">See <see cref="Comment" />.</param>
        public AEAcknowledgeConditionArguments([NotNull] string machineName, [NotNull] string serverClass,
            [NotNull] string qualifiedSourceName,
            [NotNull] string conditionName, DateTime activeTime, long cookie,
            [NotNull] string acknowledgerId, [NotNull] string comment)
            : this(new ServerDescriptor(machineName, serverClass), new AENodeDescriptor(qualifiedSourceName),
                conditionName, activeTime, cookie, acknowledgerId, comment)
        {
            // The descriptors are built in the constructor initializer before these checks run. A
            // null name can therefore fail inside the descriptor's own constructor before reaching
            // these checks.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(qualifiedSourceName, "qualifiedSourceName");
            ContractUtils.RequiresNotNull(conditionName, "conditionName");
            AEUtilities.ValidateTime(activeTime, "activeTime");
            ContractUtils.RequiresNotNull(acknowledgerId, "acknowledgerId");
            ContractUtils.RequiresNotNull(comment, "comment");
            Contract.EndContractBlock();
        }

        /// <summary>
        /// Instance constructor.
        /// </summary>
        /// <param name="machineName">Name of the computer to connect to.</param>
        /// <param name="serverClass">OPC server class to connect to.</param>
        /// <param name="qualifiedSourceName">OPC server event source, by name.</param>
        /// <param name="conditionName">See <see cref="ConditionName" />.</param>
        /// <param name="activeTime">See <see cref="ActiveTime" />.</param>
        /// <param name="cookie">See <see cref="Cookie" />.</param>
        /// <param name="acknowledgerId">See <see cref="AcknowledgerId" />.</param>
        public AEAcknowledgeConditionArguments([NotNull] string machineName, [NotNull] string serverClass,
            [NotNull] string qualifiedSourceName,
            [NotNull] string conditionName, DateTime activeTime, long cookie,
            [NotNull] string acknowledgerId)
            : this(machineName, serverClass, qualifiedSourceName, conditionName, activeTime, cookie,
                acknowledgerId, DefaultComment)
        {
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(qualifiedSourceName, "qualifiedSourceName");
            ContractUtils.RequiresNotNull(conditionName, "conditionName");
            AEUtilities.ValidateTime(activeTime, "activeTime");
            ContractUtils.RequiresNotNull(acknowledgerId, "acknowledgerId");
            Contract.EndContractBlock();
        }

        /// <summary>
        /// Instance constructor.
        /// </summary>
        /// <param name="machineName">Name of the computer to connect to.</param>
        /// <param name="serverClass">OPC server class to connect to.</param>
        /// <param name="qualifiedSourceName">OPC server event source, by name.</param>
        /// <param name="conditionName">See <see cref="ConditionName" />.</param>
        /// <param name="activeTime">See <see cref="ActiveTime" />.</param>
        /// <param name="cookie">See <see cref="Cookie" />.</param>
        public AEAcknowledgeConditionArguments([NotNull] string machineName, [NotNull] string serverClass,
            [NotNull] string qualifiedSourceName,
            [NotNull] string conditionName, DateTime activeTime, long cookie)
            : this(machineName, serverClass, qualifiedSourceName, conditionName, activeTime, cookie,
                DefaultAcknowledgerId)
        {
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(qualifiedSourceName, "qualifiedSourceName");
            ContractUtils.RequiresNotNull(conditionName, "conditionName");
            AEUtilities.ValidateTime(activeTime, "activeTime");
            Contract.EndContractBlock();
        }

        #endregion


        #region Protected constructors

        /// <summary>
        /// Instance constructor called during deserialization.
        /// </summary>
        /// <param name="info">See <see cref="SerializationInfo" />.</param>
        /// <param name="context">See <see cref="StreamingContext" />.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected AEAcknowledgeConditionArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base part is restored by the base constructor. The fields of this class are read
            // from the keys written in GetObjectData.
            ContractUtils.RequiresNotNull(info, "info");
            ServerDescriptor = (ServerDescriptor)info.GetValue("ServerDescriptor", typeof(ServerDescriptor));
            SourceDescriptor = (AENodeDescriptor)info.GetValue("SourceDescriptor", typeof(AENodeDescriptor));
            ConditionName = info.GetString("ConditionName");
            ActiveTime = info.GetDateTime("ActiveTime");
            Cookie = info.GetInt64("Cookie");
            AcknowledgerId = info.GetString("AcknowledgerId");
            Comment = info.GetString("Comment");
        }

        #endregion


        #region Public properties

        /// <summary>
        /// The default <see cref="ServerDescriptor"/>.
        /// </summary>
        [NotNull]
        public static ServerDescriptor DefaultServerDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
                Contract.EndContractBlock();

                // A new instance is returned on every call, so callers may change it without
                // affecting other defaults.
                return new ServerDescriptor();
            }
        }


        /// <summary>
        /// The default <see cref="SourceDescriptor"/>.
        /// </summary>
        [NotNull]
        public static AENodeDescriptor DefaultSourceDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<AENodeDescriptor>();
                Contract.EndContractBlock();

                // A fresh descriptor is returned on each read, for the same reason as
                // DefaultServerDescriptor.
                return new AENodeDescriptor();
            }
        }

        #endregion


        #region Public operators

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="left">Left value.</param>
        /// <param name="right">Right value.</param>
        /// <returns>
        /// True if the specified instances are equal; otherwise, false.</returns>
        public static bool operator ==([CanBeNull] AEAcknowledgeConditionArguments left,
            [CanBeNull] AEAcknowledgeConditionArguments right)
        {
            // If both are null, or both are same instance, return true
            if (ReferenceEquals(left, right))
                return true;

            // If one is null, and other is not, return false
            if (((object)left == null) || ((object)right == null))
                return false;

            // This goes through the virtual Equals(object), so derived types and exact-type
            // matching both apply.
            return left.Equals(right);
        }


        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="left">Left value.</param>
        /// <param name="right">Right value.</param>
        /// <returns>
        /// True if the specified values are not equal; otherwise, false.</returns>
        public static bool operator !=([CanBeNull] AEAcknowledgeConditionArguments left,
            [CanBeNull] AEAcknowledgeConditionArguments right)
        {
            // Defined through == so the two operators can never disagree, including for nulls.
            return !(left == right);
        }

        #endregion


        #region Public properties

        /// <summary>
        /// Gets or sets the OPC server descriptor that is an argument to the operation.
        /// </summary>
        /// <value>
        /// The server descriptor. The default value is <see cref="DefaultServerDescriptor"/>.
        /// </value>
        /// <exception cref="ArgumentNullException">
        ///   <para><paramref name="value" /> is a null reference.</para>
        /// </exception>
        [Description("Gets or sets the OPC server descriptor that is an argument to the operation.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehaviorAttribute(true)]
        public ServerDescriptor ServerDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
                Contract.EndContractBlock();

                return _serverDescriptor;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _serverDescriptor = value;
            }
        }

        /// <summary>
        /// Contains fully qualified source name.
        /// </summary>
        /// <value>
        /// Has the same value as <see cref="DefaultSourceDescriptor"/>.
        /// </value>
        /// <exception cref="ArgumentNullException">
        ///   <para><paramref name="value" /> is a null reference.</para>
        /// </exception>
        [Description("Contains fully qualified source name.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehaviorAttribute(true)]
        public AENodeDescriptor SourceDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<AENodeDescriptor>();
                Contract.EndContractBlock();

                return _sourceDescriptor;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _sourceDescriptor = value;
            }
        }

        /// <summary>
        /// A condition name, identifying the condition that is being acknowledged.
        /// </summary>
        /// <value>
        /// Has the same value as <see cref="DefaultConditionName"/>.
        /// </value>
        /// <exception cref="ArgumentNullException">
        ///   <para><paramref name="value" /> is a null reference.</para>
        /// </exception>
        [DefaultValue(DefaultConditionName)]
        [Description("A condition name, identifying the condition that is being acknowledged.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehaviorAttribute(true)]
        public string ConditionName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                Contract.EndContractBlock();

                return _conditionName;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _conditionName = value;
            }
        }

        /// <summary>
        /// An active time corresponding to the Source and Condition Name pair. In UTC.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Note that the distinction between local time and UTC is involved. See the remarks to <see cref="AEEventNotification.ActiveTime"/> for details.
        /// </para>
        /// <para>
        /// <see cref="DateTimeKind"/> flag of stored value is always <see cref="DateTimeKind.Utc"/> regardless of the actually
        /// set value.
        /// </para>
        /// </remarks>
        /// <value>
        /// Has the same value as <see cref = "DateTime.MinValue"/>.
        /// </value>
        /// <exception cref="ArgumentOutOfRangeException">
        ///   <para><paramref name="value" /> is not in the range permitted by the <see cref="DateTimeKind" /> specified in the value.</para>
        /// </exception>
        [DefaultValue(typeof(DateTime), "")]
        [Description("An active time corresponding to the Source and Condition Name pair. In UTC.")]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [PropertyBehaviorAttribute(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public DateTime ActiveTime
        {
            get
            {
                return _activeTime;
            }
            set
            {
                // The value is validated before it is stored, so the field keeps its last good
                // value when the check throws.
                AEUtilities.ValidateTime(value, "value");
                _activeTime = value;
            }
        }

        /// <summary>
        /// An active time corresponding to the Source and Condition Name pair. In local time.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Note that the distinction between local time and UTC is involved. See the remarks to <see cref="AEEventNotification.ActiveTime"/> for details.
        /// </para>
        /// </remarks>
        /// <value>
        /// See <see cref="ActiveTime"/>.
        /// </value>
        [DefaultValue(typeof(DateTime), "")]
        [Description("An active time corresponding to the Source and Condition Name pair. In local time.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public DateTime ActiveTimeLocal
        {
            set
            {
                // The value is only validated here and is not stored.
                AEUtilities.ValidateTimeLocal(value, "value");
            }
        }

        /// <summary>
        /// A server supplied "cookie".
        /// </summary>
        /// <value>
        /// Has the same value as 0.
        /// </value>
        [DefaultValue(0)]
        [Description("A server supplied \"cookie\".")]
        [PropertyBehaviorAttribute(true)]
        public long Cookie { get; set; }

        /// <summary>
        /// A string passed in by the client, identifying who is acknowledging the condition.
        /// </summary>
        /// <value>
        /// Has the same value as <see cref="DefaultAcknowledgerId"/>.
        /// </value>
        /// <exception cref="ArgumentNullException">
        ///   <para><paramref name="value" /> is a null reference.</para>
        /// </exception>
        [DefaultValue("")]
        [Description("A string passed in by the client, identifying who is acknowledging the condition.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehaviorAttribute(true)]
        public string AcknowledgerId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                Contract.EndContractBlock();

                return _acknowledgerId;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _acknowledgerId = value;
            }
        }

        /// <summary>
        /// Comment string passed in by the client associated with acknowledging the condition.
        /// </summary>
        /// <value>
        /// Has the same value as <see cref="DefaultComment"/>.
        /// </value>
        /// <exception cref="ArgumentNullException">
        ///   <para><paramref name="value" /> is a null reference.</para>
        /// </exception>
        [DefaultValue(DefaultComment)]
        [Description("Comment string passed in by the client associated with acknowledging the condition.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehaviorAttribute(true)]
        public string Comment
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                Contract.EndContractBlock();

                return _comment;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _comment = value;
            }
        }

        #endregion


        #region Public methods

        /// <summary>
        /// Determines whether the specified <see cref="AEAcknowledgeConditionArguments"/> instance is equal
        ///   to this instance.
        /// </summary>
        /// <param name="obj">An instance of <see cref="AEAcknowledgeConditionArguments"/> to serve as a parameter
        ///   to this method call.
        ///   Does not have to be a reference to an instance of the same dynamic type as this instance.</param>
        /// <returns>True if instances are considered equal; False otherwise.</returns>
        [ContractVerification(false)]
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null) return false;
            // Exact runtime types must match, so an instance of a derived type never equals a base
            // instance. This keeps the comparison symmetric.
            if (GetType() != obj.GetType()) return false;

            AEAcknowledgeConditionArguments value = (AEAcknowledgeConditionArguments)obj;
            // This calls the protected typed overload, not this method again, because the
            // argument's static type is AEAcknowledgeConditionArguments.
            return Equals(value);
        }


        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// Hash code. Can be any number, including zero.
        /// </returns>
        public override int GetHashCode()
        {
            // The parts are combined with XOR, so equal instances give equal hash codes as long as
            // each part's hash agrees with the equality used in Equals. Swapping two equal values
            // between properties leaves the hash unchanged, which is allowed. The trailing zero
            // has no effect on the result.
            return base.GetHashCode() ^
                ServerDescriptor.GetHashCode() ^
                SourceDescriptor.GetHashCode() ^
                ConditionName.GetHashCode() ^
                ActiveTime.GetHashCode() ^
                Cookie.GetHashCode() ^
                AcknowledgerId.GetHashCode() ^
                Comment.GetHashCode() ^
                0;
        }

        #endregion


        #region ICloneable Members

        /// <summary>
        /// The explicit interface implementation returns object, while the private Clone keeps the
        /// typed result.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion


        #region ISerializable Members

        /// <summary>
        /// When implemented by a class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"></see>
        /// with information about the exception.
        /// </summary>
        /// <param name="info">The object into which to serialize the members.</param>
        /// <param name="context">The destination context of the serialization:
        /// information about the source and destination of the serialized stream.</param>
        /// <exception cref="T:System.Security.SecurityException">
        /// The caller does not have the required permission.</exception>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // The base data is added first, and these names are the keys a deserializing reader
            // must use. Renaming a key breaks streams that were already written.
            base.GetObjectData(info, context);
            info.AddValue("ServerDescriptor", ServerDescriptor);
            info.AddValue("SourceDescriptor", SourceDescriptor);
            info.AddValue("ConditionName", ConditionName);
            info.AddValue("ActiveTime", ActiveTime);
            info.AddValue("Cookie", Cookie);
            info.AddValue("AcknowledgerId", AcknowledgerId);
            info.AddValue("Comment", Comment);
        }

        #endregion


        #region Protected methods

        /// <summary>
        /// Determines whether the specified <see cref="AEAcknowledgeConditionArguments"/> instance is equal
        ///   to this instance.
        /// </summary>
        /// <param name="other">Another instance of <see cref="AEAcknowledgeConditionArguments"/> to serve
        ///   as a parameter to this method call.</param>
        /// <returns>True if instances are considered equal; False otherwise.</returns>
        /// <exception cref="ArgumentNullException">
        ///   <paramref name="other"/> is a null reference (<b>Nothing</b> in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] AEAcknowledgeConditionArguments other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // The base comparison runs first, so the fields kept by OperationArguments decide
            // equality before any field of this class is looked at. The trailing "true" has no
            // effect on the result.
            return
                (
                // If the base part is not equal, no need to compare any further.
                    (base.Equals(other))
                )
                &&
                (
                    (ServerDescriptor == other.ServerDescriptor) &&
                    (SourceDescriptor == other.SourceDescriptor) &&
                    (ConditionName == other.ConditionName) &&
                    (ActiveTime == other.ActiveTime) &&
                    (Cookie == other.Cookie) &&
                    (AcknowledgerId == other.AcknowledgerId) &&
                    (Comment == other.Comment) &&
                    true
                );
        }

        /// <summary>
        ///   When overridden in a derived class, deserializes an instance of this class
        ///   from its XML element.
        /// </summary>
        /// <param name="reader">The <see cref="XmlReader"/> to deserialize from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            // The base element is read first because WriteXmlElement writes it first. The elements
            // below must also be read in the same order they are written.
            base.ReadXmlElement(reader);
            // A missing element yields the default, so XML written with defaults left out reads
            // back to the same values.
            ServerDescriptor = reader.DeserializeWithDefault<ServerDescriptor>("ServerDescriptor", XmlNs,
                DefaultServerDescriptor);
            SourceDescriptor = reader.DeserializeWithDefault<AENodeDescriptor>("SourceDescriptor", XmlNs,
                DefaultSourceDescriptor);
            ConditionName = reader.ReadElementContentAsStringWithDefault("ConditionName", XmlNs, DefaultConditionName);
            // The time goes through the ActiveTime setter, so a value read from XML is checked by
            // AEUtilities.ValidateTime just like a value set in code.
            ActiveTime = reader.ReadElementContentAsDateTimeWithDefault("ActiveTime", XmlNs, DateTime.MinValue);
            Cookie = reader.ReadElementContentAsLongWithDefault("Cookie", XmlNs, 0);
            AcknowledgerId = reader.ReadElementContentAsStringWithDefault("AcknowledgerId", XmlNs,
                DefaultAcknowledgerId);
            Comment = reader.ReadElementContentAsStringWithDefault("Comment", XmlNs, DefaultComment);
        }

        /// <summary>
        ///   When overridden in a derived class, serializes this instance as an XML element
        ///   to the specified <see cref="XmlWriter"/>.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter"/> to write this instance to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");

            // The write order here is the order ReadXmlElement expects. Reorder both methods
            // together or not at all.
            base.WriteXmlElement(writer);
            // The default value is passed in so that a property still holding its default can be
            // left out of the output.
            writer.SerializeWithDefault("ServerDescriptor", XmlNs, ServerDescriptor, DefaultServerDescriptor);
            writer.SerializeWithDefault("SourceDescriptor", XmlNs, SourceDescriptor, DefaultSourceDescriptor);
            writer.WriteElementStringWithDefault("ConditionName", XmlNs, ConditionName,
                DefaultConditionName);
            // RoundtripKind keeps the DateTimeKind in the text, so the value reads back with the
            // same Kind.
            writer.WriteElementStringAsDateTimeWithDefault("ActiveTime", XmlNs, ActiveTime,
                XmlDateTimeSerializationMode.RoundtripKind, DateTime.MinValue);
            writer.WriteElementStringAsLongWithDefault("Cookie", XmlNs, Cookie, 0);
            writer.WriteElementStringWithDefault("AcknowledgerId", XmlNs, AcknowledgerId, DefaultAcknowledgerId);
            writer.WriteElementStringWithDefault("Comment", XmlNs, Comment, DefaultComment);
        }

        #endregion


        #region Private methods

        // ReSharper disable UnusedMember.Local
        private void ResetServerDescriptor()
        {
            // Reset and ShouldSerialize are found by name through the component model's
            // reflection, which is why they can look unused.
            ServerDescriptor = DefaultServerDescriptor;
        }

        private bool ShouldSerializeServerDescriptor()
        {
            // This relies on descriptor value equality. Since each default is a new instance,
            // reference comparison would always report a difference.
            return ServerDescriptor != DefaultServerDescriptor;
        }

        // ReSharper disable UnusedMember.Local
        private void ResetSourceDescriptor()
        {
            SourceDescriptor = DefaultSourceDescriptor;
        }

        private bool ShouldSerializeSourceDescriptor()
        {
            return SourceDescriptor != DefaultSourceDescriptor;
        }

        #endregion


        #region Private properties

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                Contract.EndContractBlock();

                // This namespace ties the XML elements to this type. Changing it stops existing
                // documents from being read back.
                return "http://schemas.example/EasyOpc/AlarmsAndEvents/OperationModel/AEAcknowledgeConditionArguments";
            }
        }

        #endregion


        #region Private methods

        [NotNull]
        private AEAcknowledgeConditionArguments Clone()
        {
            ContractUtils.EnsuresNotNullResult<AEAcknowledgeConditionArguments>();
            Contract.EndContractBlock();

            // The copy shares the same descriptor instances and passes null for the state, so the
            // clone never carries this instance's State.
            AEAcknowledgeConditionArguments result = new AEAcknowledgeConditionArguments(
                ServerDescriptor,
                SourceDescriptor,
                ConditionName,
                ActiveTime,
                Cookie,
                AcknowledgerId,
                Comment,
                null);
            return result;
        }

        #endregion

        #region Object invariant

        [ContractInvariantMethod, UsedImplicitly]
        // ReSharper disable UnusedMember.Local
        private void ObjectInvariant()
        {
            // Each of these fields is assigned only through a setter that rejects null, so none of
            // them is ever null after construction.
            Contract.Invariant(_acknowledgerId != null);
            // Every path that assigns _activeTime validates it first, which keeps this invariant
            // true.
            Contract.Invariant(AEUtilities.IsValidTime(_activeTime));
            Contract.Invariant(_comment != null);
            Contract.Invariant(_conditionName != null);
            Contract.Invariant(_serverDescriptor != null);
            Contract.Invariant(_sourceDescriptor != null);
        }

        #endregion


        #region Private fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _acknowledgerId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _activeTime;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _comment;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _conditionName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ServerDescriptor _serverDescriptor;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private AENodeDescriptor _sourceDescriptor;

        #endregion
    }
}
