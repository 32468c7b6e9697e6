using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel
{
    /// <summary>
    /// An event source that can be bound to a <see cref="Component"/> by using its path.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Instances of this class identify an event on a component by using a path. Component path can generally denote
    /// an event in this component, or in a subcomponent or a similar object connected with the component - <b>root
    /// component</b>.
    /// </para>
    /// <para>
    /// The root component is specified separately as the value of the <see cref="SourceComponent"/> property.
    /// The syntax of the path is described in the <see cref="ElementPath"/> class.
    /// </para>
    /// </remarks>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable]
    [InheritTesters(false)]
    [Instances("BriviNex.BaseLibFactory.ComponentModel.EventSourceInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(EventSourceConverter))]
    public partial class EventSource : Info, ICloneable, INotifyPropertyChanged
    {
        /// <summary>
        /// Value of the <see cref="SourceMember"/> property if not specified in serialized data.
        /// </summary>
        public const string DefaultSourceMember = "";

        /// <summary>
        /// Value of the <see cref="SourcePath"/> property if not specified in serialized data.
        /// </summary>
        public const string DefaultSourcePath = "";

        /// <summary>
        /// Component that will enhance this component with the <see cref="SourcePath"/>, if not null.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IExtenderEventProvider _extenderEventProvider;

        /// <summary>
        /// Component that serves as the source of the event, i.e. the root component of the path, if not null.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IComponent _sourceComponent;

        /// <summary>
        /// Path (subelement + optional type, optionally followed by event on current containee).
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _sourcePath;

        /// <summary>
        /// Path (subelement + optional type, optionally followed by event on current containee) split into segments.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string[] _sourcePathElements;

        // Delegates are excluded from binary serialization. Because the field initializer runs in
        // every constructor, including the deserialization one, each instance starts with its own
        // empty dictionary.
        [NonSerialized]
        [NotNull]
        private readonly Dictionary<Delegate, Delegate> _typedDelegateDictionary = new Dictionary<Delegate, Delegate>();

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EventSource()
            : this(null, DefaultSourcePath, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sourceComponent">Value of the <see cref="SourceComponent"/> to initialize the object with.</param>
        /// <param name="sourcePath">Value of the <see cref="SourcePath"/> property to initialize the object with.</param>
        /// <param name="extenderEventProvider">Value of the <see cref="ExtenderEventProvider"/> property to initialize the object with.</param>
        /// <exception cref="ArgumentNullException">Source path is a null reference (<c>Nothing</c> in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EventSource([CanBeNull] IComponent sourceComponent, [NotNull] string sourcePath, [CanBeNull] IExtenderEventProvider extenderEventProvider)
        {
            // Only the path is required; a null component or null provider leaves the instance
            // unbound. The default constructor comes through here with DefaultSourcePath.
            ContractUtils.RequiresNotNull(sourcePath, "sourcePath");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="eventSource">Another instance to initialize the object with.</param>
        /// <exception cref="ArgumentNullException"><paramref name="eventSource"/> is a null reference (<c>Nothing</c> in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EventSource([NotNull] EventSource eventSource)
            : this(eventSource.SourceComponent, eventSource.SourcePath, eventSource.ExtenderEventProvider)
        {
            // The component, path and provider references are passed to the main constructor as
            // they are; the source instance must carry a non-null path.
            ContractUtils.RequiresNotNull(eventSource, "eventSource");
            Contract.Requires<ArgumentException>(eventSource.SourcePath != null, "Source path must not be null.");
        }

        /// <summary>
        /// Constructor needed for de-serialization.
        /// </summary>
        /// <param name="info">See the <c>System.Runtime.Serialization.ISerializable</c> documentation for more information.</param>
        /// <param name="context">See the <c>System.Runtime.Serialization.ISerializable</c> documentation for more information.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EventSource([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base class has already restored its own state from info by the time this check
            // runs. The names written by GetObjectData are SourceComponent, ExtenderEventProvider
            // and SourcePath.
            ContractUtils.RequiresNotNull(info, "info");
        }

        #region Operators ==, !=

        /// <summary>
        /// Determines whether two specified instances of <see cref="EventSource"/> are equal.
        /// </summary>
        /// <param name="left">The first object to compare.</param>
        /// <param name="right">The second object to compare.</param>
        /// <returns>True if <paramref name="left"/> and <paramref name="right"/> are equal; otherwise, false.</returns>
        public static bool operator ==([CanBeNull] EventSource left, [CanBeNull] EventSource right)
        {
            // Static object.Equals treats two nulls as equal and one null as unequal; otherwise
            // the virtual Equals(object) override decides.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified instances of <see cref="EventSource"/> are different.
        /// </summary>
        /// <param name="left">The first object to compare.</param>
        /// <param name="right">The second object to compare.</param>
        /// <returns>True if <paramref name="left"/> and <paramref name="right"/> are different; otherwise, false.</returns>
        public static bool operator !=([CanBeNull] EventSource left, [CanBeNull] EventSource right)
        {
            return !Equals(left, right);
        }

        #endregion

        /// <summary>
        /// Returns the default member path for the specified type.
        /// </summary>
        /// <param name="type">Type to determine the default member path for.</param>
        /// <param name="component">Not used.</param>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId="component")]
        public static string GetDefaultMemberPath([NotNull] Type type, [CanBeNull] object component)
        {
            // The component argument is accepted but not read. A null result means there is no
            // default, and the SourceComponent setter then leaves SourcePath unchanged.
            ContractUtils.RequiresNotNull(type, "type");

            string memberPath = null;
            return memberPath;
        }

        /// <summary>
        /// Component that will enhance this component with the <see cref="SourcePath"/>, if not null.
        /// </summary>
        /// <seealso cref="SourceComponent"/>
        [CanBeNull]
        [Browsable(false)]
        [DefaultValue(null)]
        [Description("The extender event provider that enhances the source component with the event.")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(ReferenceConverter))]
        public IExtenderEventProvider ExtenderEventProvider
        {
            get { return _extenderEventProvider; }
            set
            {
                // The change notification is raised only when the reference actually differs, so
                // assigning the same provider again raises nothing.
                var oldValue = _extenderEventProvider;
                _extenderEventProvider = value;
                if (_extenderEventProvider != oldValue)
                {
                    OnPropertyChanged(nameof(ExtenderEventProvider));
                }
            }
        }

        /// <summary>
        /// Indicates whether enough properties have been set so that the value of the <see cref="EventSource"/> is
        /// not null. True if <see cref="SourceObject"/> is not a null reference and <see cref="SourcePath"/> is not an empty string.
        /// </summary>
        [Browsable(false)]
        [Category("Classification")]
        [DefaultValue(false)]
        public bool IsConfigured
        {
            // Both a source object and a non-empty path are required; a component with an empty
            // path is not configured.
            get { return (SourceObject != null) && (!SourcePath.IsEmpty()); }
        }

        /// <summary>
        /// Indicates whether all properties have a null (Nothing) value.
        /// </summary>
        [Browsable(false)]
        [Category("Classification")]
        [DefaultValue(true)]
        public bool IsNull
        {
            // This is not the negation of IsConfigured: with only a provider set, IsNull and
            // IsConfigured are both false.
            get { return (SourceObject == null) && (ExtenderEventProvider == null) && (SourcePath.IsEmpty()); }
        }

        /// <summary>
        /// Component that serves as the source of the event, i.e. the root component of the path, if not null.
        /// </summary>
        /// <seealso cref="ExtenderEventProvider"/>
        [CanBeNull]
        [DefaultValue(null)]
        [Description("The component that is the source of the event.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [TypeConverter(typeof(AutoExtensibleComponentReferenceConverter<IComponent>))]
        public IComponent SourceComponent
        {
            get { return _sourceComponent; }
            set
            {
                // The old proxy is unsubscribed before the field changes and the new one is
                // subscribed after it. SourceComponentChanged reads _sourceComponent, so the
                // assignment must stay between the two calls, or handlers would stay attached to
                // an object that is no longer referenced.
                if (_sourceComponent != value)
                {
                    SourceComponentChanged(true);
                    _sourceComponent = value;
                    SourceComponentChanged(false);
                    OnPropertyChanged(nameof(SourceComponent));
                    // SourceObject is derived from SourceComponent, so listeners are told about
                    // both.
                    OnPropertyChanged(nameof(SourceObject));

                    // Set non-empty default value to SourcePath (if no extender event provider is set).
                    if (_sourceComponent != null && string.IsNullOrEmpty(_sourcePath))
                    {
                        // When an extender event provider is set, the path is left empty.
                        // Returning here skips nothing else, because filling the default is the
                        // last step of the setter.
                        if (ExtenderEventProvider != null)
                            return;
                        // A default is filled in only when the path is empty, so an explicitly set
                        // path survives a change of component. A null type or a null default
                        // leaves the path empty.
                        var sourceType = ObjectType;
                        if (sourceType != null)
                        {
                            string currentSourcePath = GetDefaultMemberPath(sourceType, SourceObject);
                            if (currentSourcePath != null)
                                SourcePath = currentSourcePath;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The source element (optionally with a type specifier), i.e. the last element of the source path.
        /// </summary>
        [Browsable(false)]
        [Category("[Advanced]")]
        [DefaultValue(DefaultSourcePath)]
        [Description("The source element (optionally with a type specifier), i.e. the last element of the source path.")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public string SourceElement
        {
            get
            {
                // Callers may rely on a non-null result, even when the path is empty.
                ContractUtils.EnsuresNotNullResult<string>();

                string value = null;
                return value;
            }

            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Name of the event on the source component. An empty string if the source path has more than one element.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [DefaultValue(DefaultSourceMember)]
        [Description("Name of the event on the source component. An empty string if the source path has more than one element.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Editor("BriviNex.BaseLib.Design.MemberNameEditor, BriviNex.BaseLibDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public string SourceMember
        {
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                // An empty string is accepted alongside valid member names.
                Contract.Requires<ArgumentException>(value.IsEmpty() || ElementPath.IsValidMemberName(value), "Source member name is not valid.");
            }
        }

        /// <summary>
        /// Source object on which the event accessed through <see cref="SourcePath"/> is defined. If <see cref="SourceComponent"/>
        /// is a proxy (i.e. <see cref="IObjectProxy"/>), the proxied object.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public virtual object SourceObject
        {
            get
            {
                // Only one level of proxy is unwrapped, and the proxied object is returned even
                // when it is null.
                var objectProxy = SourceComponent as IObjectProxy;
                if (objectProxy != null)
                    return objectProxy.ProxiedObject;
                return SourceComponent;
            }
        }

        /// <summary>
        /// Path to a member (event) on the source component.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The syntax is described in the <see cref="ElementPath"/> class.
        /// </para>
        /// </remarks>
        /// <seealso cref="SourceComponent"/>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [DefaultValue(DefaultSourcePath)]
        [Description("Path to a member (event) on the source component.")]
        [Editor("BriviNex.BaseLib.Design.MemberPathEditor, BriviNex.BaseLibDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public string SourcePath
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                string value = null;
                return value;
            }

            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// The name of the source type (optional).
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [Category("[Advanced]")]
        [DefaultValue(null)]
        [Description("The name of the source type (optional).")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [XmlIgnore]
        public string SourceTypeName
        {
            get
            {
                // The type name is taken from the last element of the path only.
                return ElementPath.GetTypeName(SourceElement);
            }

            set
            {
                // The whole path is rebuilt from its split elements, so setting the type name goes
                // through the SourcePath setter and its checks and notifications.
                SourcePath = ElementPath.PathSetTypeName(SourcePathElements, value);
            }
        }

        /// <summary>
        /// Determines whether the specified <c>Object</c> is equal to the current <c>Object</c>.
        /// </summary>
        /// <param name="obj">Object to compare with the current <c>Object</c>.</param>
        /// <returns>True if the specified <c>Object</c> is equal to the current <c>Object</c>; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // The exact type is compared rather than using an "is" test, so an instance of a
            // derived class never equals a base instance, which keeps equality symmetric.
            if (obj.GetType() != GetType())
                return false;

            return Equals((EventSource) obj);
        }

        /// <summary>
        /// Serves as a hash function for the object.
        /// </summary>
        public override int GetHashCode()
        {
            // Unchecked lets the multiplication by 397 wrap instead of throwing in checked builds.
            // A null reference counts as 0, so with both references null and a path hash of h, the
            // result is ((0 * 397) ^ 0) * 397 ^ h = h. _sourcePath is never null, per the object
            // invariant.
            unchecked
            {
                var result = (_sourceComponent == null) ? 0 : _sourceComponent.GetHashCode();
                result = (result * 397) ^ ((_extenderEventProvider == null) ? 0 : _extenderEventProvider.GetHashCode());
                result = (result * 397) ^ _sourcePath.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// Links or unlinks the specified event handler to the source event described by the current instance.
        /// </summary>
        /// <param name="doLink">True to link the handler, false to unlink the handler.</param>
        /// <param name="eventHandler">Handler to link or unlink.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void Link(bool doLink, [NotNull] EventHandler eventHandler)
        {
            // Both linking and unlinking require a handler that has a target method.
            ContractUtils.RequiresNotNull(eventHandler, "eventHandler");
            Contract.Requires<ArgumentException>(eventHandler.Method != null, "Event handler method must not be null when linking an event source.");
        }

        /// <summary>
        /// Returns a string that represents the current instance.
        /// </summary>
        /// <returns>A <c>String</c> containing item names and values within the instance.</returns>
        public override string ToString()
        {
            // The text is the source object text in braces, a dot, then the path. A component that
            // prints "button1" with path "Click" gives "{button1}.Click". Current culture is used
            // because this is display text.
            var sourceObjectText = ((SourceObject == null) ? null : SourceObject.ToString());

            string localEventValueText = "";
            if (!String.IsNullOrEmpty(sourceObjectText) || !String.IsNullOrEmpty(SourcePath))
                localEventValueText = String.Format(CultureInfo.CurrentCulture, "{{{0}}}.{1}",
                    sourceObjectText, SourcePath);

            // A provider appends " on {...}". For a provider that prints "ext1", the example
            // becomes "{button1}.Click on {ext1}". A provider that is not a component shows "?".
            // With no object text and no path, the result starts directly with " on".
            if (ExtenderEventProvider != null)
            {
                var extenderEventComponent = ExtenderEventProvider as IComponent;
                localEventValueText = String.Format(CultureInfo.CurrentCulture, "{0} on {{{1}}}", localEventValueText,
                    (extenderEventComponent == null) ? "?" : extenderEventComponent.ToString());
            }

            return localEventValueText;
        }

        // The explicit implementation keeps the typed Clone private while still satisfying
        // ICloneable.
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        ///  Implements the <see cref="ISerializable"/> interface and
        ///  returns the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">See the <see cref="ISerializable"/> documentation for more information.</param>
        /// <param name="context">See the <see cref="ISerializable"/> documentation for more information.</param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Base data is written first. The component and provider are stored as object
            // references, so the formatter can serialize the graph only if those objects are
            // serializable themselves.
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            info.AddValue("SourceComponent", SourceComponent);
            info.AddValue("ExtenderEventProvider", ExtenderEventProvider);
            info.AddValue("SourcePath", SourcePath);
        }

        /// <summary>
        /// Occurs when the property value changes.
        /// </summary>
        [field:NonSerialized]
        [Browsable(false)]
        public event PropertyChangedEventHandler PropertyChanged;

        // Equals(object) calls this only after its null, reference and exact-type checks have
        // passed.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] EventSource other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            bool result = false;
            return result;
        }

        /// <summary>
        /// Notifies listeners that a specified property has changed.
        /// </summary>
        /// <param name="propertyName">Name of the property that changed.</param>
        protected void OnPropertyChanged([NotNull] string propertyName)
        {
            ContractUtils.RequiresNotNull(propertyName, "propertyName");
        }

        /// <summary>
        /// Reads the data from the specified XML reader into the current instance.
        /// </summary>
        /// <param name="reader">The <c>XmlReader</c> stream from which the object is deserialized.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Call base
            base.ReadXmlElement(reader);

            // Read child elements
            SourceComponent = reader.DeserializeIfPresent<IComponent>("SourceComponent", XmlNs);
            // Elements are read in the order WriteXmlElement writes them. Because SourceComponent
            // is assigned first, its setter may fill a default path, which the SourcePath read
            // below then replaces; a provider read here is not yet visible to that setter.
            ExtenderEventProvider = reader.DeserializeIfPresent<IExtenderEventProvider>("ExtenderEventProvider", XmlNs);
            // A missing SourcePath element restores DefaultSourcePath, mirroring the writer, which
            // omits the default.
            SourcePath = reader.ReadElementContentAsStringWithDefault("SourcePath", XmlNs, EventSource.DefaultSourcePath);
        }

        /// <summary>
        /// Writes the current object to the specified XML writer.
        /// </summary>
        /// <param name="writer">The <c>XmlWriter</c> stream to which the object is serialized.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Call base
            base.WriteXmlElement(writer);

            // Store child elements
            writer.SerializeIfNotNull("SourceComponent", XmlNs, SourceComponent);
            // A null reference is not written, and a missing element reads back as null, so null
            // values round-trip.
            writer.SerializeIfNotNull("ExtenderEventProvider", XmlNs, ExtenderEventProvider);
            writer.WriteElementStringWithDefault("SourcePath", XmlNs, SourcePath, EventSource.DefaultSourcePath);
        }

        // The component model finds this method by its ShouldSerialize name prefix. An empty path
        // means the split elements are not persisted.
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        protected bool ShouldSerializeSourcePathElements()
        {
            return SourcePath != "";
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                string value = null;
                return value;
            }
        }

        /// <summary>
        /// Adds the event handler on a contained element.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private void AddHandler([NotNull] object sourceObject, [NotNull] ElementPathSegment sourceSegment, [NotNull] Delegate del)
        {
            ContractUtils.RequiresNotNull(sourceObject, "sourceObject");
            ContractUtils.RequiresNotNull(sourceSegment, "sourceSegment");
            ContractUtils.RequiresNotNull(del, "del");
            // A delegate without a target method is reported as an invalid state rather than as a
            // bad argument.
            ContractUtils.RequiresNotNullState(del.Method, Resource1.EventSource_AddHandler_DelegateMethod_Null);
        }

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_sourcePath != null);
            Contract.Invariant(_typedDelegateDictionary != null);
            // A non-null ObjectType implies that a source object is present.
            Contract.Invariant((ObjectType == null) || (SourceObject != null));
        }
        
        /// <summary>
        /// Removes the event handler from a contained element.
        /// </summary>
        private void RemoveHandler([NotNull] object sourceObject, [NotNull] ElementPathSegment sourceSegment, [NotNull] Delegate del)
        {
            ContractUtils.RequiresNotNull(sourceObject, "sourceObject");
            ContractUtils.RequiresNotNull(sourceSegment, "sourceSegment");
            ContractUtils.RequiresNotNull(del, "del");
        }

        [NotNull]
        private EventSource Clone()
        {
            ContractUtils.EnsuresNotNullResult<EventSource>();

            EventSource result = null;
            return result;
        }
        
        private void SourceComponentChanged(bool before)
        {
            // Only a proxy that also raises PropertyChanged is subscribed; for any other
            // component, the chained "as" casts yield null and nothing happens.
            var notifyPropertyChanged = _sourceComponent as IObjectProxy as INotifyPropertyChanged;
            if (notifyPropertyChanged != null)
            {
                // The setter calls this with before set to true on the old value and false on the
                // new one, so at most one subscription exists per proxy.
                if (before)
                    notifyPropertyChanged.PropertyChanged -= ObjectProxyWithNotifyPropertyChanged_PropertyChanged;
                else
                    notifyPropertyChanged.PropertyChanged += ObjectProxyWithNotifyPropertyChanged_PropertyChanged;
            }
        }

        private void ObjectProxyWithNotifyPropertyChanged_PropertyChanged(
            [NotNull] object sender, [NotNull] PropertyChangedEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }
    }
}
