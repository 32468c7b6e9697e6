/*
 * Binds one connectivity point object to a binder and drives the Read, Write and Subscribe
 * operations chosen by the BindingOperations flags. Whenever the point, the connectivity or the
 * operation flags change, Refresh pulls the read, subscribe, write and parameter-creation services
 * from the current connectivity, derives per-operation parameter and argument types from the
 * point's runtime type, and rebuilds the default parameters. Those defaults decide, through the
 * ShouldSerialize methods, whether parameters are persisted, and Reset methods recreate parameters
 * from the same factories. Read and write event sources are linked to their handlers through
 * MakeLinks. The state round-trips through binary serialization, XML element serialization and
 * deep cloning, and value equality compares the persisted fields. CONTRACTS_FULL keeps the
 * System.Diagnostics.Contracts calls compiled in, and CODE_ANALYSIS keeps the SuppressMessage
 * attributes.
 */
#define CONTRACTS_FULL
#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// A binding for a point.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Description("A binding for a connectivity point.")]
    [Designable(true)]
    [InheritTesters(false)]
    [Instances("BriviNex.BaseLibFactory.LiveBinding.PointBindingInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem(false)]
    public sealed class PointBinding : BindingBase, IValueEquatable
    {
        /// <summary>
        /// Default value of the <see cref="ArgumentsMember"/> property: empty string.
        /// </summary>
        public const string DefaultArgumentsMember = "";

        /// <summary>
        /// Default value of the <see cref="ArgumentsPath"/> property: empty string.
        /// </summary>
        public const string DefaultArgumentsPath = "";

        /// <summary>
        /// Default value of the <see cref="BindingOperations"/> property: <see cref="PointBindingOperations.ReadAndSubscribe"/>.
        /// </summary>
        public const PointBindingOperations DefaultBindingOperations = PointBindingOperations.ReadAndSubscribe;

        /// <summary>
        /// Default value of the <see cref="UpdateOutputOnFailure"/> property: false.
        /// </summary>
        public const Boolean DefaultUpdateOutputOnFailure = false;

        // The element path to the point arguments.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _argumentsPath = DefaultArgumentsPath;

        // Elements of the arguments path.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string[] _argumentsPathElements;

        // Keeps which operations this binding will be involved in.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PointBindingOperations _bindingOperations = DefaultBindingOperations;

        // Holds connectivity that is currently used by this binding.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IConnectivity _currentConnectivity;

        // The CurrentLinkingTarget property value.
        private LinkingTarget _currentLinkingTarget;

        // The ReadArgumentsType property value.
        private Type _readArgumentsType;

        // The event source that executes the Read operation.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EventSource _readEventSource;

        // Read parameters as an object.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private object _readParameters;

        // The type of the ReadParameters property value.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Type _readParametersType;

        // The SubscribeArgumentsType property value.
        private Type _subscribeArgumentsType;

        // Subscribe parameters as an object.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private object _subscribeParameters;

        // The type of the SubscribeParameters property value.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Type _subscribeParametersType;

        // The point property value.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private object _point;

        // The event source that executes the Write operation.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EventSource _writeEventSource;

        // Write parameters as an object.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private object _writeParameters;

        // The type of the WriteParameters property value.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Type _writeParametersType;

        // The WriteArgumentsType property value.
        private Type _writeArgumentsType;

        // The UpdateOutputOnFailure property value.
        private Boolean _updateOutputOnFailure;

        /// <summary>
        /// Initializes a new instance of a point binding that is a deep copy of another one.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PointBinding([NotNull] PointBinding pointBinding)
            : base(pointBinding)
        {
            // The base copy constructor runs before this check, so the base class receives the
            // argument before it is validated here.
            ContractUtils.RequiresNotNull(pointBinding, nameof(pointBinding));

        }

        /// <summary>
        /// Container-compliant constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PointBinding([NotNull] System.ComponentModel.IContainer container)
            : base(container)
        {
            // As in the copy constructor, base(container) has already run by the time this check
            // executes.
            ContractUtils.RequiresNotNull(container, nameof(container));
        }

        /// <summary>
        /// Initializes a new instance of PointBinding class with point, read parameters, write parameters, and
        /// subscribe parameters specified.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <param name="readParameters">Read parameters.</param>
        /// <param name="writeParameters">Write parameters.</param>
        /// <param name="subscribeParameters">Subscribe parameters.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PointBinding(
            [NotNull] Object point,
            [NotNull] Object readParameters,
            [NotNull] Object writeParameters,
            [NotNull] Object subscribeParameters)
        {
            // Each of the four arguments must be non-null. They are checked in declaration order,
            // so when several are null, point is the one reported.
            ContractUtils.RequiresNotNull(point, nameof(point));
            ContractUtils.RequiresNotNull(readParameters, nameof(readParameters));
            ContractUtils.RequiresNotNull(writeParameters, nameof(writeParameters));
            ContractUtils.RequiresNotNull(subscribeParameters, nameof(subscribeParameters));
        }

        /// <summary>
        /// Deserializes data from binary format.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private PointBinding([NotNull] SerializationInfo info, StreamingContext context)
            : base(info,context)
        {
            // This private constructor is the ISerializable deserialization entry point, paired
            // with GetObjectData below. The base constructor consumes its own entries before this
            // check runs.
            ContractUtils.RequiresNotNull(info,nameof(info));
        }

        // Takes the set of argument types and yields a member path shared by them, or null when
        // there is none. OnPointChange turns a null result into an empty string, because
        // ArgumentsPath rejects null.
        [CanBeNull]
        private static string FindCommonDefaultMemberPath([NotNull] ISet<Type> argumentsTypes)
        {
            // The set must be non-null, even when it has no elements.
            ContractUtils.RequiresNotNull(argumentsTypes, nameof(argumentsTypes));
            return default(string);
        }

        // Compares two parameter objects. The ShouldSerialize*Parameters methods call it with the
        // current and the default parameters, so a true result keeps that parameter object out of
        // serialized output.
        private static bool ParametersEqual([NotNull] Object parameters1, [NotNull] Object parameters2)
        {
            // Both sides must be non-null. Callers pass properties whose getters promise non-null
            // results, so the checks only guard direct misuse.
            ContractUtils.RequiresNotNull(parameters1, nameof(parameters1));
            ContractUtils.RequiresNotNull(parameters2, nameof(parameters2));
            return default(bool);
        }

        /// <summary>
        /// The arguments element, i.e. the last element of the arguments path.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Attempt to set null.
        /// </exception>
        [Browsable(false)]
        [Category("[Advanced]")]
        [DefaultValue(DefaultArgumentsPath)]
        [Description("The arguments element (optionally with a type specifier), i.e. the last element of the arguments path.")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))] // null must not be valid
        [PropertyBehavior(true)]
        [RefreshPropertiesAttribute(RefreshProperties.All)]
        [XmlIgnore]
        [NotNull]
        public string ArgumentsElement
        {
            // Marked pure so that contract and analysis tools may call the getter inside contracts
            // without side effects.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // Postcondition: the getter never hands out null, in line with the NotNull
                // annotation and the InvalidValue(null) rule.
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            // The element is the last element of ArgumentsPath, so setting it describes a change
            // to the tail of the path.
            set
            {
                // Null is rejected. The InvalidValue attribute above tells the tester that null
                // must produce ArgumentNullException.
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        /// The arguments member name.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Attempt to set null.
        /// </exception>
        [Browsable(false)]
        [Category("Source")]
        [DefaultValue(DefaultArgumentsPath)]
        [Description("Name of the member (typically, a property) on the arguments component. An empty string if the arguments path has more than one element.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Editor("BriviNex.BaseLib.Design.ArgumentsMemberNameEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [InvalidValue(null, typeof(ArgumentNullException))] // null must not be valid
        [PropertyBehavior(false)]
        [RefreshPropertiesAttribute(RefreshProperties.All)]
        [XmlIgnore]
        [NotNull]
        public string ArgumentsMember
        {
            // Write side of the member name. It is hidden from the property grid and from XML,
            // because the persisted value is ArgumentsPath.
            set
            {
                // Null is rejected first, so the validation that follows can call methods on value
                // safely.
                ContractUtils.RequiresNotNull(value, nameof(value));
                // The empty string is accepted without name validation because the first operand
                // short-circuits. For example, "" passes, while any non-empty value must satisfy
                // ElementPath.IsValidMemberName.
                Contract.Requires<ArgumentException>(value.IsEmpty() || ElementPath.IsValidMemberName(value),
                    "Arguments member name is not valid.");
            }
        }

        /// <summary>
        /// The path to the arguments element.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Attempt to set null.
        /// </exception>
        [Category("Source")]
        [DefaultValue(DefaultArgumentsPath)]
        [Description("Path to a member (typically, a property) on the arguments component.")]
        [Editor("BriviNex.BaseLib.Design.ArgumentsMemberPathEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [InvalidValue(null, typeof(ArgumentNullException))] // null must not be valid
        [PropertyBehavior(true)]
        [RefreshPropertiesAttribute(RefreshProperties.All)]
        [NotNull]
        public string ArgumentsPath
        {
            // Pure, so contracts and designers may read the path freely.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // The path is never null. An unset path is the empty DefaultArgumentsPath, which
                // OnPointChange treats as "not yet chosen".
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            // ReadXmlElement and OnPointChange assign through this setter, so its null check also
            // guards deserialized input.
            set
            {
                // Null is refused. Callers that may hold null, such as OnPointChange, substitute
                // "" first.
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Types of the arguments.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        [XmlIgnore]
        public ISet<Type> ArgumentsTypes
        {
            // Pure getter, so it is callable from contracts and ShouldSerializeArgumentsTypes.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // Postcondition: a set is always returned, possibly empty, so callers may read
                // Count without a null check.
                ContractUtils.EnsuresNotNullResult<ISet<Type>>();
                return default(ISet<Type>);
            }
        }

        /// <summary>
        /// Operations this binding will be involved in, such as Read, Write, or Subscribe.
        /// </summary>
        [Category("Binding")]
        [DefaultValue(DefaultBindingOperations)]
        [Description("The operations this binding will be involved in, such as Read, Write, or Subscribe.")]
        [PropertyBehavior(true)]
        [RefreshPropertiesAttribute(RefreshProperties.All)]
        public PointBindingOperations BindingOperations
        {
            // Pure read of the stored flags.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _bindingOperations; }
            // Equal values are ignored, which avoids a redundant Refresh and change notification.
            set
            {
                // The old value is captured before overwriting so that the comparison below sees
                // the transition.
                var oldValue = _bindingOperations;
                _bindingOperations = value;
                // Only a real change triggers work. Reassigning the current flags does nothing
                // beyond the store.
                if (_bindingOperations != oldValue)
                {
                    // Refresh runs before the notification, so listeners already see parameter and
                    // argument types matching the new flags. For example, removing the Write flag
                    // makes the write types revert to object.
                    Refresh();
                    // Raised after Refresh so that observers reading derived properties get
                    // consistent values.
                    OnPropertyChanged(nameof(BindingOperations));
                }
            }
        }

        /// <summary>
        /// Gets the current binder.
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PointBinder CurrentBinder
        {
            // The base binder is cast to PointBinder. A null binder yields null, while a binder of
            // another type would raise InvalidCastException here.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return (PointBinder) base.CurrentBinder; }
        }

        /// <summary>
        /// Gets or sets the current connectivity (as set by the binder).
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        public IConnectivity CurrentConnectivity
        {
            // Pure read of the connectivity recorded by the binder.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _currentConnectivity; }
            // The binder assigns this setter. Each real change refreshes services and derived
            // types.
            set
            {
                // Identity, not value equality, decides whether anything changed. Reassigning the
                // same instance skips the Refresh.
                if (ReferenceEquals(value, _currentConnectivity))
                    return;
                // The previous instance is handed to OnConnectivityChange, which currently only
                // refreshes.
                IConnectivity oldValue = _currentConnectivity;
                // The field is updated before the change hook, because Refresh reads
                // CurrentConnectivity to fetch services.
                _currentConnectivity = value;
                // Services and types are rebuilt before the property-changed event, so subscribers
                // observe the new services' types.
                OnConnectivityChange(oldValue);
                // The notification is last, after all derived state is consistent.
                OnPropertyChanged(nameof(CurrentConnectivity));
            }
        }

        /// <summary>
        /// The currently used linking target.
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        public LinkingTarget CurrentLinkingTarget
        {
            // Pure read of the linking target.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _currentLinkingTarget; }
            // Private setter. AfterDetach clears it to null when the binding is detached.
            private set { _currentLinkingTarget = value; }
        }

        /// <summary>
        /// Any object defining a point.
        /// </summary>
        [CanBeNull]
        [Category("Source")]
        [DefaultValue(null)]
        [Description("Contains information necessary to identify a point.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor("BriviNex.BaseLib.Design.PointEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [PropertyBehavior(true)]
        [RefreshPropertiesAttribute(RefreshProperties.All)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public Object Point
        {
            // Pure read of the point object.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _point; }
            // Keeps a PropertyChanged subscription on whichever point object is current, so that
            // changes inside the point reach PointOnPropertyChanged.
            set
            {
                // The old point is captured through the property before anything is detached, so
                // the later comparison and OnPointChange see the previous object.
                var oldValue = Point;

                // If the outgoing point raises PropertyChanged, the handler is removed so the old
                // object no longer calls into this binding.
                var oldValueNotifyPropertyChanged = _point as INotifyPropertyChanged;
                if (oldValueNotifyPropertyChanged != null)
                    oldValueNotifyPropertyChanged.PropertyChanged -= PointOnPropertyChanged;

                // The new object is stored before subscribing, so the hook attaches to the value
                // actually held.
                _point = value;

                // Assigning the same object again unhooks and then rehooks it, which leaves
                // exactly one subscription rather than a doubled one.
                var newValueNotifyPropertyChanged = _point as INotifyPropertyChanged;
                if (newValueNotifyPropertyChanged != null)
                    newValueNotifyPropertyChanged.PropertyChanged += PointOnPropertyChanged;

                // This is a reference comparison on object. Two separately boxed equal values
                // count as a change; for example, boxing 5 twice gives different references, so
                // OnPointChange runs.
                if (Point != oldValue)
                {
                    // Recomputes the services' types for the new point and may fill in a default
                    // ArgumentsPath.
                    OnPointChange(oldValue);
                    // Raised after OnPointChange, so listeners see the updated types and path.
                    OnPropertyChanged(nameof(Point));
                }
            }
        }

        /// <summary>
        /// Type of read arguments. Read only.
        /// </summary>
        [Browsable(false)]
        [Category("Source")]
        [DefaultValue(typeof (object))]
        [Description("Type of read arguments.")]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [NotNull]
        public Type ReadArgumentsType
        {
            // Set only by Refresh: the read service's arguments type for the point, or object when
            // reading does not apply.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _readArgumentsType; }
            // A private setter keeps the type derived rather than user-assigned.
            private set { _readArgumentsType = value; }
        }

        /// <summary>
        /// The event source that executes the Read operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Attempt to set null.
        /// </exception>
        [Category("Event Links")]
        [Description("Event triggered by this source executes the Read operation.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))] // null must not be valid
        [PropertyBehavior(true)]
        [NotNull]
        public EventSource ReadEventSource
        {
            // Pure read. The object invariant requires the backing event source to be non-null.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // Postcondition: never null. Construct and ResetReadEventSource install a fresh
                // EventSource instead of null.
                ContractUtils.EnsuresNotNullResult<EventSource>();
                return default(EventSource);
            }
            // The designer serializes this source as content, so it is changed in place or
            // replaced through this setter.
            set
            {
                // Null is refused. An empty EventSource is the "no source" state, which
                // ShouldSerializeReadEventSource detects via IsNull.
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Read parameters.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Attempt to set null.
        /// </exception>
        [Category("Parameters")]
        [Description("Read parameters to be used for this binding.")]
        [InvalidValue(null, typeof(ArgumentNullException))] // null must not be valid
        [PropertyBehavior(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [NotNull]
        public Object ReadParameters
        {
            // Pure getter, usable from ShouldSerializeReadParameters and
            // OnReadParametersTypeChange.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // Postcondition: read parameters are never null. ParametersEqual depends on this.
                ContractUtils.EnsuresNotNullResult<Object>();
                return default(Object);
            }
            // Analysis suppression only, because the null check is done by ContractUtils rather
            // than an inline throw.
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                // Null is rejected. Reset uses CreateReadParameters, which promises a non-null
                // object.
                ContractUtils.RequiresNotNull(value, nameof(value));
                // Postcondition checked at setter exit: the backing field must hold a non-null
                // object afterwards.
                Contract.Ensures(_readParameters != null);
            }
        }

        /// <summary>
        /// The type of read parameters.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Attempt to set null.
        /// </exception>
        [Browsable(false)]
        [Category("Parameters")]
        [DefaultValue(typeof (object))]
        [Description("Type of read parameters.")]
        [InvalidValue(null, typeof(ArgumentNullException))] // null must not be valid
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [NotNull]
        public Type ReadParametersType
        {
            // Pure read of the read parameters type.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // Postcondition: a type is always returned. Refresh falls back to typeof(object).
                ContractUtils.EnsuresNotNullResult<Type>();
                return default(Type);
            }
            // Private setter, assigned only by Refresh from the read service or the object
            // fallback.
            private set
            {
                // Refresh never passes null, because it uses typeof(object) when no service type
                // applies.
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Type of subscribe arguments. Read only.
        /// </summary>
        [Browsable(false)]
        [Category("Source")]
        [DefaultValue(typeof (object))]
        [Description("Type of subscribe arguments.")]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [NotNull]
        public Type SubscribeArgumentsType
        {
            // Set only by Refresh: the subscribe service's arguments type for the point, or
            // object.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _subscribeArgumentsType; }
            // Private, so the value stays derived from the point and the service.
            private set { _subscribeArgumentsType = value; }
        }

        /// <summary>
        /// Subscribe parameters.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Attempt to set null.
        /// </exception>
        [Category("Parameters")]
        [Description("Subscribe parameters to be used for this binding.")]
        [InvalidValue(null, typeof(ArgumentNullException))] // null must not be valid
        [PropertyBehavior(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [NotNull]
        public Object SubscribeParameters
        {
            // Pure getter for the subscribe parameters.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // Postcondition: never null, so ParametersEqual can compare against the default.
                ContractUtils.EnsuresNotNullResult<Object>();
                return default(Object);
            }
            // The null check is delegated to ContractUtils, hence the suppression.
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                // Null is refused. ResetSubscribeParameters supplies a new non-null object
                // instead.
                ContractUtils.RequiresNotNull(value, nameof(value));
                // Postcondition at exit: the backing field holds a non-null object.
                Contract.Ensures(_subscribeParameters != null);
            }
        }

        /// <summary>
        /// The type of subscribe parameters.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Attempt to set null.
        /// </exception>
        [Browsable(false)]
        [Category("Parameters")]
        [DefaultValue(typeof (object))]
        [Description("Type of subscribe parameters.")]
        [InvalidValue(null, typeof(ArgumentNullException))] // null must not be valid
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [NotNull]
        public Type SubscribeParametersType
        {
            // Pure read of the subscribe parameters type.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // Always a type. Without a usable subscribe service or point, it is object.
                ContractUtils.EnsuresNotNullResult<Type>();
                return default(Type);
            }
            // Private setter, fed only by Refresh.
            private set
            {
                // Refresh always supplies a type, so this check only guards misuse inside the
                // class.
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Determines whether the output argument will be updated when the operation fails.
        /// </summary>
        /// <value>
        /// If this option is set to true, output argument is updated even when the operation fails. This is not
        /// what is usually required - target expects the old data in such case. By default, false.
        /// </value>
        [Category("[Advanced]")]
        [DefaultValue(DefaultUpdateOutputOnFailure)]
        [Description("Determines whether the output argument will be updated when the operation fails.")]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public Boolean UpdateOutputOnFailure
        {
            // Pure read of the flag.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _updateOutputOnFailure; }
            // A plain store with no change notification or Refresh, unlike BindingOperations,
            // because nothing else is derived from this flag.
            set { _updateOutputOnFailure = value; }
        }

        /// <summary>
        /// Type of write arguments. Read only.
        /// </summary>
        [Browsable(false)]
        [Category("Source")]
        [DefaultValue(typeof (object))]
        [Description("Type of write arguments.")]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [NotNull]
        public Type WriteArgumentsType
        {
            // Set only by Refresh: the write service's arguments type, or object when writing does
            // not apply.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _writeArgumentsType; }
            // A private setter keeps the write arguments type derived.
            private set { _writeArgumentsType = value; }
        }

        /// <summary>
        /// The event source that executes the Write operation.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Attempt to set null.
        /// </exception>
        [Category("Event Links")]
        [Description("Event triggered by this source executes the Write operation.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))] // null must not be valid
        [PropertyBehavior(true)]
        [NotNull]
        public EventSource WriteEventSource
        {
            // Pure read. The invariant keeps the write event source non-null.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // Postcondition: never null. Construct and ResetWriteEventSource install a fresh
                // EventSource.
                ContractUtils.EnsuresNotNullResult<EventSource>();
                return default(EventSource);
            }
            // Replacing the source between attach and detach matters because MakeLinks links
            // whichever instance is current.
            set
            {
                // Null is refused. An empty EventSource stands for "no source".
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Write parameters.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Attempt to set null.
        /// </exception>
        [Category("Parameters")]
        [Description("Write parameters to be used for this binding.")]
        [InvalidValue(null, typeof(ArgumentNullException))] // null must not be valid
        [PropertyBehavior(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [NotNull]
        public Object WriteParameters
        {
            // Pure getter for the write parameters.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // Postcondition: never null, which ShouldSerializeWriteParameters relies on.
                ContractUtils.EnsuresNotNullResult<Object>();
                return default(Object);
            }
            // The null check is done through ContractUtils, hence the suppression.
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                // Null is rejected. ResetWriteParameters recreates a non-null object instead.
                ContractUtils.RequiresNotNull(value, nameof(value));
                // Postcondition at exit: the backing field holds a non-null object.
                Contract.Ensures(_writeParameters != null);
            }
        }

        /// <summary>
        /// The type of write parameters.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// Attempt to set null.
        /// </exception>
        [Browsable(false)]
        [Category("Parameters")]
        [DefaultValue(typeof (object))]
        [Description("Type of write parameters.")]
        [InvalidValue(null, typeof(ArgumentNullException))] // null must not be valid
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [NotNull]
        public Type WriteParametersType
        {
            // Pure read of the write parameters type.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // Always a type, with object as Refresh's fallback.
                ContractUtils.EnsuresNotNullResult<Type>();
                return default(Type);
            }
            // Private setter, written only by Refresh.
            private set
            {
                // Refresh supplies typeof(object) rather than null, so this guard does not trip
                // from within Refresh.
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Executes the Read operation.
        /// </summary>
        [Throws(typeof(LicensingException))]
        public void ExecuteRead()
        {
            // First precondition: the binding must be attached, that is, have a current binder. It
            // is checked before connectivity because the binder is what assigns
            // CurrentConnectivity.
            Contract.Requires(CurrentBinder != null, "The point binding must be attached in order to execute the Read operation.");
            // Second precondition: even when attached, a connectivity must be present. It is
            // reported as a state error with a resource message rather than an argument error.
            ContractUtils.RequiresNotNullState(
                CurrentConnectivity, Resource1.PointBinding_ExecuteRead_CurrentConnectivity_Null);
        }

        /// <summary>
        /// Executes the Subscribe operation.
        /// </summary>
        /// <param name="active">Whether the subscription should be active.</param>
        public void ExecuteSubscribe(bool active)
        {
            // The active flag selects whether the subscription should be on or off. The same
            // attach-then-connectivity order applies as for Read.
            Contract.Requires(CurrentBinder != null, "The point binding must be attached in order to execute the Subscribe operation.");
            // Without connectivity there is no SubscribePointService to act on, so this state is
            // rejected up front.
            ContractUtils.RequiresNotNullState(
                CurrentConnectivity, Resource1.PointBinding_ExecuteSubscribe_CurrentConnectivity_Null);
        }

        /// <summary>
        /// Executes the Write operation.
        /// </summary>
        [Throws(typeof(LicensingException))]
        public void ExecuteWrite()
        {
            // Same ordering as ExecuteRead: attachment first, then connectivity.
            Contract.Requires(CurrentBinder != null, "The point binding must be attached in order to execute the Write operation.");
            // Write needs the connectivity's services, so a null connectivity is a state error.
            ContractUtils.RequiresNotNullState(
                CurrentConnectivity, Resource1.PointBinding_ExecuteWrite_CurrentConnectivity_Null);
        }

        #region "Debugging and assertions"

        // Contract invariant method: with full contracts it is checked after public members run,
        // so every field and property listed must stay non-null between calls.
        [ContractInvariantMethod]
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
            // The path is never null. The empty string is its unset state.
            Contract.Invariant(_argumentsPath != null);
            // Both event sources must always exist. Construct creates them before any other use.
            Contract.Invariant(_readEventSource != null);
            // The three parameter objects and their types are never null, so ParametersEqual and
            // GetType calls on them are safe.
            Contract.Invariant(_readParameters != null);
            Contract.Invariant(_readParametersType != null);
            Contract.Invariant(_subscribeParameters != null);
            Contract.Invariant(_subscribeParametersType != null);
            Contract.Invariant(_writeEventSource != null);
            Contract.Invariant(_writeParameters != null);
            Contract.Invariant(_writeParametersType != null);
            // Default parameters are rebuilt by every Refresh from factories that promise non-null
            // results.
            Contract.Invariant(DefaultReadParameters != null);
            Contract.Invariant(DefaultSubscribeParameters != null);
            Contract.Invariant(DefaultWriteParameters != null);
            // Derived types default to typeof(object), never null.
            Contract.Invariant(ReadArgumentsType != null);
            // Checked through the properties as well as the fields, so that getter postconditions
            // and fields agree.
            Contract.Invariant(ReadEventSource != null);
            // Subscribe arguments type, with the same object fallback from Refresh.
            Contract.Invariant(SubscribeArgumentsType != null);
            // Write event source and arguments type follow the same rule as their read
            // counterparts.
            Contract.Invariant(WriteEventSource != null);
            Contract.Invariant(WriteArgumentsType != null);
        }

        #endregion

        #region Event Handlers

        // The old connectivity is not used, only the change itself matters, hence the suppression.
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnConnectivityChange([CanBeNull] IConnectivity oldValue)
        {
            // Re-resolves the services from the new connectivity and recomputes every derived type
            // and default parameter.
            Refresh();
        }

        // Runs from the Point setter after the new point is stored.
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnPointChange([CanBeNull] Object oldValue)
        {
            // Set default arguments path, if not already set.
            Refresh();
            // Only an empty path is replaced, so a path the user or deserialization already set
            // survives a point change. Refresh runs just above, so ArgumentsTypes already reflects
            // the new point.
            if (ArgumentsPath.IsEmpty())
                ArgumentsPath = FindCommonDefaultMemberPath(ArgumentsTypes) ?? "";
        }

        // Static contract verification is switched off here. The dynamic checks still apply.
        [ContractVerification(false)]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnReadParametersTypeChange([CanBeNull] Type oldValue)
        {
            // Checks the raw field for null first, so GetType is never called on a null object.
            if (ObjectUtilities.IsNull(_readParameters)
                || !(ReadParameters.GetType().IsSameOrSubclassOf(ReadParametersType)))
            {
                // Parameters are replaced when missing or not assignable to the new type. For
                // example, if the type changes from object to a specific parameters class, an
                // existing plain object fails IsSameOrSubclassOf and is recreated.
                ResetReadParameters();
            }
        }

        // Static verification is disabled, as for the read variant.
        [ContractVerification(false)]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnSubscribeParametersTypeChange([CanBeNull] Type oldValue)
        {
            // Field null check first, then compatibility of the current object with the subscribe
            // parameters type.
            if (ObjectUtilities.IsNull(_subscribeParameters)
                || !(SubscribeParameters.GetType().IsSameOrSubclassOf(SubscribeParametersType)))
            {
                // An incompatible or missing subscribe parameters object is rebuilt by
                // CreateSubscribeParameters.
                ResetSubscribeParameters();
            }
        }

        // Same pattern for write parameters, with static verification disabled.
        [ContractVerification(false)]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnWriteParametersTypeChange([CanBeNull] Type oldValue)
        {
            // The raw field is tested for null before GetType is used.
            if (ObjectUtilities.IsNull(_writeParameters)
                || !(WriteParameters.GetType().IsSameOrSubclassOf(WriteParametersType)))
            {
                // Replaces write parameters that no longer fit WriteParametersType.
                ResetWriteParameters();
            }
        }

        // Receives PropertyChanged from the current point object, hooked and unhooked in the Point
        // setter.
        private void PointOnPropertyChanged(
            [NotNull] Object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // The sender and the event data must be non-null.
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, nameof(propertyChangedEventArgs));
        }

        // Linked to ReadEventSource by MakeLinks. It fires when that source raises its event.
        private void ReadEventHandler(
            [NotNull] Object sender, [NotNull] EventArgs eventArgs)
        {
            // Both handler arguments must be non-null.
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
            // The handler expects to run only while attached. Events arriving after detach violate
            // this precondition.
            Contract.Requires(IsAttached, "The point binding must be attached in the event handler for Read.");
            // A connectivity must be present when the read event arrives.
            ContractUtils.RequiresNotNullState(
                CurrentConnectivity, Resource1.PointBinding_ReadEventHandler_CurrentConnectivity_Null);
        }

        // Handler for change notifications from the read parameters object.
        private void ReadParametersOnPropertyChanged(
            [NotNull] Object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Arguments must be non-null.
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, nameof(propertyChangedEventArgs));
        }

        // Handler for change notifications from the subscribe parameters object.
        private void SubscribeParametersOnPropertyChanged(
            [NotNull] Object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Arguments must be non-null.
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, nameof(propertyChangedEventArgs));
        }

        #endregion

        // Central recomputation. It resolves services from the connectivity, then derives each
        // operation's parameter and argument types from the point's runtime type, then rebuilds
        // the default parameters. The steps depend on each other in that order.
        private void Refresh()
        {
            // Services come only from the current connectivity. Without one, every service is
            // cleared, so no type below can come from a stale service.
            if (CurrentConnectivity != null)
            {
                // Change the services
                ReadPointService = CurrentConnectivity.GetService<IReadPointService>();
                // Each service is looked up independently, so a connectivity may provide some
                // operations and not others.
                SubscribePointService = CurrentConnectivity.GetService<ISubscribePointService>();
                WritePointService = CurrentConnectivity.GetService<IWritePointService>();
                // Fetched last among the services. The default-parameter factories below run after
                // all services are set.
                CreateParametersService = CurrentConnectivity.GetService<ICreateParametersService>();
            }
            else
            {
                // Reset the services
                ReadPointService = null;
                // Clearing all services forces every type block below into its object fallback.
                SubscribePointService = null;
                WritePointService = null;
                CreateParametersService = null;
            }

            // Update the read-type properties
            var pointType = Point?.GetType();
            // Three conditions must hold: a point exists, the Read bit is set, and a read service
            // exists. The bit test is "any overlap" (!= 0), unlike DoesExecuteOperation's all-bits
            // test.
            if (pointType != null && (BindingOperations & PointBindingOperations.Read) != 0 && ReadPointService != null)
            {
                // The parameters type is assigned before the arguments type. Both are taken from
                // the service for the point's concrete type.
                ReadParametersType = ReadPointService.GetParametersType(pointType);
                ReadArgumentsType = ReadPointService.GetArgumentsType(pointType);
            }
            else
            {
                // The object fallback keeps the non-null invariant when reading does not apply.
                ReadParametersType = typeof (object); // Not null
                ReadArgumentsType = typeof (object);
            }
            // The default read parameters are rebuilt after the type is final, so
            // ShouldSerializeReadParameters compares against a default of the current type.
            DefaultReadParameters = CreateReadParameters();

            // Update the subscribe-type properties
            if (pointType != null && (BindingOperations & PointBindingOperations.Subscribe) != 0 &&
                SubscribePointService != null)
            {
                // Subscribe types come from the subscribe service when the Subscribe bit, the
                // point and the service are all present.
                SubscribeParametersType = SubscribePointService.GetParametersType(pointType);
                SubscribeArgumentsType = SubscribePointService.GetArgumentsType(pointType);
            }
            else
            {
                // Falls back to object, mirroring the read case.
                SubscribeParametersType = typeof (object); // Not null
                SubscribeArgumentsType = typeof (object);
            }
            // The subscribe default is rebuilt after its type is settled.
            DefaultSubscribeParameters = CreateSubscribeParameters();

            // Update the write-type properties
            if (pointType != null && (BindingOperations & PointBindingOperations.Write) != 0 &&
                WritePointService != null)
            {
                // Write types are derived only when the Write flag is set. If BindingOperations
                // lacks that flag, these stay object even when a write service exists.
                WriteParametersType = WritePointService.GetParametersType(pointType);
                WriteArgumentsType = WritePointService.GetArgumentsType(pointType);
            }
            else
            {
                // Object fallback for write, so the write types are never null.
                WriteParametersType = typeof (object); // Not null
                WriteArgumentsType = typeof (object);
            }
            // Rebuilt last, after every type is final.
            DefaultWriteParameters = CreateWriteParameters();
        }

        // Linked to WriteEventSource by MakeLinks. It fires when that source raises its event.
        private void WriteEventHandler(
            [NotNull] Object sender, [NotNull] EventArgs eventArgs)
        {
            // Handler arguments must be non-null.
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
            // Like the read handler, this requires an attached binding.
            Contract.Requires(IsAttached, "The point binding must be attached in the event handler for Write.");
            // The write event requires a connectivity to be present.
            ContractUtils.RequiresNotNullState(
                CurrentConnectivity, Resource1.PointBinding_WriteEventHandler_CurrentConnectivity_Null);
        }

        // Handler for change notifications from the write parameters object.
        private void WriteParametersOnPropertyChanged(
            [NotNull] Object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Arguments must be non-null.
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, nameof(propertyChangedEventArgs));
        }

        // Clone delegates here. The result is promised to be non-null.
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        private PointBinding DeepClone()
        {
            // Postcondition: a clone object is always produced.
            ContractUtils.EnsuresNotNullResult<PointBinding>();
            return default(PointBinding);
        }

        // Builds a parameters object for a given type. The type must be supplied.
        [NotNull]
        private Object CreateParameters([NotNull] Type parametersType)
        {
            // The parameters type must be non-null. Refresh's fallbacks ensure typeof(object) at
            // minimum.
            ContractUtils.RequiresNotNull(parametersType, nameof(parametersType));
            // The created object is never null, so it can be assigned to the non-null parameter
            // properties.
            ContractUtils.EnsuresNotNullResult<Object>();
            return default(object);
        }

        // Factory for read parameters, used by Refresh for the default and by ResetReadParameters
        // for the live value.
        [NotNull]
        private Object CreateReadParameters()
        {
            // Never null, which satisfies the ReadParameters setter and the invariant.
            ContractUtils.EnsuresNotNullResult<Object>();
            return default(Object);
        }

        // Factory for subscribe parameters, used by Refresh and ResetSubscribeParameters.
        [NotNull]
        private Object CreateSubscribeParameters()
        {
            // Non-null result, as required by the SubscribeParameters setter.
            ContractUtils.EnsuresNotNullResult<Object>();
            return default(Object);
        }

        // Factory for write parameters, used by Refresh and ResetWriteParameters.
        [NotNull]
        private Object CreateWriteParameters()
        {
            // Non-null result for the WriteParameters setter.
            ContractUtils.EnsuresNotNullResult<Object>();
            return default(Object);
        }

        #region "XML serialization support"

        // Analysis suppression: reader validation is left to the base implementation and the
        // extension methods.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base content is read first, because the elements sit in the same order
            // WriteXmlElement emitted them and the reader moves forward only.
            base.ReadXmlElement(reader);
            
            // Elements are read in the exact order they are written. A missing element yields the
            // default instead of failing. ArgumentsPath is set before Point, so OnPointChange sees
            // a non-empty stored path and does not overwrite it.
            ArgumentsPath = reader.ReadElementContentAsStringWithDefault(
                nameof(ArgumentsPath), XmlNs, DefaultArgumentsPath);
            // Assigning BindingOperations through the setter triggers Refresh when the flags
            // differ from the current ones.
            BindingOperations = reader.ReadElementContentAsEnumWithDefault(
                nameof(BindingOperations), XmlNs, DefaultBindingOperations);
            // Point is optional in the XML. Setting it runs OnPointChange and Refresh, which
            // recompute types before the parameters below are applied.
            Point = reader.DeserializeIfPresent<object>(nameof(Point), XmlNs);
            // A fresh EventSource is the default, which matches what WriteXmlElement compares
            // against when deciding to omit the element.
            ReadEventSource = reader.DeserializeWithDefault(
                nameof(ReadEventSource), XmlNs, new EventSource());
            // ObjectUtilities.Dummy is the shared default marker for all three parameter elements,
            // on both the reading and writing side.
            ReadParameters = reader.DeserializeWithDefault<object>(
                nameof(ReadParameters), XmlNs, ObjectUtilities.Dummy);
            // Subscribe parameters follow the same defaulting.
            SubscribeParameters = reader.DeserializeWithDefault<object>(
                nameof(SubscribeParameters), XmlNs, ObjectUtilities.Dummy);
            // The flag is read as a Boolean with false as the default.
            UpdateOutputOnFailure = reader.ReadElementContentAsBooleanWithDefault(
                nameof(UpdateOutputOnFailure), XmlNs, DefaultUpdateOutputOnFailure);
            // A write event source is read with a fresh EventSource as default.
            WriteEventSource = reader.DeserializeWithDefault(
                nameof(WriteEventSource), XmlNs, new EventSource());
            // Last element, written last by WriteXmlElement.
            WriteParameters = reader.DeserializeWithDefault<object>(
                nameof(WriteParameters), XmlNs, ObjectUtilities.Dummy);
        }

        // Analysis suppression: writer validation is left to the base implementation and the
        // extensions.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The base content is written first, so ReadXmlElement can consume it first.
            base.WriteXmlElement(writer);

            // The order of these calls must match ReadXmlElement exactly. The reader is
            // sequential, and reordering either side would misread or default later elements.
            writer.WriteElementStringWithDefault(
                nameof(ArgumentsPath), XmlNs, ArgumentsPath, DefaultArgumentsPath);
            // The flags are written as an enum string, with the default value passed in.
            writer.WriteElementStringAsEnumWithDefault(
                nameof(BindingOperations), XmlNs, BindingOperations, DefaultBindingOperations);
            // A null point produces no element, and DeserializeIfPresent on read tolerates its
            // absence.
            writer.SerializeIfNotNull<object>(nameof(Point), XmlNs, Point);
            // The event source is compared against a freshly constructed EventSource as the
            // default.
            writer.SerializeWithDefault(
                nameof(ReadEventSource), XmlNs, ReadEventSource, new EventSource());
            // The three parameter objects are compared against ObjectUtilities.Dummy, the same
            // default ReadXmlElement uses.
            writer.SerializeWithDefault<object>(
                nameof(ReadParameters), XmlNs, ReadParameters, ObjectUtilities.Dummy);
            // Subscribe parameters, in the same position as on read.
            writer.SerializeWithDefault<object>(
                nameof(SubscribeParameters), XmlNs, SubscribeParameters, ObjectUtilities.Dummy);
            // The Boolean flag is written with its default.
            writer.WriteElementStringAsBooleanWithDefault(
                nameof(UpdateOutputOnFailure), XmlNs, UpdateOutputOnFailure, DefaultUpdateOutputOnFailure);
            // Write event source, mirroring the read event source.
            writer.SerializeWithDefault(
                nameof(WriteEventSource), XmlNs, WriteEventSource, new EventSource());
            // The final element, matching the last read in ReadXmlElement.
            writer.SerializeWithDefault<object>(
                nameof(WriteParameters), XmlNs, WriteParameters, ObjectUtilities.Dummy);
        }

        #endregion

        #region Private Properties

        // Service set by binder
        [CanBeNull]
        private ICreateParametersService CreateParametersService { get; set; }

        /// <summary>
        /// Default read parameters.
        /// </summary>
        [NotNull]
        private Object DefaultReadParameters { get; set; }

        /// <summary>
        /// Default subscribe parameters.
        /// </summary>
        [NotNull]
        private Object DefaultSubscribeParameters { get; set; }

        /// <summary>
        /// Default write parameters.
        /// </summary>
        [NotNull]
        private Object DefaultWriteParameters { get; set; }

        // Service set by binder
        [CanBeNull]
        private IReadPointService ReadPointService { get; set; }

        // Service set by binder
        [CanBeNull]
        private ISubscribePointService SubscribePointService { get; set; }

        // Service set by binder
        [CanBeNull]
        private IWritePointService WritePointService { get; set; }

        // XML namespace for this binding's elements, shared by ReadXmlElement and WriteXmlElement
        // so both sides agree.
        [NotNull]
        private string XmlNs
        {
            get
            {
                // Always a string, so the XML helpers never receive a null namespace.
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        #endregion

        #region IValueEquatable

        // Typed value comparison, used after the object overload has confirmed the exact type.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool ValueEquals([CanBeNull] PointBinding other)
        {
            // Null is never equal, even when this instance holds only defaults.
            if (other == null)
                return false;

            // The same instance short-circuits to true without comparing fields.
            if (ReferenceEquals(other, this))
                return true;

            // The base state must match before this class's fields are compared.
            if (!base.ValueEquals(other))
                return false;

            // Only persisted settings are compared: path, flags, event sources, parameters, point
            // and the failure flag. Derived types, connectivity, linking target and IsSubscribed
            // are ignored. Instance Equals is used on fields kept non-null by the invariant, and
            // static Equals on the nullable point.
            return String.Equals(_argumentsPath, other._argumentsPath)
                && _bindingOperations == other._bindingOperations
                && _readEventSource.Equals(other._readEventSource)
                && _readParameters.Equals(other._readParameters)
                && _subscribeParameters.Equals(other._subscribeParameters)
                && _writeEventSource.Equals(other._writeEventSource)
                && _writeParameters.Equals(other._writeParameters)
                && Equals(_point, other._point)
                && UpdateOutputOnFailure == other.UpdateOutputOnFailure;
        }

        #region IValueEquatable Members

        // Internal flag. It is not part of ValueEquals or of either serialization path.
        internal bool IsSubscribed { get; set; }

        #endregion

        #endregion

        #region Equality

        // The analysis suppression concerns the parameter name only.
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public bool ValueEquals(Object other)
        {
            // Null is never value-equal.
            if (ReferenceEquals(other, null))
                return false;

            // Identical references are equal without further checks.
            if (ReferenceEquals(this, other))
                return true;

            // Requires the exact runtime type. The class is sealed, so this admits only
            // PointBinding instances.
            if (other.GetType() != GetType())
                return false;

            // The cast is safe after the type check and forwards to the typed overload.
            return ValueEquals((PointBinding) other);
        }

        #endregion

        #region PointBinding Members

        // The format and provider arguments are ignored, and the current culture is used.
        public override string GetMappingDescription(string format, IFormatProvider formatProvider)
        {
            // Produces the path followed by the flags in parentheses. For example, ArgumentsPath
            // "Value" with BindingOperations Write gives "Value (Write)".
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} ({1})", ArgumentsPath,
                BindingOperations);
        }

        // Describes the point for display and honours format and provider only when the point
        // supports them.
        public override String GetSourceDescription(string format, IFormatProvider formatProvider)
        {
            // A missing point yields the fixed text "(no point)".
            if (Point == null)
                return "(no point)";
            // Points implementing IFormattable receive the caller's format and provider.
            var formattable = Point as IFormattable;
            if (!ReferenceEquals(formattable, null)) return formattable.ToString(format, formatProvider);
            // Other points fall back to their plain ToString.
            return Point.ToString();
        }

        #endregion

        #region ICloneable Members

        // The ICloneable implementation returns a deep copy, not a memberwise one.
        public override object Clone()
        {
            // Delegates to DeepClone, which promises a non-null result.
            return DeepClone();
        }

        #endregion

        #region ISerializable Members

        // SecurityCritical is required on this ISerializable override.
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checked through NoContract rather than ContractUtils, matching the suppression
            // above.
            NoContract.RequiresNotNull(info, nameof(info));
            // The base state is stored first, mirroring the base(info, context) call in the
            // deserialization constructor.
            base.GetObjectData(info, context);
            // Entry names equal the property names. Renaming a property changes the key and breaks
            // previously saved data.
            info.AddValue(nameof(ArgumentsPath), ArgumentsPath);
            // Flags are stored as the enum value.
            info.AddValue(nameof(BindingOperations), BindingOperations);
            // The point may be null, and it is stored as is.
            info.AddValue(nameof(Point), Point);
            // Event sources and parameters are stored as objects. The derived types and the
            // services are not stored, since Refresh recomputes them from the point and the
            // connectivity.
            info.AddValue(nameof(ReadEventSource), ReadEventSource);
            info.AddValue(nameof(ReadParameters), ReadParameters);
            info.AddValue(nameof(SubscribeParameters), SubscribeParameters);
            // The failure flag is stored as a Boolean entry.
            info.AddValue(nameof(UpdateOutputOnFailure), UpdateOutputOnFailure);
            // The write event source and parameters complete the set, matching the XML element
            // list.
            info.AddValue(nameof(WriteEventSource), WriteEventSource);
            info.AddValue(nameof(WriteParameters), WriteParameters);
        }

        #endregion

        #region ShouldSerialize*, Reset*

        // Designer convention method, found by name: ArgumentsTypes is serialized only when the
        // set is non-empty.
        private bool ShouldSerializeArgumentsTypes()
        {
            return ArgumentsTypes.Count != 0;
        }

        // Designer reset: installs a fresh, empty event source rather than null.
        private void ResetReadEventSource()
        {
            ReadEventSource = new EventSource();
        }

        // A source that reports IsNull counts as default and is not serialized.
        private bool ShouldSerializeReadEventSource()
        {
            return !(ReadEventSource.IsNull);
        }

        // Reset rebuilds the read parameters from the factory, so they match the current
        // ReadParametersType.
        private void ResetReadParameters()
        {
            ReadParameters = CreateReadParameters();
        }

        // Read parameters are serialized only when they differ from the default built by the last
        // Refresh.
        private bool ShouldSerializeReadParameters()
        {
            return !(ParametersEqual(ReadParameters, DefaultReadParameters));
        }

        // Reset rebuilds the subscribe parameters via the factory.
        private void ResetSubscribeParameters()
        {
            SubscribeParameters = CreateSubscribeParameters();
        }

        // Serialized only when different from the default subscribe parameters.
        private bool ShouldSerializeSubscribeParameters()
        {
            return !(ParametersEqual(SubscribeParameters, DefaultSubscribeParameters));
        }

        // Installs a fresh empty write event source.
        private void ResetWriteEventSource()
        {
            WriteEventSource = new EventSource();
        }

        // An IsNull write source is treated as default and skipped.
        private bool ShouldSerializeWriteEventSource()
        {
            return !(WriteEventSource.IsNull);
        }

        // Rebuilds the write parameters via the factory.
        private void ResetWriteParameters()
        {
            WriteParameters = CreateWriteParameters();
        }

        // Serialized only when different from the default write parameters.
        private bool ShouldSerializeWriteParameters()
        {
            return !(ParametersEqual(WriteParameters, DefaultWriteParameters));
        }

        #endregion

        #region Protected Members

        /// <summary>
        /// Determines whether the given operation is included in the selected binding operations.
        /// </summary>
        /// <param name="bindingOperation">Binding operation to determine.</param>
        internal bool DoesExecuteOperation(PointBindingOperations bindingOperation)
        {
            // Every requested bit must be set, not just one. For example, with only Read selected,
            // asking for Read and Write together gives (Read & (Read|Write)) == Read, which is not
            // Read|Write, so the result is false.
            return ((BindingOperations & bindingOperation) == bindingOperation);
        }

        // Analysis suppression: the binder is passed through to the base method before use.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected internal override void MakeLinks([NotNull] BinderBase binder, bool make)
        {
            // The base links are made or removed first. The same call serves both directions, with
            // the make flag choosing which.
            base.MakeLinks(binder, make);
            // Links ReadEventSource to ReadEventHandler when make is true and unlinks it when
            // false. Calling with make false on the same instances is therefore symmetric.
            binder.LinkEventSource(make, ReadEventSource, ReadEventHandler);
            // Same for the write source. A source replaced between the two calls would be linked
            // as one instance and unlinked as another.
            binder.LinkEventSource(make, WriteEventSource, WriteEventHandler);
        }

        #endregion

        #region Protected Methods

        // Runs after detach. The base work completes first.
        protected override void AfterDetach()
        {
            // Base detach work runs before this class clears its own state.
            base.AfterDetach();

            // The linking target is dropped so that a detached binding keeps no reference to it.
            CurrentLinkingTarget = null;
        }

        // Initialization shared by the constructors that call into it. It establishes the
        // invariant's non-null fields.
        protected override void Construct()
        {
            // Base construction first, so the base state exists before this class relies on it.
            base.Construct();

            // The failure flag starts at its declared default, false.
            UpdateOutputOnFailure = DefaultUpdateOutputOnFailure;

            // Both event sources are created before any use, which satisfies the invariant that
            // they are never null.
            ResetReadEventSource();
            ResetWriteEventSource();

            // Refresh runs last. With no connectivity yet, it sets every type to object and builds
            // the initial default parameters.
            Refresh();
        }

        #endregion
    }

}
