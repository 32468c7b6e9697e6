/*
 * Holds the settings for reading or writing one member value: a target component, an optional
 * extender provider and a dotted target path naming the member. The path string is the only stored
 * description of the member. A lazily built cache of its elements backs the member, element and
 * type-name views, and those views write back by assigning a new path. Setting a component while
 * the path is empty and no extender provider is set fills in a default member path found by
 * GetDefaultMemberPath. Proxy components are unwrapped for the object and its type, and a proxy
 * that raises PropertyChanged is observed so that changes to its proxied object are raised again
 * here. Equality, hashing, binary serialization and XML serialization each work from the same
 * component, extender provider and path fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.ComponentModel
{
    /// <summary>
    ///     Stores configuration for reading or writing component's member value.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable]
// ReSharper disable BaseObjectEqualsIsObjectEquals
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
// ReSharper restore BaseObjectEqualsIsObjectEquals
    [TypeConverter(typeof (ValueTargetConverter))]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.BaseLibFactory.ComponentModel.ValueTargetInstances, BriviNex.BaseLibFactory, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class ValueTarget : Info, ICloneable, INotifyPropertyChanged
    {
        // Empty string, which matches the DefaultValue("") declared on TargetMember.
        public const string DefaultTargetMember = "";
        // Default for TargetPath in XML reading and writing and in
        // ShouldSerializeTargetPathElements, so an empty path counts as the default value.
        public const string DefaultTargetPath = "";
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private IExtenderProvider _extenderProvider;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private IComponent _targetComponent;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _targetPath;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private string[] _targetPathElements;

        // Static object.Equals returns true when both are null and false when only one is null;
        // otherwise it calls the overridden Equals(object).
        public static bool operator ==([CanBeNull] ValueTarget left, [CanBeNull] ValueTarget right)
        {
            return Equals(left, right);
        }

        // Negation of the same static Equals, so it agrees with == for null operands too.
        public static bool operator !=([CanBeNull] ValueTarget left, [CanBeNull] ValueTarget right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        ///     Determines the path to the default member that can be read or written on a target object of specified type.
        /// </summary>
        /// <param name="type">Type of the target object; optionally, <see langword="null" /> if the target object is provided.</param>
        /// <param name="target">The target object; optionally, <see langword="null" /> if the value of the target type is provided.</param>
        /// <returns>
        ///     The path to the (implicit) default member that can be read or written on the target object of this type.
        ///     <see langword="null" /> if no such default member exists.
        /// </returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static string GetDefaultMemberPath([NotNull] Type type, [CanBeNull] object target)
        {
            // The first match wins, in this order: KnownTypeCasing,
            // DefaultBindingPropertyAttribute, DefaultPropertyAttribute, a single default member,
            // then a public instance field or property named Value, then one named Text. For
            // example, a type with DefaultProperty("Caption") and a Text property yields
            // "Caption".
            Contract.Requires<ArgumentNullException>(type != null, "type");

            // See if KnownTypeCasing can determine
            var defaultMemberPath = KnownTypeCasing.GetDefaultMemberPath(type, target);
            // target is passed along so that KnownTypeCasing can look at the instance as well as
            // the type.
            if (defaultMemberPath != null)
                return defaultMemberPath;

            // This might be already done elsewhere - by the caller of this method - however it cannot be taken for granted...
            // Look for the class attribute "DefaultBindingPropertyAttribute"
            var attribute = type.GetCustomAttribute<DefaultBindingPropertyAttribute>(true);
            // The attribute lookups pass true for inherit, so an attribute declared on a base
            // class also counts.
            if (attribute != null)
                return attribute.Name;
            // Look for the class attribute "DefaultPropertyAttribute"
            {
                var defaultPropertyAttribute = type.GetCustomAttribute<DefaultPropertyAttribute>(true);
                // ReSharper disable once InvertIf
                if (defaultPropertyAttribute != null)
                    return defaultPropertyAttribute.Name;
            }

            // Examine the class DefaultMemberAttribute
            {
                // This is the only step that accepts methods; the Value and Text fallbacks below
                // consider only fields and properties.
                var defaultMember = type.GetSingleDefaultMember(
                    MemberTypes.Field | MemberTypes.Property | MemberTypes.Method);
                if (defaultMember != null)
                    return defaultMember.Name;
            }

            // Look for a member named "Value"
            {
                // Value is tried before Text, so a type that exposes both resolves to "Value".
                var member = type.GetLowestSingleMember(
                    "Value",
                    MemberTypes.Field | MemberTypes.Property,
                    BindingFlags.Public | BindingFlags.Instance);
                if (member != null)
                    return member.Name;
            }
            // Look for a member named "Text"
            {
                var member = type.GetLowestSingleMember(
                    "Text",
                    MemberTypes.Field | MemberTypes.Property,
                    BindingFlags.Public | BindingFlags.Instance);
                if (member != null)
                    return member.Name;
            }
            // No default member found.
// ReSharper disable once AssignNullToNotNullAttribute
            return null;
        }

        /// <summary>
        ///     The extender provider that enhances the target component with the property.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [Description("The extender provider that enhances the target component with the property.")]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof (ReferenceConverter))]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [PropertyBehavior(true)]
        public IExtenderProvider ExtenderProvider
        {
            get { return _extenderProvider; }
            set
            {
                // The old value is kept so that PropertyChanged is raised only when the new
                // provider differs under Equals. Changing the provider does not change the path.
                var oldValue = _extenderProvider;
                _extenderProvider = value;
                if (!Equals(_extenderProvider, oldValue))
                    OnPropertyChanged("ExtenderProvider");
            }
        }

        /// <summary>
        ///     Flag whether the instance represents valid, non-null configuration.
        /// </summary>
        [Browsable(false)]
        [Category("Classification")]
        [DefaultValue(false)]
        public bool IsConfigured
        {
            // Needs both an object (after proxy unwrapping) and a non-empty path; the extender
            // provider is ignored. For example, a component with path "" gives false.
            get { return (TargetObject != null) && !TargetPath.IsEmpty(); }
        }

        /// <summary>
        ///     Flag whether the instance represents a non-null configuration.
        /// </summary>
        [Browsable(false)]
        [Category("Classification")]
        [DefaultValue(true)]
        public bool IsNull
        {
            // True only when all three parts are empty. IsNull and IsConfigured can both be false,
            // for example when only an extender provider is set.
            get { return (TargetObject == null) && (ExtenderProvider == null) && TargetPath.IsEmpty(); }
        }

        /// <summary>
        ///     The type of the target component.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [Description("The type of the target component.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Type ObjectType
        {
            get
            {
                // A component that implements IObjectTypeProxy reports its ProxiedObjectType,
                // which takes precedence over the runtime type of TargetObject.
                var objectTypeProxy = _targetComponent as IObjectTypeProxy;
                var result = (objectTypeProxy != null) ? objectTypeProxy.ProxiedObjectType : TargetObject?.GetType();
                // Taken together, these two postconditions say the result is non-null exactly when
                // TargetObject is non-null.
                Contract.Ensures((Contract.Result<Type>() != null) || (TargetObject == null));
                Contract.Ensures((Contract.Result<Type>() == null) || (TargetObject != null));
                return result;
            }
        }

        /// <summary>
        ///     The component that is the target of the value.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [Description("The component that is the target of the value.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof (AutoExtensibleComponentReferenceConverter<IComponent>))]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [PropertyBehavior(true)]
        public IComponent TargetComponent
        {
            get { return _targetComponent; }
            set
            {
                // Identity comparison, so assigning an equal but distinct component still counts
                // as a change.
                if (!ReferenceEquals(_targetComponent, value))
                {
                    // Unsubscribing from the old proxy must come before the field is replaced, and
                    // subscribing after it. Reversing this would leave a handler attached to the
                    // old proxy and none on the new one.
                    TargetComponentChanged(true);
                    _targetComponent = value;
                    TargetComponentChanged(false);
                    OnPropertyChanged("TargetComponent");

                    // TargetObject is derived from the component, so its change is announced as
                    // well.
                    OnPropertyChanged("TargetObject");

                    if (_targetComponent != null)
                    {
                        // A default path is filled in only when no path is set yet and no extender
                        // provider is present, so replacing the component keeps an existing path.
                        // The TargetPath assignment raises its own notifications.
                        if (string.IsNullOrEmpty(_targetPath))
                        {
                            if (ExtenderProvider == null)
                            {
                                var objectType = ObjectType;
                                if (objectType != null)
                                {
                                    var defaultMemberPath = GetDefaultMemberPath(objectType, TargetObject);
                                    if (defaultMemberPath != null)
                                        TargetPath = defaultMemberPath;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     The target element (optionally with a type specifier), i.e. the last element of the target path.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        [Category("[Advanced]")]
        [DefaultValue("")]
        [Description("The target element (optionally with a type specifier), i.e. the last element of the target path.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        public string TargetElement
        {
            get
            {
                // The last element of the cached path elements, possibly carrying a type
                // specifier.
                var result = ElementPath.GetElement(TargetPathElements);
                Contract.Ensures(result != null);
                return result;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                // Rebuilds the whole path with the last element replaced. Assigning TargetPath
                // then clears the element cache.
                TargetPath = ElementPath.PathSetElement(TargetPathElements, value);
            }
        }

        /// <summary>
        ///     Name of the member (typically, a property) on the target component. An empty string if the target path has more
        ///     than one element.
        /// </summary>
        [XmlIgnore]
        [NotNull]
        [DefaultValue("")]
        [Description("Name of the member (typically, a property) on the target component. An empty string if the target path has more than one element.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.All)]
#pragma warning disable VSTHRD010
        [Editor("BriviNex.BaseLib.Design.MemberNameEditor, BriviNex.BaseLibDesign, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof (System.Drawing.Design.UITypeEditor))]
#pragma warning restore VSTHRD010
        [InvalidValue(null, typeof (ArgumentNullException))]
        [PropertyBehavior(false)]
        public string TargetMember
        {
            get
            {
                // Empty when the path has more than one element, so for "A.B" this returns "".
                var result = ElementPath.GetMember(TargetPathElements);
                Contract.Ensures(result != null);
                Contract.Ensures(result.IsEmpty() || ElementPath.IsValidMemberName(result));
                return result;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                Contract.Requires<ArgumentException>(value.IsEmpty() || ElementPath.IsValidMemberName(value),
                    "Target member name is not valid.");
                // With path "A.B", TargetMember reads "", so setting "" returns here and leaves
                // the path intact. Any other assignment replaces the whole path: setting "C" on
                // "A.B" gives "C", and setting "" on "A" gives "".
                if (value.IsEmpty() && TargetMember.IsEmpty())
                    return;

                TargetPath = value;
            }
        }

        /// <summary>
        ///     The component that is target of the value.
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object TargetObject
        {
            get
            {
                // Virtual; the base version unwraps an IObjectProxy component, and otherwise the
                // component itself is the target.
                var proxy = _targetComponent as IObjectProxy;
                return (proxy != null) ? proxy.ProxiedObject : _targetComponent;
            }
        }

        /// <summary>
        ///     Path to a member (typically, a property) on the target component.
        /// </summary>
        [NotNull]
        [DefaultValue("")]
        [Description("Path to a member (typically, a property) on the target component.")]
        [RefreshProperties(RefreshProperties.All)]
#pragma warning disable VSTHRD010
        [Editor("BriviNex.BaseLib.Design.MemberPathEditor, BriviNex.BaseLibDesign, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof (System.Drawing.Design.UITypeEditor))]
#pragma warning restore VSTHRD010
        [InvalidValue(null, typeof (ArgumentNullException))]
        [PropertyBehavior(true)]
        public string TargetPath
        {
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);
                return _targetPath;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                // The string != test is an ordinal comparison, so only a real textual change
                // clears the cache and raises the notifications.
                var oldValue = _targetPath;
                _targetPath = value;
                if (_targetPath != oldValue)
                {
                    // Clearing the cache before notifying means that handlers reading TargetMember
                    // or TargetPathElements see the new path.
                    _targetPathElements = null;
                    OnPropertyChanged("TargetMember");
                    OnPropertyChanged("TargetPath");
                    OnPropertyChanged("TargetPathElements");
                    OnPropertyChanged("TargetTypeName");
                }
            }
        }

        /// <summary>
        ///     Elements of the target path.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        [Category("[Advanced]")]
        [Description("Elements of the target path.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [NotNull]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public string[] TargetPathElements
        {
            get
            {
                // Split on first use after each path change. Later reads reuse the same array
                // until TargetPath changes again.
                if (_targetPathElements == null)
                    _targetPathElements = ElementPath.ElementsFromPath(TargetPath).ToArray();
                var result = _targetPathElements;
                Contract.Ensures(result != null);
                Contract.Ensures(Contract.ForAll(result,
                    // ReSharper disable once AssignNullToNotNullAttribute
                    s => s != null));
                return result;
            }
        }

        /// <summary>
        ///     The name of the target type (optional).
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        [CanBeNull]
        [Category("[Advanced]")]
        [DefaultValue(null)]
        [Description("The name of the target type (optional).")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [PropertyBehavior(true)]
        public string TargetTypeName
        {
            get
            {
                // Derived from TargetElement, so only the type specifier of the last path element
                // is reported.
                var result = ElementPath.GetTypeName(TargetElement);
                return result;
            }
            set
            {
                // Writes by rebuilding the path with a new type specifier on its last element,
                // which also clears the element cache.
                TargetPath = ElementPath.PathSetTypeName(TargetPathElements, value);
            }
        }

        /// <summary>
        ///     Determines the data type of this value target by looking at the object type and target path in this.
        /// </summary>
        /// <returns>The data type.</returns>
        /// <exception cref="InvalidOperationException">When <see cref="ObjectType" /> or <see cref="TargetObject" /> is <c>null</c>.</exception>
        /// <exception cref="MemberLinkingException">When the data type cannot be determined</exception>
        [NotNull]
        public Type DetermineMemberDataType()
        {
            // Both preconditions fail fast with localized messages; by the ObjectType
            // postcondition they hold or fail together.
            Contract.Requires<InvalidOperationException>(ObjectType != null, Resource1.ValueTarget_DetermineMemberDataType_ObjectType_Null);
            Contract.Requires<InvalidOperationException>(TargetObject != null, Resource1.ValueTarget_DetermineMemberDataType_TargetObject_Null);

            // Resolves every path element into a segment starting from ObjectType and uses only
            // the last one. If MakeSegments yields no segments, Enumerable.Last throws
            // InvalidOperationException.
            var lastElementPathSegment = MakeElementPathSegments().Last();
            Contract.Assert(lastElementPathSegment != null);
            var memberInfo = lastElementPathSegment.MemberInfo;
            var dataType = memberInfo.GetDataType();

            // A member that resolves but has no determinable data type is reported as
            // MemberLinkingException naming that member.
            if (dataType == null)
                throw new MemberLinkingException(string.Format(CultureInfo.CurrentCulture,
                    Resource1.ValueTarget_CannotDetermineMemberDataType, memberInfo));

            var result = dataType;
            Contract.Ensures(result != null);
            return result;
        }

        /// <summary>
        ///     Tests whether this object instance is equal to another object.
        /// </summary>
        /// <param name="obj">Another object.</param>
        /// <returns>Flag whether the two objects are equal.</returns>
        public override bool Equals(object obj)
        {
            // ReSharper disable PossibleNullReferenceException
            if (obj == null)
                return false;
            // Same instance short-circuits before the type check.
            if (ReferenceEquals(this, obj))
                return true;
            // Exact runtime type match is required, so an instance of a derived type never equals
            // a plain ValueTarget.
            if (obj.GetType() != GetType())
                return false;
            return Equals((ValueTarget) obj);
            // ReSharper restore PossibleNullReferenceException
        }

        /// <summary>
        ///     Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>A hash code for the current Object.</returns>
        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyMemberInGetHashCode
            unchecked
            {
                // Combines the same three fields that Equals compares, using multiplier 397.
                // unchecked lets the multiplication wrap on overflow instead of throwing. The hash
                // changes whenever one of these fields is set.
                var result = (_targetComponent?.GetHashCode() ?? 0);
                result = (result*397) ^ (_extenderProvider?.GetHashCode() ?? 0);
                result = (result*397) ^ _targetPath.GetHashCode();
                return result;
            }
            // ReSharper restore NonReadonlyMemberInGetHashCode
        }

        /// <summary>
        ///     Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        ///     A string that represents the current instance.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        // ReSharper disable once UseStringInterpolation
        public override string ToString()
        {
            // Builds "{object}.path". For example, object "btn" with path "Text" gives
            // "{btn}.Text". When both are empty the text stays "".
            string targetObjectAsString = null;
            if (TargetObject != null)
                targetObjectAsString = TargetObject.ToString();
            string result = "";
            if (!string.IsNullOrEmpty(targetObjectAsString) || !string.IsNullOrEmpty(TargetPath))
                result = string.Format(CultureInfo.CurrentCulture, "{{{0}}}.{1}", targetObjectAsString, TargetPath);
            // Appends the provider, for example "{btn}.Text on {ext}". A provider that is not an
            // IComponent shows as "{?}", and with no object or path the result starts with " on".
            if (ExtenderProvider != null)
            {
                var extenderProviderAsComponent = ExtenderProvider as IComponent;
                result = string.Format(CultureInfo.CurrentCulture, "{0} on {{{1}}}", result,
                    (extenderProviderAsComponent == null) ? "?" : extenderProviderAsComponent.ToString());
            }
            Contract.Ensures(result != null);
            return result;
        }

        /// <summary>
        ///     Creates a new instance of <see cref="ValueTarget" /> with the same contents.
        /// </summary>
        /// <returns>Copy of this instance.</returns>
        object ICloneable.Clone()
        {
            // The explicit interface member forwards to the private Clone, which uses the copy
            // constructor.
            var result = Clone();
            Contract.Ensures(result != null);
            return result;
        }

        /// <summary>
        ///     Occurs when a property value changes.
        /// </summary>
        [field: NonSerialized]
        [Browsable(false)]
        public event PropertyChangedEventHandler PropertyChanged;

        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Contract.Requires(info != null);
            NoContract.RequiresNotNull(info, "info");
            // Base data is written first, then the three fields under fixed key names that
            // whatever reads this SerializationInfo back has to use.
            base.GetObjectData(info, context);
            info.AddValue("TargetComponent", TargetComponent);
            info.AddValue("ExtenderProvider", ExtenderProvider);
            info.AddValue("TargetPath", TargetPath);
        }

        [NotNull]
        internal IEnumerable<ElementPathSegment> MakeElementPathSegments()
        {
            // ObjectType is the root that the path is resolved against, so it must be known.
            Contract.Requires<InvalidOperationException>(ObjectType != null, Resource1.ValueTarget_MakeElementPathSegments_ObjectType_Null);

            // Fields, properties and methods can all appear as path elements, and the extender
            // provider is passed so resolution can take it into account.
            var result = ElementPath.MakeSegments(ObjectType, TargetPathElements,
                MemberTypes.Field | MemberTypes.Property | MemberTypes.Method, ExtenderProvider);
            Contract.Ensures(result != null);
            Contract.Ensures(Contract.ForAll(result,
                // ReSharper disable once AssignNullToNotNullAttribute
                segment => segment != null));
            return result;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] ValueTarget other)
        {
            Contract.Requires<ArgumentNullException>(other != null, "other");
            // ReSharper disable PossibleNullReferenceException
            if (ReferenceEquals(this, other))
                return true;
            // The component and the provider use object.Equals, which follows any override on
            // those types. The path uses string equality, which is ordinal.
            return Equals(other._targetComponent, _targetComponent) && Equals(other._extenderProvider, _extenderProvider) &&
                   Equals(other._targetPath, _targetPath);
            // ReSharper restore PossibleNullReferenceException
        }

        protected void OnPropertyChanged([NotNull] string propertyName)
        {
            Contract.Requires<ArgumentNullException>(propertyName != null, "propertyName");

            // No subscribers means nothing happens. The event's backing field is marked
            // NonSerialized, so subscribers are not carried through binary serialization.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            Contract.Requires<ArgumentNullException>(reader != null, "reader");
            // Reads in the same order WriteXmlElement writes: base, TargetComponent,
            // ExtenderProvider, TargetPath.
            base.ReadXmlElement(reader);
            // This goes through the property setter. If the path is empty at this point, a default
            // path may be filled in before the provider is read. The TargetPath read below then
            // replaces it with the stored value, or with "" when the element is missing.
            TargetComponent = reader.DeserializeIfPresent<IComponent>("TargetComponent", XmlNs);
            ExtenderProvider = reader.DeserializeIfPresent<IExtenderProvider>("ExtenderProvider", XmlNs);
            TargetPath = reader.ReadElementContentAsStringWithDefault("TargetPath", XmlNs, DefaultTargetPath);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Contract.Requires<ArgumentNullException>(writer != null, "writer");
            base.WriteXmlElement(writer);
            // Null component and provider are passed to SerializeIfNotNull, and their elements are
            // read back with DeserializeIfPresent.
            writer.SerializeIfNotNull("TargetComponent", XmlNs, TargetComponent);
            writer.SerializeIfNotNull("ExtenderProvider", XmlNs, ExtenderProvider);
            // Written against the same DefaultTargetPath that ReadXmlElement uses as its default.
            writer.WriteElementStringWithDefault("TargetPath", XmlNs, TargetPath, DefaultTargetPath);
        }

        // Follows the ComponentModel ShouldSerialize naming pattern; it reports true only for a
        // non-empty path.
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        protected bool ShouldSerializeTargetPathElements()
        {
            // ReSharper disable once UseStringIsEmptyProperty
            return TargetPath != DefaultTargetPath;
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                // Namespace taken from the data contract of ValueTarget, used for every element
                // read and written here.
                var result = ObjectUtilities.DataContractStaticNamespace<ValueTarget>(this);
                Contract.Ensures(result != null);
                return result;
            }
        }

        [NotNull]
        private ValueTarget Clone()
        {
            // The copy constructor produces the new instance.
            var result = new ValueTarget(this);
            Contract.Ensures(result != null);
            return result;
        }

        // Observes only components that are both IObjectProxy and INotifyPropertyChanged; plain
        // components are not watched. before true detaches from the current component and before
        // false attaches to it.
        private void TargetComponentChanged(bool before)
        {
            var notifyPropertyChanged = (_targetComponent as IObjectProxy) as INotifyPropertyChanged;
            if (notifyPropertyChanged != null)
            {
                if (before)
                    notifyPropertyChanged.PropertyChanged -= ObjectProxyWithNotifyPropertyChanged_PropertyChanged;
                else
                    notifyPropertyChanged.PropertyChanged += ObjectProxyWithNotifyPropertyChanged_PropertyChanged;
            }
        }

        private void ObjectProxyWithNotifyPropertyChanged_PropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs e)
        {
            Contract.Requires<ArgumentNullException>(sender != null, "sender");
            Contract.Requires<ArgumentNullException>(e != null, "e");

            // Only a ProxiedObject change matters, and it is raised again as TargetObject and
            // ObjectType because both derive from the proxied object. The path is not recomputed.
            if (e.PropertyName == "ProxiedObject")
            {
                OnPropertyChanged("TargetObject");
                OnPropertyChanged("ObjectType");
            }
        }

        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            // Keeps the path non-null, which TargetPathElements, GetHashCode and the equality
            // checks rely on.
            Contract.Invariant(_targetPath != null);
            // A known object type implies a known target object.
            Contract.Invariant((ObjectType == null) || (TargetObject != null));
        }
    }
}
