using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    /// <summary>
    /// Contains outputs from OPC-UA user browsing.
    /// </summary>
    /// <seealso cref="UABrowseInputs"/>
    [Serializable]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_UABrowseOutputs))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Instances(typeof(UABrowseOutputs))]
    [Instances("BriviNex.EasyOpcFactory.UA.Forms.Browsing.UABrowseOutputsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [GeneratedTestCategory("OpcUA")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    [Description("Contains outputs from OPC-UA user browsing.")]
    [DisplayName("OPC-UA Browse Outputs")]
    [Guid("5FAE39C3-F0F0-46B9-895A-8AAD9E70ED31")]
    public sealed class UABrowseOutputs : Info, _UABrowseOutputs
    {
        // ReSharper disable UnusedMember.Local
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UABrowseNodeElement _currentNodeElement;
        // Never null after construction: every constructor assigns a non-null collection.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        private UABrowseNodeElementCollection _selectionElements;
        // ReSharper restore UnusedMember.Local

        #region Construction and destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="UABrowseOutputs"/> class.
        /// </summary>
        public UABrowseOutputs()
            : this(DefaultCurrentNodeElement)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UABrowseOutputs"/> class.
        /// </summary>
        /// <param name="currentNodeElement">The <see cref="CurrentNodeElement"/>.</param>
        public UABrowseOutputs([NotNull] UABrowseNodeElement currentNodeElement)
            : this(Always.PassThroughNonNull(currentNodeElement, nameof(currentNodeElement)), Array.Empty<UABrowseNodeElement>())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UABrowseOutputs"/> class.
        /// </summary>
        /// <param name="currentNodeElement">The <see cref="CurrentNodeElement"/>.</param>
        /// <param name="selectionElements">The <see cref="SelectionElements"/>.</param>
        public UABrowseOutputs([NotNull] UABrowseNodeElement currentNodeElement, [NotNull] IEnumerable<UABrowseNodeElement> selectionElements)
        {
            // Check
            Always.RequiresNotNull(currentNodeElement, nameof(currentNodeElement));
            Always.RequiresNotNull(selectionElements, nameof(selectionElements));

            // The current node is stored by reference, not copied. The copy constructor copies it
            // before calling here, so Clone still yields independent objects.
            CurrentNodeElement = currentNodeElement;
            // Each element is copied through its copy constructor. Later changes to the caller's
            // elements therefore do not reach this instance. ToList enumerates the source sequence
            // exactly once.
            SelectionElements = new UABrowseNodeElementCollection(selectionElements.Select(element => new UABrowseNodeElement(element)).ToList());
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UABrowseOutputs"/> class.
        /// This is a copy constructor.
        /// </summary>
        /// <param name="browseOutputs">The browse outputs to copy from. Must not be null.</param>
        public UABrowseOutputs([NotNull] UABrowseOutputs browseOutputs)
            : this(new UABrowseNodeElement(Always.PassThroughNonNull(browseOutputs, nameof(browseOutputs)).CurrentNodeElement), browseOutputs.SelectionElements)
        {
        }

        // ReSharper disable once UnusedMember.Local
        private UABrowseOutputs([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The keys are the property names via nameof and must match those added in
            // GetObjectData. Renaming a property breaks reading previously stored streams.
            CurrentNodeElement = info.GetObjectNotNull<UABrowseNodeElement>(nameof(CurrentNodeElement));
            SelectionElements = info.GetObjectNotNull<UABrowseNodeElementCollection>(nameof(SelectionElements));
        }

        #endregion

        #region Public data members

        /// <summary>
        /// Gets a new instance with default values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UABrowseOutputs Default => new UABrowseOutputs();

        #endregion

        #region Public default values

        /// <summary>
        /// Gets the default value of <see cref="CurrentNodeElement"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UABrowseNodeElement DefaultCurrentNodeElement => new UABrowseNodeElement();

        #endregion

        #region Public operators

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator ==([CanBeNull] UABrowseOutputs left, [CanBeNull] UABrowseOutputs right)
        {
            // The static object.Equals treats two nulls as equal and one null as unequal. It calls
            // the Equals override only when both operands are non-null.
            return Equals(left, right);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator !=([CanBeNull]UABrowseOutputs left, [CanBeNull]UABrowseOutputs right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Contains information gathered about the current node.
        /// </summary>
        [Description("Contains information gathered about the current node.")]
        [DisplayName("Current Node Element")]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [ValidValues(typeof(UABrowseNodeElement))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Forms.Browsing.UABrowseNodeElementInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UABrowseNodeElement CurrentNodeElement
        {
            [Pure]
            get { return _currentNodeElement; }

            set
            {
                // Keeps the field non-null. The constructors and XML reading rely on this by
                // assigning through this setter.
                Always.RequiresNotNull(value, nameof(value));
                _currentNodeElement = value;
            }
        }

        /// <summary>
        /// Contains information gathered about the selected nodes (for multi-select mode).
        /// </summary>
        [Description("Contains information gathered about the selected nodes (for multi-select mode).")]
        [DisplayName("Selection Elements")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UABrowseNodeElementCollection SelectionElements
        {
            [Pure]
            get { return _selectionElements; }

            // Private, so only the constructors and XML reading replace the collection. Other code
            // can only change its contents.
            private set { _selectionElements = value; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Determines whether the specified <see cref="object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        /// true if the specified <see cref="object" /> is equal to this instance; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Standard Step 1: Check for null
            if (obj == null)
                return false;

            // Standard Step 2: Check for ReferenceEquals
            if (ReferenceEquals(this, obj))
                return true;

            // Standard Step 3: Check for equal types
            if (obj.GetType() != GetType())
                return false;

            // Standard Step 4: Compare fields
            return Equals((UABrowseOutputs) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Equal instances must hash equally, so this mirrors the two parts compared in Equals.
            // Because * binds tighter than ^, this is (hash * 397) ^ elementsHash. For example,
            // hashes 1 and 5 give 397 ^ 5 = 392. In the default unchecked context the product
            // wraps on overflow.
            return
                CurrentNodeElement.GetHashCode() * 397 ^
                SelectionElements.HashCodeOfElements();
        }

        /// <summary>
        /// Returns a new object that is a depth clone of this object.
        /// </summary>
        /// <returns>
        /// A new object that is a depth clone of this object.
        /// </returns>
        public override object Clone()
        {
            // Returns a deep copy, not a memberwise one.
            return DeepClone();
        }

        #region ISerializable members

        /// <summary>
        /// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext" />) for this serialization.</param>
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
#pragma warning disable 618
            // Check
            Always.RequiresNotNull(info, nameof(info));

            // Base data is added first, in the same order the XML methods use.
            base.GetObjectData(info, context);
            // The key must stay equal to the one read in the deserialization constructor.
            info.AddValue(nameof(CurrentNodeElement), CurrentNodeElement);
            info.AddValue(nameof(SelectionElements), SelectionElements);
#pragma warning restore 618
        }

        #endregion

        #endregion

        #region UABrowseOutputs ComTypes._UABrowseOutputs Members

        // COM clients get the same text as ToString.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UABrowseOutputs.DisplayString => ToString();
        
        #endregion

        #region Protected methods

        /// <summary>
        /// Reads XML element from the specified reader.
        /// </summary>
        /// <param name="reader">The <see cref="T:System.Xml.XmlReader"></see> stream from which the object is deserialized. </param>
        protected override void ReadXmlElement([NotNull] System.Xml.XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // Elements are read in the order WriteXmlElement writes them: base first, then the
            // current node, then the selection. If the current node is absent, a fresh default is
            // used.
            CurrentNodeElement = reader.DeserializeWithDefault<UABrowseNodeElement>(nameof(CurrentNodeElement), XmlNs, DefaultCurrentNodeElement);
            // If the element is absent, the selection is cleared rather than left alone.
            // Otherwise, reading into a reused instance would keep a stale selection. This matches
            // WriteXmlElement, which omits an empty selection.
            if (reader.IsStartElement(nameof(SelectionElements), XmlNs))
                SelectionElements = reader.DeserializeNotNull<UABrowseNodeElementCollection>(nameof(SelectionElements), XmlNs);
            else
                SelectionElements.Clear();
        }

        /// <summary>
        /// Writes XML element to the specified writer.
        /// </summary>
        /// <param name="writer">The <see cref="T:System.Xml.XmlWriter"></see> stream to which the object is serialized.</param>
        protected override void WriteXmlElement([NotNull] System.Xml.XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Paired with DeserializeWithDefault on read, which supplies the same default when the
            // element is missing.
            writer.SerializeWithDefault(nameof(CurrentNodeElement), XmlNs, CurrentNodeElement, DefaultCurrentNodeElement);
            // An empty selection is not written. On read, its absence means an empty selection.
            if (ShouldSerializeSelectionElements())
                writer.Serialize(nameof(SelectionElements), XmlNs, SelectionElements);
        }

        #endregion

        #region Private properties

        // The same namespace is used for reading and writing. Both sides must agree on it for
        // elements to be found.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        #endregion

        #region Private methods

        [NotNull]
        private UABrowseOutputs DeepClone()
        {
            // Delegates to the copy constructor, which copies the current node and every selection
            // element.
            return new UABrowseOutputs(this);
        }

        [UsedImplicitly]
        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private void ObjectInvariant()
        {
        }

        #region Comparison

        // Callers guarantee other is non-null and of exactly this type.
        private bool Equals([NotNull] UABrowseOutputs other)
        {
            // The selection comparison is order-sensitive. The same nodes in a different order
            // make the instances unequal.
            return
                Equals(CurrentNodeElement, other.CurrentNodeElement) &&
                SelectionElements.SequenceEqual(other.SelectionElements);
        }
        
        #endregion

        #region ShouldSerialize / Reset

        // CurrentNodeElement
        private bool ShouldSerializeCurrentNodeElement()
        {
            // DefaultCurrentNodeElement builds a new instance on every access. The result here
            // depends on how UABrowseNodeElement instances compare.
            return CurrentNodeElement != DefaultCurrentNodeElement;
        }

        // SelectionElements

        private void ResetSelectionElements()
        {
            // Clears in place. Code holding the collection instance sees it become empty.
            SelectionElements.Clear();
        }

        private bool ShouldSerializeSelectionElements()
        {
            // Drives both designer persistence and WriteXmlElement. An empty selection is never
            // written.
            return SelectionElements.Count != 0;
        }

        #endregion

        #endregion

        #region Private delegating members

        // The COM interface declares its own GetType. This forwards to the object's runtime type,
        // so COM clients see UABrowseOutputs.
        Type _UABrowseOutputs.GetType()
        {
            return base.GetType();
        }

        #endregion
    }
}
