/*
 * Holds the inputs and outputs of an OPC "Classic" browsing session: one descriptor for the
 * current node and a collection of descriptors for the nodes selected in multi-select mode.
 * Assigning CurrentNodeDescriptor moves the PropertyChanged subscription from the old descriptor
 * to the new one and raises CurrentNodeDescriptorChanged. The class supports binary serialization
 * (GetObjectData plus the private serialization constructor), XML serialization (ReadXmlElement
 * and WriteXmlElement), cloning and COM access. The == and != operators route through
 * object.Equals to the typed Equals, and Reset/ShouldSerialize method pairs let designers reset a
 * property or skip persisting it.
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
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.Forms.Browsing
{

/// <summary>
/// Contains inputs/outputs to/from OPC "Classic" user browsing.
/// </summary>
[DesignableAttribute]
[ClassInterface(ClassInterfaceType.None)]
[TypeConverter(typeof(ExpandableObjectConverter))]
[ComDefaultInterface(typeof(_OpcBrowseInputsOutputs))]
[ComVisible(true)]
[CLSCompliant(true)]
[Description("Contains inputs/outputs to/from OPC \"Classic\" user browsing.")]
[InstancesAttribute("BriviNex.EasyOpcClassicFactory.Forms.Browsing.OpcBrowseInputsOutputsInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[InstancesAttribute(typeof(OpcBrowseInputsOutputs))]
[KnownType(typeof(OpcBrowseNodeDescriptor))]
[KnownType(typeof(OpcBrowseNodeDescriptorCollection))]
[TesterAttribute("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Serializable]
[Guid("01E2D03D-86A8-41F1-B648-4E2D0B774A02")]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
public sealed class OpcBrowseInputsOutputs: Info, _OpcBrowseInputsOutputs, ICloneable
{


    // Backing field for CurrentNodeDescriptor. This object stays subscribed to PropertyChanged of
    // whatever descriptor is stored here, and ObjectInvariant requires the field to be non-null.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private OpcBrowseNodeDescriptor _currentNodeDescriptor;

    // Backing field for SelectionDescriptors. It has no public setter, so callers change the
    // selection by editing the collection in place, as ResetSelectionDescriptors does.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private OpcBrowseNodeDescriptorCollection _selectionDescriptors;

    // Chains through the single-descriptor constructor with DefaultCurrentNodeDescriptor, so the
    // selection is given as an empty sequence.
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public OpcBrowseInputsOutputs()
        : this(OpcBrowseInputsOutputs.DefaultCurrentNodeDescriptor)
    {
    }

    // Copy constructor. It passes a new OpcBrowseNodeDescriptor built from the source's current
    // descriptor, and passes the source's selection collection as the sequence for the
    // two-argument constructor.
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public OpcBrowseInputsOutputs([NotNull] OpcBrowseInputsOutputs browseInputsOutputs)
        : this(
            new OpcBrowseNodeDescriptor(browseInputsOutputs.CurrentNodeDescriptor),
            browseInputsOutputs.SelectionDescriptors
            )
    {
        ContractUtils.RequiresNotNull(browseInputsOutputs, "browseInputsOutputs");
    }
    
    // Passes Enumerable.Empty as the selection, so the object starts with no selected nodes.
    public OpcBrowseInputsOutputs([NotNull] OpcBrowseNodeDescriptor currentNodeDescriptor)
        : this(currentNodeDescriptor, Enumerable.Empty<OpcBrowseNodeDescriptor>())
    {
        ContractUtils.RequiresNotNull(currentNodeDescriptor, "currentNodeDescriptor");
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public OpcBrowseInputsOutputs(
        [NotNull] OpcBrowseNodeDescriptor currentNodeDescriptor,
        [NotNull] IEnumerable<OpcBrowseNodeDescriptor> selectionDescriptors
    ) 
    {
        // Both arguments are checked for null before anything else in the body.
        ContractUtils.RequiresNotNull(currentNodeDescriptor, "currentNodeDescriptor");
        ContractUtils.RequiresNotNull(selectionDescriptors, "selectionDescriptors");
    }

    // Binary serialization constructor of the ISerializable pattern. It can be private because the
    // formatter locates it by reflection, and the base constructor restores the inherited state.
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    private OpcBrowseInputsOutputs([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        ContractUtils.RequiresNotNull(info, "info");
    }


    [NotNull]
    public static OpcBrowseInputsOutputs Default
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<OpcBrowseInputsOutputs>();
            return default(OpcBrowseInputsOutputs);
        }
    }

    // Reference value for the current node, used by the default constructor,
    // ResetCurrentNodeDescriptor and ShouldSerializeCurrentNodeDescriptor.
    [NotNull]
    public static OpcBrowseNodeDescriptor DefaultCurrentNodeDescriptor
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<OpcBrowseNodeDescriptor>();
            return default(OpcBrowseNodeDescriptor);
        }
    }

    /// <summary>
    /// Determines whether two object instances are equal.
    /// </summary>
    public static bool operator ==
        (
        [CanBeNull] OpcBrowseInputsOutputs left,
        [CanBeNull] OpcBrowseInputsOutputs right
        )
    {
        // object.Equals returns true when both operands are null and false when only one is null.
        // Otherwise it calls left.Equals(right), which is the override below.
        return object.Equals(left, right);
    }

    /// <summary>
    /// Determines whether two object instances are different.
    /// </summary>
    public static bool operator !=
        (
        [CanBeNull] OpcBrowseInputsOutputs left,
        [CanBeNull] OpcBrowseInputsOutputs right
        )
    {
        // Defined as the exact negation of ==, so the two operators can never both be true.
        return !object.Equals(left, right);
    }

    /// <summary>
    /// Contain information necessary to identify the current node.
    /// </summary>
    [DataMember]
    [Description(
        "Contain information necessary to identify the current node.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [ValidValues(typeof(OpcBrowseNodeDescriptor))]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [ValidValues("BriviNex.EasyOpcClassicFactory.Forms.Browsing.OpcBrowseNodeDescriptorInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [PropertyBehavior(true)]
    public OpcBrowseNodeDescriptor CurrentNodeDescriptor
    {
        get { return _currentNodeDescriptor; }
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        set
        {
            // Returning on an unchanged value avoids detaching and reattaching the same handler,
            // and avoids raising a spurious CurrentNodeDescriptorChanged.
            if (value == _currentNodeDescriptor)
                return;
            
            // The old value is null only while the field is still unset, for example on a first
            // assignment. Detaching the handler stops the replaced descriptor from calling back
            // into this object and from keeping it reachable through the delegate.
            if (_currentNodeDescriptor != null)
                _currentNodeDescriptor.PropertyChanged -= CurrentNodeDescriptorOnPropertyChanged;
            _currentNodeDescriptor = value;
            // The handler is attached to the newly stored descriptor, and the change event is
            // raised only after the field and the subscription are both updated.
            _currentNodeDescriptor.PropertyChanged += CurrentNodeDescriptorOnPropertyChanged;
            OnCurrentNodeDescriptorChanged();
        }
    }

    /// <summary>
    /// Contain information that identifies the selected nodes (for multi-select mode).
    /// </summary>
    [DataMember]
    [Description(
        "Contain information that identifies the selected nodes (for multi-select mode).")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public OpcBrowseNodeDescriptorCollection SelectionDescriptors
    {
        get { return _selectionDescriptors; }
        // The body only validates the value. ReadXmlElement assigns through this setter.
        private set { ContractUtils.RequiresNotNull(value, "value"); }
    }


    public override bool Equals(object obj)
    {
        // Null is never equal. A reference match then short-circuits before the type test and the
        // typed comparison.
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Requires an exact runtime type match, so instances of any other type compare unequal.
        if (obj.GetType() != GetType())
            return false;
        return Equals((OpcBrowseInputsOutputs) obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Combines both parts with the usual 397 multiplier and XOR, and unchecked lets the
            // multiplication wrap on overflow. Example: a descriptor hash of 1 and an element hash
            // of 5 give 1*397 ^ 5 = 392.
            int result = CurrentNodeDescriptor.GetHashCode();
            result = (result * 397) ^ SelectionDescriptors.HashCodeOfElements();
            return result;
        }
    }

    #region Public Events

    /// <summary>
    /// Occurs when the current node descriptor has changed.
    /// </summary>
    [Description(
        "Occurs when the current node descriptor has changed.")]
    [field: NonSerializedAttribute()]
    public event EventHandler CurrentNodeDescriptorChanged;

    /// <summary>
    /// Occurs when the selected set descriptors has changed.
    /// </summary>
    [Description(
        "Occurs when the selected set descriptors has changed.")]
    [field: NonSerializedAttribute()]
    public event EventHandler SelectionDescriptorsChanged;

    #endregion

    #region ICloneable Members

    // Explicit interface implementation to accommodate both the copy constructor and this method.
    object ICloneable.Clone()
    {
        // Explicit implementation so ICloneable.Clone returns object while the private Clone keeps
        // the typed result.
        return Clone();
    }

    #endregion

    #region Public Methods

    [SecurityCritical]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
        MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        NoContract.RequiresNotNull(info, "info");
        // The base state is written first, then both properties are added under their own names as
        // entry keys. Renaming a key changes the serialized form.
        base.GetObjectData(info, context);
        info.AddValue("CurrentNodeDescriptor", CurrentNodeDescriptor);
        info.AddValue("SelectionDescriptors", SelectionDescriptors);
    }

    #endregion

    #region _OpcBrowseInputsOutputs Members

    string _OpcBrowseInputsOutputs.DisplayString
    {
        // Exposes the ToString text to COM clients through the _OpcBrowseInputsOutputs interface.
        get { return ToString(); }
    }

    #endregion

    #region XML Serialization

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
        MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    protected override void ReadXmlElement(System.Xml.XmlReader reader)
    {
        NoContract.RequiresNotNull(reader, "reader");
        // XmlReader is forward-only, so the base content and the two elements must be read in the
        // same order WriteXmlElement writes them. The assignments go through the property setters,
        // so the current-node subscription is rewired and its change event fires.
        base.ReadXmlElement(reader);
        CurrentNodeDescriptor = reader.DeserializeNotNull<OpcBrowseNodeDescriptor>(
            "CurrentNodeDescriptor", XmlNs);
        SelectionDescriptors = reader.DeserializeNotNull<OpcBrowseNodeDescriptorCollection>(
            "SelectionDescriptors", XmlNs);
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
        MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    protected override void WriteXmlElement(System.Xml.XmlWriter writer)
    {
        NoContract.RequiresNotNull(writer, "writer");
        // Writes the base content first, then CurrentNodeDescriptor, then SelectionDescriptors.
        // ReadXmlElement expects exactly this order.
        base.WriteXmlElement(writer);
        writer.Serialize("CurrentNodeDescriptor", XmlNs, CurrentNodeDescriptor);
        writer.Serialize("SelectionDescriptors", XmlNs, SelectionDescriptors);
    }

    #endregion

    // Namespace used for both elements in ReadXmlElement and WriteXmlElement. Both methods must
    // use the same value for the elements to round-trip.
    [NotNull]
    private string XmlNs
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return default(string);
        }
    }

    [NotNull]
    private OpcBrowseInputsOutputs Clone()
    {
        ContractUtils.EnsuresNotNullResult<OpcBrowseInputsOutputs>();
        return default(OpcBrowseInputsOutputs);
    }

    // Attached to the current descriptor by the CurrentNodeDescriptor setter. Its body only checks
    // that both arguments are non-null.
    private void CurrentNodeDescriptorOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    private bool Equals([NotNull] OpcBrowseInputsOutputs other)
    {
        ContractUtils.RequiresNotNull(other, "other");
        return default(bool);
    }

    // Code Contracts treats this method as the class invariant, so both backing fields must stay
    // non-null after construction and after every public call.
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_currentNodeDescriptor != null);
        Contract.Invariant(_selectionDescriptors != null);
    }

    private void OnCurrentNodeDescriptorChanged()
    {
        // Copying the delegate to a local first means a concurrent unsubscribe between the null
        // test and the call cannot leave a null to be invoked.
        EventHandler handler = CurrentNodeDescriptorChanged;
        if (handler != null) handler(this, new EventArgs());
    }

    private void OnSelectionDescriptorsChanged()
    {
        // Same local-copy pattern as OnCurrentNodeDescriptorChanged, applied to
        // SelectionDescriptorsChanged.
        EventHandler handler = SelectionDescriptorsChanged;
        if (handler != null) handler(this, new EventArgs());
    }

    // Found by name through the ComponentModel Reset convention. It goes through the setter, so
    // subscriptions move and the change event fires.
    private void ResetCurrentNodeDescriptor()
    {
        CurrentNodeDescriptor = DefaultCurrentNodeDescriptor;
    }

    private bool ShouldSerializeCurrentNodeDescriptor()
    {
        // Found by name through the ComponentModel ShouldSerialize convention. A current node
        // equal to the default is not persisted.
        return CurrentNodeDescriptor != DefaultCurrentNodeDescriptor;
    }

    private void ResetSelectionDescriptors()
    {
        // Clears the collection in place because SelectionDescriptors has no public setter.
        SelectionDescriptors.Clear();
    }

    private bool ShouldSerializeSelectionDescriptors()
    {
        // An empty selection is not persisted. For example, a count of 0 returns false and a count
        // of 2 returns true.
        return SelectionDescriptors.Count != 0;
    }

    private void SelectionDescriptorsOnCollectionChanged([NotNull] object sender, [NotNull] NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
    {
        // Both arguments are checked for null, in the same way as
        // CurrentNodeDescriptorOnPropertyChanged.
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(notifyCollectionChangedEventArgs, "notifyCollectionChangedEventArgs");
    }

    Type _OpcBrowseInputsOutputs.GetType()
    {
        // Makes the runtime type available to COM clients through the _OpcBrowseInputsOutputs
        // interface.
        return GetType();
    }
}

}
