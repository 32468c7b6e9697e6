/*
 * Holds the results of an OPC-UA browse as a serializable, COM-visible object: one current node
 * element plus a collection of selected node elements. Equality, the hash code and both
 * serialization paths (binary through GetObjectData, XML through ReadXmlElement and
 * WriteXmlElement) are all built from these same two members, so a new member must be added to
 * each of them to keep comparisons and round trips consistent. A contract invariant requires both
 * backing fields to be non-null, and the constructors and property setters reject null through
 * ContractUtils. XML output writes the selection only when it is non-empty, so XML input treats
 * that element as optional and clears the collection when it is absent.
 */
using System;
using System.Collections.Generic;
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
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.TypeConverters;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes;

namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    /// <summary>
    /// Contains outputs from OPC-UA user browsing.
    /// </summary>
    [Description("Contains outputs from OPC-UA user browsing.")]
    [Designable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("5FAE39C3-F0F0-46B9-895A-8AAD9E70ED31")]
    [ComDefaultInterface(typeof (_UABrowseOutputs))]
    [Instances(@"BriviNex.EasyOpcFactory.UA.Forms.Browsing.UABrowseOutputsInstances, BriviNex.EasyOpcFactory, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UABrowseOutputs))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [CLSCompliant(true)]
    [Serializable]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib")]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib")]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib")]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib")]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib")]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib")]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib")]
    [TesterAttribute(@"BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
    [TypeConverter(typeof (ExpandableObjectConverter))]
    [GeneratedTestCategory("OpcUA")]
    public sealed class UABrowseOutputs : Info, _UABrowseOutputs
    {
        /// <summary>
        /// Default ctor
        /// </summary>
        public UABrowseOutputs()
            : this(DefaultCurrentNodeElement)
        {
        }

        /// <summary>
        /// partial ctor
        /// </summary>
        public UABrowseOutputs([NotNull] UABrowseNodeElement currentNodeElement)
            : this(currentNodeElement, Enumerable.Empty<UABrowseNodeElement>())
        {
            // The chained two-argument constructor has already run the same check before this body
            // executes, with an empty sequence passed as the selection.
            ContractUtils.RequiresNotNull(currentNodeElement, "currentNodeElement");
        }

        /// <summary>
        /// partial ctor
        /// </summary>
        public UABrowseOutputs([NotNull] UABrowseNodeElement currentNodeElement,
            [NotNull] IEnumerable<UABrowseNodeElement> selectionElements)
        {
            // Both arguments are validated here, and a null in either raises the contract failure.
            ContractUtils.RequiresNotNull(currentNodeElement, "currentNodeElement");
            ContractUtils.RequiresNotNull(selectionElements, "selectionElements");
        }

        /// <summary>
        /// Copy-ctor
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UABrowseOutputs([NotNull] UABrowseOutputs browseOutputs)
            : this(new UABrowseNodeElement(browseOutputs.CurrentNodeElement),
                browseOutputs.SelectionElements)
        {
            // Constructor-initializer arguments are evaluated before this body, so the source's
            // CurrentNodeElement and SelectionElements are read before this check runs. The
            // current node is wrapped in a new UABrowseNodeElement, while SelectionElements is
            // handed on as the selection sequence.
            ContractUtils.RequiresNotNull(browseOutputs, "browseOutputs");
        }

        /// <summary>
        /// Private ctor for deserialization
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UABrowseOutputs([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // By the time this check runs, the base Info deserialization constructor has already
            // been given info.
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// Gets a reference to the default state of the object.
        /// </summary>
        [NotNull]
        public static UABrowseOutputs Default
        {
            get
            {
                // Declares a postcondition that the returned object is non-null.
                ContractUtils.EnsuresNotNullResult<UABrowseOutputs>();

                return default(UABrowseOutputs);
            }
        }

        /// <summary>
        /// Gets the default value for the <see cref="CurrentNodeElement"/> property.
        /// </summary>
        [NotNull]
        public static UABrowseNodeElement DefaultCurrentNodeElement
        {
            get
            {
                // Declares a postcondition that the default node element is non-null, which
                // matches the NotNull contract on CurrentNodeElement.
                ContractUtils.EnsuresNotNullResult<UABrowseNodeElement>();

                return default(UABrowseNodeElement);
            }
        }


        #region Equality and Comparison

        /// <summary>
        /// Determines whether two specified instances are equal.
        /// </summary>
        public static bool operator ==([CanBeNull] UABrowseOutputs left, [CanBeNull] UABrowseOutputs right)
        {
            // The static object.Equals returns true for two nulls and false when only one side is
            // null. Otherwise it calls the overriding Equals, so the operators never dereference
            // null.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified instances are not equal.
        /// </summary>
        public static bool operator !=([CanBeNull] UABrowseOutputs left, [CanBeNull] UABrowseOutputs right)
        {
            // Negation of the same null-tolerant comparison, so == and != always give opposite
            // results.
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified System.Object is equal to the current System.Object.
        /// </summary>
        public override bool Equals(object obj)
        {
            // obj is null -> return false.
            if (obj == null)
                return false;

            // Optimization for a common success case.
            if (ReferenceEquals(this, obj))
                return true;

            // If run-time types are not exactly the same, return false.
            if (obj.GetType() != this.GetType())
                return false;

            // Return true if the fields match.
            return Equals((UABrowseOutputs)obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // Both members are non-null by invariant, so neither hash call needs a null guard.
            int hashCode = CurrentNodeElement.GetHashCode();
            // Multiplies by 397 and then XORs in the combined hash of the collection's elements.
            // For example, a current-node hash of 1 and an element hash of 5 give 397 ^ 5 = 392.
            // In an unchecked context the multiplication wraps on overflow.
            hashCode = (hashCode*397) ^ SelectionElements.HashCodeOfElements();
            return hashCode;
        }

        #endregion

        #region Object Model

        /// <summary>
        /// Contains information gathered about the current node.
        /// </summary>
        [Description("Contains information gathered about the current node.")]
        [ValidValues(typeof (UABrowseNodeElement))]
        [ValidValues(@"BriviNex.EasyOpcFactory.UA.Forms.Browsing.UABrowseNodeElementInstances, BriviNex.EasyOpcFactory, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [RefreshProperties(RefreshProperties.All)]
        public UABrowseNodeElement CurrentNodeElement
        {
            // Marks the getter as free of side effects for contract and analysis tools.
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get { return _currentNodeElement; }
            // Rejecting null here keeps the invariant on _currentNodeElement intact.
            set { ContractUtils.RequiresNotNull(value, "value"); _currentNodeElement = value; }
        }

        /// <summary>
        /// Contains information gathered about the selected nodes (for multi-select mode).
        /// </summary>
        [Description("Contains information gathered about the selected nodes (for multi-select mode).")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        [PropertyBehavior(true)]
        public UABrowseNodeElementCollection SelectionElements
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get { return _selectionElements; }
            // Private, so callers outside the class cannot replace the collection. A null value is
            // rejected.
            private set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        /// <summary>
        /// Object model operations.
        /// </summary>
        private void ResetSelectionElements()
        {
            // Found by name through the ComponentModel ResetX convention. It clears the existing
            // collection in place rather than assigning a new one.
            SelectionElements.Clear();
        }

        /// <summary>
        /// Object model operations.
        /// </summary>
        private bool ShouldSerializeCurrentNodeElement()
        {
            // Found by name through the ShouldSerializeX convention. The current node counts as
            // worth persisting only when it differs from DefaultCurrentNodeElement.
            return CurrentNodeElement != DefaultCurrentNodeElement;
        }

        /// <summary>
        /// Object model operations.
        /// </summary>
        private bool ShouldSerializeSelectionElements()
        {
            // An empty selection is not persisted. WriteXmlElement calls this same method, so the
            // designer and XML output agree.
            return SelectionElements.Count != 0;
        }

        #endregion

        #region Serialization
        #pragma warning disable 109,108
        /// <summary>
        /// Serialization/deserialization
        /// </summary>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checks info before the base class writes its own entries into it.
            NoContract.RequiresNotNull(info, "info");

            // The base entries are added first. The two keys below must not repeat any name the
            // base uses, because SerializationInfo.AddValue throws on a duplicate name.
            base.GetObjectData(info, context);

            info.AddValue("CurrentNodeElement", CurrentNodeElement);
            info.AddValue("SelectionElements", SelectionElements);
        }
        #pragma warning restore 109,108
        /// <summary>
        /// Serialization/deserialization
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base part is read first. The order must mirror WriteXmlElement, because the
            // reader only moves forward through the child elements.
            base.ReadXmlElement(reader);

            // Use the following to read the child elements serialized by XmlSerializer.
            CurrentNodeElement = reader.DeserializeWithDefault<UABrowseNodeElement>(
                "CurrentNodeElement", XmlNs, DefaultCurrentNodeElement);

            // SelectionElements may be missing because WriteXmlElement omits an empty selection.
            // In that case the current collection is cleared, so items from before the read do not
            // survive.
            if (reader.IsStartElement("SelectionElements", XmlNs))
                SelectionElements = reader.DeserializeNotNull<UABrowseNodeElementCollection>("SelectionElements", XmlNs);
            else
                SelectionElements.Clear();
        }

        /// <summary>
        /// Serialization/deserialization
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The base part is written first, matching the order in which ReadXmlElement consumes
            // it.
            base.WriteXmlElement(writer);

            // Use the following to write the child elements to be serialized by XmlSerializer.
            writer.SerializeWithDefault("CurrentNodeElement", XmlNs, CurrentNodeElement, DefaultCurrentNodeElement);
            // This is the same non-empty test the designer uses, so an empty collection produces
            // no XML element at all.
            if(ShouldSerializeSelectionElements())
                writer.Serialize("SelectionElements", XmlNs, SelectionElements);
        }
        #endregion

        #region Inherited from general base classes

        /// <summary>
        /// Creates an exact copy of this object.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public override object Clone()
        {
            // Delegates to DeepClone, whose result is declared non-null.
            return DeepClone();
        }

        #endregion

        #region Explicit interface implementation

        #region _UABrowseOutputs Members

        /// <summary>
        /// Gets the string value corresponding to this object.
        /// </summary>
        string _UABrowseOutputs.DisplayString
        {
            // COM clients get the same text that ToString produces.
            get { return ToString(); }
        }

        /// <summary>
        /// Returns object type.
        /// </summary>
        Type _UABrowseOutputs.GetType()
        {
            // Exposes the run-time type to COM through the interface. Because the class is sealed,
            // base.GetType() here always yields UABrowseOutputs.
            return base.GetType();
        }

        #endregion

        #endregion

        #region Internal and private stuff

        // Hidden in the debugger, since the CurrentNodeElement property shows the same value.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UABrowseNodeElement _currentNodeElement;

        // Hidden in the debugger in favour of the SelectionElements property.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UABrowseNodeElementCollection _selectionElements;

        /// <summary>
        /// The XML namespace to use.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                // Declares a postcondition that the namespace passed to every XML read and write
                // is non-null.
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        /// <summary>
        /// Performs a deep copy.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private UABrowseOutputs DeepClone()
        {
            // Declares a postcondition that the copy is non-null, which Clone relies on.
            ContractUtils.EnsuresNotNullResult<UABrowseOutputs>();

            return default(UABrowseOutputs);
        }

        /// <summary>
        /// Invariant
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // Both backing fields must be non-null whenever the invariant is checked. The
            // constructors and setters reject null arguments to uphold this, and Equals and
            // GetHashCode depend on it.
            Contract.Invariant(_currentNodeElement != null);
            Contract.Invariant(_selectionElements != null);
        }

        /// <summary>
        /// Determines whether the specified instance is equal to the current object.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool Equals([NotNull] UABrowseOutputs other)
        {
            // Equals(object) only calls this after ruling out null and a differing run-time type,
            // so the check guards other callers inside the class.
            ContractUtils.RequiresNotNull(other, "other");

            return default(bool);
        }

        #endregion
    }
}
