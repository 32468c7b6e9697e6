using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    // ReSharper disable RedundantNameQualifier

    /// <summary>
    /// Contains information gathered about an OPC event condition.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AEConditionElement))]
    [ComVisible(true)]
    [Description("Contains information gathered about an OPC event condition.")]
    [Designable]
    [DisplayName("OPC-A&E Condition Element")]
    [Facet("BriviNex.EasyOpc.AlarmsAndEvents.Forms.Implementation.AEConditionElementContent, BriviNex.EasyOpcForms, Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
    [Guid("B25B39BE-F13F-42F3-972C-9AF835A4E383")]
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AEConditionElementInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    // ReSharper disable once UseEmptyArrayLiteral
    [KnownType(typeof(string[]))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class AEConditionElement : Info, _AEConditionElement
    {
        /// <summary>
        /// Default value of the <see cref='Name'/> property.
        /// </summary>
        public const string DefaultName = "";

        // Invariant: never null and never holding a null element. All assignments go through the
        // SubconditionNames setter, which enforces this.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ElementsNotNull]
        private string[] _subconditionNames;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _name;

        /// <summary>
        /// Initializes a new instance of the <see cref='AEConditionElement'/> class.
        /// </summary>
        public AEConditionElement()
            : this(DefaultName, DefaultSubconditionNames)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref='AEConditionElement'/> class using the specified parameters.
        /// </summary>
        /// <param name='conditionElement'>
        /// Source object to create a copy of.
        /// </param>
        public AEConditionElement([NotNull] AEConditionElement conditionElement)
            : this(Always.PassThroughNonNull(conditionElement, nameof(conditionElement)).Name,
                (string[]) Always.PassThroughNonNull(conditionElement, nameof(conditionElement)).SubconditionNames.Clone())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref='AEConditionElement'/> class using the specified parameters.
        /// </summary>
        /// <param name='name'>
        /// Value to store in the <see cref='Name'/> property.
        /// </param>
        /// <param name='subconditionNames'>
        /// Value to store in the <see cref='SubconditionNames'/> property.
        /// </param>
        public AEConditionElement([NotNull] string name, [ElementsNotNull, NotNull] string[] subconditionNames)
        {
            // Both arguments are checked before either property is set, so a bad argument leaves
            // no half-built object. The setters check again.
            Always.RequiresNotNull(name, nameof(name));
            Always.RequiresAllNotNull(subconditionNames, nameof(subconditionNames));
            Name = name;
            SubconditionNames = subconditionNames;
        }

        // This is the binary deserialization constructor. The keys it reads must match those
        // written in GetObjectData.
        private AEConditionElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The keys are the property names via nameof. Renaming a property therefore changes
            // the stored key and breaks reading older streams.
            Name = info.GetStringNotNull(nameof(Name));
            SubconditionNames = info.GetObjectNotNull<string[]>(nameof(SubconditionNames));
        }

        // ReSharper restore RedundantNameQualifier

        /// <summary>
        /// Default value of the <see cref='SubconditionNames'/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull, NotNull]
        public static string[] DefaultSubconditionNames => Array.Empty<string>();

        /// <summary>
        /// Checks whether two specified <see cref="AEConditionElement"/> objects are equal.
        /// </summary>
        /// <param name='conditionElement1'>The first object to compare.</param>
        /// <param name='conditionElement2'>The second object to compare.</param>
        /// <returns>True if the specified objects are equal,
        /// false otherwise.</returns>
        public static bool operator ==([CanBeNull] AEConditionElement conditionElement1,
            [CanBeNull] AEConditionElement conditionElement2)
        {
            // This also covers both arguments being null, which counts as equal.
            if (ReferenceEquals(conditionElement1, conditionElement2))
            {
                return true;
            }

            // At most one side can be null here, so a null on either side means the two are
            // unequal.
            if (ReferenceEquals(conditionElement1, null))
            {
                return false;
            }

            if (ReferenceEquals(conditionElement2, null))
            {
                return false;
            }

            // Both sides are non-null at this point, so the private Equals can rely on its NotNull
            // parameter.
            return conditionElement1.Equals(conditionElement2);
        }

        /// <summary>
        /// Checks whether two specified <see cref="AEConditionElement"/> objects are not equal.
        /// </summary>
        /// <param name='conditionElement1'>The first object to compare.</param>
        /// <param name='conditionElement2'>The second object to compare.</param>
        /// <returns>True if the specified objects are not equal,
        /// false otherwise.</returns>
        public static bool operator !=([CanBeNull] AEConditionElement conditionElement1,
            [CanBeNull] AEConditionElement conditionElement2)
        {
            // Defined through == so that the two operators can never disagree.
            return !(conditionElement1 == conditionElement2);
        }

        /// <summary>
        /// Extracts the <see cref="Name" /> property from the specified <see cref="AEConditionElement" />.
        /// </summary>
        /// <param name="conditionElement">
        /// A reference to the source <see cref="AEConditionElement" />.
        /// If the reference is <see langword="null"/>, the method returns <see langword="null"/>.
        /// </param>
        /// <returns>
        /// The value of the <see cref="Name" /> property.
        /// </returns>
        [CanBeNull]
        public static implicit operator string([CanBeNull] AEConditionElement conditionElement)
        {
            if (ReferenceEquals(conditionElement, null))
                return null;
            // ToString returns Name, so the conversion gives the Name, and it gives null only for
            // a null element.
            return conditionElement.ToString();
        }

        /// <summary>
        /// Condition name. This is the string to be used for display purposes.
        /// </summary>
        [DefaultValue("")]
        [Description("Condition name. This is the string to be used for display purposes.")]
        [Display(AutoGenerateField = true, Order = 1, ShortName = "Name")]
        [DisplayName("Name")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [NotNull]
        public string Name
        {
            get => _name;

            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // Every path that sets the field (constructors, deserialization, XML, COM) goes
                // through this setter, which keeps _name non-null.
                _name = value;
            }
        }

        /// <summary>
        /// An array of subcondition names.
        /// </summary>
        [Description("An array of subcondition names.")]
        [Display(AutoGenerateField = true, Order = 2, ShortName = "Subcondition Names")]
        [DisplayName("Subcondition Names")]
        [ElementsNotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        public string[] SubconditionNames
        {
            get => _subconditionNames;

            set
            {
                Always.RequiresAllNotNull(value, nameof(value));
                // The array is stored by reference. Later changes the caller makes to it show up
                // in this object, and such changes are not checked for null elements.
                _subconditionNames = value;
            }
        }

        /// <summary>
        /// Tests whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The <see cref="object"/> to test.</param>
        /// <returns>
        /// <see langword="true"/> if the specified object is equal to the current object; otherwise, <see langword="false"/>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Requires the exact runtime type. Because the class is sealed, this only rejects
            // objects of other types.
            if (ReferenceEquals(obj, null) || GetType() != obj.GetType())
            {
                return false;
            }

            var other = (AEConditionElement) obj;
            return Equals(other);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // This uses the same two values that Equals compares, so equal objects get equal hash
            // codes. If Equals changes, keep this in step with it.
            return Name.GetHashCode()
                ^ SubconditionNames.HashCodeOfElements()
                ^ 0;
        }

        /// <summary>
        /// Sets the <see cref='SubconditionNames'/> property.
        /// </summary>
        /// <param name="value">Value to store in the <see cref='SubconditionNames'/> property.</param>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void SetSubconditionNames(ref string[] value)
        {
            Always.RequiresNotNull(value, nameof(value));
            SubconditionNames = value;
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        [NotNull]
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current object.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this object.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo" /> object with the data necessary to serialize this object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> object to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext" />) for this serialization.</param>
        /// <exception cref="System.Security.SecurityException">The caller does not have the required permission.</exception>
        /// <filterpriority>2</filterpriority>
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // Base data goes first into the same SerializationInfo, matching the base constructor
            // call in the deserialization constructor.
            base.GetObjectData(info, context);
            info.AddValue(nameof(Name), Name);
            info.AddValue(nameof(SubconditionNames), SubconditionNames);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _AEConditionElement.DisplayString
        {
            // COM clients get the same text as ToString, which is the Name.
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _AEConditionElement.Name
        {
            get => Name;
            // A null from a COM client is stored as "" instead of throwing, so the Name stays
            // non-null without failing the COM call.
            set => Name = value ?? "";
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        object[] _AEConditionElement.SubconditionNames
        {
            // COM clients get a new object[] on every read. Writing into that array does not
            // change this instance; they have to assign the whole property.
            get => SubconditionNames.Cast<object>().ToArray();
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // Each element must already be a string, or Cast throws InvalidCastException. Null
                // elements from COM become "" so that SubconditionNames never holds a null
                // element.
                SubconditionNames = value.Cast<string>().Select(s => s ?? "").ToArray();
            }
        }

        Type _AEConditionElement.GetType()
        {
            // This exposes the runtime type to COM clients through the interface's own GetType
            // member.
            return base.GetType();
        }

        // ReSharper disable RedundantNameQualifier

        /// <summary>
        /// When implemented in a descendant class, reads the XML content of the object from the specified <see cref="XmlReader"/> object.
        /// </summary>
        /// <param name="reader">The <see cref="XmlReader"/> used to read the serialized XML of the object.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base content is read first because WriteXmlElement writes the base content
            // first.
            base.ReadXmlElement(reader);

            // Elements must be read in the order WriteXmlElement writes them: base content, then
            // Name, then SubconditionNames. A missing Name element gives DefaultName ("").
            Name = reader.ReadElementContentAsStringWithDefault(nameof(Name), XmlNs, DefaultName);

            // The writer omits SubconditionNames when the array is empty, so an absent element
            // means the default empty array and is not an error.
            if (reader.IsStartElement(nameof(SubconditionNames), XmlNs))
            {
                SubconditionNames = reader.DeserializeNotNull<string[]>(nameof(SubconditionNames), XmlNs);
            }
            else
            {
                // DefaultSubconditionNames returns Array.Empty, which is a shared instance. It has
                // no elements, so sharing it across objects cannot leak changes.
                SubconditionNames = DefaultSubconditionNames;
            }
        }

        /// <summary>
        /// When implemented in a descendant class, writes the XML content for the object to the specified <see cref="XmlWriter"/> object.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter"/> object used to write the serialized XML content of the object.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // Name
            writer.WriteElementStringWithDefault(nameof(Name), XmlNs, Name, DefaultName);

            // SubconditionNames
            if (ShouldSerializeSubconditionNames())
            {
                writer.Serialize(nameof(SubconditionNames), XmlNs, SubconditionNames);
            }
        }

        // ReSharper restore RedundantNameQualifier

        /// <summary>
        /// Provides a strongly typed version of <see cref="ICloneable.Clone">ICloneable.Clone</see> method.
        /// </summary>
        /// <returns>Clone of the object.</returns>
        [NotNull]
        private AEConditionElement DeepClone()
        {
            // The copy constructor clones the array. The copy's array can then change without
            // affecting this one. The strings themselves are shared, since strings are immutable.
            return new AEConditionElement(this);
        }

        /// <summary>
        /// Supports a type-safe equality operations.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>True if the objects are equal, false otherwise.</returns>
        private bool Equals([NotNull] AEConditionElement other)
        {
            // Comparison is order-sensitive and uses ordinal string equality. So {"A","B"} is not
            // equal to {"B","A"}, and "a" is not equal to "A".
            return other.Name == Name
                && other.SubconditionNames.SequenceEqual(SubconditionNames);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        // Found by name through reflection in the same way as ShouldSerializeSubconditionNames. It
        // restores the empty default.
        private void ResetSubconditionNames()
        {
            SubconditionNames = DefaultSubconditionNames;
        }

        // The ShouldSerialize/Reset name pattern is found by reflection in property grids and
        // designer serialization. Renaming these methods stops that discovery.
        private bool ShouldSerializeSubconditionNames()
        {
            return SubconditionNames.Length != 0;
        }

        // The namespace comes from this type's data contract namespace. Reading and writing must
        // use the same value, or elements will not be matched.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<AEConditionElement>(this);
    }
}
