/*
 * Holds the inputs for acknowledging an alarms-and-events condition: server and source
 * descriptors, a condition name, a UTC active time, a cookie, an acknowledger id and a comment,
 * plus the optional state object held by OperationArguments. Most constructor overloads fill in
 * missing values with the public defaults and lead into the eight-argument constructor, which
 * validates everything and assigns it through the property setters. The same seven values then
 * travel through equality, hashing, deep cloning, binary serialization and XML reading and
 * writing, each listing them in the same order. A new member has to join every one of those paths.
 */
#region Using directives

using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Security;
using System.Xml;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Storage;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;

#endregion


namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{

// ReSharper disable DoNotCallOverridableMethodsInConstructor

/// <summary>Contains arguments for the <see cref="OperationClasses.AEAcknowledgeCondition">AEAcknowledgeCondition</see> operation.</summary>
[Serializable]
[ComVisible(false)]
[Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.OperationModel.AEAcknowledgeConditionArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
public sealed partial class AEAcknowledgeConditionArguments
    : OperationArguments
{
    #region Public constants

    /// <summary>Contains the default value of the <see cref="AcknowledgerId">AcknowledgerId</see> property.</summary>
    public const string DefaultAcknowledgerId = "{BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.AEAcknowledgeConditionArguments}";

    /// <summary>Contains the default value of the <see cref="Comment">Comment</see> property.</summary>
    public const string DefaultComment = "";

    /// <summary>Contains the default value of the <see cref="ConditionName">ConditionName</see> property.</summary>
    public const string DefaultConditionName = "";

    #endregion

    #region Private data

    /// <summary>
    /// Backing field for AcknowledgerId; the property setter refuses null, so after construction it
    /// always holds a string.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _acknowledgerId;

    /// <summary>
    /// Backing field for ActiveTime, kept in UTC; every write passes AEUtilities.ValidateTime in
    /// the setter, and ActiveTimeLocal converts to and from this field instead of storing its own
    /// copy.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DateTime _activeTime;

    /// <summary>
    /// Backing field for Comment; the empty DefaultComment is allowed, while null is refused by the
    /// setter.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _comment;

    /// <summary>
    /// Backing field for ConditionName; an empty string is accepted, null is refused by the setter.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _conditionName;

    /// <summary>
    /// Backing field for ServerDescriptor; the copy constructor shares this reference with its
    /// source, while DeepClone puts a fresh descriptor here.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private ServerDescriptor _serverDescriptor;

    /// <summary>
    /// Backing field for SourceDescriptor, shared by the copy constructor and replaced by a deep
    /// copy in DeepClone, like the server descriptor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private AENodeDescriptor _sourceDescriptor;

    #endregion

    #region Construction and destruction

    /// <summary>A default constructor.</summary>
    public AEAcknowledgeConditionArguments()
        : this(DefaultServerDescriptor,
            DefaultSourceDescriptor,
            DefaultConditionName,
            DateTime.MinValue,
            0L,
            DefaultAcknowledgerId)
    {
    }

    /// <summary>A copy constructor.</summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public AEAcknowledgeConditionArguments([NotNull] AEAcknowledgeConditionArguments acknowledgeConditionArguments)
        : base(acknowledgeConditionArguments)
    {
        // C# runs base(acknowledgeConditionArguments) before this body, so this check guards the
        // property reads below rather than the base copy.
        ContractUtils.RequiresNotNull(acknowledgeConditionArguments, "acknowledgeConditionArguments");

        // With Code Contracts runtime checking these raise ArgumentException when a source
        // property is null; the assignments below depend on them.
        Contract.Requires<ArgumentException>(acknowledgeConditionArguments.ServerDescriptor != null);
        Contract.Requires<ArgumentException>(acknowledgeConditionArguments.SourceDescriptor != null);
        Contract.Requires<ArgumentException>(acknowledgeConditionArguments.ConditionName != null);
        Contract.Requires<ArgumentException>(acknowledgeConditionArguments.AcknowledgerId != null);
        Contract.Requires<ArgumentException>(acknowledgeConditionArguments.Comment != null);

        // Descriptors are copied by reference, so the new instance and its source share the same
        // descriptor objects; Clone goes through DeepClone when independent descriptors are
        // needed. Each value passes its setter's check again.
        ServerDescriptor = acknowledgeConditionArguments.ServerDescriptor;
        SourceDescriptor = acknowledgeConditionArguments.SourceDescriptor;
        ConditionName = acknowledgeConditionArguments.ConditionName;
        ActiveTime = acknowledgeConditionArguments.ActiveTime;
        Cookie = acknowledgeConditionArguments.Cookie;
        AcknowledgerId = acknowledgeConditionArguments.AcknowledgerId;
        Comment = acknowledgeConditionArguments.Comment;
    }

    /// <summary>A constructor that initializes the object to given values.</summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public AEAcknowledgeConditionArguments([NotNull] ServerDescriptor serverDescriptor,
        [NotNull] AENodeDescriptor sourceDescriptor,
        [NotNull] string conditionName,
        DateTime activeTime,
        long cookie,
        [NotNull] string acknowledgerId,
        [NotNull] string comment)
        : this(serverDescriptor, sourceDescriptor, conditionName, activeTime,
            cookie, acknowledgerId, comment, null)
    {
        // The chained eight-argument constructor has already validated and assigned every value
        // before this body runs, because the constructor initializer executes first; these checks
        // restate the rules for this overload's signature.
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.RequiresNotNull(sourceDescriptor, "sourceDescriptor");
        ContractUtils.RequiresNotNull(conditionName, "conditionName");
        AEUtilities.ValidateTime(activeTime, "activeTime");
        ContractUtils.RequiresNotNull(acknowledgerId, "acknowledgerId");
        ContractUtils.RequiresNotNull(comment, "comment");
    }

    /// <summary>A constructor that initializes the object to given values.</summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public AEAcknowledgeConditionArguments([NotNull] ServerDescriptor serverDescriptor,
        [NotNull] AENodeDescriptor sourceDescriptor,
        [NotNull] string conditionName,
        DateTime activeTime,
        long cookie,
        [NotNull] string acknowledgerId,
        [NotNull] string comment,
        [CanBeNull] object state)
        : base(state)
    {
        // All arguments are checked before any field is written, so a bad argument throws with no
        // value assigned; the state object has already been handed to base(state).
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.RequiresNotNull(sourceDescriptor, "sourceDescriptor");
        ContractUtils.RequiresNotNull(conditionName, "conditionName");
        // ValidateTime decides which DateTime values count as an acceptable UTC active time; the
        // ActiveTime setter calls it again, so on this path the value is checked twice.
        AEUtilities.ValidateTime(activeTime, "activeTime");
        ContractUtils.RequiresNotNull(acknowledgerId, "acknowledgerId");
        ContractUtils.RequiresNotNull(comment, "comment");

        // Assigning through the properties routes each value through its setter's check, which is
        // what makes the conditions listed in ObjectInvariant hold from construction on.
        ServerDescriptor = serverDescriptor;
        SourceDescriptor = sourceDescriptor;
        ConditionName = conditionName;
        ActiveTime = activeTime;
        // Cookie has no check; any long value, including the default 0, is stored as given.
        Cookie = cookie;
        AcknowledgerId = acknowledgerId;
        Comment = comment;
    }

    /// <summary>A constructor that initializes the object to given values.</summary>
    public AEAcknowledgeConditionArguments([NotNull] ServerDescriptor serverDescriptor,
        [NotNull] AENodeDescriptor sourceDescriptor,
        [NotNull] string conditionName,
        DateTime activeTime,
        long cookie,
        [NotNull] string acknowledgerId)
        : this(serverDescriptor, sourceDescriptor, conditionName, activeTime,
            cookie, acknowledgerId, DefaultComment)
    {
        // Supplies DefaultComment, the empty string, and otherwise matches the seven-argument
        // overload; its checks run after that whole chain has finished.
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.RequiresNotNull(sourceDescriptor, "sourceDescriptor");
        ContractUtils.RequiresNotNull(conditionName, "conditionName");
        AEUtilities.ValidateTime(activeTime, "activeTime");
        ContractUtils.RequiresNotNull(acknowledgerId, "acknowledgerId");
    }

    /// <summary>A constructor that initializes the object to given values.</summary>
    public AEAcknowledgeConditionArguments([NotNull] ServerDescriptor serverDescriptor,
        [NotNull] AENodeDescriptor sourceDescriptor,
        [NotNull] string conditionName,
        DateTime activeTime,
        long cookie)
        : this(serverDescriptor, sourceDescriptor, conditionName, activeTime,
            cookie, DefaultAcknowledgerId)
    {
        // Chain example: a call with cookie 42 passes DefaultAcknowledgerId, then DefaultComment,
        // then a null state, giving AcknowledgerId equal to DefaultAcknowledgerId, Comment "" and
        // Cookie 42.
        ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
        ContractUtils.RequiresNotNull(sourceDescriptor, "sourceDescriptor");
        ContractUtils.RequiresNotNull(conditionName, "conditionName");
        AEUtilities.ValidateTime(activeTime, "activeTime");
    }

    /// <summary>A constructor that initializes the object to given values.</summary>
    public AEAcknowledgeConditionArguments([NotNull] string machineName,
        [NotNull] string serverClass,
        [NotNull] string qualifiedSourceName,
        [NotNull] string conditionName,
        DateTime activeTime,
        long cookie,
        [NotNull] string acknowledgerId,
        [NotNull] string comment)
        : this(new ServerDescriptor(machineName, serverClass), new AENodeDescriptor(qualifiedSourceName),
            conditionName, activeTime, cookie, acknowledgerId, comment)
    {
        // The ServerDescriptor and AENodeDescriptor are built in the constructor initializer from
        // machineName, serverClass and qualifiedSourceName, so those constructors receive the raw
        // strings before any check in this body runs.
        ContractUtils.RequiresNotNull(machineName, "machineName");
        ContractUtils.RequiresNotNull(serverClass, "serverClass");
        ContractUtils.RequiresNotNull(qualifiedSourceName, "qualifiedSourceName");
        ContractUtils.RequiresNotNull(conditionName, "conditionName");
        AEUtilities.ValidateTime(activeTime, "activeTime");
        ContractUtils.RequiresNotNull(acknowledgerId, "acknowledgerId");
        ContractUtils.RequiresNotNull(comment, "comment");
    }

    /// <summary>A constructor that initializes the object to given values.</summary>
    public AEAcknowledgeConditionArguments([NotNull] string machineName,
        [NotNull] string serverClass,
        [NotNull] string qualifiedSourceName,
        [NotNull] string conditionName,
        DateTime activeTime,
        long cookie,
        [NotNull] string acknowledgerId)
        : this(machineName, serverClass, qualifiedSourceName, conditionName, activeTime,
            cookie, acknowledgerId, DefaultComment)
    {
        // Defaults the comment and then goes through the string-based overload above, which builds
        // the two descriptors.
        ContractUtils.RequiresNotNull(machineName, "machineName");
        ContractUtils.RequiresNotNull(serverClass, "serverClass");
        ContractUtils.RequiresNotNull(qualifiedSourceName, "qualifiedSourceName");
        ContractUtils.RequiresNotNull(conditionName, "conditionName");
        AEUtilities.ValidateTime(activeTime, "activeTime");
        ContractUtils.RequiresNotNull(acknowledgerId, "acknowledgerId");
    }

    /// <summary>A constructor that initializes the object to given values.</summary>
    public AEAcknowledgeConditionArguments([NotNull] string machineName,
        [NotNull] string serverClass,
        [NotNull] string qualifiedSourceName,
        [NotNull] string conditionName,
        DateTime activeTime,
        long cookie)
        : this(machineName, serverClass, qualifiedSourceName, conditionName, activeTime,
            cookie, DefaultAcknowledgerId)
    {
        // Defaults the acknowledger id and leads through the other two string-based overloads to
        // the descriptor-based constructors; these checks likewise run last.
        ContractUtils.RequiresNotNull(machineName, "machineName");
        ContractUtils.RequiresNotNull(serverClass, "serverClass");
        ContractUtils.RequiresNotNull(qualifiedSourceName, "qualifiedSourceName");
        ContractUtils.RequiresNotNull(conditionName, "conditionName");
        AEUtilities.ValidateTime(activeTime, "activeTime");
    }
    
    /// <summary>A constructor that initializes the object from serialized data.</summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    private AEAcknowledgeConditionArguments([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // Reads back what GetObjectData stored: the key names and the GetValue, GetString,
        // GetDateTime and GetInt64 calls must match the names and types written there. Values pass
        // through the setters, so a null string or descriptor in the stream is refused.
        ContractUtils.RequiresNotNull(info, "info");

        ServerDescriptor = (ServerDescriptor)info.GetValue("ServerDescriptor", typeof(ServerDescriptor));
        SourceDescriptor = (AENodeDescriptor)info.GetValue("SourceDescriptor", typeof(AENodeDescriptor));
        ConditionName = info.GetString("ConditionName");
        ActiveTime = info.GetDateTime("ActiveTime");
        Cookie = info.GetInt64("Cookie");
        AcknowledgerId = info.GetString("AcknowledgerId");
        Comment = info.GetString("Comment");
    }

    #endregion

    #region Public properties

    /// <summary>The default value of the <see cref="ServerDescriptor">ServerDescriptor</see> property.</summary>
    [NotNull]
    public static ServerDescriptor DefaultServerDescriptor
    {
        // Returns the shared ServerDescriptor.Empty, which serves as the default in the default
        // constructor, in ResetServerDescriptor and on both sides of the XML read and write.
        get
        {
            ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
            return ServerDescriptor.Empty;
        }
    }

    /// <summary>The default value of the <see cref="SourceDescriptor">SourceDescriptor</see> property.</summary>
    [NotNull]
    public static AENodeDescriptor DefaultSourceDescriptor
    {
        // Returns AENodeDescriptor.Root, used for the source node in the same places
        // DefaultServerDescriptor is used for the server.
        get
        {
            ContractUtils.EnsuresNotNullResult<AENodeDescriptor>();
            return AENodeDescriptor.Root;
        }
    }

    /// <summary>Gets or sets the OPC server descriptor that is an argument to the operation.</summary>
    [Description("Gets or sets the OPC server descriptor that is an argument to the operation.")]
    [PropertyBehavior(true)]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public ServerDescriptor ServerDescriptor
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
            return _serverDescriptor;
        }
        set
        {
            // Refusing null keeps the getter's non-null result and the invariant true; the
            // descriptor is stored by reference, not copied.
            ContractUtils.RequiresNotNull(value, "value");
            _serverDescriptor = value;
        }
    }

    /// <summary>Contains fully qualified source name.</summary>
    [Description("Contains fully qualified source name.")]
    [PropertyBehavior(true)]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public AENodeDescriptor SourceDescriptor
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<AENodeDescriptor>();
            return _sourceDescriptor;
        }
        set
        {
            // Same rule as ServerDescriptor: null is refused and the reference is kept as given.
            ContractUtils.RequiresNotNull(value, "value");
            _sourceDescriptor = value;
        }
    }

    /// <summary>A condition name, identifying the condition that is being acknowledged.</summary>
    [Description("A condition name, identifying the condition that is being acknowledged.")]
    [DefaultValue(DefaultConditionName)]
    [PropertyBehavior(true)]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string ConditionName
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return _conditionName;
        }
        set
        {
            // Only null is refused; the empty string, which is also the default, is accepted.
            ContractUtils.RequiresNotNull(value, "value");
            _conditionName = value;
        }
    }

    /// <summary>An active time corresponding to the Source and Condition Name pair. In UTC.</summary>
    [Description("An active time corresponding to the Source and Condition Name pair. In UTC.")]
    [RefreshProperties(RefreshProperties.All)]
    [PropertyBehavior(true)]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public DateTime ActiveTime
    {
        get
        {
            return _activeTime;
        }
        set
        {
            // Every write, including those from constructors, deserialization and XML reading,
            // goes through ValidateTime; the attributes above list UTC and boundary values as
            // valid and local or unspecified kinds as raising ArgumentException.
            AEUtilities.ValidateTime(value, "value");
            _activeTime = value;
        }
    }

    /// <summary>An active time corresponding to the Source and Condition Name pair. In local time.</summary>
    [Description("An active time corresponding to the Source and Condition Name pair. In local time.")]
    [RefreshProperties(RefreshProperties.All)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [PropertyBehavior(false)]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(ArgumentException))]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public DateTime ActiveTimeLocal
    {
        get
        {
            // Computed from the stored UTC value on each read; no local value is kept.
            return ActiveTime.ToLocalTime();
        }
        set
        {
            // Validates the local form, then stores its UTC equivalent; for example, on a machine
            // at UTC+2, setting 14:00 local stores 12:00 UTC, which the ActiveTime setter checks
            // once more.
            AEUtilities.ValidateTimeLocal(value, "value");
            ActiveTime = value.ToUniversalTime();
        }
    }

    /// <summary>A server supplied "cookie".</summary>
    [Description("A server supplied \"cookie\".")]
    [DefaultValue(0L)]
    [PropertyBehavior(true)]
    public long Cookie { get; set; }

    /// <summary>A string passed in by the client, identifying who is acknowledging the condition.</summary>
    [Description("A string passed in by the client, identifying who is acknowledging the condition.")]
    [DefaultValue(DefaultAcknowledgerId)]
    [PropertyBehavior(true)]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string AcknowledgerId
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return _acknowledgerId;
        }
        set
        {
            // Only null is refused; overloads without an acknowledgerId parameter supply
            // DefaultAcknowledgerId.
            ContractUtils.RequiresNotNull(value, "value");
            _acknowledgerId = value;
        }
    }

    /// <summary>Comment string passed in by the client associated with acknowledging the condition.</summary>
    [Description("Comment string passed in by the client associated with acknowledging the condition.")]
    [DefaultValue(DefaultComment)]
    [PropertyBehavior(true)]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string Comment
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return _comment;
        }
        set
        {
            // Only null is refused; overloads without a comment parameter supply the empty
            // DefaultComment.
            ContractUtils.RequiresNotNull(value, "value");
            _comment = value;
        }
    }

    #endregion

    #region Public methods

    /// <summary>Compares to another object for equality. </summary>
    /// <param name="left">The first instance.</param>
    /// <param name="right">The second instance.</param>
    /// <returns><b>true</b> when instances are equal.</returns>
    public static bool operator ==([CanBeNull] AEAcknowledgeConditionArguments left, [CanBeNull] AEAcknowledgeConditionArguments right)
    {
        // Reference equality first covers the same instance and two nulls; for example, null ==
        // null returns true here without calling Equals.
        if (ReferenceEquals(left, right))
            return true;
        // Casting to object compares references directly instead of calling this operator again
        // recursively; one null and one non-null operand gives false.
        if (((object)left == null) || ((object)right == null))
            return false;
        return left.Equals(right);
    }

    /// <summary>Compares to another object for difference. </summary>
    /// <param name="left">The first instance.</param>
    /// <param name="right">The second instance.</param>
    /// <returns><b>true</b> when instances are not equal.</returns>
    public static bool operator !=([CanBeNull] AEAcknowledgeConditionArguments left, [CanBeNull] AEAcknowledgeConditionArguments right)
    {
        // Defined as the negation of == so the two operators can never disagree.
        return !(left == right);
    }

    /// <summary>Compares to another object for equality. </summary>
    /// <param name="other">An object to compare this instance to.</param>
    /// <returns>Returns <b>true</b> when this instance and <paramref name="other"/> are equal.</returns>
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public bool Equals([CanBeNull] AEAcknowledgeConditionArguments other)
    {
        if ((object)other == null)
            return false;
        // Compares the base class state first, then each value in the order it is serialized;
        // descriptors are compared with == and strings by value, so two separately built instances
        // holding equal values compare equal.
        return
            base.Equals(other) &&
            (other._serverDescriptor == _serverDescriptor) &&
            (other._sourceDescriptor == _sourceDescriptor) &&
            (other._conditionName == _conditionName) &&
            (other._activeTime == _activeTime) &&
            (other.Cookie == Cookie) &&
            (other._acknowledgerId == _acknowledgerId) &&
            (other._comment == _comment);
    }
    
    /// <summary>Compares to another object for equality.</summary>
    /// <param name="obj">An object to compare this instance to.</param>
    /// <returns>Returns <b>true</b> when this instance and <paramref name="obj"/> are equal.</returns>
    [ContractVerification(false)]
    public override bool Equals([CanBeNull] object obj)
    {
        // The exact GetType comparison rejects null and any other type before the cast; the typed
        // overload then compares the values.
        if ((obj == null) || (GetType() != obj.GetType()))
            return false;
        AEAcknowledgeConditionArguments typedObj = (AEAcknowledgeConditionArguments) obj;
        return Equals(typedObj);
    }

    /// <summary>Returns the hash code.</summary>
    /// <returns>Returns the hash code.</returns>
    public override int GetHashCode()
    {
        // XORs the base hash with the hash of every value that Equals compares, so equal instances
        // give equal hashes as long as each member's hash agrees with its ==; the trailing ^ 0
        // leaves the result unchanged. All properties are settable, so the hash follows the
        // current values.
        return
            base.GetHashCode() ^
            _serverDescriptor.GetHashCode() ^
            _sourceDescriptor.GetHashCode() ^
            _conditionName.GetHashCode() ^
            _activeTime.GetHashCode() ^
            Cookie.GetHashCode() ^
            _acknowledgerId.GetHashCode() ^
            _comment.GetHashCode() ^
            0;
    }

    /// <summary>Creates a copy of this instance.</summary>
    /// <returns>A copy of this instance.</returns>
    public override object Clone()
    {
        // Returns an independent copy through DeepClone rather than the copy constructor, which
        // shares the descriptors.
        return DeepClone();
    }

    /// <summary>
    /// Writes the base data and then each value under a fixed key; the private SerializationInfo
    /// constructor reads the same keys back, so renaming a key here requires renaming it there.
    /// </summary>
    [SecurityCritical]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        NoContract.RequiresNotNull(info, "info");

        // Base data goes first, matching base(info, context) in the deserializing constructor.
        base.GetObjectData(info, context);
        info.AddValue("ServerDescriptor", _serverDescriptor);
        info.AddValue("SourceDescriptor", _sourceDescriptor);
        info.AddValue("ConditionName", _conditionName);
        info.AddValue("ActiveTime", _activeTime);
        // Cookie is written as a long, which the deserializing constructor reads with GetInt64.
        info.AddValue("Cookie", Cookie);
        info.AddValue("AcknowledgerId", _acknowledgerId);
        info.AddValue("Comment", _comment);
    }

    /// <summary>Reads the ordinary properties from their XML elements.</summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        NoContract.RequiresNotNull(reader, "reader");

        // The base elements are read first because an XmlReader only moves forward and
        // WriteXmlElement writes them first.
        base.ReadXmlElement(reader);

        // Elements are read in exactly the order WriteXmlElement writes them, each in XmlNs and
        // with the same default the writer passes; assigning through the setters means an invalid
        // value raises that setter's exception.
        ServerDescriptor = reader.DeserializeWithDefault<ServerDescriptor>("ServerDescriptor", XmlNs, DefaultServerDescriptor);
        SourceDescriptor = reader.DeserializeWithDefault<AENodeDescriptor>("SourceDescriptor", XmlNs, DefaultSourceDescriptor);
        ConditionName = reader.ReadElementContentAsStringWithDefault("ConditionName", XmlNs, DefaultConditionName);
        // DateTime.MinValue is the default on both the read and the write side; the writer uses
        // RoundtripKind so the DateTimeKind of the UTC value is kept in the text.
        ActiveTime = reader.ReadElementContentAsDateTimeWithDefault("ActiveTime", XmlNs, DateTime.MinValue);
        Cookie = reader.ReadElementContentAsLongWithDefault("Cookie", XmlNs, 0L);
        AcknowledgerId = reader.ReadElementContentAsStringWithDefault("AcknowledgerId", XmlNs, DefaultAcknowledgerId);
        Comment = reader.ReadElementContentAsStringWithDefault("Comment", XmlNs, DefaultComment);

    }

    /// <summary>Serializes an ordinary property into an XML element.</summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        NoContract.RequiresNotNull(writer, "writer");

        base.WriteXmlElement(writer);

        // Each element is written with the same default that ReadXmlElement uses for it; the
        // helpers receive both the current value and that default.
        writer.SerializeWithDefault("ServerDescriptor", XmlNs, _serverDescriptor, DefaultServerDescriptor);
        writer.SerializeWithDefault("SourceDescriptor", XmlNs, _sourceDescriptor, DefaultSourceDescriptor);
        writer.WriteElementStringWithDefault("ConditionName", XmlNs, _conditionName, DefaultConditionName);
        writer.WriteElementStringAsDateTimeWithDefault("ActiveTime", XmlNs, _activeTime, XmlDateTimeSerializationMode.RoundtripKind, DateTime.MinValue);
        writer.WriteElementStringAsLongWithDefault("Cookie", XmlNs, Cookie, 0L);
        writer.WriteElementStringWithDefault("AcknowledgerId", XmlNs, _acknowledgerId, DefaultAcknowledgerId);
        writer.WriteElementStringWithDefault("Comment", XmlNs, _comment, DefaultComment);

    }

    #endregion

    #region Private methods

    // ReSharper disable UnusedMember.Local
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId="TurnOff")]
    private void ResetActiveTime()
    {
        // System.ComponentModel finds ResetX and ShouldSerializeX methods by name through
        // reflection, so these private methods have no direct callers, and renaming one breaks
        // that link.
        ActiveTime = DefaultActiveTime;
    }

    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId="TurnOff")]
    private bool ShouldSerializeActiveTime()
    {
        // Reports whether ActiveTime differs from DefaultActiveTime, so the value is serialized by
        // designers only when it has been changed.
        return (ActiveTime != DefaultActiveTime);
    }

    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId="TurnOff")]
    private void ResetActiveTimeLocal()
    {
        // Writes through ActiveTimeLocal, so the value is validated as a local time and stored
        // converted to UTC.
        ActiveTimeLocal = DefaultActiveTimeLocal;
    }

    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId="TurnOff")]
    private bool ShouldSerializeActiveTimeLocal()
    {
        // Compares the local form against DefaultActiveTimeLocal.
        return (ActiveTimeLocal != DefaultActiveTimeLocal);
    }

    private void ResetServerDescriptor()
    {
        // Restores the shared ServerDescriptor.Empty default through the validating setter.
        ServerDescriptor = DefaultServerDescriptor;
    }
    // ReSharper restore UnusedMember.Local

    private bool ShouldSerializeServerDescriptor()
    {
        // The result depends on != for ServerDescriptor, the same comparison Equals applies to
        // this value.
        return (ServerDescriptor != DefaultServerDescriptor);
    }

    // ReSharper disable UnusedMember.Local
    private void ResetSourceDescriptor()
    {
        // Restores AENodeDescriptor.Root through the validating setter.
        SourceDescriptor = DefaultSourceDescriptor;
    }
    // ReSharper restore UnusedMember.Local

    private bool ShouldSerializeSourceDescriptor()
    {
        // Uses != on the source descriptors, in the same way ShouldSerializeServerDescriptor does
        // for the server.
        return (SourceDescriptor != DefaultSourceDescriptor);
    }

    /// <summary>
    /// The namespace for every element this class reads and writes; reader and writer share it, so
    /// changing the string makes previously written elements stop matching by namespace.
    /// </summary>
    [NotNull]
    private string XmlNs
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return "BriviNex/2008/EasyOpc/AEAcknowledgeConditionArguments";
        }
    }

    /// <summary>Does the deep-clone operation.</summary>
    [NotNull]
    private AEAcknowledgeConditionArguments DeepClone()
    {
        // Builds a new instance through the validating eight-argument constructor with deep copies
        // of both descriptors; strings, the time and the cookie are passed as they are, and the
        // State reference is passed on unchanged.
        ContractUtils.EnsuresNotNullResult<AEAcknowledgeConditionArguments>();
        return new AEAcknowledgeConditionArguments(_serverDescriptor.DeepClone(),
            _sourceDescriptor.DeepClone(), _conditionName, _activeTime, Cookie, _acknowledgerId, _comment, State);
    }

    #endregion

    #region Invariant

    /// <summary>
    /// Code Contracts invariant: every reference field is non-null and the active time passes
    /// AEUtilities.IsValidTime, the same conditions the setters enforce; the tooling runs it
    /// because of ContractInvariantMethod, not because any code here calls it.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_acknowledgerId != null);
        Contract.Invariant(AEUtilities.IsValidTime(_activeTime));
        Contract.Invariant(_comment != null);
        Contract.Invariant(_conditionName != null);
        Contract.Invariant(_serverDescriptor != null);
        Contract.Invariant(_sourceDescriptor != null);
    }
    #endregion
}

}
