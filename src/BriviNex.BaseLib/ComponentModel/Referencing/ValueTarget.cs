using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.ComponentModel.Referencing.Implementation;
using BriviNex.BaseLib.ComponentModel.Referencing.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.ComponentModel.Referencing
{
/// <preliminary/>
[CLSCompliant(true), Serializable]
[ComVisible(false)]
[Description("Represents a target for values.")]
[Designable]
[DisplayName("Value Target")]
[TypeConverter(typeof(ValueTargetConverter))]
[InheritTesters(false)]
#region Testers
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
#endregion
#region Instances
[Instances("BriviNex.BaseLibFactory.ComponentModel.ValueTargetInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
#endregion
public sealed class ValueTarget : Info, INotifyPropertyChanged
{
    /// <summary>
    /// Default value for the <see cref="TargetMember"/> property.
    /// </summary>
    public const string DefaultTargetMember = "";

    /// <summary>
    /// Default value for the <see cref="TargetPath"/> property.
    /// </summary>
    public const string DefaultTargetPath = "";

    #region Private fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never), CanBeNull]
    private IExtenderProvider _extenderProvider;

    [DebuggerBrowsable(DebuggerBrowsableState.Never), CanBeNull]
    private IComponent _targetComponent;

    [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
    private string _targetPath;

    [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly object _serialize = new object();

    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never), ItemNotNull]
    private string[] _targetPathElements;

    #endregion


    /// <summary>
    /// Initializes a new instance of the <see cref="ValueTarget"/> class.
    /// </summary>
    public ValueTarget()
        : this(null, DefaultTargetPath, null)
    {
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="ValueTarget"/> class.
    /// </summary>
    /// <param name="targetComponent">Target component. Can be <c>null</c>.</param>
    /// <param name="targetPath">Target path. Must not be <c>null</c>.</param>
    /// <param name="extenderProvider">Extender provider. Can be <c>null</c>.</param>
    public ValueTarget([CanBeNull] IComponent targetComponent, [NotNull] string targetPath,
        [CanBeNull] IExtenderProvider extenderProvider)
    {
        Always.RequiresNotNull(targetPath, nameof(targetPath));

        // Order matters: the extender provider is set before the component so that the
        // TargetComponent setter sees it and skips default-path lookup when a provider exists. The
        // path is set last, so a non-empty path replaces any default chosen, while an empty path
        // leaves that default in place.
        ExtenderProvider = extenderProvider;
        TargetComponent = targetComponent;
        TargetPath = targetPath;
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="ValueTarget"/> class.
    /// </summary>
    /// <param name="valueTarget">Value target to be copied. Must not be <c>null</c>.</param>
    public ValueTarget([NotNull] ValueTarget valueTarget)
        : this(Always.PassThroughNonNull(valueTarget, nameof(valueTarget)).TargetComponent,
            Always.PassThroughNonNull(valueTarget, nameof(valueTarget)).TargetPath,
            Always.PassThroughNonNull(valueTarget, nameof(valueTarget)).ExtenderProvider)
    {
    }


    #region Serialization

    /// <summary>
    /// Initializes a new instance of the <see cref="ValueTarget"/> class.
    /// </summary>
    /// <param name="info">The serialization info.</param>
    /// <param name="context">The streaming context.</param>
    private ValueTarget([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // Fields are assigned directly, bypassing the setters, so deserializing raises no
        // notifications, performs no default-path lookup and attaches no proxy handler to a
        // deserialized proxy component.
        _targetComponent = info.GetObject<IComponent>(nameof(TargetComponent));
        _extenderProvider = info.GetObject<IExtenderProvider>(nameof(ExtenderProvider));
        _targetPath = info.GetStringNotNull(nameof(TargetPath));
    }

    #endregion


    #region Equality operators

    /// <summary/>
    public static bool operator ==([CanBeNull] ValueTarget left, [CanBeNull] ValueTarget right)
    {
        return Equals(left, right);
    }

    /// <summary/>
    public static bool operator !=([CanBeNull] ValueTarget left, [CanBeNull] ValueTarget right)
    {
        return !Equals(left, right);
    }

    #endregion


    /// <summary>
    /// Gets the default member path for the specified type.
    /// </summary>
    /// <param name="type">Type for which to get the default member path. Must not be <c>null</c>.</param>
    /// <param name="target">The target. Can be <c>null</c>.</param>
    /// <returns>Default member path for the specified type; <c>null</c> if not found.</returns>
    [CanBeNull]
    public static string GetDefaultErrorMemberPath([NotNull] Type type, [CanBeNull] object target)
    {
        Always.RequiresNotNull(type, nameof(type));

        MemberInfo memberInfo = null;
        // An ambiguous "ErrorMessage" member yields null rather than an exception.
        try
        {
            memberInfo = type.GetLowestSingleMember("ErrorMessage",
                MemberTypes.Field | MemberTypes.Property, BindingFlags.Instance | BindingFlags.Public);
        }
        catch (AmbiguousMatchException)
        {
        }

        return memberInfo?.Name;
    }

    /// <summary>
    /// Gets the default member path for the specified type.
    /// </summary>
    /// <param name="type">Type for which to get the default member path. Must not be <c>null</c>.</param>
    /// <param name="target">The target. Can be <c>null</c>.</param>
    /// <returns>Default member path for the specified type; <c>null</c> if not found.</returns>
    [CanBeNull]
    public static string GetDefaultMemberPath([NotNull] Type type, [CanBeNull] object target)
    {
        // Lookup order is the precedence: known-type rules, then DefaultProperty, then
        // DefaultBindingProperty, then a single default member, then a "Value" member, then a
        // "Text" member. The first hit wins; null means none applies.
        Always.RequiresNotNull(type, nameof(type));

        // KnownTypeCasing.
        var defaultPath = KnownTypeCasing.GetDefaultMemberPath(type, target);
        if (defaultPath != null)
            return defaultPath;

        // DefaultProperty attribute.
        var defaultPropertyAttribute = type.GetCustomAttribute<DefaultPropertyAttribute>(true);
        if (defaultPropertyAttribute != null)
            return defaultPropertyAttribute.Name;

        // DefaultBindingProperty attribute.
        var defaultBindingPropertyAttribute = type.GetCustomAttribute<DefaultBindingPropertyAttribute>(true);
        if (defaultBindingPropertyAttribute != null)
            return defaultBindingPropertyAttribute.Name;

        // DefaultMember attribute.
        const MemberTypes allowedMemberTypes = MemberTypes.Field | MemberTypes.Property | MemberTypes.Method;
        var memberInfo = type.GetSingleDefaultMember(allowedMemberTypes);
        if (memberInfo != null)
            return memberInfo.Name;

        // Value.

        MemberInfo valueMemberInfo = null;
        // An ambiguous "Value" member is treated as not found, so lookup falls through to "Text"
        // instead of failing.
        try
        {
            valueMemberInfo = type.GetLowestSingleMember("Value",
                MemberTypes.Field | MemberTypes.Property, BindingFlags.Instance | BindingFlags.Public);
        }
        catch (AmbiguousMatchException)
        {
        }
        if (valueMemberInfo != null)
            return valueMemberInfo.Name;

        // Text.

        MemberInfo textMemberInfo = null;
        try
        {
            textMemberInfo = type.GetLowestSingleMember("Text",
                MemberTypes.Field | MemberTypes.Property, BindingFlags.Instance | BindingFlags.Public);
        }
        catch (AmbiguousMatchException)
        {
        }
        if (textMemberInfo != null)
            return textMemberInfo.Name;

        // Not found.
        return null;
    }

    /// <summary>
    /// Gets or sets the extender provider.
    /// </summary>
    /// <value>Value of the extender provider property.</value>
    /// <remarks>
    /// A component can either be published using this property,
    /// or by being the <see cref="TargetComponent">target component</see> itself.
    /// </remarks>
    [Description("The extender provider that enhances the target component with the property.")]
    [DisplayName("Extender Provider")]
    [DefaultValue(null)]
    [TypeConverter(typeof(AutoExtensibleComponentReferenceConverter<IExtenderProvider>))]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(true)]
    [CanBeNull]
    public IExtenderProvider ExtenderProvider
    {
        get { return _extenderProvider; }
        set
        {
            var oldValue = _extenderProvider;
            _extenderProvider = value;

            // If the component has changed, fire the PropertyChanged event.
            if (!Equals(_extenderProvider, oldValue))
            {
                OnPropertyChanged(nameof(ExtenderProvider));
            }
        }
    }

    /// <summary>
    /// Indicates whether this value target is in a well-defined state that can be used for actual operations.
    /// </summary>
    [Category("Classification")]
    [Browsable(false)]
    [DefaultValue(false)]
    public bool IsConfigured
    {
        // Configured needs both an object to act on and a non-empty path; an extender provider
        // alone is not enough.
        get { return (TargetObject != null) && (!TargetPath.IsEmpty()); }
    }

    /// <summary>
    /// Indicates whether this value target is completely unconfigured.
    /// </summary>
    [Category("Classification")]
    [Browsable(false)]
    [DefaultValue(true)]
    public bool IsNull
    {
        // IsNull and IsConfigured are not opposites: a target with only a path or only a provider
        // is neither.
        get { return (TargetObject == null) && (ExtenderProvider == null) && (TargetPath.IsEmpty()); }
    }

    /// <summary>
    /// Gets the type of the target object.
    /// </summary>
    /// <value>Value of the target object type property.</value>
    /// <remarks>
    /// The type is typically determined using <see cref="Object.GetType()"/>; the only exception is when the value target holds
    /// a proxy. Therefore, this property does not necessarily agree with the actual type of the target object.
    /// </remarks>
    [CanBeNull]
    [Description("The type of the target component.")]
    [DisplayName("Object Type")]
    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Type ObjectType
    {
        get
        {
            // In case the target component is a proxy, we'll take the type of the proxy's contents.
            var objectTypeProxy = TargetComponent as IObjectTypeProxy;
            // For proxies the reported type comes from the proxy and may differ from
            // TargetObject.GetType().
            if (objectTypeProxy != null)
                return objectTypeProxy.ProxiedObjectType;

            // In all other cases, the type of the target object is the type of the target component itself.
            return TargetObject?.GetType();
        }
    }

    /// <summary>
    /// Gets or sets the component that is the target of the value target.
    /// </summary>
    /// <value>Value of the target component property.</value>
    [Description("The component that is the target of the value.")]
    [DisplayName("Target Component")]
    [DefaultValue(null)]
    [TypeConverter(typeof(AutoExtensibleComponentReferenceConverter<IComponent>))]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [CanBeNull]
    public IComponent TargetComponent
    {
        [ThrowsNothing]
        get { return _targetComponent; }
        set
        {
            // The identity check matters: an equal but distinct component still swaps proxy
            // subscriptions and raises notifications.
            if (!ReferenceEquals(_targetComponent, value))
            {
                // Unsubscribe from the old proxy before the field changes and subscribe to the new
                // one after, so at most one proxy is wired to this instance at a time; reversing
                // the order would leak a handler on the old proxy.
                TargetComponentChanged(true);
                _targetComponent = value;
                TargetComponentChanged(false);
                OnPropertyChanged(nameof(TargetComponent));
                OnPropertyChanged(nameof(TargetObject));

                // If a target component is supplied, and we don't have a non-empty TargetPath,
                // try getting the default member path, and set it.
                if ((_targetComponent != null) && string.IsNullOrEmpty(_targetPath))
                {
                    // Only when there is no extender provider, or more precisely, when "direct binding" is used.
                    if (ExtenderProvider != null)
                        return;

                    // Get the target type, and unless it happens to be null, do the rest.
                    var targetType = ObjectType;
                    if (targetType != null)
                    {
                        var targetMemberPath = GetDefaultMemberPath(targetType, TargetObject);
                        if (targetMemberPath != null)
                        {
                            // Going through the TargetPath setter, not the field, clears the
                            // cached elements and raises the path-related notifications.
                            TargetPath = targetMemberPath;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gets the name of the otherwise separate target member.
    /// </summary>
    [Category("[Advanced]")]
    [Description("The target element (optionally with a type specifier), i.e. the last element of the target path.")]
    [Browsable(false)]
    [DefaultValue("")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(true)]
    [XmlIgnore]
    public string TargetElement
    {
        get { return ElementPath.GetElement(TargetPathElements); }
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            TargetPath = ElementPath.PathSetElement(TargetPathElements, value);
        }
    }

    /// <summary>
    /// Gets or sets the name of the otherwise separate target member.
    /// </summary>
    [Description("Name of the member (typically, a property) on the target component. An empty string if the target path has more than one element.")]
    [RefreshProperties(RefreshProperties.All)]
    [DisplayName("Target Member")]
    [Editor("BriviNex.BaseLib.Forms.Design.MemberNameEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [DefaultValue("")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(false)]
    [XmlIgnore]
    public string TargetMember
    {
        get { return ElementPath.GetMember(TargetPathElements); }
        set
        {
            Always.RequiresNotNull(value, nameof(value));
            Always.Requires(value.IsEmpty() || ElementPath.IsValidMemberName(value), "Target member name is not valid.");

            // Do nothing if we'd be setting an empty value on empty value.
            if (value.IsEmpty() && TargetMember.IsEmpty())
                return;

            // Use the setter to set the target path, which will in turn notify about the value change.
            TargetPath = value;
        }
    }

    /// <summary>
    /// Gets underlying object of the target component.
    /// </summary>
    /// <value>Value of the target object property.</value>
    /// <remarks>
    /// If the target component is a proxy, returns the underlying object.
    /// </remarks>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [CanBeNull]
    public object TargetObject
    {
        get
        {
            // In case the target component is a proxy, we'll take the proxy's contents.
            var objectProxy = TargetComponent as IObjectProxy;
            if (objectProxy != null)
                return objectProxy.ProxiedObject;

            // In all other cases, the target object is the target component itself.
            return TargetComponent;
        }
    }

    /// <summary>
    /// Gets or sets the path to the otherwise separate target member (typically, a property).
    /// </summary>
    [Description("Path to a member (typically, a property) on the target component.")]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(true)]
    [DisplayName("Target Path")]
    [Editor("BriviNex.BaseLib.Forms.Design.MemberPathEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [DefaultValue("")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string TargetPath
    {
        get { return _targetPath; }
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            // The lock pairs the path write with clearing the element cache, so TargetPathElements
            // never returns elements split from an older path.
            lock (_serialize)
            {
                var oldValue = _targetPath;
                _targetPath = value;
                if (_targetPath != oldValue)
                {
                    // This is not 100% though OK, as we don't notify members that this invalidation builds upon.
                    _targetPathElements = null;
                    OnPropertyChanged(nameof(TargetMember));
                    OnPropertyChanged(nameof(TargetPath));
                    // Notifications are raised while the lock is held; handlers on the same thread
                    // may read TargetPathElements again because the lock is re-entrant.
                    OnPropertyChanged(nameof(TargetPathElements));
                    OnPropertyChanged(nameof(TargetTypeName));
                }
            }
        }
    }

    /// <summary>
    /// Gets elements of the target path.
    /// </summary>
    /// <remarks>
    /// Do not modify the returned array!
    /// </remarks>
    [ItemNotNull, NotNull]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Category("[Advanced]")]
    [Description("Elements of the target path.")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [RefreshProperties(RefreshProperties.All)]
    [XmlIgnore]
    public string[] TargetPathElements
    {
        get
        {
            lock (_serialize)
            {
                // Lazy conversion: we do not need the elements until we ask for them.
                if (_targetPathElements == null)
                {
                    // Computed at most once per path value; the returned array is the shared
                    // cache, so a caller that changes it corrupts TargetMember, TargetElement and
                    // TargetTypeName until the path changes.
                    _targetPathElements = ElementPath.ElementsFromPath(TargetPath).ToArray();
                }
                return _targetPathElements;
            }
        }
    }

    /// <summary>
    /// Gets or sets the type name of the target member (optional).
    /// </summary>
    [Browsable(false)]
    [Category("[Advanced]")]
    [Description("The name of the target type (optional).")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [CanBeNull]
    [DefaultValue(null)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [XmlIgnore]
    public string TargetTypeName
    {
        get { return ElementPath.GetTypeName(TargetElement); }
        set { TargetPath = ElementPath.PathSetTypeName(TargetPathElements, value); }
    }

    [NotNull]
    [Throws(typeof(MemberLinkingException))]
    public Type DetermineMemberDataType()
    {
        // Both checks come first because the segment resolution below uses ObjectType as its
        // starting type.
        Always.RequiresStateNotNull(ObjectType, "ObjectType must not be null when determining the member data type of the value target.");
        Always.RequiresStateNotNull(TargetObject, "Target object must not be null for determining the member data type of the value target.");
        var memberPathSegmentArray = MakeElementPathSegmentArray();
        // Only the final segment's member decides the data type; the path elements resolve through
        // the intermediate segments.
        var memberInfo = memberPathSegmentArray.Last().MemberInfo;
        var dataType = memberInfo.GetDataType();
        if (dataType == null)
            throw new MemberLinkingException($"The value target cannot determine the data type of the target member '{memberInfo}'.")
                .SetErrorId("BriviNex.{C91E4B0E}");
        return dataType;
    }

    #region Object methods

    /// <summary>
    /// Returns whether the specified object is semantically equivalent to this instance.
    /// </summary>
    /// <param name="obj">Object to compare with this instance. Can be <c>null</c>.</param>
    /// <returns></returns>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != GetType()) return false;
        return Equals((ValueTarget) obj);
    }

    /// <summary>
    /// Returns hash code of this instance, suitable for putting the instance into standard
    /// container collections.
    /// </summary>
    /// <returns></returns>
    // ReSharper disable NonReadonlyFieldInGetHashCode
    public override int GetHashCode()
    {
        // Hashes the same three fields Equals compares, with factor 397 mixing; because the fields
        // are mutable, changing a target held in a hashed collection loses it.
        return ((_targetComponent?.GetHashCode() ?? 0) * 397 ^ (_extenderProvider?.GetHashCode() ?? 0)) * 397
            ^ (_targetPath.GetHashCode());
    }
    // ReSharper restore NonReadonlyFieldInGetHashCode

    /// <summary>
    /// Returns a string representation of this value target.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        string targetObjectAsString = null;
        if (TargetObject != null)
        {
            targetObjectAsString = TargetObject.ToString();
        }

        var targetMember = "";
        // The "{object}.path" form appears only when there is an object text or a path; otherwise
        // the result starts empty, e.g. a provider alone gives " on {...}".
        if ((!string.IsNullOrEmpty(targetObjectAsString)) || (!string.IsNullOrEmpty(TargetPath)))
        {
            targetMember = string.Format(CultureInfo.CurrentCulture,
                "{{{0}}}.{1}", targetObjectAsString, TargetPath);
        }

        if (ExtenderProvider != null)
        {
            targetMember = string.Format(CultureInfo.CurrentCulture,
                "{0} on {{{1}}}", targetMember, (ExtenderProvider as IComponent)?.ToString() ?? "??");
        }

        return targetMember;
    }

    #endregion


    #region ICloneable Members

    /// <summary>
    /// Creates and returns a new object that is a deep copy of the current instance.
    /// </summary>
    /// <returns>The new deep copy.</returns>
    public override object Clone()
    {
        return DeepClone();
    }

    #endregion


    #region INotifyPropertyChanged Members

    /// <summary>
    /// Occurs when a property value is changed.
    /// </summary>
    [field: NonSerialized]
    [Browsable(false)]
    public event PropertyChangedEventHandler PropertyChanged;
    #endregion


    #region Serializable members

    /// <summary>
    /// Populates a <see cref="T:SerializationInfo"/> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">Serialization info.</param>
    /// <param name="context">Streaming context.</param>
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
        info.AddValue(nameof(TargetComponent), TargetComponent);
        info.AddValue(nameof(ExtenderProvider), ExtenderProvider);
        info.AddValue(nameof(TargetPath), TargetPath);
    }

    #endregion


    [NotNull, ItemNotNull]
    internal ElementPathSegment[] MakeElementPathSegmentArray()
    {
        // Case-insensitive matching is requested as the negation of CaseSensitive, so with
        // CaseSensitive fixed to true, matching is case-sensitive.
        return ElementPath
            .MakeSegments(ObjectType, TargetPathElements, !CaseSensitive,
            MemberTypes.Field | MemberTypes.Method | MemberTypes.Property, ExtenderProvider, null)
            .ToArray();
    }

    #region ReadXmlElement method

    protected override void ReadXmlElement(XmlReader reader)
    {
        base.ReadXmlElement(reader);
        // Unlike binary deserialization, XML reading goes through the setters, so notifications
        // fire and the component setter may fill in a default path; TargetPath is read last so the
        // stored value wins.
        TargetComponent = reader.DeserializeIfPresent<IComponent>(nameof(TargetComponent), XmlNs);
        ExtenderProvider = reader.DeserializeIfPresent<IExtenderProvider>(nameof(ExtenderProvider), XmlNs);
        // An absent element yields DefaultTargetPath, matching the writer, which omits the element
        // when the path equals that default.
        TargetPath = reader.ReadElementContentAsStringWithDefault(nameof(TargetPath), XmlNs, DefaultTargetPath);
    }

    #endregion


    #region WriteXmlElement method

    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);
        writer.SerializeIfNotNull(nameof(TargetComponent), XmlNs, TargetComponent);
        writer.SerializeIfNotNull(nameof(ExtenderProvider), XmlNs, ExtenderProvider);
        // Paired with the reader's default, so an empty path round-trips as an absent element.
        writer.WriteElementStringWithDefault(nameof(TargetPath), XmlNs, TargetPath, DefaultTargetPath);
    }

    #endregion


    #region Private methods

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool CaseSensitive => true;

    [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

    [NotNull]
    private ValueTarget DeepClone()
    {
        // The copy constructor copies references to the component and provider, so this copy
        // shares them with the original.
        return new ValueTarget(this);
    }

    private bool Equals([NotNull] ValueTarget other)
    {
        if (ReferenceEquals(this, other)) return true;
        // Component and provider are compared with Equals, but the TargetComponent setter compares
        // by reference, so equality here may be broader than what triggers a change.
        return Equals(other._targetComponent, _targetComponent) && Equals(other._extenderProvider, _extenderProvider)
            && Equals(other._targetPath, _targetPath);
    }

    /// <summary>
    /// Called when the underlying object of an object proxy has changed.
    /// </summary>
    /// <param name="sender">Sender of the event.</param>
    /// <param name="e">Event arguments.</param>
    private void ObjectProxyWithNotifyPropertyChanged_PropertyChanged([NotNull] object sender,
        [NotNull] PropertyChangedEventArgs e)
    {
        // Only a change of the proxied object matters, because TargetObject and ObjectType derive
        // from it.
        if (e.PropertyName == nameof(IObjectProxy.ProxiedObject))
        {
            OnPropertyChanged(nameof(TargetObject));
            OnPropertyChanged(nameof(ObjectType));
        }
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    private void OnPropertyChanged([NotNull] string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    private void TargetComponentChanged(bool before)
    {
        // Only components that are both proxies and change notifiers are subscribed to; other
        // components need no handler.
        var objectProxy = _targetComponent as IObjectProxy;
        var notifyPropertyChanged = objectProxy as INotifyPropertyChanged;
        if (notifyPropertyChanged != null)
        {
            if (before)
            {
                notifyPropertyChanged.PropertyChanged -= ObjectProxyWithNotifyPropertyChanged_PropertyChanged;
            }
            else
            {
                notifyPropertyChanged.PropertyChanged += ObjectProxyWithNotifyPropertyChanged_PropertyChanged;
            }
        }
    }

    // Helper method for implementing ShouldSerialize pattern.
    private bool ShouldSerializeTargetPathElements()
    {
        // The elements are serialized only when the path differs from the empty default.
        return TargetPath != DefaultTargetPath;
    }

    #endregion
}
}
