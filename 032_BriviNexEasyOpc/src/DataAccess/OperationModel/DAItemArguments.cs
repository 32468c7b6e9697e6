namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

#endregion

    /// <summary>
    ///   Holds an OPC server and item descriptor, as arguments to some operation.
    /// </summary>
    [Description("Holds an OPC server and item descriptor, as arguments to some operation.")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._DAItemArguments))]
    [Guid("248DDD9E-AAF6-4C38-9554-A5CD1B9CF8BE")]
    [MembersFrom(typeof(BriviNex.BaseLib.OperationModel.ComTypes._OperationArguments))]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase", Justification = "[Ignore]")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface",
        Justification = "[Ignore]")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.OperationModel.DAItemArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [KnownType(typeof(ServerDescriptor))]
    [KnownType(typeof(DAItemDescriptor))]
    [Serializable]
    public class DAItemArguments : OperationArguments, ComTypes._DAItemArguments
    {
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ServerDescriptor _serverDescriptor;

        /// <summary>
        /// Like _serverDescriptor, this is expected never to be null. ObjectInvariant checks both.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DAItemDescriptor _itemDescriptor;

        // Constructors

        /// <summary>
        ///   Constructs a new instance of this class.
        /// </summary>
        public DAItemArguments()
            : this(DefaultServerDescriptor, DefaultItemDescriptor, null)
        {
        }


        /// <summary>
        ///   Constructs a new instance of this class.
        /// </summary>
        /// <param name="serverDescriptor">OPC server descriptor.</param>
        /// <param name="itemDescriptor">OPC item descriptor.</param>
        /// <param name="state">User state.</param>
        /// <exception cref="ArgumentNullException">
        ///   <i>serverDescriptor</i> or <i>itemDescriptor</i> is a null reference (<b>Nothing</b>
        ///   in Visual Basic).
        /// </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemArguments([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor itemDescriptor,
            [CanBeNull] object state)
            : base(state)
        {
            // Both descriptors are checked before either is stored, so a failure leaves neither
            // field set. The base constructor has already taken the state by then.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
            // The descriptors are stored by reference. The caller's later changes to them show
            // through here.
            this.ServerDescriptor = serverDescriptor;
            this.ItemDescriptor = itemDescriptor;
        }


        /// <summary>
        ///   Constructs a new instance of this class.
        /// </summary>
        /// <param name="serverDescriptor">OPC server descriptor.</param>
        /// <param name="itemDescriptor">OPC item descriptor.</param>
        /// <exception cref="ArgumentNullException">
        ///   <i>serverDescriptor</i> or <i>itemDescriptor</i> is a null reference (<b>Nothing</b>
        ///   in Visual Basic).
        /// </exception>
        public DAItemArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor)
            : this(serverDescriptor, itemDescriptor, null)
        {
            // These duplicate the checks in the chained constructor, which always run first.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
        }


        /// <summary>
        ///   Constructs a new instance of this class.
        /// </summary>
        /// <param name="machineName">OPC server machine name.</param>
        /// <param name="serverClass">OPC server class.</param>
        /// <param name="itemId">OPC item identifier.</param>
        /// <param name="dataType"><see cref="VarType"/> specifying what type of value we want,
        ///   or <b>VarTypes.Empty</b> to use native type.
        /// </param>
        /// <param name="state">User state.</param>
        /// <exception cref="ArgumentNullException">
        ///   <i>machineName</i>, <i>serverClass</i> or <i>itemId</i> is a null reference
        ///   (<b>Nothing</b> in Visual Basic).
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        ///   <i>dataType</i> is not a valid value, or it has the <b>VarTypes.Array</b> flag set.</exception>
        public DAItemArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] VarType dataType, [CanBeNull] object state)
            : this(new ServerDescriptor(machineName, serverClass), new DAItemDescriptor(itemId, dataType), state)
        {
            // The initializer has already passed these strings to the ServerDescriptor and
            // DAItemDescriptor constructors, so a null is reported there before these checks run.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // Rejects data types that are not valid values or that carry the VarTypes.Array flag.
            // VarTypes.Empty is accepted, and it selects the native type.
            DAUtilities.ValidateDataType(dataType, "dataType");
        }


        /// <summary>
        ///   Constructs a new instance of this class.
        /// </summary>
        /// <param name="machineName">OPC server machine name.</param>
        /// <param name="serverClass">OPC server class.</param>
        /// <param name="itemId">OPC item identifier.</param>
        /// <param name="dataType"><see cref="VarType"/> specifying what type of value we want,
        ///   or <b>VarTypes.Empty</b> to use native type.
        /// </param>
        /// <exception cref="ArgumentNullException">
        ///   <i>machineName</i>, <i>serverClass</i> or <i>itemId</i> is a null reference
        ///   (<b>Nothing</b> in Visual Basic).
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        ///   <i>dataType</i> is not a valid value, or it has the <b>VarTypes.Array</b> flag set.</exception>
        public DAItemArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] VarType dataType)
            : this(machineName, serverClass, itemId, dataType, null)
        {
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            DAUtilities.ValidateDataType(dataType, "dataType");
        }


        /// <summary>
        ///   Constructs a new instance of this class.
        /// </summary>
        /// <param name="machineName">OPC server machine name.</param>
        /// <param name="serverClass">OPC server class.</param>
        /// <param name="itemId">OPC item identifier.</param>
        /// <exception cref="ArgumentNullException">
        ///   <i>machineName</i>, <i>serverClass</i> or <i>itemId</i> is a null reference
        ///   (<b>Nothing</b> in Visual Basic).
        /// </exception>
        public DAItemArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
            : this(machineName, serverClass, itemId, VarTypes.Empty)
        {
            // This overload passes VarTypes.Empty, so no data type check is needed here.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }


        /// <summary>
        ///   Constructs a new instance of this class.
        /// </summary>
        /// <param name="args">Source to copy from.</param>
        /// <exception cref="ArgumentNullException"><i>args</i> is a null reference
        ///   (<b>Nothing</b> in Visual Basic).
        /// </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAItemArguments([NotNull] DAItemArguments args)
            : this(new ServerDescriptor(args.ServerDescriptor), new DAItemDescriptor(args.ItemDescriptor), args.State)
        {
            // The initializer dereferences args before this check, so a null args fails there
            // first with a NullReferenceException.
            ContractUtils.RequiresNotNull(args, "args");
            // Both descriptors are copied, so the new instance never shares them with args. The
            // user state is still shared.
            Contract.Requires(args.ServerDescriptor != null);
            Contract.Requires(args.ItemDescriptor != null);
        }


        /// <summary>
        ///   Constructs a new instance of this class.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        /// <exception cref="ArgumentNullException"><i>info</i> is a null reference
        ///   (<b>Nothing</b> in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DAItemArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Marked protected because the class is not sealed, so derived types can chain to it
            // when deserializing. The descriptors are read back under the keys GetObjectData uses.
            ContractUtils.RequiresNotNull(info, "info");
            this.ServerDescriptor = (ServerDescriptor) info.GetValue("ServerDescriptor", typeof(ServerDescriptor));
            this.ItemDescriptor = (DAItemDescriptor) info.GetValue("ItemDescriptor", typeof(DAItemDescriptor));
        }

        /// <summary>
        ///   Gets the default value of the <see cref="ItemDescriptor"/> property.
        /// </summary>
        /// <remarks>
        ///   <para>
        ///     Default: A new <see cref="DAItemDescriptor"/> instance constructed using the
        ///     <see cref="DAItemDescriptor()"/> constructor.
        ///   </para>
        /// </remarks>
        /// <value>Default value of the <see cref="ItemDescriptor"/> property.</value>
        [NotNull]
        public static DAItemDescriptor DefaultItemDescriptor
        {
            get
            {
                // The fallback covers a null DefaultInstance. The cast is needed because
                // DefaultInstance is declared with a wider type than DAItemDescriptor.
                ContractUtils.EnsuresNotNullResult<DAItemDescriptor>();
                // ReSharper disable ConstantNullCoalescingCondition
                return (DAItemDescriptor) DAItemDescriptor.DefaultInstance ?? new DAItemDescriptor();
                // ReSharper restore ConstantNullCoalescingCondition
            }
        }


        /// <summary>
        ///   Gets the default value of the <see cref="ServerDescriptor"/> property.
        /// </summary>
        /// <remarks>
        ///   <para>
        ///     Default: A new <see cref="ServerDescriptor"/> instance constructed using the
        ///     <see cref="ServerDescriptor()"/> constructor.
        ///   </para>
        /// </remarks>
        /// <value>Default value of the <see cref="ServerDescriptor"/> property.</value>
        [NotNull]
        public static ServerDescriptor DefaultServerDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
                // Unlike DefaultGroupParameters, this may return the shared DefaultInstance.
                // Changing the returned object may then change the default for every caller.
                return ServerDescriptor.DefaultInstance ?? new ServerDescriptor();
            }
        }


        /// <summary>
        ///   Compares two <see cref="DAItemArguments"/> instances with each other for equality.
        /// </summary>
        /// <param name="itemArguments1">The first instance to compare.</param>
        /// <param name="itemArguments2">The second instance to compare.</param>
        /// <returns>True if the two instances are equal, false otherwise.</returns>
        public static bool operator ==([CanBeNull] DAItemArguments itemArguments1,
            [CanBeNull] DAItemArguments itemArguments2)
        {
            if (ReferenceEquals(itemArguments1, itemArguments2))
                return true;
            // The casts to object avoid calling this operator again.
            if (((object)itemArguments1 == null) || ((object)itemArguments2 == null))
                return false;
            return itemArguments1.Equals(itemArguments2);
        }


        /// <summary>
        ///   Compares two <see cref="DAItemArguments"/> instances with each other for inequality.
        /// </summary>
        /// <param name="itemArguments1">The first instance to compare.</param>
        /// <param name="itemArguments2">The second instance to compare.</param>
        /// <returns>True if the two instances are not equal, false otherwise.</returns>
        public static bool operator !=([CanBeNull] DAItemArguments itemArguments1,
            [CanBeNull] DAItemArguments itemArguments2)
        {
            return !(itemArguments1 == itemArguments2);
        }


        /// <summary>
        ///   Gets or sets the OPC server descriptor that is an argument to the operation.
        /// </summary>
        /// <seealso cref="BriviNex.EasyOpc.DataAccess.OperationModel.DAItemArguments.ItemDescriptor"/>
        [DataMember]
        [Description("Gets or sets the OPC server descriptor that is an argument to the operation.")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [ValidValues("BriviNex.EasyOpcFactory.ServerDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(ServerDescriptor))]
        public ServerDescriptor ServerDescriptor
        {
            get { return _serverDescriptor; }
            set { _serverDescriptor = value; }
        }


        /// <summary>
        ///   Gets or sets the OPC item descriptor that is an argument to the operation.
        /// </summary>
        /// <seealso cref="DAItemDescriptor"/>
        [DataMember]
        [Description("Gets or sets the OPC item descriptor that is an argument to the operation.")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAItemDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(DAItemDescriptor))]
        public DAItemDescriptor ItemDescriptor
        {
            get { return _itemDescriptor; }
            set { _itemDescriptor = value; }
        }


        #region Equals

        /// <summary>
        ///   Indicates whether this instance and given object are equal.
        /// </summary>
        /// <param name="obj">Object to compare with.</param>
        /// <returns>True if the objects are equal, false otherwise.</returns>
        [ContractVerification(false)]
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
                return false;
            var typedObj = (DAItemArguments) obj;
            // This resolves to the protected Equals(DAItemArguments) overload, which is a better
            // match than Equals(object).
            return Equals(typedObj);
        }

        #endregion


        #region GetHashCode

        /// <summary>
        ///   Returns this object's hash code.
        /// </summary>
        /// <returns>Hash code for this object.</returns>
        public override int GetHashCode()
        {
            // Both descriptors are mixed into the hash. Changing either one while the instance is
            // in a hash-based collection moves its hash.
            return base.GetHashCode() ^
                   this.ServerDescriptor.GetHashCode() ^
                   this.ItemDescriptor.GetHashCode();
        }

        #endregion


        #region ToString

        /// <summary>
        ///   Returns a <see cref="String">string representation</see> of this object.
        /// </summary>
        /// <returns>
        ///   <see cref="String">String representation</see> of this instance of 
        ///   the <see cref="DAItemArguments"/> object.</returns>
        public override string ToString()
        {
            // Uses the current culture, so the text may differ between machines. It is meant for
            // display, not for parsing.
            return String.Format(CultureInfo.CurrentCulture, "{0}, {1}",
                this.ServerDescriptor, this.ItemDescriptor);
        }

        #endregion


        #region Cloning

        /// <summary>
        ///   Creates a copy of this instance but referencing or sharing some of the objects
        ///   referenced from it.
        /// </summary>
        /// <returns>The copy.</returns>
        /// <seealso cref="DeepClone"/>
        public override object Clone()
        {
            // Despite the summary, both descriptors are copied by the copy constructor. Only the
            // state is shared.
            return DeepClone();
        }

        #endregion


        /// <summary>
        ///   Retrieves serialization data.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        /// <exception cref="ArgumentNullException"><i>info</i> is a null reference
        ///   (<b>Nothing</b> in Visual Basic).</exception>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", Justification = "[Ignore]")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            // The key names must stay stable, or previously serialized data can no longer be
            // matched to these members.
            info.AddValue("ServerDescriptor", this.ServerDescriptor);
            info.AddValue("ItemDescriptor", this.ItemDescriptor);
        }


        string ComTypes._DAItemArguments.DisplayString
        {
            // COM clients see the same text as ToString.
            get { return ToString(); }
        }


        void ComTypes._DAItemArguments.SetState(object state)
        {
            base.SetState(state);
        }


        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] DAItemArguments other)
        {
            // Only reached after the caller has confirmed a non-null argument of the same runtime
            // type. The cheaper descriptor comparisons run before the base comparison.
            ContractUtils.RequiresNotNull(other, "other");
            return this.ServerDescriptor.Equals(other.ServerDescriptor) &&
                   this.ItemDescriptor.Equals(other.ItemDescriptor) &&
                   base.Equals(other);
        }


        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // Server is read before item, matching the order in which WriteXmlElement writes them.
            // An absent element falls back to the default.
            this.ServerDescriptor = reader.DeserializeWithDefault<ServerDescriptor>(
                "ServerDescriptor", this.XmlNs, DefaultServerDescriptor);
            this.ItemDescriptor = reader.DeserializeWithDefault<DAItemDescriptor>(
                "ItemDescriptor", this.XmlNs, DefaultItemDescriptor);
        }


        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Writes each element only when it differs from its default. The read side must keep
            // the same order and defaults.
            writer.SerializeWithDefault(
                "ServerDescriptor", this.XmlNs, this.ServerDescriptor, DefaultServerDescriptor);
            writer.SerializeWithDefault(
                "ItemDescriptor", this.XmlNs, this.ItemDescriptor, DefaultItemDescriptor);
        }


        #region ShouldSerialize and Reset methods

        private void ResetItemDescriptor()
        {
            this.ItemDescriptor = DefaultItemDescriptor;
        }


        private bool ShouldSerializeItemDescriptor()
        {
            // Compares by value through the != operator, because DefaultItemDescriptor may return
            // either the shared instance or a new one.
            return (this.ItemDescriptor != DefaultItemDescriptor);
        }


        private void ResetServerDescriptor()
        {
            this.ServerDescriptor = DefaultServerDescriptor;
        }


        private bool ShouldSerializeServerDescriptor()
        {
            // The designer serializes the server descriptor only when it differs from the default.
            return (this.ServerDescriptor != DefaultServerDescriptor);
        }

        #endregion ShouldSerialize and Reset methods


        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return ComUtilities.DefaultXmlNs;
            }
        }


        [NotNull]
        private DAItemArguments DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<DAItemArguments>();
            // The clone owns its own copies of both descriptors.
            var result = new DAItemArguments(this);
            return result;
        }


        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Checked after each public member. Both setters accept null without complaint, so
            // this invariant is the only check on them.
            Contract.Invariant(this._serverDescriptor != null);
            Contract.Invariant(this._itemDescriptor != null);
        }


        #region COM interface support

        Type ComTypes._DAItemArguments.GetType()
        {
            // Gives COM clients the runtime type of the object.
            return base.GetType();
        }

        #endregion
    }
}
