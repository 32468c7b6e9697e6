using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
    /// <summary>
    /// Holds arguments need to perform OPC-A&amp;E condition acknowledgement operation.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Description("Holds arguments need to perform OPC-A&E condition acknowledgement operation.")]
    [DisplayName("OPC-A&E Acknowledge Condition Arguments")]
    [BaseLib.Testing.Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.OperationModel.AEAcknowledgeConditionArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed partial class AEAcknowledgeConditionArguments : BriviNex.BaseLib.OperationModel.OperationArguments
    {
        /// <summary>
        /// The default value of the <see cref="AcknowledgerId"/>.
        /// </summary>
        /// <seealso cref="AcknowledgerId"/>
        public const string DefaultAcknowledgerId = "{BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.AEAcknowledgeConditionArguments}";

        /// <summary>
        /// The default value of the <see cref="Comment"/>.
        /// </summary>
        /// <seealso cref="Comment"/>
        public const string DefaultComment = "";

        /// <summary>
        /// The default value of the <see cref="ConditionName"/>.
        /// </summary>
        /// <seealso cref="ConditionName"/>
        public const string DefaultConditionName = "";

        #region Private fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _acknowledgerId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.DateTime _activeTime;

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

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AEAcknowledgeConditionArguments()
            : this(DefaultServerDescriptor, DefaultSourceDescriptor, DefaultConditionName, DefaultActiveTime,
                0L, DefaultAcknowledgerId)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public AEAcknowledgeConditionArguments([NotNull] AEAcknowledgeConditionArguments acknowledgeConditionArguments)
            : base(acknowledgeConditionArguments.PassThroughNonNull("acknowledgeConditionArguments"))
        {
            // Every field goes through its property setter, so a copy gets the same null and time
            // checks as a new instance. The descriptors are shared by reference here, and
            // DeepClone relies on this constructor.
            ServerDescriptor = acknowledgeConditionArguments.ServerDescriptor;
            SourceDescriptor = acknowledgeConditionArguments.SourceDescriptor;
            ConditionName = acknowledgeConditionArguments.ConditionName;
            ActiveTime = acknowledgeConditionArguments.ActiveTime;
            Cookie = acknowledgeConditionArguments.Cookie;
            AcknowledgerId = acknowledgeConditionArguments.AcknowledgerId;
            Comment = acknowledgeConditionArguments.Comment;
        }

        /// <summary>
        /// Constructor, taking all pieces of information as arguments.
        /// </summary>
        /// <exception cref="System.ArgumentNullException"><c>serverDescriptor</c> or <c>sourceDescriptor</c> or <c>conditionName</c> or <c>acknowledgerId</c> or <c>comment</c> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"><c>activeTime</c> contains an invalid value.</exception>
        public AEAcknowledgeConditionArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceDescriptor,
            [NotNull] string conditionName, System.DateTime activeTime, long cookie, [NotNull] string acknowledgerId, [NotNull] string comment)
            : this(serverDescriptor.PassThroughNonNull("serverDescriptor"), sourceDescriptor.PassThroughNonNull("sourceDescriptor"),
                conditionName.PassThroughNonNull("conditionName"), activeTime, cookie, acknowledgerId.PassThroughNonNull("acknowledgerId"),
                comment.PassThroughNonNull("comment"), null)
        {
            // This runs only after the chained constructor has already validated the same time, so
            // it cannot fail on its own. It is harmless to keep.
            AEUtilities.ValidateTime(activeTime, "activeTime");
        }

        /// <summary>
        /// Constructor, taking all pieces of information as arguments.
        /// </summary>
        /// <exception cref="System.ArgumentNullException"><c>serverDescriptor</c> or <c>sourceDescriptor</c> or <c>conditionName</c> or <c>acknowledgerId</c> or <c>comment</c> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"><c>activeTime</c> contains an invalid value.</exception>
        public AEAcknowledgeConditionArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceDescriptor,
            [NotNull] string conditionName, System.DateTime activeTime, long cookie, [NotNull] string acknowledgerId, [NotNull] string comment,
            [CanBeNull] object state)
            : base(state)
        {
            // Arguments are checked before any field is assigned, so a failed check never leaves a
            // half-filled instance. The chaining constructors repeat these checks on purpose, so
            // the parameter names in exceptions match their own parameters.
            serverDescriptor.RequiresNotNull("serverDescriptor");
            sourceDescriptor.RequiresNotNull("sourceDescriptor");
            conditionName.RequiresNotNull("conditionName");
            // The time is checked here against its parameter name, so an invalid time reports
            // "activeTime" rather than the "value" that the ActiveTime setter would report.
            AEUtilities.ValidateTime(activeTime, "activeTime");
            acknowledgerId.RequiresNotNull("acknowledgerId");
            comment.RequiresNotNull("comment");

            ServerDescriptor = serverDescriptor;
            SourceDescriptor = sourceDescriptor;
            ConditionName = conditionName;
            ActiveTime = activeTime;
            Cookie = cookie;
            AcknowledgerId = acknowledgerId;
            Comment = comment;
        }

        /// <summary>
        /// Constructor, taking most pieces of information as arguments.
        /// </summary>
        /// <exception cref="System.ArgumentNullException"><c>serverDescriptor</c> or <c>sourceDescriptor</c> or <c>conditionName</c> or <c>acknowledgerId</c> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"><c>activeTime</c> contains an invalid value.</exception>
        public AEAcknowledgeConditionArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceDescriptor,
            [NotNull] string conditionName, System.DateTime activeTime, long cookie, [NotNull] string acknowledgerId)
            : this(serverDescriptor.PassThroughNonNull("serverDescriptor"), sourceDescriptor.PassThroughNonNull("sourceDescriptor"),
                conditionName.PassThroughNonNull("conditionName"), activeTime, cookie, acknowledgerId.PassThroughNonNull("acknowledgerId"),
                DefaultComment)
        {
            // This is the same repeated check as in the other overloads, and it runs after the
            // chained constructor has finished.
            AEUtilities.ValidateTime(activeTime, "activeTime");
        }

        /// <summary>
        /// Constructor, taking most pieces of information as arguments.
        /// </summary>
        /// <exception cref="System.ArgumentNullException"><c>serverDescriptor</c> or <c>sourceDescriptor</c> or <c>conditionName</c> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"><c>activeTime</c> contains an invalid value.</exception>
        public AEAcknowledgeConditionArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceDescriptor,
            [NotNull] string conditionName, System.DateTime activeTime, long cookie)
            : this(serverDescriptor.PassThroughNonNull("serverDescriptor"), sourceDescriptor.PassThroughNonNull("sourceDescriptor"),
                conditionName.PassThroughNonNull("conditionName"), activeTime, cookie, DefaultAcknowledgerId)
        {
            AEUtilities.ValidateTime(activeTime, "activeTime");
        }

        /// <summary>
        /// Constructor, taking all pieces of information as arguments,
        /// constructing the <see cref="ServerDescriptor"/>
        /// property from these arguments.
        /// </summary>
        /// <exception cref="System.ArgumentNullException"><c>machineName</c> or <c>serverClass</c> or <c>qualifiedSourceName</c> or <c>conditionName</c> or <c>acknowledgerId</c> or <c>comment</c> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"><c>activeTime</c> contains an invalid value.</exception>
        public AEAcknowledgeConditionArguments([NotNull] [BaseLib.Annotations.ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string qualifiedSourceName, [NotNull] string conditionName, System.DateTime activeTime, long cookie, [NotNull] string acknowledgerId, [NotNull] string comment)
            : this(new ServerDescriptor(machineName.PassThroughNonNull("machineName"), serverClass.PassThroughNonNull("serverClass")), new AENodeDescriptor(qualifiedSourceName.PassThroughNonNull("qualifiedSourceName")), conditionName.PassThroughNonNull("conditionName"), activeTime, cookie, acknowledgerId.PassThroughNonNull("acknowledgerId"), comment.PassThroughNonNull("comment"))
        {
            // The machine and source names are wrapped in descriptors before chaining, so a null
            // name is reported under its own parameter name and not as a null descriptor.
            AEUtilities.ValidateTime(activeTime, "activeTime");
        }

        /// <summary>
        /// Constructor, taking most pieces of information as arguments,
        /// constructing the <see cref="ServerDescriptor"/>
        /// property from these arguments.
        /// </summary>
        /// <exception cref="System.ArgumentNullException"><c>machineName</c> or <c>serverClass</c> or <c>qualifiedSourceName</c> or <c>conditionName</c> or <c>acknowledgerId</c> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"><c>activeTime</c> contains an invalid value.</exception>
        public AEAcknowledgeConditionArguments([NotNull] [BaseLib.Annotations.ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string qualifiedSourceName, [NotNull] string conditionName, System.DateTime activeTime, long cookie, [NotNull] string acknowledgerId)
            : this(machineName.PassThroughNonNull("machineName"), serverClass.PassThroughNonNull("serverClass"), qualifiedSourceName.PassThroughNonNull("qualifiedSourceName"), conditionName.PassThroughNonNull("conditionName"), activeTime, cookie, acknowledgerId.PassThroughNonNull("acknowledgerId"), DefaultComment)
        {
            AEUtilities.ValidateTime(activeTime, "activeTime");
        }

        /// <summary>
        /// Constructor, taking most pieces of information as arguments,
        /// constructing the <see cref="ServerDescriptor"/>
        /// property from these arguments.
        /// </summary>
        /// <exception cref="System.ArgumentNullException"><c>machineName</c> or <c>serverClass</c> or <c>qualifiedSourceName</c> or <c>conditionName</c> is <c>null</c>.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"><c>activeTime</c> contains an invalid value.</exception>
        public AEAcknowledgeConditionArguments([NotNull] [BaseLib.Annotations.ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass, [NotNull] string qualifiedSourceName, [NotNull] string conditionName, System.DateTime activeTime, long cookie)
            : this(machineName.PassThroughNonNull("machineName"), serverClass.PassThroughNonNull("serverClass"), qualifiedSourceName.PassThroughNonNull("qualifiedSourceName"), conditionName.PassThroughNonNull("conditionName"), activeTime, cookie, DefaultAcknowledgerId)
        {
            AEUtilities.ValidateTime(activeTime, "activeTime");
        }

        #endregion

        #region ISerializable specifics

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        private AEAcknowledgeConditionArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, "info"), context)
        {
            // The keys must match the names written in GetObjectData exactly. A key that is
            // renamed or missing makes deserialization of existing data throw.
            ServerDescriptor = info.GetObjectNotNull<ServerDescriptor>("ServerDescriptor");
            SourceDescriptor = info.GetObjectNotNull<AENodeDescriptor>("SourceDescriptor");
            ConditionName = info.GetStringNotNull("ConditionName");
            // The time is read in round-trip form, so its DateTime.Kind survives. If it came back
            // with a different Kind, the ActiveTime setter could reject it.
            ActiveTime = info.GetRoundtripDateTime("ActiveTime");
            // Cookie has no setter check, so any long value, including zero and negatives, is
            // accepted.
            Cookie = info.GetInt64("Cookie");
            AcknowledgerId = info.GetStringNotNull("AcknowledgerId");
            Comment = info.GetStringNotNull("Comment");
        }

        #endregion
        #region Public static properties

        /// <summary>
        /// The default value of the <see cref="ActiveTime"/> property.
        /// </summary>
        /// <seealso cref="ActiveTime"/>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static System.DateTime DefaultActiveTime { get { return BaseLib.Utilities.Internal.DateTimeUtilities.MinValueUtc; } }

        /// <summary>
        /// The default value of the <see cref="ServerDescriptor"/> property.
        /// </summary>
        /// <seealso cref="ServerDescriptor"/>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static ServerDescriptor DefaultServerDescriptor { get { return ServerDescriptor.Null; } }

        /// <summary>
        /// The default value of the <see cref="SourceDescriptor"/> property.
        /// </summary>
        /// <seealso cref="SourceDescriptor"/>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static AENodeDescriptor DefaultSourceDescriptor { get { return new AENodeDescriptor(); } }

        #endregion
        #region Operators

        /// <summary>
        /// Tests whether two instances of <see cref="AEAcknowledgeConditionArguments"/> are "equal" in the sense of <see cref="Equals(AEAcknowledgeConditionArguments)"/> method.
        /// </summary>
        /// <seealso cref="Equals(AEAcknowledgeConditionArguments)"/>
        public static bool operator ==(
            [CanBeNull] AEAcknowledgeConditionArguments left, [CanBeNull] AEAcknowledgeConditionArguments right)
        {
            // Two nulls, or the same instance, count as equal without calling Equals. This check
            // is also what keeps the null test below from recursing.
            if (object.ReferenceEquals(left, right))
                return true;
            // Only one side can be null at this point, and null is never equal to an instance.
            if (object.ReferenceEquals(left, null) || object.ReferenceEquals(right, null))
                return false;
            return left.Equals(right);
        }

        /// <summary>
        /// Tests whether two instances of <see cref="AEAcknowledgeConditionArguments"/> are "different" in the sense of <see cref="Equals(AEAcknowledgeConditionArguments)"/> method.
        /// </summary>
        /// <seealso cref="Equals(AEAcknowledgeConditionArguments)"/>
        public static bool operator !=(
            [CanBeNull] AEAcknowledgeConditionArguments left, [CanBeNull] AEAcknowledgeConditionArguments right)
        {
            // This is defined through == so that the two operators can never disagree.
            return !(left == right);
        }

        #endregion
    }
}
