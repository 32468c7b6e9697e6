using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.DataAccess.Engine.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    /// <summary>
    /// Specifies how long it should be allowed to maintain connections,
    /// relevant since OPC DA servers are frequenly slow to connect.
    /// </summary>
    /// <remarks>
    /// <para>
    /// These parameters are all optimization parameters, not affecting the outcome of the given operation,
    /// just its performance characteristics.
    /// Their intent is to reduce the overall load on the OPC server and possibly the Windows system, lessening the risk of time-outs.
    /// The values are periods of time that maintain the connection after the object using it is no longer needed.
    /// This way, the connection will still be readily available should it be needed after a short time has passed.
    /// </para>
    /// </remarks>
    /// <seealso cref="EasyDAClient.HoldPeriods"/>
    /// <seealso cref="EasyDAClient.ConfigureHoldPeriods"/>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyDAClientHoldPeriods))]
    [ComVisible(true)]
    [Description("Contains optimization parameters that reduce the load on the OPC server by keeping the connections open should they be soon needed again.")]
    [Designable]
    [Guid("D4F970F7-2E42-4883-996D-928390E5DA13")]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyDAClientHoldPeriodsInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyDAClientHoldPeriods))]
    [MembersFrom(typeof(_Parameters))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyDAClientHoldPeriods: Parameters, _EasyDAClientHoldPeriods, ICloneable, INotifyPropertyChanged
    {
        #region Constants

        // default values
        /// <summary>
        /// Default value of <see cref="ItemDetach"/> property.
        /// </summary>
        public const int DefaultItemDetach = 5000;
        /// <summary>
        /// Default value of <see cref="ServerDetach"/> property.
        /// </summary>
        public const int DefaultServerDetach = 10000;
        /// <summary>
        /// Default value of <see cref="TopicRead"/> property.
        /// </summary>
        public const int DefaultTopicRead = 30000;
        /// <summary>
        /// Default value of <see cref="TopicWrite"/> property.
        /// </summary>
        public const int DefaultTopicWrite = 30000;
        #endregion

        #region Instance fields

        /// <summary>
        /// Each field starts at its Default constant, so a new instance equals Default. The
        /// designer editor named on each property treats these values as milliseconds, so 5000 is
        /// five seconds.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _itemDetach = DefaultItemDetach;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _serverDetach = DefaultServerDetach;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _topicRead = DefaultTopicRead;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _topicWrite = DefaultTopicWrite;

        #endregion

        #region Construction and destruction

        /// <summary>
        /// Default constructor.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public EasyDAClientHoldPeriods()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="holdPeriods">
        /// Hold periods to copy.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="holdPeriods"/> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAClientHoldPeriods([NotNull] EasyDAClientHoldPeriods holdPeriods)
        {
            // Checked before CopyTo, so null fails with the named-argument error rather than
            // inside CopyTo.
            ContractUtils.RequiresNotNull(holdPeriods, nameof(holdPeriods));

            // CopyTo assigns through the setters, which call the virtual OnPropertyChanged. A
            // derived override therefore runs here, before its own constructor body. No subscriber
            // can be attached yet.
            holdPeriods.CopyTo(this);
        }

        /// <summary>
        /// Constructor for deserialization.
        /// </summary>
        /// <param name="info">
        /// A <see cref="SerializationInfo"/> object holding the serialized data.
        /// </param>
        /// <param name="context">
        /// A <see cref="StreamingContext"/> structure holding the serialization stream context.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyDAClientHoldPeriods([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // This runs after the base constructor, which has already received info.
            ContractUtils.RequiresNotNull(info, nameof(info));
            _topicRead = info.GetInt32("TopicRead");
            _topicWrite = info.GetInt32("TopicWrite");
            _serverDetach = info.GetInt32("ServerDetach");
            _itemDetach = info.GetInt32("ItemDetach");
        }

        #endregion

        #region Static read-only properties

        /// <summary>
        /// Default parameter set.
        /// </summary>
        [NotNull]
        public static EasyDAClientHoldPeriods Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyDAClientHoldPeriods>();

                // A new instance on every access, so callers can modify it without affecting
                // anyone else. Default == Default is true, but the two are never the same
                // reference.
                return new EasyDAClientHoldPeriods();
            }
        }
        #endregion

        /// <summary>
        /// Equality test.
        /// </summary>
        /// <param name="clientHoldPeriods1"></param>
        /// <param name="clientHoldPeriods2"></param>
        /// <returns>Returns true if the objects are equal; false otherwise.</returns>
        public static bool operator ==([CanBeNull] EasyDAClientHoldPeriods clientHoldPeriods1, [CanBeNull] EasyDAClientHoldPeriods clientHoldPeriods2)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(clientHoldPeriods1, clientHoldPeriods2))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if ((clientHoldPeriods1 is null) || (clientHoldPeriods2 is null))
            {
                return false;
            }

            // Return true if the fields match:
            return clientHoldPeriods1.Equals(clientHoldPeriods2);
        }

        /// <summary>
        /// Inequality test.
        /// </summary>
        /// <param name="clientHoldPeriods1"></param>
        /// <param name="clientHoldPeriods2"></param>
        /// <returns></returns>
        public static bool operator !=([CanBeNull] EasyDAClientHoldPeriods clientHoldPeriods1, [CanBeNull] EasyDAClientHoldPeriods clientHoldPeriods2)
        {
            // Defined through ==, so the null handling of both operators always agrees.
            return !(clientHoldPeriods1 == clientHoldPeriods2);
        }

        #region Instance properties

        /// <summary>
        /// Gets/sets the hold period for item detach operations.
        /// </summary>
        [Description("After an Item object is detached (UnsubscribeItem after SubscribeItem), connection to the OPC item will be maintained at least for the time period specified here.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeItem")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_UnsubscribeItem")]
        [System.ComponentModel.DefaultValue(DefaultItemDetach)]
        [DataMember]
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(2147483647)]
        public int ItemDetach
        {
            get { return _itemDetach; }
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
                // Skipping equal values keeps PropertyChanged from firing when nothing changes.
                // CopyTo and the XML reader therefore notify only for real changes.
                if (value == _itemDetach)
                    return;
                _itemDetach = value;
                // CallerMemberName supplies "ItemDetach" as the property name, so no string
                // literal can drift from the property.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets/sets the hold period for server detach operations.
        /// </summary>
        [Description("After a server object is detached, connection to the OPC server will be maintained at least for the time period specified here.")]
        [System.ComponentModel.DefaultValue(DefaultServerDetach)]
        [DataMember]
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(2147483647)]
        public int ServerDetach
        {
            get { return _serverDetach; }
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
                if (value == _serverDetach)
                    return;
                _serverDetach = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets/sets the hold period for topic read operations.
        /// </summary>
        [Description("After an item read call, connection to an OPC item will be maintained at least for the time period specified here.")]
        [System.ComponentModel.DefaultValue(DefaultTopicRead)]
        [DataMember]
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(2147483647)]
        public int TopicRead
        {
            get { return _topicRead; }
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
                if (value == _topicRead)
                    return;
                _topicRead = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets/sets the hold period for topic write operations.
        /// </summary>
        [Description("After an item write call, connection to an OPC item will be maintained at least for the time period specified here.")]
        [System.ComponentModel.DefaultValue(DefaultTopicWrite)]
        [DataMember]
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(2147483647)]
        public int TopicWrite
        {
            get { return _topicWrite; }
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
                if (value == _topicWrite)
                    return;
                _topicWrite = value;
                OnPropertyChanged();
            }
        }
        #endregion

        /// <summary>
        /// Copies itself to another object.
        /// </summary>
        /// <param name="target">Target to copy to.</param>
        /// <exception cref="ArgumentNullException"><paramref name="target"/> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyDAClientHoldPeriods target)
        {
            ContractUtils.RequiresNotNull(target, nameof(target));

            // Only the four hold periods are copied, and each goes through its setter, so the
            // target raises PropertyChanged for each value that differs. A copy always compares
            // equal to its source.
            target.ItemDetach = ItemDetach;
            target.ServerDetach = ServerDetach;
            target.TopicRead = TopicRead;
            target.TopicWrite = TopicWrite;
        }

        #region Overrides of Object

        /// <summary>
        /// Determines whether this instance is equal to another object.
        /// </summary>
        /// <param name="obj">The object to compare against.</param>
        /// <returns>Returns true if the objects are equal; false otherwise.</returns>
        public override bool Equals(Object obj)
        {
            // If parameter is null, we are not equal (also, derived instances cannot be equal)
            if ((obj == null) || (GetType() != obj.GetType()))
            {
                // An exact type match keeps the comparison symmetric: a base instance never equals
                // a derived one from either side.
                return false;
            }

            EasyDAClientHoldPeriods other = (EasyDAClientHoldPeriods)obj;
            // Calls the typed overload, which compares only the four hold periods. The == operator
            // calls that overload directly, so == ignores the runtime type while this method
            // requires an exact match.
            return Equals(other);
        }

        /// <summary>
        /// For a hash function for this type. 
        /// </summary>
        /// <returns>A hash code for the current <see cref="EasyDAClientHoldPeriods"/>.</returns>
        public override int GetHashCode()
        {
            // Int32 hash codes are the values themselves, so XOR lets equal values cancel. With
            // the defaults, TopicRead and TopicWrite (30000 each) give 0, and the result is 5000 ^
            // 10000 = 13464. Swapping two periods gives the same hash. Equal objects always hash
            // alike. The trailing ^ 0 changes nothing and keeps every term in the same form.
            return
                ItemDetach.GetHashCode() ^
                ServerDetach.GetHashCode() ^
                TopicRead.GetHashCode() ^
                TopicWrite.GetHashCode() ^
                0;
        }

        #endregion

        #region Implementation of ICloneable
        /// <summary>
        /// The explicit implementation exposes cloning only through ICloneable.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }
        #endregion

        #region Implementation of INotifyPropertyChanged

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [Description("Occurs when a property value changes.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Supplementary IObjectReference methods
        /// <inheritdoc/>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [System.Security.SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));

            // The base data goes first. Values are retrieved from SerializationInfo by name, so
            // the order of the AddValue calls does not matter, but renaming a key changes the
            // serialized form.
            base.GetObjectData(info, context);
            info.AddValue("TopicRead", TopicRead);
            info.AddValue("TopicWrite", TopicWrite);
            info.AddValue("ServerDetach", ServerDetach);
            info.AddValue("ItemDetach", ItemDetach);
        }
        #endregion

        #region _Xxx members
        string _EasyDAClientHoldPeriods.DisplayString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return ToString();
            }
        }

        string _EasyDAClientHoldPeriods.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Casting to _Parameters reaches the base interface member. Going through
                // _EasyDAClientHoldPeriods here would call this same property again.
                return ((_Parameters)this).StandardName;
            }
            set { ((_Parameters)this).StandardName = value; }
        }
        /// <summary>
        /// Object.GetType is not virtual, so COM callers get the actual runtime type, including a
        /// derived one.
        /// </summary>
        Type _EasyDAClientHoldPeriods.GetType() { return base.GetType(); }
        #endregion

        /// <summary>
        /// Tests for equality with another instance of the same type.
        /// </summary>
        /// <param name="other">The other instance to test for equality with.</param>
        /// <returns>Returns true if the objects are equal; false otherwise.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="other"/> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] EasyDAClientHoldPeriods other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));

            // Only the four hold periods take part. The trailing true keeps every comparison in
            // the same form.
            return
                (ItemDetach == other.ItemDetach) &&
                (ServerDetach == other.ServerDetach) &&
                (TopicRead == other.TopicRead) &&
                (TopicWrite == other.TopicWrite) &&
                true;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] [CanBeNull] string propertyName = null)
        {
            // The event field is not serialized, so a deserialized instance starts with no
            // subscribers, and this call does nothing until one is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region XML serialization

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, nameof(reader));

            // The base content is read first, then these four in this exact order. XmlReader moves
            // forward only, so the order must match WriteXmlElement.
            base.ReadXmlElement(reader);

            // The default constant is passed as the fallback for this element. Assigning through
            // the setter raises PropertyChanged only for values that differ from the current ones.
            ItemDetach = reader.ReadElementContentAsIntWithDefault("ItemDetach", XmlNs, DefaultItemDetach);
            ServerDetach = reader.ReadElementContentAsIntWithDefault("ServerDetach", XmlNs, DefaultServerDetach);
            TopicRead = reader.ReadElementContentAsIntWithDefault("TopicRead", XmlNs, DefaultTopicRead);
            TopicWrite = reader.ReadElementContentAsIntWithDefault("TopicWrite", XmlNs, DefaultTopicWrite);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);

            // The same order as ReadXmlElement, and each value is written together with its
            // default, matching the reader's fallback.
            writer.WriteElementStringAsIntWithDefault("ItemDetach", XmlNs, ItemDetach, DefaultItemDetach);
            writer.WriteElementStringAsIntWithDefault("ServerDetach", XmlNs, ServerDetach, DefaultServerDetach);
            writer.WriteElementStringAsIntWithDefault("TopicRead", XmlNs, TopicRead, DefaultTopicRead);
            writer.WriteElementStringAsIntWithDefault("TopicWrite", XmlNs, TopicWrite, DefaultTopicWrite);
        }
        #endregion

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Both settings classes use the same XML namespace.
                return ObjectUtilities.DataContractStaticNamespace(this);
            }
        }

        [NotNull]
        private EasyDAClientHoldPeriods Clone()
        {
            ContractUtils.EnsuresNotNullResult<EasyDAClientHoldPeriods>();
            // Goes through the copy constructor, so the clone is always exactly
            // EasyDAClientHoldPeriods, even when this instance is derived.
            return new EasyDAClientHoldPeriods(this);
        }

        [System.Diagnostics.Contracts.ContractInvariantMethod()]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Hold periods are never negative; 0 is allowed. The Code Contracts rewriter checks
            // these only when runtime contract checking is enabled.
            System.Diagnostics.Contracts.Contract.Invariant(_itemDetach >= 0);
            System.Diagnostics.Contracts.Contract.Invariant(_serverDetach >= 0);
            System.Diagnostics.Contracts.Contract.Invariant(_topicRead >= 0);
            System.Diagnostics.Contracts.Contract.Invariant(_topicWrite >= 0);
        }
    }
}
