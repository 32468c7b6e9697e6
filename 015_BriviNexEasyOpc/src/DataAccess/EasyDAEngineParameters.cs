/*
 * Holds the tuning values of a data-access engine: two ages in milliseconds and two LRU
 * capacities. Every property reads and writes straight through to a raw object that CreateRaw
 * builds by type name from the raw assembly, and Reset and ShouldSerialize compare against a
 * second raw object holding defaults. The copy constructor, the serialization constructor and
 * CopyTo let the base class handle its own members first and then set the four values here.
 * GetObjectData writes the same keys that the serialization constructor reads back. Equality needs
 * the exact same runtime type and then compares the base members and the four values.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using System.Security.Permissions;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.EasyOpcRaw;
using BriviNex.EasyOpcRaw.DataAccess;


namespace BriviNex.EasyOpc.DataAccess
{
[PublicAPI]
[Serializable]
[Designable]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class EasyDAEngineParameters : EasyEngineParameters
{
    /// <summary>
    /// Full type name that CreateRaw passes to the raw assembly to create the DA parameter object.
    /// </summary>
    private const string RawTypeName = "BriviNex.EasyOpcRaw.DataAccess.RawEasyDAEngineParameters";

    public EasyDAEngineParameters()
    {
    }


    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyDAEngineParameters([NotNull] EasyDAEngineParameters engineParameters)
        : base(engineParameters)
    {
        // This check runs only after base(engineParameters) has already executed, so the base
        // constructor meets a null argument first.
        Contract.Requires<ArgumentNullException>(engineParameters != null, "engineParameters");

        // Each assignment goes through a setter, so the values land in this instance's Raw object.
        MaxClientAge = engineParameters.MaxClientAge;
        MaxTopicAge = engineParameters.MaxTopicAge;
        ClientLruSize = engineParameters.ClientLruSize;
        TopicLruSize = engineParameters.TopicLruSize;
    }


    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected EasyDAEngineParameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        Contract.Requires<ArgumentNullException>(info != null, "info");

        // These keys must match those written in GetObjectData, because GetInt32 throws
        // SerializationException for a missing key.
        MaxClientAge = info.GetInt32("MaxClientAge");
        MaxTopicAge = info.GetInt32("MaxTopicAge");
        ClientLruSize = info.GetInt32("ClientLruSize");
        TopicLruSize = info.GetInt32("TopicLruSize");
    }


    /// <summary>
    /// Nothing is copied here, because every property reads its value from the raw object itself.
    /// </summary>
    internal EasyDAEngineParameters([NotNull] IRawEasyDAEngineParameters raw)
        : base(raw)
    {
    }


    [NotNull]
    [PublicAPI]
    public static EasyDAEngineParameters Default
    {
        // Each read builds a new instance, so a caller can change the result without affecting
        // later reads of Default.
        get { return new EasyDAEngineParameters(); }
    }


    [PublicAPI]
    public static bool operator == ([CanBeNull] EasyDAEngineParameters engineParameters1, [CanBeNull] EasyDAEngineParameters engineParameters2)
    {
        // If both are null or are the same object, this returns true; if exactly one is null, it
        // returns false; otherwise Equals decides, including its exact type check.
        if (ReferenceEquals(engineParameters1, engineParameters2))
            return true;
        if (ReferenceEquals(engineParameters1, null) || ReferenceEquals(engineParameters2, null))
            return false;
        return engineParameters1.Equals(engineParameters2);
    }


    [PublicAPI]
    public static bool operator != ([CanBeNull] EasyDAEngineParameters engineParameters1, [CanBeNull] EasyDAEngineParameters engineParameters2)
    {
        // Defined through == so that the two operators can never disagree.
        return !(engineParameters1 == engineParameters2);
    }


    [SecurityPermission(SecurityAction.LinkDemand, SerializationFormatter = true)]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        Contract.Requires<ArgumentNullException>(info != null, "info");
        Contract.Requires(info != null);

        // The base writes its values first; the four key names below must stay identical to the
        // ones the serialization constructor reads.
        base.GetObjectData(info, context);
        info.AddValue("MaxClientAge", MaxClientAge);
        info.AddValue("MaxTopicAge", MaxTopicAge);
        info.AddValue("ClientLruSize", ClientLruSize);
        info.AddValue("TopicLruSize", TopicLruSize);
    }


    [Description("Maximum client age. Number of milliseconds.")]
    [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    public int MaxClientAge
    {
        // This passes the value straight to the raw object, and no range check happens at this
        // level.
        get { return Raw.MaxClientAge; }
        set { Raw.MaxClientAge = value; }
    }


    [Description("Maximum topic age. Number of milliseconds.")]
    [Editor("BriviNex.EasyOpc.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
    public int MaxTopicAge
    {
        get { return Raw.MaxTopicAge; }
        set { Raw.MaxTopicAge = value; }
    }


    [Description("Client LRU size. Maximum number of OPC servers the engine can be connected to at a same time.")]
    public int ClientLruSize
    {
        get { return Raw.ClientLruSize; }
        set { Raw.ClientLruSize = value; }
    }


    [Description("Topic LRU size. Maximum number of OPC items the engine can be connected to at a same time.")]
    public int TopicLruSize
    {
        get { return Raw.TopicLruSize; }
        set { Raw.TopicLruSize = value; }
    }


    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [PublicAPI]
    public void CopyTo([NotNull] EasyDAEngineParameters target)
    {
        Contract.Requires<ArgumentNullException>(target != null, "target");

        // The base copies its members first, then the four DA values go through the target's
        // setters into its Raw.
        base.CopyTo(target);
        target.ClientLruSize = ClientLruSize;
        target.MaxClientAge = MaxClientAge;
        target.MaxTopicAge = MaxTopicAge;
        target.TopicLruSize = TopicLruSize;
    }


    public override bool Equals([CanBeNull] object obj)
    {
        // The exact type comparison means a derived instance never equals a plain one, even with
        // identical values, which keeps Equals symmetric.
        if ((obj == null) || (GetType() != obj.GetType()))
            return false;
        return MembersEqual((EasyDAEngineParameters) obj);
    }


    public override int GetHashCode()
    {
        // Int32.GetHashCode returns the value itself, so the XOR of two equal fields cancels out;
        // for example, ClientLruSize 5 and TopicLruSize 5 contribute 0. Changing any property
        // changes the hash.
        return (base.GetHashCode() ^ ClientLruSize.GetHashCode() ^ MaxClientAge.GetHashCode() ^ MaxTopicAge.GetHashCode() ^ TopicLruSize.GetHashCode());
    }


    [NotNull]
    [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
    protected override IRawEasyEngineParameters CreateRaw()
    {
        // The private Raw and DefaultRaw casts below depend on this returning an
        // IRawEasyDAEngineParameters.
        return Assemblies.EasyOpcClassicRaw.SafeCreateInstance<IRawEasyDAEngineParameters>(RawTypeName);
    }


    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool MembersEqual([NotNull] EasyDAEngineParameters engineParameters)
    {
        Contract.Requires<ArgumentNullException>(engineParameters != null, "engineParameters");

        // ReSharper disable JoinDeclarationAndInitializer
        bool result;

        // && stops early, so the base comparison decides first and the DA fields are checked only
        // if it passes.
        result =
            (    base.MembersEqual(engineParameters)
                &&
                    (engineParameters.ClientLruSize == this.ClientLruSize)
                &&
                    (engineParameters.MaxClientAge == this.MaxClientAge)
                &&
                    (engineParameters.MaxTopicAge == this.MaxTopicAge)
                &&
                    (engineParameters.TopicLruSize == this.TopicLruSize)
            );

        return result;
    }


    /// <summary>
    /// Resets <c>MaxClientAge</c> property value to default.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "ClientAge")]
    protected void ResetMaxClientAge()
    {
        // The value is copied from the default raw object into Raw through the setter.
        MaxClientAge = DefaultRaw.MaxClientAge;
    }


    /// <summary>
    /// Returns whether <c>MaxClientAge</c> property should be serialized.
    /// </summary>
    /// <returns>True if the property should be serialized, false otherwise.</returns>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "ClientAge")]
    protected bool ShouldSerializeMaxClientAge()
    {
        // System.ComponentModel finds the ShouldSerializeX and ResetX pairs by name, so a value
        // equal to the default is neither persisted nor shown in bold.
        return (MaxClientAge != DefaultRaw.MaxClientAge);
    }


    /// <summary>
    /// Resets <c>MaxTopicAge</c> property value to default.
    /// </summary>
    protected void ResetMaxTopicAge()
    {
        MaxTopicAge = DefaultRaw.MaxTopicAge;
    }


    /// <summary>
    /// Returns whether <c>MaxTopicAge</c> property should be serialized.
    /// </summary>
    /// <returns>True if the property should be serialized, false otherwise.</returns>
    protected bool ShouldSerializeMaxTopicAge()
    {
        return (MaxTopicAge != DefaultRaw.MaxTopicAge);
    }


    /// <summary>
    /// Resets <c>ClientLruSize</c> property value to default.
    /// </summary>
    protected void ResetClientLruSize()
    {
        ClientLruSize = DefaultRaw.ClientLruSize;
    }


    /// <summary>
    /// Returns whether <c>ClientLruSize</c> property should be serialized.
    /// </summary>
    /// <returns>True if the property should be serialized, false otherwise.</returns>
    protected bool ShouldSerializeClientLruSize()
    {
        return (ClientLruSize != DefaultRaw.ClientLruSize);
    }


    /// <summary>
    /// Resets <c>TopicLruSize</c> property value to default.
    /// </summary>
    protected void ResetTopicLruSize()
    {
        TopicLruSize = DefaultRaw.TopicLruSize;
    }


    /// <summary>
    /// Returns whether <c>TopicLruSize</c> property should be serialized.
    /// </summary>
    /// <returns>True if the property should be serialized, false otherwise.</returns>
    protected bool ShouldSerializeTopicLruSize()
    {
        return (TopicLruSize != DefaultRaw.TopicLruSize);
    }


    [NotNull]
    private new IRawEasyDAEngineParameters DefaultRaw
    {
        // The cast throws InvalidCastException if the base's default object is not the DA raw
        // type.
        get { return (IRawEasyDAEngineParameters) base.DefaultRaw; }
    }


    [NotNull]
    private new IRawEasyDAEngineParameters Raw
    {
        // The new modifier hides the base member inside this class, so every property here gets
        // the DA-typed view of the same object.
        get { return (IRawEasyDAEngineParameters) base.Raw; }
    }
}

} // namespace BriviNex.EasyOpc.DataAccess
