/*
 * Holds the state passed to and from a UA browsing dialog: one current node descriptor and a
 * collection of selection descriptors, and turns changes in either into this object's own events.
 * The current descriptor's setter moves a PropertyChanged subscription, so edits inside the held
 * descriptor also raise CurrentNodeDescriptorChanged, while a CollectionChanged handler on the
 * collection raises SelectionDescriptorsChanged. Every constructor path ends by attaching that
 * collection handler, and the XML reader detaches and reattaches it when it swaps the collection.
 * Equality compares the current descriptor and the selection in order, and cloning goes through
 * the copy constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    /// <summary>
    /// Contains inputs/outputs to/from OPC-UA user browsing.
    /// </summary>
    [ComVisible(true)]
    [Guid("47D08B9F-F958-4DBA-B70F-F7BCCAF0EA7A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UABrowseInputsOutputs))]
    [DisplayName("OPC-UA Browse Inputs/Outputs")]
    [Description("Contains inputs/outputs to/from OPC-UA user browsing.")]
    [Designable]
    [GeneratedTestCategory("OpcUA")]
    [Instances("BriviNex.EasyOpcFactory.UA.Forms.Browsing.UABrowseInputsOutputsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(UABrowseInputsOutputs))]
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
    [Serializable]
    [CLSCompliant(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class UABrowseInputsOutputs : Info, _UABrowseInputsOutputs
    {
        #region Constructors

        // Chains through the single-descriptor constructor, so the instance starts with a freshly
        // created default descriptor and an empty selection.
        public UABrowseInputsOutputs()
            : this(DefaultCurrentNodeDescriptor)
        {
        }


        // Copy constructor: the current descriptor is passed to a new UABrowseNodeDescriptor, and
        // the selection goes to the main constructor, which builds a new collection from it. C#
        // evaluates arguments left to right, so the null check in the first argument runs before
        // the second argument dereferences browseInputsOutputs.
        [SuppressMessage("ReSharper", "PossiblyImpureMethodCallOnReadonlyVariable")]
        [SuppressMessage("ReSharper", "RedundantNameQualifier")]
        public UABrowseInputsOutputs([NotNull] UABrowseInputsOutputs browseInputsOutputs)
            : this(new UABrowseNodeDescriptor(Always.PassThroughNonNull(browseInputsOutputs, nameof(browseInputsOutputs)).CurrentNodeDescriptor),
                browseInputsOutputs.SelectionDescriptors)
        {
        }



        // Array.Empty gives an empty selection, so only the current descriptor is set.
        public UABrowseInputsOutputs([NotNull] UABrowseNodeDescriptor currentNodeDescriptor)
            : this(Always.PassThroughNonNull(currentNodeDescriptor, nameof(currentNodeDescriptor)),
                Array.Empty<UABrowseNodeDescriptor>())
        {
        }


        // Main constructor. The given current descriptor object is stored itself, while each
        // selection element is passed to the UABrowseNodeDescriptor constructor and the new
        // objects are placed in a new collection built from a list. The caller's sequence is
        // enumerated once, here.
        [SuppressMessage("ReSharper", "PossiblyImpureMethodCallOnReadonlyVariable")]
        [SuppressMessage("ReSharper", "RedundantNameQualifier")]
        public UABrowseInputsOutputs([NotNull] UABrowseNodeDescriptor currentNodeDescriptor,
            [NotNull] IEnumerable<UABrowseNodeDescriptor> selectionDescriptors)
        {
            Always.RequiresNotNull(currentNodeDescriptor, nameof(currentNodeDescriptor));
            Always.RequiresNotNull(selectionDescriptors, nameof(selectionDescriptors));

            // Goes through the setter so it subscribes to the descriptor's PropertyChanged. The
            // backing field is still null here, so the unsubscribe step is skipped, and the change
            // event has no subscribers yet.
            CurrentNodeDescriptor = currentNodeDescriptor;
            SelectionDescriptors =
                new UABrowseNodeDescriptorCollection(selectionDescriptors.Select(descriptor =>
                    new UABrowseNodeDescriptor(descriptor)).ToList());

            // Attached only after the collection is filled, so building the initial selection
            // raises no SelectionDescriptorsChanged.
            SelectionDescriptors.CollectionChanged += SelectionDescriptorsOnCollectionChanged;
        }


        // Binary deserialization constructor, reading the two values GetObjectData stores under
        // the same names. Both events are marked NonSerialized, so the collection handler must be
        // attached again here.
        private UABrowseInputsOutputs([NotNull] SerializationInfo info,
            StreamingContext context) : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // Assigned through the setter, which hooks the deserialized descriptor's
            // PropertyChanged.
            CurrentNodeDescriptor = info.GetObjectNotNull<UABrowseNodeDescriptor>(nameof(CurrentNodeDescriptor));
            SelectionDescriptors =
                info.GetObjectNotNull<UABrowseNodeDescriptorCollection>(nameof(SelectionDescriptors));
            SelectionDescriptors.CollectionChanged += SelectionDescriptorsOnCollectionChanged;
        }
        #endregion

        #region Default

        // Returns a new instance on every read, so callers can change it without affecting any
        // other caller.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UABrowseInputsOutputs Default => new UABrowseInputsOutputs();

        #endregion

        #region DefaultCurrentNodeDescriptor

        // Also creates a new descriptor on every read; ResetCurrentNodeDescriptor and the XML
        // reader assign this fresh object.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UABrowseNodeDescriptor DefaultCurrentNodeDescriptor => new UABrowseNodeDescriptor();

        #endregion

        #region Operators

        // Static object.Equals returns true for two nulls or the same reference and false when
        // only one side is null. Otherwise it calls the Equals(object) override.
        public static bool operator ==([CanBeNull] UABrowseInputsOutputs left, [CanBeNull] UABrowseInputsOutputs right)
        {
            // ReSharper disable once PossibleUnintendedReferenceComparison
            return Equals(left, right);
        }


        public static bool operator !=([CanBeNull] UABrowseInputsOutputs left, [CanBeNull] UABrowseInputsOutputs right)
        {
            // ReSharper disable once PossibleUnintendedReferenceComparison
            return !Equals(left, right);
        }
        #endregion

        #region Public Properties

        // Never null: the setter rejects null, and every constructor assigns a value.
        [Description("Contain information necessary to identify the current node.")]
        [DisplayName("Current Node Descriptor")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Forms.Browsing.UABrowseNodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UABrowseNodeDescriptor))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UABrowseNodeDescriptor CurrentNodeDescriptor
        {
            get { return _currentNodeDescriptor; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                // Assigning a descriptor that == reports as equal to the held one changes nothing
                // and raises no event.
                if (value == _currentNodeDescriptor) return;
                // Unhooks the previous descriptor so its later edits no longer raise events here.
                // The null check covers the first assignment made from a constructor.
                if (_currentNodeDescriptor != null)
                    _currentNodeDescriptor.PropertyChanged -= CurrentNodeDescriptorOnPropertyChanged;
                _currentNodeDescriptor = value;
                _currentNodeDescriptor.PropertyChanged += CurrentNodeDescriptorOnPropertyChanged;
                // Raised when the descriptor is replaced. Edits inside the held descriptor raise
                // the same event through CurrentNodeDescriptorOnPropertyChanged.
                OnCurrentNodeDescriptorChanged();
            }
        }


        /// <summary>
        /// Contain information that identifies the selected nodes (for multi-select mode).
        /// </summary>
        [Description("Contain information that identifies the selected nodes (for multi-select mode).")]
        [DisplayName("Selection Descriptors")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UABrowseNodeDescriptorCollection SelectionDescriptors
        {
            get { return _selectionDescriptors; }
            // The setter does not touch the CollectionChanged subscription. Its callers, the
            // constructors and ReadXmlElement, detach and attach the handler themselves.
            private set { _selectionDescriptors = value; }
        }


        #endregion


        #region Public Methods

        #region Overrides

        public override bool Equals(object obj)
        {
            // A null argument or one of another exact runtime type is never equal. Identical
            // references short-circuit to true.
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((UABrowseInputsOutputs) obj);
        }


        public override int GetHashCode()
        {
            unchecked
            {
                // Mixes the same two parts that Equals compares: the descriptor hash times 397,
                // XORed with the element hash of the selection. The unchecked block lets the
                // multiplication wrap on overflow instead of throwing.
                return (CurrentNodeDescriptor.GetHashCode() * 397) ^ SelectionDescriptors.HashCodeOfElements();
            }
        }
        #endregion

        #endregion


        #region Events

        /// <summary>
        /// Occurs when the current node descriptor has changed.
        /// </summary>
        [Description("Occurs when the current node descriptor has changed.")]
        [DisplayName("Current Node Descriptor Changed")]
        [field: NonSerialized]
        public event EventHandler CurrentNodeDescriptorChanged;


        /// <summary>
        /// Occurs when the selected set descriptors has changed.
        /// </summary>
        [Description("Occurs when the selected set descriptors has changed.")]
        [DisplayName("Selection Descriptors Changed")]
        [field: NonSerialized]
        public event EventHandler SelectionDescriptorsChanged;

        #endregion

        #region Interfaces

        #region ICloneable Members

        public override object Clone()
        {
            // Uses the copy constructor rather than a memberwise copy, so the clone gets its own
            // collection and its own event subscriptions.
            return DeepClone();
        }

        #endregion

        #endregion

        #region GetObjectData

        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // These keys must match the names read by the deserialization constructor, where
            // nameof yields the same strings.
            info.AddValue("CurrentNodeDescriptor", CurrentNodeDescriptor);
            info.AddValue("SelectionDescriptors", SelectionDescriptors);
        }

        #endregion


        #region ComTypes._UABrowseInputsOutputs

        // COM callers get the same text as ToString.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UABrowseInputsOutputs.DisplayString => ToString();


        Type _UABrowseInputsOutputs.GetType()
        {
            // Exposes the runtime type to COM through the inherited object.GetType.
            return base.GetType();
        }
        #endregion

        #region XML Serialization

        protected override void ReadXmlElement(XmlReader reader)
        {
            // Base content is read first, then this type's elements in the order WriteXmlElement
            // writes them.
            base.ReadXmlElement(reader);
            // A missing element means the default descriptor. The assignment goes through the
            // setter, so the PropertyChanged subscription moves to the new object.
            CurrentNodeDescriptor = reader.DeserializeWithDefault<UABrowseNodeDescriptor>("CurrentNodeDescriptor",
                XmlNs, DefaultCurrentNodeDescriptor);
            if (reader.IsStartElement("SelectionDescriptors", XmlNs))
            {
                // The old collection is unhooked before it is replaced, so it no longer raises
                // events here. Replacing the collection does not itself raise
                // SelectionDescriptorsChanged.
                SelectionDescriptors.CollectionChanged -= SelectionDescriptorsOnCollectionChanged;
                SelectionDescriptors =
                    reader.DeserializeNotNull<UABrowseNodeDescriptorCollection>("SelectionDescriptors", XmlNs);
                SelectionDescriptors.CollectionChanged += SelectionDescriptorsOnCollectionChanged;
            }
            else
                SelectionDescriptors.Clear();
        }


        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            writer.SerializeWithDefault("CurrentNodeDescriptor", XmlNs, CurrentNodeDescriptor,
                DefaultCurrentNodeDescriptor);
            // Writes only a non-empty selection, which matches the reader's Clear branch.
            if (ShouldSerializeSelectionDescriptors())
                writer.Serialize("SelectionDescriptors", XmlNs, SelectionDescriptors);
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => this.DataContractStaticNamespace();

        #endregion

        #region Private Methods

        [NotNull]
        private UABrowseInputsOutputs DeepClone()
        {
            // The copy constructor copies the current descriptor and rebuilds the selection
            // collection.
            return new UABrowseInputsOutputs(this);
        }


        private void CurrentNodeDescriptorOnPropertyChanged([NotNull] object sender,
            [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Any property change of the held descriptor is forwarded as
            // CurrentNodeDescriptorChanged. Which property changed is not passed on.
            OnCurrentNodeDescriptorChanged();
        }


        // Does this type of object consider itself equal to another value?
        private bool Equals([NotNull] UABrowseInputsOutputs other)
        {
            // SequenceEqual depends on order, so the same descriptors in a different order make
            // the two objects unequal. The caller has already excluded null and other types.
            return CurrentNodeDescriptor.Equals(other.CurrentNodeDescriptor) &&
                   SelectionDescriptors.SequenceEqual(other.SelectionDescriptors);
        }


        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }


        // Raise the CurrentNodeDescriptorChanged event
        private void OnCurrentNodeDescriptorChanged()
        {
            // With no subscribers the null-conditional call does nothing. The args are
            // EventArgs.Empty, so handlers must read the property to learn the new state.
            CurrentNodeDescriptorChanged?.Invoke(this, EventArgs.Empty);
        }


        // Raise the SelectionDescriptorsChanged event
        private void OnSelectionDescriptorsChanged()
        {
            SelectionDescriptorsChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region CurrentNodeDescriptor

        // Non-null once construction finishes. It is only reassigned through the
        // CurrentNodeDescriptor setter, which keeps the PropertyChanged subscription on whichever
        // object is stored here.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UABrowseNodeDescriptor _currentNodeDescriptor;


        private void ResetCurrentNodeDescriptor()
        {
            // Follows the designer ResetX naming convention. Going through the setter raises
            // CurrentNodeDescriptorChanged unless == reports the default as equal to the held
            // descriptor.
            CurrentNodeDescriptor = DefaultCurrentNodeDescriptor;
        }


        private bool ShouldSerializeCurrentNodeDescriptor()
        {
            // Follows the ShouldSerializeX designer convention. It compares with the != operator
            // against a freshly created default descriptor.
            return CurrentNodeDescriptor != DefaultCurrentNodeDescriptor;
        }


        #endregion

        #region SelectionDescriptors

        // Holds the collection that the CollectionChanged handler is attached to. It is only
        // replaced by the constructors and ReadXmlElement.
        [NotNull]
        [ItemNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UABrowseNodeDescriptorCollection _selectionDescriptors;


        private void ResetSelectionDescriptors()
        {
            // Clears in place, so the same collection instance and its handler stay attached.
            SelectionDescriptors.Clear();
        }


        private bool ShouldSerializeSelectionDescriptors()
        {
            // A selection counts as worth serializing only when it has at least one element.
            return SelectionDescriptors.Count != 0;
        }


        private void SelectionDescriptorsOnCollectionChanged([NotNull] object sender,
            [NotNull] NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Every kind of collection change, such as an add, remove or clear, is forwarded as
            // the same SelectionDescriptorsChanged event without detail.
            OnSelectionDescriptorsChanged();
        }

        #endregion
    }
}
