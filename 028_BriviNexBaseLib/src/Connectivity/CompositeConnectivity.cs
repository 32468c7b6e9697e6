using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.Connectivity
{
    /// <summary>
    ///     Provides connectivity composed of other (constituent) connectivities.
    /// </summary>
    // This type mimics a collection of <see cref="IConnectivity" /> and a set of Boolean properties
    // named <c>IsIncluded</c> that to a certain extent determine the behavior of the class.
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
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
    [Instances("BriviNex.BaseLibFactory.Connectivity.CompositeConnectivityInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description("Provides connectivity composed of other (constituent) connectivities.")]
    [DisplayName("Composite")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_connectivities")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [ToolboxBitmap(typeof (CompositeConnectivity))]
    [ToolboxItem("BriviNex.BaseLib.Toolbox.ConnectivityBaseToolboxItem, BriviNex.BaseLibVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ProvideProperty("IsIncluded", typeof (IConnectivity))]
    public class CompositeConnectivity : ConnectivityBase, IEnumerable<IConnectivity>, IExtenderProvider, IValueEquatable
    {
        // Constituent lookup goes through this provider. It is created at construction, never
        // reassigned, and the invariant keeps it non-null, so GetService and the enumerators can
        // use it without a null check.
        [NotNull]
        private readonly CompositeServiceProvider _compositeServiceProvider =
            new CompositeServiceProvider(InterfaceCompositorFactory.Instance);

        // Holds the list only while binary deserialization is in progress and is null the rest of
        // the time. OnDeserializedMethod requires it to be non-null when that callback runs.
        [CanBeNull]
        private List<IConnectivity> _deserializingConnectivityList;

        /// <summary>
        ///     Initializes a new instance of the <see cref="CompositeConnectivity" /> class.
        /// </summary>
        public CompositeConnectivity()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="CompositeConnectivity" /> class.
        /// </summary>
        /// <param name="compositeConnectivity">
        ///     The other composite connectivity object used in the copy constructor.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public CompositeConnectivity([NotNull] CompositeConnectivity compositeConnectivity)
            : base(compositeConnectivity)
        {
            // The base copy constructor has already received this argument by the time this check
            // runs, so a null copy source reaches the base constructor first.
            ContractUtils.RequiresNotNull(compositeConnectivity, "compositeConnectivity");
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="CompositeConnectivity" /> class with a container.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public CompositeConnectivity([NotNull] IContainer container)
            : base(container)
        {
            // As with the copy constructor, the base constructor sees the container before this
            // check runs.
            ContractUtils.RequiresNotNull(container, "container");
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="CompositeConnectivity" /> class with
        ///     constituent connectivities specified.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "connectivities")]
        public CompositeConnectivity([NotNull] IEnumerable<IConnectivity> connectivities)
        {
            // No base constructor is named here, so the parameterless base constructor runs first.
            // That constructor calls the virtual Construct before this body executes.
            ContractUtils.RequiresNotNull(connectivities, "connectivities");
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="CompositeConnectivity" /> class with
        ///     serialized data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected CompositeConnectivity([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor has already read from info before this check runs.
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        ///     The constituent connectivities of this composite connectivity.
        /// </summary>
        [Description("The constituent connectivities of this composite connectivity.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Editor("System.ComponentModel.Design.CollectionEditor, System.Design", typeof (System.Drawing.Design.UITypeEditor)
            )]
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Connectivities")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_connectivities")]
        public IEnumerable<IConnectivity> Connectivities
        {
            get
            {
                // Callers may rely on this property never returning null, and ToString and
                // ShouldSerializeConnectivities enumerate it without a check.
                ContractUtils.EnsuresNotNullResult<IEnumerable<IConnectivity>>();
                return default(IEnumerable<IConnectivity>);
            }
            // The private setter rejects null, so ReadXmlElement has to supply an empty list
            // rather than null when the element is absent.
            private set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        /// <summary>
        ///     Adds a connectivity to the list of connectivities that this composite connectivity
        ///     consists of.
        /// </summary>
        /// <param name="connectivity">The connectivity to add.</param>
        /// <returns>
        ///     Boolean value indicating whether the connectivity has been added (<c>true</c>) or not
        ///     (<c>false</c>).
        /// </returns>
        public bool Add([NotNull] IConnectivity connectivity)
        {
            // The bool result reports whether the composite changed. Callers should use it instead
            // of assuming the add took effect.
            ContractUtils.RequiresNotNull(connectivity, "connectivity");
            return default(bool);
        }

        /// <summary>
        ///     Determines whether a connectivity is included in this composite.
        /// </summary>
        /// <param name="connectivity">The connectivity.</param>
        /// <returns>
        ///     Boolean value indicating whether the connectivity is included.
        /// </returns>
        [Category("Composition")]
        [Description("Determines whether a connectivity is included in this composite.")]
        [DefaultValue(false)]
        public bool GetIsIncluded([NotNull] IConnectivity connectivity)
        {
            // IExtenderProvider finds the IsIncluded property declared by ProvideProperty through
            // the Get/Set name pattern. Renaming this method or SetIsIncluded hides the property
            // from the designer.
            ContractUtils.RequiresNotNull(connectivity, "connectivity");
            return default(bool);
        }

        /// <summary>
        ///     Removes a connectivity from the list of connectivities that this composite connectivity
        ///     consists of.
        /// </summary>
        /// <param name="connectivity">The connectivity to remove.</param>
        /// <returns>
        ///     Boolean value indicating whether the connectivity has been removed (<c>true</c>) or not
        ///     (<c>false</c>).
        /// </returns>
        public bool Remove([NotNull] IConnectivity connectivity)
        {
            // The bool result reports whether the composite changed. Callers should use it instead
            // of assuming the removal took effect.
            ContractUtils.RequiresNotNull(connectivity, "connectivity");

            return default(bool);
        }

        /// <summary>
        ///     Specifies whether a connectivity is included in this composite.
        /// </summary>
        /// <param name="connectivity">The connectivity.</param>
        /// <param name="value">
        ///     Boolean value indicating whether the connectivity is included.
        /// </param>
        [Category("Composition")]
        public void SetIsIncluded([NotNull] IConnectivity connectivity, bool value)
        {
            ContractUtils.RequiresNotNull(connectivity, "connectivity");
        }

        /// <summary>
        ///     Returns the <see cref="string" /> representation of this object.
        /// </summary>
        /// <returns>String representation.</returns>
        public override string ToString()
        {
            // Constituents are joined in enumeration order, so two constituents print as "A, B"
            // and an empty composite prints as an empty string.
            return string.Join(", ", Connectivities.Select(connectivity => connectivity.ToString()).ToArray());
        }


        /// <summary>
        ///     Clone this object.
        /// </summary>
        /// <returns>
        ///     Copy of this object.
        /// </returns>
        public override object Clone()
        {
            // This hides the base Clone result, so callers always get a copy of the composite type
            // rather than a plain ConnectivityBase.
            return DeepClone();
        }

        /// <summary>
        ///     Gets the service object of the specified type.
        /// </summary>
        /// <param name="serviceType">An object that specifies the type of service object to get.</param>
        /// <returns>
        ///     A service object of type <paramref name="serviceType" />. -or- null if there is no
        ///     service object of type <paramref name="serviceType" />.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///     <paramref name="serviceType" /> is null.
        /// </exception>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override object GetService(Type serviceType)
        {
            NoContract.RequiresNotNull(serviceType, "serviceType");
            {
                // Services from the constituents are tried first. The inherited lookup is reached
                // only when the composite provider returns null, so a constituent service
                // overrides one of the same type from the base.
                object iface = ((IServiceProvider) _compositeServiceProvider).GetService(serviceType);
                return (iface ?? base.GetService(serviceType));
            }
        }

        /// <summary>
        ///     Retrieves an object that can iterate over the elements in the collection.
        /// </summary>
        /// <returns>An enumerator for the collection.</returns>
        public IEnumerator GetEnumerator()
        {
            // The non-generic and generic enumerators both walk the composite provider, so they
            // always yield the same sequence.
            return ((IEnumerable) _compositeServiceProvider).GetEnumerator();
        }

        /// <summary>
        ///     Retrieves an object that can iterate over the elements in the collection.
        /// </summary>
        /// <returns>An enumerator for the collection.</returns>
        IEnumerator<IConnectivity> IEnumerable<IConnectivity>.GetEnumerator()
        {
            // Cast throws InvalidCastException while enumerating if the provider yields an element
            // that is not an IConnectivity.
            return ((IEnumerable) _compositeServiceProvider).Cast<IConnectivity>().GetEnumerator();
        }

        /// <summary>
        ///     Gets a value indicating whether the specified extendee object can be extended with the
        ///     provided properties.
        /// </summary>
        /// <param name="extendee">Object to check.</param>
        /// <returns>True if this object can be extended with provided properties.</returns>
        /// <exception cref="ArgumentException">Extendee is of inappropriate type.</exception>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public bool CanExtend([NotNull] object extendee)
        {
            // A null extendee throws here instead of simply returning false.
            PublicNoContract.RequiresNotNull(extendee, "extendee");

            // Only connectivities get the IsIncluded property.
            bool result = extendee is IConnectivity;
            // The composite itself is excluded so that it never shows an IsIncluded property for
            // itself. The comparison is on object operands, so it is reference identity.
            result &= ! (extendee == this);
            return result;
        }

        /// <summary>
        ///     Populates a <see cref="SerializationInfo" /> object with the data needed to serialize this object.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        [SecurityCritical] // because of LinkDemand
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            // The entry name ConnectivityList is the same name that ReadXmlElement and
            // WriteXmlElement use for the XML element.
            info.AddValue("ConnectivityList", (IList<IConnectivity>) Connectivities);
        }

        /// <summary>
        ///     Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="other">Another object to compare to.</param>
        /// <returns>True if <paramref name="other" /> and this instance are equal; otherwise, false</returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public bool ValueEquals(object other)
        {
            // The checks run in order: null, then the same reference, then the exact runtime type.
            // Because the type check is exact, a derived instance never equals a base instance,
            // and the cast below cannot fail.
            if (other == null)
            {
                return false;
            }
            if (this == other)
            {
                return true;
            }
            if (other.GetType() != GetType())
            {
                return false;
            }
            return ValueEquals((CompositeConnectivity) other);
        }

        /// <summary>
        ///     Reads the custom element.
        /// </summary>
        /// <param name="reader">The reader.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base content is read first, so the element order has to match the order
            // WriteXmlElement writes in.
            base.ReadXmlElement(reader);
            {
                // When the element is missing, an empty list is assigned. This round-trips with
                // WriteXmlElement, which omits the element for an empty composite.
                Connectivities = reader.DeserializeWithDefault(
                    "ConnectivityList", XmlNs, new List<IConnectivity>());
            }
        }

        /// <summary>
        ///     Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="other">Another object to compare to.</param>
        /// <returns>True if <paramref name="other" /> and this instance are equal; otherwise, false</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        protected bool ValueEquals([NotNull] CompositeConnectivity other)
        {
            // Callers go through ValueEquals(object), which has already ruled out null, the same
            // reference and a different runtime type.
            ContractUtils.RequiresNotNull(other, "other");
            return default(bool);
        }

        /// <summary>
        ///     Writes the XML element.
        /// </summary>
        /// <param name="writer">The writer.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Base content is written before ConnectivityList, and ReadXmlElement relies on that
            // order.
            base.WriteXmlElement(writer);
            {
                // An empty composite writes no ConnectivityList element.
                if (ShouldSerializeConnectivities())
                    writer.Serialize("ConnectivityList", XmlNs, ConnectivityList);
            }
        }

        [NotNull]
        private List<IConnectivity> ConnectivityList
        {
            get
            {
                // WriteXmlElement passes this value to the serializer without a null check.
                ContractUtils.EnsuresNotNullResult<List<IConnectivity>>();
                return default(List<IConnectivity>);
            }
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                // The same namespace has to be used for reading and for writing, otherwise
                // ReadXmlElement falls back to the empty default.
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private CompositeConnectivity DeepClone()
        {
            // Clone returns this result directly, so it must never be null.
            ContractUtils.EnsuresNotNullResult<CompositeConnectivity>();
            return default(CompositeConnectivity);
        }

        private bool HasConnectivity([NotNull] IConnectivity connectivity)
        {
            // Membership test for a single constituent. Null is rejected rather than treated as
            // not present.
            ContractUtils.RequiresNotNull(connectivity, "connectivity");
            return default(bool);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // This holds for every instance, including ones created through the serialization
            // constructor, because field initializers run for that constructor too.
            Contract.Invariant(_compositeServiceProvider != null);
        }

        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            // This runs after the whole object graph has been deserialized, which is when the
            // constituents held in the temporary list are complete.
            Contract.Requires(_deserializingConnectivityList != null);
        }

        /// <summary>
        ///     Return true if the value of the Connectivities property should be serialized.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Connectivities")
        ]
        private bool ShouldSerializeConnectivities()
        {
            // Designer serialization calls this through the ShouldSerialize naming pattern. It
            // returns false for an empty composite, so nothing is persisted in that case.
            return Connectivities.Any();
        }
    }
}
