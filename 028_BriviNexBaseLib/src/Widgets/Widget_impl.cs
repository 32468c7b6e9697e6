using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Widgets
{
    /// <summary>
    /// A portable component.
    /// </summary>
    [TestOption("UnequalTest", false)] // No inequality testing; difficult to test inequality reliably.
    [Guid("0E31D997-1975-4F28-BC3C-219C86B09D1D")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._Widget))]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Serializable]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Designable]
    [Instances("BriviNex.BaseLibFactory.Widgets.WidgetInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description("A portable component.")]
    [ToolboxItem(false)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class Widget : Component, ComTypes._Widget, ICloneable, ILicensingContextHolder, ISerializable, IXmlSerializable, IValueEquatable, IWidget
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private LicensingContext _licensingContext = new LicensingContext();

        /// <summary>
        /// Initializes a new instance of this class with the specified container.
        /// </summary>
        /// <param name="container">A container of the new instance.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public Widget([NotNull] IContainer container)
        {
            ContractUtils.RequiresNotNull(container, "container");
            // nothing here at the moment...
        }

        /// <summary>
        /// Initializes a new instance of this class by using <paramref name="widget"/> as the source.
        /// </summary>
        /// <param name="widget">Widget to use as the source.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public Widget([NotNull] Widget widget)
        {
            ContractUtils.RequiresNotNull(widget, "widget");
            CustomReference = widget.CustomReference;
        }

        /// <summary>
        /// Initializes a new instance of this class from serialized data.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected Widget([NotNull] SerializationInfo info, StreamingContext context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            CustomReference = info.GetString("CustomReference");
        }

        /// <summary>
        /// Converts this object to a human-readable string.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // The runtime type name is returned, so a derived instance prints "NotifyingWidget"
            // without its own override.
            return GetType().Name;
        }

        string ComTypes._Widget.DisplayString
        {
            get { return ToString(); }
        }

        string ComTypes._Widget.CustomReference
        {
            get { return CustomReference; }
            // COM clients may pass null. It is stored as an empty string because the property
            // declares null invalid and "" as its default.
            set { CustomReference = value ?? ""; }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        object ComTypes._Widget.Clone()
        {
            // COM clients and Clone both go through the same DeepClone, so they return equivalent
            // copies.
            return DeepClone();
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>A clone of this instance.</returns>
        public virtual object Clone()
        {
            return DeepClone();
        }

        Type ComTypes._Widget.GetType()
        {
            return GetType();
        }

        /// <summary>
        /// Provides access to the component's licensing context.
        /// </summary>
        [InvalidValue(null, typeof (ArgumentNullException))]
        LicensingContext ILicensingContextHolder.Context
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<LicensingContext>();
                return null;
            }
            set
            {
                // Assigning the context already held returns early, so OnContextTypesChanged runs
                // only when the context really changes.
                if (value == _licensingContext)
                {
                    return;
                }
                // Null must not be assigned: the class invariant requires a non-null context, and
                // the property declares null invalid with ArgumentNullException.
                _licensingContext = value;
                // Derived classes are told after the new context is stored, so they can query
                // NeedsLicenseFor against it.
                OnContextTypesChanged();
            }
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The streaming context for this serialization operation.</param>
        [SecurityCritical]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility",
            MessageId = "#1")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility",
            MessageId = "#0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            // The key "CustomReference" is used by this class; derived classes adding values must
            // use other keys.
            info.AddValue("CustomReference", CustomReference);
        }

        /// <summary>
        /// Returns the XML schema.
        /// </summary>
        /// <returns>The XML schema.</returns>
        public virtual XmlSchema GetSchema()
        {
            // Returning null is the usual IXmlSerializable pattern; no inline schema is offered.
            return null;
        }

        /// <summary>
        /// Reads the object state from the specified XML reader.
        /// </summary>
        /// <param name="reader">The XML reader.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public virtual void ReadXml(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");
            // Skips whitespace, comments and the declaration so the element start is current.
            reader.MoveToContent();
            // IsEmptyElement must be read before ReadStartElement moves past the element. An empty
            // element such as <Widget/> has no end tag, so ReadEndElement would throw.
            bool wasEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!wasEmpty)
            {
                ReadXmlElement(reader);
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Writes the object state to the specified XML writer.
        /// </summary>
        /// <param name="writer">The XML writer.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public virtual void WriteXml(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");
            // Only the contents are written. The serializer has already written the wrapping
            // element, which ReadXml consumes itself.
            WriteXmlElement(writer);
        }

        /// <summary>
        /// For internal library use only.
        /// </summary>
        /// <param name="other">For internal library use only.</param>
        /// <returns>For internal library use only.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public bool ValueEquals(object other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // ReSharper disable once PossibleNullReferenceException
            if (other.GetType() != GetType())
            {
                return false;
            }
            // The cast cannot fail because the exact runtime type matched above.
            return ValueEquals((Widget) other);
        }


        #region 'Yet to be categorized'

        [Browsable(false)]
        [Category("[Advanced]")]
        [DefaultValue("")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Description("Can be used to distinguish otherwise equal widgets.")]
        public string CustomReference { get; set; } = "";

        #endregion

        #region 'Yet to be categorized'

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// For internal library use only.
        /// </summary>
        /// <param name="service">For internal library use only.</param>
        /// <returns>For internal library use only.</returns>
        protected override object GetService(Type service)
        {
            NoContract.RequiresNotNull(service, "service");
            // This object's own services win. A null result falls through to the base lookup
            // through the site.
            object result = InternalGetService(service);
            if (result != null)
            {
                return result;
            }
            return base.GetService(service);
        }

        /// <summary>
        /// For internal library use only.
        /// </summary>
        /// <param name="typeName">For internal library use only.</param>
        /// <returns>For internal library use only.</returns>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool NeedsLicenseFor([NotNull] string typeName)
        {
            // Matches by simple Name only, ignoring namespace and assembly. For example, "Widget"
            // matches any listed type named Widget.
            return _licensingContext.ContextTypes.Any(type => type.Name == typeName);
        }

        /// <summary>
        /// For internal library use only.
        /// </summary>
        /// <param name="type">For internal library use only.</param>
        /// <returns>For internal library use only.</returns>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool NeedsLicenseFor([NotNull] Type type)
        {
            // Matches by exact Type identity. A derived type does not match its listed base.
            return _licensingContext.ContextTypes.Contains(type);
        }

        /// <summary>
        /// For internal library use only.
        /// </summary>
        protected virtual void OnContextTypesChanged()
        {
        }

        /// <summary>
        /// Reads the element data for this object from an XML representation.
        /// </summary>
        /// <param name="reader">XML reader to read from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected virtual void ReadXmlElement([NotNull] XmlReader reader)
        {
            ContractUtils.RequiresNotNull(reader, "reader");
            // empty...
        }

        /// <summary>
        /// For internal library use only.
        /// </summary>
        /// <param name="other">For internal library use only.</param>
        /// <returns>For internal library use only.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool ValueEquals([NotNull] Widget other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            return false;
        }

        /// <summary>
        /// Writes XML representation of the element-specific data to the specified XML writer.
        /// </summary>
        /// <param name="writer">XML writer to write into.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected virtual void WriteXmlElement([NotNull] XmlWriter writer)
        {
            ContractUtils.RequiresNotNull(writer, "writer");
        }

        #endregion

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private Widget DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<Widget>();
            return null;
        }

        [CanBeNull]
        private object InternalGetService([NotNull] Type serviceType)
        {
            ContractUtils.RequiresNotNull(serviceType, "serviceType");
            return null;
        }

        [ContractInvariantMethod]
        [JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
            // The licensing context is never null after construction or assignment. Code Contracts
            // checks this after each public member.
            Contract.Invariant(_licensingContext != null);
        }
    }
}
