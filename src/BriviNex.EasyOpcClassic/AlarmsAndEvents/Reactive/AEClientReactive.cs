using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.Easy.Internal;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Reactive
{
    /// <summary>
    /// Base class for OPC Alarms&amp;Events push-based notification providers (observables) and receivers (observers).
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Description("Base class for OPC Alarms&Events push-based notification providers (observables) and receivers (observers).")]
    [Designable]
    [DisplayName("OPC-A&E Client Reactive")]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.Reactive.AEReactiveInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [KnownType(typeof(EasyAEClientSelector))]
    public class AEClientReactive : BriviNex.BaseLib.Info
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        internal AEClientReactive()
            : this(DefaultClientSelector, DefaultAliasProvider)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="clientSelector">A <see cref="EasyAEClientSelector"/> object to be copied.</param>
        /// <param name="aliasProvider">The alias provider to use for resolving aliases of the configuration object, if any.</param>
        internal AEClientReactive(
            [NotNull] EasyAEClientSelector clientSelector,
            [NotNull] IAliasProvider aliasProvider)
        {
            // The selector is copied, so instances built from the defaults do not share the
            // static selector object.
            _aliasProvider = aliasProvider;
            _clientSelector = new EasyAEClientSelector(clientSelector);
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="reactive">A <see cref="AEClientReactive"/> object to be copied.</param>
        internal AEClientReactive([NotNull] AEClientReactive reactive)
            : this(
                // The constructor called here copies the selector
                Check.PassThroughNonNull(reactive, nameof(reactive)).ClientSelector,
                // Not copying the alias provider
                reactive.AliasProvider)
        {
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> object that is serialized.</param>
        /// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext"/> object.</param>
        protected AEClientReactive(
            [NotNull] System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Repeats the null check already done for the base call, so the contract holds even if
            // the base constructor is changed.
            Always.RequiresNotNull(info, nameof(info));
            // Deserializing fields that are not [Optional] or [Ignore]; any possible problems would pop up now
            _aliasProvider = info.GetObjectNotNull<IAliasProvider>("AliasProvider");
            // Both fields are required here, so a stream missing either entry fails now rather
            // than leaving a null field for later use.
            _clientSelector = info.GetObjectNotNull<EasyAEClientSelector>("ClientSelector");
        }

        /// <summary>
        /// Gets or sets the default alias provider, which is used, among others, by new instances of
        /// OPC Reactive Extensions objects for resolving aliases.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        [PropertyBehavior(true)]
        public static IAliasProvider DefaultAliasProvider
        {
            // A null default is rejected with ArgumentNullException, so the not-null contract on
            // new instances built by the parameterless constructor holds.
            set { _defaultAliasProvider = Always.PassThroughNonNull(value, nameof(value)); }
            get { return _defaultAliasProvider; }
        }

        /// <summary>
        /// Gets or sets the default client selector, which is used by new instances of
        /// OPC Reactive Extensions objects as the template for selecting a client.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        [PropertyBehavior(true)]
        public static EasyAEClientSelector DefaultClientSelector
        {
            // Changing the default affects only instances created afterwards, and it also changes
            // how ShouldSerializeClientSelector and the XML writer judge existing instances, since
            // both compare against the current default.
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _defaultClientSelector = value;
            }
            get { return _defaultClientSelector; }
        }

        /// <summary>
        /// Indicates whether the values of two object instances are equal.
        /// </summary>
        /// <param name="left">First object to compare</param>
        /// <param name="right">Second object to compare.</param>
        /// <returns><b>True</b> if the objects are equal, <b>false</b> otherwise.</returns>
        public static bool operator ==([CanBeNull] AEClientReactive left, [CanBeNull] AEClientReactive right)
        {
            // Uses the static object.Equals, which handles null on either side and then calls the
            // virtual Equals override, so two nulls compare equal without a null dereference.
            return Equals(left, right);
        }

        /// <summary>
        /// Indicates whether the values of two object instances are not equal.
        /// </summary>
        /// <param name="left">First object to compare.</param>
        /// <param name="right">Second object to compare.</param>
        /// <returns><b>True</b> if the objects are unequal, <b>false</b> otherwise.</returns>
        public static bool operator !=([CanBeNull] AEClientReactive left, [CanBeNull] AEClientReactive right)
        {
            return (!(Equals(left, right)));
        }

        /// <summary>
        /// Object invariant checker.
        /// </summary>
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private static void ClassInvariant()
        {
        }

        /// <summary>
        /// Gets the alias provider to be used for resolving aliases by this reactive object.
        /// </summary>
        [Description("The alias provider to be used for resolving aliases by this reactive object.")]
        [DisplayName("Alias Provider")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [NotNull]
        [PropertyBehavior(true)]
        public IAliasProvider AliasProvider
        {
            get { return _aliasProvider; }
        }

        /// <summary>
        /// Gets the selector of the client object that is used for OPC Alarms&amp;Events operations.
        /// </summary>
        [Description("The selector of the client object that is used for OPC Alarms&Events operations.")]
        [DisplayName("Client Selector")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        [PropertyBehavior(true)]
        public EasyAEClientSelector ClientSelector
        {
            get { return _clientSelector; }
        }

        /// <summary>
        /// The alias provider.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        // ReSharper disable once NotNullMemberIsNotInitialized
        private IAliasProvider _aliasProvider;

        /// <summary>
        /// The selector of the client object that is used for OPC Alarms&amp;Events operations.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        // ReSharper disable once NotNullMemberIsNotInitialized
        private EasyAEClientSelector _clientSelector;

        /// <summary>
        /// The default selector of the client object that is used for OPC Alarms&amp;Events operations.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static EasyAEClientSelector _defaultClientSelector = new EasyAEClientSelector(
            typeof(AEClientReactive).FullName ?? "");

        /// <summary>
        /// The default alias provider.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static IAliasProvider _defaultAliasProvider =
            BriviNex.BaseLib.Aliasing.AliasingManagement.Instance.AliasRepository;

        /// <summary>
        /// Gets a value indicating whether the object is equal to a specified object.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>True if the object is equal to a specified object; false otherwise.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // The order matters: null first, then the reference shortcut, then an exact type
            // match, so a derived instance never equals a base instance and the cast below cannot
            // fail.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((AEClientReactive) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. Suitable for use in hashing algorithms and data
        /// structures like a hash table.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            // Hashes only the selector, while Equals also compares the alias provider and the base
            // state; equal objects still share a hash, since equal selectors are required for
            // equality.
            return ClientSelector.GetHashCode();
        }

        /// <summary>
        /// Clones the object.
        /// </summary>
        /// <returns>Cloned object.</returns>
        public override object Clone()
        {
            // Clone goes through the copy constructor, so the clone gets its own selector copy but
            // shares the same alias provider instance.
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="System.Runtime.Serialization.SerializationInfo"/> object with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> object to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        public override void GetObjectData(
            [NotNull] System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // Base data is written first so the two names added here sit beside the base entries;
            // they must match the names read by the deserialization constructor.
            base.GetObjectData(info, context);

            info.AddValue("AliasProvider", AliasProvider);
            info.AddValue("ClientSelector", ClientSelector);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        protected bool Equals([NotNull] AEClientReactive other)
        {
            Always.RequiresNotNull(other, nameof(other));
            // Equality needs the base state, the selector by value and the alias provider all to
            // match.
            return ((base.Equals(other)) && (ClientSelector.Equals(other.ClientSelector)) &&
                    (AliasProvider.Equals(other.AliasProvider)));
        }

        /// <summary>
        /// Obtains a client.
        /// </summary>
        /// <returns>The client object that is obtained.</returns>
        [Throws(typeof(LicensingException))]
        [NotNull]
        protected IEasyAEClient ObtainClient()
        {
            // --- Standard section - start --- (Differs by Client or Server)
            var client = EasyAEClientCoreProvider.Instance.ProvideObject((
                ClientSelector, LicensingContext.Empty.AddContextType(this.GetStaticType()), AliasProvider));
            // --- Standard section - end ---

            EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this,
                "Reactive",
                "OPC Reactive Extensions (Rx/OPC) for OPC Alarms and Events (OPC-A&E) license is not granted. Obtain and install proper license to resolve this error.",
                "BriviNex.{6BF539E0}");

            // The client is provided before the license check, so a LicensingException is thrown
            // after a client has already been obtained.
            return client;
        }

        /// <summary>
        /// Read an XML element from a stream.
        /// </summary>
        /// <param name="reader">An <see cref="XmlReader"/> that describes where to read from.</param>
        /// <remarks>
        /// This method was originally implemented for XML serialization support.
        /// </remarks>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            base.ReadXmlElement(reader);
            // The alias provider is not read from XML; it keeps whatever the constructor set, and
            // a missing ClientSelector element falls back to a copy of the current default selector.
            _clientSelector = reader.DeserializeWithDefault("ClientSelector", XmlNs, new EasyAEClientSelector(DefaultClientSelector));
        }

        /// <summary>
        /// Write this object's contents into a stream. Serializes the object's properties as XML elements
        /// and sub-elements.
        /// </summary>
        /// <param name="writer">An <see cref="XmlWriter"/> that describes where to write to.</param>
        /// <remarks>
        /// This method was originally implemented for XML serialization support.
        /// </remarks>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);
            // Passing the default lets the writer omit the element when the value matches it,
            // which pairs with the default used on read.
            writer.SerializeWithDefault("ClientSelector", XmlNs, ClientSelector, DefaultClientSelector);
        }

        /// <summary>
        /// XML namespace for this library version.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string XmlNs
        {
            // Taken from the static data contract namespace of the type, so reader and writer use
            // the same namespace.
            get { return this.DataContractStaticNamespace(); }
        }

        /// <summary>
        /// Creates a deep clone of the object.
        /// </summary>
        /// <returns>Clone of the object.</returns>
        [NotNull]
        private AEClientReactive DeepClone()
        {
            // Goes through the copy constructor, which always builds an AEClientReactive; a
            // derived type cloned this way comes back as the base type.
            return new AEClientReactive(this);
        }

        /// <summary>
        /// Object invariant checker.
        /// </summary>
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Returns true if the <see cref="AliasProvider"/> property should be serialized.
        /// </summary>
        private bool ShouldSerializeAliasProvider()
        {
            // Compared by reference, so a different provider that happens to be equal is still
            // serialized.
            return (!ReferenceEquals(AliasProvider, DefaultAliasProvider));
        }

        /// <summary>
        /// Returns true if the <see cref="ClientSelector"/> property should be serialized.
        /// </summary>
        private bool ShouldSerializeClientSelector()
        {
            // Uses the value equality of the selector type, unlike the reference test used for the
            // alias provider.
            return (ClientSelector != DefaultClientSelector);
        }
    } // AEClientReactive
}
