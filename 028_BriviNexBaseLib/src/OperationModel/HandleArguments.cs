using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.OperationModel
{
    /// <summary>
    /// Holds a handle as an argument to some operation.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None),
     ComDefaultInterface(typeof(ComTypes._HandleArguments))]
    [Serializable]
    [CLSCompliant(true)]
    [Description("Holds an integer handle as an argument to some operation.")]
    [Annotations.Designable]
    [Guid("66385469-0CB3-4E2A-B17C-F11971F96BA7")]
    [Instances("BriviNex.BaseLibFactory.OperationModel.HandleArgumentsInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Annotations.MembersFrom(typeof(ComTypes._OperationArguments))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    // ReSharper disable once InheritdocInvalidUsage
    public class HandleArguments : OperationArguments, ComTypes._HandleArguments
    {
        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public HandleArguments()
        {
            // Only the parameterless constructor calls this; every other constructor either sets
            // Handle itself or copies it from the base.
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of this class by cloning an existing instance.
        /// </summary>
        /// <param name="handleArguments">Existing instance.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public HandleArguments([NotNull] HandleArguments handleArguments)
            : base(handleArguments)
        {
            // The base constructor copies first, so a null argument may fail inside the base
            // before reaching this check.
            ContractUtils.RequiresNotNull(handleArguments, nameof(handleArguments));
            Handle = handleArguments.Handle;
        }

        /// <summary>
        /// Initializes a new instance of this class, providing the handle.
        /// </summary>
        /// <param name="handle">Handle that will be set.</param>
        public HandleArguments(int handle)
        {
            // This leaves the base state as its parameterless constructor sets it.
            Handle = handle;
        }

        /// <summary>
        /// Initializes a new instance of this class, providing the handle and the state object.
        /// </summary>
        /// <param name="handle">Handle that will be set.</param>
        /// <param name="state">State object that will be set.</param>
        public HandleArguments(int handle, [CanBeNull] object state)
            : base(state)
        {
            Handle = handle;
        }

        /// <summary>
        /// Initializes a new instance of the class by copying another <see cref="OperationArguments"/> instance.
        /// </summary>
        /// <param name="operationArguments"><see cref="OperationArguments"/> instance to copy.</param>
        public HandleArguments([NotNull] OperationArguments operationArguments)
            : base(operationArguments)
        {
            // Only the base state is copied; Handle stays 0 even when the source is itself a
            // HandleArguments.
            ContractUtils.RequiresNotNull(operationArguments, nameof(operationArguments));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HandleArguments"/> class by copying another
        /// <see cref="OperationArguments"/> instance and providing the handle.
        /// </summary>
        /// <param name="operationArguments"><see cref="OperationArguments"/> instance to copy.</param>
        /// <param name="handle">Handle that will be set.</param>
        public HandleArguments([NotNull] OperationArguments operationArguments, int handle)
            : base(operationArguments)
        {
            ContractUtils.RequiresNotNull(operationArguments, nameof(operationArguments));
            Handle = handle;
        }

        /// <summary>
        /// Initializes a new instance of this class by de-serializing the data as contained in the specified serialization info
        /// object and context.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> object containing the information required to
        /// de-serialize a new instance.</param>
        /// <param name="context">A <see cref="StreamingContext"/> object containing the source of the serialized
        /// stream associated with a new instance.</param>
        // ReSharper disable once MemberCanBeProtected.Global
        // ReSharper disable once UnusedParameter.Local // Contractually defined
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected HandleArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base reads its own members; Handle is read back here from the value that
            // GetObjectData stores.
            ContractUtils.RequiresNotNull(info, nameof(info));
            Handle = info.GetInt32("Handle");
        }

        #endregion

        #region Comparison

        /// <summary>
        /// Determines whether the values of two specified object instances are equal.
        /// </summary>
        /// <param name="args1">A first instance.</param>
        /// <param name="args2">Another instance.</param>
        /// <returns>
        /// <b>true</b> if the values of <paramref name="args1"/> and <paramref name="args2"/> are equal; otherwise,
        /// <b>false</b>.
        /// </returns>
        public static bool operator ==([CanBeNull] HandleArguments args1, [CanBeNull] HandleArguments args2)
        {
            // Two nulls or the same reference are equal; after that, exactly one null means
            // unequal, so Equals is never called on null.
            if (ReferenceEquals(args1, args2))
                return true;
            if (ReferenceEquals(args1, null))
                return false;
            if (ReferenceEquals(args2, null))
                return false;
            return args1.Equals(args2);
        }

        /// <summary>
        /// Determines whether the values of two specified object instances differ.
        /// </summary>
        /// <param name="args1">A first instance.</param>
        /// <param name="args2">Another instance.</param>
        /// <returns>
        /// <b>true</b> if the values of <paramref name="args1"/> and <paramref name="args2"/> differ; otherwise,
        /// <b>false</b>.
        /// </returns>
        public static bool operator !=([CanBeNull] HandleArguments args1, [CanBeNull] HandleArguments args2)
        {
            // Defined through == so the two operators always give opposite answers.
            return !(args1 == args2);
        }
        #endregion

        /// <summary>
        /// Gets or sets the handle that is an argument to the operation.
        /// </summary>
        /// <value>
        /// The operation argument.
        /// </value>
        [DataMember]
        [Description("Gets or sets the integer handle that is an argument to the operation.")]
        [DefaultValue(0)]
        [PropertyBehavior(true)]
        [ValidValue(-2)]
        [ValidValue(0)]
        [ValidValue(2)]
        [ValidValues(typeof(int))]
        public int Handle { get; set; }

        #region Overridden Methods

        /// <summary>
        /// Determines whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">Another object to compare to.</param>
        /// <returns><b>true</b> if objects are equal; <b>false</b> otherwise.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // Requires an exact type match, so a derived instance never equals a base
            // HandleArguments and equality stays symmetric.
            if (ReferenceEquals(null, obj) || (GetType() != obj.GetType()))
                return false;
            var args = ((HandleArguments) obj);
            // This resolves to the protected typed overload, not back to this method, because args
            // is typed as HandleArguments.
            return Equals(args);
        }

        /// <summary>
        /// Returns the hash code of the current <see cref="HandleArguments"/> instance.
        /// </summary>
        public override int GetHashCode()
        {
            // A plain XOR with Handle; two instances with equal base state and equal Handle always
            // hash the same, as Equals requires.
            return base.GetHashCode() ^ Handle;
        }

        /// <summary>
        /// String representation of current <see cref="HandleArguments"/> instance.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            // Only the handle is shown, none of the base state, and it is formatted with the
            // current culture, so the text can differ from machine to machine.
            return Handle.ToString(CultureInfo.CurrentCulture);
        }
        #endregion

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>Clone of this instance.</returns>
        public override object Clone()
        {
            // Returns the typed copy from DeepClone, the same copy that other clone routes give.
            return DeepClone();
        }

        #region Serialization

        /// <summary>
        /// Populates the specified <see cref="SerializationInfo"/> with data needed to serialize the current object.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> object containing the information required to
        /// serialize this instance.</param>
        /// <param name="context">A <see cref="StreamingContext"/> object containing the source of the serialized
        /// stream associated with this instance.</param>
        /// <PermissionSet>
        ///   <IPermission class="System.Security.Permissions.SecurityPermission, System,
        ///     Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089
        ///     " version="1" Flags="SerializationFormatter"/>
        /// </PermissionSet>
        // ReSharper disable once MemberCanBeProtected.Global // completion
        [System.Security.SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // The name "Handle" must not clash with names the base writes into the same
            // SerializationInfo.
            info.AddValue("Handle", Handle);
        }
        #endregion

        #region Explicit interface implementation

        string ComTypes._HandleArguments.DisplayString
        {
            get { return ToString(); }
        }

        void ComTypes._HandleArguments.SetState(object state)
        {
            // Sends COM callers to the inherited SetState.
            SetState(state);
        }

        Type ComTypes._HandleArguments.GetType()
        {
            return GetType();
        }
        #endregion

        #region Implementation

        /// <summary>
        /// Determines whether this instance and another specified instance have the same value.
        /// </summary>
        /// <param name="other">Another specified instance.</param>
        /// <returns>
        /// <b>true</b> if the value of the <paramref name="other"/> parameter is the same as the value of this instance; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] HandleArguments other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            return base.Equals(other) && Handle == other.Handle;
        }

        /// <summary>
        /// Reads the XML element into this instance; enables implementation of the <see cref="IXmlSerializable"/> interface
        /// on derived classes.
        /// </summary>
        /// <param name="reader">Reader to use.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base element is read first; the read order must match WriteXmlElement.
            base.ReadXmlElement(reader);

            // Reads back 0 when the element is missing, which matches the writer leaving the
            // default out.
            Handle = reader.ReadElementContentAsIntWithDefault("Handle", XmlNs, 0);
        }

        /// <summary>
        /// Writes the contents to an XML; enables implementation of the <see cref="IXmlSerializable"/> interface
        /// on derived classes.
        /// </summary>
        /// <param name="writer">Writer to use.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // The default of 0 must match the reader and the DefaultValue attribute.
            writer.WriteElementStringAsIntWithDefault("Handle", XmlNs, Handle, 0);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return XmlUtilities.OperationArgsNamespace;
            }
        }

        [NotNull]
        private HandleArguments DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<HandleArguments>();
            // The base clone returns an object of the runtime type, so the cast holds for derived
            // classes too.
            return (HandleArguments) base.Clone();
        }

        /// <summary>
        /// Initializes all fields when more than one constructor must be defined.
        /// </summary>
        private void Construct()
        {
            // Sets the same value the field already holds, so the DefaultValue of 0 holds even if
            // this is later changed.
            Handle = default (int);
        }
        #endregion
    }
}
