namespace BriviNex.BaseLib.ComponentModel
{
    #region Using directives

#pragma warning disable CA1200 // Avoid using cref tags with a prefix
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.Contracts;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing.Design;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Security.Permissions;
    using System.Xml;
    using System.Xml.Serialization;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Extensions;
    using BriviNex.BaseLib.Runtime.Serialization;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Xml;
#pragma warning restore CA1200 // Avoid using cref tags with a prefix

    #endregion

    /// <summary>
    /// Object that specifies a target for a value.
    /// </summary>

    [Designable]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.BaseLibFactory.ComponentModel.ValueTargetInstances, BriviNex.BaseLibFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [TypeConverter(typeof(ValueTargetConverter))]
    [ComVisible(false)]
    [Serializable]
    [CLSCompliant(true)]
    public partial class ValueTarget : Info, ICloneable, INotifyPropertyChanged
    {
        #region Public constants

        /// <summary>
        /// The default value for the <see cref="TargetMember"/> property.
        /// </summary>

        public const string DefaultTargetMember = "";

        /// <summary>
        /// The default value for the <see cref="TargetPath"/> property.
        /// </summary>

        public const string DefaultTargetPath = "";

        #endregion

        #region Object model

        #region Public events

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [field: NonSerialized]
        // ReSharper disable once CodeAnnotationAnalyzer
        [Browsable(false)]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Public constructors

        /// <summary>
        /// Default constructor.
        /// </summary>

        ///
        /// <remarks>
        /// Compliant with automatic COM interop registration. Useful also for various serializations.
        /// </remarks>

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueTarget()
            : this(null, DefaultTargetPath, null)
        {
        }

        /// <summary>
        /// Main constructor.
        /// </summary>
        /// <remarks>
        /// Compliant with automatic COM interop registration.
        /// </remarks>
        /// <param name="targetComponent">
        /// Target component.
        /// </param>
        /// <param name="targetPath">
        /// Target path.
        /// </param>
        /// <param name="extenderProvider">
        /// Extender provider.
        /// </param>

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueTarget([CanBeNull] IComponent targetComponent, [NotNull] string targetPath, [CanBeNull] IExtenderProvider extenderProvider)
        {
            // A null target path is rejected; an empty path is the default and means no member has
            // been chosen yet.
            ContractUtils.RequiresNotNull(targetPath, nameof(targetPath));
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="valueTarget">
        /// Object to copy from.
        /// </param>

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueTarget([NotNull] ValueTarget valueTarget)
            : this(valueTarget.TargetComponent, valueTarget.TargetPath, valueTarget.ExtenderProvider)
        {
            // The source's component, path and extender provider are handed to the main
            // constructor as they are, so the same rules apply to the copy.
            ContractUtils.RequiresNotNull(valueTarget, nameof(valueTarget));
            Contract.Requires<ArgumentException>(valueTarget.TargetPath != null, "Target path must not be null.");
        }

        #endregion

        #region Protected constructors

        /// <summary>
        /// Constuctor needed for serialization.
        /// In C#, this is a constructor. In VB.NET, this is procedure New.
        /// </summary>
        /// <param name="info">
        /// SerializationInfo
        /// </param>
        /// <param name="context">
        /// StreamingContext
        /// </param>

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected ValueTarget([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Counterpart of GetObjectData, which stores "TargetComponent", "ExtenderProvider" and
            // "TargetPath"; reading must use the same key names.
            ContractUtils.RequiresNotNull(info, nameof(info));
        }

        #endregion

        /// <summary>
        /// Determines whether the specified object instances are considered equal.
        /// </summary>
        /// <param name="left">The first object to compare.</param>
        /// <param name="right">The second object to compare.</param>
        /// <returns>
        /// <c>true</c> if the objects are considered equal, <c>false</c> otherwise.
        /// If both <paramref name="left"/> and <paramref name="right"/> are <c>null</c>, then they are considered equal.
        /// </returns>

        public static bool operator ==([CanBeNull] ValueTarget left, [CanBeNull] ValueTarget right)
        {
            // Static object.Equals: both null gives true, exactly one null gives false, otherwise
            // the Equals(object) override decides.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified object instances are not considered equal.
        /// </summary>
        /// <param name="left">The first object to compare.</param>
        /// <param name="right">The second object to compare.</param>
        /// <returns>
        /// <c>true</c> if the objects are not considered equal, <c>false</c> otherwise.
        /// </returns>

        public static bool operator !=([CanBeNull] ValueTarget left, [CanBeNull] ValueTarget right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Gets the default member path based on the specified target type and target component.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="target">The target component.</param>
        /// <returns>
        /// The default member path, or <c>null</c> if no default member path was found.
        /// </returns>

        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static string GetDefaultMemberPath([NotNull] Type type, [CanBeNull] object target)
        {
            // Only the type is required; the target may be null.
            ContractUtils.RequiresNotNull(type, nameof(type));

            string result = null;

            return result;
        }

        #region Public properties

        /// <summary>
        /// The extender provider that enhances the target component with the property.
        /// </summary>

        [PropertyBehavior(true)]
        // ReSharper disable once CodeAnnotationAnalyzer
        [Description("The extender provider that enhances the target component with the property.")]
        [DefaultValue(null)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [TypeConverter(typeof(ReferenceConverter))]
        [RefreshProperties(RefreshProperties.All)]
        [CanBeNull]
        public IExtenderProvider ExtenderProvider
        {
            get
            {
                return _extenderProvider;
            }
            set
            {
                // Compared with Equals here, while TargetComponent uses ReferenceEquals, so an
                // equal but distinct provider raises no event.
                var oldValue = _extenderProvider;
                _extenderProvider = value;

                // Run events.
                if (!Equals(_extenderProvider, oldValue))
                {
                    OnPropertyChanged(nameof(ExtenderProvider));
                }
            }
        }

        /// <summary>
        /// A value indicating whether the object is configured properly.
        /// </summary>

        [Browsable(false)]
        // ReSharper disable once CodeAnnotationAnalyzer
        [Category("Classification")]
        [DefaultValue(false)]
        public bool IsConfigured
        {
            get
            {
                // The proxied object counts, not the component: a proxy with no proxied object is
                // not configured. A component with path "" is not configured either.
                return (TargetObject != null) && !TargetPath.IsEmpty();
            }
        }

        /// <summary>
        /// A value indicating whether the object represents a "non-existent"/default object.
        /// </summary>

        [Browsable(false)]
        // ReSharper disable once CodeAnnotationAnalyzer
        [Category("Classification")]
        [DefaultValue(true)]
        public bool IsNull
        {
            get
            {
                // All three parts must be empty. A component with an empty path is neither IsNull
                // nor IsConfigured.
                return (TargetObject == null) && (ExtenderProvider == null) && TargetPath.IsEmpty();
            }
        }

        /// <summary>
        /// The component that is the target of the value.
        /// </summary>

        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        // ReSharper disable once CodeAnnotationAnalyzer
        [Description("The component that is the target of the value.")]
        [DefaultValue(null)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [TypeConverter(typeof(AutoExtensibleComponentReferenceConverter<IComponent>))]
        [RefreshProperties(RefreshProperties.All)]
        [CanBeNull]
        public IComponent TargetComponent
        {
            get
            {
                return _targetComponent;
            }
            set
            {
                // Only do something when the value really changed.
                if (!ReferenceEquals(_targetComponent, value))
                {
                    // Unsubscribe from the old proxy before the field changes and subscribe to the
                    // new one after; swapping the order would leave the handler on the old proxy.
                    TargetComponentChanged(true);

                    _targetComponent = value;

                    TargetComponentChanged(false);

                    // Run events.
                    OnPropertyChanged(nameof(TargetComponent));
                    // TargetObject is derived from TargetComponent, so both changes are announced.
                    OnPropertyChanged(nameof(TargetObject));

                    // A default path is filled in only when a component is set and the path is
                    // null or empty; an existing path is kept.
                    if (_targetComponent != null)
                    {
                        // When the property value is being reset to a new ValueTarget instance,
                        // there seems to be some race condition or such that results in the value
                        // of _targetPath to not have been freshly intialized yet.
                        // We cannot compare _targetPath.Length against 0, because _targetPath may be null.
                        if (string.IsNullOrEmpty(_targetPath))
                        {
                            // Specialized action for the extender provider case.
                            if (ExtenderProvider != null)
                            {
                                // With an extender provider the path stays empty; change events
                                // have already been raised at this point.
                                return;
                            }

                            // Automatically set the target path to the default member.
                            var objectType = ObjectType;
                            // Without an object type no default path is looked up.
                            if (objectType != null)
                            {
                                var defaultMemberPath = GetDefaultMemberPath(objectType, TargetObject);
                                if (defaultMemberPath != null)
                                {
                                    // Goes through the TargetPath setter, which rejects null,
                                    // hence the null check above.
                                    TargetPath = defaultMemberPath;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Target element (optionally with a type specifier), i.e. the last element of the target path.
        /// </summary>

        // ReSharper disable once CodeAnnotationAnalyzer
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The target element (optionally with a type specifier), i.e. the last element of the target path.")]
        [DefaultValue("")]
        [Category("[Advanced]")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        // ReSharper disable once CodeAnnotationAnalyzer
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public string TargetElement
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                string result = null;

                return result;
            }
            set
            {
                // Null is rejected here.
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Name of the member (typically, a property) on the target component.
        /// An empty string if the target path has more than one element.
        /// </summary>

        [PropertyBehavior(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Editor("BriviNex.BaseLib.Design.MemberNameEditor, BriviNex.BaseLibDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        // ReSharper disable once CodeAnnotationAnalyzer
        [Description("Name of the member (typically, a property) on the target component. An empty string if the target path has more than one element.")]
        [DefaultValue("")]
        // ReSharper disable once CodeAnnotationAnalyzer
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public string TargetMember
        {
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                // Either empty or a valid member name; anything else throws ArgumentException.
                Contract.Requires<ArgumentException>(value.IsEmpty() || ElementPath.IsValidMemberName(value),
                    "Target member name is not valid.");
            }
        }

        /// <summary>
        /// The target object (being the target component or the object proxied by it).
        /// </summary>

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public virtual object TargetObject
        {
            get
            {
                // A proxy is unwrapped; if its proxied object is null, the result is null, not the
                // proxy component.
                var objectProxy = TargetComponent as IObjectProxy;
                if (objectProxy != null)
                {
                    return objectProxy.ProxiedObject;
                }
                return TargetComponent;
            }
        }

        /// <summary>
        /// Path to a member (typically, a property) on the target component.
        /// </summary>

        [PropertyBehavior(true)]
        [Editor("BriviNex.BaseLib.Design.MemberPathEditor, BriviNex.BaseLibDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        // ReSharper disable once CodeAnnotationAnalyzer
        [Description("Path to a member (typically, a property) on the target component.")]
        [DefaultValue("")]
        // ReSharper disable once CodeAnnotationAnalyzer
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [RefreshProperties(RefreshProperties.All)]
        public string TargetPath
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                string result = null;

                return result;
            }
            set
            {
                // Null is rejected; use "" for no member.
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        /// The name of the target type (optional).
        /// </summary>

        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The name of the target type (optional).")]
        [DefaultValue(null)]
        [Category("[Advanced]")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [CanBeNull]
        [XmlIgnore]
        [RefreshProperties(RefreshProperties.All)]
        public string TargetTypeName
        {
            get
            {
                // The type name comes from the last element of the path. The setter rewrites the
                // whole TargetPath from its elements.
                return ElementPath.GetTypeName(TargetElement);
            }
            set
            {
                TargetPath = ElementPath.PathSetTypeName(TargetPathElements, value);
            }
        }

        #endregion

        [NotNull]
        public Type DetermineMemberDataType()
        {
            // Both ObjectType and TargetObject must be set before calling; the invariant ties a
            // known ObjectType to a non-null TargetObject.
            ContractUtils.RequiresNotNullState(ObjectType, Resource1.ValueTarget_DetermineMemberDataType_ObjectType_Null);
            ContractUtils.RequiresNotNullState(TargetObject, Resource1.ValueTarget_DetermineMemberDataType_TargetObject_Null);
            ContractUtils.EnsuresNotNullResult<Type>();

            Type result = null;

            return result;
        }

        #region Public methods

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        public override bool Equals(object obj)
        {
            // Check for null and compare run-time types.
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Exact run-time types must match, so a derived instance never equals a base instance
            // with the same values; this keeps Equals symmetric.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((ValueTarget) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // Unchecked so the multiplications wrap on overflow instead of throwing.
            unchecked
            {
                // See http://stackoverflow.com/questions/263400/what-is-the-best-algorithm-for-an-overridden-system-object-gethashcode for the algorithm.
                int hashCode = (_targetComponent?.GetHashCode() ?? 0);
                // Multiply by the prime 397, then XOR; the order of fields matters. Example:
                // component hash 1 and provider hash 2 give (1 * 397) ^ 2 = 399.
                hashCode = (hashCode * 397) ^ (_extenderProvider?.GetHashCode() ?? 0);
                // Relies on the invariant that _targetPath is never null. The hash follows mutable
                // fields, so changing a property while the instance sits in a hash set or
                // dictionary loses it.
                hashCode = (hashCode * 397) ^ (_targetPath.GetHashCode());
                return hashCode;
            }
        }

        /// <summary>
        /// Provides a string representation of the object.
        /// </summary>

        public override string ToString()
        {
            string targetObjectToString = null;
            if (TargetObject != null)
            {
                targetObjectToString = TargetObject.ToString();
            }

            // Empty component text and empty path give "". Example: object "Form1" and path "Text"
            // give "{Form1}.Text".
            string result = "";
            if (!string.IsNullOrEmpty(targetObjectToString) || !string.IsNullOrEmpty(TargetPath))
            {
                result = string.Format(CultureInfo.CurrentCulture, "{{{0}}}.{1}", targetObjectToString, TargetPath);
            }

            // With extender component "tip1" the text becomes "{Form1}.Text on {tip1}", or " on
            // {tip1}" alone when the rest is empty; a provider that is not a component shows "?".
            if (ExtenderProvider != null)
            {
                var extenderComponent = ExtenderProvider as IComponent;
                result = string.Format(CultureInfo.CurrentCulture, "{0} on {{{1}}}", result, extenderComponent == null ? "?" : extenderComponent.ToString());
            }

            return result;
        }

        #endregion

        #endregion

        #region ICloneable Members

        object ICloneable.Clone()
        {
            // Explicit implementation keeps Clone off the public surface while still honouring
            // ICloneable.
            return Clone();
        }

        #endregion

        #region [GetObjectData]

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination (see <see cref="StreamingContext"/>) for this serialization.
        /// </param>

        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));

            // Base data is written first, then this class's three keys.
            base.GetObjectData(info, context);

            // Stored as is, so binary serialization needs the component and provider to be
            // serializable. PropertyChanged subscribers are excluded by the NonSerialized field
            // attribute.
            info.AddValue("TargetComponent", TargetComponent);
            info.AddValue("ExtenderProvider", ExtenderProvider);
            info.AddValue("TargetPath", TargetPath);
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Determines whether the specified <see cref="ValueTarget"/> is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] ValueTarget other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));

            bool result = false;

            return result;
        }

        /// <exclude/>
        protected void OnPropertyChanged([NotNull] string propertyName)
        {
            ContractUtils.RequiresNotNull(propertyName, nameof(propertyName));
        }

        /// <summary>
        /// Reads current element from XML.
        /// </summary>
        /// <param name="reader">
        /// Serialization XmlReader.
        /// </param>

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // XmlReader is forward-only, so reads must follow the write order in WriteXmlElement:
            // component, provider, path.
            base.ReadXmlElement(reader);

            TargetComponent = XmlReaderExtension.DeserializeIfPresent<IComponent>(reader, "TargetComponent", XmlNs);
            ExtenderProvider = XmlReaderExtension.DeserializeIfPresent<IExtenderProvider>(reader, "ExtenderProvider", XmlNs);
            // ReSharper disable once PossibleNullReferenceException
            TargetPath = reader.ReadElementContentAsStringWithDefault("TargetPath", XmlNs, DefaultTargetPath);
            // Intentionally not deserializing "TargetPathElements".
        }

        /// <summary>
        /// Writes current element to XML.
        /// </summary>
        /// <param name="writer">
        /// Serialization XmlWriter.
        /// </param>

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // Null component or provider writes no element; the reader treats a missing element
            // accordingly.
            XmlWriterExtension.SerializeIfNotNull<IComponent>(writer, "TargetComponent", XmlNs, TargetComponent);
            XmlWriterExtension.SerializeIfNotNull<IExtenderProvider>(writer, "ExtenderProvider", XmlNs, ExtenderProvider);
            XmlWriterExtension.WriteElementStringWithDefault(writer, "TargetPath", XmlNs, TargetPath, DefaultTargetPath);
            // Intentionally not serializing "TargetPathElements".
        }

        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        protected bool ShouldSerializeTargetPathElements()
        {
            // Found by name through the ShouldSerialize convention of designer serialization;
            // renaming the method or the property breaks the pairing. True only for a non-empty
            // path.
            return TargetPath != "";
        }

        #endregion

        #region Private methods

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                string result = null;

                return result;
            }
        }

        [NotNull]
        private ValueTarget Clone()
        {
            ContractUtils.EnsuresNotNullResult<ValueTarget>();

            ValueTarget result = null;

            return result;
        }

        // before is true while the old value is still in the field (unsubscribe) and false after
        // the new one is stored (subscribe).
        private void TargetComponentChanged(bool before)
        {
            // Only a component that is both an IObjectProxy and an INotifyPropertyChanged is
            // observed; any other component gets no handler.
            var propertyChangedProvider = _targetComponent as IObjectProxy as INotifyPropertyChanged;
            if (propertyChangedProvider != null)
            {
                if (before)
                {
                    propertyChangedProvider.PropertyChanged -= ObjectProxyWithNotifyPropertyChanged_PropertyChanged;
                }
                else
                {
                    propertyChangedProvider.PropertyChanged += ObjectProxyWithNotifyPropertyChanged_PropertyChanged;
                }
            }
        }

        private void ObjectProxyWithNotifyPropertyChanged_PropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        #endregion

        #region Private state

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private IExtenderProvider _extenderProvider;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private IComponent _targetComponent;

        // Must never be null; GetHashCode and the invariant depend on it.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _targetPath;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private string[] _targetPathElements;

        #endregion

        #region [Code Contracts]

        // Checked by Code Contracts after each public member of this class runs.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Target path cannot be null.
            Contract.Invariant(_targetPath != null);
            // If object type known, target object cannot be null.
            Contract.Invariant(ObjectType == null || TargetObject != null);
        }

        #endregion
    }
}
