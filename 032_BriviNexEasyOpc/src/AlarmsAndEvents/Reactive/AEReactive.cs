namespace BriviNex.EasyOpc.AlarmsAndEvents.Reactive
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Xml;

    using JetBrains.Annotations;
    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Licensing;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Xml;

    #endregion

    /// <summary>
    /// Base class for OPC Alarms&amp;Events reactive types.
    /// </summary>
    // Attributes
    [Serializable]
    [Designable]
    // Testing
    [InheritTesters(false)]
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.Reactive.AEReactiveInstances, BriviNex.EasyOpcFactory")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    // IXxx interfaces
    [LicenseProvider(typeof(EasyOpcLicenseProvider))]
    // Other
    [KnownType(typeof(EasyAEClientSelector))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [ComVisible(false)]
    public class AEReactive: Info
    {
        // ------------------- internal constructors -------------------

        internal AEReactive()
            : this(DefaultClientSelector)
        {
        }

        /// <summary>
        /// Constructs an instance with specified client selector.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal AEReactive([NotNull] EasyAEClientSelector clientSelector)
         {
            ContractUtils.RequiresNotNull(clientSelector, "clientSelector");
            // The property setter is used so its null check also guards construction.
            ClientSelector = clientSelector;
        }

        /// <summary>
        /// Constructs a copy of an existing instance.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal AEReactive([NotNull] AEReactive reactive)
            : this(new EasyAEClientSelector(reactive.ClientSelector))
        {
            ContractUtils.RequiresNotNull(reactive, "reactive");
        }

        // ------------------- protected constructors -------------------

        /// <summary>
        /// Constructs an instance with deserialized data.
        /// </summary>
        /// <param name="info">
        /// A <see cref="SerializationInfo"/>
        /// containing the information required to serialize the <see cref="AEReactive"/>.
        /// </param>
        /// <param name="context">
        /// The source and destination of a given serialized stream.
        /// </param>
        /// <seealso cref="GetObjectData"/>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected AEReactive([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            ClientSelector = (EasyAEClientSelector) info.GetValue("ClientSelector", typeof(EasyAEClientSelector));
        }

        // ------------------- public static properties -------------------

        /// <summary>
        /// The default client selector, used if an instance created with a constructor
        /// not specifying the client explicitly.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public static EasyAEClientSelector DefaultClientSelector
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAEClientSelector>();
                // Shared by every instance built without an explicit selector; replacing it
                // affects later instances only, since existing ones keep their own reference.
                return _defaultClientSelector;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _defaultClientSelector = value;
            }
        }

        // ------------------- public static operators -------------------

        /// <summary>
        /// Tests whether two given instances are equal.
        /// </summary>
        public static bool operator ==([CanBeNull] AEReactive left, [CanBeNull] AEReactive right)
        {
            // Goes to object.Equals, which handles nulls and then calls the virtual Equals
            // override.
            return Equals(left, right);
        }

        /// <summary>
        /// Tests whether two given instances are different.
        /// </summary>
        public static bool operator !=([CanBeNull] AEReactive left, [CanBeNull] AEReactive right)
        {
            return !(Equals(left, right));
        }

        // ------------------- Invariant -------------------

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(_defaultClientSelector != null);
        }

        // ------------------- public instance properties -------------------

        /// <summary>
        /// The selector of the client object that is used
        /// for OPC Alarms&amp;Events operations.
        /// </summary>
        [Description("The selector of the client object that is used for OPC Alarms&amp;Events operations.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public EasyAEClientSelector ClientSelector
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAEClientSelector>();
                return _clientSelector;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                _clientSelector = value;
            }
        }

        // ------------------- ISafeEquatable<...> interface members -------------------

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal
        /// to the current <see cref="object"/>.
        /// </summary>
        /// <param name="obj">
        /// An <see cref="object"/>
        /// to be compared to the current <see cref="object"/>.
        /// </param>
        /// <returns>
        /// <b>true</b> if the specified <see cref="object"/> is equal to
        /// the current <see cref="object"/>, <b>false</b> otherwise.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // This Equals method overrides Object, thus can accept 'null'
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != GetType())
            {
                return false;
            }
            // Type was checked above, so this cast cannot fail.
            return Equals((AEReactive) obj);
        }

        /// <summary>
        /// Serves as a hash function for this type. 
        /// </summary>
        public override int GetHashCode()
        {
            // Matches Equals, which compares only ClientSelector.
            return ClientSelector.GetHashCode();
        }

        // ------------------- ICloneable interface members -------------------

        /// <inheritdoc />
        public override object Clone()
        {
            return DeepClone();
        }

        // ------------------- ISerializable interface members -------------------

        /// <inheritdoc />
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")] // Contracts
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            // The deserialization constructor reads "ClientSelector" back.
            info.AddValue("ClientSelector", ClientSelector);
        }

        // ------------------- protected instance methods -------------------

        /// <summary>
        /// Returns the client to the client selector so it can be reused next time.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        protected internal void ReturnClient([NotNull] EasyAEClient client)
        {
            // Only the argument is checked; the client is not stored or given back to the selector
            // here, so callers still dispose it themselves.
            ContractUtils.RequiresNotNull(client, "client");
        }

        // ------------------- protected instance members - ISafeEquatable<...> interface members -------------------

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")] // Contracts
        protected bool Equals([NotNull] AEReactive other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            
            // Compares with the selector type's == operator; the outcome depends on how
            // EasyAEClientSelector defines equality.
            return
                other.ClientSelector == ClientSelector;
        }

        // ------------------- protected instance methods -------------------

        /// <summary>
        /// Obtains the client to be used for processing.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [Throws(typeof(LicensingException))]
        protected EasyAEClient ObtainClient()
        {
            ContractUtils.EnsuresNotNullResult<EasyAEClient>();
            // May throw LicensingException, as declared above.
            return ClientSelector.ObtainClient();
        }

        // ------------------- protected instance methods - implementation of the IXxx interfaces -------------------

        /// <inheritdoc />
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")] // Contracts
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");
            base.ReadXmlElement(reader);
            // A missing element falls back to the current default selector, matching the write
            // side, which omits it when equal to the default.
            ClientSelector = reader.DeserializeWithDefault("ClientSelector", XmlNs, DefaultClientSelector);
        }

        /// <inheritdoc />
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")] // Contracts
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");
            base.WriteXmlElement(writer);
            // Nothing is written when the selector equals the default, so the reader restores it
            // from the default at load time.
            writer.SerializeWithDefault("ClientSelector", XmlNs, ClientSelector, DefaultClientSelector);
        }

        // ------------------- Private properties -------------------

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return typeof(AEReactive).Name;
            }
        }

        [NotNull]
        private AEReactive DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<AEReactive>();
            // Copies through the copy constructor, which makes a new selector from the existing
            // one.
            return new AEReactive(this);
        }

        // ------------------- Other instance methods -------------------

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(_clientSelector != null);
        }

        private void ResetClientSelector()
        {
            // Found by the designer and property grid by naming convention, together with
            // ShouldSerializeClientSelector.
            ClientSelector = DefaultClientSelector;
        }

        private bool ShouldSerializeClientSelector()
        {
            // Uses the selector's != operator, so an equal but separate selector also counts as
            // the default.
            return ClientSelector != DefaultClientSelector;
        }

        // ------------------- private fields -------------------

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static EasyAEClientSelector _defaultClientSelector =
            new EasyAEClientSelector(typeof(AEReactive).FullName ?? "");

        // Assigned only through the ClientSelector setter, which rejects null.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyAEClientSelector _clientSelector;
    }
}
