using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.DataAccess.LiveMapping;
using BriviNex.BaseLib;


namespace BriviNex.EasyOpc.DataAccess.LiveBinding
{
/// <summary>
/// A live binding representing a property in an OPC-DA node.
/// </summary>
/// <threadsafety static="true" instance="false"/>
[Obsolete("This class is only made available to assist in migrating older code.")]
[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[CLSCompliant(true)]
[ComVisible(false)]
[Designable]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ToolboxItem(false)]
[TypeConverter(typeof(DAPropertyBindingTypeConverter))]
public class DAPropertyBinding: DABinding, ICloneable
{
    /// <summary>
    /// Default value of property <see cref="MappingKind"/>.
    /// </summary>
    public const DAPropertyMappingKind DefaultMappingKind = DAPropertyMappingKind.Value;

#region Private fields and associated properties

    /// <summary>
    /// Used as the comparison point in ShouldSerializeNodeDescriptor and as the template copied in
    /// ResetNodeDescriptor, so a reset yields a separate instance rather than this shared one.
    /// </summary>
    [NotNull]
    private static readonly DANodeDescriptor DefaultNodeDescriptor = DANodeDescriptor.Null;

    /// <summary>
    /// Must never be null: ObjectInvariant checks it, and MakeLinks passes it to the binder.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private EventSource _getEventSource;

    /// <summary>
    /// Must never be null: ObjectInvariant checks it, and the hash code and the mapping source are
    /// both built from the matching property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private DANodeDescriptor _nodeDescriptor;

    /// <summary>
    /// Starts at DefaultMappingKind, which matches the DefaultValue attribute, so the designer does
    /// not persist an unchanged kind.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DAPropertyMappingKind _mappingKind = DefaultMappingKind;

    /// <summary>
    /// Must never be null: ObjectInvariant checks it, alongside the node descriptor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private DAPropertyDescriptor _propertyDescriptor;

    /// <summary>
    /// Used as the comparison point in ShouldSerializePropertyDescriptor and as the template copied
    /// in ResetPropertyDescriptor; a reset never hands out this shared instance itself.
    /// </summary>
    [NotNull]
    private static readonly DAPropertyDescriptor DefaultPropertyDescriptor = DAPropertyDescriptor.Null;

#endregion


#region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="DAPropertyBinding"/> class.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAPropertyBinding([NotNull] DAPropertyBinding propertyBinding): base(propertyBinding)
    {
        // Null is rejected after the base constructor has already run with the argument, so the
        // base must tolerate receiving null first.
        ContractUtils.RequiresNotNull(propertyBinding, nameof(propertyBinding));
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DAPropertyBinding"/> class.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAPropertyBinding([NotNull] IContainer container): base(container)
    {
        // The base constructor receives the container before this check, so a null reaches the
        // base before it is rejected.
        ContractUtils.RequiresNotNull(container, nameof(container));
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DAPropertyBinding"/> class.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAPropertyBinding(
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
        [NotNull] DAPropertyDescriptor propertyDescriptor): base(serverDescriptor)
    {
        // All three descriptors are required, even though only the server descriptor is passed to
        // the base constructor.
        ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        ContractUtils.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));
    }
#endregion

#region Equality operators

        /// <summary>
    /// Determines whether the specified <see cref="DAPropertyBinding"/> instances are considered equal.
    /// </summary>
    public static bool operator == ([CanBeNull] DAPropertyBinding left, [CanBeNull] DAPropertyBinding right)
    {
        // Object.Equals returns true for two nulls, false when only one side is null, and
        // otherwise calls the virtual Equals, so no null checks are needed here.
        return Object.Equals(left, right);
    }

    /// <summary>
    /// Determines whether the specified <see cref="DAPropertyBinding"/> instances are not considered equal.
    /// </summary>
    public static bool operator != ([CanBeNull] DAPropertyBinding left, [CanBeNull] DAPropertyBinding right)
    {
        // Kept as the exact negation of operator ==, so the two can never disagree.
        return !(Object.Equals(left, right));
    }

#endregion


#region Class invariant

/// <summary>
/// Static invariant: the shared defaults must stay non-null, because reset and serialization
/// decisions depend on them.
/// </summary>
[ContractInvariantMethod]
[UsedImplicitly]
private static void ClassInvariant()
{
    Contract.Invariant(DefaultNodeDescriptor != null);
    Contract.Invariant(DefaultPropertyDescriptor != null);
}

#endregion


#region Public features - common

    /// <summary>
    /// The mapping for the client OPC property.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [CanBeNull]
    public new DAClientPropertyMapping CurrentMapping => (DAClientPropertyMapping)base.CurrentMapping;
#endregion

#region Public features - applicable when DA or A&E interface is present


    /// <summary>
    /// The event source for executing a Get operation.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Category("Event Links")]
    [Description("Event triggered by this source executes the Get operation.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [NotNull]
    public EventSource GetEventSource
    {
        get
        {
            // Callers may rely on a non-null event source without checking.
            ContractUtils.EnsuresNotNullResult<EventSource>();
            return default(EventSource);
        }
        set
        {
            // Null is rejected; ResetGetEventSource assigns a new empty EventSource instead of
            // null.
            ContractUtils.RequiresNotNull(value, nameof(value));
        }
    }

    /// <summary>
    /// The kind of mapping for this OPC-DA property, e.g. a Value, ErrorMessage, or other.
    /// </summary>
    /// <remarks>
    /// This setting determines which data member, or aspect, of the OPC-DA property will be data bound.
    /// </remarks>
    [DefaultValue(DefaultMappingKind)]
    [Category("Binding")]
    [Description("The kind of mapping for this OPC-DA property, e.g. a Value, ErrorMessage, or other.")]
    [PropertyBehavior(true)]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ErrorMessage")]
    public DAPropertyMappingKind MappingKind
    {
        get
        {
            return _mappingKind;
        }
        set
        {
            // The old value is captured first so that PropertyChanged fires only on a real change.
            // Setting the same kind again raises no notification.
            DAPropertyMappingKind oldValue = _mappingKind;
            _mappingKind = value;
            if (_mappingKind != oldValue)
                OnPropertyChanged(nameof(MappingKind));
        }
    }

    /// <summary>
    /// Contains information necessary to identify an OPC node (item), such as its Item Id.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Category("Source")]
    [Description("Contains information necessary to identify an OPC node, such as its Item Id.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [NotNull]
    public DANodeDescriptor NodeDescriptor
    {
        get
        {
            // The getter promises a non-null result, which GetSourceDescription and GetHashCode2
            // depend on.
            ContractUtils.EnsuresNotNullResult<DANodeDescriptor>();
            return default(DANodeDescriptor);
        }
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        set
        {
            // Null is rejected; ResetNodeDescriptor assigns a copy of the default instead.
            ContractUtils.RequiresNotNull(value, nameof(value));
        }
    }

    /// <summary>
    /// Contains information necessary to identify an OPC property.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [Category("Source")]
    [Description("Contains information necessary to identify an OPC property, such as its Property Id.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [NotNull]
    public DAPropertyDescriptor PropertyDescriptor
    {
        get
        {
            // The getter promises a non-null result, which GetHashCode2 dereferences without
            // checking.
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return default(DAPropertyDescriptor);
        }
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        set
        {
            ContractUtils.RequiresNotNull(value, nameof(value));
        }
    }

    /// <summary>
    /// Executes a Get operation for the OPC property.
    /// </summary>
    public void ExecuteGet()
    {
        // A Get is allowed only while the binding is attached and has a current mapper. The same
        // preconditions guard the event-driven path in GetEventHandler.
        Contract.Requires(IsAttached, "The OPC-DA property binding must be attached in order to execute the Get operation.");
        ContractUtils.RequiresNotNullState(CurrentMapper, Resource1.DAPropertyBinding_ExecuteGet_CurrentMapper_Null);
    }

#endregion


#region Public features - overrides


    /// <summary>
    /// Returns textual representation of mapping for this binding.
    /// </summary>
    public override string GetMappingDescription()
    {
        // Example: with the default kind this gives "Value (Get)"; the operation name is always
        // "Get".
        return String.Format(CultureInfo.CurrentCulture,
                             "{0} ({1})",
                             MappingKind,
                             "Get"
                             ) ;
    }

    /// <summary>
    /// Returns textual representation of source for this binding.
    /// </summary>
    public override string GetSourceDescription()
    {
        // Parts are kept only when non-null and joined with a comma; if neither descriptor is
        // present, the result is an empty string.
        List<string> arguments = new List<string>();
        DANodeDescriptor nodeDescriptor = NodeDescriptor;
        if (ObjectUtilities.IsNotNull(nodeDescriptor))
            arguments.Add(nodeDescriptor.MakeArgumentString(true));
        DAPropertyDescriptor propertyDescriptor = PropertyDescriptor;
        if (ObjectUtilities.IsNotNull(propertyDescriptor))
            arguments.Add(propertyDescriptor.MakeArgumentString(true));
        return String.Join(",", arguments);
    }

    /// <summary>
    /// Explicit interface implementation: public callers see only ICloneable.Clone, which forwards
    /// to the strongly typed private Clone.
    /// </summary>
    object ICloneable.Clone()
    {
        return Clone();
    }

    /// <summary>
    /// Creates a new instance of the <see cref="AbstractMapping"/> class that will be used for this
    /// binding.
    /// </summary>
    protected override AbstractMapping CreateMapping()
    {
        // The value type is fixed to object, so the mapping does not depend on the type of the
        // property being read.
        Type propertyValueType = typeof(object);
        DAClientPropertyMapping propertyMapping =
            new DAClientPropertyMapping(propertyValueType, MappingKind);
        return propertyMapping;
    }

    /// <summary>
    /// Creates a new instance of the <see cref="AbstractMappingSource"/> class that will be used for this
    /// binding.
    /// </summary>
    protected override AbstractMappingSource CreateMappingSource()
    {
        // The source is built from whatever descriptors are current when it is created, so later
        // changes to them are not reflected in this instance.
        DAClientPropertySource propertySource = new DAClientPropertySource(
            ServerDescriptor, NodeDescriptor, PropertyDescriptor);
        return propertySource;
    }

    /// <summary>
    /// Determines whether the specified <see cref="DAPropertyBinding"/> is equal to the current one.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool Equals([NotNull] DAPropertyBinding other)
    {
        // Null is rejected here; Equals2 filters out null and type mismatches before it calls
        // this.
        ContractUtils.RequiresNotNull(other, nameof(other));
        return default(bool);
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    protected override bool Equals2(object obj)
    {
        // As required by Microsoft .NET Framework.
        if (ReferenceEquals(obj, null))
            return false;

        // A reference match returns early, before the more costly comparison.
        if (ReferenceEquals(this, obj))
            return true;

        // An exact runtime type match is required, so a derived binding never equals a base one,
        // and the comparison stays symmetric.
        if (obj.GetType() != GetType())
            return false;

        return Equals((DAPropertyBinding)obj);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    protected override int GetHashCode2()
    {
        // XOR combining cannot overflow. If the node and property descriptors produce equal hash
        // codes, their contributions cancel each other out.
        unchecked
        {
            int hashCode = base.GetHashCode2();
            hashCode ^= NodeDescriptor.GetHashCode();
            hashCode ^= PropertyDescriptor.GetHashCode();
            return hashCode;
        }
    }

    /// <summary>
    /// Make all links in the binder class that are appropriate for this binding.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void MakeLinks([NotNull] BinderBase binder, bool make)
    {
        // The base links are made or broken first, then the Get event source is linked or unlinked
        // according to make.
        base.MakeLinks(binder, make);
        binder.LinkEventSource(make, GetEventSource, GetEventHandler);
    }

    /// <summary>
    /// Resets the <see cref="GetEventSource"/> property to its default value.
    /// </summary>
    protected void ResetGetEventSource()
    {
        // Resets to a fresh empty source instead of null, which keeps the non-null invariant.
        GetEventSource = new EventSource();
    }

    /// <summary>
    /// Determines whether the <see cref="GetEventSource"/> property should be persisted.
    /// </summary>
    protected bool ShouldSerializeGetEventSource()
    {
        // Only a non-null event source is persisted by the designer.
        return !GetEventSource.IsNull;
    }

    /// <summary>
    /// Resets the <see cref="NodeDescriptor"/> property to its default value.
    /// </summary>
    protected void ResetNodeDescriptor()
    {
        // Assigns a copy, so later edits to the descriptor never change the shared default.
        NodeDescriptor = new DANodeDescriptor(DefaultNodeDescriptor);
    }

    /// <summary>
    /// Determines whether the <see cref="NodeDescriptor"/> property should be persisted.
    /// </summary>
    protected bool ShouldSerializeNodeDescriptor()
    {
        // The != operator is used, so equality follows the descriptor type's own operator. A reset
        // copy is not persisted only if that operator treats it as equal to the default.
        return NodeDescriptor != DefaultNodeDescriptor;
    }

    /// <summary>
    /// Resets the <see cref="PropertyDescriptor"/> property to its default value.
    /// </summary>
    protected void ResetPropertyDescriptor()
    {
        // Assigns a copy, so the shared default is never handed out.
        PropertyDescriptor = new DAPropertyDescriptor(DefaultPropertyDescriptor);
    }

    /// <summary>
    /// Determines whether the <see cref="PropertyDescriptor"/> property should be persisted.
    /// </summary>
    protected bool ShouldSerializePropertyDescriptor()
    {
        return PropertyDescriptor != DefaultPropertyDescriptor;
    }

#endregion

#region ICloneable implementation

    [NotNull]
    [SuppressMessage("Microsoft.Reliability", "CA2000")]
    private DAPropertyBinding Clone()
    {
        ContractUtils.EnsuresNotNullResult<DAPropertyBinding>();
        return default(DAPropertyBinding);
    }

#endregion

#region Event handlers

    /// <summary>
    /// These per-instance invariants ensure that every backing field for a reference-type property
    /// is non-null.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_getEventSource != null);
        Contract.Invariant(_nodeDescriptor != null);
        Contract.Invariant(_propertyDescriptor != null);
    }

    private void GetEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
    {
        ContractUtils.RequiresNotNull(sender, nameof(sender));
        ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        Contract.Requires(IsAttached, "The OPC-DA property binding must be attached in the event handler for Get.");
        // The same preconditions as ExecuteGet: the event may fire only while the binding is
        // attached and has a mapper.
        ContractUtils.RequiresNotNullState(CurrentMapper, Resource1.DAPropertyBinding_GetEventHandler_CurrentMapper_Null);
    }

    private void NodeDescriptorOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
    {
        ContractUtils.RequiresNotNull(sender, nameof(sender));
        ContractUtils.RequiresNotNull(propertyChangedEventArgs, nameof(propertyChangedEventArgs));
    }

    private void PropertyDescriptorOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
    {
        ContractUtils.RequiresNotNull(sender, nameof(sender));
        ContractUtils.RequiresNotNull(propertyChangedEventArgs, nameof(propertyChangedEventArgs));
    }

#endregion

}
}
