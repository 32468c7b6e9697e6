using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.ValueDomains;

// ReSharper disable ArrangeAccessorOwnerBody

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{

#region Class AEAcknowledgeConditionArguments

/// <summary>
/// Operation arguments containing information for acknowledging a single OPC-A&amp;E condition.
/// </summary>
/// <remarks>
/// This class corresponds to a number of arguments in the specification of a single method in
/// the "library style" <see cref="VAEServer"/> object of this library, as shown in the table below.<br/>
/// <br/>
/// <note type="implementnotes">We use serializable class <b>Object</b> (reference type), rather than <b>ValueType</b>
/// (value type), for the following reasons. First, the structure would have a self-referential declaration.
/// Second, we would have to create a clone in the <b>Clone</b> method. Third, the class is not expected to be
/// used in situations that require value semantics.</note>
///
/// <list type="table">
///   <listheader>
///     <term><b>Method argument</b></term>
///     <description><b>Property or inherited from base class</b></description>
///   </listheader>
///   <item>
///     <term><i>serverDescriptor</i></term>
///     <description><see cref="ServerDescriptor" qualifyHint="true"/></description>
///   </item>
///   <item>
///     <term><i>sourceDescriptor</i></term>
///     <description><see cref="SourceDescriptor" qualifyHint="true"/></description>
///   </item>
///   <item>
///     <term><i>conditionName</i></term>
///     <description><see cref="ConditionName" qualifyHint="true"/></description>
///   </item>
///   <item>
///     <term><i>activeTime</i></term>
///     <description><see cref="ActiveTime" qualifyHint="true"/></description>
///   </item>
///   <item>
///     <term><i>cookie</i></term>
///     <description><see cref="Cookie" qualifyHint="true"/></description>
///   </item>
///   <item>
///     <term><i>acknowledgerId</i></term>
///     <description><see cref="AcknowledgerId" qualifyHint="true"/></description>
///   </item>
///   <item>
///     <term><i>comment</i></term>
///     <description><see cref="Comment" qualifyHint="true"/></description>
///   </item>
/// </list>
///
/// <para>An instance of this class is normally passed in as an argument to one of the Acknowledge methods of the
/// <see cref="VAEServer"/> object.</para>
/// </remarks>
/// <seealso cref="VAEServer.AcknowledgeCondition(AEAcknowledgeConditionArguments)"/>
[Serializable]
[ComVisible(false)]
[DisplayName("OPC-A&E Acknowledge Condition Arguments")]
[Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.OperationModel.AEAcknowledgeConditionArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class AEAcknowledgeConditionArguments : OperationArguments
{
    #region Default Values

    /// <summary>
    /// The default value of <see cref="AcknowledgerId"/>.
    /// </summary>
    public const string DefaultAcknowledgerId = "{BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.AEAcknowledgeConditionArguments}";

    /// <summary>
    /// The default value of <see cref="Comment"/>.
    /// </summary>
    public const string DefaultComment = "";

    /// <summary>
    /// The default value of <see cref="ConditionName"/>.
    /// </summary>
    public const string DefaultConditionName = "";

    #endregion

    #region Private Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _acknowledgerId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DateTime _activeTime;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _comment;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _conditionName;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private ServerDescriptor _serverDescriptor;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private AENodeDescriptor _sourceDescriptor;

    #endregion

    #region Construction and Destruction

    /// <summary>
    /// Default constructor.
    /// </summary>
    /// <inheritdoc path="/remarks/note[@type='implementnotes']" />
    /// <seealso cref="DefaultServerDescriptor"/>
    /// <seealso cref="DefaultSourceDescriptor"/>
    /// <seealso cref="DefaultConditionName"/>
    /// <seealso cref="DefaultActiveTime"/>
    public AEAcknowledgeConditionArguments()
        : this(
            DefaultServerDescriptor,
            DefaultSourceDescriptor,
            DefaultConditionName,
            DateTime.MinValue,
            0L,
            DefaultAcknowledgerId)
    {
    }



    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="acknowledgeConditionArguments">The object to copy from.</param>
    /// <inheritdoc path="/remarks/note[@type='implementnotes']" />
    public AEAcknowledgeConditionArguments([NotNull] AEAcknowledgeConditionArguments acknowledgeConditionArguments)
        // ReSharper disable once ConditionIsAlwaysTrueOrFalse
        : base(Always.PassThroughNonNull(acknowledgeConditionArguments, "acknowledgeConditionArguments"))
    {
        // Copying goes through the setters, so the copy passes the same null and time checks as
        // any other instance. Descriptor references are assigned, not cloned, so both instances
        // share the same descriptor objects.
        ServerDescriptor = acknowledgeConditionArguments.ServerDescriptor;
        SourceDescriptor = acknowledgeConditionArguments.SourceDescriptor;
        ConditionName = acknowledgeConditionArguments.ConditionName;
        ActiveTime = acknowledgeConditionArguments.ActiveTime;
        // Cookie has no validation; every long value, including zero and negatives, is copied as
        // is.
        Cookie = acknowledgeConditionArguments.Cookie;
        AcknowledgerId = acknowledgeConditionArguments.AcknowledgerId;
        Comment = acknowledgeConditionArguments.Comment;
    }



    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="serverDescriptor"><see cref="ServerDescriptor" qualifyHint="true"/></param>
    /// <param name="sourceDescriptor"><see cref="SourceDescriptor" qualifyHint="true"/></param>
    /// <param name="conditionName"><see cref="ConditionName" qualifyHint="true"/></param>
    /// <param name="activeTime"><see cref="ActiveTime" qualifyHint="true"/></param>
    /// <param name="cookie"><see cref="Cookie" qualifyHint="true"/></param>
    /// <param name="acknowledgerId"><see cref="AcknowledgerId" qualifyHint="true"/></param>
    /// <param name="comment"><see cref="Comment" qualifyHint="true"/></param>
    /// <inheritdoc path="/remarks/note[@type='implementnotes']" />
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="activeTime"/> is not valid; see the <see cref="AEUtilities.ValidateTime"/>) method.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="serverDescriptor" />, <paramref name="sourceDescriptor" />, <paramref name="conditionName" />,
    /// <paramref name="acknowledgerId" /> or <paramref name="comment" /> is <see langword="null"/>.
    /// </exception>
    public AEAcknowledgeConditionArguments(
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceDescriptor,
        [NotNull] string conditionName,
        DateTime activeTime, long cookie,
        [NotNull] string acknowledgerId, [NotNull] string comment)
        : this(
            Always.PassThroughNonNull(serverDescriptor, "serverDescriptor"),
            Always.PassThroughNonNull(sourceDescriptor, "sourceDescriptor"),
            Always.PassThroughNonNull(conditionName, "conditionName"),
            activeTime, cookie,
            Always.PassThroughNonNull(acknowledgerId, "acknowledgerId"),
            Always.PassThroughNonNull(comment, "comment"),
            null)
    {
        // The chained constructor has already validated activeTime; this call repeats the check
        // after that constructor has run.
        AEUtilities.ValidateTime(activeTime, "activeTime");
    }



    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="serverDescriptor"><see cref="ServerDescriptor" qualifyHint="true"/></param>
    /// <param name="sourceDescriptor"><see cref="SourceDescriptor" qualifyHint="true"/></param>
    /// <param name="conditionName"><see cref="ConditionName" qualifyHint="true"/></param>
    /// <param name="activeTime"><see cref="ActiveTime" qualifyHint="true"/></param>
    /// <param name="cookie"><see cref="Cookie" qualifyHint="true"/></param>
    /// <param name="acknowledgerId"><see cref="AcknowledgerId" qualifyHint="true"/></param>
    /// <param name="comment"><see cref="Comment" qualifyHint="true"/></param>
    /// <param name="state">An arbitrary object which can be used to store custom state information.</param>
    /// <inheritdoc path="/remarks/note[@type='implementnotes']" />
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="activeTime"/> is not valid; see the <see cref="AEUtilities.ValidateTime"/>) method.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="serverDescriptor" />, <paramref name="sourceDescriptor" />, <paramref name="conditionName" />,
    /// <paramref name="acknowledgerId" /> or <paramref name="comment" /> is <see langword="null"/>.
    /// </exception>
    public AEAcknowledgeConditionArguments(
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceDescriptor,
        [NotNull] string conditionName,
        DateTime activeTime, long cookie,
        [NotNull] string acknowledgerId, [NotNull] string comment,
        [CanBeNull] object state)
            : base(state)
    {
        // This constructor is the one every other overload chains to, so all argument checks run
        // here before any property is assigned; the setters repeat the null checks, which keeps
        // each field non-null however it is set.
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresNotNull(sourceDescriptor, "sourceDescriptor");
        Always.RequiresNotNull(conditionName, "conditionName");
        // Time validation runs before any field is written, so an invalid time leaves no partly
        // filled instance to observe.
        AEUtilities.ValidateTime(activeTime, "activeTime");
        Always.RequiresNotNull(acknowledgerId, "acknowledgerId");
        Always.RequiresNotNull(comment, "comment");

        ServerDescriptor = serverDescriptor;
        SourceDescriptor = sourceDescriptor;
        ConditionName = conditionName;
        ActiveTime = activeTime;
        Cookie = cookie;
        AcknowledgerId = acknowledgerId;
        Comment = comment;
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="serverDescriptor"><see cref="ServerDescriptor" qualifyHint="true"/></param>
    /// <param name="sourceDescriptor"><see cref="SourceDescriptor" qualifyHint="true"/></param>
    /// <param name="conditionName"><see cref="ConditionName" qualifyHint="true"/></param>
    /// <param name="activeTime"><see cref="ActiveTime" qualifyHint="true"/></param>
    /// <param name="cookie"><see cref="Cookie" qualifyHint="true"/></param>
    /// <param name="acknowledgerId"><see cref="AcknowledgerId" qualifyHint="true"/></param>
    /// <inheritdoc path="/remarks/note[@type='implementnotes']" />
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="activeTime"/> is not valid; see the <see cref="AEUtilities.ValidateTime"/>) method.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="serverDescriptor" />, <paramref name="sourceDescriptor" />, <paramref name="conditionName" />
    /// or <paramref name="acknowledgerId" /> is <see langword="null"/>.
    /// </exception>
    public AEAcknowledgeConditionArguments(
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceDescriptor,
        [NotNull] string conditionName,
        DateTime activeTime, long cookie,
        [NotNull] string acknowledgerId)
            : this(
                Always.PassThroughNonNull(serverDescriptor, "serverDescriptor"),
                Always.PassThroughNonNull(sourceDescriptor, "sourceDescriptor"),
                Always.PassThroughNonNull(conditionName, "conditionName"),
                activeTime, cookie,
                Always.PassThroughNonNull(acknowledgerId, "acknowledgerId"),
                DefaultComment)
    {
        AEUtilities.ValidateTime(activeTime, "activeTime");
    }



    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="serverDescriptor"><see cref="ServerDescriptor" qualifyHint="true"/></param>
    /// <param name="sourceDescriptor"><see cref="SourceDescriptor" qualifyHint="true"/></param>
    /// <param name="conditionName"><see cref="ConditionName" qualifyHint="true"/></param>
    /// <param name="activeTime"><see cref="ActiveTime" qualifyHint="true"/></param>
    /// <param name="cookie"><see cref="Cookie" qualifyHint="true"/></param>
    /// <inheritdoc path="/remarks/note[@type='implementnotes']" />
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="activeTime"/> is not valid; see the <see cref="AEUtilities.ValidateTime"/>) method.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="serverDescriptor" />, <paramref name="sourceDescriptor" /> or <paramref name="conditionName" />
    /// is <see langword="null"/>.
    /// </exception>
    public AEAcknowledgeConditionArguments(
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceDescriptor,
        [NotNull] string conditionName,
        DateTime activeTime, long cookie)
            : this(
                Always.PassThroughNonNull(serverDescriptor, "serverDescriptor"),
                Always.PassThroughNonNull(sourceDescriptor, "sourceDescriptor"),
                Always.PassThroughNonNull(conditionName, "conditionName"),
                activeTime, cookie,
                DefaultAcknowledgerId)
    {
        AEUtilities.ValidateTime(activeTime, "activeTime");
    }



    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="machineName">Machine name.</param>
    /// <param name="serverClass">Server class.</param>
    /// <param name="qualifiedSourceName"><see cref="AENodeDescriptor.QualifiedName" qualifyHint="true"/></param>
    /// <param name="conditionName"><see cref="ConditionName" qualifyHint="true"/></param>
    /// <param name="activeTime"><see cref="ActiveTime" qualifyHint="true"/></param>
    /// <param name="cookie"><see cref="Cookie" qualifyHint="true"/></param>
    /// <param name="acknowledgerId"><see cref="AcknowledgerId" qualifyHint="true"/></param>
    /// <param name="comment"><see cref="Comment" qualifyHint="true"/></param>
    /// <inheritdoc path="/remarks/note[@type='implementnotes']" />
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="activeTime"/> is not valid; see the <see cref="AEUtilities.ValidateTime"/>) method.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="machineName" />, <paramref name="serverClass" />, <paramref name="qualifiedSourceName" />,
    /// <paramref name="conditionName" />, <paramref name="acknowledgerId" /> or <paramref name="comment" />
    /// is <see langword="null"/>.
    /// </exception>
    public AEAcknowledgeConditionArguments(
        [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string qualifiedSourceName,
        [NotNull] string conditionName,
        DateTime activeTime, long cookie,
        [NotNull] string acknowledgerId, [NotNull] string comment)
            : this(
                new ServerDescriptor(Always.PassThroughNonNull(machineName, "machineName"), Always.PassThroughNonNull(serverClass, "serverClass")),
                new AENodeDescriptor(Always.PassThroughNonNull(qualifiedSourceName, "qualifiedSourceName")),
                Always.PassThroughNonNull(conditionName, "conditionName"),
                activeTime, cookie,
                Always.PassThroughNonNull(acknowledgerId, "acknowledgerId"),
                Always.PassThroughNonNull(comment, "comment"))
    {
        AEUtilities.ValidateTime(activeTime, "activeTime");
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="machineName">Machine name.</param>
    /// <param name="serverClass">Server class.</param>
    /// <param name="qualifiedSourceName"><see cref="AENodeDescriptor.QualifiedName" qualifyHint="true"/></param>
    /// <param name="conditionName"><see cref="ConditionName" qualifyHint="true"/></param>
    /// <param name="activeTime"><see cref="ActiveTime" qualifyHint="true"/></param>
    /// <param name="cookie"><see cref="Cookie" qualifyHint="true"/></param>
    /// <param name="acknowledgerId"><see cref="AcknowledgerId" qualifyHint="true"/></param>
    /// <inheritdoc path="/remarks/note[@type='implementnotes']" />
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="activeTime"/> is not valid; see the <see cref="AEUtilities.ValidateTime"/>) method.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="machineName" />, <paramref name="serverClass" />, <paramref name="qualifiedSourceName" />,
    /// <paramref name="conditionName" /> or <paramref name="acknowledgerId" /> is <see langword="null"/>.
    /// </exception>
    public AEAcknowledgeConditionArguments(
        [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string qualifiedSourceName,
        [NotNull] string conditionName,
        DateTime activeTime, long cookie,
        [NotNull] string acknowledgerId)
            : this(
                Always.PassThroughNonNull(machineName, "machineName"),
                Always.PassThroughNonNull(serverClass, "serverClass"),
                Always.PassThroughNonNull(qualifiedSourceName, "qualifiedSourceName"),
                Always.PassThroughNonNull(conditionName, "conditionName"),
                activeTime, cookie,
                Always.PassThroughNonNull(acknowledgerId, "acknowledgerId"),
                DefaultComment)
    {
        AEUtilities.ValidateTime(activeTime, "activeTime");
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="machineName">Machine name.</param>
    /// <param name="serverClass">Server class.</param>
    /// <param name="qualifiedSourceName"><see cref="AENodeDescriptor.QualifiedName" qualifyHint="true"/></param>
    /// <param name="conditionName"><see cref="ConditionName" qualifyHint="true"/></param>
    /// <param name="activeTime"><see cref="ActiveTime" qualifyHint="true"/></param>
    /// <param name="cookie"><see cref="Cookie" qualifyHint="true"/></param>
    /// <inheritdoc path="/remarks/note[@type='implementnotes']" />
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="activeTime"/> is not valid; see the <see cref="AEUtilities.ValidateTime"/>) method.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="machineName" />, <paramref name="serverClass" />, <paramref name="qualifiedSourceName" />
    /// or <paramref name="conditionName" /> is <see langword="null"/>.
    /// </exception>
    public AEAcknowledgeConditionArguments(
        [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
        [NotNull] string serverClass,
        [NotNull] string qualifiedSourceName,
        [NotNull] string conditionName,
        DateTime activeTime, long cookie)
            : this(
                Always.PassThroughNonNull(machineName, "machineName"),
                Always.PassThroughNonNull(serverClass, "serverClass"),
                Always.PassThroughNonNull(qualifiedSourceName, "qualifiedSourceName"),
                Always.PassThroughNonNull(conditionName, "conditionName"),
                activeTime, cookie,
                DefaultAcknowledgerId)
    {
        AEUtilities.ValidateTime(activeTime, "activeTime");
    }



    /// <summary>
    /// Deserialization constructor.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination for this serialization.</param>
    /// <inheritdoc path="/remarks/note[@type='implementnotes']" />
    private AEAcknowledgeConditionArguments([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, "info"), context)
    {
        // Values are read by the names written in GetObjectData; renaming a key on either side
        // breaks reading of previously saved data.
        ServerDescriptor = info.GetObjectNotNull<ServerDescriptor>("ServerDescriptor");
        SourceDescriptor = info.GetObjectNotNull<AENodeDescriptor>("SourceDescriptor");
        ConditionName = info.GetStringNotNull("ConditionName");
        // ActiveTime is read with the round-trip helper, paired with AddRoundtripValue on the
        // writing side, so the DateTime comes back through the ActiveTime setter's validation.
        ActiveTime = info.GetRoundtripDateTime("ActiveTime");
        Cookie = info.GetInt64("Cookie");
        AcknowledgerId = info.GetStringNotNull("AcknowledgerId");
        Comment = info.GetStringNotNull("Comment");
    }

    #endregion

    #region Operators

    /// <summary>
    /// Returns the result of an equality operation on two object instances.
    /// </summary>
    /// <param name="left">The left object.</param>
    /// <param name="right">The right object.</param>
    /// <returns>
    /// <see langword="true"/> if the operands are equal; otherwise <see langword="false"/>.
    /// </returns>
    /// <inheritdoc path="/remarks/note[@type='implementnotes']"/>
    public static bool operator ==([CanBeNull] AEAcknowledgeConditionArguments left, [CanBeNull] AEAcknowledgeConditionArguments right)
    {
        // We may assume that object references are not compared frequently for
        // the purpose of speed optimization.

        if (ReferenceEquals(left, right))
            return true;

        // After the reference check, a single null operand means the two are unequal; two nulls
        // were already handled by the ReferenceEquals check above.
        if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
            return false;

        return left.Equals(right);
    }



    /// <summary>
    /// Returns the result of an inequality operation on two object instances.
    /// </summary>
    /// <param name="left">The left object.</param>
    /// <param name="right">The right object.</param>
    /// <returns>
    /// <see langword="true"/> if the operands are not equal; otherwise <see langword="false"/>.
    /// </returns>
    /// <inheritdoc path="/remarks/note[@type='implementnotes']"/>
    public static bool operator !=([CanBeNull] AEAcknowledgeConditionArguments left, [CanBeNull] AEAcknowledgeConditionArguments right)
    {
        // Defined through ==, so the two operators always give opposite results.
        return !(left == right);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Default active time value.
    /// </summary>
    /// <value>
    /// Constant <see cref="DateTime.MinValue"/>.
    /// </value>
    /// <seealso cref="ActiveTime"/>
    /// <seealso cref="ActiveTimeLocal"/>
    /// <seealso cref="ActiveTimeDouble"/>
    /// <seealso cref="ActiveTimeLocalDouble"/>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static DateTime DefaultActiveTime => DateTimeUtilities.MinValueUtc;



    /// <summary>
    /// Default value of the <see cref="ServerDescriptor"/> property.
    /// </summary>
    /// <seealso cref="ServerDescriptor"/>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static ServerDescriptor DefaultServerDescriptor => ServerDescriptor.Null;



    /// <summary>
    /// Default value of the <see cref="SourceDescriptor"/> property.
    /// </summary>
    /// <seealso cref="SourceDescriptor"/>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static AENodeDescriptor DefaultSourceDescriptor => new AENodeDescriptor();

    #endregion

    #region Public Properties - Properly typed

    /// <summary>
    /// Gets or sets the OPC server descriptor that is an argument to the operation.
    /// </summary>
    /// <value>
    /// The OPC server descriptor.
    /// </value>
    /// <exception cref="ArgumentNullException">
    /// When setting the property and <i>value</i> is <see langword="null"/>.
    /// </exception>
    [Description("Gets or sets the OPC server descriptor that is an argument to the operation.")]
    [DisplayName("Server Descriptor")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public ServerDescriptor ServerDescriptor
    {
        [DebuggerStepThrough]
        get
        {
            return _serverDescriptor;
        }
        [DebuggerStepThrough]
        set
        {
            // The null check keeps the invariant that ServerDescriptor is never null; Equals,
            // GetHashCode and serialization rely on it.
            Always.RequiresNotNull(value, "value");
            _serverDescriptor = value;
        }
    }



    /// <summary>
    /// Contains fully qualified source name.
    /// </summary>
    /// <value>
    /// The source descriptor.
    /// </value>
    /// <exception cref="ArgumentNullException">
    /// When setting the property and <i>value</i> is <see langword="null"/>.
    /// </exception>
    [Description("Contains fully qualified source name.")]
    [DisplayName("Source Descriptor")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public AENodeDescriptor SourceDescriptor
    {
        [DebuggerStepThrough]
        get
        {
            return _sourceDescriptor;
        }
        [DebuggerStepThrough]
        set
        {
            // The null check keeps SourceDescriptor non-null for Equals, GetHashCode and
            // serialization.
            Always.RequiresNotNull(value, "value");
            _sourceDescriptor = value;
        }
    }



    /// <summary>
    /// A condition name, identifying the condition that is being acknowledged.
    /// </summary>
    /// <value>
    /// A condition name. The value cannot be <see langword="null"/>.
    /// </value>
    /// <exception cref="ArgumentNullException">
    /// When setting the property and <i>value</i> is <see langword="null"/>.
    /// </exception>
    [DefaultValue(DefaultConditionName)]
    [Description("A condition name, identifying the condition that is being acknowledged.")]
    [DisplayName("Condition Name")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public string ConditionName
    {
        [DebuggerStepThrough]
        get
        {
            return _conditionName;
        }
        [DebuggerStepThrough]
        set
        {
            // Any string is accepted here, including an empty one; only null is rejected.
            Always.RequiresNotNull(value, "value");
            _conditionName = value;
        }
    }



    /// <summary>
    /// An active time corresponding to the <see cref="SourceDescriptor"/> and <see cref="ConditionName"/> pair.
    /// In UTC.
    /// </summary>
    /// <value>
    /// The <see cref="DateTime"/> value.
    /// </value>
    /// <remarks>
    /// The time supplied may be any time that the client is interested in associating with the condition.
    /// If any of the active time stamps are not <see cref="DateTime.MinValue"/>,
    /// the time stamp is added to the cookie making the event
    /// unique.
    /// </remarks>
    /// <exception cref="ArgumentException">
    /// When setting the property and <i>value</i> is local (doesn't denote a UTC time) or
    /// is "unspecified" kind but not one of boundary values.
    /// </exception>
    [Description("An active time corresponding to the Source and Condition Name pair. In UTC.")]
    [DisplayName("Active Time")]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public DateTime ActiveTime
    {
        [DebuggerStepThrough]
        get
        {
            return _activeTime;
        }
        [DebuggerStepThrough]
        set
        {
            AEUtilities.ValidateTime(value, "value");
            // The value is stored exactly as validated, with no conversion to UTC here;
            // ValidateTime has already rejected local and ordinary unspecified-kind values, so
            // converting would only alter boundary values that are meant to pass through
            // unchanged.
            _activeTime = value; // must not use "ToUniversalTimePreservingLimits" here because it would not respect invariant
        }
    }



    /// <summary>
    /// An active time corresponding to the <see cref="SourceDescriptor"/> and <see cref="ConditionName"/> pair.
    /// In UTC, as double-precision floating-point number that contains an OLE Automation date.
    /// </summary>
    /// <value>
    /// The double-precision floating-point number value.
    /// </value>
    /// <remarks>
    /// The time supplied may be any time that the client is interested in associating with the condition.
    /// If any of the active time stamps are not <see cref="DateTime.MinValue"/>,
    /// the time stamp is added to the cookie making the event
    /// unique.
    /// </remarks>
    /// <seealso cref="DateTime.ToOADate"/>
    /// <seealso cref="DateTime.FromOADate"/>
    /// <exception cref="ArgumentException">
    /// When setting the property and <i>value</i> is local (doesn't denote a UTC time) or
    /// is "unspecified" kind but not one of boundary values.
    /// </exception>
    [Browsable(false)]
    [Description("An active time corresponding to the Source and Condition Name pair. In UTC, as double-precision floating-point number that contains an OLE Automation date.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Active Time Double")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [IgnoreDataMember]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [XmlIgnore]
    public double ActiveTimeDouble
    {
        [DebuggerStepThrough]
        get
        {
            // ToOADate converts the stored UTC value as is, with no time-zone shift, so this
            // double is the UTC time.
            return ActiveTime.ToOADate();
        }
        [DebuggerStepThrough]
        set
        {
            // FromOADate returns an unspecified-kind DateTime, so this assignment goes through
            // ActiveTime's validation and may throw ArgumentException for values other than the
            // boundary ones.
            ActiveTime = DateTime.FromOADate(value);
        }
    }



    /// <summary>
    /// An active time corresponding to the <see cref="SourceDescriptor"/> and <see cref="ConditionName"/> pair.
    /// In local time.
    /// </summary>
    /// <value>
    /// The <see cref="DateTime"/> value.
    /// </value>
    /// <remarks>
    /// The time supplied may be any time that the client is interested in associating with the condition.
    /// If any of the active time stamps are not <see cref="DateTime.MinValue"/>,
    /// the time stamp is added to the cookie making the event
    /// unique.
    /// </remarks>
    /// <exception cref="ArgumentException">
    /// When setting the property and <i>value</i> is UTC (doesn't denote a local time) or
    /// is "unspecified" kind but not one of boundary values.
    /// </exception>
    [Description("An active time corresponding to the Source and Condition Name pair. In local time.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Active Time Local")]
    [IgnoreDataMember]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUtcInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
    [InvalidValues("BriviNex.BaseLibFactory.DateTimeUnspecifiedNormalInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", typeof(ArgumentException))]
    [PropertyBehavior(false)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeBoundaryInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ValidValues("BriviNex.BaseLibFactory.DateTimeLocalInstances, BriviNex.BaseLibFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public DateTime ActiveTimeLocal
    {
        [DebuggerStepThrough]
        get
        {
            // The getter converts with the "preserving limits" variant so that a boundary
            // ActiveTime is reported as the matching boundary instead of being shifted by the
            // local offset.
            return ActiveTime.ToLocalTimePreservingLimits();
        }
        [DebuggerStepThrough]
        set
        {
            AEUtilities.ValidateTimeLocal(value, "value");
            // The local value is validated as local first and only then converted; the "preserving
            // limits" conversion keeps boundary values at their limits instead of shifting them by
            // the offset, so the ActiveTime setter's UTC check still passes for them.
            ActiveTime = value.ToUniversalTimePreservingLimits();
        }
    }



    /// <summary>
    /// An active time corresponding to the <see cref="SourceDescriptor"/> and <see cref="ConditionName"/> pair.
    /// In local time, as double-precision floating-point number that contains an OLE Automation date.
    /// </summary>
    /// <value>
    /// The double-precision floating-point number value.
    /// </value>
    /// <remarks>
    /// The time supplied may be any time that the client is interested in associating with the condition.
    /// If any of the active time stamps are not <see cref="DateTime.MinValue"/>,
    /// the time stamp is added to the cookie making the event
    /// unique.
    /// </remarks>
    /// <seealso cref="DateTime.ToOADate"/>
    /// <seealso cref="DateTime.FromOADate"/>
    /// <exception cref="ArgumentException">
    /// When setting the property and <i>value</i> is UTC (doesn't denote a local time) or
    /// is "unspecified" kind but not one of boundary values.
    /// </exception>
    [Browsable(false)]
    [Description("An active time corresponding to the Source and Condition Name pair. In local time, as double-precision floating-point number that contains an OLE Automation date.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Active Time Local Double")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [IgnoreDataMember]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [XmlIgnore]
    public double ActiveTimeLocalDouble
    {
        [DebuggerStepThrough]
        get
        {
            return ActiveTimeLocal.ToOADate();
        }
        [DebuggerStepThrough]
        set
        {
            // FromOADate yields an unspecified-kind value, which ValidateTimeLocal in the
            // ActiveTimeLocal setter may reject unless it is a boundary value.
            ActiveTimeLocal = DateTime.FromOADate(value);
        }
    }



    /// <summary>
    /// A server supplied "cookie".
    /// </summary>
    /// <value>
    /// The cookie.
    /// </value>
    /// <remarks>
    /// This is a server-supplied cookie that was returned through the <i>cookies</i> argument of the browse call.
    /// The server uses this cookie for performance optimization in knowing how to flow changes in the browse
    /// space back to the client. The cookie may be zero if the client does not intend the event to be
    /// associated with any particular condition. Click and Go Clients are responsible for maintaining
    /// this cookie for the condition that generated the BrowsingRequired event.
    /// </remarks>
    [DefaultValue(0L)]
    [Description("A server supplied \"cookie\".")]
    [DisplayName("Cookie")]
    [PropertyBehavior(true)]
    public long Cookie
    {
        // Cookie is an auto-property with no checks; zero is its default in the constructors, in
        // the XML reader and in the XML writer.
        get;
        set;
    }



    /// <summary>
    /// A string passed in by the client, identifying who is acknowledging the condition.
    /// </summary>
    /// <value>
    /// A condition name. The value cannot be <see langword="null"/>.
    /// </value>
    /// <exception cref="ArgumentNullException">
    /// When setting the property and <i>value</i> is <see langword="null"/>.
    /// </exception>
    [DefaultValue(DefaultAcknowledgerId)]
    [Description("A string passed in by the client, identifying who is acknowledging the condition.")]
    [DisplayName("Acknowledger ID")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public string AcknowledgerId
    {
        [DebuggerStepThrough]
        get
        {
            return _acknowledgerId;
        }
        [DebuggerStepThrough]
        set
        {
            // Only null is rejected; an empty string is stored as given.
            Always.RequiresNotNull(value, "value");
            _acknowledgerId = value;
        }
    }



    /// <summary>
    /// Comment string passed in by the client associated with acknowledging the condition.
    /// </summary>
    /// <value>
    /// A condition name. The value cannot be <see langword="null"/>.
    /// </value>
    /// <exception cref="ArgumentNullException">
    /// When setting the property and <i>value</i> is <see langword="null"/>.
    /// </exception>
    [DefaultValue(DefaultComment)]
    [Description("Comment string passed in by the client associated with acknowledging the condition.")]
    [DisplayName("Comment")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public string Comment
    {
        [DebuggerStepThrough]
        get
        {
            return _comment;
        }
        [DebuggerStepThrough]
        set
        {
            // Only null is rejected; the empty string is the default comment.
            Always.RequiresNotNull(value, "value");
            _comment = value;
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Determines whether the specified <see cref="AEAcknowledgeConditionArguments"/> is equal to
    /// the current <see cref="AEAcknowledgeConditionArguments"/>.
    /// </summary>
    /// <param name="other">The value to compare with the current object.</param>
    /// <returns>
    /// <see langword="true"/> if the specified object is equal to the current object;
    /// otherwise, <see langword="false"/>.
    /// </returns>
    /// <inheritdoc path="/remarks/note[@type='implementnotes']" />
    public bool Equals([CanBeNull] AEAcknowledgeConditionArguments other)
    {
        // Comparison is field by field after the base comparison; descriptors are compared with
        // their == operators and strings by value.
        if (other is null)
            return false;
        return
            base.Equals(other) &&
            other.ServerDescriptor == ServerDescriptor &&
            other.SourceDescriptor == SourceDescriptor &&
            other.ConditionName == ConditionName &&
            other.ActiveTime == ActiveTime &&
            other.Cookie == Cookie &&
            other.AcknowledgerId == AcknowledgerId &&
            other.Comment == Comment;
    }



    /// <summary>
    /// Determines whether the specified <see cref="System.Object"/> is equal to
    /// the current <see cref="System.Object"/>.
    /// </summary>
    /// <param name="obj">The value to compare with the current object.</param>
    /// <returns>
    /// <see langword="true"/> if the specified object is equal to the current object;
    /// otherwise, <see langword="false"/>.
    /// </returns>
    /// <inheritdoc path="/remarks/note[@type='implementnotes']" />
    public override bool Equals(object obj)
    {
        // An exact type match is required, not assignability; the class is sealed, so this rejects
        // only other types.
        if ((object)obj == null || GetType() != obj.GetType())
            return false;
        var other = (AEAcknowledgeConditionArguments)obj;
        return Equals(other);
    }



    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
    /// </returns>
    /// <inheritdoc path="/remarks/note[@type='implementnotes']" />
    public override int GetHashCode()
    {
        // The XOR combines the same fields Equals compares, so equal instances give equal hash
        // codes. Every field is mutable, so an instance whose hash is taken while it sits in a
        // hashed collection must not be changed afterwards.
        return
            base.GetHashCode() ^
            ServerDescriptor.GetHashCode() ^
            SourceDescriptor.GetHashCode() ^
            ConditionName.GetHashCode() ^
            ActiveTime.GetHashCode() ^
            Cookie.GetHashCode() ^
            AcknowledgerId.GetHashCode() ^
            Comment.GetHashCode() ^
            0;                           // Just to have only this line with the "XOR" operator at its beginning.
    }



    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    /// <remarks>
    /// <note type="implementnotes">
    /// This cannot be implemented as <see cref="ICloneable"/> interface because that interface is not
    /// supported by the RAD project.
    /// </note>
    /// </remarks>
    public override object Clone()
    {
        // Clone goes through the copy constructor, so the result passes the same validation; it is
        // a new instance, but the descriptor objects are shared by reference.
        return DeepClone();
    }



    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination for this serialization.</param>
    /// <inheritdoc path="/remarks/note[@type='implementnotes']" />
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, "info");
        // Base data is written first, matching the deserialization constructor, which hands info
        // to the base constructor before reading these keys.
        base.GetObjectData(info, context);
        info.AddValue("ServerDescriptor", ServerDescriptor);
        info.AddValue("SourceDescriptor", SourceDescriptor);
        info.AddValue("ConditionName", ConditionName);
        // Written with the round-trip helper so the constructor's GetRoundtripDateTime restores
        // the value; the key names here must match those read there.
        info.AddRoundtripValue("ActiveTime", ActiveTime);
        info.AddValue("Cookie", Cookie);
        info.AddValue("AcknowledgerId", AcknowledgerId);
        info.AddValue("Comment", Comment);
    }



    /// <summary>
    /// XML-deserializes this instance from the stream given.
    /// </summary>
    /// <param name="reader">The source of the data.</param>
    protected override void ReadXmlElement(XmlReader reader)
    {
        // The base element content is read first, and the properties follow in the same fixed
        // order WriteXmlElement writes them; the reader moves forward through the elements, so
        // both methods must keep the same sequence.
        base.ReadXmlElement(reader);
        // Each element falls back to the same default the writer compares against, so values the
        // writer left out as default are restored to that default when read.
        ServerDescriptor = reader.DeserializeWithDefault("ServerDescriptor", XmlNs, DefaultServerDescriptor);
        SourceDescriptor = reader.DeserializeWithDefault("SourceDescriptor", XmlNs, DefaultSourceDescriptor);
        ConditionName = reader.ReadElementContentAsStringWithDefault("ConditionName", XmlNs, DefaultConditionName);
        // The fallback here is DateTime.MinValue, the same value WriteXmlElement treats as
        // default; DefaultActiveTime is not used in the XML path.
        ActiveTime = reader.ReadElementContentAsDateTimeRoundtripWithDefault("ActiveTime", XmlNs, DateTime.MinValue);
        Cookie = reader.ReadElementContentAsLongWithDefault("Cookie", XmlNs, 0L);
        AcknowledgerId = reader.ReadElementContentAsStringWithDefault("AcknowledgerId", XmlNs, DefaultAcknowledgerId);
        Comment = reader.ReadElementContentAsStringWithDefault("Comment", XmlNs, DefaultComment);
    }



    /// <summary>
    /// XML-serializes this instance to the stream given.
    /// </summary>
    /// <param name="writer">The destination of the data.</param>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // Elements are written in the order ReadXmlElement expects; any added property must be
        // placed at the same position in both methods.
        base.WriteXmlElement(writer);
        writer.SerializeWithDefault("ServerDescriptor", XmlNs, ServerDescriptor, DefaultServerDescriptor);
        writer.SerializeWithDefault("SourceDescriptor", XmlNs, SourceDescriptor, DefaultSourceDescriptor);
        writer.WriteElementStringWithDefault("ConditionName", XmlNs, ConditionName, DefaultConditionName);
        // A value equal to DateTime.MinValue is treated as default by the writer, matching the
        // reader's fallback for ActiveTime.
        writer.WriteElementStringAsDateTimeRoundtripWithDefault("ActiveTime", XmlNs, ActiveTime, DateTime.MinValue);
        writer.WriteElementStringAsLongWithDefault("Cookie", XmlNs, Cookie, 0L);
        writer.WriteElementStringWithDefault("AcknowledgerId", XmlNs, AcknowledgerId, DefaultAcknowledgerId);
        writer.WriteElementStringWithDefault("Comment", XmlNs, Comment, DefaultComment);
    }

    #endregion

    #region Private Properties

    /// <summary>
    /// The XML namespace comes from the data-contract namespace of this type, so the reader and the
    /// writer both use the same namespace for every element.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace<AEAcknowledgeConditionArguments>(this);

    #endregion

    #region Private Methods

    /// <summary>
    /// Goes through the copy constructor, so the copy is validated the same way as the original.
    /// </summary>
    [NotNull]
    private AEAcknowledgeConditionArguments DeepClone()
    {
        return new AEAcknowledgeConditionArguments(this);
    }



    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

    #region Property "Reset" and "ShouldSerialize" methods

    /// <summary>
    /// Reset targets DefaultActiveTime, which is the UTC minimum, while the parameterless
    /// constructor passes DateTime.MinValue; the two differ in Kind, and ShouldSerializeActiveTime
    /// compares with DefaultActiveTime, so reset and serialization decisions hinge on that default
    /// rather than on the constructor's value.
    /// </summary>
    private void ResetActiveTime() => ActiveTime = DefaultActiveTime;
    private bool ShouldSerializeActiveTime() => ActiveTime != DefaultActiveTime;

    /// <summary>
    /// The double-typed views have no storage of their own; reset and ShouldSerialize act on
    /// ActiveTime, the single backing value.
    /// </summary>
    private void ResetActiveTimeDouble() => ActiveTime = DefaultActiveTime;
    private bool ShouldSerializeActiveTimeDouble() => ActiveTime != DefaultActiveTime;
    /// <summary>
    /// Resetting through ActiveTimeLocal runs the local validation and the conversion back to UTC,
    /// so the stored result matches what ResetActiveTime would store.
    /// </summary>
    private void ResetActiveTimeLocal() => ActiveTimeLocal = DefaultActiveTimeLocal;
    private bool ShouldSerializeActiveTimeLocal() => ActiveTimeLocal != DefaultActiveTimeLocal;

    private void ResetActiveTimeLocalDouble() => ActiveTimeLocal = DefaultActiveTimeLocal;
    private bool ShouldSerializeActiveTimeLocalDouble() => ActiveTimeLocal != DefaultActiveTimeLocal;

    private void ResetServerDescriptor() => ServerDescriptor = DefaultServerDescriptor;
    /// <summary>
    /// The comparison uses ServerDescriptor's == operator against DefaultServerDescriptor, which is
    /// ServerDescriptor.Null.
    /// </summary>
    private bool ShouldSerializeServerDescriptor() => ServerDescriptor != DefaultServerDescriptor;

    private void ResetSourceDescriptor() => SourceDescriptor = DefaultSourceDescriptor;
    /// <summary>
    /// DefaultSourceDescriptor builds a new instance on each read, so this comparison depends on
    /// AENodeDescriptor's == operator and not on reference identity.
    /// </summary>
    private bool ShouldSerializeSourceDescriptor() => SourceDescriptor != DefaultSourceDescriptor;

    /// <summary>
    /// Derived from DefaultActiveTime with the same limit-preserving conversion the ActiveTimeLocal
    /// getter uses, so ShouldSerializeActiveTimeLocal compares like with like and reports false for
    /// an untouched default.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static DateTime DefaultActiveTimeLocal => DefaultActiveTime.ToLocalTimePreservingLimits();

    #endregion

}

#endregion

}
