/*
 * Combines several IConnectivity objects into one connectivity whose members are stored only in a
 * CompositeServiceProvider. Every way of filling the set goes through the private Connectivities
 * setter or Add: the copy and enumerable constructors, XML reading and binary deserialization.
 * Service requests go to the members through that provider first and fall back to the base class
 * only when it returns null. The "IsIncluded" extender property lets designer tooling switch
 * membership on or off per connectivity. Binary deserialization runs in two phases: the
 * constructor stores the list, and the OnDeserialized callback adds the members once the graph is
 * complete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Connectivity
{
    #region Class CompositeConnectivity
    /// <summary>
    /// Provides connectivity composed of other (constituent) connectivities.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Description("Provides connectivity composed of other (constituent) connectivities.")]
    [DisplayName("Composite")]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances("BriviNex.BaseLibFactory.Connectivity.CompositeConnectivityInstances, BriviNex.BaseLibFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ProvideProperty("IsIncluded", typeof(IConnectivity))]
    [ToolboxBitmap(typeof(CompositeConnectivity))]
    public class CompositeConnectivity : ConnectivityBase, INonNullEnumerable<IConnectivity>, IExtenderProvider,
        IValueEquatable
    {
        #region Constructors and destructor

        /// <summary>
        /// Public constructor.
        /// </summary>
        public CompositeConnectivity()
        {
        }

        #region Copy and clone constructors and methods

        /// <summary>
        /// Deep-copy ("clone") constructor.
        /// </summary>
        public CompositeConnectivity([NotNull] CompositeConnectivity compositeConnectivity) :
            base(Always.PassThroughNonNull(compositeConnectivity, nameof(compositeConnectivity)))
        {
            // The setter clears this instance's provider and re-adds each member of the source;
            // this constructor does not clone the members.
            Connectivities = compositeConnectivity.Connectivities;
        }

        /// <summary>
        /// Component constructor.
        /// </summary>
        public CompositeConnectivity([NotNull] IContainer container)
            : base(Always.PassThroughNonNull(container, nameof(container)))
        {
        }

        /// <summary>
        /// Enumerable constructor.
        /// </summary>
        public CompositeConnectivity([NotNull] IEnumerable<IConnectivity> connectivities)
        {
            // Checked before the setter enumerates, so a null argument fails with its own name
            // instead of failing inside the foreach.
            Always.RequiresNotNull(connectivities, nameof(connectivities));

            Connectivities = connectivities;
        }

        #endregion

        #region XML and object serialization support

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        protected CompositeConnectivity([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Objects in the graph may still be incomplete while this constructor runs, so the
            // members are only stored here and are added in OnDeserializedMethod.
            _deserializingConnectivityList = info.GetObjectNotNull<List<IConnectivity>>("ConnectivityList");
        }

        // Runs after the whole object graph has been deserialized, when it is safe to hand the
        // members to the provider.
        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            foreach (var @connectivity in _deserializingConnectivityList)
            {
                Add(connectivity);
            }
            // The field is non-null only between the deserialization constructor and this
            // callback.
            _deserializingConnectivityList = null;
        }

        /// <inheritdoc/>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // The cast holds because Connectivities returns the List built by ConnectivityList;
            // the key must match the one read by the deserialization constructor.
            info.AddValue("ConnectivityList", (IList<IConnectivity>) Connectivities);
        }

        #endregion

        #region Value equality and comparison

        /// <inheritdoc/>
        public bool ValueEquals(object other)
        {
            // Checks run in order from cheapest to most specific.
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // The runtime types must match exactly, so an instance of a derived type never equals
            // a plain CompositeConnectivity.
            if (other.GetType() != GetType())
                return false;
            // The cast cannot fail because the types were just found equal.
            return ValueEquals((CompositeConnectivity) other);
        }

        #endregion

        #endregion

        #region Private fields

        // Holds the deserialized members only until OnDeserializedMethod adds them.
        [CanBeNull, ElementsNotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2235:MarkAllNonSerializableFields",
            Justification = "Serializable")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<IConnectivity> _deserializingConnectivityList;
        
        // Each instance gets its own provider; it is the single store of members and also answers
        // GetService.
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2235:MarkAllNonSerializableFields",
            Justification = "Serializable")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly CompositeServiceProvider _compositeServiceProvider =
            new CompositeServiceProvider(AttributeBasedInterfaceCompositorFactory.Instance);

        #endregion

        #region Public and overridden methods

        /// <summary>
        /// Adds the specified connectivity to this composite.
        /// </summary>
        /// <param name="connectivity">Connectivity to be added.</param>
        /// <returns>True if the connectivity was added; false if it was already present.</returns>
        public bool Add([NotNull] IConnectivity connectivity)
        {
            Always.RequiresNotNull(connectivity, nameof(connectivity));

            // The result comes straight from the provider.
            return (_compositeServiceProvider.Add(connectivity));
        }

        /// <summary>
        /// Determines whether this object is component "IsIncluded" for given arguments.
        /// </summary>
        /// <returns>True if the property owner is included.</returns>
        [Category("Composition")]
        [Description("Determines whether a connectivity is included in this composite.")]
        [DefaultValue(false)]
        public bool GetIsIncluded([NotNull] IConnectivity connectivity)
        {
            Always.RequiresNotNull(connectivity, nameof(connectivity));

            // Membership is tested by reference, so a distinct connectivity that is value-equal to
            // a member counts as not included.
            return HasConnectivity(connectivity);
        }

        /// <summary>
        /// Removes the specified connectivity. Does nothing if the connectivity is not included.
        /// </summary>
        /// <param name="connectivity">Connectivity to be removed.</param>
        /// <returns>True if the connectivity was removed; false if it was not included.</returns>
        public bool Remove([NotNull] IConnectivity connectivity)
        {
            Always.RequiresNotNull(connectivity, nameof(connectivity));

            return (_compositeServiceProvider.Remove(connectivity));
        }

        /// <summary>
        /// Specifies the component "IsIncluded" for a given connectivity.
        /// </summary>
        [Category("Composition")]
        public void SetIsIncluded([NotNull] IConnectivity connectivity, bool value)
        {
            Always.RequiresNotNull(connectivity, nameof(connectivity));

            if (value)
            {
                // This guard applies only on the include path.
                if (ReferenceEquals(connectivity, this))
                    throw new InvalidOperationException("Cannot include composite connectivity in itself.");
                // The pre-check keeps repeated calls with the same value from adding a duplicate.
                if (!HasConnectivity(connectivity))
                    Add(connectivity);
            }
            else
            {
                // Removing a connectivity that is not included does nothing.
                if (HasConnectivity(connectivity))
                    Remove(connectivity);
            }
        }

        #endregion

        #region Public and overridden properties

        /// <summary>
        /// The constituent connectivities of this composite connectivity.
        /// </summary>
        [NotNull]
        [Description("The constituent connectivities of this composite connectivity.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Connectivities")]
        [Editor(
            "System.ComponentModel.Design.CollectionEditor, System.Design",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public IEnumerable<IConnectivity> Connectivities
        {
            // Each read builds a new list, so changing the returned collection does not change the
            // composite.
            get { return ConnectivityList; }
            private set
            {
                // Clearing first makes assignment replace the whole set instead of appending to
                // it.
                _compositeServiceProvider.Clear();
                foreach (var @connectivity in value)
                {
                    Add(connectivity);
                }
            }
        }

        #endregion

        #region Public and overridden methods

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            // For example, members whose ToString gives "A" and "B" produce "A, B"; an empty
            // composite gives an empty string.
            return string.Join(", ", Connectivities.Select(connectivity => connectivity.ToString()));
        }

        /// <summary>
        /// Creates a new instance as a copy of itself.
        /// </summary>
        public override object Clone()
        {
            // Cloning goes through the copy constructor, so it follows the same member-copying
            // path.
            return DeepClone();
        }

        /// <summary>
        /// Gets the implementer of a service.
        /// </summary>
        /// <returns>The service implementation. When there is no such implementer, null.</returns>
        public override object GetService(Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            // Members answer first. If any member supplies the service, the base implementation is
            // never consulted for that type.
            return (((IServiceProvider)_compositeServiceProvider).GetService(serviceType) ?? base.GetService(serviceType));
        }

        /// <summary>
        /// Returns an enumerator that iterates member connectivities. Implementation of <see cref="IEnumerable"/>.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            // Enumerates the provider directly rather than a ConnectivityList snapshot.
            return (((IEnumerable)_compositeServiceProvider).GetEnumerator());
        }

        #region Explicit interface implementation

        IEnumerator<IConnectivity> IEnumerable<IConnectivity>.GetEnumerator()
        {
            // Each element the provider yields is cast to IConnectivity as it is enumerated.
            return ((IEnumerable)_compositeServiceProvider).Cast<IConnectivity>().GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Determines whether the specified object can be extended as a component.
        /// </summary>
        /// <param name="extendee">Object to test.</param>
        /// <returns>true if the specified object can be extended as a component; otherwise, false.</returns>
        /// <remarks>An object that can be extended as a component (or property owner) is directly referenced by
        /// this composite connectivity instance.</remarks>
        public bool CanExtend([NotNull] object extendee)
        {
            Always.RequiresNotNull(extendee, nameof(extendee));

            // Any connectivity other than this composite itself is offered the IsIncluded
            // property, which matches the self-inclusion guard in SetIsIncluded.
            return (extendee is IConnectivity) && (!ReferenceEquals(extendee, this));
        }

        #endregion

        #region Protected and overridden methods

        /// <inheritdoc/>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            base.ReadXmlElement(reader);
            // A missing element yields an empty list, and the setter then clears any existing
            // members.
            Connectivities = reader.DeserializeWithDefault(
                "ConnectivityList", XmlNs, new List<IConnectivity>());
        }

        /// <inheritdoc/>
        protected bool ValueEquals([NotNull] CompositeConnectivity other)
        {
            Always.RequiresNotNull(other, nameof(other));
            
            // Identity shortcut before the costlier base and sequence comparisons.
            if (ReferenceEquals(other, this))
                return true;
            
            // SequenceEqual depends on order: the same members in a different order are not equal.
            // Each pair is compared by value, not by reference.
            return base.ValueEquals(other)
                   && Connectivities.SequenceEqual(other.Connectivities,
                       ValueEqualityComparer<IConnectivity>.Default);
        }

        /// <inheritdoc/>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);
            // An empty composite writes no ConnectivityList element; reading it back gets the
            // empty default in ReadXmlElement, so the round trip still gives an empty set.
            if (ShouldSerializeConnectivities())
                writer.Serialize("ConnectivityList", XmlNs, ConnectivityList);
        }

        #endregion

        #region Private and overridden properties

        // Copies the provider's ServiceProviders into a new list on every access.
        [NotNull, ElementsNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<IConnectivity> ConnectivityList =>
            ((IEnumerable)_compositeServiceProvider.ServiceProviders).Cast<IConnectivity>().ToList();

        // The same namespace is used for writing and reading, so both sides agree.
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<CompositeConnectivity>(this);

        #endregion

        #region Private methods

        [NotNull]
        private CompositeConnectivity DeepClone()
        {
            return (new CompositeConnectivity(this));
        }

        // Compares by reference through ContainsReference rather than by value equality.
        private bool HasConnectivity([NotNull] IConnectivity connectivity)
        {
            return (Connectivities.ContainsReference(connectivity));
        }

        // Controls whether WriteXmlElement emits the member list at all.
        private bool ShouldSerializeConnectivities()
        {
            return (Connectivities.Any());
        }

        #endregion
    }
    #endregion
}
