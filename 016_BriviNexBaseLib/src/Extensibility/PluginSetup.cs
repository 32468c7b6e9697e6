using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Extensibility;

/// <summary>
/// Parameters of a plug-in setup.
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(ComTypes._PluginSetup))]
[ComVisible(true)]
[Description("Parameters of a plug-in setup.")]
[DisplayName("Plug-in Setup")]
[Guid("781363FD-60BD-4529-89B8-1A66BEABA315")]
[Testing.Instances("BriviNex.BaseLibFactory.Extensibility.PluginSetupInstances, BriviNex.BaseLibFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class PluginSetup : Parameters, ComTypes._PluginSetup
{
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.Default start ---
    /// <summary>
    /// Gets a new instance of <c>PluginSetup</c> with default parameter values.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static PluginSetup Default
    {
        // Returns a fresh instance on every get, so callers may change it without affecting later
        // callers. It starts with an empty UriString and Enabled true.
        get { return new PluginSetup(); }
    }
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.Default end ---

    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.OperatorEquality start ---
    /// <summary>
    /// Determines whether the specified instances have the same (by-value) content.
    /// </summary>
    /// <param name="left">The left instance.</param>
    /// <param name="right">The right instance.</param>
    /// <returns>
    /// True if the instances have the same content; false otherwise.
    /// </returns>
    public static bool operator ==([CanBeNull] PluginSetup left, [CanBeNull] PluginSetup right)
    {
        // Static object.Equals returns true for two nulls and false for one null. Otherwise it
        // calls the virtual Equals(object) override below.
        return Equals(left, right);
    }
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.OperatorEquality end ---

    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.OperatorInequality start ---
    /// <summary>
    /// Determines whether the specified instances do not have the same (by-value) content.
    /// </summary>
    /// <param name="left">The left instance.</param>
    /// <param name="right">The right instance.</param>
    /// <returns>
    /// True if the instances do not have the same content; false otherwise.
    /// </returns>
    public static bool operator !=([CanBeNull] PluginSetup left, [CanBeNull] PluginSetup right)
    {
        return ! Equals(left, right);
    }
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.OperatorInequality end ---

    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.Enabled.Property(Enabled) start ---
    /// <summary>
    /// Specifies whether the plug-in is enabled.
    /// </summary>
    /// <value>
    /// True if the plug-in should be loaded, false otherwise.
    /// </value>
    [Category("Loading")]
    [DefaultValue(true)]
    [Description("Specifies whether the plug-in is enabled.")]
    [DisplayName("Enabled")]
    [Testing.PropertyBehavior(true)]
    public bool Enabled { get; set; }
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.Enabled.Property(Enabled) end ---

    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.Name.Property(Name) start ---
    /// <summary>
    /// A short descriptive name of the plug-in.
    /// </summary>
    /// <value>
    /// A short descriptive name of the plug-in.
    /// </value>
    [Category("Identification")]
    [DefaultValue("")]
    [Description("A short descriptive name of the plug-in.")]
    [DisplayName("Name")]
    [Annotations.IsValueEvident(true)]
    public string Name
    {
        get
        {
            // Split always returns at least one element, so Name is the text after the last '/'.
            // For example, "plugins/tools/Foo.dll" gives "Foo.dll". A trailing slash such as
            // "plugins/" gives "", and so does an empty UriString.
            var name = UriString.Split('/').LastOrDefault() ?? UriString;
            return name;
        }
    }
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.Name.Property(Name) end ---

    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.Uri.Property(Uri) start ---
    /// <summary>
    /// The URI of the plug-in.
    /// </summary>
    [CanBeNull]
    [Description("The URI of the plug-in.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("URI")]
    [Annotations.IsValueEvident(true)]
    [Testing.PropertyBehavior(false)]
    public Uri Uri
    {
        get
        {
            // Built from _uriString on every get rather than cached, so it always reflects the
            // current UriString.
            return UriUtilities.SafeCreate(_uriString);
        }
        set
        {
            // A null value is ignored and the current string is kept, unlike the UriString setter,
            // which throws. OriginalString keeps the text as the caller gave it.
            if (value != null)
                _uriString = value.OriginalString;
        }
    }
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.Uri.Property(Uri) end ---

    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.UriString.Field start ---
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _uriString;
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.UriString.Field end ---

    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.UriString.Property(UriString) start ---
    /// <summary>
    /// The URI string of the plug-in.
    /// </summary>
    /// <value>
    /// The URI string of the plug-in.
    /// </value>
    [Category("Identification")]
    [DataMember]
    [DefaultValue("")]
    [Description("The URI string of the plug-in.")]
    [DisplayName("URI String")]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [Testing.PropertyBehavior(true)]
    public string UriString
    {
        get
        {
            return _uriString;
        }
        set
        {
            // Keeps _uriString non-null. Name, Equals and GetHashCode all use it without a null
            // check.
            Always.RequiresNotNull(value, nameof(value));
            _uriString = value;
        }
    }
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.UriString.Property(UriString) end ---

    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.Equals(object) start ---
    /// <summary>
    /// Determines whether the specified object has the same (by-value) content as this instance. (Overrides <c>Object</c>).
    /// </summary>
    /// <param name="obj">The object to be tested.</param>
    /// <returns>
    /// <c>true</c> if the instances have the same content; <c>false</c> otherwise.
    /// </returns>
    /// <remarks>
    /// The style of comparison is by content, i.e. not by reference.
    /// Objects of different types are considered unequal.
    /// Invalid objects may be considered to be unequal to everything.
    /// </remarks>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Requires an exact type match, so an instance of a derived type never equals a
        // PluginSetup. This keeps Equals symmetric, and it is what makes the cast below valid.
        if (obj.GetType() != GetType())
            return false;
        return Equals((PluginSetup) obj);
    }
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.Equals(object) end ---

    /// <summary>
    /// Serves as a hash function for a instance. (Overrides <c>Object</c>).
    /// </summary>
    /// <returns>
    /// A hash code for the instance.
    /// </returns>
    public override int GetHashCode()
    {
        // Multiplication binds before XOR, so this is (base hash * 397) ^ UriString hash. Enabled
        // is left out, which is allowed because equal instances always have equal UriStrings.
        // Toggling Enabled therefore never changes the hash.
        return base.GetHashCode() * 397 ^ _uriString.GetHashCode();
    }

    /// <summary>
    /// Returns the string representation of this <c>PluginSetup</c> object.
    /// </summary>
    /// <returns>
    /// The string representation of this <c>PluginSetup</c> object.
    /// </returns>
    public override string ToString()
    {
        // For example, a disabled "plugins/Foo.dll" shows as "Foo.dll (disabled)". An enabled one
        // shows as "Foo.dll".
        return Name + (Enabled ? string.Empty : " (disabled)");
    }

    // ICloneable redispatch
    /// <summary>
    /// Makes a copy of this object. (Implements <c>ICloneable</c>).
    /// </summary>
    /// <returns>
    /// A copy of this object.
    /// </returns>
    public override object Clone()
    {
        // Delegates to DeepClone, which goes through the copy constructor.
        return DeepClone();
    }

    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.Constructor.C(Parameters) start ---
    /// <summary>
    /// Creates a new instance of this class.
    /// </summary>
    public PluginSetup()
        : this(string.Empty)
    {
    }
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.Constructor.C(Parameters) end ---

    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.Constructor.C(PluginSetup) start ---
    /// <summary>
    /// Creates a new instance of this class, copying its value from another instance.
    /// </summary>
    /// <param name="pluginSetup">The instance to copy the value from.</param>
    public PluginSetup([NotNull] PluginSetup pluginSetup)
        : this(Always.PassThroughNonNull(pluginSetup, nameof(pluginSetup)).UriString, Always.PassThroughNonNull(pluginSetup, nameof(pluginSetup)).Enabled)
    {
    }
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.Constructor.C(PluginSetup) end ---
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.Constructor.C(string) start ---
    /// <summary>
    /// Creates a new instance of this class, setting its UriString.
    /// </summary>
    /// <param name="uriString">The URI string to set the <c>UriString</c> to.</param>
    public PluginSetup([NotNull] string uriString)
        : this(Always.PassThroughNonNull(uriString, nameof(uriString)), true)
    {
    }
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.Constructor.C(string) end ---
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.Constructor.C(string,bool) start ---
    /// <summary>
    /// Creates a new instance of this class, setting its UriString and enabled status.
    /// </summary>
    /// <param name="uriString">The URI string to set the <c>UriString</c> to.</param>
    /// <param name="enabled">The enabled status to set the <c>Enabled</c> to.</param>
    public PluginSetup([NotNull] string uriString, bool enabled)
    {
        // Also checked here because this overload can be called directly, not only through the
        // chained constructors.
        Always.RequiresNotNull(uriString, nameof(uriString));
        Enabled = enabled;
        _uriString = uriString;
    }
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.Constructor.C(string,bool) end ---

    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.Constructor.C(Uri) start ---
    /// <summary>
    /// Creates a new instance of this class, setting its URI.
    /// </summary>
    /// <param name="uri">The URI to set the <c>Uri</c> to.</param>
    public PluginSetup([NotNull] Uri uri)
        : this(Always.PassThroughNonNull(uri, nameof(uri)).ToString() ?? "")
    {
    }
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.Constructor.C(Uri) end ---

    /// <summary>
    /// Creates a new instance of this class from serialization data.
    /// </summary>
    protected PluginSetup([NotNull] SerializationInfo info, StreamingContext context) : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // The keys must match the names written in GetObjectData. GetStringNotNull keeps the
        // non-null rule for _uriString.
        Enabled = info.GetBoolean("Enabled");
        _uriString = info.GetStringNotNull("UriString");
    }

    // --- IObjectInvariant redispatch start ---
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
    // --- IObjectInvariant redispatch end ---

    /// <summary>
    /// Determines whether this instance has the same (by-value) content as another instance.
    /// </summary>
    /// <param name="other">The other instance.</param>
    /// <returns>
    /// True if the instances have the same (by-value) content; false otherwise.
    /// </returns>
    protected bool Equals([NotNull] PluginSetup other)
    {
        // Base state is compared first. Both UriString and Enabled must match, so the same
        // location with a different switch counts as unequal.
        Always.RequiresNotNull(other, nameof(other));
        return base.Equals(other)
            && UriString == other.UriString
            && Enabled == other.Enabled;
    }

    /// <summary>
    /// The entry method for <c>IXmlSerializable.ReadXml</c>.
    /// </summary>
    /// <param name="reader">The XML reader.</param>
    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));
        // Base elements come first in the stream. This must follow the same order as
        // WriteXmlElement, because the elements are read in sequence.
        base.ReadXmlElement(reader);
        // The fallbacks true and "" match the defaults passed in WriteXmlElement and the values
        // set by the parameterless constructor.
        Enabled = reader.ReadElementContentAsBooleanWithDefault("Enabled", XmlNs, true);
        UriString = reader.ReadElementContentAsStringWithDefault("UriString", XmlNs, string.Empty);
    }

    /// <summary>
    /// The entry method for <c>IXmlSerializable.WriteXml</c>.
    /// </summary>
    /// <param name="writer">The XML writer.</param>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));
        base.WriteXmlElement(writer);
        // The write order of base, Enabled, then UriString must stay in step with ReadXmlElement.
        writer.WriteElementStringAsBooleanWithDefault("Enabled", XmlNs, Enabled, true);
        writer.WriteElementStringWithDefault("UriString", XmlNs, UriString, string.Empty);
    }

    [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
        // These keys are read back by the serialization constructor. Renaming one breaks data that
        // is already stored.
        info.AddValue("Enabled", Enabled);
        info.AddValue("UriString", UriString);
    }

    #region ComTypes._PluginSetup members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._PluginSetup.DisplayString
    {
        // COM clients see the same text as ToString.
        get { return ToString(); }
    }

    #region ComTypes._Parameters members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._PluginSetup.StandardName
    {
        get { return StandardName; }
        // COM may pass null. It is stored as empty instead.
        set { StandardName = value ?? ""; }
    }

    #endregion

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._PluginSetup.UriString
    {
        get { return UriString; }
        // COM may pass null, which the UriString setter would reject, so it is mapped to empty.
        set { UriString = value ?? ""; }
    }

    Type ComTypes._PluginSetup.GetType()
    {
        return GetType();
    }

    #endregion

    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.ResetUri start ---
    private void ResetUri()
    {
        // System.ComponentModel finds this by name for the Uri property. It sets the location back
        // to empty.
        UriString = "";
    }
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.ResetUri end ---

    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.ShouldSerializeUri start ---
    private bool ShouldSerializeUri()
    {
        // Found by name alongside ResetUri. Uri counts as changed only when the string is
        // non-empty.
        return ! string.IsNullOrEmpty(UriString);
    }
    // --- BriviNex.BaseLib.Extensibility.Internal.PluginSetup.ShouldSerializeUri end ---

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string XmlNs
    {
        // The XML elements are read and written in the data contract namespace of this type.
        get { return this.DataContractStaticNamespace(); }
    }

    [NotNull]
    private PluginSetup DeepClone()
    {
        // The copy carries over only UriString and Enabled, the values the copy constructor passes
        // on.
        return new PluginSetup(this);
    }
}
