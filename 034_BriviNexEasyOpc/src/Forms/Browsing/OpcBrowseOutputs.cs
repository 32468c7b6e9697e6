/*
 * Carries the result of an OPC Classic browse: one current node element and a collection of
 * selected node elements. The public constructors all funnel into one constructor that builds a
 * new collection owned by the instance and puts a new element, made from each incoming one, into
 * it. The current element is stored as given, except in the copy constructor, which copies it
 * first. Equality and hashing use only these two members, not the inherited Info state. Binary
 * serialization writes both under fixed keys that the private deserialization constructor reads
 * back, and the ShouldSerialize and Reset methods serve designer serialization.
 */
namespace BriviNex.EasyOpc.Forms.Browsing
{
    #region Using Directives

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
    using JetBrains.Annotations;
    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Forms.Browsing;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Threading;

    #endregion

    /// <summary>
    /// <para>Contains outputs from OPC "Classic" user browsing.</para>
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Description("Contains outputs from OPC \"Classic\" user browsing.")]
    [ComDefaultInterface(typeof(_OpcBrowseOutputs))]
    [Designable]
    [Guid("C6105D9F-6066-44F3-A72E-A87DB632595A")]
    [InheritTesters(false)]
    [Instances("BriviNex.EasyOpcClassicFactory.Forms.Browsing.OpcBrowseOutputsInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(OpcBrowseOutputs))]
    [KnownType(typeof(OpcBrowseNodeElement))]
    [KnownType(typeof(OpcBrowseNodeElementCollection))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public sealed class OpcBrowseOutputs : Info, _OpcBrowseOutputs, ICloneable

    {
        #region Field definitions

        // Assigned in every constructor; the invariant below requires it to be non-null, and the
        // members that call Clear, Count and SequenceEqual on it rely on that.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private OpcBrowseNodeElementCollection _selectionElements;

        // Non-null after construction, because every constructor assigns it through the
        // null-checking CurrentNodeElement setter.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OpcBrowseNodeElement _currentNodeElement;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="OpcBrowseOutputs" /> class.
        /// </summary>
        public OpcBrowseOutputs()
            : this(DefaultCurrentNodeElement)
        {
        }

        /// <summary>
        /// Initializes a new instance
        /// of the <see cref="OpcBrowseOutputs" /> class.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="currentNodeElement" /> is <b>null</b>.</exception>
        public OpcBrowseOutputs([NotNull] OpcBrowseNodeElement currentNodeElement)
            : this(currentNodeElement, Enumerable.Empty<OpcBrowseNodeElement>())
        {
            // The chained constructor has already run and made the same null check before this
            // line.
            ContractUtils.RequiresNotNull(currentNodeElement, "currentNodeElement");
        }

        /// <summary>
        /// Initializes a new instance
        /// of the <see cref="OpcBrowseOutputs" /> class.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="currentNodeElement"/> is <b>null</b>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="selectionElements"/> is <b>null</b>.</exception>
        public OpcBrowseOutputs([NotNull] OpcBrowseNodeElement currentNodeElement,
            [NotNull] IEnumerable<OpcBrowseNodeElement> selectionElements)
        {
            // Both checks run before any state is set.
            ContractUtils.RequiresNotNull(currentNodeElement, "currentNodeElement");
            ContractUtils.RequiresNotNull(selectionElements, "selectionElements");

            // Stored as given, not copied, so the caller and the new instance share this element.
            CurrentNodeElement = currentNodeElement;
            _selectionElements = new OpcBrowseNodeElementCollection();
            // The sequence is enumerated once. Each element is passed to the OpcBrowseNodeElement
            // constructor and the new object is stored, so the collection never holds the caller's
            // element instances; an empty sequence gives an empty collection.
            foreach (OpcBrowseNodeElement element in selectionElements)
                _selectionElements.Add(new OpcBrowseNodeElement(element));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OpcBrowseOutputs" /> class
        /// based on another one.
        /// </summary>
        /// <param name="browseOutputs">An instance of the <see cref="OpcBrowseOutputs"/> class to use as a source of properties.</param>
        /// <exception cref="ArgumentNullException"><paramref name="browseOutputs" /> is <b>null</b>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public OpcBrowseOutputs([NotNull] OpcBrowseOutputs browseOutputs)
            : this(new OpcBrowseNodeElement(browseOutputs.CurrentNodeElement), browseOutputs.SelectionElements)
        {
            ContractUtils.RequiresNotNull(browseOutputs, "browseOutputs");
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <exception cref="System.ArgumentNullException"><paramref name="info" /> is <b>null</b>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private OpcBrowseOutputs([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            // Reads the keys written by GetObjectData. The current element goes through its
            // null-checking setter, while the collection is assigned straight to the field.
            CurrentNodeElement = (OpcBrowseNodeElement)info.GetValue("CurrentNodeElement", typeof(OpcBrowseNodeElement));
            _selectionElements = (OpcBrowseNodeElementCollection)info.GetValue("SelectionElements", typeof(OpcBrowseNodeElementCollection));
        }

        #endregion

        #region Invariants

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Code Contracts checks that the selection collection is never null after any public
            // member.
            Contract.Invariant(_selectionElements != null);
        }

        #endregion

        #region Public

        #region Public Static Properties

        /// <summary>
        /// Default instance of the <see cref="OpcBrowseOutputs"/> class.
        /// </summary>
        [NotNull]
        public static OpcBrowseOutputs Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<OpcBrowseOutputs>();
                // Returns a new instance on each access, with a default current element and an
                // empty selection.
                return new OpcBrowseOutputs();
            }
        }

        /// <summary>
        /// Gets the default value of the <see cref="CurrentNodeElement"/> property.
        /// </summary>
        [NotNull]
        public static OpcBrowseNodeElement DefaultCurrentNodeElement
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<OpcBrowseNodeElement>();
                // Built fresh on each access with OpcElementType.None and a null second argument,
                // so no caller can alter a shared default.
                return new OpcBrowseNodeElement(OpcElementType.None, null);
            }
        }

        #endregion

        #region Public Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] OpcBrowseOutputs left, [CanBeNull] OpcBrowseOutputs right)
        {
            // Static object.Equals handles the cases where both sides are null, one side is null,
            // or both are the same reference, and otherwise calls the Equals(object) override.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] OpcBrowseOutputs left, [CanBeNull] OpcBrowseOutputs right)
        {
            // Negation of the same check, so == and != always agree.
            return false == Equals(left, right);
        }

        #endregion Public Operators

        #region Public Properties

        private bool ShouldSerializeCurrentNodeElement()
        {
            // The component model finds this method by name. It returns true when the current
            // element differs, by the != of OpcBrowseNodeElement, from a freshly built default.
            return CurrentNodeElement != DefaultCurrentNodeElement;
        }

        /// <summary>
        /// Gets and sets the object that contains information about the current node.
        /// </summary>
        /// <exception cref="ArgumentNullException">The property value given is <b>null</b>.</exception>
        [RefreshProperties(RefreshProperties.All)]
        [Description("Contains information gathered about the current node.")]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [ValidValues("BriviNex.EasyOpcClassicFactory.Forms.Browsing.OpcBrowseNodeElementInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(OpcBrowseNodeElement))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public OpcBrowseNodeElement CurrentNodeElement
        {
            get
            {
                return _currentNodeElement;
            }

            set
            {
                // Rejects null so the field stays non-null; the value is stored without copying.
                ContractUtils.RequiresNotNull(value, "value");
                _currentNodeElement = value;
            }
        }

        private void ResetSelectionElements()
        {
            // The designer Reset pattern; it empties the existing collection in place rather than
            // replacing it.
            SelectionElements.Clear();
        }

        private bool ShouldSerializeSelectionElements()
        {
            // The collection is serialized only when at least one element is selected.
            return SelectionElements.Count > 0;
        }

        /// <summary>
        /// Gets the collection of selected nodes (in the multi-select mode).
        /// </summary>
        [Description("Contains information gathered about the selected nodes (for multi-select mode).")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        public OpcBrowseNodeElementCollection SelectionElements
        {
            get
            {
                // Returns the live collection, so edits made by callers change this instance's
                // selection, its equality and its hash.
                return _selectionElements;
            }

            // ReSharper disable once ValueParameterNotUsed
            private set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Two instances are equal if their property values are equal.
        /// </summary>
        /// <param name="obj">The <see cref="Object">Object</see> to compare against.</param>
        public override bool Equals(object obj)
        {
            // Rejects null, short-cuts identical references and requires the exact runtime type,
            // so the cast in the typed comparison cannot fail.
            if (null == obj)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((OpcBrowseOutputs) obj);
        }

        /// <summary>
        /// The hash code.
        /// </summary>
        public override int GetHashCode()
        {
            // Multiplies the current element's hash by 397 and XORs it with a hash over the
            // collection's elements. For hashes 5 and 3 this gives 5*397 = 1985, then 1985 ^ 3 =
            // 1986. Because the collection is mutable, the hash changes whenever the selection
            // changes.
            int result = CurrentNodeElement.GetHashCode();
            result = (result*397) ^ SelectionElements.HashCodeOfElements();
            return result;
        }

        string _OpcBrowseOutputs.DisplayString
        {
            get
            {
                // This class does not override ToString, so COM clients get the text of the
                // inherited implementation.
                return ToString();
            }
        }

        /// <summary>
        /// Clone function.
        /// </summary>
        [NotNull]
        OpcBrowseOutputs Clone()
        {
            ContractUtils.EnsuresNotNullResult<OpcBrowseOutputs>();
            // Copy constructor used here because it performs deep copies.
            return new OpcBrowseOutputs(this);
        }

        object ICloneable.Clone()
        {
            // The ICloneable entry point to the private typed Clone, which copies through the copy
            // constructor rather than MemberwiseClone.
            return Clone();
        }

        #region GetObjectData method

        /// <summary>
        /// Deserialization and serialization support.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="info" /> is <b>null</b>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            // Base data is written first, then both members under the keys the deserialization
            // constructor reads.
            base.GetObjectData(info, context);
            info.AddValue("CurrentNodeElement", CurrentNodeElement);
            info.AddValue("SelectionElements", SelectionElements);
        }

        #endregion

        #endregion

        #endregion

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        bool Equals([NotNull] OpcBrowseOutputs other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            // Compares the current elements with Equals and the selections in order with
            // SequenceEqual, so the same elements in a different order are not equal. Inherited
            // Info state is not compared.
            return CurrentNodeElement.Equals(other.CurrentNodeElement) && SelectionElements.SequenceEqual(other.SelectionElements);
        }

        Type _OpcBrowseOutputs.GetType()
        {
            // Implements the interface's GetType by returning this object's runtime type.
            return GetType();
        }
    }
}
