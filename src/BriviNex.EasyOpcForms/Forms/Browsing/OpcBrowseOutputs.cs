#region Using directives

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
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.Forms.Browsing.ComTypes;
using BriviNex.BaseLib.Contracts;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

#endregion

namespace BriviNex.EasyOpc.Forms.Browsing
{
    /// <summary>
    /// Contains outputs from OPC "Classic" user browsing.
    /// </summary>
    ///
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("C6105D9F-6066-44F3-A72E-A87DB632595A")]
    [ComDefaultInterface(typeof(_OpcBrowseOutputs))]

    [KnownType(typeof(OpcBrowseNodeElement))]
    [KnownType(typeof(OpcBrowseNodeElementCollection))]

    [CLSCompliant(true)]
    [Description("Contains outputs from OPC \"Classic\" user browsing.")]
    [Designable]
    [GeneratedTestCategory("OpcClassic")]
    [Instances(typeof(OpcBrowseOutputs))]
    [Instances("BriviNex.EasyOpcFactory.Forms.Browsing.OpcBrowseOutputsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]

    [InheritTesters(false)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Serializable]
    public sealed class OpcBrowseOutputs : Info, _OpcBrowseOutputs
    {
        #region Public constructors

        /// <summary>
        /// Class constructor.
        /// </summary>
        ///
        public OpcBrowseOutputs()
        : this(DefaultCurrentNodeElement)
        {
        }

        /// <summary>
        /// Constructor that lets you specify values for properties that are required from the outset.
        /// </summary>
        ///
        /// <param name="currentNodeElement">
        /// Value of the <see cref="CurrentNodeElement"/> property.
        /// </param>
        ///
        /// <exception cref="ArgumentNullException">
        /// <paramref name="currentNodeElement"/> is a null reference (<c>Nothing</c> in Microsoft Visual Basic).
        /// </exception>
        ///
        public OpcBrowseOutputs([NotNull] OpcBrowseNodeElement currentNodeElement)
        : this(currentNodeElement, Enumerable.Empty<OpcBrowseNodeElement>())
        {
            ContractUtils.RequiresNotNull(currentNodeElement, nameof(currentNodeElement));
        }

        /// <summary>
        /// Constructor that lets you specify values for properties that are required from the outset.
        /// </summary>
        ///
        /// <param name="currentNodeElement">
        /// Value of the <see cref="CurrentNodeElement"/> property.
        /// </param>
        /// <param name="selectionElements">
        /// Assigns the value of this parameter to the <see cref="SelectionElements"/> property
        /// (copy elements individually).
        /// </param>
        ///
        /// <exception cref="ArgumentNullException">
        /// <paramref name="selectionElements"/> is a null reference (<c>Nothing</c> in Microsoft Visual Basic).
        /// </exception>
        ///
        public OpcBrowseOutputs(
            [NotNull] OpcBrowseNodeElement currentNodeElement,
            [NotNull] IEnumerable<OpcBrowseNodeElement> selectionElements)
        {
            ContractUtils.RequiresNotNull(currentNodeElement, nameof(currentNodeElement));
            ContractUtils.RequiresNotNull(selectionElements, nameof(selectionElements));

            CurrentNodeElement = currentNodeElement;
            // The elements are copied into a collection owned by this instance.
            SelectionElements = new OpcBrowseNodeElementCollection(selectionElements);
        }

        /// <summary>
        /// A copy constructor.
        /// </summary>
        ///
        /// <param name="browseOutputs">
        /// The original.
        /// </param>
        ///
        /// <exception cref="ArgumentNullException">
        /// <paramref name="browseOutputs"/> is a null reference (<c>Nothing</c> in Microsoft Visual Basic).
        /// </exception>
        ///
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public OpcBrowseOutputs([NotNull] OpcBrowseOutputs browseOutputs)
        : this(new OpcBrowseNodeElement(browseOutputs.CurrentNodeElement),
            browseOutputs.SelectionElements)
        {
            // CurrentNodeElement is copied through its own copy constructor, so the new outputs do
            // not share that element with the original.
            ContractUtils.RequiresNotNull(browseOutputs, nameof(browseOutputs));
        }

        /// <summary>
        /// A deserialization constructor.
        /// </summary>
        ///
        /// <param name="info">
        /// A <see cref="SerializationInfo"/> object containing the serialized object data.
        /// </param>
        /// <param name="context">
        /// Contextual information about the source or destination.
        /// </param>
        ///
        /// <exception cref="ArgumentNullException">
        /// <paramref name="info"/> is a null reference (<c>Nothing</c> in Microsoft Visual Basic).
        /// </exception>
        ///
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private OpcBrowseOutputs([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));

            CurrentNodeElement = (OpcBrowseNodeElement) info.GetValue(
                "CurrentNodeElement", typeof(OpcBrowseNodeElement));
            SelectionElements = (OpcBrowseNodeElementCollection) info.GetValue(
                "SelectionElements", typeof(OpcBrowseNodeElementCollection));
        }

        #endregion

        #region Public static properties

        /// <summary>
        /// An instance with default properties.
        /// </summary>
        ///
        [NotNull]
        public static OpcBrowseOutputs Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<OpcBrowseOutputs>();
                return new OpcBrowseOutputs();
            }
        }

        /// <summary>
        /// Default value of the <see cref="CurrentNodeElement"/> property.
        /// </summary>
        ///
        [NotNull]
        public static OpcBrowseNodeElement DefaultCurrentNodeElement
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<OpcBrowseNodeElement>();
                // A fresh instance is built on every call, so no caller can alter a shared
                // default; comparisons with it therefore have to go by value, not by reference.
                return new OpcBrowseNodeElement();
            }
        }

        #endregion

        #region Public static operators

        /// <summary>
        /// Determines whether two specified values are equal.
        /// </summary>
        ///
        /// <param name="left">
        /// The first value to compare.
        /// </param>
        /// <param name="right">
        /// The second value to compare.
        /// </param>
        ///
        /// <returns>
        /// true if the values of <paramref name="left"/> and <paramref name="right"/> are equal;
        /// otherwise, false.
        /// </returns>
        ///
        public static bool operator ==([CanBeNull] OpcBrowseOutputs left, [CanBeNull] OpcBrowseOutputs right)
        {
            // Static object.Equals gives true for two nulls and false for a single null before
            // calling the overridden Equals.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified values are not equal.
        /// </summary>
        ///
        /// <param name="left">
        /// The first value to compare.
        /// </param>
        /// <param name="right">
        /// The second value to compare.
        /// </param>
        ///
        /// <returns>
        /// true if the values of <paramref name="left"/> and <paramref name="right"/> are not equal;
        /// otherwise, false.
        /// </returns>
        ///
        public static bool operator !=([CanBeNull] OpcBrowseOutputs left, [CanBeNull] OpcBrowseOutputs right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Contains information gathered about the current node.
        /// </summary>
        ///
        [Description("Contains information gathered about the current node.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(OpcBrowseNodeElement))]
        [ValidValues("BriviNex.EasyOpcFactory.Forms.Browsing.OpcBrowseNodeElementInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public OpcBrowseNodeElement CurrentNodeElement
        {
            get
            {
                return _currentNodeElement;
            }
            set
            {
                BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(value, nameof(value));
                _currentNodeElement = value;
            }
        }

        /// <summary>
        /// Contains information gathered about the selected nodes (for multi-select mode).
        /// </summary>
        ///
        [Description("Contains information gathered about the selected nodes (for multi-select mode).")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        public OpcBrowseNodeElementCollection SelectionElements
        {
            get
            {
                return _selectionElements;
            }
            private set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                _selectionElements = value;
            }
        }

        #endregion

        #region Overridden methods

        /// <remarks>
        /// Two objects are equal if they have the same values in all their
        /// public properties.
        /// </remarks>
        ///
        public override bool Equals(object obj)
        {
            // A null argument is never equal.
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // Only an exact type match can be equal, which keeps equality symmetric with Info
            // instances.
            if (obj.GetType() != GetType())
                return false;

            return Equals((OpcBrowseOutputs) obj);
        }

        /// <remarks>
        /// The hash code is calculated from the hash codes of all the public
        /// properties (and collection items, where applicable) included in <see cref="object.Equals(object)"/>.
        /// </remarks>
        ///
        public override int GetHashCode()
        {
            unchecked
            {
                // Only members that take part in equality are hashed; CurrentNodeElement is
                // never null, since its setter refuses null.
                int hashCode = CurrentNodeElement.GetHashCode();
                // The collection contributes a hash of its elements rather than of its reference,
                // so two collections with equal contents give equal hashes; the running value is
                // multiplied by 397 and XORed, wrapping on overflow inside unchecked.
                hashCode = (hashCode * 397) ^ SelectionElements.HashCodeOfElements();
                return hashCode;
            }
        }

        #endregion

        #region Public members of Info

        /// <summary>
        /// Returns a deep copy of the <see cref="OpcBrowseOutputs"/> instance.
        /// </summary>
        ///
        /// <returns>
        /// A new deep copy of this instance.
        /// </returns>
        ///
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Adds to the existing <see cref="SerializationInfo"/>, values necessary for serialization
        /// of this object.
        /// </summary>
        ///
        /// <param name="info">
        /// A <see cref="SerializationInfo"/> object containing the serialized object data.
        /// </param>
        /// <param name="context">
        /// Contextual information about the source or destination.
        /// </param>
        ///
        /// <exception cref="ArgumentNullException">
        /// <paramref name="info"/> is a null reference (<c>Nothing</c> in Microsoft Visual Basic).
        /// </exception>
        ///
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));

            // Base values go in first; keys are the property names, so renaming a property changes
            // what is stored.
            base.GetObjectData(info, context);
            info.AddValue(nameof(CurrentNodeElement), CurrentNodeElement);
            info.AddValue(nameof(SelectionElements), SelectionElements);
        }

        #endregion

        #region Public members of _OpcBrowseOutputs

        string _OpcBrowseOutputs.DisplayString => ToString();

        #endregion

        #region Private methods

        /// <remarks>
        /// This is implemented manually because the auto-generated version is not really "deep".
        /// </remarks>
        [NotNull]
        private OpcBrowseOutputs DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<OpcBrowseOutputs>();
            // Each element is cloned separately, so the copy shares no element with the original;
            // ToList runs the Select once, instead of leaving a lazy query that would clone again
            // on every enumeration.
            var result = new OpcBrowseOutputs((OpcBrowseNodeElement) CurrentNodeElement.Clone(),
                SelectionElements.Select(element => (OpcBrowseNodeElement) element.Clone()).ToList());
            return result;
        }

        /// <summary>
        /// Class invariant.
        /// </summary>
        /// <remarks>
        /// ACHTUNG: <see cref="ContractInvariantMethodAttribute"/> is not inherited from its base!
        /// </remarks>
        ///
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Checked by the Code Contracts rewriter at the exit of public members; it must be
            // declared here because the attribute is not inherited.
            Contract.Invariant(_selectionElements != null);
        }

        /// <summary>
        /// Determines whether the specified <see cref="OpcBrowseOutputs"/> instance is equal to this instance.
        /// </summary>
        /// 
        /// <param name="other">
        /// The object to compare with the current instance.
        /// </param>
        ///
        /// <returns>
        /// True if the specified object is equal to the current instance; otherwise, false.
        /// </returns>
        ///
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool Equals([NotNull] OpcBrowseOutputs other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));

            // Base members are compared first, then the current element, then the selection
            // collection through its own Equals.
            return base.Equals(other)
                && CurrentNodeElement.Equals(other.CurrentNodeElement)
                && Equals(SelectionElements, other.SelectionElements);
        }

        /// <summary>
        /// Determines whether the property will be serialized at design-time.
        /// </summary>
        ///
        /// <returns>
        /// True if the property differs from its default value. False otherwise.
        /// </returns>
        ///
        private bool ShouldSerializeCurrentNodeElement()
        {
            // The current element is compared by value with a freshly built default, so an element
            // that only equals the default is not serialized.
            return CurrentNodeElement != DefaultCurrentNodeElement;
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        ///
        private void ResetSelectionElements()
        {
            // The setter is private, so a reset empties the existing collection in place instead
            // of assigning a new one; anything holding the collection sees it cleared.
            SelectionElements.Clear();
        }

        /// <summary>
        /// Determines whether the property will be serialized at design-time.
        /// </summary>
        ///
        /// <returns>
        /// True if the property differs from its default value. False otherwise.
        /// </returns>
        ///
        private bool ShouldSerializeSelectionElements()
        {
            // An empty selection counts as the default, so only a non-empty collection is written
            // at design time.
            return SelectionElements.Count != 0;
        }

        #endregion

        #region COM-visible "extended-interface" prototypes
        #pragma warning disable 419
        // ReSharper disable UnusedParameter.Global
        // ReSharper disable MemberCanBeMadeStatic.Local
        // ReSharper disable MemberCanBePrivate.Global

        Type _OpcBrowseOutputs.GetType()
        {
            // Lets COM clients obtain the runtime type, which object.GetType does not offer
            // through the interface.
            return base.GetType();
        }

        // ReSharper restore MemberCanBePrivate.Global
        // ReSharper restore MemberCanBeMadeStatic.Local
        // ReSharper restore UnusedParameter.Global
        #pragma warning restore 419
        #endregion COM-visible "extended-interface" prototypes

        #region Private data members

        // ReSharper disable once PrivateFieldCanBeConvertedToLocalVariable
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private OpcBrowseNodeElementCollection _selectionElements;

        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private OpcBrowseNodeElement _currentNodeElement;

        #endregion
    }
}
