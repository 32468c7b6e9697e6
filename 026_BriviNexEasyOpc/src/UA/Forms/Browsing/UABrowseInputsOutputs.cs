namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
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
    using BriviNex.BaseLib.Collections.Generic;
    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.ComponentModel;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Utilities;
    using BriviNex.BaseLib.Xml;
    using BriviNex.EasyOpc.UA.Browsing;
    using BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes;


    /////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Contains inputs/outputs to/from OPC-UA user browsing.
    /// </summary>
    [Serializable]
    [ComDefaultInterface(typeof(_UABrowseInputsOutputs))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("47D08B9F-F958-4DBA-B70F-F7BCCAF0EA7A")]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Instances("BriviNex.EasyOpcFactory.UA.Forms.Browsing.UABrowseInputsOutputsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UABrowseInputsOutputs))]
    [GeneratedTestCategory("OpcUA")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains inputs/outputs to/from OPC-UA user browsing.")]
    [Designable]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public sealed class UABrowseInputsOutputs : Info, _UABrowseInputsOutputs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UABrowseInputsOutputs()
            : this(DefaultCurrentNodeDescriptor)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="browseInputsOutputs">
        /// Object whose property values will be assigned to respective properties of this instance.
        /// Must not be a null reference (<c>Nothing</c> in Visual Basic).
        /// </param>
        /// <example>
        /// Copy constructor.
        /// </example>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UABrowseInputsOutputs([NotNull] UABrowseInputsOutputs browseInputsOutputs)
            : this(
                new UABrowseNodeDescriptor(browseInputsOutputs.CurrentNodeDescriptor),
                browseInputsOutputs.SelectionDescriptors
                )
        {
            // The chained constructor reads the argument's properties before this check runs.
            ContractUtils.RequiresNotNull(browseInputsOutputs, nameof(browseInputsOutputs));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="currentNodeDescriptor">
        /// Initializes the <see cref="BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes._UABrowseInputsOutputs.CurrentNodeDescriptor"/> property.
        /// Must not be a null reference.
        /// </param>
        public UABrowseInputsOutputs([NotNull] UABrowseNodeDescriptor currentNodeDescriptor)
            : this(currentNodeDescriptor, Enumerable.Empty<UABrowseNodeDescriptor>())
        {
            // Repeats the non-null requirement that the two-argument constructor also checks.
            ContractUtils.RequiresNotNull(currentNodeDescriptor, nameof(currentNodeDescriptor));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="currentNodeDescriptor">
        /// Initializes the <see cref="BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes._UABrowseInputsOutputs.CurrentNodeDescriptor"/> property.
        /// Must not be a null reference.
        /// </param>
        /// <param name="selectionDescriptors">
        /// Initializes the <see cref="SelectionDescriptors"/> property.
        /// Must not be a null reference.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UABrowseInputsOutputs(
            [NotNull] UABrowseNodeDescriptor currentNodeDescriptor,
            [NotNull] IEnumerable<UABrowseNodeDescriptor> selectionDescriptors)
        {
            // Both arguments must be non-null to keep the object invariant that neither backing
            // field is ever null.
            ContractUtils.RequiresNotNull(currentNodeDescriptor, nameof(currentNodeDescriptor));
            ContractUtils.RequiresNotNull(selectionDescriptors, nameof(selectionDescriptors));
        }

        /// <summary>
        /// Constructor for deserialization.
        /// </summary>
        /// <param name="info">
        /// Serialization information.
        /// Must not be a null reference (<c>Nothing</c> in Visual Basic).
        /// </param>
        /// <param name="context">
        /// Streaming context.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private UABrowseInputsOutputs([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base class restores its own state from the serialization info passed on to it.
            ContractUtils.RequiresNotNull(info, nameof(info));
        }

        /// <summary>
        /// Default value for the entire instance.
        /// </summary>
        [NotNull]
        public static UABrowseInputsOutputs Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowseInputsOutputs>();
                return default;
            }
        }

        /// <summary>
        /// Default value for the current node descriptor.
        /// </summary>
        [NotNull]
        public static UABrowseNodeDescriptor DefaultCurrentNodeDescriptor
        {
            get
            {
                // Non-null is promised because ResetCurrentNodeDescriptor and XML reading assign
                // this value to a property that rejects null.
                ContractUtils.EnsuresNotNullResult<UABrowseNodeDescriptor>();
                return default;
            }
        }

        /// <summary>
        /// Equality operator that uses custom comparison (not the default reference comparison).
        /// </summary>
        /// <returns>
        /// <c>true</c> if left and right operands are equal, <c>false</c> otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] UABrowseInputsOutputs left, [CanBeNull] UABrowseInputsOutputs right)
        {
            // Uses the static object.Equals, so null operands are handled before the virtual
            // Equals is reached.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator that uses custom comparison (not the default reference comparison).
        /// </summary>
        /// <returns>
        /// <c>true</c> if left and right operands are not equal, <c>false</c> otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] UABrowseInputsOutputs left, [CanBeNull] UABrowseInputsOutputs right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Occurs when the current node descriptor has changed.
        /// </summary>
        [Description("Occurs when the current node descriptor has changed.")]
        [field: NonSerialized]
        public event EventHandler CurrentNodeDescriptorChanged;

        /// <summary>
        /// Occurs when the selected set descriptors has changed.
        /// </summary>
        [Description("Occurs when the selected set descriptors has changed.")]
        [field: NonSerialized]
        public event EventHandler SelectionDescriptorsChanged;

        // Hidden from the debugger so the property, not the raw field, is what shows while
        // debugging.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UABrowseNodeDescriptor _currentNodeDescriptor;

        /// <summary>
        /// Contain information necessary to identify the current node.
        /// </summary>
        /// <example>
        /// Can only be set to a non-null reference.
        /// </example>
        [Description("Contain information necessary to identify the current node.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Forms.Browsing.UABrowseNodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(UABrowseNodeDescriptor))]
        [PropertyBehavior(true)]
        public UABrowseNodeDescriptor CurrentNodeDescriptor
        {
            get { return _currentNodeDescriptor; }
            set
            {
                // An equal value is ignored, so the handler is not detached and reattached and no
                // change event is raised.
                if (value == _currentNodeDescriptor)
                    return;

                // The field is still null the first time the property is set, so unsubscribing is
                // skipped then; otherwise the old descriptor would keep a handler that points back
                // at this instance.
                if (ObjectUtilities.IsNotNull(_currentNodeDescriptor))
                    _currentNodeDescriptor.PropertyChanged -= CurrentNodeDescriptorOnPropertyChanged;

                _currentNodeDescriptor = value;
                // Dereferences the new value without a check, so a null value throws here after
                // the field has already been overwritten.
                _currentNodeDescriptor.PropertyChanged += CurrentNodeDescriptorOnPropertyChanged;
                // Raised only after the new value is stored and subscribed, so handlers see the
                // new descriptor.
                OnCurrentNodeDescriptorChanged();
            }
        }

        private void CurrentNodeDescriptorOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, nameof(propertyChangedEventArgs));
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UABrowseNodeDescriptorCollection _selectionDescriptors;

        /// <summary>
        /// Contain information that identifies the selected nodes (for multi-select mode).
        /// </summary>
        /// <example>
        /// Can only be set to a non-null reference.
        /// </example>
        [Description("Contain information that identifies the selected nodes (for multi-select mode).")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UABrowseNodeDescriptorCollection SelectionDescriptors
        {
            // Callers get the live collection, so changes made to it act on this instance
            // directly.
            get { return _selectionDescriptors; }
            private set
            {
                // Null is rejected to keep the invariant that the backing collection always
                // exists.
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Compares the instance to another object, using custom method.
        /// </summary>
        /// <param name="obj">
        /// The other object to compare to.
        /// </param>
        /// <returns>
        /// True when the objects are equal, false when not.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Null is never equal to an existing instance.
            if (ReferenceEquals(obj, null))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact type comparison; the class is sealed, so this only rejects objects of other
            // types.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UABrowseInputsOutputs)obj);
        }

        /// <summary>
        /// A hash code that uses custom method.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes the same two parts that define this object's state.
                int result = CurrentNodeDescriptor.GetHashCode();
                // The multiply by 397 and XOR make the two parts order-sensitive, and unchecked
                // lets the product wrap instead of throwing. For example, hashes 2 and 5 give
                // 2*397 = 794, and 794 ^ 5 = 799.
                result = (result * 397) ^ SelectionDescriptors.HashCodeOfElements();
                return result;
            }
        }

        /// <summary>
        /// Compares the instance to another instance of the same type, using custom comparison.
        /// </summary>
        /// <param name="other">
        /// The other instance to compare to.
        /// </param>
        /// <returns>
        /// True when the instances are equal, false when not.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool Equals([NotNull] UABrowseInputsOutputs other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            return default;
        }

        /// <summary>
        /// Clones the instance. Should be used in all cases.
        /// </summary>
        /// <returns>
        /// The cloned instance.
        /// </returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public override object Clone()
        {
            // Clone hands back a deep copy, so the clone and the original do not share descriptor
            // objects.
            return DeepClone();
        }

        /// <summary>
        /// Populates the specified serialization info with the data needed to serialize this instance.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination (see <see cref="StreamingContext"/>) for this serialization.
        /// </param>
        [SecurityCritical]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checked before the base call because the base and the lines below write into info.
            NoContract.RequiresNotNull(info, nameof(info));
            // Base data is written first, matching the deserialization constructor, which lets the
            // base restore from the same info.
            base.GetObjectData(info, context);
            // Entry names come from nameof, so renaming a property changes the key and breaks
            // reading of streams written earlier.
            info.AddValue(nameof(CurrentNodeDescriptor), CurrentNodeDescriptor);
            info.AddValue(nameof(SelectionDescriptors), SelectionDescriptors);
        }

        string _UABrowseInputsOutputs.DisplayString
        {
            // Exposes ToString to COM clients through a property.
            get { return ToString(); }
        }


        // ====================================================================================================

        /// <summary><see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(XmlReader)"/> implementation.</summary>
        /// <param name="reader">The reader.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Base elements are read first because the XML order must mirror WriteXmlElement.
            base.ReadXmlElement(reader);
            // A missing element yields the default descriptor, which is the counterpart of the
            // writer omitting a value equal to that default.
            CurrentNodeDescriptor = reader.DeserializeWithDefault(nameof(CurrentNodeDescriptor), XmlNs, DefaultCurrentNodeDescriptor);
            // An absent element means the collection was empty when written, so the collection is
            // cleared rather than keeping items from earlier.
            if (reader.IsStartElement(nameof(SelectionDescriptors), XmlNs))
                SelectionDescriptors = reader.DeserializeNotNull<UABrowseNodeDescriptorCollection>(nameof(SelectionDescriptors), XmlNs);
            else
                SelectionDescriptors.Clear();
        }

        /// <summary><see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(XmlWriter)"/> implementation.</summary>
        /// <param name="writer">The writer.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Writes the element only when the value differs from the default, which keeps the
            // output short.
            writer.SerializeWithDefault(nameof(CurrentNodeDescriptor), XmlNs, CurrentNodeDescriptor, DefaultCurrentNodeDescriptor);
            // An empty selection is omitted; ReadXmlElement treats a missing element as empty.
            if (ShouldSerializeSelectionDescriptors())
                writer.Serialize(nameof(SelectionDescriptors), XmlNs, SelectionDescriptors);
        }

        /// <summary>
        /// The XML namespace specific for this object.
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
        /// Deep-copies this instance.
        /// </summary>
        /// <returns>
        /// Cloned instance.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private UABrowseInputsOutputs DeepClone()
        {
            // Clone returns this result, so it is promised to be non-null.
            ContractUtils.EnsuresNotNullResult<UABrowseInputsOutputs>();
            return default;
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Together these state that neither backing field is ever null after construction; the
            // property setters and constructor checks exist to keep this true.
            Contract.Invariant(_currentNodeDescriptor != null);
            Contract.Invariant(_selectionDescriptors != null);
        }

        /// <summary>
        /// Raises the <see cref="CurrentNodeDescriptorChanged"/> event.
        /// </summary>
        private void OnCurrentNodeDescriptorChanged()
        {
            // The null-conditional call skips raising the event when nothing is subscribed; new
            // EventArgs carries no data.
            CurrentNodeDescriptorChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Raises the <see cref="SelectionDescriptorsChanged"/> event.
        /// </summary>
        private void OnSelectionDescriptorsChanged()
        {
            SelectionDescriptorsChanged?.Invoke(this, new EventArgs());
        }

        #region Serialization infrastructure for CurrentNodeDescriptor

        /// <summary>
        /// Resets the value of CurrentNodeDescriptor property to its default value.
        /// </summary>
        private void ResetCurrentNodeDescriptor()
        {
            // Goes through the property setter, so the handler swap and the change event happen as
            // for any other assignment.
            CurrentNodeDescriptor = DefaultCurrentNodeDescriptor;
        }

        /// <summary>
        /// Returns whether the CurrentNodeDescriptor property should be serialized.
        /// </summary>
        /// <returns>
        /// False when the value is the same as the DefaultCurrentNodeDescriptor property, true otherwise.
        /// </returns>
        private bool ShouldSerializeCurrentNodeDescriptor()
        {
            // Compared with the overloaded == of the descriptor type, so an equal but distinct
            // default instance is not serialized.
            return CurrentNodeDescriptor != DefaultCurrentNodeDescriptor;
        }

        #endregion

        #region Serialization infrastructure for SelectionDescriptors

        /// <summary>
        /// Resets the value of SelectionDescriptors property to its default value.
        /// </summary>
        private void ResetSelectionDescriptors()
        {
            // Clears in place rather than replacing the collection, so the same collection object
            // and any handlers attached to it remain.
            SelectionDescriptors.Clear();
        }

        /// <summary>
        /// Returns whether the SelectionDescriptors property should be serialized.
        /// </summary>
        /// <returns>
        /// False when the value is an empty collection.
        /// </returns>
        private bool ShouldSerializeSelectionDescriptors()
        {
            // Only a non-empty selection is persisted, matching the reset-to-empty default.
            return SelectionDescriptors.Count != 0;
        }

        #endregion

        // The non-null checks below enforce the collection-changed handler's argument contract.
        private void SelectionDescriptorsOnCollectionChanged([NotNull] object sender, [NotNull] NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(notifyCollectionChangedEventArgs, nameof(notifyCollectionChangedEventArgs));
        }

        /// <summary>
        /// Returns the type of this instance.
        /// </summary>
        Type _UABrowseInputsOutputs.GetType()
        {
            // Calls base.GetType so the runtime type is returned, not a recursive call into this
            // explicit member.
            return base.GetType();
        }
    }
}
