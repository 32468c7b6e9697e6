/*
 * Holds what is known about one alarm-and-event category: a numeric ID, a text description, and
 * two collections of condition and attribute elements. The main constructor and every public
 * setter reject null values and collections with null elements, and the ID always goes through a
 * shared validator. The same state is exposed in four ways. It supports value equality and
 * hashing, and binary serialization through GetObjectData and a private constructor that an
 * OnDeserialized callback completes. It is also read and written as XML in a fixed element order,
 * and offered through a COM interface that narrows the ID to a 32-bit int.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    /// <summary>
    /// Contains information gathered about an OPC event category.
    /// </summary>
    [DesignableAttribute]
    [InstancesAttribute("BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AECategoryElementInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes._AECategoryElement))]
    [CLSCompliant(true)]
    [Description("Contains information gathered about an OPC event category.")]
    [DisplayName("OPC-A&E Category Element")]
    [KnownType(typeof(AEAttributeElementCollection))]
    [KnownType(typeof(AEConditionElementCollection))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Guid("98A139C6-0F0F-428B-A40D-8C3F503B4651")]
    [ComVisible(true)]
    public sealed class AECategoryElement : Info, _AECategoryElement
    {
        // The parameterless constructor uses this ID, and the XML reader and writer pass it as the
        // CategoryId default.
        public const long DefaultCategoryId = 0L;
        // The XML reader and writer pass this as the Description default, and the COM Description
        // setter uses it in place of null.
        public const string DefaultDescription = "";
        // Holds the collection by reference, not a copy. The binary-deserialization constructor
        // does not set it, so it stays null until OnDeserializedMethod assigns it.
        [ElementsNotNull]
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AEAttributeElementCollection _attributeElements;
        // All writes go through the CategoryId property, including those from the constructors, so
        // the ID validator always runs.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _categoryId;
        // Holds the collection by reference, and like the attribute field it stays unset between
        // the binary-deserialization constructor and OnDeserializedMethod.
        [ElementsNotNull]
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AEConditionElementCollection _conditionElements;
        // The binary-deserialization constructor writes this field directly; every other path goes
        // through the checked setter or the checked main constructor.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _description;

        // Holds the attribute collection read from SerializationInfo until OnDeserializedMethod
        // moves it into the real field and sets this back to null.
        [ElementsNotNull]
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AEAttributeElementCollection _deserializingAttributeElements;
        // Holds the condition collection during binary deserialization, in the same way as the
        // attribute field above.
        [ElementsNotNull]
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AEConditionElementCollection _deserializingConditionElements;

        // Builds an empty category with ID 0, an empty description and two new empty collections,
        // because the Default* properties allocate on each read.
        public AECategoryElement()
            : this(DefaultCategoryId, DefaultDescription, DefaultConditionElements, DefaultAttributeElements)
        {
        }

        // Copies the ID and description and builds new collection objects from the source's
        // collections. The argument is null-checked once for each value because a constructor
        // initializer can only hold expressions, not a separate statement.
        public AECategoryElement([NotNull] AECategoryElement categoryElement)
            : this(Always.PassThroughNonNull(categoryElement, "categoryElement").CategoryId,
            Always.PassThroughNonNull(categoryElement, "categoryElement").Description,
            new AEConditionElementCollection(Always.PassThroughNonNull(categoryElement, "categoryElement").ConditionElements),
            new AEAttributeElementCollection(Always.PassThroughNonNull(categoryElement, "categoryElement").AttributeElements))
        {
        }

        // Checks all three reference arguments before any field is set. The collections are stored
        // as given, so later changes the caller makes to them show in this element. CategoryId is
        // set through its property so the validator runs.
        public AECategoryElement(
            long categoryId,
            [NotNull] string description,
            [NotNull] [ElementsNotNull] AEConditionElementCollection conditionElements,
            [NotNull] [ElementsNotNull] AEAttributeElementCollection attributeElements)
        {
            Always.RequiresNotNull(description, "description");
            Always.RequiresAllNotNull(conditionElements, "conditionElements");
            Always.RequiresAllNotNull(attributeElements, "attributeElements");

            _attributeElements = attributeElements;
            CategoryId = categoryId;
            _conditionElements = conditionElements;
            _description = description;
        }

        /// <summary>
        /// [Implementation of ISerializable]
        /// </summary>
        private AECategoryElement(
            [NotNull] SerializationInfo info,
            StreamingContext context)
            : base(Check.PassThroughNonNull(info, "info"), context)
        {
            // These keys must match those written by GetObjectData. The ID goes through the
            // CategoryId setter, so an out-of-range value in the stream is rejected here.
            CategoryId = info.GetInt64("CategoryId");
            _description = info.GetStringNotNull("Description");
            // Objects fetched from SerializationInfo in this constructor may not be fully
            // deserialized yet. For that reason the collections are only parked, and the setters'
            // null-element checks run later in OnDeserializedMethod.
            _deserializingConditionElements = info.GetObject<AEConditionElementCollection>("ConditionElements");
            _deserializingAttributeElements = info.GetObject<AEAttributeElementCollection>("AttributeElements");
        }

        // Each read returns a new collection, so default-built and reset instances never share one
        // mutable collection.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        public static AEAttributeElementCollection DefaultAttributeElements
        {
            get
            {
                return new AEAttributeElementCollection();
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        public static AEConditionElementCollection DefaultConditionElements
        {
            get
            {
                return new AEConditionElementCollection();
            }
        }

        /// <summary>
        /// Determines whether two specified object instances are equal.
        /// </summary>
        public static bool operator ==(
            [CanBeNull] AECategoryElement attributeElement1,
            [CanBeNull] AECategoryElement attributeElement2)
        {
            // Returns true for the same reference, including when both sides are null.
            if (ReferenceEquals(attributeElement1, attributeElement2))
            {
                return true;
            }

            // Reaching here with a null means exactly one side is null.
            if ((attributeElement1 is null) || (attributeElement2 is null))
            {
                return false;
            }

            // Calls the overridden Equals(object), which checks the runtime type and then compares
            // the four values.
            return attributeElement1.Equals(attributeElement2);
        }

        /// <summary>
        /// Determines whether two specified object instances are not equal.
        /// </summary>
        public static bool operator !=(
            [CanBeNull] AECategoryElement attributeElement1,
            [CanBeNull] AECategoryElement attributeElement2)
        {
            // Defined as the negation of ==, so the two operators always give opposite answers.
            return !(attributeElement1 == attributeElement2);
        }

        /// <summary>
        /// Converts a category element into a string.
        /// </summary>
        /// <param name="categoryElement">The category element to convert.
        /// Can be <c>null</c>.</param>
        /// <returns>
        /// Content of the <see cref="ToString"/> method,
        /// or <c>null</c> if parameter <paramref name="categoryElement"/> is <c>null</c>.
        /// </returns>
        [CanBeNull]
        public static implicit operator string([CanBeNull] AECategoryElement categoryElement)
        {
            // Lets a null element convert to a null string instead of failing on the ToString
            // call.
            if (categoryElement is null)
            {
                return null;
            }

            return categoryElement.ToString();
        }

        [Description("Count of event attributes provided with notifications in this event category.")]
        [DefaultValue(0)]
        [Display(AutoGenerateField = true, Order = 103, ShortName = "Attribute Element Count")]
        [ColumnDisplay(MaximumWidth = 10)]
        [DisplayName("Attribute Element Count")]
        public int AttributeElementCount
        {
            get
            {
                // Computed from the current collection on each read, so it can never fall out of
                // step with AttributeElements.
                return AttributeElements.Count;
            }
        }

        [Description("Event attributes that the server can provide as part of an event notification within this event category.")]
        [Display(AutoGenerateField = false, Order = 3, ShortName = "Attribute Elements")]
        [DisplayName("Attribute Elements")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValuesAttribute(@"BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AEAttributeElementInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public AEAttributeElementCollection AttributeElements
        {
            get
            {
                return _attributeElements;
            }
            set
            {
                // Rejects null and collections with null elements. This keeps the field non-null,
                // which Count, hashing and XML writing depend on.
                Always.RequiresAllNotNull(value, "value");
                _attributeElements = value;
            }
        }

        [Description("Category ID.")]
        [DefaultValue(DefaultCategoryId)]
        [Display(AutoGenerateField = true, Order = 2, ShortName = "Category ID")]
        [DisplayFormat(DataFormatString = "{0} (0x{0:X8})")]
        [DisplayName("Category ID")]
        [InvalidValue(-9223372036854775808, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(4294967296, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(9223372036854775807, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(0L)]
        [ValidValue(1L)]
        [ValidValue(1000L)]
        [ValidValue(99999999L)]
        [ValidValue(4294967294)]
        [ValidValue(4294967295)]
        public long CategoryId
        {
            get
            {
                return _categoryId;
            }
            set
            {
                // Validation runs before the field changes, so a rejected value leaves the
                // previous ID in place.
                AEUtilities.ValidateCategoryId(value, "value");
                _categoryId = value;
            }
        }

        [Description("Count of conditions supported by this event category.")]
        [DefaultValue(0)]
        [Display(AutoGenerateField = true, Order = 104, ShortName = "Condition Element Count")]
        [ColumnDisplay(MaximumWidth = 10)]
        [DisplayName("Condition Element Count")]
        public int ConditionElementCount
        {
            get
            {
                // Computed from the current collection on each read, like AttributeElementCount.
                return ConditionElements.Count;
            }
        }

        [Description("Event conditions supported by this event category.")]
        [Display(AutoGenerateField = false, Order = 4, ShortName = "Condition Elements")]
        [DisplayName("Condition Elements")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(@"BriviNex.EasyOpcFactory.AlarmsAndEvents.AddressSpace.AEConditionElementInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public AEConditionElementCollection ConditionElements
        {
            get
            {
                return _conditionElements;
            }
            set
            {
                // Applies the same null and null-element rule as the AttributeElements setter.
                Always.RequiresAllNotNull(value, "value");
                _conditionElements = value;
            }
        }

        [Description("Text name or description for the event category.")]
        [DefaultValue(DefaultDescription)]
        [Display(AutoGenerateField = true, Order = 5, ShortName = "Description")]
        [DisplayName("Description")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(String))]
        [ValidValuesAttribute(@"BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                // Rejects null so that ToString, hashing and the XML writer can use the value
                // without checks.
                Always.RequiresNotNull(value, "value");
                _description = value;
            }
        }

        public override bool Equals(object obj)
        {
            // Requires the exact runtime type; since the class is sealed, this only excludes null
            // and objects of other types.
            if (obj is null || GetType() != obj.GetType())
            {
                return false;
            }

            // The cast cannot fail after the type check. The private overload then compares the
            // values.
            AECategoryElement other = (AECategoryElement) obj;
            return Equals(other);
        }

        public override int GetHashCode()
        {
            // Combines the parts with XOR. base_hc is zero, so XOR with it leaves the result
            // unchanged. It uses the same four values that Equals compares.
            const int base_hc = 0;
            return CategoryId.GetHashCode() ^
                Description.GetHashCode() ^
                ConditionElements.HashCodeOfElements() ^
                AttributeElements.HashCodeOfElements() ^
                base_hc;
        }

        /// <summary>
        /// Converts the state of the object into string form.
        /// </summary>
        /// <returns>
        /// The instance state, in a form of a string.
        /// </returns>
        [NotNull]
        public override string ToString()
        {
            // An ID of 255 with description Level gives 255 (0x000000FF), "Level": the ID is
            // printed in decimal and again as at least eight hex digits.
            return string.Format(CultureInfo.CurrentCulture,
                "{0} (0x{0:X8}), \"{1}\"",
                CategoryId, Description);
        }

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        public override object Clone()
        {
            // Returns a new instance built by the copy constructor through DeepClone.
            return DeepClone();
        }

        /// <summary>
        /// [Implementation of ISerializable]
        /// </summary>
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Fails on a null info before the base class writes anything.
            Always.RequiresNotNull(info, "info");

            // Writes the base state first. The four keys below must match those read by the
            // private deserialization constructor.
            base.GetObjectData(info, context);
            info.AddValue("CategoryId", CategoryId);
            info.AddValue("Description", Description);
            info.AddValue("ConditionElements", ConditionElements);
            info.AddValue("AttributeElements", AttributeElements);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _AECategoryElement.DisplayString
        {
            // Gives COM clients the same text as ToString.
            get { return this.ToString(); }
        }

        [Description("Category ID.")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int _AECategoryElement.CategoryId
        {
            // Narrows the 64-bit ID to 32 bits without an overflow check, so 4294967295 reads back
            // as -1 and 2147483648 as -2147483648.
            get { return unchecked((int) CategoryId); }
            // Treats the int as unsigned before widening, so every int maps into 0 to 4294967295;
            // for example, -1 becomes 4294967295. The result still passes the CategoryId setter's
            // validator.
            set { CategoryId = unchecked((uint) value); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _AECategoryElement.Description
        {
            get { return Description; }
            // A null from COM becomes the empty string instead of failing the property's null
            // check.
            set { Description = value ?? DefaultDescription; }
        }

        /// <summary>
        /// For internal use only. Reads contents of the element from the specified XML reader.
        /// </summary>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Elements are read in the same order that WriteXmlElement writes them, because
            // XmlReader only moves forward. Each read passes its matching default, and every
            // assignment goes through the checked setters.
            base.ReadXmlElement(reader);

            CategoryId = reader.ReadElementContentAsLongWithDefault("CategoryId", XmlNs, DefaultCategoryId);
            Description = reader.ReadElementContentAsStringWithDefault("Description", XmlNs, DefaultDescription);
            // The Default* arguments are evaluated on each call, so a new empty collection is
            // allocated even when the element is present.
            ConditionElements = reader.DeserializeWithDefault<AEConditionElementCollection>("ConditionElements", XmlNs, DefaultConditionElements);
            AttributeElements = reader.DeserializeWithDefault<AEAttributeElementCollection>("AttributeElements", XmlNs, DefaultAttributeElements);
        }

        /// <summary>
        /// For internal use only. Writes contents of the element to the specified XML writer.
        /// </summary>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Passes the ID and description with their defaults. The collections are written only
            // when they are not empty, which the reader handles by falling back to new empty
            // collections.
            writer.WriteElementStringAsLongWithDefault("CategoryId", XmlNs, CategoryId, DefaultCategoryId);
            writer.WriteElementStringWithDefault("Description", XmlNs, Description, DefaultDescription);
            if (ShouldSerializeConditionElements())
            {
                writer.Serialize("ConditionElements", XmlNs, ConditionElements);
            }
            if (ShouldSerializeAttributeElements())
            {
                writer.Serialize("AttributeElements", XmlNs, AttributeElements);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            get
            {
                // Gives the namespace used for every element read and written here, taken from the
                // type's data contract.
                return this.DataContractStaticNamespace();
            }
        }

        [NotNull]
        private AECategoryElement DeepClone()
        {
            // Builds the clone through the copy constructor, so it gets new collection objects
            // with the same ID and description.
            return new AECategoryElement(this);
        }

        private bool Equals([NotNull] AECategoryElement other)
        {
            // Compares descriptions by string value and compares the collections with their own ==
            // operator.
            return
                other.CategoryId == CategoryId &&
                other.Description == Description &&
                other.ConditionElements == ConditionElements &&
                other.AttributeElements == AttributeElements;
        }

        /// <summary>
        /// Asserts data integrity.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Handles the OnDeserialized event.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            // Assigns through the setters now that the object graph is complete, so a missing
            // collection or a null element throws here. Each temporary is then set to null so it
            // does not keep a second reference.
            ConditionElements = _deserializingConditionElements;
            _deserializingConditionElements = null;
            AttributeElements = _deserializingAttributeElements;
            _deserializingAttributeElements = null;
        }

        private void ResetAttributeElements()
        {
            // Named to pair with ShouldSerializeAttributeElements under the ComponentModel
            // convention; a reset installs a new empty collection.
            AttributeElements = DefaultAttributeElements;
        }

        private bool ShouldSerializeAttributeElements()
        {
            // An empty collection equals the default, so WriteXmlElement leaves it out and the
            // reader restores it as empty.
            return AttributeElements.Count != 0;
        }

        private void ResetConditionElements()
        {
            // Pairs with ShouldSerializeConditionElements in the same way; a reset installs a new
            // empty collection.
            ConditionElements = DefaultConditionElements;
        }

        private bool ShouldSerializeConditionElements()
        {
            // Leaves an empty condition collection out of the XML, matching the default the reader
            // supplies.
            return ConditionElements.Count != 0;
        }

        #region _AECategoryElement interface implementation
        Type _AECategoryElement.GetType()
        {
            // base.GetType() resolves to the non-virtual Object.GetType, so COM clients receive
            // the runtime type, AECategoryElement.
            return base.GetType();
        }
        #endregion
    }
}
