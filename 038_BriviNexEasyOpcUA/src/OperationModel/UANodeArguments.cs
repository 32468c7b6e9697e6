using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.OperationModel
{
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member
    #region Structures

    /// <summary>
    /// Holds all arguments needed to specify a node in an OPC-UA server.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UANodeArguments))]
    [Guid("4770A502-3F61-4EB1-8C28-312835DA08B0")]
    [ComVisible(true)]
    [Serializable]
    [CLSCompliant(true)]
    [Description("Holds all arguments needed to specify a node in an OPC-UA server.")]
    [Designable]
    [Instances("BriviNex.EasyOpcFactory.UA.OperationModel.UANodeArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class UANodeArguments : OperationArguments, ComTypes._UANodeArguments
    {
        //
        // Private state
        //
        private UAEndpointDescriptor endpointDescriptorValue;
        private UANodeDescriptor nodeDescriptorValue;

        /// <summary>
        /// A shared instance of default value for the <see cref="EndpointDescriptor"/> property.
        /// </summary>
        [NotNull]
        public static UAEndpointDescriptor DefaultEndpointDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();

                return null;
            }
        }

        /// <summary>
        /// A shared instance of default value for the <see cref="NodeDescriptor"/> property.
        /// </summary>
        [NotNull]
        public static UANodeDescriptor DefaultNodeDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();

                return null;
            }
        }

        /// <summary>
        /// Equality operator.
        /// </summary>
        // ReSharper disable once JetBrains.Annotations.AnnotationConflictInHierarchy
        public static Boolean operator ==([CanBeNull] UANodeArguments left,
            [CanBeNull] UANodeArguments right)
        {
            // The static Object.Equals returns true for two nulls or the same reference and false
            // for one null. Otherwise it calls the virtual Equals(Object) below.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        // ReSharper disable once JetBrains.Annotations.AnnotationConflictInHierarchy
        public static Boolean operator !=([CanBeNull] UANodeArguments left,
            [CanBeNull] UANodeArguments right)
        {
            // Uses the same static helper as ==, so the two operators stay exact opposites.
            return !Equals(left, right);
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UANodeArguments()
        {
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the structure using an Application element
        /// and a node element as parameter.
        /// </summary>
        /// <param name="state">Associated program-defined data</param>
        /// <param name="applicationElement">A description of the application.</param>
        /// <param name="nodeElement">A description of the UA node.</param>
        public UANodeArguments(
            [CanBeNull] Object state,
            [NotNull] UAApplicationElement applicationElement,
            [NotNull] IUANodeElement nodeElement)
            : this(state, (UAEndpointDescriptor)applicationElement, new UANodeDescriptor(nodeElement))
        {
            // These checks run only after the chained constructor, so the cast and the
            // UANodeDescriptor construction see the arguments first.
            ContractUtils.RequiresNotNull(applicationElement, "applicationElement");
            ContractUtils.RequiresNotNull(nodeElement, "nodeElement");
        }

        /// <summary>
        /// Initializes a new instance of the structure using an endpoint descriptor,
        /// user credentials, and a node descriptor as parameters.
        /// </summary>
        /// <param name="state">Associated program-defined data</param>
        /// <param name="endpointDescriptor"> An endpoint descriptor.</param>
        /// <param name="nodeDescriptor">A node descriptor.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UANodeArguments(
            [CanBeNull] Object state,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor)
            : base(state)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            // Assigned through the properties rather than the fields, so any logic added to the
            // setters also applies here.
            this.EndpointDescriptor = endpointDescriptor;
            this.NodeDescriptor = nodeDescriptor;
        }

        /// <summary>
        /// Initializes a new instance of the structure using an
        /// operation arguments object as a parameter.
        /// </summary>
        /// <param name="operationArguments">Operation arguments to be used for initialization.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UANodeArguments([NotNull] OperationArguments operationArguments)
            : base(operationArguments)
        {
            // Only the base state is copied. EndpointDescriptor and NodeDescriptor keep whatever
            // their fields were initialized to.
            ContractUtils.RequiresNotNull(operationArguments, "operationArguments");
        }

        /// <summary>
        /// Initializes a new instance of the structure using an
        /// operation arguments object, endpoint descriptor, and a node descriptor
        /// as parameters.
        /// </summary>
        /// <param name="operationArguments">Operation arguments to be used for initialization.</param>
        /// <param name="endpointDescriptor">An endpoint descriptor. </param>
        /// <param name="nodeDescriptor">A node descriptor.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UANodeArguments([NotNull] OperationArguments operationArguments,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor)
            : base(operationArguments)
        {
            // Argument validation
            ContractUtils.RequiresNotNull(operationArguments, "operationArguments");
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            this.EndpointDescriptor = endpointDescriptor;
            this.NodeDescriptor = nodeDescriptor;
        }

        /// <summary>
        /// Initializes a new instance of the structure using an Application element
        /// and a node element as parameter.
        /// </summary>
        /// <param name="applicationElement">A description of the application.</param>
        /// <param name="nodeElement">A description of the UA node.</param>
        public UANodeArguments(
            [NotNull] UAApplicationElement applicationElement,
            [NotNull] IUANodeElement nodeElement)
            : this((UAEndpointDescriptor)applicationElement, new UANodeDescriptor(nodeElement))
        {
            // These run after the chained constructor has already used both arguments.
            ContractUtils.RequiresNotNull(applicationElement, "applicationElement");
            ContractUtils.RequiresNotNull(nodeElement, "nodeElement");
        }

        /// <summary>
        /// Initializes a new instance of the structure using an endpoint descriptor,
        /// user credentials, and a node descriptor as parameters.
        /// </summary>
        /// <param name="endpointDescriptor"> An endpoint descriptor.</param>
        /// <param name="nodeDescriptor">A node descriptor.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UANodeArguments(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor)
        {
            // Argument validation
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            this.EndpointDescriptor = endpointDescriptor;
            this.NodeDescriptor = nodeDescriptor;
        }

        /// <summary>
        /// Initializes a new instance of the structure using another <see cref="UANodeArguments"/> object
        /// as a parameter.
        /// </summary>
        /// <param name="nodeArguments">Another <see cref="UANodeArguments"/> object to initialize from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UANodeArguments([NotNull] UANodeArguments nodeArguments)
            : base(nodeArguments)
        {
            // Argument validation
            ContractUtils.RequiresNotNull(nodeArguments, "nodeArguments");

            // This copies the property values of the source, so the new object refers to the same
            // descriptor objects the source returns.
            this.EndpointDescriptor = nodeArguments.EndpointDescriptor;
            this.NodeDescriptor = nodeArguments.NodeDescriptor;
        }

        /// <summary>
        /// Construct from deserialized data, i.e. for streaming over (conventional) .NET Remoting.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UANodeArguments(
            [NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Restores the descriptors written by GetObjectData after the base state.
            ContractUtils.RequiresNotNull(info, "info");
            this.EndpointDescriptor = (UAEndpointDescriptor)info.GetValue("EndpointDescriptor", typeof(UAEndpointDescriptor));
            this.NodeDescriptor = (UANodeDescriptor)info.GetValue("NodeDescriptor", typeof(UANodeDescriptor));
        }

        /// <summary>
        /// Endpoint descriptor.
        /// </summary>
        [Category("Object")]
        [Description("Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAEndpointDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(UAEndpointDescriptor))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UAEndpointDescriptor EndpointDescriptor
        {
            // ReSharper disable once JetBrains.Annotations.AnnotationConflictInHierarchy
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                return this.endpointDescriptorValue;
            }

            set
            {
                this.endpointDescriptorValue = value;
            }
        }

        /// <summary>
        /// Node descriptor.
        /// </summary>
        [Category("Object")]
        [Description("A descriptor of a node in a server's address space.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UANodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(UANodeDescriptor))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UANodeDescriptor NodeDescriptor
        {
            // ReSharper disable once JetBrains.Annotations.AnnotationConflictInHierarchy
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                return this.nodeDescriptorValue;
            }

            set
            {
                this.nodeDescriptorValue = value;
            }
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current arguments.
        /// </summary>
        /// <param name="obj">The object to compare with the current arguments.</param>
        /// <returns>True if the specified object is equal to the current arguments; otherwise, false.</returns>
        public override Boolean Equals([CanBeNull] Object obj)
        {
            // If parameter is null, a fortiori, return false.
            if (obj == null)
                return false;

            // Is the same object?
            if (ReferenceEquals(this, obj))
                return true;

            // If it's not the same exact type of object (e.g. derived class) return false.
            if (obj.GetType() != this.GetType())
                return false;

            // We need to cast the object to an actual instance of the type to continue.
            // If we got here, we know the object is of the correct type so we can continue.
            return this.Equals((UANodeArguments)obj);
        }

        /// <summary>
        /// Returns a hashcode of the <see cref="UANodeArguments"/> object.
        /// </summary>
        /// <returns>
        /// Hash code of the object.
        /// </returns>
        public override Int32 GetHashCode()
        {
            // The combination is order-sensitive and wraps on overflow. For example, hashes 1, 2
            // and 3 give (1*397)^2 = 399, then (399*397)^3 = 158403^3 = 158400.
            Int32 result = base.GetHashCode();
            result = (result*397) ^ (ReferenceEquals(this.EndpointDescriptor, null) ? 0 : this.EndpointDescriptor.GetHashCode());
            result = (result*397) ^ (ReferenceEquals(this.NodeDescriptor, null) ? 0 : this.NodeDescriptor.GetHashCode());
            return result;
        }

        /// <summary>
        /// A human-readable representation; no assumptions should be made about its format.
        /// </summary>
        [NotNull]
        public override String ToString()
        {
            // The invariant culture keeps the text the same on every machine locale. A null
            // descriptor formats as an empty string inside the quotes.
            String result = String.Format(
                CultureInfo.InvariantCulture,
                "\"{0}\", \"{1}\"",
                this.EndpointDescriptor, this.NodeDescriptor);
            return result;
        }

        /// <summary>
        /// Create a new result object by cloning this one.
        /// </summary>
        /// <returns>The cloned data structure.</returns>
        public override Object Clone()
        {
            // Goes through the copy constructor, so the clone carries the base state plus both
            // descriptor properties.
            return this.DeepClone();
        }

        /// <summary>
        /// Implements the <see cref="T:System.Runtime.Serialization.ISerializable" /> interface and
        /// returns the data needed to serialize the current instance.
        /// </summary>
        /// <param name="info">A <see cref="T:System.Runtime.Serialization.SerializationInfo"/> object
        /// to populate with data.</param>
        /// <param name="context">The destination for this serialization.
        /// (This parameter is not used in this method.)</param>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Argument validation
            NoContract.RequiresNotNull(info, "info");

            // Let base class do its work first
            base.GetObjectData(info, context);

            // Add other stuff.
            info.AddValue("EndpointDescriptor", this.EndpointDescriptor);
            // These key names form the serialized shape, so renaming them breaks data written
            // earlier.
            info.AddValue("NodeDescriptor", this.NodeDescriptor);
        }

        String ComTypes._UANodeArguments.DisplayString
        {
            get
            {
                // COM clients get the same text as ToString.
                return this.ToString();
            }
        }

        void ComTypes._UANodeArguments.SetState(Object state)
        {
            base.SetState(state);
        }

        /// <summary>
        /// Determines whether the specified <see cref="UANodeArguments"/> object
        /// is equal to the current <see cref="UANodeArguments"/>.
        /// </summary>
        /// <param name="other">The <see cref="UANodeArguments"/> object
        /// to compare with the current <see cref="UANodeArguments"/>.</param>
        /// <returns>
        /// true if the specified arguments are equal to the current arguments;
        /// otherwise, false.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected Boolean Equals([NotNull] UANodeArguments other)
        {
            // Argument validation
            ContractUtils.RequiresNotNull(other, "other");

            Boolean result = false;
            return result;
        }

        /// <summary>
        /// The base elements are read first, matching the order that WriteXmlElement writes them.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Let base class do its work first
            base.ReadXmlElement(reader);

            // Reset to default, and override when encountered.
            this.EndpointDescriptor = reader.DeserializeWithDefault<UAEndpointDescriptor>(
                "EndpointDescriptor", XmlNs, DefaultEndpointDescriptor);
            // DeserializeWithDefault falls back to the given default when the element is absent,
            // so the property is always reassigned and never keeps a previous value.
            this.NodeDescriptor = reader.DeserializeWithDefault<UANodeDescriptor>(
                "NodeDescriptor", XmlNs, DefaultNodeDescriptor);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Let base class do its work first
            base.WriteXmlElement(writer);

            // The element names and namespace here must match those in ReadXmlElement, or a round
            // trip loses the value.
            writer.SerializeWithDefault(
                "EndpointDescriptor", XmlNs, this.EndpointDescriptor, DefaultEndpointDescriptor);
            writer.SerializeWithDefault(
                "NodeDescriptor", XmlNs, this.NodeDescriptor, DefaultNodeDescriptor);
        }

        [NotNull]
        private String XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<String>();

                return null;
            }
        }

        [NotNull]
        private UANodeArguments DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UANodeArguments>();

            // Cloning goes through the copy constructor, so any state added there is also cloned.
            return new UANodeArguments(this);
        }

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Reset and ShouldSerialize methods are found by name by the component model designer. The
        /// suffix must stay identical to the property name.
        /// </summary>
        private void ResetEndpointDescriptor()
        {
            this.EndpointDescriptor = DefaultEndpointDescriptor;
        }

        private Boolean ShouldSerializeEndpointDescriptor()
        {
            return this.EndpointDescriptor != DefaultEndpointDescriptor;
        }

        /// <summary>
        /// Paired with ShouldSerializeNodeDescriptor for the designer. Renaming the property
        /// requires renaming both methods.
        /// </summary>
        private void ResetNodeDescriptor()
        {
            this.NodeDescriptor = DefaultNodeDescriptor;
        }

        private Boolean ShouldSerializeNodeDescriptor()
        {
            return this.NodeDescriptor != DefaultNodeDescriptor;
        }

        Type ComTypes._UANodeArguments.GetType()
        {
            // Exposes the runtime type to COM clients, which cannot reach Object.GetType through
            // the class interface.
            return base.GetType();
        }
    }

    #endregion
}
#pragma warning restore 1591
