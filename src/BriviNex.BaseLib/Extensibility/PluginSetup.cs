#define POST_VALIDATE
#define PerformExtraChecks

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensibility.ComTypes;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using System.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Extensibility
{
    /// <summary>
    ///     Parameters of a plug-in setup.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(true), Guid("781363FD-60BD-4529-89B8-1A66BEABA315")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_PluginSetup))]
    [Instances("BriviNex.BaseLibFactory.Extensibility.PluginSetupInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [DisplayName("Plug-in Setup"), Description("Parameters of a plug-in setup.")]
    public class PluginSetup : Parameters, _PluginSetup
    {
        /// <summary>
        ///     A new instance with default values.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static PluginSetup Default
        {
            // Each read builds a fresh instance, so callers may change the result without touching
            // any shared default.
            get { return new PluginSetup(); }
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="PluginSetup" /> class with default values.
        /// </summary>
        public PluginSetup()
            : this(string.Empty)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="PluginSetup" /> class by using values from another
        ///     <see cref="PluginSetup" /> instance.
        /// </summary>
        /// <param name="pluginSetup">
        ///     The <see cref="PluginSetup" /> instance from which initialize the new instance.
        /// </param>
        public PluginSetup([NotNull] PluginSetup pluginSetup)
            : this(Always.PassThroughNonNull(pluginSetup, nameof(pluginSetup)).UriString,
                Always.PassThroughNonNull(pluginSetup, nameof(pluginSetup)).Enabled)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="PluginSetup" /> class.
        /// </summary>
        /// <param name="uriString">
        ///     The URI string of the plug-in.
        /// </param>
        public PluginSetup([NotNull] string uriString)
            : this(Always.PassThroughNonNull<string>(uriString, nameof(uriString)), true)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="PluginSetup" /> class.
        /// </summary>
        /// <param name="uriString">
        ///     The URI string of the plug-in.
        /// </param>
        /// <param name="enabled">
        ///     true to enable the plug-in, false to disable.
        /// </param>
        public PluginSetup([NotNull] string uriString, bool enabled)
        {
            // The chained constructors all end here, so this is the single null check that
            // guarantees _uriString is never null.
            Always.RequiresNotNull(uriString, nameof(uriString));

            Enabled = enabled;
            _uriString = uriString;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="PluginSetup" /> class.
        /// </summary>
        /// <param name="uri">
        ///     The URI of the plug-in.
        /// </param>
        public PluginSetup([NotNull] Uri uri)
            : this(Always.PassThroughNonNull<Uri>(uri, nameof(uri)).ToString() ?? "")
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="PluginSetup" /> class while being deserialized. The
        ///     <paramref name="info" /> and <paramref name="context" /> parameters are the same as those passed to a special
        ///     deserialization constructor.
        /// </summary>
        /// <param name="info">The information about the serialized instance.</param>
        /// <param name="context">The context information about the serialized instance.</param>
        protected PluginSetup([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key names must match those written in GetObjectData, or deserialization fails to
            // find the values.
            Enabled = info.GetBoolean("Enabled");
            _uriString = info.GetStringNotNull("UriString");
        }

        public static bool operator ==([CanBeNull] PluginSetup left, [CanBeNull] PluginSetup right)
        {
            // Routes to the virtual Equals(object), so two nulls compare equal and a null with a
            // non-null compares unequal.
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] PluginSetup left, [CanBeNull] PluginSetup right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        ///     Specifies whether the plug-in is enabled.
        /// </summary>
        [Category("Loading")]
        [DisplayName("Enabled"), Description("Specifies whether the plug-in is enabled.")]
        [DefaultValue(true)]
        [PropertyBehavior(true)]
        public bool Enabled { get; set; }

        /// <summary>
        ///     A short descriptive name of the plug-in.
        /// </summary>
        [Category("Identification")]
        [DisplayName("Name"), Description("A short descriptive name of the plug-in.")]
        [DefaultValue("")]
        [IsValueEvident(true)]
        public string Name => UriString.Split('/').LastOrDefault() ?? UriString;

        /// <summary>
        ///     The URI of the plug-in.
        /// </summary>
        /// <remarks>
        ///     If the <see cref="UriString">UriString</see> property contains a valid URI string, then the
        ///     getter accessor returns the corresponding <see cref="Uri" /> instance. Otherwise, it returns <c>null</c>.
        /// </remarks>
        [DisplayName("URI"), Description("The URI of the plug-in.")]
        [DesignerSerializationVisibility(
            DesignerSerializationVisibility.Hidden)]
        [IsValueEvident(true)]
        [PropertyBehavior(false)]
        [CanBeNull]
        public Uri Uri
        {
            // Returns null rather than throwing when the stored string is not a valid URI, so any
            // string may be stored.
            get { return UriUtilities.SafeCreate(_uriString); }
            set
            {
                // A null assignment is ignored, keeping the previous string instead of breaking
                // the non-null rule on _uriString.
                if (value != null)
                    _uriString = value.OriginalString;
            }
        }

        /// <summary>
        ///     The URI string of the plug-in.
        /// </summary>
        [Category("Identification")]
        [DisplayName("URI String"), Description("The URI string of the plug-in.")]
        [DefaultValue("")]
        [NotNull]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [DataMember, PropertyBehavior(true)]
        public string UriString
        {
            // The backing field holds the raw text, so Name and Uri are always derived from it and
            // never stored separately.
            get { return _uriString; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _uriString = value;
            }
        }

        /// <summary>
        ///     Determines whether the specified <paramref name="obj">Object</paramref> is equal to the current
        ///     <see cref="PluginSetup">PluginSetup</see>.
        /// </summary>
        /// <param name="obj">The <see cref="Object">Object</see> to compare with the current <see cref="PluginSetup">PluginSetup</see>.</param>
        /// <returns>true if the specified <see cref="Object">Object</see> is equal to the current <see cref="PluginSetup">PluginSetup</see>; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact runtime type, so a subclass instance never equals a base instance
            // even when all values match.
            if (obj.GetType() != GetType()) return false;
            return Equals((PluginSetup) obj);
        }

        /// <summary>
        ///     Serves as a hash function for the property values.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // Enabled is left out of the hash, so setups differing only in Enabled share a
                // hash and still satisfy Equals; unchecked lets the multiply wrap on overflow.
                return base.GetHashCode()*397 ^ _uriString.GetHashCode();
            }
        }

        /// <summary>
        ///     Overridden to provide an application-specific outlook.
        /// </summary>
        public override string ToString()
        {
            // Example: a UriString of "a/b/MyPlugin" that is disabled shows as "MyPlugin
            // (disabled)".
            return Name + (Enabled ? string.Empty : " (disabled)");
        }

        /// <summary>
        ///     Creates a new object that is a deep copy of the current instance.
        /// </summary>
        /// <returns cref="Object">A deep copy of this instance.</returns>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        ///     Populates a <see cref="SerializationInfo"/> instance with the data needed to serialize
        ///     the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [VBScriptCompatible(false)]
        public override void GetObjectData(
            [NotNull] SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // The base data goes in first, in the same order that the deserialization constructor
            // reads it back.
            base.GetObjectData(info, context);

            info.AddValue("Enabled", Enabled);
            // Each key must stay in step with the deserialization constructor and with earlier
            // serialized data.
            info.AddValue("UriString", UriString);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _PluginSetup.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _PluginSetup.StandardName { get => StandardName; set => StandardName = value ?? ""; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _PluginSetup.UriString { get => UriString; set=> UriString = value ?? ""; }

        /// <summary>
        ///     Determines whether the specified <see cref="PluginSetup" /> is equal to the current
        ///     <see cref="PluginSetup" />.
        /// </summary>
        /// <param name="other">
        ///     The <see cref="PluginSetup" /> instance to compare with the current <see cref="PluginSetup" /> instance.
        /// </param>
        protected bool Equals([NotNull] PluginSetup other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // Values are compared in full here, unlike GetHashCode, which leaves out Enabled.
            return base.Equals(other)
                   && UriString == other.UriString
                   && Enabled == other.Enabled;
        }

        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            // Elements are read in document order, so the base elements must come before this
            // type's own.
            base.ReadXmlElement(reader);

            // A missing element falls back to true, which matches the default written out by
            // WriteXmlElement.
            Enabled = reader.ReadElementContentAsBooleanWithDefault("Enabled", XmlNs, true);
            UriString = reader.ReadElementContentAsStringWithDefault("UriString", XmlNs, string.Empty);
        }

        /// <summary>
        ///     Serializes this object into an XML element.
        /// </summary>
        /// <param name="writer">The XML writer to write the element content to.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);

            writer.WriteElementStringAsBooleanWithDefault("Enabled", XmlNs, Enabled, true);
            // The defaults here must match those used in ReadXmlElement, or a value left out on
            // write reads back changed.
            writer.WriteElementStringWithDefault("UriString", XmlNs, UriString, string.Empty);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<PluginSetup>(this);

        [NotNull]
        private PluginSetup DeepClone()
        {
            // The copy constructor copies only the string and flag, both of which can be shared
            // safely between copies; the base standard name is copied here.
            var clone = new PluginSetup(this);
            clone.StandardName = StandardName;
            return clone;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // XmlNs
            Contract.Invariant(!string.IsNullOrEmpty(XmlNs));
        }

        /// <summary>
        /// Designer reset hook for Uri, found by naming convention; it clears the string instead of
        /// assigning null.
        /// </summary>
        private void ResetUri()
        {
            UriString = "";
        }

        /// <summary>
        /// Designer hook, found by naming convention; an empty UriString counts as the default and
        /// is not persisted.
        /// </summary>
        private bool ShouldSerializeUri()
        {
            return !string.IsNullOrEmpty(UriString);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _uriString;

        #region ComTypes

        System.Type _PluginSetup.GetType() { return GetType(); }

        #endregion
    }
}
