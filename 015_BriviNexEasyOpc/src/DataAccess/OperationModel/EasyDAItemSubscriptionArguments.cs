using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    /// <summary>
    /// Holds an OPC server and item descriptor, and OPC group parameters, and possibly a callback method,
    /// as arguments to subscription operation.
    /// </summary>
    [Designable]
    [DisplayName("Easy OPC-DA Item Subscription Arguments")]
    [Description("Holds an OPC server and item descriptor, and OPC group parameters, and possibly a callback method, as arguments to subscription operation.")]
    [Serializable]
    [MembersFrom(typeof(_DAItemGroupArguments))]
    [Instances(typeof(EasyDAItemSubscriptionArguments))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [System.CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.Guid("161ECAC9-5FE5-411B-92B6-C5A3F2AA2FC4")]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(_EasyDAItemSubscriptionArguments))]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.OperationModel.EasyDAItemSubscriptionArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyDAItemSubscriptionArguments : DAItemGroupArguments, _EasyDAItemSubscriptionArguments
    {
        #region Construction
        /// <summary>
        /// Constructor.
        /// </summary>
        public EasyDAItemSubscriptionArguments()
            : this(ServerDescriptor.Null, DAItemDescriptor.Null, DAGroupParameters.Default, null, null)
        {
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serverDescriptor"></param>
        /// <param name="itemDescriptor"></param>
        /// <param name="groupParameters"></param>
        /// <param name="callback"></param>
        /// <param name="state"></param>
        public EasyDAItemSubscriptionArguments(
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor, [NotNull] DAGroupParameters groupParameters,
            [CanBeNull] EasyDAItemChangedEventHandler callback, [CanBeNull] object state)
            : base(Always.PassThroughNonNull(serverDescriptor, "serverDescriptor"), Always.PassThroughNonNull(itemDescriptor, "itemDescriptor"), Always.PassThroughNonNull(groupParameters, "groupParameters"), state)
        {
            // The base constructor takes no callback, so it is stored here. Every other
            // constructor that accepts a callback ends up in this one.
            Callback = callback;
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serverDescriptor"></param>
        /// <param name="itemDescriptor"></param>
        /// <param name="groupParameters"></param>
        /// <param name="state"></param>
        public EasyDAItemSubscriptionArguments(
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor, [NotNull] DAGroupParameters groupParameters,
            [CanBeNull] object state)
            : this(Always.PassThroughNonNull(serverDescriptor, "serverDescriptor"), Always.PassThroughNonNull(itemDescriptor, "itemDescriptor"), Always.PassThroughNonNull(groupParameters, "groupParameters"), null, state)
        {
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="machineName"></param>
        /// <param name="serverClass"></param>
        /// <param name="itemId"></param>
        /// <param name="dataType"></param>
        /// <param name="requestedUpdateRate"></param>
        /// <param name="percentDeadband"></param>
        /// <param name="callback"></param>
        /// <param name="state"></param>
        public EasyDAItemSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, [NotNull] VarType dataType, int requestedUpdateRate, float percentDeadband,
            [CanBeNull] EasyDAItemChangedEventHandler callback, [CanBeNull] object state)
            : this(
                new ServerDescriptor(Always.PassThroughNonNull(machineName, "machineName"), Always.PassThroughNonNull(serverClass, "serverClass")),
                new DAItemDescriptor(Always.PassThroughNonNull(itemId, "itemId"), Always.PassThroughNonNull(dataType, "dataType")),
                new DAGroupParameters(requestedUpdateRate, percentDeadband),
                callback, state)
        {
            // These checks run after the chained constructor has already built the descriptors and
            // group parameters. A bad argument therefore throws only after those objects exist.
            // The checks run in a fixed order: data type, then update rate, then deadband. When
            // several arguments are bad, the data type error is reported first.
            DAUtilities.ValidateDataType(dataType, "dataType");
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
            DAUtilities.ValidatePercentDeadband(percentDeadband, "percentDeadband");
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="machineName"></param>
        /// <param name="serverClass"></param>
        /// <param name="itemId"></param>
        /// <param name="dataType"></param>
        /// <param name="requestedUpdateRate"></param>
        /// <param name="percentDeadband"></param>
        /// <param name="state"></param>
        public EasyDAItemSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, [NotNull] VarType dataType, int requestedUpdateRate, float percentDeadband,
            [CanBeNull] object state)
            : this(
                Always.PassThroughNonNull(machineName, "machineName"), Always.PassThroughNonNull(serverClass, "serverClass"),
                Always.PassThroughNonNull(itemId, "itemId"), Always.PassThroughNonNull(dataType, "dataType"), requestedUpdateRate, percentDeadband,
                null, state)
        {
            // The chained constructor already runs these same three checks, so they run again
            // here. Both runs use the same parameter names, so any exception names the same
            // argument.
            DAUtilities.ValidateDataType(dataType, "dataType");
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
            DAUtilities.ValidatePercentDeadband(percentDeadband, "percentDeadband");
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="machineName"></param>
        /// <param name="serverClass"></param>
        /// <param name="itemId"></param>
        /// <param name="dataType"></param>
        /// <param name="requestedUpdateRate"></param>
        /// <param name="callback"></param>
        /// <param name="state"></param>
        public EasyDAItemSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, [NotNull] VarType dataType, int requestedUpdateRate,
            [CanBeNull] EasyDAItemChangedEventHandler callback, [CanBeNull] object state)
            : this(
                Always.PassThroughNonNull(machineName, "machineName"), Always.PassThroughNonNull(serverClass, "serverClass"),
                Always.PassThroughNonNull(itemId, "itemId"), Always.PassThroughNonNull(dataType, "dataType"), requestedUpdateRate, 0,
                callback, state)
        {
            // The deadband is fixed at 0 in the chain, so only the data type and the update rate
            // need checking here.
            DAUtilities.ValidateDataType(dataType, "dataType");
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="machineName"></param>
        /// <param name="serverClass"></param>
        /// <param name="itemId"></param>
        /// <param name="dataType"></param>
        /// <param name="requestedUpdateRate"></param>
        /// <param name="state"></param>
        public EasyDAItemSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, [NotNull] VarType dataType, int requestedUpdateRate,
            [CanBeNull] object state)
            : this(
                Always.PassThroughNonNull(machineName, "machineName"), Always.PassThroughNonNull(serverClass, "serverClass"),
                Always.PassThroughNonNull(itemId, "itemId"), Always.PassThroughNonNull(dataType, "dataType"), requestedUpdateRate, 0,
                state)
        {
            // The deadband is fixed at 0 here as well, so it is not checked.
            DAUtilities.ValidateDataType(dataType, "dataType");
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="machineName"></param>
        /// <param name="serverClass"></param>
        /// <param name="itemId"></param>
        /// <param name="requestedUpdateRate"></param>
        /// <param name="callback"></param>
        /// <param name="state"></param>
        public EasyDAItemSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, int requestedUpdateRate,
            [CanBeNull] EasyDAItemChangedEventHandler callback, [CanBeNull] object state)
            : this(
                Always.PassThroughNonNull(machineName, "machineName"), Always.PassThroughNonNull(serverClass, "serverClass"),
                Always.PassThroughNonNull(itemId, "itemId"), VarTypes.Empty, requestedUpdateRate,
                callback, state)
        {
            // The data type is always VarTypes.Empty on this path, so only the update rate comes
            // from the caller and needs checking.
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="machineName"></param>
        /// <param name="serverClass"></param>
        /// <param name="itemId"></param>
        /// <param name="requestedUpdateRate"></param>
        /// <param name="state"></param>
        public EasyDAItemSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, int requestedUpdateRate,
            [CanBeNull] object state)
            : this(
                Always.PassThroughNonNull(machineName, "machineName"), Always.PassThroughNonNull(serverClass, "serverClass"),
                Always.PassThroughNonNull(itemId, "itemId"), VarTypes.Empty, requestedUpdateRate,
                state)
        {
            // The data type is always VarTypes.Empty and no deadband is supplied, so only the
            // update rate is checked.
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="args"></param>
        public EasyDAItemSubscriptionArguments([NotNull] DAItemGroupArguments args)
            : this(
                new ServerDescriptor(Always.PassThroughNonNull(args, "args").ServerDescriptor),
                new DAItemDescriptor(Always.PassThroughNonNull(args, "args").ItemDescriptor),
                new DAGroupParameters(Always.PassThroughNonNull(args, "args").GroupParameters),
                (object)Always.PassThroughNonNull(args, "args").State)
        {
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="args"></param>
        /// <param name="callback"></param>
        public EasyDAItemSubscriptionArguments([NotNull] DAItemGroupArguments args,
            [CanBeNull] EasyDAItemChangedEventHandler callback)
            : this(Always.PassThroughNonNull(args, "args"))
        {
            // The chained constructor uses the state-only overload, which leaves Callback null. It
            // must be assigned after the chain runs, and the caller's value, including null,
            // replaces that default.
            Callback = callback;
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="args"></param>
        public EasyDAItemSubscriptionArguments([NotNull] EasyDAItemSubscriptionArguments args)
            : base(Always.PassThroughNonNull(args, "args"))
        {
            // The base copy constructor copies everything except the callback. The delegate
            // reference is shared, not duplicated. Delegates are immutable, so the copy and the
            // original invoke the same target until one of them assigns a new Callback.
            Callback = args.Callback;
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected EasyDAItemSubscriptionArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, "info"), context)
        {
        }
        #endregion


        #region Public Properties
        /// <summary>
        /// Default value - <c>new EasyDAItemSubscriptionArguments()</c>.
        /// </summary>
        // ReSharper disable once ConvertPropertyToExpressionBody
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        public static EasyDAItemSubscriptionArguments Default
        {
            // A new instance is built on every access. Changes made to one Default result never
            // show up in the next one, and two reads are equal but never the same reference.
            get { return new EasyDAItemSubscriptionArguments(); }
        }
        #endregion


        #region Equality Operators
        /// <summary>
        /// Indicates whether its arguments are equal.
        /// </summary>
        /// <param name="itemSubscriptionArguments1"></param>
        /// <param name="itemSubscriptionArguments2"></param>
        /// <returns></returns>
        public static bool operator ==([CanBeNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments1,
            [CanBeNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments2)
        {
            // This also covers the case where both are null, which counts as equal. The casts to
            // object force a reference comparison. Without them this operator would call itself
            // and recurse.
            if ((object)itemSubscriptionArguments1 == (object)itemSubscriptionArguments2)
                return true;

            // Exactly one side is null at this point, so the two are unequal. Equals is never
            // reached with a null argument, which the protected Equals would reject.
            if ((object)itemSubscriptionArguments1 == null || (object)itemSubscriptionArguments2 == null)
                return false;

            return itemSubscriptionArguments1.Equals(itemSubscriptionArguments2);
        }


        /// <summary>
        /// Indicates whether its arguments are not equal.
        /// </summary>
        /// <param name="itemSubscriptionArguments1"></param>
        /// <param name="itemSubscriptionArguments2"></param>
        /// <returns></returns>
        public static bool operator !=([CanBeNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments1,
            [CanBeNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments2)
        {
            // Defined as the exact negation of ==, so the two operators can never disagree.
            return !(itemSubscriptionArguments1 == itemSubscriptionArguments2);
        }
        #endregion


        #region Public Properties
        /// <summary>
        /// A callback method to be invoked for each significant monitored item change.
        /// </summary>
        [CanBeNull]
        [Description("A callback method to be invoked for each significant monitored item change.")]
        [DefaultValue(null)]
        [DisplayName("Callback")]
        [PropertyBehavior(isIdempotent: true)]
        [XmlIgnore]
        public EasyDAItemChangedEventHandler Callback { get; set; }


        #endregion
        #region Overridden Methods
        /// <summary>
        /// Indicates whether this instance and the provided object are equal.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // The runtime types must match exactly. An instance of a derived class is therefore
            // never equal to an instance of this class, even with identical members. This keeps
            // Equals symmetric in both directions.
            if (obj == null || GetType() != obj.GetType())
                return false;

            // The cast cannot fail, because the type check above guarantees obj is exactly this
            // type.
            var a = (EasyDAItemSubscriptionArguments)obj;
            return Equals(a);
        }


        /// <summary>
        /// Returns hash code for this instance.
        /// Override of <see cref="object"/>
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash mixes the base hash with the callback's hash. This matches Equals, which
            // also compares the base members and the callback, so equal instances give equal
            // hashes. Callback is a settable property. Changing it after the instance has been put
            // in a hash-based collection changes the hash and loses the entry.
            return
                base.GetHashCode() ^

                ObjectUtilities.GetHashCode(Callback);
        }

        /// <summary>
        /// Performs a deep copy (clone) of this instance.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // Cloning goes through the copy constructor. The result has the same runtime type only
            // when this exact class is cloned; a derived class must override Clone to keep its own
            // type.
            return DeepClone();
        }



        /// <summary>
        /// Implements the <see cref="ISerializable"/> interface and returns the data needed to serialize this object instance.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The argument is checked here before the base writes into it, so a null info is
            // reported under this parameter name.
            Always.RequiresNotNull(info, "info");

            // Only the base members are written. The callback is never serialized, matching its
            // XmlIgnore marker. An instance restored through the serialization constructor
            // therefore has a null Callback, and it will not compare equal to the original when
            // the original had one.
            base.GetObjectData(info, context);
        }
        #endregion

        #region Explicit Interface Implementation
        /// <summary>
        /// Returns a string that represents this instance.
        /// </summary>
        /// <returns>
        /// An equivalent to <see cref="object.ToString"/>, but with guaranteed <c>String</c> type of return value.
        /// </returns>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _EasyDAItemSubscriptionArguments.DisplayString { get { return ToString(); } }


        // ReSharper disable UnusedMember.Global

        void _EasyDAItemSubscriptionArguments.SetState(object state)
        {
            // This exposes the base SetState to COM clients through the interface. For them it is
            // the only way to change State after construction.
            base.SetState(state);
        }

        // ReSharper restore UnusedMember.Global
        #endregion


        #region Equality Methods
        /// <summary>
        /// Indicates whether the provided object instance is equal to this instance.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        protected bool Equals([NotNull] EasyDAItemSubscriptionArguments other)
        {
            // Delegate equality compares the target and the invocation list. Two separately
            // created delegates for the same method on the same object therefore count as equal.
            // Handlers on different objects do not.
            Always.RequiresNotNull(other, "other");

            // The base members are compared first, so the callback comparison only runs when
            // everything else already matches.
            return
                base.Equals(other) &&
                other.Callback == Callback;
        }
        #endregion


        #region Utility Methods
        [NotNull]
        private EasyDAItemSubscriptionArguments DeepClone()
        {
            // The copy constructor is the single copy path. A new member added to this class must
            // also be copied there, or clones will silently drop it.
            return new EasyDAItemSubscriptionArguments(this);
        }
        #endregion


        #region Invariant Checking
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
        }
        #endregion

        #region COM Wrapper
#pragma warning disable 1591
        // ReSharper disable UnusedMember.Global
        // ReSharper disable InconsistentNaming
        System.Type _EasyDAItemSubscriptionArguments.GetType()
        {
            // COM clients get the runtime type of the instance, not the interface type, because
            // base.GetType reports the actual class of the object.
            return base.GetType();
        }
        // ReSharper restore UnusedMember.Global
        // ReSharper restore InconsistentNaming
#pragma warning restore 1591
        #endregion
    }
}
