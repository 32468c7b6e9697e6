/*
 * Applies one extended property value by finding, through reflection, a method on the provider
 * named "Set" plus PropertyName that takes the extendee and the value, and calling it. Each of
 * Provider, PropertyName, Extendee and Value records in its setter that it was assigned. Once all
 * four are usable, TrySetProperty2 runs SetProperty, which holds the call back while a
 * BeginInit/EndInit block is open. EndInit checks which members had to be assigned, or must not
 * be, and then applies the value if anything changed during the block. SetOwner fills in the
 * extendee, and a default provider taken from sibling components, when the extension is attached
 * to an element.
 */
namespace BriviNex.BaseLib.Presentation.ComponentModel
{
#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Windows.Markup;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Presentation.ComponentModel.Internal;
using BriviNex.BaseLib.Presentation.ComponentModel.Internal.Utilities;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

#endregion

    /// <summary>
    /// Extension that sets an extended property on an extender provider.
    /// </summary>
    /// Design rationale: <para />
    /// <see cref="Value" /> can always be set and cloned even if
    /// it is a <see cref="INamedReference" /> (and therefore if it is a <see cref="Component" />).
    /// So it is working in this respect differently from <see cref="Provider" />
    /// and <see cref="Extendee" />.
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Serializable]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SetExtendedProperty : ComponentExtension, IValueSource, ICloneable, IElementExtension
    {
        #region Private fields

        /// <summary>
        /// Holds the last non-null value assigned, which may be an unresolved named reference;
        /// assigning null leaves it unchanged.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private IComponent _provider;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private string _propertyName;

        /// <summary>
        /// Like _provider, keeps the last non-null assignment.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private IComponent _extendee;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private object _value;


        /// <summary>
        /// Set only when Provider receives a real component rather than a named reference;
        /// TrySetProperty2 needs it before applying.
        /// </summary>
        private bool _providerIsSet;
        /// <summary>
        /// Set when Extendee receives a component, or a named reference that currently resolves; an
        /// unresolved reference leaves it false.
        /// </summary>
        private bool _extendeeIsSet;

        /// <summary>
        /// Record any assignment to Provider or Extendee, including null; EndInit uses them to
        /// enforce the required or forbidden rules.
        /// </summary>
        private bool _providerIsSet0;
        private bool _extendeeIsSet0;

        private bool _propertyNameIsSet;
        private bool _valueIsSet;

        /// <summary>
        /// When false, the property setters never apply the value themselves, and application
        /// happens only from EndInit.
        /// </summary>
        private readonly bool _trySetProperty;
        /// <summary>
        /// True between BeginInit and EndInit; while it is set, SetProperty returns without calling
        /// the provider.
        /// </summary>
        private bool _initializing;

        /// <summary>
        /// Tracks whether any of the four members was assigned since BeginInit or since the last
        /// successful application; EndInit applies the value only when it is true.
        /// </summary>
        private bool _anySettedPropertyChanged;

        /// <summary>
        /// Three-state rule checked in EndInit: null means the member must be assigned, true means
        /// it may be left unassigned, and false means it must not be assigned. With these defaults,
        /// a default-constructed instance requires a provider but may leave the extendee to
        /// SetOwner.
        /// </summary>
        private Nullable<bool> _providerCanBeUninitialized;
        private Nullable<bool> _extendeeCanBeUninitialized = true;

        /// <summary>
        /// Joined with PropertyName to form the provider method name, so PropertyName "ToolTip"
        /// looks for "SetToolTip".
        /// </summary>
        [NotNull]
        private readonly string _extendedPropertyPrefix = "Set";


        /// <summary>
        /// The type SetOwner looks for among sibling components when no provider was assigned; only
        /// the internal Type constructor sets it.
        /// </summary>
        [CanBeNull]
        private readonly Type _defaultProviderType;

        #endregion

        #region Constructor

        /// <summary>
        /// Applies the value as soon as all four members are usable, and starts with Value
        /// unassigned, so markup must supply it.
        /// </summary>
        public SetExtendedProperty()
            : this(null, null, null, null, false, true, null, false)
        {
        }
        #endregion

        #region Internal use only constructors

        /// <summary>
        /// Both provider and extendee may stay unassigned, since SetOwner can supply them from the
        /// owner element and its components.
        /// </summary>
        internal SetExtendedProperty([NotNull] Type defaultProviderType)
            : this(true, true)
        {
            ContractUtils.RequiresNotNull(defaultProviderType, "defaultProviderType");
            this._defaultProviderType = defaultProviderType;
        }


        /// <summary>
        /// Replaces the EndInit rules for provider and extendee; all other state starts as in the
        /// default constructor.
        /// </summary>
        private SetExtendedProperty(Nullable<bool> providerCanBeUninitialized, Nullable<bool> extendeeCanBeUninitialized)
            : this(null, null, null, null, false, true, null, false)
        {
            _providerCanBeUninitialized = providerCanBeUninitialized;
            _extendeeCanBeUninitialized = extendeeCanBeUninitialized;
        }


        /// <summary>
        /// Creates an instance with all four members assigned but with immediate application turned
        /// off, so the provider method is called only from EndInit.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal SetExtendedProperty([NotNull] IComponent provider,
            [NotNull] string propertyName, [NotNull] IComponent extendee, [CanBeNull] object value, [CanBeNull] PropertyDescriptor propertyDescriptor)
            : this(provider, propertyName, extendee, value, true, false, propertyDescriptor, false)
        {
            ContractUtils.RequiresNotNull(provider, "provider");
            ContractUtils.RequiresNotNull(propertyName, "propertyName");
            ContractUtils.RequiresNotNull(extendee, "extendee");
        }


        /// <summary>
        /// Creates a new instance of the class <see cref="SetExtendedProperty"/>
        /// based on an existing object.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        internal SetExtendedProperty([NotNull] SetExtendedProperty setExtendedProperty)
            : this(setExtendedProperty.Provider, setExtendedProperty.PropertyName, setExtendedProperty.Extendee,
                setExtendedProperty.IsReference ? setExtendedProperty.Value : ObjectUtilities.WeakClone(setExtendedProperty.Value),
                setExtendedProperty._valueIsSet, setExtendedProperty._trySetProperty, setExtendedProperty.PropertyDescriptor,
                setExtendedProperty.IsReference)
        {
            // Value is passed through ObjectUtilities.WeakClone unless IsReference is true, in
            // which case the same object is shared. The EndInit rules and the default provider
            // type are not carried over, so the copy starts with the default ones.
            ContractUtils.RequiresNotNull(setExtendedProperty, "setExtendedProperty");
        }


        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        internal SetExtendedProperty([NotNull] SetExtendedProperty setExtendedProperty, bool resetExtendee)
            : this(setExtendedProperty.Provider, setExtendedProperty.PropertyName,
                resetExtendee ? null : setExtendedProperty.Extendee, setExtendedProperty.Value,
                setExtendedProperty._valueIsSet, setExtendedProperty._trySetProperty, setExtendedProperty.PropertyDescriptor,
                setExtendedProperty.IsReference)
        {
            // Unlike the single-argument copy, this one shares Value as it is and, when
            // resetExtendee is true, leaves Extendee unassigned so a later SetOwner can supply a
            // new one.
            ContractUtils.RequiresNotNull(setExtendedProperty, "setExtendedProperty");
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private SetExtendedProperty([CanBeNull] IComponent provider,
            [CanBeNull] string propertyName, [CanBeNull] IComponent extendee, [CanBeNull] object value, bool setValue,
            bool trySetProperty, [CanBeNull] PropertyDescriptor propertyDescriptor, bool isReference)
        {
            // Null arguments are skipped rather than assigned, so the matching assigned-flags stay
            // false; for example, a copy of an instance without a provider again counts as never
            // having had a provider assigned.
            this.PropertyDescriptor = propertyDescriptor;
            this.IsReference = isReference;
            if (provider != null)
                this.Provider = provider;
            if (propertyName != null)
                this.PropertyName = propertyName;
            if (extendee != null)
                this.Extendee = extendee;
            // Value is assigned only when setValue is true, because null is a legal value and
            // cannot mark the absence of one.
            if (setValue)
                this.Value = value;
            // Assigned after the setters above, so while they run _trySetProperty still holds
            // false and none of them can call the provider from inside the constructor.
            this._trySetProperty = trySetProperty;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets a provider component.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The provider component provides the <see cref="PropertyName" /> extended property,
        /// that can then be set to any component that is of type matching the extendee.
        /// </para>
        /// <para>
        /// The value of the extended property will only be set in design mode,
        /// or at the run time after the user code has called
        /// <see cref="ComponentExtension.EndInit" />, i.e. after the expected set
        /// of extended properties has been set on the provider.
        /// </para>
        /// <para>
        /// Setting an <see cref="INamedReference" /> does not mark the provider as set.
        /// </para>
        /// </remarks>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DefaultValue(null)]
        [Browsable(false)]
        [Description("Specifies extender provider.")]
        [TypeConverter(typeof(WpfComponentReferenceConverter<IComponent, NamedReference>))]
        [ConstructorArgument("provider")]
        [CanBeNull]
        public IComponent Provider
        {
            get { return this._provider; }
            set
            {
                // The assignment counts for EndInit's rules even when the value is null, but null
                // neither replaces the stored provider nor triggers application.
                this._providerIsSet0 = true;
                if (value == null)
                    return;
                this._provider = value;
                // A named reference is stored but never marks the provider as set, so no provider
                // call happens until a real component is assigned.
                if (value is INamedReference)
                    return;
                this._providerIsSet = true;
                this._anySettedPropertyChanged = true;
                this.TrySetProperty();
            }
        }


        /// <summary>
        /// Gets or sets the name of the extended property to be set.
        /// </summary>
        /// <value>
        /// The default value is null.
        /// </value>
        [DefaultValue(null)]
        [Browsable(false)]
        [Description("Specifies name of extended property.")]
        [ConstructorArgument("propertyName")]
        [CanBeNull]
        public string PropertyName
        {
            get { return this._propertyName; }
            set
            {
                // Unlike Provider and Extendee, null is stored here and still marks the name as
                // set; SetPropertyCore then rejects it when it tries to apply.
                this._propertyName = value;
                this._propertyNameIsSet = true;
                this._anySettedPropertyChanged = true;
                this.TrySetProperty();
            }
        }


        /// <summary>
        /// Gets or sets a component that receives the extended property.
        /// </summary>
        /// <remarks>
        /// <para>
        /// When the extension gets its owner, the value is set to the owner component.
        /// </para>
        /// </remarks>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DefaultValue(null)]
        [Browsable(false)]
        [Description("Specifies component to receive the extended property.")]
        [TypeConverter(typeof(WpfComponentReferenceConverter<IComponent, NamedReference>))]
        [ConstructorArgument("extendee")]
        [CanBeNull]
        public IComponent Extendee
        {
            get { return this._extendee; }
            set
            {
                this._extendeeIsSet0 = true;
                if (value == null)
                    return;
                this._extendee = value;
                {
                    INamedReference namedReference = value as INamedReference;
                    // An unresolved named reference is kept but treated as not yet set, while one
                    // that resolves counts as set; Provider, by contrast, never counts a named
                    // reference as set.
                    if ((namedReference != null) && (namedReference.GetCurrentReference() == null))
                        return;
                }
                this._extendeeIsSet = true;
                this._anySettedPropertyChanged = true;
                this.TrySetProperty();
            }
        }


        /// <summary>
        /// Gets or sets a value to be set for the extended property.
        /// </summary>
        [Description("Specifies value of extended property.")]
        [ConstructorArgument("value")]
        public object Value
        {
            get { return this._value; }
            set
            {
                // Null is stored and counts as an assigned value; SetPropertyCore then skips the
                // type test on the value parameter.
                this._value = value;
                this._valueIsSet = true;
                this._anySettedPropertyChanged = true;
                this.TrySetProperty();
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether the value is to be treated as a reference
        /// instead of value.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        [Description("Specifies whether value is reference.")]
        public bool IsReference { get; set; }


        /// <summary>
        /// Set only by the constructors; the class itself only passes it on to copies.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        internal PropertyDescriptor PropertyDescriptor { get; }

        #endregion

        #region Internal overridable instance methods

        /// <summary>
        /// The base implementation always asks for serialization; derived types in this assembly
        /// can override it.
        /// </summary>
        internal virtual bool ShouldSerialize()
        {
            return true;
        }


        #endregion

        #region Public instance methods

        public override void BeginInit()
        {
            // Clearing the change flag here means EndInit applies only values assigned inside this
            // block.
            this._initializing = true;
            this._anySettedPropertyChanged = false;
        }


        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "PropertyName")]
        public override void EndInit()
        {
            // Initialization ends before validation, so the SetProperty call reached below is no
            // longer held back by _initializing.
            this._initializing = false;
            // In design mode the checks look only at whether members were assigned, not at their
            // values. The run-time branch also requires a non-null Provider, PropertyName and
            // Extendee where they are required. For example, with _extendeeCanBeUninitialized true
            // an extendee that was never assigned passes, while with null it throws.
            if (NameScopeHelper.IsDesignMode())
            {
                if (this._providerCanBeUninitialized.HasValue)
                {
                    if (this._providerIsSet0 && (!this._providerCanBeUninitialized.Value))
                        throw new InvalidOperationException(Resource1.SetExtendedProperty_ProviderMustNotBeSetText);
                }
                else
                {
                    if (!this._providerIsSet0)
                        throw new InvalidOperationException(Resource1.SetExtendedProperty_ProviderMustBeSetText);
                }
                if (this._extendeeCanBeUninitialized.HasValue)
                {
                    if (this._extendeeIsSet0 && (!this._extendeeCanBeUninitialized.Value))
                        throw new InvalidOperationException(Resource1.SetExtendedProperty_ExtendeeMustNotBeSetText);
                }
                else
                {
                    if (!this._extendeeIsSet0)
                        throw new InvalidOperationException(Resource1.SetExtendedProperty_ExtendeeMustBeSetText);
                }
                if (!this._propertyNameIsSet)
                    throw new InvalidOperationException(Resource1.SetExtendedProperty_PropertyNameMustBeSetText);
                if (!this._valueIsSet)
                    throw new InvalidOperationException(Resource1.SetExtendedProperty_ValueMustBeSetText);
                // TrySetProperty2 is called directly, so instances built with immediate
                // application turned off still apply their value here, provided all four members
                // were set usably.
                if (this._anySettedPropertyChanged)
                    this.TrySetProperty2();
            }
            else
            {
                if (this._providerCanBeUninitialized.HasValue)
                {
                    if (this._providerIsSet0 && (!this._providerCanBeUninitialized.Value))
                        throw new InvalidOperationException(Resource1.SetExtendedProperty_ProviderMustNotBeSetText);
                }
                else
                {
                    if (!this._providerIsSet0)
                        throw new InvalidOperationException(Resource1.SetExtendedProperty_ProviderMustBeSetText);
                    PublicNoContract.RequiresNotNull(this.Provider, "Provider");
                }
                // PropertyName is required at run time whatever the rules on provider and
                // extendee.
                PublicNoContract.RequiresNotNull(this.PropertyName, "PropertyName");
                if (this._extendeeCanBeUninitialized.HasValue)
                {
                    if (this._extendeeIsSet0 && (!this._extendeeCanBeUninitialized.Value))
                        throw new InvalidOperationException(Resource1.SetExtendedProperty_ExtendeeMustNotBeSetText);
                }
                else
                {
                    if (!this._extendeeIsSet0)
                        throw new InvalidOperationException(Resource1.SetExtendedProperty_ExtendeeMustBeSetText);
                    PublicNoContract.RequiresNotNull(this.Extendee, "Extendee");
                }
                if (!this._valueIsSet)
                    throw new InvalidOperationException(Resource1.SetExtendedProperty_ValueMustBeSetText);
                if (this._anySettedPropertyChanged)
                    this.TrySetProperty2();
            }
        }


        /// <summary>
        /// When no provider was assigned and a default provider type is known, the first sibling
        /// component of that type, or a named reference currently pointing to one, becomes the
        /// provider. The provider is chosen before Extendee is assigned, so assigning the extendee
        /// can already find all four members usable and apply the value. A non-null component
        /// replaces any earlier extendee; a null one only marks the extendee as assigned.
        /// </summary>
        void IElementExtension.SetOwner(IComponent component, ComponentCollection components)
        {
            if ((this.Provider == null) && (components != null) && (this._defaultProviderType != null))
            {
                foreach (IComponent device in components)
                {
                    if (this._defaultProviderType.IsInstanceOfType(device))
                    {
                        this.Provider = device;
                        break;
                    }
                    else
                    {
                        INamedReference namedReference = device as INamedReference;
                        // A named reference is matched by the type of the object it currently
                        // resolves to, but the reference itself becomes the provider, which the
                        // Provider setter stores without marking it as set.
                        if ((namedReference != null) && (this._defaultProviderType.IsInstanceOfType(namedReference.GetCurrentReference())))
                        {
                            this.Provider = device;
                            break;
                        }
                    }
                }
            }
            this.Extendee = component;
        }

        #endregion

        #region Implementation of ICloneable

        /// <summary>
        /// Returns a clone of this object.
        /// </summary>
        public virtual object Clone()
        {
            // Cloning goes through the copy constructor, so Value is weakly cloned unless
            // IsReference is true.
            return this.DeepClone();
        }

        #endregion

        #region Private methods

        [NotNull]
        private SetExtendedProperty DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<SetExtendedProperty>();
            return new SetExtendedProperty(this);
        }

        private void TrySetProperty()
        {
            // The setters go through this gate; with it false, only EndInit can trigger
            // application.
            if (!this._trySetProperty)
                return;
            this.TrySetProperty2();
        }

        private void TrySetProperty2()
        {
            // All four members must have been assigned usably; otherwise the call does nothing,
            // and a later assignment or EndInit tries again.
            if (!this._providerIsSet)
                return;
            if (!this._extendeeIsSet)
                return;
            if (!this._propertyNameIsSet)
                return;
            if (!this._valueIsSet)
                return;
            this.SetProperty();
        }


        private void SetProperty()
        {
            // Inside a BeginInit/EndInit block the call is deferred; EndInit reaches this method
            // again through TrySetProperty2.
            if (this._initializing)
                return;
            this.SetPropertyCore();
            // Reset only after a successful call, so if SetPropertyCore throws, the next EndInit
            // still sees pending changes.
            this._anySettedPropertyChanged = false;
        }


        /// <summary>
        /// Derived types can replace how the value is applied. The base version first rejects a
        /// null provider, name or extendee, even when the assigned-flags passed.
        /// </summary>
        protected virtual void SetPropertyCore()
        {
            if (this.Provider == null)
                throw new InvalidOperationException(Resource1.SetExtendedProperty_ProviderCannotBeNullText);
            if (this.PropertyName == null)
                throw new InvalidOperationException(Resource1.SetExtendedProperty_PropertyNameCannotBeNullText);
            if (this.Extendee == null)
                throw new InvalidOperationException(Resource1.SetExtendedProperty_ExtendeeCannotBeNullText);

            // Find the method by reflection
            MethodInfo[] methods = this.Provider?.GetType().GetMethods();
            // The first public method in reflection order that matches is used: its name must be
            // the prefix plus PropertyName, it must return void and take two parameters, the first
            // accepting the extendee and the second accepting the value. For example, PropertyName
            // "ToolTip" with an extendee derived from Control and a string value matches
            // SetToolTip(Control, string).
            MethodInfo selectedMethod = null;
            if (methods != null)
                foreach (MethodInfo method in methods)
                {
                    if (method == null)
                        continue;
                    if (!string.Equals(method.Name, this._extendedPropertyPrefix + PropertyName))
                        continue;
                    if (method.ReturnType != typeof(void))
                        continue;
                    ParameterInfo[] parameters = method.GetParameters();
                    if (parameters.Length != 2)
                        continue;
                    ParameterInfo extendeeParameterInfo = parameters[0];
                    if (extendeeParameterInfo == null)
                        continue;
                    if (!extendeeParameterInfo.ParameterType.IsInstanceOfType(this.Extendee))
                        continue;
                    ParameterInfo valueParameterInfo = parameters[1];
                    if (valueParameterInfo == null)
                        continue;
                    {
                        // A null value skips the type test, so the first method that matches on
                        // name and extendee is chosen whatever its value type.
                        if (this.Value != null)
                            if (!valueParameterInfo.ParameterType.IsInstanceOfType(this.Value))
                                continue;
                    }
                    selectedMethod = method;
                    break;
                }
            if (selectedMethod == null)
            {
                // The message names the method searched for and the extendee, value and provider
                // types, reporting object as the value type when Value is null.
                throw new InvalidOperationException(
                    string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    Resource1.SetExtendedProperty_CannotFindMethodTextFormat,
                    (this._extendedPropertyPrefix + PropertyName), this.Extendee.GetType().FullName, 
                    (this.Value?.GetType() ?? typeof(object)).FullName,
                    this.Provider.GetType().FullName));
            }

            // Check if we can prepare the object for change
            ISupportInitialize supportInitialize = this.Provider as ISupportInitialize;
            // Wrapping the call in the provider's own BeginInit and EndInit lets it treat the
            // change as one batch. If the invoked method throws, the exception surfaces wrapped by
            // reflection and EndInit is not called.
            if (supportInitialize != null)
                supportInitialize.BeginInit();

            // Invoke the method
            selectedMethod.Invoke(this.Provider, new Object[2] {this.Extendee, this.Value});

            // Let the object object change its state
            if (supportInitialize != null)
                supportInitialize.EndInit();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Value is always serialized, even when null, so markup written from an instance always
        /// assigns Value, which EndInit requires.
        /// </summary>
        private bool ShouldSerializeValue()
        {
            return true;
        }


        private void ResetValue()
        {
            // Goes through the setter, so resetting counts as assigning null and may apply it
            // right away.
            this.Value = null;
        }

        #endregion

        #region Object invariant

        /// <summary>
        /// Defines object invariant.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // Code Contracts invariant: the method-name prefix is never null.
            Contract.Invariant(this._extendedPropertyPrefix != null);
        }

        #endregion
    }
}
