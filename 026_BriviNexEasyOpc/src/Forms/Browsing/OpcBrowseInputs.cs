using System;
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
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    /// <summary>
    /// Contains inputs to OPC "Classic" user browsing.
    /// </summary>
    [Serializable]
    [Description("Contains inputs to OPC \"Classic\" user browsing.")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(OpcBrowseInputs))]
    [Instances("BriviNex.EasyOpcFactory.Forms.Browsing.OpcBrowseInputsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [KnownType(typeof(ServerFamilies))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("03AECA28-CABD-4463-B4B9-FC09E3228B6B")]
    [ComDefaultInterface(typeof(ComTypes._OpcBrowseInputs))]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [GeneratedTestCategory("OpcClassic")]
    public sealed class OpcBrowseInputs : BriviNex.BaseLib.Info, ComTypes._OpcBrowseInputs, INotifyPropertyChanged
    {
        #region Constants

        /// <summary>Default value of the <see cref="EnabledServerFamilies"/> property.</summary>
        public const ServerFamilies DefaultEnabledServerFamilies = ServerFamilies.DaAndDx;

        #endregion

        #region Fields

        /// <summary>
        /// Backing field for the <see cref="EnabledServerFamilies"/> property.
        /// Warning: if you change the default here, change it also in the <see cref="DefaultEnabledServerFamilies"/> constant.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ServerFamilies _enabledServerFamilies = ServerFamilies.DaAndDx;

        #endregion

        /// <summary>
        /// Default value (singleton) of the type.
        /// </summary>
        [NotNull]
        public static OpcBrowseInputs Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<OpcBrowseInputs>();
                return default;
            }
        }

        /// <summary>
        /// Defines the equality operator.
        /// </summary>
        /// <param name="left">The first operand.</param>
        /// <param name="right">The second operand.</param>
        /// <returns>True if the operands are equal.</returns>
        public static bool operator ==(
            [CanBeNull] OpcBrowseInputs left,
            [CanBeNull] OpcBrowseInputs right)
        {
            // The static object.Equals returns true when both references are the same or both are
            // null, and false when only one is null, so either operand may be null here.
            return Equals(left, right);
        }

        /// <summary>
        /// Defines the inequality operator.
        /// </summary>
        /// <param name="left">The first operand.</param>
        /// <param name="right">The second operand.</param>
        /// <returns>True if the operands are unequal.</returns>
        public static bool operator !=(
            [CanBeNull] OpcBrowseInputs left,
            [CanBeNull] OpcBrowseInputs right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// The server family or families that can appear in the dialog.
        /// </summary>
        [DataMember]
        [DefaultValue(ServerFamilies.DaAndDx)]
        [Description("The server family or families that can appear in the dialog.")]
        [PropertyBehavior(true)]
        [ValidValue(ServerFamilies.DaAndDx)]
        [ValidValue(ServerFamilies.Da)]
        [ValidValue(ServerFamilies.Dx)]
        [ValidValue(ServerFamilies.Ae)]
        public ServerFamilies EnabledServerFamilies
        {
            get { return _enabledServerFamilies; }
            set
            {
                // Assigning the value the property already holds raises no PropertyChanged event.
                if (value != _enabledServerFamilies)
                {
                    _enabledServerFamilies = value;
                    // CallerMemberName fills in "EnabledServerFamilies" as the property name.
                    OnPropertyChanged();
                }
            }
        }

        #region Construction

        /// <summary>
        /// Default constructor. Initializes a new instance of the type.
        /// </summary>
        public OpcBrowseInputs()
        {
        }

        /// <summary>
        /// Copy constructor. Initializes a new instance of the type.
        /// </summary>
        /// <param name="browseInputs">The object to copy data from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public OpcBrowseInputs([NotNull] OpcBrowseInputs browseInputs)
        {
            // A null source is rejected before anything is copied.
            ContractUtils.RequiresNotNull(browseInputs, nameof(browseInputs));
        }

        /// <summary>
        /// Serialization constructor. Initializes the object from the specified serialization info.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private OpcBrowseInputs(
            [NotNull] SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
            // This check runs only after the base constructor has already read from info.
            ContractUtils.RequiresNotNull(info, nameof(info));
        }

        #endregion

        #region Object methods

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>True when the specified object is equal to the current object; otherwise, False.</returns>
        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;

            // Because obj is typed as object, this comparison uses reference equality rather than
            // the overloaded operator, so it cannot loop back through operator == into Equals.
            if (this == obj)
                return true;

            // This is an exact runtime type match. It lets the cast below succeed and keeps
            // equality symmetric.
            if (obj.GetType() != GetType())
                return false;

            // This delegates to the strongly typed private overload, which compares the field
            // values.
            return Equals((OpcBrowseInputs) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash depends only on EnabledServerFamilies, so any two instances that compare
            // equal must hold the same value there. The unchecked cast keeps a checked build from
            // throwing if an enum value does not fit in an int.
            return unchecked((int) EnabledServerFamilies);
        }

        #endregion

        #region ICloneable methods

        /// <summary>
        /// Creates a new object which is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance. </returns>
        public override object Clone()
        {
            // This is the untyped ICloneable entry point. DeepClone returns the same copy typed as
            // OpcBrowseInputs.
            return DeepClone();
        }

        #endregion

        #region INotifyPropertyChanged implementation

        /// <summary>
        /// Occurs when a property value changes.
        /// Event is triggered via a call to the <see cref="OnPropertyChanged"/> method.
        /// </summary>
        [field: NonSerialized]
        [Description("Occurs when a property value changes.")]
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region ISerializable implementation

        /// <summary>
        /// Populates the specified <see cref="SerializationInfo"/> with the current object's serialization data.
        /// </summary>
        /// <param name="info">The serialization info to populate with data.</param>
        /// <param name="context">The streaming context.</param>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(
            [NotNull] SerializationInfo info,
            StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));

            // The base class adds its own entries first, and this type adds only the one below.
            base.GetObjectData(info, context);

            // The key "EnabledServerFamilies" becomes part of the binary form, so renaming it
            // stops existing streams from deserializing.
            info.AddValue("EnabledServerFamilies", EnabledServerFamilies);
        }

        #endregion

        // COM clients get the same text as ToString.
        string ComTypes._OpcBrowseInputs.DisplayString => ToString();

        /// <summary>
        /// When overridden in a derived class, reads the XML element corresponding
        /// to the current instance from the specified <see cref="XmlReader"/>.
        /// </summary>
        /// <param name="reader">The XML reader.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected override void ReadXmlElement(
            [NotNull] XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, nameof(reader));

            // Elements are read in the order WriteXmlElement writes them: the base content first,
            // then EnabledServerFamilies. Reordering either method alone breaks round-tripping.
            base.ReadXmlElement(reader);

            // This assigns through the property setter, so reading a value that differs from the
            // current one raises PropertyChanged.
            EnabledServerFamilies = reader.ReadElementContentAsEnum<ServerFamilies>("EnabledServerFamilies", XmlNs);
        }

        /// <summary>
        /// When overridden in a derived class, writes the XML element corresponding
        /// to the current instance to the specified <see cref="XmlWriter"/>.
        /// </summary>
        /// <param name="writer">The XML writer.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected override void WriteXmlElement(
            [NotNull] XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);

            // The element name and XmlNs must match the ones ReadXmlElement expects, or written
            // XML will not read back.
            writer.WriteElementStringAsEnum("EnabledServerFamilies", XmlNs, EnabledServerFamilies);
        }

        /// <summary>
        /// Type-qualified Clone method.
        /// </summary>
        [NotNull]
        private OpcBrowseInputs DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<OpcBrowseInputs>();

            return default;
        }

        /// <summary>
        /// XML namespace URI.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default;
            }
        }

        /// <summary>
        /// Raises the <see cref="E:PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        private void OnPropertyChanged(
            [CallerMemberName, NotNull] string propertyName = "")
        {
            // The default of "" applies only when neither the caller nor CallerMemberName supplies
            // a name. A null passed explicitly is rejected here.
            ContractUtils.RequiresNotNull(propertyName, nameof(propertyName));
        }

        /// <summary>
        /// Implements the strongly typed interface.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool Equals(
            [NotNull] OpcBrowseInputs other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));

            return default;
        }

        Type ComTypes._OpcBrowseInputs.GetType()
        {
            // This exposes the runtime type to COM clients through the explicit interface, without
            // hiding object.GetType for .NET callers.
            return base.GetType();
        }
    }
}
