namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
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
    ///   <para>
    ///     Holds an integer handle, and OPC group parameters, as arguments to some operation.
    ///   </para>
    /// </summary>
    [Description("Holds an integer handle, and OPC group parameters, as arguments to some operation.")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._DAHandleGroupArguments))]
    [Guid("6F5E62C6-3C77-4229-AF01-B27E90f88688")]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase", Justification = "[Ignore]")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface",
        Justification = "[Ignore]")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.OperationModel.DAHandleGroupArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [KnownType(typeof(DAGroupParameters))]
    [Serializable]
    public sealed class DAHandleGroupArguments : HandleArguments, ComTypes._DAHandleGroupArguments
    {
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DAGroupParameters _groupParameters;

        // Constructors
        #region Constructors

        /// <summary>
        ///   Constructs a new instance of this class.
        /// </summary>
        public DAHandleGroupArguments()
            : this(0, DefaultGroupParameters, null)
        {
        }


        /// <summary>
        ///   Constructs a new instance of this class.
        /// </summary>
        /// <param name="handle">OPC group handle.</param>
        /// <param name="groupParameters">OPC group parameters.</param>
        /// <param name="state">User state.</param>
        /// <exception cref="ArgumentNullException">
        ///   <i>groupParameters</i> is a null reference (<b>Nothing</b> in Visual Basic).
        /// </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAHandleGroupArguments(int handle, [NotNull] DAGroupParameters groupParameters,
            [CanBeNull] object state)
            : base(handle, state)
        {
            // The null check runs only after the base constructor has stored the handle and state,
            // so a null argument throws on an object that is already partly built.
            ContractUtils.RequiresNotNull(groupParameters, "groupParameters");
            // The instance is stored as passed, not copied; later changes made to it by the caller
            // show through this object.
            this.GroupParameters = groupParameters;
        }


        /// <summary>
        ///   Constructs a new instance of this class.
        /// </summary>
        /// <param name="handle">OPC group handle.</param>
        /// <param name="groupParameters">OPC group parameters.</param>
        /// <exception cref="ArgumentNullException"> 
        ///   <i>groupParameters</i> is a null reference (<b>Nothing</b> in Visual Basic).
        /// </exception>
        public DAHandleGroupArguments(int handle, [NotNull] DAGroupParameters groupParameters)
            : this(handle, groupParameters, null)
        {
            // Repeats the check already made by the constructor chained to, so a null fails there
            // first and this line is never the one that throws.
            ContractUtils.RequiresNotNull(groupParameters, "groupParameters");
        }


        /// <summary>
        ///   Constructs a new instance of this class.
        /// </summary>
        /// <param name="handle">OPC group handle.</param>
        /// <param name="requestedUpdateRate">OPC group requested update rate, in milliseconds.</param>
        /// <param name="percentDeadband">Percent deadband, in the range of 0.0 to 100.0. <b>0.0</b> means
        ///   that deadband is not in effect.</param>
        /// <exception cref="ArgumentOutOfRangeException">
        ///   <list type="bullet">
        ///     <item>
        ///       <alert class="caution"><para><i>requestedUpdateRate</i> is less than 100 or greater than
        ///         600000.</para></alert>
        ///     </item>
        ///     <item>
        ///       <alert class="caution"><para><i>percentDeadband</i> is less than 0.0 or greater than
        ///         100.0.</para></alert>
        ///     </item>
        ///   </list>
        /// </exception>
        public DAHandleGroupArguments(int handle, int requestedUpdateRate, float percentDeadband)
            : this(handle, new DAGroupParameters(requestedUpdateRate, percentDeadband))
        {
            // These checks run after the chained constructor has already built a DAGroupParameters
            // from the same values. An out-of-range rate or deadband is therefore reported by
            // whichever check sees it first. For example, a rate of 50 is below the documented
            // floor of 100.
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
            DAUtilities.ValidatePercentDeadband(percentDeadband, "percentDeadband");
        }


        /// <summary>
        ///   Constructs a new instance of this class.
        /// </summary>
        /// <param name="handle">OPC group handle.</param>
        /// <param name="requestedUpdateRate">OPC group requested update rate, in milliseconds.</param>
        /// <exception cref="ArgumentOutOfRangeException">
        ///   <i>requestedUpdateRate</i> is less than 100 or greater than 600000.</exception>
        public DAHandleGroupArguments(int handle, int requestedUpdateRate)
            : this(handle, requestedUpdateRate, 0f)
        {
            // The zero deadband passed on means deadband is not in effect, so only the rate needs
            // checking here.
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
        }


        /// <summary>
        ///   Constructs a new instance of this class.
        /// </summary>
        /// <param name="args">Source to copy from.</param>
        /// <exception cref="ArgumentNullException"><i>args</i> is a null reference
        ///   (<b>Nothing</b> in Visual Basic).
        /// </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAHandleGroupArguments([NotNull] DAHandleGroupArguments args)
            : this(args.Handle, new DAGroupParameters(args.GroupParameters), args.State)
        {
            // The initializer reads args.Handle before this check runs, so a null args throws a
            // NullReferenceException from the initializer rather than the ArgumentNullException
            // documented here.
            ContractUtils.RequiresNotNull(args, "args");
            Contract.Requires(args.GroupParameters != null);
        }


        /// <summary>
        ///   Constructs a new instance of this class.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        /// <exception cref="ArgumentNullException"><i>info</i> is a null reference
        ///   (<b>Nothing</b> in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private DAHandleGroupArguments([NotNull] SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
            // The base constructor has already read the handle and state from info.
            // GroupParameters is restored here from the entry written by GetObjectData.
            ContractUtils.RequiresNotNull(info, "info");
            this.GroupParameters = (DAGroupParameters)info.GetValue("GroupParameters", typeof(DAGroupParameters));
        }

        #endregion // Constructors

        /// <summary>
        ///   Gets the default value of the <see cref="GroupParameters"/> property.
        /// </summary>
        /// <remarks>
        ///   <para>
        ///     Default: A new <see cref="DAGroupParameters"/> instance constructed using the
        ///     <see cref="DAGroupParameters()"/> constructor.
        ///   </para>
        /// </remarks>
        /// <value>Default value of the <see cref="GroupParameters"/> property.</value>
        [NotNull]
        public static DAGroupParameters DefaultGroupParameters
        {
            get
            {
                // A new instance is returned on every read, so callers may change the result
                // without touching a shared default. Comparisons against it therefore depend on
                // value equality, not on identity.
                ContractUtils.EnsuresNotNullResult<DAGroupParameters>();
                return new DAGroupParameters();
            }
        }

        

        /// <summary>
        ///   Compares two <see cref="DAHandleGroupArguments"/> instances with each other for equality.
        /// </summary>
        /// <param name="args1">The first instance to compare.</param>
        /// <param name="args2">The second instance to compare.</param>
        /// <returns>True if the two instances are equal, false otherwise.</returns>
        public static bool operator ==([CanBeNull] DAHandleGroupArguments args1,
            [CanBeNull] DAHandleGroupArguments args2)
        {
            // Catches the case where both sides are null, and gives a cheap result when both are
            // the same instance.
            if (ReferenceEquals(args1, args2))
                return true;
            // The casts to object keep this null test from calling this operator again, which
            // would recurse without end.
            if (((object)args1 == null) || ((object)args2 == null))
                return false;
            return args1.Equals(args2);
        }


        /// <summary>
        ///   Compares two <see cref="DAHandleGroupArguments"/> instances with each other for inequality.
        /// </summary>
        /// <param name="args1">The first instance to compare.</param>
        /// <param name="args2">The second instance to compare.</param>
        /// <returns>True if the two instances are not equal, false otherwise.</returns>
        public static bool operator !=([CanBeNull] DAHandleGroupArguments args1,
            [CanBeNull] DAHandleGroupArguments args2)
        {
            // Defined through == so the two operators can never disagree.
            return !(args1 == args2);
        }


        /// <summary>
        ///   Gets or sets the OPC item group parameters that are an argument to the operation.
        /// </summary>
        /// <seealso cref="DAGroupParameters"/>
        [DataMember]
        [Description("Gets or sets the OPC group parameters that are an argument to the operation.")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAGroupParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(DAGroupParameters))]
        public DAGroupParameters GroupParameters
        {
            get { return _groupParameters; }
            set { _groupParameters = value; }
        }


        /// <summary>
        ///   Indicates whether this instance is equal to given instance.
        /// </summary>
        /// <param name="other">Instance to compare with.</param>
        /// <returns>True if the instances are equal, false otherwise.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        public bool Equals([CanBeNull] DAHandleGroupArguments other)
        {
            // ReferenceEquals is used because == on this type calls Equals, so testing other ==
            // null here would recurse.
            if (ReferenceEquals(other, null))
                return false;
            // GroupParameters is compared with the DAGroupParameters == operator, so the result
            // depends on how that type defines equality.
            return base.Equals(other) &&
                   (other.GroupParameters == this.GroupParameters);
        }


        /// <summary>
        ///   Indicates whether this instance and given object are equal.
        /// </summary>
        /// <param name="obj">Object to compare with.</param>
        /// <returns>True if the objects are equal, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            // Requiring the exact runtime type keeps equality symmetric: an instance never equals
            // an object of any other type.
            if (obj == null || this.GetType() != obj.GetType())
                return false;
            var typedObj = (DAHandleGroupArguments) obj;
            return Equals(typedObj);
        }


        /// <summary>
        ///   Returns this object's hash code.
        /// </summary>
        /// <returns>Hash code for this object.</returns>
        public override int GetHashCode()
        {
            // XOR with the base hash keeps equal instances at equal hashes, as long as both parts
            // hash by value. Mutating GroupParameters while the instance is a dictionary key
            // changes its hash.
            return base.GetHashCode() ^
                   this.GroupParameters.GetHashCode();
        }


        /// <summary>
        ///   Creates a copy of this instance but referencing or sharing some of the objects
        ///   referenced from it.
        /// </summary>
        /// <returns>The copy.</returns>
        /// <seealso cref="DeepClone"/>
        public override object Clone()
        {
            // Despite the summary, the copy goes through the copy constructor, which builds a new
            // DAGroupParameters. Only the user state is shared with the source.
            return DeepClone();
        }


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
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            // The base writes its own entries first. The "GroupParameters" key must not clash with
            // any name the base uses.
            base.GetObjectData(info, context);
            info.AddValue("GroupParameters", this.GroupParameters);
        }


        string ComTypes._DAHandleGroupArguments.DisplayString
        {
            // Gives COM clients, which cannot call ToString directly, the same text as .NET
            // callers.
            get { return this.ToString(); }
        }


        void ComTypes._DAHandleGroupArguments.SetState(object state)
        {
            base.SetState(state);
        }


        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // If the element is absent, a fresh default is used, so GroupParameters is never left
            // null after reading. The element name and namespace must match those used by
            // WriteXmlElement.
            this.GroupParameters = reader.DeserializeWithDefault<DAGroupParameters>(
                "GroupParameters", this.XmlNs, DefaultGroupParameters);
        }


        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The element is written only when the value differs from the default. ReadXmlElement
            // then restores the default for an absent element, so the two stay symmetric.
            writer.SerializeWithDefault(
                "GroupParameters", this.XmlNs, this.GroupParameters, DefaultGroupParameters);
        }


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
        private DAHandleGroupArguments DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<DAHandleGroupArguments>();
            // The copy constructor copies GroupParameters, so the clone and the source do not
            // share it.
            var result = new DAHandleGroupArguments(this);
            return result;
        }


        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Checked by Code Contracts after each public member. Setting GroupParameters to null
            // breaks this rule; the setter itself does not guard against it.
            Contract.Invariant(this._groupParameters != null);
        }


        #region ShouldSerialize and Reset methods

        private void ResetGroupParameters()
        {
            // Used by the designer to reset the property. It assigns a fresh default instance.
            this.GroupParameters = DefaultGroupParameters;
        }


        private bool ShouldSerializeGroupParameters()
        {
            // Compares by value through the DAGroupParameters != operator, since
            // DefaultGroupParameters never returns the same instance twice.
            return (this.GroupParameters != DefaultGroupParameters);
        }

        #endregion

        #region COM interface support

        /// <summary>
        /// Explicit implementation so COM clients can reach the runtime type; base.GetType()
        /// returns the actual object type.
        /// </summary>
        Type ComTypes._DAHandleGroupArguments.GetType() { return base.GetType(); }

        #endregion

    }

}
