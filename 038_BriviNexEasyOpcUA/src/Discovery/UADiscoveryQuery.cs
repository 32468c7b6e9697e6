namespace BriviNex.EasyOpc.UA.Discovery
{
    ///////////////////////////////////////////////////////////////////////////////////////////////
    // Imported namespaces
    ///////////////////////////////////////////////////////////////////////////////////////////////

    #region Imported namespaces

    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Xml;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    #endregion

    ///////////////////////////////////////////////////////////////////////////////////////////////
    // BriviNex.EasyOpc.UA.Discovery.UADiscoveryQuery
    ///////////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Specifies a discovery query in OPC Unified Architecture.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [DesignableAttribute]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Specifies a discovery query in OPC Unified Architecture.")]
    [System.Runtime.InteropServices.Guid("E9223996-2ACC-4098-B23A-4726EC997F4A")]
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public abstract class UADiscoveryQuery : BriviNex.BaseLib.Info
    {
        ///////////////////////////////////////////////////////////////////////////////////////////
        // Construction and destruction
        ///////////////////////////////////////////////////////////////////////////////////////////

        #region Construction and destruction

        /// <summary>
        /// Constructor.
        /// </summary>
        protected UADiscoveryQuery()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected UADiscoveryQuery([NotNull] UADiscoveryQuery discoveryQuery) : this()
        {
            // Validates the source even though nothing is copied at this level, so derived copy
            // constructors that chain here get the null check before copying their own fields.
            ContractUtils.RequiresNotNull(discoveryQuery, nameof(discoveryQuery));
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UADiscoveryQuery([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor has already run with this info by the time this check executes,
            // so the check only covers this level.
            ContractUtils.RequiresNotNull(info, nameof(info));
        }

        #endregion

        ///////////////////////////////////////////////////////////////////////////////////////////
        // Object identity overrides
        ///////////////////////////////////////////////////////////////////////////////////////////

        #region Object identity overrides

        /// <summary>
        /// Compares equality of two objects of this type.
        /// </summary>
        /// <param name="left">Left-hand-side of the comparison.</param>
        /// <param name="right">Right-hand-side of the comparison.</param>
        /// <returns><see langword="true"/> if the arguments are equal; <see langword="false"/> otherwise.</returns>
        /// <preliminary/>
        public static bool operator ==([CanBeNull] UADiscoveryQuery left, [CanBeNull] UADiscoveryQuery right)
        {
            // Delegates to the static object.Equals, which treats two nulls as equal and never
            // calls a method on a null operand, so comparing against null cannot throw.
            return Equals(left, right);
        }

        /// <summary>
        /// Compares unequality of two objects of this type.
        /// </summary>
        /// <param name="left">Left-hand-side of the comparison.</param>
        /// <param name="right">Right-hand-side of the comparison.</param>
        /// <returns><see langword="true"/> if the arguments are not equal; <see langword="false"/> otherwise.</returns>
        /// <preliminary/>
        public static bool operator !=([CanBeNull] UADiscoveryQuery left, [CanBeNull] UADiscoveryQuery right)
        {
            // Defined as the exact negation of == so the two operators can never disagree.
            return !Equals(left, right);
        }

        /// <summary>
        /// Compares equality with an arbitrary object.
        /// </summary>
        /// <remarks>
        /// This method returns <see langword="true"/> only if the argument points to an object
        /// that is known to be of this exact type and its essential contents are the same
        /// as the essential contents of this instance.
        /// This overload matches the semantics used by <see cref="IEquatable{T}.Equals(T)"/>.
        /// </remarks>
        public override bool Equals(object obj)
        {
            // A null argument is never equal to an instance, matching the general Equals contract.
            if (obj == null)
                return false;
            // Short-circuits self-comparison before the type test.
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact runtime type, not just assignability, so a base and a derived
            // instance never compare equal, and the check gives the same answer from either side.
            if (obj.GetType() != GetType())
                return false;
            // The cast cannot fail because the runtime types were just shown to match.
            return Equals((UADiscoveryQuery) obj);
        }

        /// <summary>
        /// Compares equality with another instance of this type.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] UADiscoveryQuery other)
        {
            // Uses ReferenceEquals rather than == because the overloaded operator calls back into
            // Equals.
            if (ReferenceEquals(other, null))
                return false;

            // No fields are declared at this level, so any two non-null instances compare equal
            // here; the exact-type check in Equals(object) is what keeps two different derived
            // query kinds apart.
            return true;
        }

        /// <summary>
        /// Serves as a hash function for a particular type, suitable for use in hashing algorithms
        /// and data structures like a hash table.
        /// </summary>
        /// <preliminary/>
        public override int GetHashCode()
        {
            int hashCode = 0;
            // Must stay consistent with Equals: since all instances of this type compare equal,
            // they all hash to the same value, 0, so equal objects share a hash code.
            return hashCode;
        }

        #endregion

        ///////////////////////////////////////////////////////////////////////////////////////////
        // Public instance methods
        ///////////////////////////////////////////////////////////////////////////////////////////

        #region Public instance methods

        #region Serialization

        /// <summary>
        /// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        /// <preliminary/>
        [SecurityCritical] // Includes an assert
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Uses NoContract rather than ContractUtils, as the attributes on this method show, so
            // the null requirement is not part of this override's declared contract.
            NoContract.RequiresNotNull(info, nameof(info));

            // Adds nothing at this level; overrides in derived types should still call this method
            // so the base data is written.
            base.GetObjectData(info, context);
        }

        #endregion

        #region XML serialization

        /// <summary>
        /// Reads the XML element (virtual protected method).
        /// </summary>
        /// <param name="reader">XML reader, positioned on the element</param>
        /// <preliminary/>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // No XML content is read at this level; derived readers should call this before
            // reading their own elements.
            base.ReadXmlElement(reader);
        }

        /// <summary>
        /// Writes the XML element (virtual protected method).
        /// </summary>
        /// <param name="writer">XML writer, positioned inside the element</param>
        /// <preliminary/>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // No XML content is written at this level; derived writers should call this so the
            // base content is emitted.
            base.WriteXmlElement(writer);
        }

        #endregion

        #endregion

        ///////////////////////////////////////////////////////////////////////////////////////////
        // Invariant assertions
        ///////////////////////////////////////////////////////////////////////////////////////////

        #region Invariant assertions

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Nothing to do here
        }

        #endregion

    }
}
