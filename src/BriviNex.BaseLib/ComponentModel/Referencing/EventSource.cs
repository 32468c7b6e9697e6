using System;
using System.Collections.Generic;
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
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.ComponentModel.Referencing.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

// ReSharper disable UsePatternMatching PublicConstructorInNonPublicClass ObjectCreationAsStatement

namespace BriviNex.BaseLib.ComponentModel.Referencing;

/// <summary>
/// Represents a source of events.
/// </summary>
[Serializable, ComVisible(false), CLSCompliant(true)]
[Description("Represents a source of events.")]
[Designable]
[DisplayName("Event Source")]
[TypeConverter(typeof(EventSourceConverter))]
[InheritTesters(false)]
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
[Instances("BriviNex.BaseLibFactory.ComponentModel.EventSourceInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class EventSource : Info, INotifyPropertyChanged
{
    #region Public constants

    /// <summary>
    /// Default for the <see cref="SourceMember"/> property (<c>""</c>).
    /// </summary>
    public const string DefaultSourceMember = "";

    /// <summary>
    /// Default for the <see cref="SourcePath"/> property (<c>""</c>).
    /// </summary>
    public const string DefaultSourcePath = "";

    #endregion

    #region Construction

    /// <summary>
    /// Initializes an instance of the <see cref="EventSource"/> type. Default constructor.
    /// </summary>
    public EventSource()
        : this(null, DefaultSourcePath, null) {}

    /// <summary>
    /// Initializes an instance of the <see cref="EventSource"/> type.
    /// </summary>
    /// <param name="sourceComponent">Source component.</param>
    /// <param name="sourcePath">Source path.</param>
    /// <param name="extenderEventProvider">Extender event provider.</param>
    /// <exception cref="ArgumentNullException"><paramref name="sourcePath"/> argument is <see langword="null"/>.</exception>
    public EventSource([CanBeNull] IComponent sourceComponent, [NotNull] string sourcePath,
        [CanBeNull] IExtenderEventProvider extenderEventProvider)
    {
        Always.RequiresNotNull(sourcePath, nameof(sourcePath));

        // The extender provider is assigned before the component. The SourceComponent setter
        // checks the provider when it decides whether to fill in a default event path, so swapping
        // these two lines would change the resulting path.
        this.ExtenderEventProvider = extenderEventProvider;
        this.SourceComponent = sourceComponent;
        // The path is assigned last, so an explicit path overrides any default that the
        // SourceComponent setter filled in.
        this.SourcePath = sourcePath;
    }

    /// <summary>
    /// Initializes an instance of the <see cref="EventSource"/> type.
    /// </summary>
    /// <param name="eventSource">Event source instance to take the values from.</param>
    /// <exception cref="ArgumentNullException"><paramref name="eventSource"/> argument is <see langword="null"/>.</exception>
    public EventSource([NotNull] EventSource eventSource)
        : this(Always.PassThroughNonNull(eventSource, nameof(eventSource)).SourceComponent,
            Always.PassThroughNonNull(eventSource, nameof(eventSource)).SourcePath,
            Always.PassThroughNonNull(eventSource, nameof(eventSource)).ExtenderEventProvider) {}

    /// <summary>
    /// Initializes an instance of the class from serialized data.
    /// </summary>
    /// <param name="info">Serialization information.</param>
    /// <param name="context">Streaming context.</param>
    private EventSource([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // This reads the backing fields directly instead of going through the setters. That skips
        // proxy subscription, default-path filling and change notifications while deserializing.
        this._sourceComponent = info.GetObject<IComponent>("SourceComponent");
        this._extenderEventProvider = info.GetObject<IExtenderEventProvider>("ExtenderEventProvider");
        // The path is read as non-null, which keeps the rule that _sourcePath is never null.
        this._sourcePath = info.GetStringNotNull("SourcePath");
    }

    #endregion

    #region Operators

    /// <summary>
    /// Equality operator (returns <see langword="true"/> if instances are equal).
    /// </summary>
    /// <param name="left">Left value.</param>
    /// <param name="right">Right value.</param>
    /// <returns><see langword="true"/> if instances are equal.</returns>
    public static bool operator ==([CanBeNull] EventSource left, [CanBeNull] EventSource right)
    {
        return object.Equals(left, right);
    }

    /// <summary>
    /// Inequality operator (returns <see langword="true"/> if instances are not equal).
    /// </summary>
    /// <param name="left">Left value.</param>
    /// <param name="right">Right value.</param>
    /// <returns><see langword="true"/> if instances are not equal.</returns>
    public static bool operator !=([CanBeNull] EventSource left, [CanBeNull] EventSource right)
    {
        return !object.Equals(left, right);
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Returns a default event path for the specified type and component.
    /// </summary>
    /// <param name="type">Type to get the event path for.</param>
    /// <param name="component">Component instance.</param>
    /// <returns>Default event path.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="type"/> argument is <see langword="null"/>.</exception>
    [CanBeNull]
    public static string GetDefaultMemberPath([NotNull] Type type, [CanBeNull] object component)
    {
        // Check the arguments
        Always.RequiresNotNull(type, nameof(type));

        // Check whether the type brings its own identification of the default event

        // First, by DefaultEvent attribute
        var defaultEventAttribute = type.GetCustomAttribute<DefaultEventAttribute>(true);
        // The attribute is inherited, so it can name an event that a derived type hides or that
        // does not exist at all. It is used only if GetEvent actually resolves that name;
        // otherwise the next rule is tried.
        if (defaultEventAttribute != null)
        {
            // Make sure such event exists at all
            if (type.GetEvent(defaultEventAttribute.Name) != null)
            {
                return defaultEventAttribute.Name;
            }
        }

        // Then by DefaultMember attribute
        var memberInfo = type.GetSingleDefaultMember(MemberTypes.Event);
        if (memberInfo != null)
        {
            return memberInfo.Name;
        }

        // Now try to use an event which is called "Click" and is the closest one from the declaring point of view
        MemberInfo answer = null;
        try
        {
            // This takes the Click event declared closest to the type itself. If several
            // candidates tie, the lookup throws, and the catch below turns that into "no default
            // found".
            answer = type.GetLowestSingleMember("Click", MemberTypes.Event, BindingFlags.Public | BindingFlags.Instance);
        }
        catch (AmbiguousMatchException) {} // ignore ambiguous matches
        if (answer != null)
        {
            return answer.Name;
        }

        // All failed
        return null;
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Extender event provider that enhances the source component with the event.
    /// Use this property when the event is defined by a third party/external component.
    /// </summary>
    [DefaultValue(null)]
    [RefreshProperties(RefreshProperties.All)]
    [Browsable(false)]
    [Description("The extender event provider that enhances the source component with the event.")]
    [TypeConverter(typeof(AutoExtensibleComponentReferenceConverter<IExtenderEventProvider>))]
    [PropertyBehavior(true)]
    [CanBeNull]
    public IExtenderEventProvider ExtenderEventProvider
    {
        get => this._extenderEventProvider;
        set
        {
            var before = this._extenderEventProvider;
            this._extenderEventProvider = value;
            // Reference comparison is used, so re-assigning the same provider raises no
            // notification.
            if (this._extenderEventProvider != before)
            {
                this.OnPropertyChanged(nameof(this.ExtenderEventProvider));
            }
        }
    }

    /// <summary>
    /// Returns <see langword="true"/> if source component is set and source path is not empty.
    /// </summary>
    [DefaultValue(false)]
    [Category("Classification")]
    [Browsable(false)]
    public bool IsConfigured => this.SourceObject != null && !this.SourcePath.IsEmpty();

    /// <summary>
    /// Returns <see langword="true"/> if all the information members are null.
    /// </summary>
    [DefaultValue(true)]
    [Category("Classification")]
    [Browsable(false)]
    public bool IsNull => this.SourceObject == null && this.ExtenderEventProvider == null
                                   && this.SourcePath.IsEmpty();

    /// <summary>
    /// Gets the type of the source component.
    /// </summary>
    [DefaultValue(null)]
    [Description("The type of the source component.")]
    [DisplayName("Object Type")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [CanBeNull]
    public Type ObjectType
    {
        get
        {
            // If proxy, get the type of the proxied object
            if (this.SourceComponent is IObjectTypeProxy sourceComponentAsProxy)
            {
                return sourceComponentAsProxy.ProxiedObjectType;
            }

            // Otherwise get the type of the component if there is one, or null
            return this.SourceObject?.GetType();
        }
    }

    /// <summary>
    /// Source component containing the event. If <see langword="null"/>, check whether the path
    /// has an explicit component name embedded.
    /// </summary>
    /// <seealso cref="SourcePath"/>
    [DefaultValue(null)]
    [Description("The component that is the source of the event.")]
    [DisplayName("Source Component")]
    [RefreshProperties(RefreshProperties.All)]
    [TypeConverter(typeof(AutoExtensibleComponentReferenceConverter<IComponent>))]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [PropertyBehavior(true)]
    [CanBeNull]
    public IComponent SourceComponent
    {
        get => this._sourceComponent;
        set
        {
            // Assigning the same component does nothing, so the proxy subscription is not doubled.
            if (this._sourceComponent != value)
            {
                // Modify the subscription before we lose the previous value
                this.SourceComponentChanged(true);
                this._sourceComponent = value;
                this.SourceComponentChanged(false);

                this.OnPropertyChanged(nameof(this.SourceComponent));
                this.OnPropertyChanged(nameof(this.SourceObject));

                // Convenience: if the source component is not empty, and the path is, set the path.
                if (this._sourceComponent != null && string.IsNullOrEmpty(this._sourcePath))
                {
                    // When an extender provider is set, the event belongs to the provider and not
                    // to the component's own type. Looking up a default event on the component's
                    // type would then give a wrong name, so the path is left empty.
                    if (this.ExtenderEventProvider != null)
                    {
                        // Extender
                    }
                    else
                    {
                        // Not an extender, apparently
                        var objectType = this.ObjectType;
                        if (objectType != null)
                        {
                            // ObjectType is used instead of SourceObject.GetType(). For a type
                            // proxy this looks up the default event on the proxied type, even
                            // before any proxied object exists.
                            string defaultMember = GetDefaultMemberPath(objectType, this.SourceObject);
                            if (defaultMember != null)
                            {
                                this.SourcePath = defaultMember;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the source element (optionally with a type specifier), i.e. the last element of the source path.
    /// </summary>
    [DefaultValue(DefaultSourceMember)]
    [Description("The source element (optionally with a type specifier), i.e. the last element of the source path.")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Category("[Advanced]")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [XmlIgnore]
    [RefreshProperties(RefreshProperties.All)]
    [Browsable(false)]
    [PropertyBehavior(true)]
    [NotNull]
    public string SourceElement
    {
        get => ElementPath.GetElement(this.SourcePathElements);
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            // Only the last path element is replaced. The elements before it are kept.
            this.SourcePath = ElementPath.PathSetElement(this.SourcePathElements, value);
        }
    }

    /// <summary>
    /// Gets or sets the name of the member (event) on the source component.
    /// </summary>
    [DefaultValue(DefaultSourceMember)]
    [Description(
        "Name of the event on the source component. An empty string if the source path has more than one element.")]
    [DisplayName("Source Member")]
    [Editor("BriviNex.BaseLib.Forms.Design.MemberNameEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [XmlIgnore]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(false)]
    [NotNull]
    public string SourceMember
    {
        get => ElementPath.GetMember(this.SourcePathElements);
        set
        {
            // Check the argument
            Always.RequiresNotNull(value, nameof(value));
            // An empty member is accepted so that a member can be cleared. Any other value must be
            // a valid member name.
            Always.Requires(value.IsEmpty() || ElementPath.IsValidMemberName(value),
                "Source member name is not valid.");

            // Be a little lax if we are setting an empty value to an empty property.
            if (value.IsEmpty() && SourceMember.IsEmpty())
            {
                return;
            }

            // Setting the member replaces the whole path with this single name, so any earlier
            // path elements and type specifier are lost.
            this.SourcePath = value;
        }
    }

    /// <summary>
    /// Gets the object which is the source of the event.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    [CanBeNull]
    public object SourceObject
    {
        get
        {
            // For an object proxy, the proxied object is the real event source. It can be null
            // even while SourceComponent is set.
            if (this.SourceComponent is IObjectProxy sourceComponentAsProxy)
            {
                return sourceComponentAsProxy.ProxiedObject;
            }

            return this.SourceComponent;
        }
    }

    /// <summary>
    /// Path to a member (event) on the source component.
    /// </summary>
    [DefaultValue(DefaultSourcePath)]
    [Description("Path to a member (event) on the source component.")]
    [DisplayName("Source Path")]
    [Editor("BriviNex.BaseLib.Forms.Design.MemberPathEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(true)]
    [NotNull]
    public string SourcePath
    {
        get => this._sourcePath;
        set
        {
            // Check the argument
            Always.RequiresNotNull(value, nameof(value));

            lock (this._serialize)
            {
                var before = this._sourcePath;
                this._sourcePath = value;
                if (this._sourcePath != before)
                {
                    // Clearing the cache makes the next SourcePathElements read split the new
                    // path. The cache is cleared inside the same lock that the reader uses, so a
                    // reader never pairs the new path with the old elements.
                    this._sourcePathElements = null;
                    // SourceMember, SourcePathElements and SourceTypeName are all derived from the
                    // path, so each of them is announced as changed too.
                    this.OnPropertyChanged(nameof(this.SourceMember));
                    this.OnPropertyChanged(nameof(this.SourcePath));
                    this.OnPropertyChanged(nameof(this.SourcePathElements));
                    this.OnPropertyChanged(nameof(this.SourceTypeName));
                }
            }
        }
    }

    /// <summary>
    /// Elements of the source path.
    /// </summary>
    [Description("Elements of the source path.")]
    [Category("[Advanced]")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [XmlIgnore]
    [RefreshProperties(RefreshProperties.All)]
    [Browsable(false)]
    [NotNull, ItemNotNull]
    public string[] SourcePathElements
    {
        get
        {
            lock (this._serialize)
            {
                // The path is split lazily, only once per path value, and the result is cached.
                // The same array instance is returned to every caller until the path changes, so
                // callers must not modify it.
                this._sourcePathElements ??= ElementPath.ElementsFromPath(this.SourcePath).ToArray();

                return this._sourcePathElements;
            }
        }
    }

    /// <summary>
    /// Gets or sets the name of the source type (optional).
    /// </summary>
    [DefaultValue(null)]
    [Description("The name of the source type (optional).")]
    [Category("[Advanced]")]
    [XmlIgnore]
    [RefreshProperties(RefreshProperties.All)]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [PropertyBehavior(true)]
    [CanBeNull]
    public string SourceTypeName
    {
        get => ElementPath.GetTypeName(this.SourceElement);
        // The type name is rewritten inside the last element of the path, and the change goes
        // through SourcePath so that the cache and notifications stay consistent.
        set => this.SourcePath = ElementPath.PathSetTypeName(this.SourcePathElements, value);
    }

    #endregion

    #region Implementation of INotifyPropertyChanged interface

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    [field: NonSerialized]
    [Browsable(false)]
    public event PropertyChangedEventHandler? PropertyChanged;

    #endregion

    #region Public methods inherited or extended from base class: System.Object

    /// <summary>
    /// Determines whether the specified individual is equal to the current individual.
    /// </summary>
    /// <param name="obj">The <see cref="System.Object"/>
    /// to compare with the current <see cref="System.Object"/>.</param>
    /// <returns>
    /// <see langword="true"/> if the specified <see cref="System.Object"/> is equal to
    /// the current <see cref="System.Object"/>; otherwise, <see langword="false"/>.
    /// </returns>
    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // An exact type match is required; the class is sealed, so this only filters out unrelated
        // types.
        if (obj.GetType() != this.GetType())
        {
            return false;
        }
        return this.Equals((EventSource) obj);
    }

    /// <summary>
    /// Returns a hash code of the object.
    /// </summary>
    /// <returns>Hash code of the object.</returns>
    public override int GetHashCode()
    {
        unchecked
        {
            // The hash uses the same three fields as Equals, so equal instances hash alike. The
            // multiplier 397 spreads the fields: with hashes 1, 2 and 3, the result is
            // ((1*397)^2)*397^3, and overflow wraps because of unchecked.
            var result = (this._sourceComponent != null ? this._sourceComponent.GetHashCode() : 0);
            result = (result * 397) ^ (this._extenderEventProvider != null ? this._extenderEventProvider.GetHashCode() : 0);
            // _sourcePath is never null, so it needs no null guard here.
            result = (result * 397) ^ this._sourcePath.GetHashCode();
            return result;
        }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Links or unlinks the source of the event with the specified event handler.
    /// </summary>
    /// <param name="doLink"><see langword="true"/> to configure the event to invoke the event handler method, <see langword="false"/> to remove it.</param>
    /// <param name="eventHandler">Event handler method.</param>
    /// <exception cref="ArgumentNullException"><paramref name="eventHandler"/> is <see langword="null"/></exception>
    /// <exception cref="MemberLinkingException">An error related to the source event; in particular, when the source component has no event of the specified name.</exception>
    [Throws(typeof(MemberLinkingException))]
    public void Link(bool doLink, [NotNull] EventHandler eventHandler)
    {
        Always.RequiresNotNull(eventHandler, nameof(eventHandler));
        Always.Requires(eventHandler.Method != null,
            "Event handler method must not be null when linking an event source.");

        // The target object
        var sourceObject = this.SourceObject;
        // With nothing to attach to, both linking and unlinking do nothing instead of failing.
        if (sourceObject == null)
        {
            return;
        }

        // Make event path and source segment
        var eventPathSegments = this.MakeElementPathSegmentArray();
        // The path is walked down to the object that owns the last segment, so nested paths attach
        // to that inner object and not to the root.
        ElementPath.Evaluate(sourceObject, eventPathSegments, out var parentObject, out var lastEventPathSegment);

        if (doLink)
        {
            this.AddHandler(parentObject, lastEventPathSegment, eventHandler);
        }
        else
        {
            this.RemoveHandler(parentObject, lastEventPathSegment, eventHandler);
        }
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    /// A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
        string sourceString = null;
        if (this.SourceObject != null)
        {
            sourceString = this.SourceObject.ToString();
        }

        string result = "";
        if (!string.IsNullOrEmpty(sourceString) || !string.IsNullOrEmpty(this.SourcePath))
        {
            // The output has the form {source}.path, for example "{button1}.Click". When both
            // parts are empty, the result stays an empty string.
            result = string.Format(CultureInfo.CurrentCulture, "{{{0}}}.{1}", sourceString, this.SourcePath);
        }

        if (this.ExtenderEventProvider != null)
        {
            // A provider that is not a component shows as "??".
            result = string.Format(CultureInfo.CurrentCulture, "{0} on {{{1}}}", result, (this.ExtenderEventProvider as IComponent)?.ToString() ?? "??");
        }

        return result;
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>A new object that is a copy of this instance.</returns>
    public override object Clone()
    {
        // The copy shares the component and provider references and copies only the path. Linked
        // handlers are not copied.
        return this.DeepClone();
    }

    #endregion

    #region Implementation of ISerializable interface

    /// <summary>
    /// Populates a SerializationInfo with the data needed to serialize this instance.
    /// </summary>
    /// <param name="info">Serialization info.</param>
    /// <param name="context">Streaming context.</param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        // Base
        base.GetObjectData(info, context);

        // Target component
        info.AddValue("SourceComponent", this.SourceComponent);

        // ExtenderEventProvider
        info.AddValue("ExtenderEventProvider", this.ExtenderEventProvider);

        // SourcePath
        info.AddValue("SourcePath", this.SourcePath);
    }

    #endregion

    #region Internal methods

    /// <summary>
    /// Makes an array of <see cref="ElementPathSegment"/> entries out of this instance.
    /// </summary>
    /// <returns>Element path segments.</returns>
    [NotNull]
    [ItemNotNull]
    [Throws(typeof(MemberLinkingException))]
    internal ElementPathSegment[] MakeElementPathSegmentArray()
    {
        // CaseSensitive is fixed at true, so the path's casing must match the member names
        // exactly.
        return ElementPath
            .MakeSegments(this.ObjectType, this.SourcePathElements, !this.CaseSensitive,
                MemberTypes.Event, null, this.ExtenderEventProvider).ToArray();
    }

    #endregion

    #region Protected methods inherited or extended from base class: Item

    /// <include file='Information.xmldoc' path='Info/Methods/Member[@name="ReadXmlElement(XmlReader)"]/*' />
    protected override void ReadXmlElement(XmlReader reader)
    {
        // Base
        base.ReadXmlElement(reader);

        // TargetComponent
        this.SourceComponent = reader.DeserializeIfPresent<IComponent>("SourceComponent", this.XmlNs);

        // ExtenderEventProvider
        this.ExtenderEventProvider = reader.DeserializeIfPresent<IExtenderEventProvider>("ExtenderEventProvider", this.XmlNs);

        // SourcePath
        this.SourcePath = reader.ReadElementContentAsStringWithDefault("SourcePath", this.XmlNs, DefaultSourcePath);
    }

    /// <include file='Information.xmldoc' path='Info/Methods/Member[@name="WriteXmlElement(XmlWriter)"]/*' />
    protected override void WriteXmlElement(XmlWriter writer)
    {
        Debug.Assert(writer != null);

        // Base
        base.WriteXmlElement(writer);

        // TargetComponent
        writer.SerializeIfNotNull("SourceComponent", this.XmlNs, this.SourceComponent);

        // ExtenderEventProvider
        writer.SerializeIfNotNull("ExtenderEventProvider", this.XmlNs, this.ExtenderEventProvider);

        // SourcePath
        writer.WriteElementStringWithDefault("SourcePath", this.XmlNs, this.SourcePath, DefaultSourcePath);
    }

    #endregion

    #region Private properties

    /// <summary>
    /// Whether the event path on the event source object case sensitive.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool CaseSensitive => true;

    /// <summary>
    /// XML namespace for this class' fields and properties.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

    #endregion

    #region Private methods

    /// <summary>
    /// Adds an event handler to the source event.
    /// </summary>
    /// <param name="sourceObject">Source object.</param>
    /// <param name="sourceSegment">Source segment.</param>
    /// <param name="del">Handler delegate.</param>
    private void AddHandler([NotNull] object sourceObject, [NotNull] ElementPathSegment sourceSegment, [NotNull] Delegate del)
    {
        if (sourceSegment.ExtenderEventProvider == null)
        {
            var eventInfo = (EventInfo) sourceSegment.MemberInfo;
            // Reflection will not add a plain EventHandler to an event whose handler type differs,
            // so the same target and method are rebound to the event's own delegate type. The
            // method must still match that type's signature, or CreateDelegate throws.
            var eventDelegate = Delegate.CreateDelegate(eventInfo.EventHandlerType, del.Target, del.Method);
            eventInfo.AddEventHandler(sourceObject, eventDelegate);
            // The rebound delegate is recorded under the caller's delegate, because
            // RemoveEventHandler has to be given this exact instance. A fresh rebinding on removal
            // would not match the one the event holds. Linking the same handler twice overwrites
            // the entry, so only the last rebound copy can be removed later.
            this._typedDelegateDictionary[del] = eventDelegate;
        }
        else
        {
            // Handlers on extender events cannot be linked; Link throws for them.
            throw new NotImplementedException().SetErrorId("BriviNex.{2EA533AA}");
        }
    }

    /// <summary>
    /// Creates a deep clone of this instance.
    /// </summary>
    /// <returns>Deep clone.</returns>
    [NotNull]
    private EventSource DeepClone()
    {
        return new (this);
    }

    /// <summary>
    /// Returns <see langword="true"/> if all instance fields equal.
    /// </summary>
    /// <returns><see langword="true"/> if all instance fields equal.</returns>
    private bool Equals([NotNull] EventSource other)
    {
        // Make use of this optimization technique
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Not worth checking both that specific types match

        // Compare individual instance fields that make the object unique
        if (!Equals(other._sourceComponent, this._sourceComponent))
        {
            return false;
        }
        if (!Equals(other._extenderEventProvider, this._extenderEventProvider))
        {
            return false;
        }
        // The path is compared ordinally and case-sensitively, so "Click" and "click" give
        // different instances.
        if (!Equals(other._sourcePath, this._sourcePath))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Unsubscribes from or subscribes to property changes of the source component when it is an object proxy.
    /// </summary>
    /// <param name="before">Whether the call comes before modifying the source object.</param>
    private void SourceComponentChanged(bool before)
    {
        // Modify the subscription before we lose the previous value
        if (this._sourceComponent is IObjectProxy sourceComponentAsProxy
            && sourceComponentAsProxy is INotifyPropertyChanged sourceComponentAsProxyWithNotifyPropertyChanged)
        {
            if (before)
            {
                sourceComponentAsProxyWithNotifyPropertyChanged.PropertyChanged -= this.ObjectProxyWithNotifyPropertyChanged_PropertyChanged;
            }
            else
            {
                sourceComponentAsProxyWithNotifyPropertyChanged.PropertyChanged += this.ObjectProxyWithNotifyPropertyChanged_PropertyChanged;
            }
        }
    }

    /// <summary>
    /// Handles the <see cref="INotifyPropertyChanged.PropertyChanged"/> event.
    /// </summary>
    /// <param name="sender">Event sender. Must be an object that implements the <see cref="INotifyPropertyChanged"/> interface.</param>
    /// <param name="e">Event arguments.</param>
    private void ObjectProxyWithNotifyPropertyChanged_PropertyChanged([NotNull] object sender,
        [NotNull] PropertyChangedEventArgs e)
    {
        // When the proxy switches to another proxied object, the derived SourceObject and
        // ObjectType change as well, so they are re-announced.
        if (e.PropertyName == "ProxiedObject")
        {
            this.OnPropertyChanged(nameof(this.SourceObject));
            this.OnPropertyChanged(nameof(this.ObjectType));
        }
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Invokes the event that notifies clients about a property having changed.
    /// </summary>
    /// <param name="propertyName">Name of the property whose value changed.</param>
    private void OnPropertyChanged([NotNull] string propertyName)
    {
        this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Removes an event handler from the source event.
    /// </summary>
    /// <param name="sourceObject">Source object.</param>
    /// <param name="sourceSegment">Source segment.</param>
    /// <param name="del">Handler delegate.</param>
    private void RemoveHandler([NotNull] object sourceObject, [NotNull] ElementPathSegment sourceSegment, [NotNull] Delegate del)
    {
        if (sourceSegment.ExtenderEventProvider == null)
        {
            // The handler must be in the dictionary already
            var typedDelegate = this._typedDelegateDictionary[del];
            var eventInfo = (EventInfo) sourceSegment.MemberInfo;
            try
            {
                eventInfo.RemoveEventHandler(sourceObject, typedDelegate);
            }
            catch (TargetInvocationException) // COMException is dangerous
            {
                // Intentionally ignored
            }
            // Even if the target dies, we must remove the delegate from our dictionary!
            this._typedDelegateDictionary.RemoveExisting(del);
        }
        else
        {
            throw new NotImplementedException().SetErrorId("BriviNex.{07765380}");
        }
    }

    /// <summary>
    /// Mechanism for suppressing serialization of the <see cref="SourcePathElements"/> property.
    /// </summary>
    // ReSharper disable once UnusedMember.Local
    private bool ShouldSerializeSourcePathElements()
    {
        // Elements are serialized only when the path differs from the empty default.
        return this.SourcePath != DefaultSourcePath;
    }

    #endregion

    #region Private fields

    /// <summary>
    /// Serialization synchronization object instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _serialize = new();

    /// <summary>
    /// Extender event provider.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private IExtenderEventProvider _extenderEventProvider;

    /// <summary>
    /// Source component.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private IComponent _sourceComponent;

    /// <summary>
    /// Path to a member on the source object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _sourcePath;

    /// <summary>
    /// Cached value of source path after splitting.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    [ItemNotNull]
    private string[] _sourcePathElements;

    /// <summary>
    /// Dictionary to remember delegates that have been added.
    /// </summary>
    /// <remarks>
    /// Key: original delegate, Value: correct delegate.
    /// </remarks>
    [NonSerialized]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull, ElementsNotNull]
    private readonly Dictionary<Delegate, Delegate> _typedDelegateDictionary = new ();

    #endregion
}
