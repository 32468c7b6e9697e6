/*
 * Describes an event to hook by three values: a source component, which may be an object proxy, a
 * path to the event member on it, and an optional extender event provider. These three fields
 * drive GetHashCode, ToString, binary serialization and XML reading and writing. Property setters
 * raise change notifications through OnPropertyChanged. The SourceComponent setter also moves a
 * PropertyChanged subscription from the old proxy to the new one, and may fill an empty path with
 * the type's default member path. SourceObject unwraps a proxy so that callers see the real
 * object.
 */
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
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Referencing.Internal;
using BriviNex.BaseLib.Design;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Epathing;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.UI.EventHandling;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.ComponentModel.Referencing
{
    // Serializable works together with the private serialization constructor and GetObjectData for
    // binary serialization, while ReadXmlElement and WriteXmlElement handle XML; the TypeConverter
    // attribute routes design-time conversion to EventSourceConverter.
    [Serializable]
	[CLSCompliant(true)]
    [ComVisible(false)]
    [InheritTesters(false)]
    [Designable]
    [Instances("BriviNex.BaseLibFactory.ComponentModel.EventSourceInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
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
    [TypeConverter(typeof(EventSourceConverter))]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public sealed partial class EventSource : Info, INotifyPropertyChanged
    {
        /// <summary>
        /// Chains with a null component, DefaultSourcePath and no extender provider.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EventSource() : this((IComponent)null, DefaultSourcePath, null)
        {
        }

        /// <summary>
        /// Only the path is required; a null component or provider is accepted and checked later by
        /// IsConfigured and IsNull.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EventSource([CanBeNull] IComponent sourceComponent, [JetBrains.Annotations.NotNull] string sourcePath, [CanBeNull] IExtenderEventProvider extenderEventProvider)
        {
            // Source component can be null

            ContractUtils.RequiresNotNull(sourcePath, "sourcePath");
            // Extender event provider can be null
        }

        /// <summary>
        /// Copies the three defining values by reference through the main constructor; the
        /// component and provider objects themselves are shared, not duplicated.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EventSource([JetBrains.Annotations.NotNull] EventSource eventSource)
            : this(eventSource.SourceComponent, eventSource.SourcePath, eventSource.ExtenderEventProvider)
        {
            ContractUtils.RequiresNotNull(eventSource, "eventSource");
            Contract.Requires<ArgumentException>(eventSource.SourcePath != null, "Source path must not be null.");
        }

        /// <summary>
        /// Static object.Equals returns true for two nulls and false when only one side is null,
        /// and otherwise calls the overridden Equals, so both operators need no null handling of
        /// their own.
        /// </summary>
        public static bool operator ==([CanBeNull] EventSource left, [CanBeNull] EventSource right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=([CanBeNull] EventSource left, [CanBeNull] EventSource right)
        {
            // The exact negation of ==, so the two operators can never both be true.
            return (!object.Equals(left, right));
        }

        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "component")]
        public static string GetDefaultMemberPath([JetBrains.Annotations.NotNull] Type type, [CanBeNull] object component)
        {
            ContractUtils.RequiresNotNull(type, "type");

            return null;
        }

        #region class-specific members

        #region Serialization Constructor

        /// <summary>
        /// Counterpart of GetObjectData, which writes the base data first and then the
        /// SourceComponent, ExtenderEventProvider and SourcePath entries.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private EventSource([JetBrains.Annotations.NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");

        }
        #endregion

        public const string DefaultSourceMember = "";
        /// <summary>
        /// Used as the designer default, as the fallback for the XML read and write helpers, and as
        /// the comparison value in ShouldSerializeSourcePathElements.
        /// </summary>
        public const string DefaultSourcePath = "";

		/// <summary>
		/// Backing field of ExtenderEventProvider; also mixed into GetHashCode.
		/// </summary>
		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IExtenderEventProvider _extenderEventProvider;

        /// <summary>
        /// Write this only through the SourceComponent setter: that setter runs
        /// SourceComponentChanged before and after the write, and a direct assignment would leave
        /// the handler attached to the old proxy.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IComponent _sourceComponent;

        /// <summary>
        /// Must stay non-null: the invariant requires it, and GetHashCode calls GetHashCode on it
        /// without a null check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private string _sourcePath = DefaultSourcePath;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string[] _sourcePathElements;

		[JetBrains.Annotations.NotNull]
	    private readonly object _serialize = new object();

        /// <summary>
        /// The serialization constructor is an ordinary constructor and runs field initializers, so
        /// after deserialization this is a new empty dictionary; GetObjectData never writes it.
        /// </summary>
        [field: NonSerialized]
        [JetBrains.Annotations.NotNull]
		private readonly Dictionary<Delegate, Delegate> _typedDelegateDictionary = new Dictionary<Delegate, Delegate>();

        #region Event Handling

        /// <summary>
        ///   Occurs when a property value changes.
        /// </summary>
        [field: NonSerialized]
        [Browsable(false)]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Private and Internal Methods

        /// <summary>
        /// Besides the three arguments, the delegate must carry a target method; that last check
        /// reads a property of the delegate and uses a resource message.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private void AddHandler([JetBrains.Annotations.NotNull] object sourceObject, [JetBrains.Annotations.NotNull] ElementPathSegment sourceSegment,
            [JetBrains.Annotations.NotNull] Delegate del)
        {
            ContractUtils.RequiresNotNull(sourceObject, "sourceObject");
            ContractUtils.RequiresNotNull(sourceSegment, "sourceSegment");
            ContractUtils.RequiresNotNull(del, "del");
            ContractUtils.RequiresNotNullState(del.Method, Resource1.EventSource_AddHandler_DelegateMethod_Null);
        }

        [JetBrains.Annotations.NotNull]
        private EventSource DeepClone()
        {
            // Clone returns this result directly, so the contract promises Clone's callers a
            // non-null copy.
            ContractUtils.EnsuresNotNullResult<EventSource>();

            return null;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool Equals([JetBrains.Annotations.NotNull] EventSource other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            return false;
        }

        /// <summary>
        /// The setter calls this with before set to true while the old component is still in the
        /// field, and with false after the new one is stored, so the handler is detached from the
        /// old proxy and attached to the new one.
        /// </summary>
        private void SourceComponentChanged(bool before)
        {
#pragma warning disable 618 // intentionally using obsolete code
            // The double cast means only a component that is both an IObjectProxy and
            // INotifyPropertyChanged is watched; a plain component that implements
            // INotifyPropertyChanged gets no subscription.
            INotifyPropertyChanged sourceComponentNotifyPropertyChanged = (this._sourceComponent as IObjectProxy) as INotifyPropertyChanged;
#pragma warning restore 618
            if (sourceComponentNotifyPropertyChanged != null)
            {
                if (before)
                {
                    sourceComponentNotifyPropertyChanged.PropertyChanged -= ObjectProxyWithNotifyPropertyChanged_PropertyChanged;
                }
                else
                {
                    sourceComponentNotifyPropertyChanged.PropertyChanged += ObjectProxyWithNotifyPropertyChanged_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Receives PropertyChanged from the proxy subscribed in SourceComponentChanged; it stays
        /// attached until the component is replaced.
        /// </summary>
        private void ObjectProxyWithNotifyPropertyChanged_PropertyChanged([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] PropertyChangedEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        // ReSharper disable UnusedMember.Local
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(this._serialize != null);
            System.Diagnostics.Contracts.Contract.Invariant(this._sourcePath != null);
            System.Diagnostics.Contracts.Contract.Invariant(this._typedDelegateDictionary != null);
            // A known ObjectType requires a resolved SourceObject; when there is no object,
            // ObjectType must be null.
            System.Diagnostics.Contracts.Contract.Invariant((this.ObjectType == null) || (this.SourceObject != null));
        }
        // ReSharper restore UnusedMember.Local

        #endregion

        #region Public Members

        private void OnPropertyChanged([JetBrains.Annotations.NotNull] string propertyName)
        {
            // Callers pass property names as string literals, so these must match the actual
            // property names for listeners to react.
            ContractUtils.RequiresNotNull(propertyName, "propertyName");
        }

        /// <summary>
        /// Counterpart of AddHandler with the same three required arguments.
        /// </summary>
        private void RemoveHandler([JetBrains.Annotations.NotNull] object sourceObject, [JetBrains.Annotations.NotNull] ElementPathSegment sourceSegment,
            [JetBrains.Annotations.NotNull] Delegate del)
        {
            ContractUtils.RequiresNotNull(sourceObject, "sourceObject");
            ContractUtils.RequiresNotNull(sourceSegment, "sourceSegment");
            ContractUtils.RequiresNotNull(del, "del");
        }

        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        private bool ShouldSerializeSourcePathElements()
        {
            // Follows the ShouldSerialize naming pattern for SourcePathElements: the elements are
            // written only when the path differs from DefaultSourcePath.
            return this.SourcePath != EventSource.DefaultSourcePath;
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///   Extender event provider that can extend the source component with additional events. Null if not used.
        /// </summary>
        /// <seealso cref="SourceComponent"/>
        [CanBeNull]
        [DefaultValue((string)null)]
        [Browsable(false)]
        [Description("The extender event provider that enhances the source component with the event.")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(AutoExtensibleComponentReferenceConverter<IExtenderEventProvider>))]
        public IExtenderEventProvider ExtenderEventProvider
        {
            get
            {
                return _extenderEventProvider;
            }
            set
            {
                var oldValue = this._extenderEventProvider;
                this._extenderEventProvider = value;
                // Reference comparison: assigning a distinct but equal provider still raises the
                // notification, while assigning the same instance again does not.
                if (!ReferenceEquals(this._extenderEventProvider, oldValue))
                {
                    OnPropertyChanged("ExtenderEventProvider");
                }
            }
        }

        [Browsable(false)]
        [Category("Classification")]
        [DefaultValue(false)]
        public bool IsConfigured
        {
            // Needs both a resolved object and a non-empty path; the extender provider plays no
            // part here.
            get { return (this.SourceObject != null) && (!this.SourcePath.IsEmpty()); }
        }

        [Browsable(false)]
        [Category("Classification")]
        [DefaultValue(true)]
        public bool IsNull
        {
            // Not the opposite of IsConfigured. For example, a provider set with no component and
            // an empty path is neither configured nor null.
            get { return (this.SourceObject == null) && (this.ExtenderEventProvider == null) && (this.SourcePath.IsEmpty()); }
        }

        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue((string)null)]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
		[TypeConverter(typeof(AutoExtensibleComponentReferenceConverter<IComponent>))]
        [Description("The component that is the source of the event.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public IComponent SourceComponent
        {
            get { return this._sourceComponent; }
            set
            {
                // Assigning the same instance does nothing: no resubscription, no notifications
                // and no path defaulting.
                if (!ReferenceEquals(this._sourceComponent, value))
                {
                    SourceComponentChanged(true);
                    this._sourceComponent = value;
                    SourceComponentChanged(false);

                    OnPropertyChanged("SourceComponent");
                    // SourceObject is derived from SourceComponent, so its listeners are told as
                    // well.
                    OnPropertyChanged("SourceObject");

                    // Attempt to set a default source path if it is empty
                    // The source component must be present
                    // The source path must be empty
                    // If extender event provider is empty, the new source component must have a valid default source path member
                    if ((_sourceComponent != null) && string.IsNullOrEmpty(_sourcePath))
                    {
                        if (this.ExtenderEventProvider != null)
                        {
                            // Both notifications have already fired; this return only skips the
                            // path defaulting when a provider is present.
                            return;
                        }
                        Type type = this.ObjectType;
                        if (type != null)
                        {
                            string defaultSourceMember = EventSource.GetDefaultMemberPath(type, this.SourceObject);
                            if (defaultSourceMember != null)
                            {
                                // Assigns through the property rather than the field, so the
                                // setter's null check applies. Trace: component changes from null
                                // to C, the path is empty and there is no provider, so a non-null
                                // default member path for C's ObjectType becomes the path.
                                SourcePath = defaultSourceMember;
                            }
                        }
                    }
                }
            }
        }

        [Browsable(false)]
        [Category("[Advanced]")]
        [DefaultValue(DefaultSourcePath)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The source element (optionally with a type specifier), i.e. the last element of the source path.")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public string SourceElement
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return null;
            }
            set
            {
                // Null is rejected, as the InvalidValue attribute on the property declares.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        [DefaultValue(DefaultSourceMember)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Name of the event on the source component. An empty string if the source path has more than one element.")]
        [Editor("BriviNex.BaseLib.Design.MemberNameEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        [XmlIgnore]
        public string SourceMember
        {
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                // A value that IsEmpty reports as empty bypasses the name check; any other value
                // must pass ElementPath.IsValidMemberName.
                Contract.Requires<ArgumentException>(value.IsEmpty() || ElementPath.IsValidMemberName(value), "Source member name is not valid.");
            }
        }

        [CanBeNull]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SourceObject
        {
            get
            {
#pragma warning disable 618 // intentionally using obsolete code
                IObjectProxy objectProxy = this.SourceComponent as IObjectProxy;
#pragma warning restore 618
                // A proxy is unwrapped to its ProxiedObject; any other component is returned as it
                // is, and a null component gives null.
                return objectProxy != null ? objectProxy.ProxiedObject : this.SourceComponent;
            }
        }

        [DefaultValue(DefaultSourcePath)]
        [Description("Path to a member (event) on the source component.")]
        [Editor("BriviNex.BaseLib.Design.MemberPathEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        public string SourcePath
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return null;
            }
            set
            {
                // Null is rejected, as the InvalidValue attribute declares; XML reading and
                // SourceTypeName both assign through this setter.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        [Browsable(false)]
        [CanBeNull]
        [Category("[Advanced]")]
        [DefaultValue((string)null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The name of the source type (optional).")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [XmlIgnore]
        public string SourceTypeName
        {
            // Has no storage of its own: reading parses SourceElement, and writing rebuilds the
            // whole SourcePath from SourcePathElements with the new type name, so it always tracks
            // the path.
            get { return ElementPath.GetTypeName(SourceElement); }
            set { this.SourcePath = ElementPath.PathSetTypeName(SourcePathElements, value); }
        }
        #endregion

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void Link(bool doLink, [JetBrains.Annotations.NotNull] EventHandler eventHandler)
        {
            ContractUtils.RequiresNotNull(eventHandler, "eventHandler");
            // The handler must be bound to a method as well as be non-null.
            Contract.Requires<ArgumentException>(eventHandler.Method != null, "Event handler method must not be null when linking an event source.");
        }

        public override string ToString()
        {
            string objectStr = null;
            if (this.SourceObject != null)
            {
                objectStr = this.SourceObject.ToString();
            }
            string result = "";
            // The braced object part is written only when there is object text or a path. Example:
            // object "button1" with path "Click" gives "{button1}.Click".
            if (!string.IsNullOrEmpty(objectStr) || !string.IsNullOrEmpty(this.SourcePath))
            {
                result = string.Format(CultureInfo.CurrentCulture, "{{{0}}}.{1}", objectStr, this.SourcePath);
            }
            if (this.ExtenderEventProvider != null)
            {
                IComponent eventProviderAsComponent = this.ExtenderEventProvider as IComponent;
                // Doubled braces are literal braces. Continuing the example, a provider component
                // whose text is "ext" gives "{button1}.Click on {ext}", and a provider that is not
                // an IComponent shows "?" instead; with no object and no path the text starts with
                // " on".
                result = string.Format(CultureInfo.CurrentCulture, "{0} on {{{1}}}", result, eventProviderAsComponent == null ? "?" : eventProviderAsComponent.ToString());
            }
            return result;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type comparison; because the class is sealed, this matches an is check.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((EventSource) obj);
        }

        public override int GetHashCode()
        {
            // Unchecked lets the multiply wrap on overflow. Trace: with a null component and a
            // null provider the first two steps give 0, and 0 times 397 XOR the path's hash leaves
            // the path's hash. The hash follows mutable fields, so changing them while the
            // instance is a dictionary key strands the entry.
            unchecked
            {
                int result = (_sourceComponent != null ? _sourceComponent.GetHashCode() : 0);
                result = (result*397) ^ (_extenderEventProvider != null ? _extenderEventProvider.GetHashCode() : 0);
                result = (result*397) ^ (_sourcePath.GetHashCode());
                return result;
            }
        }

        public override object Clone()
        {
            // Routes through DeepClone, so the copy has the same three values as this instance.
            return this.DeepClone();
        }

        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([JetBrains.Annotations.NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // Base data is written first, then the three values under fixed keys; the component
            // and provider go in as objects, so the formatter serializes them as part of the
            // object graph.
            base.GetObjectData(info, context);

            info.AddValue("SourceComponent", SourceComponent);
            info.AddValue("ExtenderEventProvider", this.ExtenderEventProvider);
            info.AddValue("SourcePath", this.SourcePath);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);

            // The order matters: setting the component first may make its setter fill an empty
            // path with a default, and the SourcePath read last then replaces it with the stored
            // value, or with DefaultSourcePath when the element is absent.
            SourceComponent = reader.DeserializeIfPresent<IComponent>("SourceComponent", XmlNs);
            ExtenderEventProvider = reader.DeserializeIfPresent<IExtenderEventProvider>("ExtenderEventProvider", XmlNs);
            this.SourcePath = reader.ReadElementContentAsStringWithDefault("SourcePath", XmlNs, DefaultSourcePath);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // Writes the same three elements in the order ReadXmlElement reads them; null
            // component and provider values are left out, and the reader treats them as absent.
            writer.SerializeIfNotNull("SourceComponent", XmlNs, this.SourceComponent);
            writer.SerializeIfNotNull("ExtenderEventProvider", XmlNs, this.ExtenderEventProvider);
            writer.WriteElementStringWithDefault("SourcePath", XmlNs, this.SourcePath, DefaultSourcePath);
        }

        /// <summary>
        /// Namespace used for all three elements in both ReadXmlElement and WriteXmlElement; both
        /// sides must see the same value for written XML to read back.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return default(string);
            }
        }

        #endregion
    }
}
