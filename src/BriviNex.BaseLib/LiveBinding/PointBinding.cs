/*
 * Binds a point object to a member path and to Read, Subscribe and Write operations, reached
 * through a connectivity's services. Refresh is the hub: it pulls the point services and the
 * parameter-creation service from CurrentConnectivity, asks each enabled operation for the
 * parameter and argument types of the point's runtime type, and rebuilds the default parameter
 * objects. Changing the connectivity, the point or the operations runs Refresh, and a new
 * parameters type resets the current parameters when they no longer fit it. Attaching to a binder
 * copies its connectivity and creates a linking target, and MakeLinks routes the read and write
 * event sources to handlers that run the operation through the binder. State is carried by a copy
 * constructor, binary serialization and XML elements, and nested PropertyChanged events of the
 * point and parameters are raised again under a prefixed name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Composition.Utilities;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.ComponentModel.Linking.Internal;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Transfer;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// A binding for a connectivity point.
    /// </summary>
    // Does NOT need private setter, as we don't want free switching between operations.
    // op_Disequality and op_Equality operators not needed.
    // Usage: If Point is not set, the entire binding has no functionality and is ignored.
    [Serializable]
    [Description("A binding for a connectivity point.")]
    [DisplayName("Point Binding")]
    [Designable(true)]
    [ToolboxItem(false)]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InheritTesters(false)]
    [Instances("BriviNex.BaseLibFactory.LiveBinding.PointBindingInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class PointBinding : BindingBase, IValueEquatable
    {
        #region Constants

        // Used by Construct and as the omitted-element default for XML reading and writing, so a
        // binding left at false writes no UpdateOutputOnFailure element.
        public const bool DefaultUpdateOutputOnFailure = false;

        // Empty path default; OnPointChange falls back to it when the arguments types share no
        // default member path, and XML writing omits the path element when it equals this value.
        public const string DefaultArgumentsPath = "";

        // Same value as the path default, so ArgumentsMember's designer default agrees with an
        // empty arguments path.
        public const string DefaultArgumentsMember = DefaultArgumentsPath;

        // Initial value of the operations field and the XML default, so a new binding resolves
        // Read and Subscribe types but no Write types until Write is added.
        public const PointBindingOperations DefaultBindingOperations = PointBindingOperations.ReadAndSubscribe;

        #endregion

        #region Private Fields

        /// <summary>
        /// The current linking target.
        /// </summary>
        private LinkingTarget _currentLinkingTarget;

        /// <summary>
        /// Backing store for the <see cref="ReadArgumentsType"/> property.
        /// </summary>
        private Type _readArgumentsType;

        /// <summary>
        /// Backing store for the <see cref="SubscribeArgumentsType"/> property.
        /// </summary>
        private Type _subscribeArgumentsType;

        /// <summary>
        /// Backing store for the <see cref="UpdateOutputOnFailure"/> property.
        /// </summary>
        private bool _updateOutputOnFailure;

        /// <summary>
        /// Backing store for the <see cref="WriteArgumentsType"/> property.
        /// </summary>
        private Type _writeArgumentsType;

        #endregion

        #region Private Auxiliary Fields

        // Lazily filled split of ArgumentsPath; null means not yet computed. The ArgumentsPath
        // setter sets it back to null on every real change, so the getter re-splits the new path.
        [CanBeNull]
        [ItemNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string[] _argumentsPathElements;
        // Never null: the setter rejects null, and the deserialization constructor uses
        // GetStringNotNull. That constructor writes this field directly, so no change notification
        // is raised while restoring.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        // this is not NonSerialized because it breaks strong-naming and ClickOnce deployment
        private string _argumentsPath = DefaultArgumentsPath;
        // Source of the four services that Refresh fetches; it is compared by reference in its
        // setter and is not among the values stored by GetObjectData.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BaseLib.Connectivity.IConnectivity _currentConnectivity;
        // Set by Construct, the copy constructor or deserialization; MakeLinks ties it to
        // ReadEventHandler, so firing it runs ExecuteRead.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EventSource _readEventSource;
        // Current read parameters; the property setter moves the PropertyChanged subscription from
        // the old value to the new one.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private object _readParameters;
        // Written only through the ReadParametersType private setter, which Refresh drives; null
        // when Read is off, no point is set or no read service exists.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private Type _readParametersType;
        // Current subscribe parameters, kept in step with their PropertyChanged handler by the
        // property setter.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private object _subscribeParameters;
        // Filled by Refresh from the subscribe service; null when Subscribe is off or no service
        // or point exists.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private Type _subscribeParametersType;
        // Flag set tested bit by bit in Refresh, ArgumentsTypes and DoesExecuteOperation; a change
        // through the property re-runs Refresh.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        // this is not NonSerialized because it breaks strong-naming and ClickOnce deployment
        private PointBindingOperations _bindingOperations = DefaultBindingOperations;
        // Counterpart of the read event source; MakeLinks ties it to WriteEventHandler.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EventSource _writeEventSource;
        // Current write parameters, with the same subscription handling as the read ones.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private object _writeParameters;
        // Filled by Refresh from the write service; null when Write is off or no service or point
        // exists.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private Type _writeParametersType;
        // The point itself; its runtime type, not its declared type, is what Refresh passes to the
        // services.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private object _point;

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PointBinding()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public PointBinding([NotNull] PointBinding pointBinding)
            : base(Always.PassThroughNonNull(pointBinding, nameof(pointBinding)))
        {
            // Assigning the connectivity first runs Refresh when it differs from the current one,
            // so the services are present before the point and parameters are set below.
            CurrentConnectivity = pointBinding.CurrentConnectivity;
            // The path is copied before Point, so OnPointChange sees a non-empty path and does not
            // replace it with a default member path.
            ArgumentsPath = pointBinding.ArgumentsPath;
            BindingOperations = pointBinding.BindingOperations;
            // Point and the three parameter objects go through ObjectUtilities.NullOrClone, while
            // CurrentConnectivity above is assigned by reference. Point is set before the
            // parameters so that the type resets it triggers happen first and the copied
            // parameters are assigned last.
            Point = ObjectUtilities.NullOrClone(pointBinding.Point);
            // TypedClone gives this binding its own event source objects; handlers are attached
            // later by MakeLinks, not here.
            ReadEventSource = pointBinding.ReadEventSource.TypedClone();
            ReadParameters = ObjectUtilities.NullOrClone(pointBinding.ReadParameters);
            SubscribeParameters = ObjectUtilities.NullOrClone(pointBinding.SubscribeParameters);
            UpdateOutputOnFailure = pointBinding.UpdateOutputOnFailure;
            WriteEventSource = pointBinding.WriteEventSource.TypedClone();
            WriteParameters = ObjectUtilities.NullOrClone(pointBinding.WriteParameters);
            // With both Point and connectivity null, their setters see no change and skip Refresh,
            // so it is called here to settle the types and default parameters.
            if (Point == null && CurrentConnectivity == null)
            {
                // Quickest way to get WriteParameters, SubscribeParameters, etc. properly set
                Refresh();
            }
        }

        /// <summary>
        /// Constructor for Visual Studio designer support.
        /// </summary>
        public PointBinding([NotNull] IContainer container)
            : base(Always.PassThroughNonNull(container, nameof(container)))
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public PointBinding([NotNull] object point, [CanBeNull] object readParameters, [CanBeNull] object writeParameters,
            [CanBeNull] object subscribeParameters)
        {
            // A point is required here, unlike the default constructor where Point stays null.
            Always.RequiresNotNull(point, nameof(point));

            // Setting Point runs Refresh and, because the path is still empty, fills ArgumentsPath
            // from the arguments types. Without a connectivity those types are all null, so the
            // path stays empty.
            Point = point;
            // The parameters are assigned after Point so that any reset caused by a parameters
            // type change in Refresh does not overwrite the caller's values.
            ReadParameters = readParameters;
            SubscribeParameters = subscribeParameters;
            WriteParameters = writeParameters;
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        private PointBinding([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // Fields are restored directly instead of through the setters, which avoids a Refresh
            // and change notifications per value; one Refresh runs at the end instead.
            _argumentsPath = info.GetStringNotNull(@"ArgumentsPath");
            // The key names read here must match the names written by GetObjectData, since they
            // are produced by nameof there.
            _bindingOperations = info.GetObject<PointBindingOperations>(@"BindingOperations");

            // Point may be null in the stream; GetObject is used instead of the NotNull variant
            // used for the event sources.
            _point = info.GetObject(@"Point");
            _readEventSource = info.GetObjectNotNull<EventSource>(@"ReadEventSource");
            _readParameters = info.GetObject(@"ReadParameters");
            _subscribeParameters = info.GetObject(@"SubscribeParameters");
            // UpdateOutputOnFailure's setter only stores the value, so going through the property
            // here has no side effects.
            UpdateOutputOnFailure = info.GetBoolean(nameof(UpdateOutputOnFailure));
            _writeEventSource = info.GetObjectNotNull<EventSource>(@"WriteEventSource");
            _writeParameters = info.GetObject(@"WriteParameters");

            // Nested change notifications of the restored point and parameters are forwarded.
            if (_point is INotifyPropertyChanged)
                ((INotifyPropertyChanged) _point).PropertyChanged += PointOnPropertyChanged;
            // Each restored object gets the handler that its property setter would have attached,
            // so nested changes are forwarded the same as after a normal assignment.
            if (_readParameters is INotifyPropertyChanged)
                ((INotifyPropertyChanged) _readParameters).PropertyChanged += ReadParametersOnPropertyChanged;
            if (_subscribeParameters is INotifyPropertyChanged)
                ((INotifyPropertyChanged) _subscribeParameters).PropertyChanged += SubscribeParametersOnPropertyChanged;
            if (_writeParameters is INotifyPropertyChanged)
                ((INotifyPropertyChanged) _writeParameters).PropertyChanged += WriteParametersOnPropertyChanged;

            // CurrentConnectivity is not read from info here; with it null, Refresh clears the
            // services and types. Because the type fields start out null, the type setters return
            // early and the restored parameters are kept.
            Refresh();
        }

        #endregion

        #region Private Auxiliary Methods

        // Returns the default member path shared by all arguments types that have one, or null.
        // Types with no default path are skipped. Example: {A→"Value", B→none} gives "Value";
        // {A→"Value", B→"Data"} gives null at B; an empty set gives null.
        [CanBeNull]
        private static string FindCommonDefaultMemberPath([ItemNotNull] [NotNull] ISet<Type> argumentsTypes)
        {
            string result = null;
            foreach (var argumentsType in argumentsTypes)
            {
                // The second argument passed as null asks ValueTarget for a default path of the
                // type alone.
                var defaultMemberPath = ValueTarget.GetDefaultMemberPath(argumentsType, null);
                if (defaultMemberPath != null)
                {
                    if (result == null)
                        result = defaultMemberPath;
                    else if (defaultMemberPath != result) // works for String, too
                        return null;
                }
            }
            // Null here means no type offered a default path, and OnPointChange then uses the
            // empty default.
            return result;
        }

        // static object.Equals: two nulls are equal, one null is not, otherwise the first object's
        // Equals decides. Parameter types that don't override Equals compare by reference.
        private static bool ParametersEqual([CanBeNull] object parameters1, [CanBeNull] object parameters2)
        {
            return Equals(parameters1, parameters2);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The arguments element (optionally with a type specifier), i.e. the last element of the <see cref="BaseLib.LiveBinding.PointBinding.ArgumentsPath" /> property.
        /// </summary>
        /// <value>The arguments element.</value>
        [Browsable(false)]
        [Category(@"[Advanced]")]
        [DefaultValue("")]
        [Description(@"The arguments element (optionally with a type specifier), i.e. the last element of the arguments path.")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public string ArgumentsElement
        {
            // Derived from the cached path elements, so the value follows the last ArgumentsPath
            // assignment.
            [Pure]
            get { return ElementPath.GetElement(ArgumentsPathElements); }
            set
            {
                // The element is validated for null only; the path utilities handle its content.
                Always.RequiresNotNull((object)value, nameof(value));

                // Writes back through ArgumentsPath, so the element cache is cleared and the
                // path-related notifications are raised from that setter.
                ArgumentsPath = ElementPath.PathSetElement(ArgumentsPathElements, value);
            }
        }

        /// <summary>
        /// Name of the member (typically a property) of the <see cref="BaseLib.LiveBinding.PointBinding.Point" /> on which
        /// this binding operates. An empty string if the <see cref="BaseLib.LiveBinding.PointBinding.ArgumentsPath" />
        /// has more than one element.
        /// </summary>
        /// <value>The name of the argument member.</value>
        [Browsable(false)]
        [Category(@"Source")]
        [DefaultValue(DefaultArgumentsMember)]
        [Description(@"Name of the member (typically, a property) on the arguments component. An empty string if the arguments path has more than one element.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Editor("BriviNex.BaseLib.Forms.Design.ArgumentsMemberNameEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public string ArgumentsMember
        {
            // Computed from the path elements; per the summary it is empty when the path has more
            // than one element.
            [Pure]
            get { return ElementPath.GetMember(ArgumentsPathElements); }
            set
            {
                Always.RequiresNotNull((object)value, nameof(value));
                // An empty value or a valid member name passes; a dotted or otherwise invalid name
                // throws before the path is touched.
                Always.Requires(value.IsEmpty() || ElementPath.IsValidMemberName(value),
                    @"Arguments member name is not valid.");

                // Empty setting through this property can only be allowed for matching arguments path
                if (value.IsEmpty() && ArgumentsMember.IsEmpty())
                    return;

                // A member name replaces the whole path, so any other elements are dropped.
                ArgumentsPath = value;
            }
        }

        /// <summary>
        /// Path to a member (typically a property) of the <see cref="BaseLib.LiveBinding.PointBinding.Point" /> on which this binding's operation works.
        /// </summary>
        [Category(@"Source")]
        [DefaultValue(DefaultArgumentsPath)]
        [Description(@"Path to a member (typically, a property) on the arguments component.")]
        [DisplayName(@"Arguments Path")]
        [Editor("BriviNex.BaseLib.Forms.Design.ArgumentsMemberPathEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public string ArgumentsPath
        {
            [Pure]
            get { return _argumentsPath; }
            set
            {
                Always.RequiresNotNull((object)value, nameof(value));

                // The value is stored first and compared afterwards; an equal string leaves the
                // cache and notifications untouched.
                var oldValue = _argumentsPath;
                _argumentsPath = value;
                if (_argumentsPath != oldValue)
                {
                    // Clearing the cache makes the next ArgumentsPathElements read re-split the
                    // new path.
                    _argumentsPathElements = null;
                    // Several derived names are raised because ArgumentsMember, the elements and
                    // related designer properties all come from this path.
                    OnPropertyChanged(nameof(ArgumentsMember));
                    OnPropertyChanged(nameof(ArgumentsPath));
                    OnPropertyChanged(nameof(ArgumentsPathElements));
                    OnPropertyChanged(@"ArgumentsTypeName");
                }
            }
        }

        /// <summary>
        /// Elements of the <see cref="BaseLib.LiveBinding.PointBinding.ArgumentsPath" />.
        /// </summary>
        /// <value>The arguments path elements.</value>
        [Browsable(false)]
        [Category(@"[Advanced]")]
        [Description(@"Elements of the arguments path.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [ItemNotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public string[] ArgumentsPathElements
        {
            [Pure]
            get
            {
                // Computed once per path value; the ArgumentsPath setter sets the cache back to
                // null when the path changes.
                if (_argumentsPathElements == null)
                    _argumentsPathElements = ElementPath.ElementsFromPath(ArgumentsPath).ToArray();
                return _argumentsPathElements;
            }
        }

        /// <summary>
        /// Value of this property is a set of types of arguments involved in the actual bound operations.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ItemNotNull]
        [NotNull]
        [XmlIgnore]
        public ISet<Type> ArgumentsTypes
        {
            [Pure]
            get
            {
                // A new set is built on every read. Null types and types of disabled operations
                // are left out, and equal types merge. Example: Read and Subscribe both reporting
                // type T yield {T}.
                var result = new HashSet<Type>();
                if (BindingOperations.HasFlag(PointBindingOperations.Read) && ReadArgumentsType != null)
                    result.Add(ReadArgumentsType);
                if (BindingOperations.HasFlag(PointBindingOperations.Subscribe) && SubscribeArgumentsType != null)
                    result.Add(SubscribeArgumentsType);
                if (BindingOperations.HasFlag(PointBindingOperations.Write) && WriteArgumentsType != null)
                    result.Add(WriteArgumentsType);
                return result;
            }
        }

        /// <summary>
        /// Gets the directions of argument that this binding works with, in can work in. Works with all the <see cref="BaseLib.LiveBinding.PointBinding.ArgumentsTypes"/>.
        /// </summary>
        [Category(@"Binding")]
        [DefaultValue(ArgumentDirections.None)]
        [Description(@"The directions of arguments that this binding uses.")]
        [DisplayName(@"Binding Directions")]
        public ArgumentDirections BindingDirections
        {
            [Pure]
            get
            {
                // Starts at None, so a binding with no arguments types reports None.
                var result = ArgumentDirections.None;
                foreach (var argumentsType in ArgumentsTypes)
                {
                    ElementPathSegment[] elementPath;
                    try
                    {
                        // CaseSensitive is true, so false is passed as the third argument.
                        elementPath = ArgumentLinkingUtilities.MakeTargetPathSegmentArray(argumentsType,
                            ArgumentsPathElements, !CaseSensitive);
                    }
                    catch (MemberLinkingException)
                    {
                        // A type on which the path cannot be resolved adds no directions instead
                        // of failing the whole property.
                        continue;
                    }
                    var current = ArgumentLinkingUtilities.GetArgumentDirections(elementPath);
                    // Directions are OR-ed, so the result is the union across all types whose path
                    // resolves.
                    result |= current;
                }
                return result;
            }
        }

        /// <summary>
        /// The operations this binding will be involved in (such as <see cref="BaseLib.LiveBinding.PointBindingOperations.Read"/>, <see cref="BaseLib.LiveBinding.PointBindingOperations.Write"/>,
        /// or <see cref="BaseLib.LiveBinding.PointBindingOperations.Subscribe"/>).
        /// </summary>
        /// <value>
        /// The binding operations. The default is <see cref="DefaultBindingOperations"/>.</value>
        [Category("Binding")]
        [DefaultValue(DefaultBindingOperations)]
        [Description("The operations this binding will be involved in, such as Read, Write, or Subscribe.")]
        [DisplayName("Binding Operations")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public PointBindingOperations BindingOperations
        {
            [Pure]
            get { return _bindingOperations; }
            set
            {
                // Only a real change runs Refresh and notifies; assigning the current value does
                // nothing.
                var oldValue = _bindingOperations;
                _bindingOperations = value;
                if (_bindingOperations != oldValue)
                {
                    // Refresh runs before the notification, so listeners already see the new types
                    // and parameters.
                    Refresh();
                    OnPropertyChanged(nameof(BindingOperations));
                }
            }
        }

        /// <summary>
        /// Gets the current implementation of the binder.
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new PointBinderCore CurrentBinder
        {
            // Hard cast of the base binder: null stays null, and a binder of another type throws
            // InvalidCastException.
            [Pure]
            get { return (PointBinderCore) base.CurrentBinder; }
        }

        /// <summary>
        /// The current connectivity appropriate for this binding.
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        public BaseLib.Connectivity.IConnectivity CurrentConnectivity
        {
            [Pure]
            get { return _currentConnectivity; }
            set
            {
                // Reference comparison; a different instance that compares equal still counts as a
                // change and runs Refresh.
                if (ReferenceEquals(value, _currentConnectivity))
                    return;

                var oldValue = _currentConnectivity;
                _currentConnectivity = value;
                // Refresh via OnConnectivityChange runs before the notification is raised.
                OnConnectivityChange(oldValue);
                OnPropertyChanged(nameof(CurrentConnectivity));
            }
        }

        /// <summary>
        /// The current linking target.
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        public LinkingTarget CurrentLinkingTarget
        {
            // Non-null only between AfterAttach and AfterDetach.
            [Pure]
            get { return _currentLinkingTarget; }

            // Only AfterAttach and AfterDetach assign it.
            private set { _currentLinkingTarget = value; }
        }

        /// <summary>
        /// Contains information necessary to identify a point, that is, a read, subscribe, or write target.
        /// </summary>
        /// <value>The point, or <c>null</c> if not set.</value>
        [CanBeNull]
        [Category("Source")]
        [DefaultValue(null)]
        [Description("Contains information necessary to identify a point.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Point")]
        [Editor("BriviNex.BaseLib.Forms.Design.PointEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public object Point
        {
            [Pure]
            get { return _point; }
            set
            {
                // The handler is removed from the old value before replacing it, so a discarded
                // point no longer raises notifications on this binding.
                object oldValue = _point;

                // Unsubscribe old value to PropertyChanged event
                if (_point is INotifyPropertyChanged)
                    ((INotifyPropertyChanged) _point).PropertyChanged -= PointOnPropertyChanged;

                // Assigning the same instance removes and re-adds the handler and stops there,
                // since the comparison below finds no change.
                _point = value;

                // Subscribe new value to PropertyChanged event
                if (_point is INotifyPropertyChanged)
                    ((INotifyPropertyChanged) _point).PropertyChanged += PointOnPropertyChanged;

                // Process change
                if (Point != oldValue)
                {
                    // OnPointChange refreshes types and may fill an empty path before the Point
                    // notification is raised.
                    OnPointChange(oldValue);
                    OnPropertyChanged(nameof(Point));
                }
            }
        }

        /// <summary>
        /// The type of read arguments. Can be null if the point, binding operations, or connectivity is not set.
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [Category("Source")]
        [DefaultValue(typeof (object))]
        [Description("Type of read arguments.")]
        [PropertyBehavior(true)]
        public Type ReadArgumentsType
        {
            [Pure]
            get { return _readArgumentsType; }
            // Only Refresh assigns it, from the read service's GetArgumentsType for the point's
            // runtime type.
            private set { _readArgumentsType = value; }
        }


        /// <summary>
        /// Event triggered by this source executes the Read operation. Can not be set to null.
        /// </summary>
        [Category("Event Links")]
        [Description("Event triggered by this source executes the Read operation.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Read Event Source")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public EventSource ReadEventSource
        {
            [Pure]
            get { return _readEventSource; }
            set
            {
                // There is no equality check here: every assignment raises the notification, even
                // when it repeats the same instance.
                Always.RequiresNotNull((object)value, nameof(value));

                _readEventSource = value;
                OnPropertyChanged(nameof(ReadEventSource));
            }
        }

        /// <summary>
        /// Read parameters to be used for the Read operation of this binding.
        /// </summary>
        [CanBeNull]
        [Category("Parameters")]
        [Description("Read parameters to be used for this binding.")]
        [DisplayName("Read Parameters")]
        [PropertyBehavior(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public object ReadParameters
        {
            [Pure]
            get { return _readParameters; }
            set
            {
                // Same subscription handling as Point, but a parameters change runs no Refresh;
                // only the notification is raised.
                object oldValue = _readParameters;

                // Unsubscribe old value to PropertyChanged event
                if (_readParameters is INotifyPropertyChanged)
                    ((INotifyPropertyChanged) _readParameters).PropertyChanged -= ReadParametersOnPropertyChanged;

                _readParameters = value;

                // Subscribe new value to PropertyChanged event
                if (_readParameters is INotifyPropertyChanged)
                    ((INotifyPropertyChanged) _readParameters).PropertyChanged += ReadParametersOnPropertyChanged;

                // Process change
                if (ReadParameters != oldValue)
                {
                    OnPropertyChanged(nameof(ReadParameters));
                }
            }
        }

        /// <summary>
        /// The type of read parameters. Can be <c>null</c> if the <see cref="BaseLib.LiveBinding.PointBinding.Point"/>, <see cref="BaseLib.LiveBinding.PointBinding.BindingOperations"/>, or <see cref="BaseLib.LiveBinding.PointBinding.CurrentConnectivity"/> is not set.
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [Category("Parameters")]
        [DefaultValue(typeof (object))]
        [Description("Type of read parameters.")]
        [PropertyBehavior(true)]
        public Type ReadParametersType
        {
            [Pure]
            get { return _readParametersType; }
            private set
            {
                // Equal types return early, so Refresh can reassign the same type without
                // resetting the parameters.
                if (value == _readParametersType)
                    return;
                var oldValue = _readParametersType;
                _readParametersType = value;
                // The field is already updated when the handler runs, so it checks the parameters
                // against the new type.
                OnReadParametersTypeChange(oldValue);
            }
        }


        /// <summary>
        /// The type of subscribe arguments. Can be null if the point, binding operations, or connectivity is not set.
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [Category("Source")]
        [DefaultValue(typeof (object))]
        [Description("Type of subscribe arguments.")]
        [PropertyBehavior(true)]
        public Type SubscribeArgumentsType
        {
            [Pure]
            get { return _subscribeArgumentsType; }
            // Only Refresh assigns it, from the subscribe service for the point's runtime type.
            private set { _subscribeArgumentsType = value; }
        }

        /// <summary>
        /// Subscribe parameters to be used for the Subscribe operation of this binding.
        /// </summary>
        [CanBeNull]
        [Category("Parameters")]
        [Description("Subscribe parameters to be used for this binding.")]
        [DisplayName("Subscribe Parameters")]
        [PropertyBehavior(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public object SubscribeParameters
        {
            [Pure]
            get { return _subscribeParameters; }
            set
            {
                // The old value is captured before unsubscribing so the change check below can
                // compare against it.
                object oldValue = _subscribeParameters;

                // Unsubscribe old value to PropertyChanged event
                if (_subscribeParameters is INotifyPropertyChanged)
                    ((INotifyPropertyChanged) _subscribeParameters).PropertyChanged -=
                        SubscribeParametersOnPropertyChanged;

                // Stored before the new handler is attached, so the handler is bound to the value
                // this property now holds.
                _subscribeParameters = value;

                // Subscribe new value to PropertyChanged event
                if (_subscribeParameters is INotifyPropertyChanged)
                    ((INotifyPropertyChanged) _subscribeParameters).PropertyChanged +=
                        SubscribeParametersOnPropertyChanged;

                // Process change
                if (SubscribeParameters != oldValue)
                {
                    OnPropertyChanged(nameof(SubscribeParameters));
                }
            }
        }

        /// <summary>
        /// The type of subscribe parameters. Can be <c>null</c> if the <see cref="BaseLib.LiveBinding.PointBinding.Point"/>, <see cref="BaseLib.LiveBinding.PointBinding.BindingOperations"/>, or <see cref="BaseLib.LiveBinding.PointBinding.CurrentConnectivity"/> is not set.
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [Category("Parameters")]
        [DefaultValue(typeof (object))]
        [Description("Type of subscribe parameters.")]
        [PropertyBehavior(true)]
        public Type SubscribeParametersType
        {
            [Pure]
            get { return _subscribeParametersType; }
            private set
            {
                // Unchanged types keep the current subscribe parameters as they are.
                if (value == _subscribeParametersType)
                    return;
                var oldValue = _subscribeParametersType;
                _subscribeParametersType = value;
                // May replace SubscribeParameters with a fresh instance of the new type, or with
                // null when the type is null.
                OnSubscribeParametersTypeChange(oldValue);
            }
        }

        /// <summary>
        /// Determines whether the output argument will be updated when the operation fails.
        /// </summary>
        [Category("[Advanced]")]
        [DefaultValue(false)]
        [Description("Determines whether the output argument will be updated when the operation fails.")]
        [DisplayName("Update Output On Failure")]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool UpdateOutputOnFailure
        {
            [Pure]
            get { return _updateOutputOnFailure; }
            // Unlike most setters here, no change notification is raised.
            set { _updateOutputOnFailure = value; }
        }

        /// <summary>
        /// The type of write arguments. Can be null if the point, binding operations, or connectivity is not set.
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [Category("Source")]
        [DefaultValue(typeof (object))]
        [Description("Type of write arguments.")]
        [PropertyBehavior(true)]
        public Type WriteArgumentsType
        {
            [Pure]
            get { return _writeArgumentsType; }
            // Only Refresh assigns it, from the write service for the point's runtime type.
            private set { _writeArgumentsType = value; }
        }


        /// <summary>
        /// Event triggered by this source executes the Write operation. Can not be set to null.
        /// </summary>
        [Category("Event Links")]
        [Description("Event triggered by this source executes the Write operation.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Write Event Source")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public EventSource WriteEventSource
        {
            [Pure]
            get { return _writeEventSource; }
            set
            {
                // Null is rejected; Construct and ResetWriteEventSource supply an empty
                // EventSource instead.
                Always.RequiresNotNull((object)value, nameof(value));

                _writeEventSource = value;
                OnPropertyChanged(nameof(WriteEventSource));
            }
        }

        /// <summary>
        /// Write parameters to be used for the Write operation of this binding.
        /// </summary>
        [CanBeNull]
        [Category("Parameters")]
        [Description("Write parameters to be used for this binding.")]
        [DisplayName("Write Parameters")]
        [PropertyBehavior(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public object WriteParameters
        {
            [Pure]
            get
            {
                return _writeParameters;
            }
            set
            {
                // Same pattern as the read parameters: detach from the old value, store the new
                // one, attach, then notify only on a reference change.
                object oldValue = _writeParameters;

                // Unsubscribe old value to PropertyChanged event
                if (_writeParameters is INotifyPropertyChanged)
                    ((INotifyPropertyChanged) _writeParameters).PropertyChanged -= WriteParametersOnPropertyChanged;

                _writeParameters = value;

                // Subscribe new value to PropertyChanged event
                if (_writeParameters is INotifyPropertyChanged)
                    ((INotifyPropertyChanged) _writeParameters).PropertyChanged += WriteParametersOnPropertyChanged;

                // Process change
                if (WriteParameters != oldValue)
                {
                    OnPropertyChanged(nameof(WriteParameters));
                }
            }
        }

        /// <summary>
        /// The type of write parameters. Can be <c>null</c> if the <see cref="BaseLib.LiveBinding.PointBinding.Point"/>, <see cref="BaseLib.LiveBinding.PointBinding.BindingOperations"/>, or <see cref="BaseLib.LiveBinding.PointBinding.CurrentConnectivity"/> is not set.
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [Category("Parameters")]
        [DefaultValue(typeof (object))]
        [Description("Type of write parameters.")]
        [PropertyBehavior(true)]
        public Type WriteParametersType
        {
            [Pure]
            get { return _writeParametersType; }
            private set
            {
                if (value == _writeParametersType)
                    return;
                // Write parameters are reset when they no longer fit the new type, by the same
                // rule as read and subscribe.
                var oldValue = _writeParametersType;
                _writeParametersType = value;
                OnWriteParametersTypeChange(oldValue);
            }
        }

        #endregion

        #region Internal Properties

        // A plain flag with no logic in this class; it is not serialized, cloned or compared in
        // ValueEquals.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool IsSubscribed { get; set; }

        // Set by Refresh from the connectivity and cast to IObjectFactoryService in
        // CreateParameters, so a non-null service must also implement that interface.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICreateParametersService CreateParametersService { get; set; }

        // Rebuilt by each Refresh for the current read parameters type;
        // ShouldSerializeReadParameters compares the current parameters against it.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object DefaultReadParameters { get; set; }

        // Subscribe counterpart of the default read parameters; null when no subscribe parameters
        // type is known.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object DefaultSubscribeParameters { get; set; }

        // Write counterpart of the default read parameters; null when no write parameters type is
        // known.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object DefaultWriteParameters { get; set; }

        // Fetched by Refresh and cast to IOperatePointService there, so it must implement that
        // interface to yield types.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IReadPointService ReadPointService { get; set; }

        // The subscribe service, fetched and cast in the same way by Refresh.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ISubscribePointService SubscribePointService { get; set; }

        // The write service, fetched and cast in the same way by Refresh.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IWritePointService WritePointService { get; set; }

        // The XML namespace used for every element this class reads and writes.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // Obtained through ObjectUtilities.DataContractStaticNamespace for this instance.
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }

        // Fixed to true, so path resolution in BindingDirections does not ignore case.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool CaseSensitive => true;

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns a deep copy (clone) of this instance, except the <see cref="BaseLib.LiveBinding.BindingBase.Container"/> and <see cref="BaseLib.LiveBinding.BindingBase.ComponentParent"/> properties.
        /// </summary>
        /// <returns>A deep copy (clone) of this instance.</returns>
        [NotNull]
        private PointBinding DeepClone()
        {
            // Goes through the copy constructor, so cloning follows its order of assignments and
            // its final Refresh rule.
            return new PointBinding(this);
        }

        [CanBeNull]
        private object CreateParameters([CanBeNull] Type parametersType)
        {
            // A null type yields null parameters; otherwise the type is instantiated with help
            // from the connectivity's creation service, which may be null.
            if (parametersType != null)
                return ObjectFactoryServiceUtilities.Instantiate(parametersType, (IObjectFactoryService)CreateParametersService);
            return null;
        }

        [CanBeNull]
        private object CreateReadParameters()
        {
            // Uses the current ReadParametersType, so it must be called after Refresh has set that
            // type.
            return CreateParameters(ReadParametersType);
        }

        [CanBeNull]
        private object CreateSubscribeParameters()
        {
            // Creates subscribe parameters for the current SubscribeParametersType, or null when
            // it is null.
            return CreateParameters(SubscribeParametersType);
        }

        [CanBeNull]
        private object CreateWriteParameters()
        {
            // Creates write parameters for the current WriteParametersType, or null when it is
            // null.
            return CreateParameters(WriteParametersType);
        }

        [UsedImplicitly]
        // ReSharper disable UnusedMember.Local
        private void ObjectInvariant()
        {
            // Debug.Assert calls are conditional on DEBUG, so these checks do nothing in other
            // builds.
            Debug.Assert(Point != null);
            Debug.Assert(ArgumentsPath != null);
        }

        // ReSharper restore UnusedMember.Local

        #endregion

        #region Private Event Handlers

        private void ReadEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // Runs when the linked read event source fires; ExecuteRead throws if the binding is
            // not attached or has no connectivity.
            ExecuteRead();
        }

        private void WriteEventHandler([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // Runs when the linked write event source fires, under the same preconditions.
            ExecuteWrite();
        }

        private void PointOnPropertyChanged([NotNull] object sender,
            [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Re-raises nested changes under a prefixed name: a point raising "Address" becomes
            // "Point.Address" on this binding.
            OnPropertyChanged(@"Point." + propertyChangedEventArgs.PropertyName);
        }

        private void ReadParametersOnPropertyChanged([NotNull] object sender,
            [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // The same forwarding for read parameters, e.g. "Timeout" becomes
            // "ReadParameters.Timeout".
            OnPropertyChanged(@"ReadParameters." + propertyChangedEventArgs.PropertyName);
        }

        private void SubscribeParametersOnPropertyChanged([NotNull] object sender,
            [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // The same forwarding for subscribe parameters, under the "SubscribeParameters."
            // prefix.
            OnPropertyChanged(@"SubscribeParameters." + propertyChangedEventArgs.PropertyName);
        }

        private void WriteParametersOnPropertyChanged([NotNull] object sender,
            [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // The same forwarding for write parameters, under the "WriteParameters." prefix.
            OnPropertyChanged(@"WriteParameters." + propertyChangedEventArgs.PropertyName);
        }

        #endregion

        #region Designer Interaction

        private bool ShouldSerializeArgumentsTypes()
        {
            // Serialized only when at least one enabled operation resolved an arguments type.
            return ArgumentsTypes.Count != 0;
        }

        private void ResetReadEventSource()
        {
            // Replaces the source with a new empty EventSource, which is also the XML default.
            ReadEventSource = new EventSource();
        }

        private bool ShouldSerializeReadEventSource()
        {
            // An IsNull source is treated as the default and not serialized.
            return !ReadEventSource.IsNull;
        }

        private void ResetReadParameters()
        {
            // Recreates the parameters from the current type, giving null when no read parameters
            // type is known.
            ReadParameters = CreateReadParameters();
        }

        private bool ShouldSerializeReadParameters()
        {
            // Parameters equal to the fresh default are skipped. Since ParametersEqual falls back
            // to Equals, a type without value equality compares by reference and so is serialized.
            return !ParametersEqual(ReadParameters, DefaultReadParameters);
        }

        private void ResetSubscribeParameters()
        {
            // Recreates subscribe parameters from the current type, or null.
            SubscribeParameters = CreateSubscribeParameters();
        }

        private bool ShouldSerializeSubscribeParameters()
        {
            // Serialized only when the subscribe parameters differ from the default instance built
            // by Refresh.
            return !ParametersEqual(SubscribeParameters, DefaultSubscribeParameters);
        }

        private void ResetWriteEventSource()
        {
            // Resets the write event source to a new empty EventSource.
            WriteEventSource = new EventSource();
        }

        private bool ShouldSerializeWriteEventSource()
        {
            // An IsNull write source is treated as the default and not serialized.
            return !WriteEventSource.IsNull;
        }

        private void ResetWriteParameters()
        {
            // Recreates write parameters from the current type, or null.
            WriteParameters = CreateWriteParameters();
        }

        private bool ShouldSerializeWriteParameters()
        {
            // Serialized only when the write parameters differ from the default instance built by
            // Refresh.
            return !ParametersEqual(WriteParameters, DefaultWriteParameters);
        }

        #endregion

        #region Refresh

        // Order matters: the services come first because a type change below may reset parameters
        // through CreateParameters, which uses CreateParametersService. Each operation then sets
        // its types, and only after that builds its default parameters from the new type.
        private void Refresh()
        {
            // Services
            if (CurrentConnectivity != null)
            {
                // Each service is queried separately, so a connectivity may offer only some of the
                // operations; a missing one leaves that operation's types null.
                ReadPointService = CurrentConnectivity.GetService<IReadPointService>();
                SubscribePointService = CurrentConnectivity.GetService<ISubscribePointService>();
                WritePointService = CurrentConnectivity.GetService<IWritePointService>();
                CreateParametersService = CurrentConnectivity.GetService<ICreateParametersService>();
            }
            else
            {
                // Without a connectivity, every service is cleared, so each operation below takes
                // its null branch.
                ReadPointService = null;
                SubscribePointService = null;
                WritePointService = null;
                CreateParametersService = null;
            }

            // Read
            Type pointType = Point?.GetType();
            // Types are resolved only when a point exists, the Read bit is set and a read service
            // is present.
            if (pointType != null && (BindingOperations & PointBindingOperations.Read) != 0 &&
                ReadPointService != null)
            {
                // The parameters type is set before the arguments type; its setter may already
                // replace ReadParameters here.
                ReadParametersType = ((IOperatePointService) ReadPointService).GetParametersType(pointType);
                ReadArgumentsType = ((IOperatePointService) ReadPointService).GetArgumentsType(pointType);
            }
            else
            {
                // Setting null resets the read parameters to null when the type was previously
                // known, via OnReadParametersTypeChange.
                ReadParametersType = null;
                ReadArgumentsType = null;
            }

            // Built after the type is settled, so the default matches the new type, or is null.
            DefaultReadParameters = CreateReadParameters();

            // Subscribe
            if (pointType != null && (BindingOperations & PointBindingOperations.Subscribe) != 0 &&
                SubscribePointService != null)
            {
                // Same pattern for Subscribe: the parameters type comes first and may reset
                // SubscribeParameters.
                SubscribeParametersType =
                    ((IOperatePointService) SubscribePointService).GetParametersType(pointType);
                SubscribeArgumentsType =
                    ((IOperatePointService) SubscribePointService).GetArgumentsType(pointType);
            }
            else
            {
                // A disabled Subscribe, a missing service or no point clears both subscribe types.
                SubscribeParametersType = null;
                SubscribeArgumentsType = null;
            }

            // Default subscribe parameters follow the new subscribe parameters type.
            DefaultSubscribeParameters = CreateSubscribeParameters();

            // Write
            if (pointType != null && (BindingOperations & PointBindingOperations.Write) != 0 &&
                WritePointService != null)
            {
                // Same pattern for Write, tested against the Write bit.
                WriteParametersType = ((IOperatePointService) WritePointService).GetParametersType(pointType);
                WriteArgumentsType = ((IOperatePointService) WritePointService).GetArgumentsType(pointType);
            }
            else
            {
                // A disabled Write, a missing service or no point clears both write types.
                WriteParametersType = null;
                WriteArgumentsType = null;
            }

            // Default write parameters follow the new write parameters type.
            DefaultWriteParameters = CreateWriteParameters();
        }

        #endregion

        #region Property Change Event Handlers

        private void OnConnectivityChange([CanBeNull] BaseLib.Connectivity.IConnectivity oldValue)
        {
            // The old connectivity plays no part; everything is recomputed from the new one.
            Refresh();
        }

        private void OnPointChange([CanBeNull] object oldValue)
        {
            // Refresh runs first so ArgumentsTypes below reflects the new point's type.
            Refresh();
            // A path the user has already set is kept. Example: with an empty path and all
            // arguments types defaulting to "Value", the path becomes "Value".
            if (ArgumentsPath.IsEmpty())
                ArgumentsPath = FindCommonDefaultMemberPath(ArgumentsTypes) ?? DefaultArgumentsPath;
        }

        private void OnReadParametersTypeChange([CanBeNull] Type oldValue)
        {
            // Parameters that are instances of the new type or one of its subclasses are kept.
            // Otherwise they are recreated: a type change from null to P with null parameters
            // creates a P, and a change to null clears them.
            if (ReadParametersType == null || ReadParameters == null ||
                !ReadParameters.GetType().IsSameOrSubclassOf(ReadParametersType))
            {
                ResetReadParameters();
            }
        }

        private void OnSubscribeParametersTypeChange([CanBeNull] Type oldValue)
        {
            // Same rule for subscribe parameters: keep a compatible instance, otherwise recreate
            // or clear.
            if (SubscribeParametersType == null || SubscribeParameters == null ||
                !SubscribeParameters.GetType().IsSameOrSubclassOf(SubscribeParametersType))
            {
                ResetSubscribeParameters();
            }
        }

        private void OnWriteParametersTypeChange([CanBeNull] Type oldValue)
        {
            // Same rule for write parameters: keep a compatible instance, otherwise recreate or
            // clear.
            if (WriteParametersType == null || WriteParameters == null ||
                !WriteParameters.GetType().IsSameOrSubclassOf(WriteParametersType))
            {
                ResetWriteParameters();
            }
        }

        #endregion

        #region Overrides

        // AfterAttach
        protected override void AfterAttach()
        {
            // The base attach runs first, so CurrentBinder is available for the lines below.
            base.AfterAttach();

            // Taking the binder's connectivity runs Refresh when it differs, so services and types
            // are current before the linking target is created.
            CurrentConnectivity = CurrentBinder.Connectivity;

            // Create linking target
            var linkingTarget = CreateLinkingTarget();
            // The linking target is created after the connectivity has been applied.
            CurrentLinkingTarget = linkingTarget;
        }

        // AfterDetach
        protected override void AfterDetach()
        {
            // The base detach runs first; then only the linking target is cleared.
            base.AfterDetach();

            // The connectivity is left in place, so types and services stay as they were at
            // detach.
            CurrentLinkingTarget = null;
        }

        // Construct
        protected override void Construct()
        {
            base.Construct();

            // Defaults are applied through properties and Reset methods so that the event sources
            // are not null once Construct finishes.
            UpdateOutputOnFailure = DefaultUpdateOutputOnFailure;
            ResetReadEventSource();
            ResetWriteEventSource();

            // Final Refresh settles types and default parameters for whatever point and
            // connectivity exist at this point.
            Refresh();
        }

        protected override void ReadXmlElement(XmlReader reader)
        {
            // The elements are read in the same order WriteXmlElement writes them; a missing
            // element takes the given default or stays null.
            base.ReadXmlElement(reader);

            // The path and operations are restored before Point, so OnPointChange keeps a stored
            // non-empty path and resolves types for the stored operations.
            ArgumentsPath = reader.ReadElementContentAsStringWithDefault(nameof(ArgumentsPath), XmlNs, DefaultArgumentsPath);
            BindingOperations = reader.ReadElementContentAsEnumWithDefault<PointBindingOperations>(nameof(BindingOperations), XmlNs,
                DefaultBindingOperations);
            // Setting Point triggers Refresh and any parameters type resets, so the stored
            // parameters assigned after it are not overwritten.
            Point = reader.DeserializeIfPresent<object>(nameof(Point), XmlNs);
            // A missing element yields a fresh empty EventSource, matching ResetReadEventSource.
            ReadEventSource = reader.DeserializeWithDefault<EventSource>(nameof(ReadEventSource), XmlNs, new EventSource());
            ReadParameters = reader.DeserializeIfPresent<object>(nameof(ReadParameters), XmlNs);
            SubscribeParameters = reader.DeserializeIfPresent<object>(nameof(SubscribeParameters), XmlNs);
            // A missing element yields the false default.
            UpdateOutputOnFailure = reader.ReadElementContentAsBooleanWithDefault(nameof(UpdateOutputOnFailure), XmlNs,
                DefaultUpdateOutputOnFailure);
            // A missing write event source element also yields a new empty EventSource.
            WriteEventSource = reader.DeserializeWithDefault<EventSource>(nameof(WriteEventSource), XmlNs, new EventSource());
            WriteParameters = reader.DeserializeIfPresent<object>(nameof(WriteParameters), XmlNs);
        }

        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Elements at their default values are left out, and ReadXmlElement restores those
            // same defaults.
            base.WriteXmlElement(writer);

            // An empty path writes no element.
            writer.WriteElementStringWithDefault(nameof(ArgumentsPath), XmlNs, ArgumentsPath, DefaultArgumentsPath);
            writer.WriteElementStringAsEnumWithDefault(nameof(BindingOperations), XmlNs, BindingOperations,
                DefaultBindingOperations);
            // Null objects write no element; the reader then leaves the property null.
            writer.SerializeIfNotNull<object>(nameof(Point), XmlNs, Point);
            writer.SerializeWithDefault<EventSource>(nameof(ReadEventSource), XmlNs, ReadEventSource, new EventSource());
            writer.SerializeIfNotNull<object>(nameof(ReadParameters), XmlNs, ReadParameters);
            writer.SerializeIfNotNull<object>(nameof(SubscribeParameters), XmlNs, SubscribeParameters);
            // The flag is written only when it differs from its default.
            writer.WriteElementStringAsBooleanWithDefault(nameof(UpdateOutputOnFailure), XmlNs, UpdateOutputOnFailure,
                DefaultUpdateOutputOnFailure);
            // The write event source is written only when it differs from a new empty EventSource.
            writer.SerializeWithDefault<EventSource>(nameof(WriteEventSource), XmlNs, WriteEventSource, new EventSource());
            writer.SerializeIfNotNull<object>(nameof(WriteParameters), XmlNs, WriteParameters);
        }

        /// <summary>
        /// Gets the description of the mapping, i.e. the arguments path and the binding operations.
        /// </summary>
        public override string GetMappingDescription(string format, IFormatProvider formatProvider)
        {
            // format and formatProvider are ignored; the current culture is used. Example: path
            // "Value" with the default operations gives "Value (ReadAndSubscribe)".
            return String.Format(CultureInfo.CurrentCulture, @"{0} ({1})", ArgumentsPath,
                BindingOperations);
        }

        /// <summary>
        /// Gets description of the source.
        /// </summary>
        public override string GetSourceDescription(string format, IFormatProvider formatProvider)
        {
            // An IFormattable point honours format and provider; any other point falls back to
            // ToString, and a missing point gives "(no point)".
            var formattable = Point as IFormattable;
            if (formattable != null)
                return formattable.ToString(format, formatProvider);
            if (Point != null)
                return Point.ToString() ?? @"";
            return @"(no point)";
        }

        public override object Clone()
        {
            // Returns a new PointBinding produced by the copy constructor.
            return DeepClone();
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Null info is rejected before the base class writes its values.
            Always.RequiresNotNull((object)info, nameof(info));

            base.GetObjectData(info, context);

            // nameof keys must match the literal keys read by the deserialization constructor.
            // Connectivity, linking target and the resolved types are not stored, because Refresh
            // recomputes the types.
            info.AddValue(nameof(ArgumentsPath), ArgumentsPath);
            info.AddValue(nameof(BindingOperations), BindingOperations);

            info.AddValue(nameof(Point), Point);
            info.AddValue(nameof(ReadEventSource), ReadEventSource);
            info.AddValue(nameof(ReadParameters), ReadParameters);
            info.AddValue(nameof(SubscribeParameters), SubscribeParameters);
            info.AddValue(nameof(UpdateOutputOnFailure), UpdateOutputOnFailure);
            info.AddValue(nameof(WriteEventSource), WriteEventSource);
            info.AddValue(nameof(WriteParameters), WriteParameters);
        }

        // Compares the base state and the persisted values. Connectivity, linking target, resolved
        // types and IsSubscribed play no part, so two bindings on different connectivities can
        // still be equal.
        public bool ValueEquals([CanBeNull] PointBinding other)
        {
            // Implement Equals method as value equality

            // If parameter is null, return false.
            if (ReferenceEquals(other, null))
                return false;

            // Optimization for a common success case.
            if (ReferenceEquals(other, this))
                return true;

            // Return true if the fields match.
            return base.ValueEquals(other) &&
                   String.Equals(_argumentsPath, other._argumentsPath) &&
                   _bindingOperations == other._bindingOperations &&
                   _readEventSource.Equals(other._readEventSource) &&
                   ParametersEqual(_readParameters, other._readParameters) &&
                   ParametersEqual(_subscribeParameters, other._subscribeParameters) &&
                   _writeEventSource.Equals(other._writeEventSource) &&
                   ParametersEqual(_writeParameters, other._writeParameters) &&
                   Equals(_point, other._point) &&
                   UpdateOutputOnFailure == other.UpdateOutputOnFailure;
        }

        // The exact runtime type must match before the cast. PointBinding is sealed, so this means
        // the other object is also a PointBinding.
        public bool ValueEquals([CanBeNull] object other)
        {
            // Implement Equals method as value equality

            // If parameter is null, return false.
            if (ReferenceEquals(other, null))
                return false;

            // Optimization for a common success case.
            if (ReferenceEquals(this, other))
                return true;

            // If run-time types are not exactly the same, return false.
            if (other.GetType() != GetType())
                return false;

            // The cast cannot fail after the type check above.
            return ValueEquals((PointBinding) other);
        }
        #endregion

        internal bool DoesExecuteOperation(PointBindingOperations bindingOperation)
        {
            // Every requested bit must be set. Asking for a value that combines two bits returns
            // false when the binding has only one of them.
            return (BindingOperations & bindingOperation) == bindingOperation;
        }

        protected internal override void MakeLinks(BinderBase binder, bool make)
        {
            // The base links are handled first; make true connects the event sources, and false
            // disconnects them.
            base.MakeLinks(binder, make);

            // Links the read source to ReadEventHandler, so firing the source runs ExecuteRead.
            binder.LinkEventSource(make, ReadEventSource, ReadEventHandler);
            // Links the write source to WriteEventHandler, so firing the source runs ExecuteWrite.
            binder.LinkEventSource(make, WriteEventSource, WriteEventHandler);
        }

        /// <summary>
        /// Performs the Read operation.
        /// </summary>
        /// <exception cref="InvalidOperationException">The binding is not attached.</exception>
        [Throws(typeof (InvalidOperationException))]
        [Throws(typeof (LicensingException))]
        public void ExecuteRead()
        {
            // Both state checks run before CanRead, so an unattached binding or one without
            // connectivity throws instead of returning quietly.
            Always.RequiresStateNotNull(CurrentBinder, @"The point binding must be attached in order to execute the Read operation.");
            Always.RequiresStateNotNull(CurrentConnectivity, @"The current connectivity of point binding must be set in order to execute the Read operation.");
            // A binder that cannot read makes this call a quiet no-op.
            if (!CurrentBinder.CanRead)
                return;

            // The binder receives a single-element array holding only this binding.
            CurrentBinder.Read(new[] {this});
        }

        /// <summary>
        /// Performs the Subscribe operation.
        /// </summary>
        /// <exception cref="InvalidOperationException">The binding is not attached.</exception>
        public void ExecuteSubscribe(bool active)
        {
            // The same precondition checks as ExecuteRead, applied to the Subscribe operation.
            Always.RequiresStateNotNull(CurrentBinder, @"The point binding must be attached in order to execute the Subscribe operation.");
            Always.RequiresStateNotNull(CurrentConnectivity, @"The current connectivity of point binding must be set in order to execute the Subscribe operation.");
            if (!CurrentBinder.CanSubscribe)
                return;

            // active is passed through unchanged along with a single-element array holding this
            // binding.
            CurrentBinder.Subscribe(active, new[] {this});
        }

        /// <summary>
        /// Performs the Write operation.
        /// </summary>
        /// <exception cref="InvalidOperationException">The binding is not attached.</exception>
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(LicensingException))]
        public void ExecuteWrite()
        {
            // The same precondition checks as ExecuteRead, applied to the Write operation.
            Always.RequiresStateNotNull(CurrentBinder, @"The point binding must be attached in order to execute the Write operation.");
            Always.RequiresStateNotNull(CurrentConnectivity, @"The current connectivity of point binding must be set in order to execute the Write operation.");
            if (!CurrentBinder.CanWrite)
                return;

            // A binder without CanWrite has already returned above; otherwise the write runs for
            // this binding alone.
            CurrentBinder.Write(new[] {this});
        }
    }
}
