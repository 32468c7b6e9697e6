using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Generic
{
    /// <summary>
    /// <b>EasyDAItemSubscriptionArguments</b> provides arguments for subscribing to monitoring OPC items
    /// on an OPC server, possibly accompanied with a callback function.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Description("Holds an OPC server and item descriptor, and OPC group parameters, and possibly a typed callback method, as arguments to subscription operation.")]
    [DisplayName("Easy OPC-DA Item Subscription Arguments")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyDAItemSubscriptionArguments<T> : BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemSubscriptionArguments
    {
        #region Constructors and destructor

        /// <summary>
        /// Creates an instance of the class, and initializes it using default values.
        /// </summary>
        /// <remarks>
        /// The recommended usage is: Create a default instance and set its properties, e.g.,
        /// <code lang="cs">
        /// <![CDATA[
        /// EasyDAItemSubscriptionArguments arguments = new EasyDAItemSubscriptionArguments();
        /// arguments.ItemId = @"Random.Int4";
        /// arguments.Callback = delegate(object sender, EasyDAItemChangedEventArgs e)
        ///   {
        ///      Console.WriteLine("    {0}={1}", e.ItemIdentifier, e.Vtq.Value);
        ///   };
        /// ]]>
        /// </code>
        /// Alternatively, use one of the non-default constructors.
        /// </remarks>
        public EasyDAItemSubscriptionArguments()
        {
        }

        /// <summary>
        /// Initializes an instance of the class, using given server and item descriptor and OPC group parameters.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="itemDescriptor">The item descriptor.</param>
        /// <param name="groupParameters">OPC group parameters.</param>
        /// <param name="callback">Callback method.</param>
        /// <param name="state">Custom user state object.</param>
        public EasyDAItemSubscriptionArguments([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor itemDescriptor, [NotNull] DAGroupParameters groupParameters,
            [CanBeNull] EasyDAItemChangedEventHandler<T> callback, [CanBeNull] object state)
            : base(Always.PassThroughNonNull(serverDescriptor, "serverDescriptor"),
                Always.PassThroughNonNull(itemDescriptor, "itemDescriptor"),
                Always.PassThroughNonNull(groupParameters, "groupParameters"),
                default(BriviNex.EasyOpc.DataAccess.EasyDAItemChangedEventHandler), state)
        {
            // Stored separately from the base callback, which never receives the typed handler;
            // the base always holds this instance's adapter, which reads this property each time a
            // change arrives.
            this.TypedCallback = callback;
            // Every constructor ends by routing the base callback through BaseCallback, so changes
            // reach TypedCallback, converted if needed. The base was given a null untyped handler
            // above, and this assignment replaces it.
            base.Callback = this.BaseCallback;
        }

        /// <summary>
        /// Initializes an instance of the class, using given server and item descriptor and OPC group parameters.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="itemDescriptor">The item descriptor.</param>
        /// <param name="groupParameters">OPC group parameters.</param>
        /// <param name="state">Custom user state object.</param>
        public EasyDAItemSubscriptionArguments([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor itemDescriptor, [NotNull] DAGroupParameters groupParameters,
            [CanBeNull] object state)
            : base(Always.PassThroughNonNull(serverDescriptor, "serverDescriptor"),
                Always.PassThroughNonNull(itemDescriptor, "itemDescriptor"),
                Always.PassThroughNonNull(groupParameters, "groupParameters"), state)
        {
            // Without a typed callback, the adapter is still installed but returns at once on each
            // change until TypedCallback is set.
            base.Callback = this.BaseCallback;
        }

        /// <summary>
        /// Initializes an instance of the class, using given server parameters, item parameters, and OPC group parameters, with explicitly defined data type.
        /// </summary>
        /// <param name="machineName">The name of the computer where the server is.<para>Must be
        /// a valid computer name.</para></param>
        /// <param name="serverClass">The class of the server.</param>
        /// <param name="itemId">An identifier of the OPC item, unique within the OPC server namespace.</param>
        /// <param name="dataType">Requested data type of the item, i.e., the data type the underlying OPC server
        /// will try to convert to whenever there is data change.
        /// <para>Must be a valid <see cref="VarType"/> (cannot be <see cref="VarType.Empty"/>,
        /// <see cref="VarType.Error"/> or <see cref="VarType.Bool"/>).</para></param>
        /// <param name="requestedUpdateRate">The rate, in milliseconds, at which the group wants the OPC server to scan its items
        /// for data changes; this rate is an upper bound for the group.
        /// <para>Must be a
        /// value between <b>100</b> and <b>86400000</b>, inclusive, or <b>0</b>.</para>
        /// <para>Set to <b>0</b> to disable server-side monitoring and enable manual item polling;
        /// note that the <see cref="EasyDAConnectionMonitoring.TryWriteThrough"/>
        /// option in that case also implies item polling.</para></param>
        /// <param name="percentDeadband">The percent deadband, i.e., a percentual amount the monitored items should change
        /// from their previous values before the server notifies the client through the data-change transaction;
        /// <c>0</c> means switch off the deadband feature.
        /// <para>Must be a
        /// value between <b>0</b> and <b>100</b>, inclusive.</para></param>
        /// <param name="callback">Callback method.</param>
        /// <param name="state">Custom user state object.</param>
        public EasyDAItemSubscriptionArguments([NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType, int requestedUpdateRate, float percentDeadband,
            [CanBeNull] EasyDAItemChangedEventHandler<T> callback, [CanBeNull] object state)
            : base(Always.PassThroughNonNull(machineName, "machineName"),
                Always.PassThroughNonNull(serverClass, "serverClass"), Always.PassThroughNonNull(itemId, "itemId"),
                Always.PassThroughNonNull(dataType, "dataType"), requestedUpdateRate, percentDeadband,
                default(BriviNex.EasyOpc.DataAccess.EasyDAItemChangedEventHandler), state)
        {
            // These checks run only after the base constructor has already received the values. An
            // invalid data type, update rate or deadband therefore throws here, and the caller
            // never gets an instance.
            Always.Requires(DAUtilities.IsValidDataType(dataType), "dataType");
            Always.Requires(DAUtilities.IsValidUpdateRate(requestedUpdateRate), "requestedUpdateRate");
            Always.Requires(DAUtilities.IsValidPercentDeadband(percentDeadband), "percentDeadband");
            this.TypedCallback = callback;
            base.Callback = this.BaseCallback;
        }

        /// <summary>
        /// Initializes an instance of the class, using given server parameters, item parameters, and OPC group parameters, with explicitly defined data type.
        /// </summary>
        /// <param name="machineName">The name of the computer where the server is.<para>Must be
        /// a valid computer name.</para></param>
        /// <param name="serverClass">The class of the server.</param>
        /// <param name="itemId">An identifier of the OPC item, unique within the OPC server namespace.</param>
        /// <param name="dataType">Requested data type of the item, i.e., the data type the underlying OPC server
        /// will try to convert to whenever there is data change.
        /// <para>Must be a valid <see cref="VarType"/> (cannot be <see cref="VarType.Empty"/>,
        /// <see cref="VarType.Error"/> or <see cref="VarType.Bool"/>).</para></param>
        /// <param name="requestedUpdateRate">The rate, in milliseconds, at which the group wants the OPC server to scan its items
        /// for data changes; this rate is an upper bound for the group.
        /// <para>Must be a
        /// value between <b>100</b> and <b>86400000</b>, inclusive, or <b>0</b>.</para>
        /// <para>Set to <b>0</b> to disable server-side monitoring and enable manual item polling;
        /// note that the <see cref="EasyDAConnectionMonitoring.TryWriteThrough"/>
        /// option in that case also implies item polling.</para></param>
        /// <param name="percentDeadband">The percent deadband, i.e., a percentual amount the monitored items should change
        /// from their previous values before the server notifies the client through the data-change transaction;
        /// <c>0</c> means switch off the deadband feature.
        /// <para>Must be a
        /// value between <b>0</b> and <b>100</b>, inclusive.</para></param>
        /// <param name="state">Custom user state object.</param>
        public EasyDAItemSubscriptionArguments([NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType, int requestedUpdateRate, float percentDeadband, [CanBeNull] object state)
            : base(Always.PassThroughNonNull(machineName, "machineName"),
                Always.PassThroughNonNull(serverClass, "serverClass"), Always.PassThroughNonNull(itemId, "itemId"),
                Always.PassThroughNonNull(dataType, "dataType"), requestedUpdateRate, percentDeadband, state)
        {
            // Same validation as the constructor with a callback. The allowed ranges are those the
            // documentation states: update rate 0, or 100 to 86400000 inclusive; deadband 0 to 100
            // inclusive.
            Always.Requires(DAUtilities.IsValidDataType(dataType), "dataType");
            Always.Requires(DAUtilities.IsValidUpdateRate(requestedUpdateRate), "requestedUpdateRate");
            Always.Requires(DAUtilities.IsValidPercentDeadband(percentDeadband), "percentDeadband");
            base.Callback = this.BaseCallback;
        }

        /// <summary>
        /// Initializes an instance of the class, using given server parameters, item parameters, and OPC group parameters, with explicitly defined data type.
        /// </summary>
        /// <param name="machineName">The name of the computer where the server is.<para>Must be
        /// a valid computer name.</para></param>
        /// <param name="serverClass">The class of the server.</param>
        /// <param name="itemId">An identifier of the OPC item, unique within the OPC server namespace.</param>
        /// <param name="dataType">Requested data type of the item, i.e., the data type the underlying OPC server
        /// will try to convert to whenever there is data change.
        /// <para>Must be a valid <see cref="VarType"/> (cannot be <see cref="VarType.Empty"/>,
        /// <see cref="VarType.Error"/> or <see cref="VarType.Bool"/>).</para></param>
        /// <param name="requestedUpdateRate">The rate, in milliseconds, at which the group wants the OPC server to scan its items
        /// for data changes; this rate is an upper bound for the group.
        /// <para>Must be a
        /// value between <b>100</b> and <b>86400000</b>, inclusive, or <b>0</b>.</para>
        /// <para>Set to <b>0</b> to disable server-side monitoring and enable manual item polling;
        /// note that the <see cref="EasyDAConnectionMonitoring.TryWriteThrough"/>
        /// option in that case also implies item polling.</para></param>
        /// <param name="callback">Callback method.</param>
        /// <param name="state">Custom user state object.</param>
        public EasyDAItemSubscriptionArguments([NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType, int requestedUpdateRate,
            [CanBeNull] EasyDAItemChangedEventHandler<T> callback, [CanBeNull] object state)
            : base(Always.PassThroughNonNull(machineName, "machineName"),
                Always.PassThroughNonNull(serverClass, "serverClass"), Always.PassThroughNonNull(itemId, "itemId"),
                Always.PassThroughNonNull(dataType, "dataType"), requestedUpdateRate,
                default(BriviNex.EasyOpc.DataAccess.EasyDAItemChangedEventHandler), state)
        {
            // This overload has no deadband parameter, so only the data type and update rate are
            // checked here.
            Always.Requires(DAUtilities.IsValidDataType(dataType), "dataType");
            Always.Requires(DAUtilities.IsValidUpdateRate(requestedUpdateRate), "requestedUpdateRate");
            this.TypedCallback = callback;
            base.Callback = this.BaseCallback;
        }

        /// <summary>
        /// Initializes an instance of the class, using given server parameters, item parameters, and OPC group parameters, with explicitly defined data type.
        /// </summary>
        /// <param name="machineName">The name of the computer where the server is.<para>Must be
        /// a valid computer name.</para></param>
        /// <param name="serverClass">The class of the server.</param>
        /// <param name="itemId">An identifier of the OPC item, unique within the OPC server namespace.</param>
        /// <param name="dataType">Requested data type of the item, i.e., the data type the underlying OPC server
        /// will try to convert to whenever there is data change.
        /// <para>Must be a valid <see cref="VarType"/> (cannot be <see cref="VarType.Empty"/>,
        /// <see cref="VarType.Error"/> or <see cref="VarType.Bool"/>).</para></param>
        /// <param name="requestedUpdateRate">The rate, in milliseconds, at which the group wants the OPC server to scan its items
        /// for data changes; this rate is an upper bound for the group.
        /// <para>Must be a
        /// value between <b>100</b> and <b>86400000</b>, inclusive, or <b>0</b>.</para>
        /// <para>Set to <b>0</b> to disable server-side monitoring and enable manual item polling;
        /// note that the <see cref="EasyDAConnectionMonitoring.TryWriteThrough"/>
        /// option in that case also implies item polling.</para></param>
        /// <param name="state">Custom user state object.</param>
        public EasyDAItemSubscriptionArguments([NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId, [NotNull] VarType dataType, int requestedUpdateRate, [CanBeNull] object state)
            : base(Always.PassThroughNonNull(machineName, "machineName"),
                Always.PassThroughNonNull(serverClass, "serverClass"), Always.PassThroughNonNull(itemId, "itemId"),
                Always.PassThroughNonNull(dataType, "dataType"), requestedUpdateRate, state)
        {
            // Validation as above. The base callback is still replaced by the adapter even though
            // no typed callback is given.
            Always.Requires(DAUtilities.IsValidDataType(dataType), "dataType");
            Always.Requires(DAUtilities.IsValidUpdateRate(requestedUpdateRate), "requestedUpdateRate");
            base.Callback = this.BaseCallback;
        }

        /// <summary>
        /// Initializes an instance of the class, using given server parameters, item parameters, and OPC group parameters, assuming implicit data type.
        /// </summary>
        /// <param name="machineName">The name of the computer where the server is.<para>Must be
        /// a valid computer name.</para></param>
        /// <param name="serverClass">The class of the server.</param>
        /// <param name="itemId">An identifier of the OPC item, unique within the OPC server namespace.</param>
        /// <param name="requestedUpdateRate">The rate, in milliseconds, at which the group wants the OPC server to scan its items
        /// for data changes; this rate is an upper bound for the group.
        /// <para>Must be a
        /// value between <b>100</b> and <b>86400000</b>, inclusive, or <b>0</b>.</para>
        /// <para>Set to <b>0</b> to disable server-side monitoring and enable manual item polling;
        /// note that the <see cref="EasyDAConnectionMonitoring.TryWriteThrough"/>
        /// option in that case also implies item polling.</para></param>
        /// <param name="callback">Callback method.</param>
        /// <param name="state">Custom user state object.</param>
        public EasyDAItemSubscriptionArguments([NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId, int requestedUpdateRate,
            [CanBeNull] EasyDAItemChangedEventHandler<T> callback, [CanBeNull] object state)
            : base(Always.PassThroughNonNull(machineName, "machineName"),
                Always.PassThroughNonNull(serverClass, "serverClass"), Always.PassThroughNonNull(itemId, "itemId"), requestedUpdateRate,
                default(BriviNex.EasyOpc.DataAccess.EasyDAItemChangedEventHandler), state)
        {
            // With no explicit data type there is nothing to check but the update rate.
            Always.Requires(DAUtilities.IsValidUpdateRate(requestedUpdateRate), "requestedUpdateRate");
            this.TypedCallback = callback;
            base.Callback = this.BaseCallback;
        }

        /// <summary>
        /// Initializes an instance of the class, using given server parameters, item parameters, and OPC group parameters, assuming implicit data type.
        /// </summary>
        /// <param name="machineName">The name of the computer where the server is.<para>Must be
        /// a valid computer name.</para></param>
        /// <param name="serverClass">The class of the server.</param>
        /// <param name="itemId">An identifier of the OPC item, unique within the OPC server namespace.</param>
        /// <param name="requestedUpdateRate">The rate, in milliseconds, at which the group wants the OPC server to scan its items
        /// for data changes; this rate is an upper bound for the group.
        /// <para>Must be a
        /// value between <b>100</b> and <b>86400000</b>, inclusive, or <b>0</b>.</para>
        /// <para>Set to <b>0</b> to disable server-side monitoring and enable manual item polling;
        /// note that the <see cref="EasyDAConnectionMonitoring.TryWriteThrough"/>
        /// option in that case also implies item polling.</para></param>
        /// <param name="state">Custom user state object.</param>
        public EasyDAItemSubscriptionArguments([NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId, int requestedUpdateRate, [CanBeNull] object state)
            : base(Always.PassThroughNonNull(machineName, "machineName"),
                Always.PassThroughNonNull(serverClass, "serverClass"), Always.PassThroughNonNull(itemId, "itemId"), requestedUpdateRate, state)
        {
            // Only the update rate is validated. The machine, server and item strings are checked
            // for null only.
            Always.Requires(DAUtilities.IsValidUpdateRate(requestedUpdateRate), "requestedUpdateRate");
            base.Callback = this.BaseCallback;
        }

        /// <summary>
        /// Initializes an instance of the class, using specific item subscription arguments.
        /// </summary>
        /// <param name="args">An object containing your item subscription arguments.</param>
        public EasyDAItemSubscriptionArguments([NotNull] BriviNex.EasyOpc.DataAccess.OperationModel.DAItemGroupArguments args)
            : base(Always.PassThroughNonNull(args, "args"))
        {
            // Whatever untyped callback the base may take from args is overwritten here by the
            // adapter.
            base.Callback = this.BaseCallback;
        }

        /// <summary>
        /// Initializes an instance of the class, using specific item subscription arguments.
        /// </summary>
        /// <param name="args">An object containing your item subscription arguments.</param>
        /// <param name="callback">Callback method.</param>
        public EasyDAItemSubscriptionArguments([NotNull] BriviNex.EasyOpc.DataAccess.OperationModel.DAItemGroupArguments args,
            [CanBeNull] EasyDAItemChangedEventHandler<T> callback)
            : base(Always.PassThroughNonNull(args, "args"), default(BriviNex.EasyOpc.DataAccess.EasyDAItemChangedEventHandler))
        {
            // The base receives a null untyped handler instead of any callback args may carry; all
            // notification goes through TypedCallback.
            this.TypedCallback = callback;
            base.Callback = this.BaseCallback;
        }

        /// <summary>
        /// Initializes an instance of the class as a copy of another instance.
        /// </summary>
        public EasyDAItemSubscriptionArguments([NotNull] EasyDAItemSubscriptionArguments<T> args)
            : base((BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemSubscriptionArguments) Always.PassThroughNonNull(args, "args"))
        {
            // The delegate reference is shared with the source, not duplicated, so both instances
            // invoke the same target object.
            this.TypedCallback = args.TypedCallback;
            // The base copy may carry the source's adapter, which is bound to the other instance.
            // Re-pointing it at this instance keeps later changes to this TypedCallback effective.
            base.Callback = this.BaseCallback;
        }

        /// <summary>
        /// Initializes a new instance of the class with serialized data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The structure that contains the contextual information about the source or destination.</param>
        protected EasyDAItemSubscriptionArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, "info"), context)
        {
            // TypedCallback is not part of the serialized data, because GetObjectData writes only
            // base data. A deserialized instance therefore starts with no typed callback, and the
            // adapter ignores changes until one is assigned.
            base.Callback = this.BaseCallback;
        }

        #endregion


        #region Public statics

        /// <summary>
        /// Gets a value with the property values that represent a default instance of this class. For elements, the recommended corresponding value is <b>null</b>.
        /// </summary>
        /// <value>
        /// A value with default property values.
        /// </value>
        /// <remarks>
        /// <note>
        /// We recommended to use the <see cref="EasyDAItemSubscriptionArguments{T}()">EasyDAItemSubscriptionArguments</see> constructor to create a default instance.
        /// <code>
        /// EasyDAItemSubscriptionArguments easyDAItemSubscriptionArguments; <c>// C#, Visual Basic, ...</c>
        /// Dim easyDAItemSubscriptionArguments As EasyDAItemSubscriptionArguments ' Visual Basic
        /// easyDAItemSubscriptionArguments := TEasyDAItemSubscriptionArguments.Create; { Delphi }
        /// </code>
        /// </note>
        /// </remarks>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public new static EasyDAItemSubscriptionArguments<T> Default
        {
            // Each read builds a fresh instance, so callers may mutate the result without
            // affecting other users of Default.
            get { return new EasyDAItemSubscriptionArguments<T>(); }
        }

        /// <summary>
        /// Determines whether the two instances are equal.
        /// </summary>
        /// <returns>
        /// <b>True</b> if the objects are considered equal, that is if <i>left</i> has the same value as <i>right</i>, otherwise <b>false</b>.
        /// </returns>
        public static bool operator ==([CanBeNull] EasyDAItemSubscriptionArguments<T> left, [CanBeNull] EasyDAItemSubscriptionArguments<T> right)
        {
            // The static object.Equals returns true when both sides are null, false when only one
            // is, and otherwise calls the virtual Equals(object).
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the first instance has different values from the second instance.
        /// </summary>
        /// <returns>
        /// <b>True</b> if <i>left</i> is different from <i>right</i>, otherwise <b>false</b>.
        /// </returns>
        public static bool operator !=([CanBeNull] EasyDAItemSubscriptionArguments<T> left, [CanBeNull] EasyDAItemSubscriptionArguments<T> right)
        {
            // Negation of the same comparison, so == and != always agree, including for nulls.
            return !Equals(left, right);
        }

        #endregion


        #region Public instance properties

        /// <summary>
        /// Gets or sets a typed callback method to be invoked for each significant monitored item change.
        /// </summary>
        /// <value>
        /// The callback method.
        /// </value>
        [CanBeNull]
        [DefaultValue(null)]
        [Description("A typed callback method to be invoked for each significant monitored item change.")]
        [DisplayName("Typed Callback")]
        [PropertyBehavior(true)]
        [XmlIgnore]
        public EasyDAItemChangedEventHandler<T> TypedCallback { get; set; }

        #endregion


        #region Public instance methods

        /// <summary>
        /// Returns a value indicating whether this instance is equal to a specified object.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the objects are considered equal, that is if they hold the same values; otherwise, <b>false</b>.
        /// </returns>
        public bool Equals([CanBeNull] EasyDAItemSubscriptionArguments<T> other)
        {
            // A null argument is never equal. The receiver cannot be null here because this is an
            // instance call.
            if (ReferenceEquals(other, null))
                return false;
            // Delegates compare equal when they have the same invocation list, meaning the same
            // methods on the same targets. Two separately created lambdas usually compare unequal
            // even if their bodies match.
            return base.Equals(other) &&
                Equals(this.TypedCallback, other.TypedCallback);
        }

        /// <summary>
        /// Determines whether the specified <b>Object</b> is equal to the current <b>Object</b>.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Covers calls through object where the argument is null, before any type check is
            // attempted.
            if (ReferenceEquals(obj, null))
                return false;
            // Shortcut for self-comparison that skips the field-by-field comparison.
            if (ReferenceEquals(this, obj))
                return true;
            // Exact type match is required, so an instance of a derived class or of the
            // non-generic base class is never equal to this one, even with identical settings.
            // This keeps the comparison symmetric.
            if (obj.GetType() != GetType())
                return false;
            // The cast is guaranteed by the exact type check above.
            return Equals((EasyDAItemSubscriptionArguments<T>)obj);
        }

        /// <summary>
        /// Provides a hash function for this object.
        /// </summary>
        public override int GetHashCode()
        {
            // Multiplication may overflow; unchecked makes it wrap instead of throwing, whatever
            // the project's overflow setting.
            unchecked
            {
                // A null callback contributes 0, so instances that differ only by having no
                // callback hash like the base. Example: base hash 2 and callback hash 5 give 2 *
                // 397 = 794, and 794 ^ 5 = 799. Equal instances produce equal hashes because both
                // parts match the fields that Equals compares.
                return base.GetHashCode() * 397 ^ (TypedCallback?.GetHashCode() ?? 0);
            }
        }

        /// <summary>
        /// Creates a deep clone of this object.
        /// </summary>
        /// <returns>
        /// The deep clone.
        /// </returns>
        public override object Clone()
        {
            // Clone goes through the copy constructor, so the result is of this exact generic type
            // and gets its own adapter.
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with
        /// the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">the <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">the destination for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checked here as well as in the base, so a null info fails before any base work
            // starts.
            Always.RequiresNotNull(info, "info");

            // Only base data is written. TypedCallback, which is also excluded from XML, is not
            // serialized and must be set again after deserialization.
            base.GetObjectData(info, context);
        }

        #endregion


        #region Private instance methods

        /// <summary>
        /// Adapter installed as the base callback by every constructor. It reads TypedCallback at
        /// call time, so assigning the property after construction takes effect for later changes.
        /// </summary>
        private void BaseCallback([NotNull] object sender, [NotNull] BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemChangedEventArgs e)
        {
            if (this.TypedCallback == null)
                return;
            // The arguments may already be typed, in which case no conversion is done. Otherwise a
            // new typed arguments object is built for every notification.
            var typedArgs = e as EasyDAItemChangedEventArgs<T>;
            if (typedArgs == null)
                typedArgs = EasyDAItemChangedEventArgs<T>.FromUntyped(e);
            // Exceptions thrown by the typed callback are not caught here and propagate to whoever
            // raised the base callback.
            this.TypedCallback(sender, typedArgs);
        }

        /// <summary>
        /// Never returns null, because it always constructs a new instance.
        /// </summary>
        [NotNull]
        private EasyDAItemSubscriptionArguments<T> DeepClone()
        {
            // The copy constructor copies the base settings and shares the typed delegate, so both
            // objects report to the same handler.
            return new EasyDAItemSubscriptionArguments<T>(this);
        }

        #endregion
    }
}
