using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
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
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    /// <summary>
    /// Condition sub-state info.
    /// </summary>
    [Serializable]
#if !BRIVINEX_NO_COMDEFINITIONS
    [Guid("3879AF0A-4D69-497A-9CF5-FA192B166AA1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AESubconditionElement))]
    [ComVisible(true)]
#endif
    [CLSCompliant(true)]
    [Description("Contains information about an OPC event subcondition.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AddressSpace.AESubconditionElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Designable]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public sealed class AESubconditionElement : Info, _AESubconditionElement, ICloneable
    {
        /// <summary>
        /// Default value for <see cref="Name"/> property.
        /// </summary>
        public const string DefaultName = "";

        /// <summary>
        /// Default value for <see cref="Definition"/> property.
        /// </summary>
        public const string DefaultDefinition = "";

        /// <summary>
        /// Default value for <see cref="Description"/> property.
        /// </summary>
        public const string DefaultDescription = "";

        /// <summary>
        /// Default value for <see cref="Severity"/> property.
        /// </summary>
        public const int DefaultSeverity = 0;

        /// <summary>
        /// Constructor of a default condition info instance.
        /// </summary>
        public AESubconditionElement()
            : this(DefaultName, DefaultDefinition, DefaultSeverity, DefaultDescription)
        {
            // This constructor is required for C# usability.
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="subconditionElement">
        /// Condition sub-state info which properties are used to initialize this instance.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public AESubconditionElement([NotNull] AESubconditionElement subconditionElement)
            : this(subconditionElement.Name, subconditionElement.Definition, subconditionElement.Severity, subconditionElement.Description)
        {
            ContractUtils.RequiresNotNull(subconditionElement, nameof(subconditionElement));
            Contract.Requires(subconditionElement.Name != null, "subconditionElement.Name != null");
            Contract.Requires(subconditionElement.Definition != null, "subconditionElement.Definition != null");
            Contract.Requires(subconditionElement.Description != null, "subconditionElement.Description != null");
        }

        /// <summary>
        /// Constructor with specific property values.
        /// </summary>
        /// <param name="name">
        /// Node that represents the condition sub-state.
        /// </param>
        /// <param name="definition">
        /// Expression that defines how the sub-state is entered/exited.
        /// </param>
        /// <param name="severity">
        /// Severity of event notifications for this sub-state.
        /// </param>
        /// <param name="description">
        /// Text considered useful for debugging or trace evaluation tools.
        /// </param>
        public AESubconditionElement([NotNull] string name, [NotNull] string definition, int severity, [NotNull] string description)
        {
            ContractUtils.RequiresNotNull(name, nameof(name));
            ContractUtils.RequiresNotNull(definition, nameof(definition));
            ContractUtils.RequiresNotNull(description, nameof(description));
            _name = name;
            _definition = definition;
            Severity = severity;
            _description = description;
        }

        /// <summary>
        /// Constructor for deserialization.
        /// </summary>
        /// <param name="info">
        /// </param>
        /// <param name="context">
        /// </param>
        private AESubconditionElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));

            // The members written by GetObjectData.
            _name = info.GetString(nameof(Name)) ?? DefaultName;
            _definition = info.GetString(nameof(Definition)) ?? DefaultDefinition;
            Severity = info.GetInt32(nameof(Severity));
            _description = info.GetString(nameof(Description)) ?? DefaultDescription;
        }

        // Equality

        /// <summary>
        /// Equality operator.
        /// </summary>
        // ReSharper disable once RedundantNameQualifier
        [ContractAnnotation("subconditionElement1:null => subconditionElement2:null")]
        public static bool operator ==([CanBeNull] AESubconditionElement subconditionElement1, [CanBeNull] AESubconditionElement subconditionElement2)
        {
            if (ReferenceEquals(subconditionElement1, subconditionElement2))
                return true;
            // ReSharper disable once PossibleNullReferenceException
            if ((subconditionElement1 is null) || (subconditionElement2 is null))
                return false;
            return subconditionElement1.Equals(subconditionElement2);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        [ContractAnnotation("subconditionElement1:null => subconditionElement2:notnull; subconditionElement1:notnull => subconditionElement2:null")]
        public static bool operator !=([CanBeNull] AESubconditionElement subconditionElement1, [CanBeNull] AESubconditionElement subconditionElement2)
        {
            // ReSharper disable once RedundantNameQualifier
            return !(subconditionElement1 == subconditionElement2);
        }

        // Retrieving string value

        /// <summary>
        /// Implicit cast to string.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates")]
        public static implicit operator string([CanBeNull] AESubconditionElement subconditionElement)
        {
            if (subconditionElement is null)
                return null;
            return subconditionElement.ToString();
        }

        /// <summary>
        /// Name of the condition sub-state.
        /// </summary>
        [DefaultValue(DefaultName)]
        [Description("The name assigned to the sub-condition, e.g. \"HighAlarm\" for a sub-condition of \"LevelAlarm\".")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(designValue: true)]
        [RefreshProperties(RefreshProperties.All)]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_HighAlarm")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_LevelAlarm")]
        public string Name
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _name;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                _name = value;
            }
        }

        /// <summary>
        /// The definition of the sub-condition.
        /// </summary>
        [DefaultValue(DefaultDefinition)]
        [Description("An expression which defines the sub-state represented by the sub-condition.")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(designValue: true)]
        [RefreshProperties(RefreshProperties.All)]
        [NotNull]
        public string Definition
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _definition;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                _definition = value;
            }
        }

        /// <summary>
        /// The severity of the sub-condition.
        /// </summary>
        [DefaultValue(DefaultSeverity)]
        [Description("The severity of any event notifications generated on behalf of this sub-condition.")]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2)]
        [ValidValue(500)]
        [ValidValue(999)]
        [ValidValue(1000)]
        [InvalidValue(1001, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(333333333, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-222222, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(2147483647, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(designValue: true)]
        [RefreshProperties(RefreshProperties.All)]
        public int Severity { get; set; }

        /// <summary>
        /// The description of the sub-condition.
        /// </summary>
        [DefaultValue(DefaultDescription)]
        [Description("The text string to be included in any event notification generated on behalf of this sub-condition.")]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(designValue: true)]
        [RefreshProperties(RefreshProperties.All)]
        [NotNull]
        public string Description
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _description;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                _description = value;
            }
        }

        // object

        /// <summary>
        /// Tests for equality of this instance against another object.
        /// </summary>
        public override bool Equals(object obj)
        {
            if ((obj == null) || (GetType() != obj.GetType()))
                return false;
            // The return statement MUST be in a different method to prevent boilerplate warnings.
            var other = (AESubconditionElement)obj;
            return Equals(other);
        }

        /// <summary>
        /// Gives the hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            return Name.GetHashCode() ^ Definition.GetHashCode() ^ Severity.GetHashCode() ^ Description.GetHashCode();
        }

        /// <summary>
        /// Returns a human - readable string form of this instance.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return Name;
        }

        // ICloneable

        object ICloneable.Clone()
        {
            return Clone();
        }

        // Info

        /// <summary>
        /// Returns serialization information with all the data needed to reproduce this instance.
        /// </summary>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // It is known that, if derived class uses specific serialization implementation via the "ISerializable" interface, 
            // it must also always override "GetObjectData" implementation from base class,
            // because serialization framework otherwise refuses to call the derived constructor.

            NoContract.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            info.AddValue(nameof(Name), Name);
            info.AddValue(nameof(Definition), Definition);
            info.AddValue(nameof(Severity), Severity);
            info.AddValue(nameof(Description), Description);
        }

        // _AESubconditionElement

        string _AESubconditionElement.DisplayString => ToString();

        string _AESubconditionElement.Definition
        {
            get { return Definition; }
            set { Definition = value ?? DefaultDefinition; }
        }

        string _AESubconditionElement.Description
        {
            get { return Description; }
            set { Description = value ?? DefaultDescription; }
        }

        string _AESubconditionElement.Name
        {
            get { return Name; }
            set { Name = value ?? DefaultName; }
        }

        // Rest

        /// <summary>
        /// Reads the XML element content from <paramref name="reader" />, assuming the reader is positioned on the top element of this object.
        /// </summary>
        /// <param name="reader">
        /// XML reader positioned on the element of this object.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, nameof(reader));

            base.ReadXmlElement(reader);
            Name = reader.ReadElementContentAsStringWithDefault(nameof(Name), XmlNs, DefaultName);
            Definition = reader.ReadElementContentAsStringWithDefault(nameof(Definition), XmlNs, DefaultDefinition);
            Severity = reader.ReadElementContentAsIntWithDefault(nameof(Severity), XmlNs, DefaultSeverity);
            Description = reader.ReadElementContentAsStringWithDefault(nameof(Description), XmlNs, DefaultDescription);
        }

        /// <summary>
        /// Writes the element content of this object to <paramref name="writer" />.
        /// </summary>
        /// <param name="writer">
        /// XML writer to write to.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);
            writer.WriteElementStringWithDefault(nameof(Name), XmlNs, Name, DefaultName);
            writer.WriteElementStringWithDefault(nameof(Definition), XmlNs, Definition, DefaultDefinition);
            writer.WriteElementStringAsIntWithDefault(nameof(Severity), XmlNs, Severity, DefaultSeverity);
            writer.WriteElementStringWithDefault(nameof(Description), XmlNs, Description, DefaultDescription);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return ObjectUtilities.DataContractStaticNamespace(this);
            }
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [NotNull]
        private AESubconditionElement Clone()
        {
            ContractUtils.EnsuresNotNullResult<AESubconditionElement>();
            return new AESubconditionElement(this);
        }

        /// <summary>
        /// Compares this condition sub-state info (AESubconditionElement) instance with another condition sub-state info (AESubconditionElement) instance for equality.
        /// </summary>
        /// <param name="other">
        /// A condition sub-state info (AESubconditionElement) instance to the right hand side of the "==" operator.
        /// </param>
        /// <returns>
        /// True if the arguments are equal; false otherwise.
        /// </returns>
        private bool Equals([NotNull] AESubconditionElement other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            return Name == other.Name && Definition == other.Definition && Severity == other.Severity &&
                Description == other.Description;
        }

        // Object Invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_definition != null);
            Contract.Invariant(_description != null);
            Contract.Invariant(_name != null);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _definition;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _description;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _name;

        // _AESubconditionElement

        Type _AESubconditionElement.GetType()
        {
            return base.GetType();
        }
    }
}
