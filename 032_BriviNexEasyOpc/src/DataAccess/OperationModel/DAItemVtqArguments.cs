/*
 * Bundles an OPC server descriptor, an item descriptor and optional state, all held by the base
 * class, with a value/timestamp/quality object (DAVtq) used as an operation argument. Every public
 * constructor ends in the four-argument one, which hands the descriptors and state to the base and
 * stores the DAVtq through the Vtq setter, so CheckVtq sees every value. Equality, hashing, binary
 * serialization, XML reading and writing, and cloning each let the base class handle its part
 * first and then add Vtq. COM clients reach the class through an explicit interface that adds
 * DisplayString, SetState and GetType.
 */
#pragma warning disable 1591

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;

using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{

#region Annotations

// With ClassInterfaceType.None no class interface is generated, so COM clients see only the
// default interface named here; KnownType lets data contract serialization accept the DAVtq held
// in Vtq.
[CLSCompliant(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(ComTypes._DAItemVtqArguments))]
[ComVisible(true)]
[Description("Holds an OPC server and item descriptor, and a value/timestamp/quality (DAVtq), as arguments  to some operation.")]
[Designable]
[Guid("D31DCB89-EF2E-4E3C-85A3-0B813A5DCB10")]
[Instances("BriviNex.EasyOpcFactory.DataAccess.OperationModel.DAItemVtqArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[KnownType(typeof(DAVtq))]
[MembersFrom(typeof(ComTypes._DAItemArguments))]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_DAVtq")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
#endregion
[Serializable]
public class DAItemVtqArguments : DAItemArguments, ComTypes._DAItemVtqArguments
{
    /// <summary>
    /// Backing store for Vtq; the setter and the object invariant keep it non-null, and it is
    /// hidden from the debugger because the Vtq property shows the same object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull] private DAVtq _vtq;


    /// <summary>
    ///  Initializes a new instance of the <see cref="DAItemVtqArguments"/> class.
    /// </summary>
    public DAItemVtqArguments()
        : this(DefaultServerDescriptor, DefaultItemDescriptor, DefaultVtq, null)
    {
    }


    /// <summary>
    /// Vtq is set through its property so that an overridden CheckVtq runs here, before any derived
    /// constructor body has executed.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAItemVtqArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor, [NotNull] DAVtq vtq, [CanBeNull] object state)
        : base(serverDescriptor, itemDescriptor, state)
    {
        // These checks run only after the base constructor has already received serverDescriptor
        // and itemDescriptor, because the constructor initializer runs first.
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
        ContractUtils.RequiresNotNull(vtq, "vtq");
        Vtq = vtq;
    }

    public DAItemVtqArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor, [NotNull] DAVtq vtq)
        : this(serverDescriptor, itemDescriptor, vtq, default(object))
    {
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
        ContractUtils.RequiresNotNull(vtq, "vtq");
    }

    /// <summary>
    /// The descriptors and the DAVtq are built from the raw parts in the initializer, so the checks
    /// in this body run after those objects exist.
    /// </summary>
    public DAItemVtqArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType, [CanBeNull] object value, DateTime timestamp, [NotNull] DAQuality quality, [CanBeNull] object state)
        : this(new ServerDescriptor(machineName, serverClass), new DAItemDescriptor(itemId, dataType), new DAVtq(value, timestamp, quality), state)
    {
        ContractUtils.RequiresNotNull(machineName, "machineName");
        ContractUtils.RequiresNotNull(serverClass, "serverClass");
        ContractUtils.RequiresNotNull(itemId, "itemId");
        // Beyond null checks, the data type and the timestamp go through DAUtilities validation.
        DAUtilities.ValidateDataType(dataType, "dataType");
        DAUtilities.ValidateTime(timestamp, "timestamp");
        ContractUtils.RequiresNotNull(quality, "quality");
    }

    /// <summary>
    /// Passes VarTypes.Empty as the data type and no state, then runs the same checks, leaving out
    /// the data type check.
    /// </summary>
    public DAItemVtqArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, [CanBeNull] object value, DateTime timestamp, [NotNull] DAQuality quality)
        : this(machineName, serverClass, itemId, VarTypes.Empty, value, timestamp, quality, default(object))
    {
        ContractUtils.RequiresNotNull(machineName, "machineName");
        ContractUtils.RequiresNotNull(serverClass, "serverClass");
        ContractUtils.RequiresNotNull(itemId, "itemId");
        DAUtilities.ValidateTime(timestamp, "timestamp");
        ContractUtils.RequiresNotNull(quality, "quality");
    }

    /// <summary>
    /// Copies the server and item descriptors into new objects, starts Vtq at DAVtq.Null and passes
    /// the state reference on unchanged.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public DAItemVtqArguments([NotNull] DAItemArguments args)
        : this(new ServerDescriptor(args.ServerDescriptor), new DAItemDescriptor(args.ItemDescriptor), DAVtq.Null, args.State)
    {
        ContractUtils.RequiresNotNull(args, "args");
        Contract.Requires(args.ServerDescriptor != null);
        Contract.Requires(args.ItemDescriptor != null);
    }

    /// <summary>
    /// Copy constructor: the descriptors and the DAVtq are rebuilt as new objects, while State is
    /// passed on as the same reference.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public DAItemVtqArguments([NotNull] DAItemVtqArguments args)
        : this(new ServerDescriptor(args.ServerDescriptor), new DAItemDescriptor(args.ItemDescriptor), new DAVtq(args.Vtq), args.State)
    {
        ContractUtils.RequiresNotNull(args, "args");
        Contract.Requires(args.ServerDescriptor != null);
        Contract.Requires(args.ItemDescriptor != null);
    }

    /// <exclude/>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected DAItemVtqArguments([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // The base constructor handles the base serialized data; Vtq is read from info here.
        ContractUtils.RequiresNotNull(info, "info");
        // The key "Vtq" must match the one GetObjectData writes, or deserialization fails to find
        // the value.
        Vtq = (DAVtq) info.GetValue("Vtq", typeof(DAVtq));
    }



    /// <summary>
    /// Each get builds a fresh DAVtq, so no caller can change a shared default instance.
    /// </summary>
    [NotNull]
    public static DAVtq DefaultVtq
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAVtq>();
            return new DAVtq();
        }
    }



    /// <summary>
    /// Same reference, including both null, gives true; exactly one null gives false; otherwise the
    /// comparison is left to Equals.
    /// </summary>
    public static bool operator ==([CanBeNull] DAItemVtqArguments args1, [CanBeNull] DAItemVtqArguments args2)
    {
        if (ReferenceEquals(args1, args2))
            return true;
        if ((object)args1 == null || (object)args2 == null)
            return false;
        return args1.Equals(args2);
    }

    /// <summary>
    /// Defined as the negation of == so the two operators never disagree.
    /// </summary>
    public static bool operator !=([CanBeNull] DAItemVtqArguments args1, [CanBeNull] DAItemVtqArguments args2)
    {
        return !(args1 == args2);
    }


    /// <summary>
    ///  Gets or sets the <see cref="Vtq"/> to perform the operation on.
    /// </summary>
    [DataMember]
    [Description("Gets or sets a DAVtq (value, timestamp and quality) that is an argument to the operation.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_DAVtq")]
    [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAVtqInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public DAVtq Vtq
    {
        get { return _vtq; }
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        set
        {
            // Every assignment, including those in constructors, ResetVtq and ReadXmlElement,
            // passes through CheckVtq, which rejects null and can be overridden to add checks.
            CheckVtq(value);
            _vtq = value;
        }
    }
    #region void ResetVtq()

    /// <summary>
    ///  Resets the value of the <see cref="Vtq"/> property to its default value.
    /// </summary>
    private void ResetVtq()
    {
        // Private Reset/ShouldSerialize methods follow the System.ComponentModel naming pattern
        // that designers find by reflection.
        Vtq = DefaultVtq;
    }
    #endregion
    #region bool ShouldSerializeVtq()

    /// <summary>
    ///  Determines whether the value of the <see cref="Vtq"/> property differs from its default value and thus should be serialized.
    /// </summary>
    private bool ShouldSerializeVtq()
    {
        // Compares against a fresh default, so the result depends on how DAVtq defines ==, not on
        // reference identity.
        return !(Vtq == DefaultVtq);
    }
    #endregion


    #region System.Object Overrides
    /// <summary>Determines whether the specified object is equal to the current object.</summary>
    /// <returns><c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.</returns>
    public override bool Equals(object obj)
    {
        // Requiring the exact same runtime type keeps a derived instance from ever equalling a
        // plain DAItemVtqArguments, so equality stays symmetric.
        if (ReferenceEquals(null, obj) || (GetType() != obj.GetType()))
            return false;
        var other = (DAItemVtqArguments) obj;
        return Equals(other);
    }


    /// <summary>Returns the hash code for this instance.</summary>
    /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
    public override int GetHashCode()
    {
        // Combines the base hash with the Vtq hash by XOR, so it uses the same parts that Equals
        // compares; when both hashes are equal, for example 0x0F ^ 0x0F, the result is 0.
        return
            base.GetHashCode() ^
            Vtq.GetHashCode();
    }
    #endregion


    #region ISerializable Members

    [SecurityCritical]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId="#0")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId="#1")]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        // The base fields are written first, then Vtq under the "Vtq" key that the serialization
        // constructor reads back.
        NoContract.RequiresNotNull(info, "info");
    
        base.GetObjectData(info, context);
    
        info.AddValue("Vtq", Vtq);
    }
    #endregion


    #region ICloneable Members

    /// <summary>Creates a new object that is a copy of the current instance.</summary>
    /// <returns>A new object that is a copy of this instance.</returns>
    public override object Clone()
    {
        // Returns a copy whose Vtq is a separate object, built as DeepClone does.
        return DeepClone();
    }
    #endregion


    /// <summary>Gets the DisplayString representation of the descriptor.</summary>
    string ComTypes._DAItemVtqArguments.DisplayString
    {
        // COM clients get the same text as ToString.
        get { return ToString(); }
    }


    void ComTypes._DAItemVtqArguments.SetState(object state)
    {
        // Passes the state straight to the base class for COM callers.
        base.SetState(state);
    }


    Type ComTypes._DAItemVtqArguments.GetType()
    {
        // Exposes the runtime type through the COM interface, where the inherited GetType is
        // otherwise not reachable.
        return base.GetType();
    }


    /// <summary>
    /// Validation hook for Vtq; the base version only rejects null, and because constructors assign
    /// Vtq, an override runs during construction.
    /// </summary>
    protected virtual void CheckVtq([NotNull] DAVtq vtq)
    {
        ContractUtils.RequiresNotNull(vtq, "vtq");
    }


    #region IEquatable<DAItemVtqArguments> Members

    /// <summary>
    ///  Determines whether the specified <see cref="DAItemVtqArguments"/> is equal to this instance.
    /// </summary>
    /// <param name="other">The other object.</param>
    /// <returns><c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.</returns>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
    // ReSharper disable once ParameterTypeCanBeEnumerable.Local
    protected bool Equals([NotNull] DAItemVtqArguments other)
    {
        ContractUtils.RequiresNotNull(other, "other");
        // The base comparison covers descriptors and state; DeepEqualsHelper then compares the Vtq
        // contents instead of references.
        return
            base.Equals(other) &&
            DeepEqualsHelper.DeepEquals(Vtq, other.Vtq);
    }
    #endregion


    #region IXmlSerializable Members

    /// <summary>
    ///  When implemented, reads the XML representation of the descriptor's data from its current node in the
    ///  specified XML reader.
    /// </summary>
    /// <param name="reader"></param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        // The base element is read first, in the same order WriteXmlElement uses, and DefaultVtq
        // is passed as the fallback value for Vtq.
        base.ReadXmlElement(reader);
    
        // Vtq
        Vtq = reader.DeserializeWithDefault("Vtq", XmlNs, DefaultVtq);
    }
    #endregion


    #region IXmlSerializable-Related

    [NotNull]
    private string XmlNs
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            // Vtq elements use the namespace the base class gives as XmlNsNoSlash.
            return XmlNsNoSlash;
        }
    }


    /// <summary>
    ///  When implemented, writes the XML representation of the descriptor's data to the specified XML writer.
    /// </summary>
    /// <param name="writer"></param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // Writes the base element first, then Vtq, passing DefaultVtq so the writer can compare
        // against it.
        base.WriteXmlElement(writer);
    
        // Vtq
        writer.SerializeWithDefault("Vtq", XmlNs, Vtq, DefaultVtq);
    }
    #endregion


    #region Private Methods

    [NotNull]
    private DAItemVtqArguments DeepClone()
    {
        ContractUtils.EnsuresNotNullResult<DAItemVtqArguments>();
        // MemberwiseClone copies every field shallowly, so the descriptors and state stay shared
        // with the original; only _vtq is replaced by a new DAVtq built from the old one.
        var result = (DAItemVtqArguments) MemberwiseClone();
        result._vtq = new DAVtq(_vtq);
        return result;
    }
    #endregion


    #region Object Invariant

    /// <summary>
    /// Code Contracts uses this method to check that _vtq is non-null after each public member.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // ReSharper disable InvocationIsSkipped
        Contract.Invariant(_vtq != null);
        // ReSharper restore InvocationIsSkipped
    }
    #endregion
}
}
