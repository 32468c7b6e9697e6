/*
 * Sets an extender-provider property declaratively by calling the provider's public void method
 * named "Set" plus PropertyName, passing the extendee and the value, through reflection. Each of
 * Provider, PropertyName, Extendee and Value records when it is assigned. When all four hold
 * usable values, the call runs either straight from a setter, if the instance was built to do so,
 * or at EndInit. Nothing is called between BeginInit and EndInit, and EndInit first checks which
 * of the four are required, optional or forbidden. As an element extension, it can receive its
 * extendee through SetOwner and pick a provider of a default type from a component collection.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Referencing.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Presentation.ComponentModel.Internal;
using BriviNex.BaseLib.Presentation.ComponentModel.Internal.Utilities;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Presentation.ComponentModel
{
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof (ExpandableObjectConverter))]
    [DisplayName("Set Extended Property")]
    public class SetExtendedProperty : ComponentExtension, IValueSource, ICloneable, IElementExtension
    {
        /// <summary>
        /// Combined with PropertyName to form the method name; for example, "ToolTip" looks up
        /// SetToolTip.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _extendedPropertyPrefix = "Set";
        [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IComponent _provider;
        [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _propertyName;
        [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IComponent _extendee;
        [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _value;
        /// <summary>
        /// The flags without the 0 suffix mean a usable value is present and gate the reflection
        /// call. The flags with the 0 suffix record any assignment, even null, and feed EndInit's
        /// required or forbidden checks.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _providerIsSet;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _extendeeIsSet;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _providerIsSet0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _extendeeIsSet0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _propertyNameIsSet;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _valueIsSet;

        /// <summary>
        /// When true, each setter tries the call as soon as all four values are usable. It is
        /// assigned last in the private constructor, so the setters run during construction never
        /// trigger the call.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _trySetProperty;
        /// <summary>
        /// True between BeginInit and EndInit; SetProperty does nothing while it is set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _initializing;
        /// <summary>
        /// Set by every setter and cleared by BeginInit and by a completed call, so EndInit only
        /// calls when something changed since then.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _anySettedPropertyChanged;
        /// <summary>
        /// Three states: null means the value must be assigned, true means it may be omitted, and
        /// false means any assignment, even null, fails EndInit. The default is optional for the
        /// extendee and required for the provider.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool? _extendeeCanBeUninitialized = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool? _providerCanBeUninitialized;
        /// <summary>
        /// Used only by SetOwner to pick a provider from the component collection when none is set.
        /// </summary>
        [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Type _defaultProviderType;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SetExtendedProperty()
            : this(null, null, null, null, false, true, null, false)
        {
            // Empty
        }

        /// <summary>
        /// Makes both provider and extendee optional, so SetOwner can supply the extendee and a
        /// component of defaultProviderType can supply the provider.
        /// </summary>
        internal SetExtendedProperty([NotNull] Type defaultProviderType)
            : this(true, true)
        {
            _defaultProviderType = defaultProviderType;
        }

        private SetExtendedProperty(bool? providerCanBeUninitialized, bool? extendeeCanBeUninitialized)
            : this(null, null, null, null, false, true, null, false)
        {
            // These readonly fields are written after the chained constructor, overriding the
            // field initializers.
            _providerCanBeUninitialized = providerCanBeUninitialized;
            _extendeeCanBeUninitialized = extendeeCanBeUninitialized;
        }

        /// <summary>
        /// Value counts as set even when null. Setters never trigger the call here, because
        /// trySetProperty is false, so it runs only from EndInit.
        /// </summary>
        internal SetExtendedProperty([NotNull] IComponent provider, [NotNull] string propertyName,
            [NotNull] IComponent extendee, [CanBeNull] object value, [CanBeNull] PropertyDescriptor propertyDescriptor)
            : this(
                Check.PassThroughNonNull(provider, nameof(provider)),
                Check.PassThroughNonNull(propertyName, nameof(propertyName)),
                Check.PassThroughNonNull(extendee, nameof(extendee)),
                value, true, false, propertyDescriptor, false)
        {
            // Empty
        }

        /// <summary>
        /// Copies the instance; Value is weak-cloned unless IsReference, in which case the same
        /// object is shared. The tri-state flags and the default provider type are copied
        /// afterwards.
        /// </summary>
        internal SetExtendedProperty([NotNull] SetExtendedProperty setExtendedProperty)
            : this(
                Check.PassThroughNonNull(setExtendedProperty, nameof(setExtendedProperty)).Provider,
                setExtendedProperty.PropertyName,
                setExtendedProperty.Extendee,
                setExtendedProperty.IsReference ? setExtendedProperty.Value :
                    ObjectUtilities.WeakClone(setExtendedProperty.Value),
                setExtendedProperty._valueIsSet,
                setExtendedProperty._trySetProperty,
                setExtendedProperty.PropertyDescriptor,
                setExtendedProperty.IsReference)
        {
            _providerCanBeUninitialized = setExtendedProperty._providerCanBeUninitialized;
            _extendeeCanBeUninitialized = setExtendedProperty._extendeeCanBeUninitialized;
            _defaultProviderType = setExtendedProperty._defaultProviderType;
        }

        /// <summary>
        /// Unlike the copying constructor above, this shares Value without cloning and can drop the
        /// extendee.
        /// </summary>
        internal SetExtendedProperty([NotNull] SetExtendedProperty setExtendedProperty, bool resetExtendee)
            : this(Check.PassThroughNonNull(setExtendedProperty, nameof(setExtendedProperty)).Provider,
                setExtendedProperty.PropertyName,
                resetExtendee ? null : setExtendedProperty.Extendee,
                setExtendedProperty.Value,
                setExtendedProperty._valueIsSet,
                setExtendedProperty._trySetProperty,
                setExtendedProperty.PropertyDescriptor,
                setExtendedProperty.IsReference)
        {
            _providerCanBeUninitialized = setExtendedProperty._providerCanBeUninitialized;
            _extendeeCanBeUninitialized = setExtendedProperty._extendeeCanBeUninitialized;
            _defaultProviderType = setExtendedProperty._defaultProviderType;
        }

        private SetExtendedProperty([CanBeNull] IComponent provider, [CanBeNull] string propertyName,
            [CanBeNull] IComponent extendee, [CanBeNull] object value, bool setValue, bool trySetProperty,
            [CanBeNull] PropertyDescriptor propertyDescriptor,  bool isReference)
        {
            // This must be set in constructor for design mode
            PropertyDescriptor = propertyDescriptor;
            // IsReference is assigned before the value properties so it is in place before any
            // setter runs.
            IsReference = isReference;

            // Null arguments are skipped entirely, so their assignment flags stay false; assigning
            // null through a property would instead mark it as assigned.
            if (provider != null)
                Provider = provider;
            if (propertyName != null)
                PropertyName = propertyName;
            if (extendee != null)
                Extendee = extendee;
            // setValue rather than a null check decides whether Value counts as set, so a null
            // value can be supplied deliberately.
            if (setValue)
                Value = value;

            _trySetProperty = trySetProperty;
        }

        /// <summary>
        /// Gets or sets extender provider.
        /// </summary>
        [CanBeNull]
        [System.Windows.Markup.ConstructorArgument("provider")]
        [TypeConverter(typeof(AutoExtensibleComponentReferenceConverter<IComponent>))]
        [DefaultValue(null)]
        [Browsable(false)]
        [Description("Specifies extender provider.")]
        public IComponent Provider
        {
            get { return _provider; }
            [SuppressMessage("ReSharper", "ImplicitlyCapturedClosure")]
            set
            {
                // The flag is set before the null check, so assigning null counts as an assignment
                // for EndInit while keeping the previous provider.
                _providerIsSet0 = true;

                if (value == null)
                    return;

                _provider = value;

                // A provider given as INamedReference is stored but not counted as usable, so it
                // never triggers the call on its own.
                if (value is INamedReference) // Creates a problem in designer
                    return;

                _providerIsSet = true;
                _anySettedPropertyChanged = true;
                TrySetProperty();
            }
        }

        /// <summary>
        /// Gets or sets name of extended property.
        /// </summary>
        [CanBeNull]
        [System.Windows.Markup.ConstructorArgument("propertyName")]
        [DefaultValue(null)]
        [Browsable(false)]
        [Description("Specifies name of extended property.")]
        public string PropertyName
        {
            get { return _propertyName; }
            [SuppressMessage("ReSharper", "ImplicitlyCapturedClosure")]
            set
            {
                // Any string, including null, counts as set; SetPropertyCore rejects a null name
                // later.
                _propertyName = value;
                _propertyNameIsSet = true;

                _anySettedPropertyChanged = true;
                TrySetProperty();
            }
        }

        /// <summary>
        /// Gets or sets component to receive the extended property.
        /// </summary>
        [CanBeNull]
        [System.Windows.Markup.ConstructorArgument("extendee")]
        [TypeConverter(typeof(AutoExtensibleComponentReferenceConverter<IComponent>))]
        [DefaultValue(null)]
        [Browsable(false)]
        [Description("Specifies component to receive the extended property.")]
        public IComponent Extendee
        {
            get { return _extendee; }
            [SuppressMessage("ReSharper", "ImplicitlyCapturedClosure")]
            set
            {
                _extendeeIsSet0 = true;

                if (value == null)
                    return;

                // The value is stored even when it is an unresolved reference, but only a
                // non-reference or a reference that currently resolves counts as usable.
                _extendee = value;

                // Extendee can be passed as a reference to break cross root references in XAML.
                if (value is INamedReference extendeeReference && (extendeeReference.GetCurrentReference() == null))
                    return;

                _extendeeIsSet = true;
                _anySettedPropertyChanged = true;
                TrySetProperty();
            }
        }

        /// <summary>
        /// Gets or sets value of extended property.
        /// </summary>
        [System.Windows.Markup.ConstructorArgument("value")]
        [Description("Specifies value of extended property.")]
        [DisplayName("Value")]
        public object Value
        {
            get { return _value; }
            [SuppressMessage("ReSharper", "ImplicitlyCapturedClosure")]
            set
            {
                // Null counts as a set value.
                _value = value;
                _valueIsSet = true;

                _anySettedPropertyChanged = true;
                TrySetProperty();
            }
        }

        /// <summary>
        /// Gets or sets whether value is reference.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        [Description("Specifies whether value is reference.")]
        public bool IsReference { get; set; }

        /// <summary>
        /// Gets the property descriptor, if any.
        /// </summary>
        [CanBeNull]
        [Browsable(false)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        // ReSharper disable once UnusedAutoPropertyAccessor.Local
        internal PropertyDescriptor PropertyDescriptor { get; }


        internal virtual bool ShouldSerialize()
        {
            return true;
        }


        public override void BeginInit()
        {
            // Clearing the flag here means values passed to a constructor before BeginInit do not
            // trigger a call at EndInit unless something is set again during initialization.
            _initializing = true;
            _anySettedPropertyChanged = false;
        }

        public override void EndInit()
        {
            // This is cleared first because SetProperty returns early while it is set.
            _initializing = false;

            // Design mode checks only whether each value was assigned, not whether it is null, and
            // uses the PropertyName flag instead of a null test.
            if (NameScopeHelper.IsDesignMode())
            {
                if (_providerCanBeUninitialized == null)
                {
                    if (!_providerIsSet0)
                        throw new InvalidOperationException(Resource1.SetExtendedProperty_ProviderMustBeSetText)
                            .SetErrorId("BriviNex.{31458A3E}");
                }
                else
                {
                    if (_providerIsSet0)
                    {
                        if (!_providerCanBeUninitialized.Value)
                            throw new InvalidOperationException(Resource1.SetExtendedProperty_ProviderMustNotBeSetText)
                                .SetErrorId("BriviNex.{87F60032}");
                    }
                    // else Okay: Can be unspecified
                }

                if (_extendeeCanBeUninitialized == null)
                {
                    if (!_extendeeIsSet0)
                        throw new InvalidOperationException(Resource1.SetExtendedProperty_ExtendeeMustBeSetText)
                            .SetErrorId("BriviNex.{72A4724C}");
                }
                else
                {
                    if (_extendeeIsSet0)
                    {
                        if (!_extendeeCanBeUninitialized.Value)
                            throw new InvalidOperationException(Resource1.SetExtendedProperty_ExtendeeMustNotBeSetText)
                                .SetErrorId("BriviNex.{7F19E970}");
                    }
                    // else Okay: Can be unspecified
                }

                if (!_propertyNameIsSet)
                    throw new InvalidOperationException(Resource1.SetExtendedProperty_PropertyNameMustBeSetText)
                        .SetErrorId("BriviNex.{7C2BDFB2}");

                if (!_valueIsSet)
                    throw new InvalidOperationException(Resource1.SetExtendedProperty_ValueMustBeSetText)
                        .SetErrorId("BriviNex.{0D28AAB8}");

                if (_anySettedPropertyChanged)
                    TrySetProperty2();

                return;
            }


            // At runtime a required provider must be both assigned and non-null. Null assignments
            // never overwrite _provider, so it is null only if no non-null provider was ever
            // given.
            if (_providerCanBeUninitialized == null)
            {
                if (!_providerIsSet0)
                    throw new InvalidOperationException(Resource1.SetExtendedProperty_ProviderMustBeSetText)
                        .SetErrorId("BriviNex.{8A802BE2}");

                // ReSharper disable once ConditionIsAlwaysTrueOrFalse
                if (Provider == null)
                    throw new InvalidOperationException(Resource1.SetExtendedProperty_ProviderCannotBeNullText)
                        .SetErrorId("BriviNex.{A4CD2911}");
            }
            else
            {
                if (_providerIsSet0)
                {
                    if (!_providerCanBeUninitialized.Value)
                        throw new InvalidOperationException(Resource1.SetExtendedProperty_ProviderMustNotBeSetText)
                            .SetErrorId("BriviNex.{7B8FF494}");
                }
                // else Okay: Can be unspecified
            }


            // PropertyName is required at runtime whatever the provider and extendee settings are.
            if (PropertyName == null)
                throw new InvalidOperationException(Resource1.SetExtendedProperty_PropertyNameCannotBeNullText)
                    .SetErrorId("BriviNex.{882A686C}");

            if (_extendeeCanBeUninitialized == null)
            {
                if (!_extendeeIsSet0)
                    throw new InvalidOperationException(Resource1.SetExtendedProperty_ExtendeeMustBeSetText)
                        .SetErrorId("BriviNex.{D381737D}");

                // ReSharper disable once ConditionIsAlwaysTrueOrFalse
                if (Extendee == null)
                    throw new InvalidOperationException(Resource1.SetExtendedProperty_ExtendeeCannotBeNullText)
                        .SetErrorId("BriviNex.{AA640412}");
            }
            else
            {
                if (_extendeeIsSet0)
                {
                    if (!_extendeeCanBeUninitialized.Value)
                        throw new InvalidOperationException(Resource1.SetExtendedProperty_ExtendeeMustNotBeSetText)
                            .SetErrorId("BriviNex.{37C39E5A}");
                }
                // else Okay: Can be unspecified
            }

            if (!_valueIsSet)
                throw new InvalidOperationException(Resource1.SetExtendedProperty_ValueMustBeSetText)
                    .SetErrorId("BriviNex.{EB59CEC8}");

            // TrySetProperty2 still needs all four usable values, so with an optional extendee
            // left unset EndInit succeeds without calling; a later SetOwner can then trigger the
            // call if setters are allowed to.
            if (_anySettedPropertyChanged)
                TrySetProperty2();
        }


        void IElementExtension.SetOwner(IComponent component, ComponentCollection components)
        {
            // The collection must be null or contain no null entries.
            Always.RequiresNullOrAllNotNull(components, nameof(components));


            // A provider of the default type is searched for only when none is set. The first
            // component that is an instance of that type wins, or a named reference whose current
            // target is one.
            if ((Provider == null) && (components != null) && (_defaultProviderType != null))
            {
                foreach (IComponent proxyObject in components)
                {
                    if (_defaultProviderType.IsInstanceOfType(proxyObject))
                    {
                        Provider = proxyObject;
                        break;
                    }

                    if (proxyObject is INamedReference proxiedReference)
                    {
                        if (_defaultProviderType.IsInstanceOfType(proxiedReference.GetCurrentReference()))
                        {
                            Provider = proxyObject;
                            break;
                        }
                    }
                }
            }

            // Extendee is assigned last, so the call can only fire once any provider found above
            // is in place.
            Extendee = component;
        }


        public virtual object Clone()
        {
            // Goes through the copying constructor, so Value is weak-cloned unless IsReference.
            return DeepClone();
        }


        [NotNull]
        private SetExtendedProperty DeepClone()
        {
            return new SetExtendedProperty(this);
        }




        private void TrySetProperty()
        {
            // This gate is skipped by EndInit, which calls TrySetProperty2 directly.
            if (!_trySetProperty)
                return;
            TrySetProperty2();
        }

        private void TrySetProperty2()
        {
            // All four values must be usable; a missing one makes this return silently rather than
            // throw.
            if (!_providerIsSet)
                return;
            if (!_extendeeIsSet)
                return;
            if (!_propertyNameIsSet)
                return;
            // ReSharper disable ConditionIsAlwaysTrueOrFalse
            if (!_valueIsSet)
                return;
            // ReSharper restore ConditionIsAlwaysTrueOrFalse

            SetProperty();
        }

        private void SetProperty()
        {
            if (_initializing)
                return;

            SetPropertyCore();
            // Cleared only after the call completes, so a throwing call leaves the change pending
            // for the next EndInit.
            _anySettedPropertyChanged = false;
        }


        protected virtual void SetPropertyCore()
        {
            if (Provider == null)
                throw new InvalidOperationException(Resource1.SetExtendedProperty_ProviderCannotBeNullText)
                    .SetErrorId("BriviNex.{07D8FDE5}");

            // PropertyName can be null here, because assigning null still marks it as set.
            if (PropertyName == null)
                throw new InvalidOperationException(Resource1.SetExtendedProperty_PropertyNameCannotBeNullText)
                    .SetErrorId("BriviNex.{50234F7F}");

            if (Extendee == null)
                throw new InvalidOperationException(Resource1.SetExtendedProperty_ExtendeeCannotBeNullText)
                    .SetErrorId("BriviNex.{E95BBEE9}");


            // The method is picked from public methods: it must have the prefixed name, return
            // void, take exactly two parameters whose first accepts Extendee, and have a second
            // that accepts Value. The first such method in reflection order is used; for example,
            // PropertyName "ToolTip" with a Button extendee and a string value matches
            // SetToolTip(Control, string).
            var methods = Provider?.GetType().GetMethods();
            MethodInfo method = null;
            if (methods != null)
            {
                foreach (MethodInfo m in methods)
                {
                    if (string.Equals(m.Name, _extendedPropertyPrefix + PropertyName))
                    {
                        if (m.ReturnType == typeof(void))
                        {
                            // The method has the correct name and return value.
                            // Now check the number and types of its parameters.

                            var parameters = m.GetParameters();
                            if (parameters.Length == 2 && parameters[0].ParameterType.IsInstanceOfType(Extendee))
                            {
                                // A null Value matches any second parameter type.
                                if (Value == null || parameters[1].ParameterType.IsInstanceOfType(Value))
                                {
                                    // The method matches the signature.
                                    method = m;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            if (method == null)
            {
                // The message lists the expected method name, the extendee type, the value type
                // (object when Value is null), and the provider type.
                throw new InvalidOperationException(
                    string.Format(CultureInfo.CurrentCulture,
                        Resource1.SetExtendedProperty_CannotFindMethodTextFormat,
                        _extendedPropertyPrefix + PropertyName,
                        Extendee.GetType().FullName,
                        (Value?.GetType() ?? typeof(object)).FullName,
                        Provider?.GetType().FullName ?? "??")
                    ).SetErrorId("BriviNex.{E118B30A}");
            }

            // A provider that supports ISupportInitialize is bracketed with BeginInit and EndInit
            // around the call. If the invoked method throws, MethodInfo.Invoke wraps the exception
            // in TargetInvocationException and EndInit is not reached.
            var supportInitialize = Provider as ISupportInitialize;
            supportInitialize?.BeginInit();

            // The argument order matches the matched signature: extendee first, then value.
            method.Invoke(Provider, new[] { Extendee, Value });

            supportInitialize?.EndInit();
        }


        // ReSharper disable once UnusedMember.Local
        private bool ShouldSerializeValue()
        {
            // This and ResetValue follow the ShouldSerialize and Reset naming pattern that
            // TypeDescriptor looks for on the Value property.
            return true;
        }

        // ReSharper disable once UnusedMember.Local
        // ReSharper disable once InconsistentNaming
        private void ResetValue()
        {
            // This goes through the setter, so Value counts as set to null and the call may run.
            Value = null;
        }


        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
