/*
 * Describes where a value is applied. It holds a component, a member path on it and an optional
 * extender provider, and a component that is an IObjectProxy stands for its proxied object. Each
 * property setter raises PropertyChanged for that property and for the properties computed from
 * it. When a component is assigned while the path is empty and no provider is set, the setter asks
 * GetDefaultMemberPath for a path. Equality, the hash code, binary serialization and the XML
 * read/write overrides all use the same three values, and the designer gets text through
 * ValueTargetConverter, which serializes a clone.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Referencing.Internal;
using BriviNex.BaseLib.ComponentModel.Utilities;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.ComponentModel.Referencing
{
    /// <summary>Represents a place pointed within a component to where the value is applied.</summary>
    [Serializable]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [TypeConverter(typeof(ValueTargetConverter))]
    [InheritTesters(false)]
    [Instances("BriviNex.BaseLibFactory.ComponentModel.ValueTargetInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Annotations.Designable]
    public sealed partial class ValueTarget : Info, INotifyPropertyChanged
    {
        /// <summary>Initializes a new instance of the <see cref="ValueTarget"/> class.</summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueTarget()
            : this(null, DefaultTargetPath, null)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="ValueTarget"/> class.</summary>
        /// <param name="targetComponent">The target component.</param>
        /// <param name="targetPath">The path to a member on the target component.</param>
        /// <param name="extenderProvider">The extender provider that enhances the target component with the property.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueTarget([CanBeNull] IComponent targetComponent, [NotNull] string targetPath,
            [CanBeNull] IExtenderProvider extenderProvider)
        {
            ContractUtils.RequiresNotNull(targetPath, nameof(targetPath));
            // Fields are set directly rather than through the property setters, so construction
            // raises no PropertyChanged, subscribes to no proxy and never guesses a path from the
            // component.
            _targetComponent = targetComponent;
            _targetPath = targetPath;
            _extenderProvider = extenderProvider;
        }

        /// <summary>Initializes a new instance of the <see cref="ValueTarget"/> class from another object.</summary>
        /// <param name="valueTarget">The other object.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ValueTarget([NotNull] ValueTarget valueTarget)
            : this(valueTarget.TargetComponent, valueTarget.TargetPath, valueTarget.ExtenderProvider)
        {
            // The chained constructor copies the component, path and provider; PropertyChanged
            // subscribers of the source instance are not carried over to the copy.
            ContractUtils.RequiresNotNull(valueTarget, nameof(valueTarget));
            Contract.Requires<ArgumentException>(valueTarget.TargetPath != null,
                "Target path must not be null.");
        }

#pragma warning disable 1591
        // Private, so it is reached only during deserialization; like the public constructors it
        // writes fields directly and raises no notifications.
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private ValueTarget([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor restores the inherited state; the fields of this class are read
            // back here under the names used by GetObjectData.
            ContractUtils.RequiresNotNull(info, nameof(info));
            _targetComponent = (IComponent)info.GetValue("TargetComponent", typeof(IComponent));
            _extenderProvider = (IExtenderProvider)info.GetValue("ExtenderProvider", typeof(IExtenderProvider));
            // GetObjectData writes this entry from the TargetPath property, which is kept
            // non-null, so reading it back preserves the non-null path that ObjectInvariant
            // expects.
            _targetPath = info.GetString("TargetPath");
        }

        /// <summary>Occurs when a property value changes.</summary>
        [field: NonSerialized]
        [Browsable(false)]
        public event PropertyChangedEventHandler PropertyChanged;

        // ReSharper disable UnusedParameter.Local

        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));
            // Base state goes first; the three keys below must stay identical to the ones the
            // deserialization constructor reads, or that constructor will not find its values.
            base.GetObjectData(info, context);
            info.AddValue("TargetComponent", TargetComponent);
            info.AddValue("ExtenderProvider", ExtenderProvider);
            info.AddValue("TargetPath", TargetPath);
        }

        // ReSharper restore UnusedParameter.Local

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Elements are read in the same sequence WriteXmlElement writes them (base content,
            // TargetComponent, ExtenderProvider, TargetPath), so the two methods must change
            // together.
            base.ReadXmlElement(reader);
            TargetComponent = reader.DeserializeIfPresent<IComponent>("TargetComponent", XmlNs);
            ExtenderProvider = reader.DeserializeIfPresent<IExtenderProvider>("ExtenderProvider", XmlNs);
            // Values are assigned through the property setters, so notifications fire; the
            // TargetComponent setter may guess a path while the path is still empty, but
            // TargetPath is assigned last, so the stored path, or DefaultTargetPath when it is
            // absent, is what remains.
            TargetPath = reader.ReadElementContentAsStringWithDefault("TargetPath", XmlNs, DefaultTargetPath);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // A null component or provider is left out of the output and a path equal to
            // DefaultTargetPath is written with that default, matching the IfPresent and
            // WithDefault reads in ReadXmlElement.
            writer.SerializeIfNotNull("TargetComponent", XmlNs, TargetComponent);
            writer.SerializeIfNotNull("ExtenderProvider", XmlNs, ExtenderProvider);
            writer.WriteElementStringWithDefault("TargetPath", XmlNs, TargetPath, DefaultTargetPath);
        }

        public static bool operator ==([CanBeNull] ValueTarget left, [CanBeNull] ValueTarget right)
        {
            // Static object.Equals returns true for two nulls and for the same reference, false
            // when only one side is null, and otherwise calls the Equals(object) override.
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] ValueTarget left, [CanBeNull] ValueTarget right)
        {
            // Negation of the same check, so two null operands always compare as equal.
            return !Equals(left, right);
        }
#pragma warning restore 1591

        #region 'Advanced members' region

        /// <summary>Get default member path for given type.</summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "target")]
        public static string GetDefaultErrorMemberPath([NotNull] Type type, [CanBeNull] object target)
        {
            ContractUtils.RequiresNotNull(type, nameof(type));

            // Interfaces are asked first and the first non-null path wins; only when every
            // interface yields null is the type itself asked, and that result, which may be null,
            // is returned.
            return type.GetInterfaces()
                .Select(ComponentUtilities.GetDefaultErrorMemberPath)
                .FirstOrDefault(path => path != null) ??
                ComponentUtilities.GetDefaultErrorMemberPath(type);
        }

        /// <summary>Get default member path for given type.</summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static string GetDefaultMemberPath([NotNull] Type type, [CanBeNull] object target)
        {
            ContractUtils.RequiresNotNull(type, nameof(type));

            // Same interface-first lookup as above, for the plain member path; the TargetComponent
            // setter uses it to fill an empty path, and if several interfaces return paths, the
            // winner depends on the order GetInterfaces returns them in, which the runtime does
            // not fix.
            return type.GetInterfaces()
                .Select(ComponentUtilities.GetDefaultMemberPath)
                .FirstOrDefault(path => path != null) ??
                ComponentUtilities.GetDefaultMemberPath(type);
        }

        #endregion

        /// <summary>Default value of the target path.</summary>
        public const string DefaultTargetPath = "";

        /// <summary>Default member name.</summary>
        public const string DefaultTargetMember = "";

        #region Public properties

        /// <summary>Gets the extender provider that enhances the target component with this property.</summary>
        [CanBeNull]
        [Description("The extender provider that enhances the target component with the property.")]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [TypeConverter(typeof(AutoExtensibleComponentReferenceConverter<IExtenderProvider>))]
        public IExtenderProvider ExtenderProvider
        {
            get { return _extenderProvider; }
            set
            {
                var oldValue = _extenderProvider;
                // The field is replaced even when the new value is equal, but PropertyChanged
                // fires only when Equals reports a difference; unlike TargetComponent this
                // compares by value, not by reference identity.
                _extenderProvider = value;
                if (!Equals(_extenderProvider, oldValue))
                {
                    OnPropertyChanged(nameof(ExtenderProvider));
                }
            }
        }

        /// <summary>Gets value indicating whether the configuration is valid.</summary>
        [Browsable(false)]
        [Category("Classification")]
        [DefaultValue(false)]
        public bool IsConfigured
        {
            // Needs a resolved target object, so a proxy whose ProxiedObject is null counts as
            // unconfigured, and a non-empty path; the extender provider plays no part here.
            get { return TargetObject != null && !TargetPath.IsEmpty(); }
        }

        /// <summary>Gets value indicating whether the configuration is null.</summary>
        [Browsable(false)]
        [Category("Classification")]
        [DefaultValue(true)]
        public bool IsNull
        {
            // Requires all three parts to be absent, so IsNull and IsConfigured are not opposites:
            // a value holding only an extender provider is neither null nor configured.
            get { return TargetObject == null && ExtenderProvider == null && TargetPath.IsEmpty(); }
        }

        /// <summary>Gets or sets the target component.</summary>
        /// <value>The target component.</value>
        [CanBeNull]
        [Description("The component that is the target of the value.")]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [TypeConverter(typeof(AutoExtensibleComponentReferenceConverter<IComponent>))]
        public IComponent TargetComponent
        {
            get { return _targetComponent; }
            set
            {
                // Reference identity guards the whole body, so reassigning the same component
                // raises nothing and leaves the existing proxy subscription as it is.
                if (!ReferenceEquals(_targetComponent, value))
                {
                    // Order matters: TargetComponentChanged reads _targetComponent, so calling it
                    // before the assignment detaches from the old proxy and calling it after
                    // attaches to the new one.
                    TargetComponentChanged(true);
                    _targetComponent = value;
                    TargetComponentChanged(false);
                    OnPropertyChanged(nameof(TargetComponent));
                    // TargetObject is computed from TargetComponent, so its change is announced
                    // together with it.
                    OnPropertyChanged(nameof(TargetObject));
                    // A null or empty path counts as missing; only then, and only for a non-null
                    // component, is a default path looked up.
                    if ((_targetComponent != null) && string.IsNullOrEmpty(_targetPath))
                    {
                        // There is a target component but no target path
                        // If we had something to guess the target path, do it
                        if (ExtenderProvider != null)
                        {
                            // If we have the extender provider, the target path cannot be guessed, returning
                            return;
                        }
                        // When ObjectType is null no lookup happens and the path stays empty.
                        var objectType = ObjectType;
                        if (objectType != null)
                        {
                            var memberPath = GetDefaultMemberPath(objectType, TargetObject);
                            if (memberPath != null)
                            {
                                // Assigning through the TargetPath setter adds the three path
                                // notifications to the two already raised; a null result from
                                // GetDefaultMemberPath leaves the path empty.
                                TargetPath = memberPath;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>Gets or sets the target element (optionally with a type specifier), i.e. the last element of the target path.</summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior]
        [XmlIgnore]
        [Browsable(false)]
        [Category("[Advanced]")]
        [DefaultValue(DefaultTargetPath)]
        [Description("The target element (optionally with a type specifier), i.e. the last element of the target path.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [RefreshProperties(RefreshProperties.All)]
        public string TargetElement
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // The last element comes from the parsed path and includes any type specifier it
                // carries.
                ElementPathInfo info = ElementPath.GetElementPathInfo(TargetPath);
                return info.LastElement;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                // Only the final element is rewritten: with no elements the value becomes the
                // whole path; otherwise, for elements A and B, setting C rebuilds the path from A
                // and C.
                int count = TargetPathElements.Length;
                if (count <= 0)
                {
                    TargetPath = value;
                }
                else
                {
                    // The element array is changed in place and then turned back into a path; the
                    // TargetPath setter then sets _targetPathElements to null.
                    TargetPathElements[count - 1] = value;
                    TargetPath = ElementPath.GetElementPathFromElements(TargetPathElements);
                }
            }
        }

        /// <summary>Gets or sets the name of the member (typically, a property) on the target component. An empty string if the target path has more than one element.</summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [XmlIgnore]
        [DefaultValue(DefaultTargetMember)]
        [Description("Name of the member (typically, a property) on the target component. An empty string if the target path has more than one element.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Editor("BriviNex.BaseLib.Design.MemberNameEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        public string TargetMember
        {
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                // An empty name is accepted, as is any name that ElementPath.IsValidMemberName
                // approves.
                Contract.Requires<ArgumentException>(
                    value.IsEmpty() || ElementPath.IsValidMemberName(value),
                    "Target member name is not valid.");
                TargetTypeName = null;
            }
        }

        /// <summary>Obtains an object from a component reference.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public object TargetObject
        {
            get
            {
                // A component that is an IObjectProxy is replaced by its ProxiedObject, which is
                // what IsConfigured, IsNull, ToString and DetermineMemberDataType see; any other
                // component, or null, is returned unchanged.
                var objectProxy = TargetComponent as IObjectProxy;
                return (objectProxy != null) ? objectProxy.ProxiedObject : TargetComponent;
            }
        }

        /// <summary>Gets or sets the path to a member (typically, a property) on the target component.</summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [DefaultValue(DefaultTargetPath)]
        [Description("Path to a member (typically, a property) on the target component.")]
        [Editor("BriviNex.BaseLib.Design.MemberPathEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [PropertyBehavior]
        [RefreshProperties(RefreshProperties.All)]
        public string TargetPath
        {
            get { ContractUtils.EnsuresNotNullResult<string>(); return _targetPath; }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                _targetPath = value;
                // Resetting _targetPathElements here keeps element data from an earlier path from
                // outliving the change.
                _targetPathElements = null;
                OnPropertyChanged(nameof(TargetPath));
                // TargetElement and TargetTypeName are computed from the path, so both are
                // announced on every assignment, even when the new path equals the old one.
                OnPropertyChanged(nameof(TargetElement));
                OnPropertyChanged(nameof(TargetTypeName));
            }
        }

        /// <summary>Gets or sets the name of the target type (optional).</summary>
        [Browsable(false)]
        [XmlIgnore]
        [CanBeNull]
        [Category("[Advanced]")]
        [DefaultValue(null)]
        [Description("The name of the target type (optional).")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [PropertyBehavior]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public string TargetTypeName
        {
            // The type name is read from the last element only, so it changes whenever
            // TargetElement does.
            get { return ElementPath.GetTypeName(TargetElement); }
            set
            {
                // The whole path is rebuilt from TargetPathElements with the type name applied and
                // then assigned through TargetPath, so all three path notifications fire.
                TargetPath = ElementPath.PathSetTypeName(TargetPathElements, value);
            }
        }

        #endregion

        #region Public and overridden methods

        /// <summary>Determines data type of member of target component.</summary>
        /// <returns>Data type. Never returns null.</returns>
        [NotNull]
        public Type DetermineMemberDataType()
        {
            // Both ObjectType and TargetObject must be non-null before calling; otherwise these
            // state checks reject the call with the given resource messages.
            ContractUtils.RequiresNotNullState(ObjectType, Resource1.ValueTarget_DetermineMemberDataType_ObjectType_Null);
            ContractUtils.RequiresNotNullState(TargetObject, Resource1.ValueTarget_DetermineMemberDataType_TargetObject_Null);
            ContractUtils.EnsuresNotNullResult<Type>();

            // Starting at index 0 resolves the whole element path, beginning from the target
            // object and its ObjectType.
            return ElementPath.PathDetermineDataType(ObjectType, TargetObject, TargetPathElements, 0);
        }

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the objects are equal; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An exact type match is required; since the class is sealed, this turns away any
            // object that is not a ValueTarget.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            // The private overload compares only the component, provider and path, so inherited
            // state takes no part in equality.
            return Equals((ValueTarget)obj);
        }

        /// <summary>Gets hash code of the object.</summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes the same three fields Equals compares, using 397 as a multiplier with
                // unchecked wrap-around; with no component and no provider the first two steps
                // give 0, so the result is just the path's hash. Changing any of these properties
                // changes the hash, so an instance should not be modified while it sits in a
                // hashed collection.
                var result = (_targetComponent != null ? _targetComponent.GetHashCode() : 0);
                result = (result * 397) ^ (_extenderProvider != null ? _extenderProvider.GetHashCode() : 0);
                result = (result * 397) ^ (_targetPath.GetHashCode());
                return result;
            }
        }

        /// <summary>Returns a string that represents the current object.</summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            string s = null;
            if (TargetObject != null)
            {
                s = TargetObject.ToString();
            }
            string result = "";
            // Produces {object}.path when either part is non-empty; for object text button1 and
            // path Text this gives {button1}.Text, and with both empty the first part stays an
            // empty string.
            if (!string.IsNullOrEmpty(s) || !string.IsNullOrEmpty(TargetPath))
            {
                result = string.Format(CultureInfo.CurrentCulture, "{{{0}}}.{1}", s, TargetPath);
            }
            // A provider appends " on {name}", with "?" when the provider is not an IComponent;
            // with an empty first part the result is just " on {...}".
            if (ExtenderProvider != null)
            {
                var extenderProviderComponent = ExtenderProvider as IComponent;
                result = string.Format(CultureInfo.CurrentCulture, "{0} on {{{1}}}", result,
                    (extenderProviderComponent == null) ? "?" : extenderProviderComponent.ToString());
            }
            return result;
        }

        /// <summary>Returns a per partes clone of the object.</summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            // ValueTargetConverter calls Clone and serializes the copy when converting to text, so
            // this method runs during designer string conversion.
            return DeepClone();
        }

        #endregion

        #region Private members

        // When set, the TargetComponent setter skips guessing a default path.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IExtenderProvider _extenderProvider;

        // Constructors assign this directly without subscribing; only the TargetComponent setter
        // moves the proxy PropertyChanged subscription from one component to the next.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IComponent _targetComponent;

        // Kept non-null; ObjectInvariant checks it.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _targetPath;

        // Set back to null whenever TargetPath is assigned.
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string[] _targetPathElements;

        [NotNull]
        private readonly object _serialize = new object();

        /// <summary>Checks equality of all simple (non-copulated) members.</summary>
        /// <param name="other">Another object.</param>
        /// <returns>true if the objects are equal; otherwise, false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool Equals([NotNull] ValueTarget other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            // Static object.Equals per field makes two nulls match and lets non-null fields use
            // their own Equals; the paths are compared as string values.
            return Equals(_extenderProvider, other._extenderProvider)
                && Equals(_targetComponent, other._targetComponent)
                && Equals(_targetPath, other._targetPath);
        }

        // Handler that TargetComponentChanged attaches to a target component that is both an
        // IObjectProxy and an INotifyPropertyChanged.
        private void ObjectProxyWithNotifyPropertyChanged_PropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_serialize != null);
            Contract.Invariant(_targetPath != null);
            // Ties ObjectType to TargetObject: a non-null ObjectType implies a non-null target
            // object.
            Contract.Invariant((ObjectType == null) || (TargetObject != null));
        }

        private void OnPropertyChanged([NotNull] string propertyName)
        {
            ContractUtils.RequiresNotNull(propertyName, nameof(propertyName));
            // The null-conditional invoke does nothing when there are no subscribers; the sender
            // is always this instance.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void TargetComponentChanged(bool before)
        {
            // Both casts must succeed, so only a component that is an IObjectProxy and also raises
            // PropertyChanged is subscribed to; any other component is ignored.
            var objectProxyWithNotifyPropertyChanged = _targetComponent as IObjectProxy as INotifyPropertyChanged;
            if (objectProxyWithNotifyPropertyChanged != null)
            {
                if (before)
                {
                    // Because the setter skips same-reference assignments, each component gets one
                    // attach when assigned and one matching detach when replaced.
                    objectProxyWithNotifyPropertyChanged.PropertyChanged -= ObjectProxyWithNotifyPropertyChanged_PropertyChanged;
                }
                else
                {
                    objectProxyWithNotifyPropertyChanged.PropertyChanged += ObjectProxyWithNotifyPropertyChanged_PropertyChanged;
                }
            }
        }

        // ReSharper disable once UnusedMember.Local
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        private bool ShouldSerializeTargetPathElements()
        {
            // Returns true only when the path differs from DefaultTargetPath, compared by string
            // value.
            return TargetPath != DefaultTargetPath;
        }

        #endregion
    }
}
