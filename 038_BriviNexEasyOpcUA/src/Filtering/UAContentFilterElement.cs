/*
 * Represents one node of a content filter: an operator plus an ordered collection of operands,
 * each of which may itself be a content filter element, so the elements form a tree. Contains
 * walks that tree by reference identity, and IsCyclic, TotalElements, Equals and GetHashCode build
 * on it so that a tree that reaches itself is handled without comparing or summing its operands.
 * Copying goes through the copy constructor, which clones every operand; Clone and the COM Clone
 * both reach it through DeepClone. State is persisted in three ways: binary serialization through
 * GetObjectData and the deserialization constructor, data contracts through the DataMember
 * properties, and XML through ReadXmlElement and WriteXmlElement. The operand collection is never
 * null: the constructor, the setter and the OnDeserializing callback all keep that rule.
 */
#region Using directives

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComponentModel.PropertyGridDescriptors;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.InformationModels;
using BriviNex.BaseLib.InformationModels.PropertyGrid;
using BriviNex.BaseLib.Opc;
using BriviNex.BaseLib.Serialization;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.TypeConversion;
using BriviNex.BaseLib.Xml;

#endregion

namespace BriviNex.EasyOpc.UA.Filtering
{
    /// <summary>
    /// The filter criteria (an operator and its operands).
    /// </summary>
    [Description("The filter criteria (an operator and its operands).")]
    [Designable]
    [Instances("BriviNex.EasyOpcFactory.UA.Filtering.UAContentFilterElementInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true), CLSCompliant(true), Guid("8338C5EA-B5A1-4941-B0CF-D7471B8FF80B")]
    [ComDefaultInterface(typeof(ComTypes._UAContentFilterElement))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [KnownType(typeof (UAAttributeOperand))]
    [KnownType(typeof(UALiteralOperand))]
    [KnownType(typeof(UASimpleAttributeOperand))]
    [XmlInclude(typeof(UAAttributeOperand))]
    [XmlInclude(typeof(UALiteralOperand))]
    [XmlInclude(typeof(UASimpleAttributeOperand))]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("Microsoft.Usage", "CA2239:ProvideDeserializationMethodsForOptionalFields")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Serializable]
    public sealed class UAContentFilterElement : UAFilterOperand, ComTypes._UAContentFilterElement
    {
        #region Public members

        /// <summary>
        /// Default filter operator.
        /// </summary>
        public const UAFilterOperator DefaultFilterOperator = UAFilterOperator.None;

        #region Public constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UAContentFilterElement()
            : this(UAFilterOperator.None, DefaultFilterOperands)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAContentFilterElement([NotNull] UAContentFilterElement contentFilterElement)
            : this(contentFilterElement.FilterOperator,
                new UAFilterOperandCollection(
                    contentFilterElement.FilterOperands.Select(
                        (operand) => (UAFilterOperand)((ICloneable)operand).Clone()).ToList()))
        {
            // By this point the initializer has already built the copy: a new collection in which
            // each operand is replaced by its own Clone result. A nested content filter element
            // clones through DeepClone back into this constructor, so the whole tree is copied
            // rather than shared.
            ContractUtils.RequiresNotNull(contentFilterElement, "contentFilterElement");
            // The source must have no cycle, meaning it must not reach itself through its operands
            // as reported by IsCyclic.
            Contract.Requires<ArgumentException>(!contentFilterElement.IsCyclic);
        }

        /// <summary>
        /// Initializes a new instance of this class with explicitly given values for its properties.
        /// </summary>
        /// <param name="filterOperator"></param>
        /// <param name="filterOperands"></param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAContentFilterElement(UAFilterOperator filterOperator, [NotNull] UAFilterOperandCollection filterOperands)
        {
            // The collection is stored as given, not copied, so the caller and this element share
            // it. Null is rejected here and again by the FilterOperands setter.
            ContractUtils.RequiresNotNull(filterOperands, "filterOperands");
            FilterOperator = filterOperator;
            FilterOperands = filterOperands;
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        UAContentFilterElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Default filter operands.
        /// </summary>
        [NotNull]
        public static UAFilterOperandCollection DefaultFilterOperands
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAFilterOperandCollection>();
                // Each read returns a new empty collection. Callers that store it, such as the
                // default constructor, ResetFilterOperands and OnDeserializingMethod, therefore
                // never share one instance.
                return new UAFilterOperandCollection();
            }
        }

        /// <summary>
        /// Determines whether two instances are equal.
        /// </summary>
        public static bool operator ==([CanBeNull] UAContentFilterElement first, [CanBeNull] UAContentFilterElement second)
        {
            // The same reference, including both being null, counts as equal without calling
            // Equals.
            if (ReferenceEquals(first, second))
                return true;
            // The casts to object make this a reference null test rather than a recursive call
            // into this operator.
            if (((object)first == null) || ((object)second == null))
                return false;
            // Both are non-null here, and overload resolution picks the typed
            // Equals(UAContentFilterElement).
            return first.Equals(second);
        }

        /// <summary>
        /// Determines whether two instances are not equal.
        /// </summary>
        public static bool operator !=([CanBeNull] UAContentFilterElement first, [CanBeNull] UAContentFilterElement second)
        {
            // Defined as the negation of ==, so the two operators can never disagree.
            return !(first == second);
        }

        /// <summary>
        /// Operands used by the selected operator.
        /// </summary>
        [DataMember]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [Description("Operands used by the selected operator.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UAFilterOperandCollection FilterOperands
        {
            get { return _filterOperands; }
            set
            {
                // Rejecting null keeps the invariant in ObjectInvariant. Equals, GetHashCode,
                // TotalElements, Contains and ToString read FilterOperands without a null check.
                ContractUtils.RequiresNotNull(value, "value");
                _filterOperands = value;
            }
        }

        /// <summary>
        /// Filter operator to be evaluated.
        /// </summary>
        [DataMember]
        [DefaultValue(UAFilterOperator.None)]
        [Description("Filter operator to be evaluated.")]
        [PropertyBehavior(true)]
        public UAFilterOperator FilterOperator
        {
            get { return _filterOperator; }
            set { _filterOperator = value; }
        }

        /// <summary>
        /// Determines whether the content filter element contains any cycle.
        /// </summary>
        [DefaultValue(false)]
        [Description("Determines whether the content filter element contains any cycle.")]
        public bool IsCyclic
        {
            // An element is cyclic when it can reach itself through its operands. Example: if
            // element A lists B as an operand and B lists A, then A.Contains(A) asks
            // B.Contains(A), which finds A among B's operands by reference, so A.IsCyclic is true.
            get { return Contains(this); }
        }

        /// <summary>
        /// Total number of elements (own and nested).
        /// </summary>
        public override Int32 TotalElements
        {
            // A cyclic tree has no finite size, so -1 is returned instead of summing. Otherwise
            // the result is the base count plus each operand's own TotalElements, recursively.
            // Example: with two operands that each report 1, the result is base.TotalElements + 2.
            get { return IsCyclic ? (-1) : (base.TotalElements + FilterOperands.Sum((operand) => operand.TotalElements)); }
        }

        #region Object Model

        /// <summary>
        /// Determines whether the specified System.Object is equal to the current System.Object.
        /// </summary>
        /// <param name="obj">The System.Object to compare with the current System.Object. </param>
        /// <returns>true if the specified System.Object is equal to the current System.Object; otherwise, false.</returns>
        public override Boolean Equals(Object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Only an exact runtime type match is accepted before casting to the typed overload.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAContentFilterElement)obj);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The other object for comparison.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public Boolean Equals([CanBeNull] UAContentFilterElement other)
        {
            if ((object)other == null)
                return false;
            // The cheap checks come first: a different operator or a different operand count rules
            // out equality before any element-wise comparison.
            if ((other.FilterOperator != FilterOperator) ||
               (other.FilterOperands.Count != FilterOperands.Count))
                return false;
            // When both trees are cyclic, comparing operands element by element could follow the
            // cycle back round. Two cyclic elements with the same operator and operand count are
            // therefore treated as equal.
            if (other.IsCyclic && IsCyclic)
                return true;
            // Operands are compared pairwise in order with their own Equals, so nested elements
            // compare recursively. The same operands in a different order are unequal.
            var result = FilterOperands.SequenceEqual(other.FilterOperands);
            return result;
        }

        /// <summary>
        /// Hash function.
        /// </summary>
        public override Int32 GetHashCode()
        {
            // Mirrors Equals: a cyclic element hashes only its operand count, so two cyclic
            // elements that Equals accepts get equal hashes, while an acyclic one combines the
            // hashes of all its operands. The base hash is multiplied by 397 before the XOR, and
            // the trailing XOR with 0 leaves the value unchanged.
            return (base.GetHashCode() * 397) ^ this.FilterOperator.GetHashCode() ^
                   (this.IsCyclic ? FilterOperands.Count.GetHashCode() : FilterOperands.HashCodeOfElements()) ^ 0;
        }

        /// <summary>
        /// Returns a System.String that represents this instance.
        /// </summary>
        public override String ToString()
        {
            // Formats as operator name and operand count, invariant culture. Example: a
            // default-constructed element gives "None/0".
            return String.Format(CultureInfo.InvariantCulture, "{0}/{1}",
                FilterOperator, FilterOperands.Count);
        }

        #endregion

        #region Explicit interface implementations

        /// <summary>
        /// Clone.
        /// </summary>
        public override Object Clone()
        {
            // Returns a deep copy that shares no operand instances with this element.
            return DeepClone();
        }

        #region Serialization

        /// <summary>
        /// Populates a System.Runtime.Serialization.SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);
            // Binary serialization stores the operator and the operand collection under these two
            // names, after whatever the base adds.
            info.AddValue("FilterOperator", this.FilterOperator);
            info.AddValue("FilterOperands", this.FilterOperands);
        }

        #endregion

        string BriviNex.EasyOpc.UA.Filtering.ComTypes._UAContentFilterElement.DisplayString
        {
            // COM clients get the same "operator/count" text as ToString.
            get { return ToString(); }
        }

        object BriviNex.EasyOpc.UA.Filtering.ComTypes._UAContentFilterElement.Clone()
        {
            // The COM clone is also a deep copy, identical to the public Clone.
            return DeepClone();
        }

        #endregion

        #endregion

        #endregion

        #region Internal members

        // Reports whether the given element lies below this one. It does so when the base check
        // succeeds, or when some operand is the very same instance (reference identity, not value
        // equality) or contains it in turn. IsCyclic calls this with this element itself.
        internal override Boolean Contains(UAContentFilterElement contentFilterElement)
        {
            if (base.Contains(contentFilterElement))
                return true;

            return FilterOperands.Any((operand) => ReferenceEquals(operand, contentFilterElement)
                || operand.Contains(contentFilterElement));
        }

        #endregion

        #region Private members

        #region Private methods

        /// <summary>
        /// Clone that we know for sure what sort it returns, and can also be called from constructors.
        /// </summary>
        [NotNull]
        private UAContentFilterElement DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAContentFilterElement>();
            // The copy constructor clones each operand and so copies the whole nested tree. It
            // also requires the source to be acyclic.
            return new UAContentFilterElement(this);
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Called in the event of deserialization.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Base content is read first, matching the order in which WriteXmlElement writes.
            base.ReadXmlElement(reader);
            // The operator is read with None as its default, the same default that WriteXmlElement
            // passes when writing.
            this.FilterOperator = reader.ReadElementContentAsEnumWithDefault<UAFilterOperator>("FilterOperator", XmlNs, UAFilterOperator.None);
            // FilterOperands is written only when non-empty, so a missing element means no
            // operands. In that case the existing collection is cleared in place rather than
            // replaced.
            if (reader.IsStartElement("FilterOperands", XmlNs))
                this.FilterOperands = reader.DeserializeNotNull<UAFilterOperandCollection>("FilterOperands", XmlNs);
            else
                this.FilterOperands.Clear();
        }

        /// <summary>
        /// Called in the event of serialization.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsEnumWithDefault("FilterOperator", XmlNs, this.FilterOperator, UAFilterOperator.None);
            // Empty operand collections are left out of the XML; ReadXmlElement treats their
            // absence as an empty collection.
            if (this.ShouldSerializeFilterOperands())
                writer.Serialize("FilterOperands", XmlNs, this.FilterOperands);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<String>();
                // Both the operator and the operand elements are read and written in this shared
                // namespace.
                return ContractUtils.XmlNamespaceCommon;
            }
        }

        #endregion

        #region Private fields and their associated properties

        /// <summary>
        /// Operands used by the selected operator.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [OptionalField]
        private UAFilterOperandCollection _filterOperands;

        /// <summary>
        /// Filter operator to be evaluated.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [OptionalField]
        private UAFilterOperator _filterOperator;

        #endregion

        #region Private methods

        // A code contracts invariant method, found through its attribute and not called directly.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Every member that reads FilterOperands relies on this; the public setter rejects
            // null.
            Contract.Invariant(_filterOperands != null);
        }

        // Runs before deserialization assigns fields. A stream that lacks these optional fields
        // therefore leaves an empty collection and None rather than null, which keeps the non-null
        // invariant.
        [OnDeserializing]
        private void OnDeserializingMethod(StreamingContext context)
        {
            this._filterOperands = DefaultFilterOperands;
            this._filterOperator = UAFilterOperator.None;
        }

        // Replaces the operands with a fresh empty collection. Together with
        // ShouldSerializeFilterOperands it follows the Reset/ShouldSerialize naming pattern that
        // component-model designers find by name.
        private void ResetFilterOperands()
        {
            FilterOperands = DefaultFilterOperands;
        }

        private bool ShouldSerializeFilterOperands()
        {
            // Only a non-empty collection differs from the default. WriteXmlElement uses this to
            // decide whether to write the operands.
            return FilterOperands.Count != 0;
        }

        Type BriviNex.EasyOpc.UA.Filtering.ComTypes._UAContentFilterElement.GetType()
        {
            // Returns the runtime type of this instance, as object.GetType does.
            return base.GetType();
        }

        #endregion

        #endregion
    }
}
