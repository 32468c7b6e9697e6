using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess.Engine.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    // IMPORTANT: Changes made to the list of implemented interfaces, may affect unit test.

    /// <summary>
    /// Contains optimization parameters that reduce the load on the OPC server by keeping the connections open
    /// should they be soon needed again.
    /// </summary>
    [Description("Contains optimization parameters that reduce the load on the OPC server by keeping " +
                 "the connections open should they be soon needed again.")]
    [ComDefaultInterface(typeof(_EasyDAClientHoldPeriods))]
#pragma warning disable 618
    [ClassInterface(ClassInterfaceType.None)]
#pragma warning restore 618
    [Guid("D4F970F7-2E42-4883-996D-928390E5DA13")]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Serializable]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, " +
            "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyDAClientHoldPeriods))]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAClientHoldPeriodsInstances, " +
               "BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [MembersFrom(typeof(_Parameters))]
    public sealed class EasyDAClientHoldPeriods : Parameters, _EasyDAClientHoldPeriods, INotifyPropertyChanged
    {
        /// <summary>
        /// The default value of the <see cref="ItemDetach" /> property.
        /// </summary>
        public const int DefaultItemDetach = 5000;

        /// <summary>
        /// The default value of the <see cref="ServerDetach" /> property.
        /// </summary>
        public const int DefaultServerDetach = 10000;

        /// <summary>
        /// The default value of the <see cref="TopicRead" /> property.
        /// </summary>
        public const int DefaultTopicRead = 30000;

        /// <summary>
        /// The default value of the <see cref="TopicWrite" /> property.
        /// </summary>
        public const int DefaultTopicWrite = 30000;

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [Description("Occurs when a property value changes.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Backing store for the ItemDetach property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _itemDetach = DefaultItemDetach;

        /// <summary>
        /// Backing store for the ServerDetach property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _serverDetach = DefaultServerDetach;

        /// <summary>
        /// Backing store for the TopicRead property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _topicRead = DefaultTopicRead;

        /// <summary>
        /// Backing store for the TopicWrite property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _topicWrite = DefaultTopicWrite;

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAClientHoldPeriods"/> class.
        /// </summary>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public EasyDAClientHoldPeriods()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAClientHoldPeriods" /> class as a
        /// copy of an existing instance.
        /// </summary>
        /// <param name="holdPeriods">The <see cref="EasyDAClientHoldPeriods" /> instance from which
        ///  the initial property values are set.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAClientHoldPeriods([NotNull] EasyDAClientHoldPeriods holdPeriods)
        {
            // A null source fails here before CopyTo is called on it.
            ContractUtils.RequiresNotNull(holdPeriods, "holdPeriods");
            // CopyTo assigns through the setters. On a freshly built instance nothing is
            // subscribed yet, so no PropertyChanged reaches anyone. Values equal to the field
            // initializers are skipped by the setters' early return.
            holdPeriods.CopyTo(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyDAClientHoldPeriods" /> class,
        /// using serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"></see> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private EasyDAClientHoldPeriods([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The formatter calls this constructor when deserializing. The base constructor
            // receives info before this check runs.
            ContractUtils.RequiresNotNull(info, "info");
            _itemDetach = info.GetInt32("ItemDetach");
            _serverDetach = info.GetInt32("ServerDetach");
            _topicRead = info.GetInt32("TopicRead");
            _topicWrite = info.GetInt32("TopicWrite");
        }

        /// <summary>
        /// Gets read-only copy of the default parameters.
        /// </summary>
        [NotNull]
        public static EasyDAClientHoldPeriods Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyDAClientHoldPeriods>();
                // Each read builds a new instance and returns GetReadOnlyCopy of it, so no caller
                // shares one default object. Two reads are different objects but compare equal
                // under == because equality is by value.
                return new EasyDAClientHoldPeriods().GetReadOnlyCopy();
            }
        }

        #region equality operators overload

        /// <summary>
        /// Determines whether the two values are the same.
        /// </summary>
        /// <param name="clientHoldPeriods1">The first <see cref="EasyDAClientHoldPeriods" />.</param>
        /// <param name="clientHoldPeriods2">The second <see cref="EasyDAClientHoldPeriods" />.</param>
        /// <returns>
        ///   <see langword="true" /> if both values are <see langword="null" /> or equal;
        ///   otherwise <see langword="false" />.
        /// </returns>
        public static bool operator ==([CanBeNull] EasyDAClientHoldPeriods clientHoldPeriods1, [CanBeNull] EasyDAClientHoldPeriods clientHoldPeriods2)
        {
            // The same reference, including both sides null, is equal without comparing values.
            if (ReferenceEquals(clientHoldPeriods1, clientHoldPeriods2))
                return true;
            // The casts to object keep this test from calling this operator recursively. After
            // ReferenceEquals has handled the both-null case, a single null side means unequal.
            if (((object)clientHoldPeriods1 == null) || ((object)clientHoldPeriods2 == null))
                return false;
            return clientHoldPeriods1.Equals(clientHoldPeriods2);
        }

        /// <summary>
        /// Determines whether the two values are not the same.
        /// </summary>
        /// <param name="clientHoldPeriods1">The first <see cref="EasyDAClientHoldPeriods" />.</param>
        /// <param name="clientHoldPeriods2">The second <see cref="EasyDAClientHoldPeriods" />.</param>
        /// <returns>
        ///   <see langword="false" /> if both values are <see langword="null" /> or equal;
        ///   otherwise <see langword="true" />.
        /// </returns>
        public static bool operator !=([CanBeNull] EasyDAClientHoldPeriods clientHoldPeriods1, [CanBeNull] EasyDAClientHoldPeriods clientHoldPeriods2)
        {
            // Defined through == so the two operators cannot disagree, including for nulls.
            return !(clientHoldPeriods1 == clientHoldPeriods2);
        }

        #endregion equality operators overload

        #region Public Properties - Own

        /// <summary>
        /// Gets or sets the period (in milliseconds) during which the connection to the OPC server will be maintained
        /// after an <see cref="EasyDAItemMoniker" /> is detached.
        /// </summary>
        /// <remarks>
        /// <para><note type="caution">This property is intended for fine-tuning after you already have a working procedure
        /// that accesses the device(s) as needed, but the access appears to be slow. Not properly setting this
        /// property can easily lead to memory leaks or thread leaks.</note></para>
        /// <para>When an <see cref="EasyDAClient.SubscribeItem" /> method is called, the <see cref="EasyDAItemMoniker" />
        /// is created internally and an OPC item is created on the OPC server with the
        /// specified <strong>AccessPath</strong> and <strong>ItemId</strong>. Calling the <see cref="EasyDAClient.UnsubscribeItem" />
        /// method with a corresponding <see cref="EasyDAItemSubscription" /> object only marks the <see cref="EasyDAItemMoniker" />
        /// object as "detached", and the OPC item is in fact deleted after the number of milliseconds specified by this property
        /// from the moment that the last subscription to this <see cref="EasyDAItemMoniker" /> is unsubscribed.</para>
        /// <para>The main purpose of the delay before an OPC item is deleted on the OPC server is that when your code
        /// subscribes to an item, dumps the subscription immediately, and then right away subscribes again, it becomes
        /// much more likely that the second call to <see cref="EasyDAClient.SubscribeItem" />
        /// will obtain the same OPC item as the first one. Creation/deletion of an OPC item can be a heavy-weight operation
        /// which the OPC server implementation might use as an opportunity to re-create its whole internal state, so avoding
        /// it during these very short periods can be advantageous.</para>
        /// <para>The default value is 5000 milliseconds.</para>
        /// </remarks>
        /// <seealso cref="EasyDAClient.SubscribeItem" />
        /// <seealso cref="EasyDAClient.UnsubscribeItem" />
        /// <seealso cref="EasyDAClient.UnsubscribeAll()" />
        /// <seealso cref="ServerDetach" />
        /// <seealso cref="EasyDAClient.ClientHoldPeriods" />
        [DataMember]
        [DefaultValue(DefaultItemDetach)]
        [Description("After an Item object is detached (UnsubscribeItem after SubscribeItem), connection to the OPC item" +
                     " will be maintained at least for the time period specified here.")]
        [DisplayName("Item Detach")]
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibVSDesign, " +
                "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof (System.Drawing.Design.UITypeEditor))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_SubscribeItem")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_UnsubscribeItem")]
        public int ItemDetach
        {
            get { return _itemDetach; }
            set
            {
                // Assigning the current value returns here, so PropertyChanged fires only on a
                // real change. ObjectInvariant requires the stored value to stay at zero or above;
                // zero and Int32.MaxValue are both in range.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                if (value == _itemDetach)
                    return;
                _itemDetach = value;
                // CallerMemberName fills in "ItemDetach" as the property name, so the argument
                // must stay omitted.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the period (in milliseconds) during which the connection to the OPC server will be maintained
        /// after an <see cref="EasyDAServerMoniker" /> is detached.
        /// </summary>
        /// <remarks>
        /// <para><note type="caution">This property is intended for fine-tuning after you already have a working procedure
        /// that accesses the device(s) as needed, but the access appears to be slow. Not properly setting this
        /// property can easily lead to memory leaks or thread leaks.</note></para>
        /// <para>When an <see cref="EasyDAClient.SubscribeItem" />
        /// method creates an <see cref="EasyDAItemMoniker" />
        /// object internally and the corresponding OPC item is created on the OPC server, the <see cref="EasyDAServerMoniker">server moniker</see> is created
        /// as well. Calling the <see cref="EasyDAClient.UnsubscribeItem" />
        /// method with a corresponding <see cref="EasyDAItemSubscription" /> object only marks the <see cref="EasyDAServerMoniker">server moniker</see>
        /// as "detached", and the actual OPC server object is in fact destroyed and the communication with it ended after the number of milliseconds specified
        /// by this property from the moment that the last subscription to this <see cref="EasyDAServerMoniker">server moniker</see> is unsubscribed.</para>
        /// <para>The main purpose of the delay before an OPC server object is destroyed is that when your code
        /// subscribes to an item, dumps the subscription immediately, and then right away subscribes again,
        /// it becomes much more likely that the second call to <see cref="EasyDAClient.SubscribeItem" />
        /// will obtain the same OPC server object as the first one. OPC server objects are also heavy-weight items
        /// internally (they link to particular communications ports, such as DCOM object, separate subordinate Windows service etc.),
        /// so avoding its creation/deletion in the above-discussed scenario can give considerable advantage.</para>
        /// <para>The default value is 10000 milliseconds.</para>
        /// </remarks>
        /// <seealso cref="EasyDAClient.SubscribeItem" />
        /// <seealso cref="EasyDAClient.UnsubscribeItem" />
        /// <seealso cref="EasyDAClient.UnsubscribeAll()" />
        /// <seealso cref="ItemDetach" />
        /// <seealso cref="EasyDAClient.ClientHoldPeriods" />
        [DataMember]
        [DefaultValue(DefaultServerDetach)]
        [Description("After a server object is detached, connection to the OPC server" +
                     " will be maintained at least for the time period specified here.")]
        [DisplayName("Server Detach")]
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibVSDesign, " +
                "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof (System.Drawing.Design.UITypeEditor))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        public int ServerDetach
        {
            get { return _serverDetach; }
            set
            {
                // Same early return as ItemDetach: no event for an unchanged value, and the value
                // must stay at zero or above.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                if (value == _serverDetach)
                    return;
                _serverDetach = value;
                // CallerMemberName supplies "ServerDetach".
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the period (in milliseconds) during which the connection to the OPC server will be maintained
        /// after an item read call, and is disconnected only when either this period elapses or another topic is used
        /// for accessing the item.
        /// </summary>
        /// <remarks>
        /// <para><note type="caution">This property is intended for fine-tuning after you already have a working procedure
        /// that accesses the device(s) as needed, but the access appears to be slow. Not properly setting this
        /// property can easily lead to memory leaks or thread leaks.</note></para>
        /// <para>"Topic" is the OPC term used for data hierarchy concept that gives rise to the two performance
        /// optimization parameters <see cref="TopicRead" /> and <see cref="TopicWrite" />
        /// (at least in the higher-level APIs). After an OPC item is read, information about the topic used is maintained
        /// in the <see cref="EasyDAServerMoniker">server moniker</see>.
        /// If this information is available, additional optimizations can be performed, such as an immediate
        /// disconnection from the server if item write is then performed. What these particular optimizations are,
        /// however, is OPC server-specific, and not defined in general.</para>
        /// <para>The default value is 30000 milliseconds (30 seconds).</para>
        /// </remarks>
        /// <seealso cref="EasyDAClient.ClientHoldPeriods" />
        /// <seealso cref="EasyDAClient.OptimizationParameters" />
        [DataMember]
        [DefaultValue(DefaultTopicRead)]
        [Description("After an item read call, connection to an OPC item" +
                     " will be maintained at least for the time period specified here.")]
        [DisplayName("Topic Read")]
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibVSDesign, " +
                "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof (System.Drawing.Design.UITypeEditor))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        public int TopicRead
        {
            get { return _topicRead; }
            set
            {
                // No event for an unchanged value; the invariant keeps the period at zero or
                // above.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                if (value == _topicRead)
                    return;
                _topicRead = value;
                // CallerMemberName supplies "TopicRead".
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the period (in milliseconds) during which the connection to a particular OPC server and item will be maintained
        /// after an item write call, and is disconnected only when either this period elapses or another topic is used
        /// for accessing the item.
        /// </summary>
        /// <remarks>
        /// <para><note type="caution">This property is intended for fine-tuning after you already have a working procedure
        /// that accesses the device(s) as needed, but the access appears to be slow. Not properly setting this
        /// property can easily lead to memory leaks or thread leaks.</note></para>
        /// <para>"Topic" is the OPC term used for data hierarchy concept that gives rise to the two performance
        /// optimization parameters <see cref="TopicRead" /> and <see cref="TopicWrite" />
        /// (at least in the higher-level APIs). After an OPC item is read, information about the topic used is maintained
        /// in the <see cref="EasyDAServerMoniker">server moniker</see>.
        /// If this information is available, additional optimizations can be performed, such as an immediate
        /// disconnection from the server if item write is then performed. What these particular optimizations are,
        /// however, is OPC server-specific, and not defined in general.</para>
        /// <para>The default value is 30000 milliseconds (30 seconds).</para>
        /// </remarks>
        /// <seealso cref="EasyDAClient.ClientHoldPeriods" />
        /// <seealso cref="EasyDAClient.OptimizationParameters" />
        [DataMember]
        [DefaultValue(DefaultTopicWrite)]
        [Description("After an item write call, connection to an OPC item " +
                     "will be maintained at least for the time period specified here.")]
        [DisplayName("Topic Write")]
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibVSDesign, " +
                "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof (System.Drawing.Design.UITypeEditor))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        public int TopicWrite
        {
            get { return _topicWrite; }
            set
            {
                // No event for an unchanged value; the invariant keeps the period at zero or
                // above.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                if (value == _topicWrite)
                    return;
                _topicWrite = value;
                // CallerMemberName supplies "TopicWrite".
                OnPropertyChanged();
            }
        }

        #endregion Public Properties - Own

        #region Public Methods - Own

        /// <summary>
        /// Copies the complete contents of this instance to another <see cref="EasyDAClientHoldPeriods" />
        /// instance.
        /// </summary>
        /// <param name="target">The <see cref="EasyDAClientHoldPeriods" /> instance
        ///  to which the contents is copied.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyDAClientHoldPeriods target)
        {
            ContractUtils.RequiresNotNull(target, "target");
            // The values are copied one at a time through the target's setters. Target handlers
            // therefore see one event per changed value, in this order, and may observe a partly
            // copied state between events.
            target.ItemDetach = ItemDetach;
            target.ServerDetach = ServerDetach;
            target.TopicRead = TopicRead;
            target.TopicWrite = TopicWrite;
        }

        /// <summary>
        /// Determines whether the specified object contains values of the properties with the same value.
        /// </summary>
        /// <returns>
        /// true if the current object has values of the properties with the same value as the parameter obj; otherwise, false.
        /// </returns>
        /// <param name="other">The second object to be used for comparison.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] EasyDAClientHoldPeriods other)
        {
            // This goes through the overloaded == operator, which calls back into Equals only when
            // both sides are non-null, so there is no recursion. A null other returns false.
            if (other == null)
                return false;
            // Equals compares exactly the four values that GetHashCode combines by XOR, so
            // instances equal here always hash alike. A new hold period must be added to both, and
            // to CopyTo, GetObjectData and the XML methods. Since int.GetHashCode returns the
            // value itself, the defaults hash to 5000 ^ 10000 ^ 30000 ^ 30000 = 13464. The two
            // equal topic periods cancel out, and swapping TopicRead with TopicWrite leaves the
            // hash unchanged.
            if (other.ItemDetach != ItemDetach)
                return false;
            if (other.ServerDetach != ServerDetach)
                return false;
            if (other.TopicRead != TopicRead)
                return false;
            if (other.TopicWrite != TopicWrite)
                return false;
            return true;
        }

        /// <summary>
        /// Determines whether the specified object is the same type as the current object and contains
        /// the same properties.
        /// </summary>
        /// <returns>
        /// true if the current object is the same type as the parameter obj and has the same properties with the same values; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current instance.</param>
        /// <seealso cref="GetHashCode" />
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            // If parameter cannot be cast to ThisClass return false.
            if (GetType() != obj.GetType())
                return false;

            // The cast cannot fail because the runtime types were just found identical; the typed
            // Equals does the value comparison.
            EasyDAClientHoldPeriods holdPeriodsObj = (EasyDAClientHoldPeriods)obj;
            return Equals(holdPeriodsObj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code based on the property values for this instance.
        /// </returns>
        /// <seealso cref="Equals(object)" />
        public override int GetHashCode()
        {
            // This mechanism is valid only for immutable objects (objects that might not have non-trivial properties modified).
            return ItemDetach.GetHashCode() ^ ServerDetach.GetHashCode()
                 ^ TopicRead.GetHashCode() ^ TopicWrite.GetHashCode()
                 ^ 0;
        }

        /// <summary>
        /// Creates a new instance of <see cref="Object"/> with contents copied from this instance.
        /// </summary>
        /// <returns>
        /// A copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // The clone is built through the copy constructor, so it carries the four periods as
            // CopyTo sets them and starts with no PropertyChanged subscribers.
            return DeepClone();
        }

        #endregion Public Methods - Own

        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);
            // Base data goes in first. The four values are looked up by their key strings, so
            // their order here does not matter, but the keys identify each value in the stream.
            info.AddValue("TopicRead", TopicRead);
            info.AddValue("TopicWrite", TopicWrite);
            info.AddValue("ServerDetach", ServerDetach);
            info.AddValue("ItemDetach", ItemDetach);
        }

        #endregion ISerializable Members

        #region 'Explicit' Interface Implementations

        #region _Parameters Members

        string _EasyDAClientHoldPeriods.DisplayString
        {
            // COM clients see the same text as ToString.
            get { return ToString(); }
        }

        string _EasyDAClientHoldPeriods.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return base.StandardName;
            }
            // The setter casts to _Parameters so the assignment reaches the base interface member.
            // Assigning through _EasyDAClientHoldPeriods here would call this same setter again
            // and recurse without end.
            set
            {
                ((_Parameters)this).StandardName = value;
            }
        }

        Type _EasyDAClientHoldPeriods.GetType()
        {
            // Exposes the runtime type through the COM interface. base.GetType is used because
            // this explicit member has the same name.
            return base.GetType();
        }

        #endregion _Parameters Members

        #endregion 'Explicit' Interface Implementations

        #region XML Serialization

        /// <summary>
        /// Returns the object this instance represents in XML format (text) to be used as an XML element.
        /// </summary>
        /// <param name="reader">The <see cref="XmlReader"/> stream from which the object is deserialized.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            // XmlReader moves forward only, so the base content is read first and the four
            // elements must be read in the same order WriteXmlElement writes them. Each read
            // passes the matching Default constant as its fallback. Every assignment goes through
            // the setter, so PropertyChanged fires for each value that differs from the current
            // one.
            base.ReadXmlElement(reader);
            ItemDetach = reader.ReadElementContentAsIntWithDefault("ItemDetach", XmlNs, DefaultItemDetach);
            ServerDetach = reader.ReadElementContentAsIntWithDefault("ServerDetach", XmlNs, DefaultServerDetach);
            TopicRead = reader.ReadElementContentAsIntWithDefault("TopicRead", XmlNs, DefaultTopicRead);
            TopicWrite = reader.ReadElementContentAsIntWithDefault("TopicWrite", XmlNs, DefaultTopicWrite);
        }

        /// <summary>
        /// Produces an XML element (text) to represent the instance.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter"/> stream to which the object is serialized.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");

            base.WriteXmlElement(writer);
            // The write order mirrors ReadXmlElement element by element, after the base content.
            // Keep the two methods in step when adding or moving a value.
            writer.WriteElementStringAsIntWithDefault("ItemDetach", XmlNs, ItemDetach, DefaultItemDetach);
            writer.WriteElementStringAsIntWithDefault("ServerDetach", XmlNs, ServerDetach, DefaultServerDetach);
            writer.WriteElementStringAsIntWithDefault("TopicRead", XmlNs, TopicRead, DefaultTopicRead);
            writer.WriteElementStringAsIntWithDefault("TopicWrite", XmlNs, TopicWrite, DefaultTopicWrite);
        }

        /// <summary>
        /// Gets the XML namespace that this class uses.
        /// </summary>
        /// <returns>
        /// The XML namespace for the contents of the class.
        /// </returns>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Every element read and written by this class uses this one namespace.
                return XmlNamespaces.ClientHoldPeriods;
            }
        }

        #endregion XML Serialization

        #region Private and Protected Methods

        // ReSharper disable once CodeAnnotationAnalyzer
        [NotNull]
        private EasyDAClientHoldPeriods DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<EasyDAClientHoldPeriods>();
            return new EasyDAClientHoldPeriods(this);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // These checks run only when the Code Contracts rewriter is enabled. Each period must
            // then be zero or positive on exit from every public method.
            Contract.Invariant(_itemDetach >= 0);
            Contract.Invariant(_serverDetach >= 0);
            Contract.Invariant(_topicRead >= 0);
            Contract.Invariant(_topicWrite >= 0);
        }

        /// <summary>
        /// Called whenever a specific <see cref="PropertyChangedEventHandler" /> value changes.
        /// </summary>
        /// <param name="propertyName">Property name that changed. If empty, it is captured from the call stack.</param>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        private void OnPropertyChanged(
            [System.Runtime.CompilerServices.CallerMemberName] [CanBeNull] string propertyName = default)
        {
            // Copying the delegate to a local means a handler removed on another thread between
            // the null check and the call cannot cause a null dereference.
            PropertyChangedEventHandler handler = PropertyChanged;
            // With no subscribers nothing is raised. The event field is NonSerialized, so a
            // deserialized instance starts with no subscribers.
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Private and Protected Methods
    }
}
