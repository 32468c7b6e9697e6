/*
 * Holds the arguments for an operation on one OPC-UA node: an endpoint descriptor and a node
 * descriptor, on top of what the base OperationArguments carries. Constructors either fill both
 * descriptors with fresh default instances through Construct, store the caller's instances, build
 * new descriptor instances from another UANodeArguments, or read them back from serialization
 * data. GetObjectData writes that data under the same two keys that the deserialization
 * constructor reads. Equals, GetHashCode, == and != all combine the base comparison with both
 * descriptors, so two distinct instances with equal contents count as equal.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;



namespace BriviNex.EasyOpc.UA
{
/// <summary>
/// A set of operation arguments.
/// </summary>
[Serializable]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
public class UANodeArguments : OperationArguments
{
    #region Equality Operators

    //=================================================================================================================
    // Equality Operators

    /// <summary>
    /// Equality operator.
    /// </summary>
    /// <param name="left">Left operand.</param>
    /// <param name="right">Right operand.</param>
    /// <returns>true if the operands are equal, false otherwise.</returns>
    public static bool operator ==([CanBeNull] UANodeArguments left, [CanBeNull] UANodeArguments right)
    {
        // Static object.Equals returns true when both operands are null or are the same reference,
        // and false when only one is null. Otherwise it calls the overridden Equals(object), so ==
        // compares values, not references.
        return Equals(left, right);
    }

    //-----------------------------------------------------------------------------------------------------------------

    /// <summary>
    /// Inverse equality operator.
    /// </summary>
    /// <param name="left">Left operand.</param>
    /// <param name="right">Right operand.</param>
    /// <returns>true if the operands are unequal, false otherwise.</returns>
    public static bool operator !=([CanBeNull] UANodeArguments left, [CanBeNull] UANodeArguments right)
    {
        return !Equals(left, right);
    }

    #endregion

    //=================================================================================================================
    #region Construction

    //-----------------------------------------------------------------------------------------------------------------
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public UANodeArguments()
    {
        // Gives both properties default descriptors, so the getters return non-null values even on
        // a parameterless instance.
        Construct();
    }

    //-----------------------------------------------------------------------------------------------------------------
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public UANodeArguments([CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor nodeDescriptor) : base(state)
    {
        // The checks run before any assignment, so a null argument leaves neither property set
        // from this call.
        if (endpointDescriptor == null) throw new ArgumentNullException("endpointDescriptor");
        if (nodeDescriptor == null) throw new ArgumentNullException("nodeDescriptor");

        // Stores the given descriptor references as they are. Later changes to those objects are
        // visible through this instance.
        EndpointDescriptor = endpointDescriptor;
        NodeDescriptor = nodeDescriptor;
    }

    //-----------------------------------------------------------------------------------------------------------------
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public UANodeArguments([NotNull] OperationArguments operationArguments) :
        base(operationArguments)
    {
        // The base constructor has already received operationArguments by the time this check
        // runs, because base initializers execute before the body.
        if (operationArguments == null) throw new ArgumentNullException("operationArguments");

        // A plain OperationArguments carries no descriptors, so both descriptors start as defaults
        // here.
        Construct();
    }

    //-----------------------------------------------------------------------------------------------------------------
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public UANodeArguments([NotNull] OperationArguments operationArguments, [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UANodeDescriptor nodeDescriptor) : base(operationArguments)
    {
        if (operationArguments == null) throw new ArgumentNullException("operationArguments");
        if (endpointDescriptor == null) throw new ArgumentNullException("endpointDescriptor");
        if (nodeDescriptor == null) throw new ArgumentNullException("nodeDescriptor");

        EndpointDescriptor = endpointDescriptor;
        NodeDescriptor = nodeDescriptor;
    }

    //-----------------------------------------------------------------------------------------------------------------
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public UANodeArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
    {
        // This overload has no explicit base call, so the parameterless base constructor runs
        // before these checks.
        if (endpointDescriptor == null) throw new ArgumentNullException("endpointDescriptor");
        if (nodeDescriptor == null) throw new ArgumentNullException("nodeDescriptor");

        EndpointDescriptor = endpointDescriptor;
        NodeDescriptor = nodeDescriptor;
    }

    //-----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Copy constructor.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public UANodeArguments([NotNull] UANodeArguments nodeArguments) :
        base(nodeArguments)
    {
        if (nodeArguments == null) throw new ArgumentNullException("nodeArguments");

        // Builds new descriptor instances from the source's descriptors. The copy therefore holds
        // different descriptor objects, and replacing a descriptor on one instance does not affect
        // the other.
        EndpointDescriptor = new UAEndpointDescriptor(nodeArguments.EndpointDescriptor);
        NodeDescriptor = new UANodeDescriptor(nodeArguments.NodeDescriptor);
    }

    //-----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Deserialization constructor.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected UANodeArguments([NotNull] SerializationInfo info, StreamingContext context) : base(info, context)
    {
        if (info == null) throw new ArgumentNullException("info");

        // The keys must stay identical to those written in GetObjectData. If they diverge, data
        // written by one cannot be read by the other.
        EndpointDescriptor = info.GetObjectNotNull<UAEndpointDescriptor>("EndpointDescriptor");
        NodeDescriptor = info.GetObjectNotNull<UANodeDescriptor>("NodeDescriptor");
    }

    #endregion

    //=================================================================================================================
    #region Public Instance Properties

    //-----------------------------------------------------------------------------------------------------------------
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [NotNull]
    [Category("Object")]
    [Description("Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).")]
    public UAEndpointDescriptor EndpointDescriptor
    {
        get { return endpointDescriptor; }
        set
        {
            // The non-null rule is stated here as a code contract. The constructors enforce the
            // same rule with explicit ArgumentNullException checks.
            System.Diagnostics.Contracts.Contract.Requires(value != null);
            endpointDescriptor = value;
        }
    }

    //-----------------------------------------------------------------------------------------------------------------
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [NotNull]
    [Category("Object")]
    [Description("A descriptor of a node in a server's address space.")]
    public UANodeDescriptor NodeDescriptor
    {
        get { return nodeDescriptor; }
        set
        {
            System.Diagnostics.Contracts.Contract.Requires(value != null);
            nodeDescriptor = value;
        }
    }

    #endregion

    //=================================================================================================================
    #region Public Instance Methods

    /// <summary>
    /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
    /// <returns>true if the specified <see cref="System.Object" /> is equal to this instance; otherwise, false.</returns>
    public override bool Equals([CanBeNull] object obj)
    {
        // A null argument is never equal. The same reference is always equal and skips the field
        // comparison.
        if (ReferenceEquals(null, obj))
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Requiring identical runtime types means a derived instance never equals a plain
        // UANodeArguments, which keeps the comparison symmetric.
        if (obj.GetType() != GetType())
            return false;
        // The cast cannot fail because the types were just shown to match. The protected overload
        // then compares the base data and both descriptors.
        return Equals((UANodeArguments) obj);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
    /// </returns>
    public override int GetHashCode()
    {
        // unchecked lets the multiplications wrap on overflow instead of throwing.
        unchecked
        {
            // Folds each hash in with multiply-by-397 and XOR. For example, base 1, endpoint 2 and
            // node 3 give 1*397=397, 397^2=399, then 399*397=158403, and 158403^3=158400. The
            // inputs match those of Equals, so equal instances hash alike.
            int result = base.GetHashCode();
            result = (result*397) ^ EndpointDescriptor.GetHashCode();
            result = (result*397) ^ NodeDescriptor.GetHashCode();
            return result;
        }
    }

    //-----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Returns a <see cref="System.String"/> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String"/> that represents this instance.
    /// </returns>
    [NotNull]
    public override string ToString()
    {
        // Produces both descriptors' string forms, each in double quotes and separated by a comma
        // and space. If the endpoint prints as X and the node as Y, the result is "X", "Y". The
        // invariant culture keeps the format the same on every machine.
        return string.Format(CultureInfo.InvariantCulture, "\"{0}\", \"{1}\"", EndpointDescriptor, NodeDescriptor);
    }

    //-----------------------------------------------------------------------------------------------------------------
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        // Base data is written first, then the two descriptors under the keys the deserialization
        // constructor expects.
        if (info == null) throw new ArgumentNullException("info");

        base.GetObjectData(info, context);
        info.AddValue("EndpointDescriptor", EndpointDescriptor);
        info.AddValue("NodeDescriptor", NodeDescriptor);
    }

    #endregion

    //=================================================================================================================
    #region Protected Instance Methods

    /// <summary>
    /// Determines whether the specified <see cref="UANodeArguments" /> is equal to this instance.
    /// </summary>
    /// <param name="other">The <see cref="UANodeArguments" /> to compare with this instance.</param>
    /// <returns>true if the specified <see cref="UANodeArguments" /> is equal to this instance; otherwise, false.</returns>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool Equals([NotNull] UANodeArguments other)
    {
        // Unlike Equals(object), this overload throws on null instead of returning false.
        // Equals(object) only calls it after excluding null.
        if (ReferenceEquals(other, null)) throw new ArgumentNullException("other");

        // The comparison short-circuits: the descriptors are compared only when the base data is
        // equal. It relies on both properties being non-null on this instance.
        return base.Equals(other)
            && EndpointDescriptor.Equals(other.EndpointDescriptor)
            && NodeDescriptor.Equals(other.NodeDescriptor);
    }

    #endregion

    //=================================================================================================================
    #region Private Instance Methods

    private void Construct()
    {
        // Assigns through the property setters, so the same non-null contract applies as for
        // external assignment. Constructors call this only when they have no caller-supplied
        // descriptors.
        EndpointDescriptor = new UAEndpointDescriptor();
        NodeDescriptor = new UANodeDescriptor();
    }

    #endregion

    //=================================================================================================================
    #region Private Instance Fields

    //-----------------------------------------------------------------------------------------------------------------
    private UAEndpointDescriptor endpointDescriptor;
    /// <summary>
    /// These backing fields are written only through the EndpointDescriptor and NodeDescriptor
    /// setters, which every constructor uses.
    /// </summary>
    private UANodeDescriptor nodeDescriptor;

    #endregion
}
}
