using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.ComponentModel.Referencing.Internal;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.LiveBinding
{
/// <summary>
/// Represents a binding to a target <i>object</i> and memberspec (<see cref="Referencing.ValueTarget"/>)
/// that is resolved at run time from that object.
/// </summary>

#region Attributes

[CLSCompliant(true)]
[Designable]
[ComVisible(false)]
[Instances("BriviNex.BaseLibFactory.LiveBinding.AbstractBindingInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[InheritTesters(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[ToolboxItem(false)]
[DesignTimeVisible(false)]
[Serializable]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
[SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
[SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
#endregion Attributes

public class AbstractBinding: Widget, IAbstractBinding, INotifyPropertyChanged, IValueEquatable
{
    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="AbstractBinding"/>.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected internal AbstractBinding()
    {
        // Construct is virtual and runs before any derived constructor body, so an override sees
        // derived fields still at their default values. The base version only resets ValueTarget.
        Construct();
    }


    /// <summary>
    /// Initializes a new <see cref="AbstractBinding"/> with the same settings as the specified <see cref="AbstractBinding"/>.
    /// </summary>
    /// <param name="binding">
    /// The <see cref="AbstractBinding"/> whose settings to copy to the new <see cref="AbstractBinding"/>.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected AbstractBinding([NotNull] AbstractBinding binding)
        : base(binding)
    {
        // Contracts
        ContractUtils.RequiresNotNull(binding, "binding");

        ValueTarget = binding.ValueTarget.TypedClone();
        StringFormat = binding.StringFormat;
        Converter = binding.Converter;
        ConverterParameter = binding.ConverterParameter;
        Culture = binding.Culture;
    }


    /// <summary>
    /// Initializes a new <see cref="AbstractBinding"/> with the same settings as the specified <see cref="AbstractBinding"/>.
    /// </summary>
    /// <param name="binding">
    /// The <see cref="AbstractBinding"/> whose settings to copy to the new <see cref="AbstractBinding"/>.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected AbstractBinding([NotNull] IAbstractBinding binding)
        : this()
    {
        // Contracts
        ContractUtils.RequiresNotNull(binding, "binding");

        ValueTarget = binding.ValueTarget.TypedClone();
    }


    /// <summary>
    /// Initializes a new component and places it in a container.
    /// </summary>
    /// <param name="container">
    /// An <see cref="IContainer"/> in which to place the component.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected AbstractBinding([NotNull] IContainer container)
    {
        // Contracts
        ContractUtils.RequiresNotNull(container, "container");

        Construct();
        container.Add(this);
    }


    /// <summary>
    /// Used by deserialization infrastructure to repopulate an object graph.
    /// </summary>
    /// <param name="info">
    /// A <see cref="SerializationInfo"/> object that contains serialized help string data.
    /// </param>
    /// <param name="context">
    /// A structure that contains information about the source and destination of a serialization stream.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected AbstractBinding([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // Contracts
        ContractUtils.RequiresNotNull(info, "info");

        // The keys are those written by GetObjectData.
        ValueTarget = (ValueTarget)info.GetValue("ValueTarget", typeof(ValueTarget));
        StringFormat = info.GetString("StringFormat");
        Converter = (IDataConverter)info.GetValue("Converter", typeof(IDataConverter));
        ConverterParameter = info.GetValue("ConverterParameter", typeof(object));
        Culture = (CultureInfo)info.GetValue("Culture", typeof(CultureInfo));
    }

    #endregion Construction


    #region Class Invariant

    [ContractInvariantMethod]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [UsedImplicitly]
    private static void ClassInvariant()
    {
        // The shared default must exist before any instance is built, because ResetValueTarget
        // clones it during construction.
        Contract.Invariant(ADefaultValueTarget != null);
    }


    [ContractInvariantMethod]
    [UsedImplicitly]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    private void ObjectInvariant()
    {
        // The field starts as DefaultStringFormat and the StringFormat setter rejects null, so
        // formatting code may call string methods on it without a null check.
        Contract.Invariant(_stringFormat != null);
    }

    #endregion Class Invariant


    #region Constants

    /// <summary>
    /// Default value of the StringFormat property.
    /// </summary>
    public const string DefaultStringFormat = "";

    #endregion Constants


    #region Private static Fields

    /// <summary>
    /// Default value for ValueTarget.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly ValueTarget ADefaultValueTarget = new ValueTarget();

    #endregion Private static Fields


    #region Private Fields
        
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _stringFormat = DefaultStringFormat;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private IDataConverter _converter;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private object _converterParameter;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private CultureInfo _culture;

    // No initializer here; the constructor path that calls Construct fills this through
    // ResetValueTarget.
    [NotNull]
    [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
    private ValueTarget _valueTarget;

    #endregion Private Fields


    #region Design-Time Public Static Properties

    /// <summary>
    /// Gets the default value of <see cref="ValueTarget"/>.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public static ValueTarget DefaultValueTarget
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<ValueTarget>();
            return ADefaultValueTarget;
        }
    }
    #endregion Design-Time Public Static Properties

    #region Design-Time Public Instance Properties

    #region Property Converter

    /// <summary>
    /// Gets or sets the converter that is invoked when values are pushed
    /// to and pulled from the target object.
    /// </summary>
    [Category("Value Conversion")]
    [Description("Specifies the converter to be used when getting and setting the target values.")]
    [DefaultValue(null)]
    [TypeConverter(typeof(AutoExtensibleComponentReferenceConverter<IDataConverter>))]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [CanBeNull]
    [PropertyBehavior(true)]
    public IDataConverter Converter
    {
        get
        {
            return _converter;
        }
        set
        {
            // Reference comparison with an early return: assigning the same instance raises no
            // PropertyChanged event. The same rule applies to the other settable properties below.
            if (value == _converter)
                return;

            _converter = value;
            OnPropertyChanged();
        }
    }


    #endregion Property Converter

    #region Property ConverterParameter

    /// <summary>
    /// Gets or sets a converter parameter.
    /// </summary>
    /// <value>
    /// A parameter for the <see cref="Converter"/>. Can be <b>null</b>.
    /// </value>
    [Category("Value Conversion")]
    [Description("The parameter to pass to the converter. The default is null.")]
    [DefaultValue(null)]
    [Localizable(false)]
    [TypeConverter(typeof(StringConverter))]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [CanBeNull]
    [PropertyBehavior(true)]
    public object ConverterParameter
    {
        get
        {
            return _converterParameter;
        }
        set
        {
            // For object values this is a reference comparison, so an equal but distinct value,
            // such as a separate string with the same text, still counts as a change and raises
            // the event.
            if (value == _converterParameter)
                return;

            _converterParameter = value;
            OnPropertyChanged();
        }
    }

    #endregion Property ConverterParameter


    #region Property Culture

    /// <summary>
    /// Gets or sets the culture in which to evaluate the <see cref="Converter"/>.
    /// </summary>
    [Category("Value Conversion")]
    [Description("The culture in which to evaluate the converter.")]
    [DefaultValue(null)]
    [TypeConverter(typeof(CultureInfoConverter))]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [CanBeNull]
    [PropertyBehavior(true)]
    public CultureInfo Culture
    {
        get
        {
            return _culture;
        }
        set
        {
            // CultureInfo is compared by reference here, so a different instance for the same
            // culture name still raises PropertyChanged.
            if (value == _culture)
                return;

            _culture = value;
            OnPropertyChanged();
        }
    }
    #endregion Property Culture


    #region Property StringFormat

    /// <summary>
    /// Gets or sets a string that specifies how to format the bound value.
    /// </summary>
    /// <value>
    /// A string that specifies how to format the bound value. Must not be <b>null</b>.
    /// </value>
    /// <remarks>
    /// <para>
    /// An empty string means no formatting.
    /// </para>
    /// </remarks>
    [Category("Value Conversion")]
    [Description("A string that specifies how to format the bound value. An empty string means no formatting.")]
    [DefaultValue("")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public string StringFormat
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return _stringFormat;
        }
        set
        {
            ContractUtils.RequiresNotNull(value, "value");
            if (value == _stringFormat)
                return;

            _stringFormat = value;
            OnPropertyChanged();
        }
    }
    #endregion Property StringFormat


    #region Method ToString
    /// <summary>
    /// Returns a <see cref="string">string</see> that represents the
    /// current <b>Object</b>.
    /// </summary>
    /// <returns>
    /// A <see cref="string">string</see> that represents the current <b>Object</b>.
    /// </returns>
    public override string ToString()
    {
        // The description is built with no format and no format provider, so ToString follows
        // whatever defaults GetSourceDescription applies.
        return GetSourceDescription(null, null);
    }

    #endregion Method ToString

    #region Methods GetMappingDescription, GetSourceDescription, GetTargetDescription

    /// <summary>
    /// Returns a string description of the binding type and the mapped properties.
    /// </summary>
    /// <param name="format">
    /// The <see cref="String">string</see> that specifies the format of the mapping description.
    /// </param>
    /// <param name="formatProvider">
    /// The <see cref="IFormatProvider">IFormatProvider</see> implementation that supplies information
    /// about format of the mapping description.
    /// </param>
    /// <returns>
    /// A description of the binding, its source and its target properties.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    public virtual string GetMappingDescription(string format, IFormatProvider formatProvider)
    {
        return "";
    }


    /// <summary>
    /// Returns a string description for source.
    /// </summary>
    /// <param name="format">
    /// The <see cref="String">string</see> that specifies the format of the source description.
    /// </param>
    /// <param name="formatProvider">
    /// The <see cref="IFormatProvider">IFormatProvider</see> implementation that supplies information
    /// about format of the source description.
    /// </param>
    /// <returns>
    /// A description of the source.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    public virtual string GetSourceDescription(string format, IFormatProvider formatProvider)
    {
        return "";
    }


    /// <summary>
    /// Returns a string description of the target property.
    /// </summary>
    /// <param name="format">
    /// The <see cref="String">string</see> that specifies the format of the target description.
    /// </param>
    /// <param name="formatProvider">
    /// The <see cref="IFormatProvider">IFormatProvider</see> implementation that supplies information
    /// about format of the target description.
    /// </param>
    /// <returns>
    /// A description of the target property.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    public virtual string GetTargetDescription(string format, IFormatProvider formatProvider)
    {
        // The converter is chosen by the runtime type of the target, so a derived ValueTarget type
        // can register its own display conversion.
        Type type = ValueTarget.GetType();
        TypeConverter typeConverter = TypeDescriptor.GetConverter(type);
        string targetString;
        // The converter's string form is preferred; ToString is only the fallback when the
        // converter cannot produce a string.
        if (typeConverter.CanConvertTo(typeof(String)))
            targetString = (String)typeConverter.ConvertTo(ValueTarget, typeof(String));
        else
            targetString = ValueTarget.ToString();
        // A leading "* " marks a target whose value passes through a converter or a non-empty
        // format. With no converter and StringFormat "" the result is just the target text.
        string annotationString = Converter != null || !String.IsNullOrEmpty(StringFormat) ? "* " : "";
        return annotationString + targetString;
    }
    #endregion Methods GetMappingDescription, GetSourceDescription, GetTargetDescription

    #region Property ValueTarget

    /// <summary>
    /// Gets or sets an object-property pair that defines what to bind in the program (its "target").
    /// </summary>
    /// <value>
    /// An object-property pair that defines what to bind. Must not be <b>null</b>.
    /// </value>
    [Category("Target")]
    [Description("Determines what to bind (object and member) in the program.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public ValueTarget ValueTarget
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<ValueTarget>();
            return _valueTarget;
        }
        set
        {
            ContractUtils.RequiresNotNull(value, "value");
            if (ReferenceEquals(value, _valueTarget))
                return;

            // Changes inside the target are re-raised as changes of this property (see
            // ValueTargetOnPropertyChanged), so the handler moves with the target.
            if (_valueTarget != null)
                _valueTarget.PropertyChanged -= ValueTargetOnPropertyChanged;
            _valueTarget = value;
            _valueTarget.PropertyChanged += ValueTargetOnPropertyChanged;
            OnPropertyChanged();
        }
    }
    #endregion Property ValueTarget

    #endregion Design-Time Public Instance Properties

    #region Public Instance methods

    #region Method Clone

    /// <summary>
    /// Creates a clone of the current <see cref="AbstractBinding"/> by calling
    /// the <see cref="DeepClone"/>() method.
    /// </summary>
    /// <returns>
    /// Returns a clone of the current <see cref="AbstractBinding"/> object.
    /// </returns>
    public override object Clone()
    {
        // Clone hands off to DeepClone, so the copy shares no mutable settings with the original.
        return DeepClone();
    }


    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    [Browsable(false)]
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;


    /// <summary>
    /// Implements <see cref="System.Runtime.Serialization.ISerializable"/>
    /// and populates the <see cref="SerializationInfo"/>
    /// with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">
    /// A <see cref="SerializationInfo"/> to populate with data.
    /// </param>
    /// <param name="context">
    /// The destination <see cref="StreamingContext"/> for this serialization.
    /// </param>
    [SecurityCritical]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Contracts
        NoContract.RequiresNotNull(info, "info");

        // Base class
        base.GetObjectData(info, context);

        // These names must match the keys read back by the deserialization constructor of this
        // type or a derived type. Renaming any of them breaks previously serialized streams.
        info.AddValue("ValueTarget", ValueTarget);
        info.AddValue("StringFormat", StringFormat);
        // Converter and ConverterParameter are stored as they are, so in binary serialization they
        // must be serializable themselves or serialization fails.
        info.AddValue("Converter", Converter);
        info.AddValue("ConverterParameter", ConverterParameter);
        info.AddValue("Culture", Culture);
    }

    #endregion Method GetObjectData


    #region Method ValueEquals
    /// <summary>
    /// Determines whether the object is equivalent
    /// to the current object.
    /// </summary>
    /// <param name="other">
    /// The <see cref="Object">System.Object</see>
    /// to compare with the current instance.
    /// </param>
    /// <returns>
    /// <b>true</b> if the specified <see cref="Object">System.Object</see>
    /// is equivalent to the current instance; otherwise, <b>false</b>.
    /// </returns>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
    public bool ValueEquals(object other)
    {
        // Null is never equivalent. This check must come first, because the GetType call below
        // would throw on null.
        if (other == null)
            return false;

        if (ReferenceEquals(this, other))
            return true;

        // Exact type match is required, so a derived binding is never equivalent to a base
        // instance with the same settings. The check keeps equivalence symmetric.
        if (other.GetType() != GetType())
            return false;

        // The cast cannot fail, because the runtime types were just shown to be identical.
        return ValueEquals((AbstractBinding) other);
    }


    #endregion Method ValueEquals
    #endregion Public Instance methods

    #region Protected Instance methods


    #region Method Construct
    /// <summary>
    /// Performs any construction required by the <see cref="AbstractBinding"/> class
    /// during most types of initialization.
    /// </summary>
    protected virtual void Construct()
    {
        ResetValueTarget();
    }


    #endregion Method Construct


    #region Method CreateLinkingTarget
    /// <summary>
    /// When implemented by a derived class, creates the linking target.
    /// </summary>
    /// <returns>An <see cref="Linking.LinkingTarget"/> that has been created.</returns>
    [NotNull]
    [Throws(typeof(BindingException))]
    protected virtual LinkingTarget CreateLinkingTarget()
    {
        // Fails with a state error, not an argument error, when ValueTarget has no target object,
        // since the missing piece is the binding's own configuration.
        ContractUtils.RequiresNotNullState(ValueTarget.TargetObject, Resource1.BindingBase_CreateLinkingTarget_NullTargetObject);
        ContractUtils.EnsuresNotNullResult<LinkingTarget>();
        LinkingTarget linkingTarget;
        try
        {
            linkingTarget = NewLinkingTarget(ValueTarget);
        }
        catch (MemberLinkingException memberLinkingException)
        {
            throw new BindingException(memberLinkingException.Message, memberLinkingException);
        }
        // The value conversion settings of the binding travel with the linking target. An empty
        // StringFormat means no formatting, which the linking target expresses by null.
        linkingTarget.Converter = Converter;
        linkingTarget.ConverterParameter = ConverterParameter;
        linkingTarget.Culture = DetermineTargetCulture();
        linkingTarget.StringFormat = String.IsNullOrEmpty(StringFormat) ? null : StringFormat;
        return linkingTarget;
    }
    #endregion Method CreateLinkingTarget

    #region Method DetermineTargetCulture


    /// <summary>
    /// When implemented by a derived class, determines the culture from the binding.
    /// </summary>
    /// <returns>Determined culture.</returns>
    [NotNull]
    protected virtual CultureInfo DetermineTargetCulture()
    {
        ContractUtils.EnsuresNotNullResult<CultureInfo>();
        return Culture ?? CultureInfo.CurrentCulture;
    }
    #endregion Method DetermineTargetCulture

    #region Method NewLinkingTarget
    /// <summary>
    /// Creates a new instance of the <see cref="Linking.LinkingTarget"/>.
    /// </summary>
    /// <param name="valueTarget">The <see cref="ValueTarget"/>.</param>
    /// <returns>An instance of the <see cref="Linking.LinkingTarget"/>.</returns>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [NotNull]
    protected virtual LinkingTarget NewLinkingTarget([NotNull] ValueTarget valueTarget)
    {
        ContractUtils.RequiresNotNull(valueTarget, "valueTarget");
        // Both the ValueTarget and its TargetObject must be non-null. A target that names only a
        // member cannot be linked.
        Contract.Requires<ArgumentException>(valueTarget.TargetObject != null, Resource1.AbstractBinding_NewLinkingTarget_ValueTarget_TargetObject_Null);
        ContractUtils.EnsuresNotNullResult<LinkingTarget>();
        return LinkingTarget.Create(valueTarget);
    }
    #endregion Method NewLinkingTarget

    #region Method OnPropertyChanged
    /// <summary>
    /// Raises the <see cref="PropertyChanged"/> event.
    /// </summary>
    /// <param name="propertyName">
    /// Name of the property that has changed. If not specified,
    /// property name of the caller will be used.
    /// </param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
    protected void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
    {
        // The handler is copied to a local first, so a subscriber that leaves between the null
        // check and the call cannot cause a NullReferenceException.
        PropertyChangedEventHandler propertyChanged = PropertyChanged;
        if (propertyChanged != null)
            propertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
    #endregion Method OnPropertyChanged

    #region Method ReadXmlElement
    /// <summary>
    /// Restores the component state from the given <see cref="XmlReader"/>.
    /// </summary>
    /// <param name="reader">
    ///    The <see cref="XmlReader"/> that contains the representation
    ///    of the serialized object.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        // The base state is read first because XmlReader is forward-only: elements must be
        // consumed in the exact order WriteXmlElement wrote them.
        base.ReadXmlElement(reader);

        // ValueTarget and StringFormat are always written, so their elements are mandatory here.
        // The last three may be missing when they were null at write time.
        ValueTarget = reader.DeserializeNotNull<ValueTarget>("ValueTarget", XmlNs);
        // Goes through the property setter, which rejects null, so an empty element yields "" (no
        // formatting) rather than null.
        StringFormat = reader.ReadElementStringNonNull("StringFormat", XmlNs);
        Converter = reader.DeserializeIfPresent<IDataConverter>("Converter", XmlNs);
        ConverterParameter = reader.DeserializeIfPresent<object>("ConverterParameter", XmlNs);
        Culture = reader.DeserializeIfPresent<CultureInfo>("Culture", XmlNs);
    }


    #endregion Method ReadXmlElement


    #region Method ValueEquals
    /// <summary>
    /// Determines whether the specified object is equivalent
    /// to the current object.
    /// </summary>
    /// <param name="other"><see cref="AbstractBinding"/> object to compare with the current object.</param>
    /// <returns>
    /// <b>true</b> if the specified object is equivalent
    /// to the current object; otherwise, <b>false</b>.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool ValueEquals([NotNull] AbstractBinding other)
    {
        ContractUtils.RequiresNotNull(other, "other");
        return base.ValueEquals(other) &&
               Equals(ValueTarget, other.ValueTarget) &&
               String.Equals(StringFormat, other.StringFormat) &&
               Equals(Converter, other.Converter) &&
               Equals(ConverterParameter, other.ConverterParameter) &&
               Equals(Culture, other.Culture);
    }


    #endregion Method ValueEquals


    #region Method WriteXmlElement
    /// <summary>
    /// Serializes the component to an <see cref="XmlWriter"/>.
    /// </summary>
    /// <param name="writer">
    /// The <see cref="XmlWriter"/> that contains the representation
    /// of the serialized object.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // The write order must mirror ReadXmlElement exactly: base data, then ValueTarget,
        // StringFormat, Converter, ConverterParameter, Culture.
        base.WriteXmlElement(writer);

        writer.Serialize("ValueTarget", XmlNs, ValueTarget);
        writer.WriteElementString("StringFormat", XmlNs, StringFormat);
        // Null values are skipped entirely rather than written as empty elements. The reader's
        // DeserializeIfPresent treats a missing element as null.
        writer.SerializeIfNotNull("Converter", XmlNs, Converter);
        writer.SerializeIfNotNull("ConverterParameter", XmlNs, ConverterParameter);
        writer.SerializeIfNotNull("Culture", XmlNs, Culture);
    }
    #endregion Method WriteXmlElement

    #endregion Protected Instance methods


    #region Private Instance Properties

    [NotNull]
    private string XmlNs
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return this.DataContractStaticNamespace();
        }
    }

    #endregion Private Instance Properties


    #region Private Instance methods

    #region Method DeepClone

    /// <summary>
    /// Creates a clone of the current <see cref="AbstractBinding"/> object.
    /// </summary>
    /// <returns>
    /// A clone of the current <see cref="AbstractBinding"/>.
    /// </returns>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    [NotNull]
    private AbstractBinding DeepClone()
    {
        ContractUtils.EnsuresNotNullResult<AbstractBinding>();
        return new AbstractBinding(this);
    }
    #endregion Method DeepClone


    #region Event handlers

    // Handles change notifications from the current ValueTarget. Both arguments are required to be
    // non-null.
    private void ValueTargetOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
        OnPropertyChanged("ValueTarget." + propertyChangedEventArgs.PropertyName);
    }

    #endregion Event handlers

    #endregion Private Instance methods


    #region Private Instance methods, design-time related

    private void ResetValueTarget()
    {
        // Each instance gets its own clone of the shared static default, so editing one binding's
        // target never changes the default or any other binding. ShouldSerializeValueTarget
        // depends on this default.
        ValueTarget = DefaultValueTarget.TypedClone();
    }


    private bool ShouldSerializeValueTarget()
    {
        // The designer uses this to decide whether to persist ValueTarget. A target that compares
        // equal to the default is left out, and ResetValueTarget restores it on load.
        return ValueTarget != DefaultValueTarget;
    }
    #endregion Private Instance methods, design-time related
}

}
