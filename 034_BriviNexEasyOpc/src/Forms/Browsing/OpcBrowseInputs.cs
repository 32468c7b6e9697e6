/*
 * Holds the one setting for OPC "Classic" user browsing, which server families are enabled, and
 * keeps it consistent through copying, equality, binary serialization, XML reading and writing,
 * and change notification. The field _enabledServerFamilies is the only state of its own. The copy
 * constructor, the serialization constructor, GetObjectData and the XML read and write overrides
 * each move that value after letting the base class handle its own part. Equality and hashing look
 * only at that value. The setter raises PropertyChanged only on a real change.
 */
namespace BriviNex.EasyOpc.Forms.Browsing
{
    #region Using directives

    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Xml;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.ComInterop;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Xml;
    using BriviNex.BaseLib.Testing;

    #endregion

    /// <summary>
    /// Contains inputs to OPC "Classic" user browsing.
    /// </summary>
    [Serializable]
    [KnownType(typeof(ServerFamilies))]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_OpcBrowseInputs))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [CLSCompliant(true)]
    [Description("Contains inputs to OPC \"Classic\" user browsing.")]
    [Designable]
    [Guid("03AECA28-CABD-4463-B4B9-FC09E3228B6B")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Instances("BriviNex.EasyOpcClassicFactory.Forms.Browsing.OpcBrowseInputsInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(OpcBrowseInputs))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed partial class OpcBrowseInputs : Info, _OpcBrowseInputs, ICloneable, INotifyPropertyChanged
    {
        // Returns the shared instance held in _default; the contract call declares that callers
        // always get a non-null object.
        [NotNull]
        public static OpcBrowseInputs Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<OpcBrowseInputs>();

                return _default;
            }
        }

        // Flag combination, so both the DataAccess and Alarms families are enabled unless a caller
        // narrows or clears them.
        public const ServerFamilies DefaultEnabledServerFamilies = ServerFamilies.DataAccess | ServerFamilies.Alarms;

        // Initialized here rather than in a constructor, so the parameterless and copy
        // constructors start from the default before any assignment.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ServerFamilies _enabledServerFamilies = DefaultEnabledServerFamilies;

        #region Construction and destruction

        // Relies entirely on the field initializer, giving DataAccess | Alarms.
        public OpcBrowseInputs()
        {
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public OpcBrowseInputs([NotNull] OpcBrowseInputs browseInputs)
        {
            ContractUtils.RequiresNotNull(browseInputs, "browseInputs");  // Code Contracts

            _enabledServerFamilies = browseInputs._enabledServerFamilies;
        }

        // Runs during binary deserialization; the base reads its entries first, and the
        // "EnabledServerFamilies" key must match the one written in GetObjectData or GetValue
        // throws.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private OpcBrowseInputs([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");  // Code Contracts

            _enabledServerFamilies = (ServerFamilies)info.GetValue("EnabledServerFamilies", typeof(ServerFamilies));
        }

        #endregion

        #region Static Operators

        // Static object.Equals returns true when both are null and false when only one is, then
        // reaches the Equals override below.
        public static bool operator ==([CanBeNull] OpcBrowseInputs left, [CanBeNull] OpcBrowseInputs right)
        {
            return Equals(left, right);
        }

        // Defined as the exact negation of the equality operator so the two never disagree.
        public static bool operator !=([CanBeNull] OpcBrowseInputs left, [CanBeNull] OpcBrowseInputs right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public Properties

        [DataMember]
        [DefaultValue(DefaultEnabledServerFamilies)]
        [ValidValue(ServerFamilies.DataAccess)]
        [ValidValue(ServerFamilies.None)]
        [ValidValue(ServerFamilies.Alarms)]
        [ValidValue(ServerFamilies.DataAccess | ServerFamilies.Alarms)]
        [PropertyBehavior(true)]
        [Description("The server family or families that can appear in the dialog.")]
        public ServerFamilies EnabledServerFamilies
        {
            get { return _enabledServerFamilies; }

            set
            {
                // Assigning the current value is a no-op; for example, setting DataAccess when it
                // already holds DataAccess raises no event.
                if (value != _enabledServerFamilies)
                {
                    _enabledServerFamilies = value;
                    // The caller-member attribute fills in "EnabledServerFamilies" as the property
                    // name.
                    OnPropertyChanged();
                }
            }
        }

        #endregion

        #region Public Methods

        // The exact type check rejects any object whose runtime type is not OpcBrowseInputs before
        // the cast to the private overload.
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((OpcBrowseInputs)obj);
        }

        // Uses the enum's integer value, which agrees with Equals because equality depends on that
        // value alone.
        public override int GetHashCode()
        {
            return (int)EnabledServerFamilies;
        }

        // The explicit interface member hands out a new instance made by the copy constructor, so
        // changes to the clone do not touch the original.
        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion

        #region NotifyPropertyChanged Members

        // Marked non-serialized so subscribers are not carried along in binary serialization;
        // copies made by the copy constructor start with no handlers either.
        [field: NonSerialized]
        [Description("Occurs when a property value changes.")]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Internal and Protected Methods

        // Writes base entries first and then the own value, mirroring the read order in the
        // serialization constructor.
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);

            // Own
            info.AddValue("EnabledServerFamilies", EnabledServerFamilies);
        }

        #endregion

        #region Explicitly Implemented Interface Members of _OpcBrowseInputs

        // Exposes ToString to COM clients, which reach the object through this interface.
        string _OpcBrowseInputs.DisplayString
        {
            get { return ToString(); }
        }

        // The base element content is consumed first, and then the EnabledServerFamilies element
        // is expected next in XmlNs, so this order must match WriteXmlElement.
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            base.ReadXmlElement(reader);

            // Own
            EnabledServerFamilies = reader.ReadElementContentAsEnum<ServerFamilies>("EnabledServerFamilies", XmlNs);
        }

        // Emits base content and then this element, in the order ReadXmlElement consumes them.
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");

            base.WriteXmlElement(writer);

            // Own
            writer.WriteElementStringAsEnum("EnabledServerFamilies", XmlNs, EnabledServerFamilies);
        }

        #endregion

        #region Private Properties

        // Shared by reading and writing so both use the same namespace.
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return UrlConstants.XmlDefaultNs;
            }
        }

        #endregion

        #region Private Methods

        // Backs the explicit ICloneable.Clone above.
        [NotNull]
        private OpcBrowseInputs Clone()
        {
            ContractUtils.EnsuresNotNullResult<OpcBrowseInputs>();

            return new OpcBrowseInputs(this);
        }

        // Callers have already ruled out null and a differing type; only the enabled families are
        // compared.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool Equals([NotNull] OpcBrowseInputs other)
        {
            ContractUtils.RequiresNotNull(other, "other");  // Code Contracts

            return
                EnabledServerFamilies == other.EnabledServerFamilies;
        }

        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        private void OnPropertyChanged([NotNull, CallerMemberName] string propertyName = "")
        {
            ContractUtils.RequiresNotNull(propertyName, "propertyName");  // Code Contracts

            // Copying the delegate to a local before the null check avoids invoking null if the
            // last handler unsubscribes between the check and the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Explicit Interface Members

        // Lets COM clients obtain the runtime type through the interface.
        Type _OpcBrowseInputs.GetType()
        {
            return GetType();
        }

        #endregion
    }
}
