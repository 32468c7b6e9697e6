namespace BriviNex.EasyOpc.UA.OperationModel
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Xml;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.OperationModel;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Xml;
    using BriviNex.EasyOpc.UA.Infrastructure;
    using JetBrains.Annotations;
    using ComTypes = BriviNex.EasyOpc.UA.OperationModel.ComTypes;

    /// <summary>
    /// Holds result of an <b>OPC-UA</b> Write operation.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [Designable]
    [Description("Holds result of an OPC-UA Write operation.")]
    [Instances("BriviNex.EasyOpcFactory.UA.OperationModel.UAWriteResultInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComDefaultInterface(typeof(ComTypes._UAWriteResult))]
    [Guid("97EE0719-ED42-485A-8008-C0A6EA9F10C0")]
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Serializable]
    public class UAWriteResult : OperationResult, ComTypes._UAWriteResult
    {
        #region Constructors & Destructors

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteResult()
        {
        }

        /// <summary>
        /// Initializes a new instance of this class and sets result state information.
        /// </summary>
        public UAWriteResult([CanBeNull] object state)
            : base(state)
        {
        }

        /// <summary>
        /// Initializes a new instance of this class and sets result state information, exception
        /// and error code.
        /// </summary>
        public UAWriteResult([CanBeNull] object state, [CanBeNull] Exception exception, int errorCode)
            : base(state, exception, errorCode)
        {
            // An exception may only come with a zero or negative error code. For example, an
            // exception with code -1 is accepted, but with code 5 it is not.
            Contract.Requires(exception == null || errorCode <= 0);
            // Without an exception, the error code must be zero or positive. For example, a null
            // exception with code 0 is accepted, but with code -1 it is not.
            Contract.Requires(exception != null || errorCode >= 0);
        }

        /// <summary>
        /// Initializes a new instance of this class by copying settings from <paramref name="writeResult"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAWriteResult([NotNull] UAWriteResult writeResult)
            : base(writeResult)
        {
            ContractUtils.RequiresNotNull(writeResult, nameof(writeResult));
            // Both flags are plain bools, so assigning them gives a full copy of this class's own
            // state. The base constructor copies the rest.
            Clamped = writeResult.Clamped;
            CompletesAsynchronously = writeResult.CompletesAsynchronously;
        }

        /// <summary>
        /// Initializes a new instance of this class by loading its serialized data.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAWriteResult([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));
            Clamped = info.GetBoolean("Clamped");
            CompletesAsynchronously = info.GetBoolean("CompletesAsynchronously");
        }

        #endregion // Constructors & Destructors

        #region Public Static Methods

        #region Operators

        /// <summary>
        /// Implements operator ==.
        /// </summary>
        public static bool operator ==([CanBeNull] UAWriteResult left, [CanBeNull] UAWriteResult right)
        {
            // The static object.Equals handles nulls on either side and otherwise calls the
            // virtual Equals override, so the operator stays consistent with it.
            return Equals(left, right);
        }

        /// <summary>
        /// Implements operator !=.
        /// </summary>
        public static bool operator !=([CanBeNull] UAWriteResult left, [CanBeNull] UAWriteResult right)
        {
            // This is the exact negation of operator ==.
            return !Equals(left, right);
        }

        #endregion // Operators

        #endregion // Public Static Methods

        #region Instance Properties

        /// <summary>
        /// Determines whether the value written was accepted but was clamped.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This is possible if the value was out of server's range.
        /// </para>
        /// <para>
        /// This value is meaningful only if <see cref="OperationResult.HasFailed"/> is <b>false</b>.
        /// </para>
        /// </remarks>
        [DefaultValue(false)]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        [Description("Determines whether the value written was accepted but was clamped.")]
        public bool Clamped { get; set; }

        /// <summary>
        /// Determines whether the processing will complete asynchronously.
        /// </summary>
        [DefaultValue(false)]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        [Description("Determines whether the processing will complete asynchronously.")]
        public bool CompletesAsynchronously { get; set; }

        #endregion // Instance Properties

        #region Object Overrides

        /// <summary>
        /// Implements <see cref="ISerializable"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The serialization infrastructure always supplies info; the check applies to direct
            // callers.
            NoContract.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // The names "Clamped" and "CompletesAsynchronously" must stay the same for any reader
            // of this serialized data.
            info.AddValue("Clamped", Clamped);
            info.AddValue("CompletesAsynchronously", CompletesAsynchronously);
        }

        /// <summary>
        /// Determines whether the specified Object is a <b>UAWriteResult</b> object
        /// having the same value as the current Object. The comparison is deep - for example,
        /// the <see cref="OperationResult.State" /> property is compared using object equivalence
        /// rather than by referencing.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null argument is never equal; the typed Equals below requires a non-null argument.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requiring exactly the same runtime type keeps equality symmetric between this class
            // and derived classes, and guarantees the cast below succeeds.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAWriteResult)obj);
        }

        /// <summary>
        /// Returns the 32-bit hash code for this <b>UAWriteResult</b> object.
        /// </summary>
        public override int GetHashCode()
        {
            int result = base.GetHashCode();
            // Each flag is folded in after multiplying by 397, so Clamped and
            // CompletesAsynchronously affect the hash differently. If they were simply XORed,
            // true/false and false/true would often collide.
            result = result*397 ^ Clamped.GetHashCode();
            result = result*397 ^ CompletesAsynchronously.GetHashCode();
            return result;
        }

        /// <summary>
        /// Creates a new <b>UAWriteResult</b> with the same value as the original.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion // Object Overrides

        #region ComTypes._UAWriteResult Members

        string ComTypes._UAWriteResult.DisplayString
        {
            get
            {
                // This exposes ToString to COM clients.
                return ToString();
            }
        }

        void ComTypes._UAWriteResult.SetState(object state)
        {
            // This forwards COM calls to the inherited SetState so COM and .NET use one
            // implementation.
            SetState(state);
        }

        #endregion // ComTypes._UAWriteResult Members

        #region Protected Methods

        /// <summary>
        /// Determines whether the specified <b>UAWriteResult</b> object
        /// having the same value as the current Object. The comparison is deep - for example,
        /// the <see cref="OperationResult.State" /> property is compared using object equivalence
        /// rather than by referencing.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UAWriteResult other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));

            // Base members, including State, are compared first and short-circuit the comparison.
            // Both flags must also match; any field added later needs adding here and in
            // GetHashCode.
            return base.Equals(other) && Clamped.Equals(other.Clamped) && CompletesAsynchronously.Equals(other.CompletesAsynchronously);
        }

        #endregion // Protected Methods

        #region Protected Virtual Methods

        /// <summary>
        /// Reads one element informations - <b>XmlSerializable</b> implementation.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // The elements are read in the same order WriteXmlElement writes them. If an element
            // is absent, the flag falls back to false, matching the default written below.
            Clamped = reader.ReadElementContentAsBooleanWithDefault("Clamped", XmlNs, false);
            CompletesAsynchronously = reader.ReadElementContentAsBooleanWithDefault("CompletesAsynchronously", XmlNs, false);
        }

        /// <summary>
        /// Writes element informations - <b>XmlSerializable</b> implementation.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // A flag that equals the default false may be left out of the XML; the reader restores
            // it as false, so the round trip is unchanged.
            writer.WriteElementStringAsBooleanWithDefault("Clamped", XmlNs, Clamped, false);
            writer.WriteElementStringAsBooleanWithDefault("CompletesAsynchronously", XmlNs, CompletesAsynchronously, false);
        }

        #endregion // Protected Virtual Methods

        #region Private Properties

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // The read and write sides share this namespace; changing it breaks reading XML
                // written before.
                return XmlNamespaces.EasyOpc;
            }
        }

        #endregion // Private Properties

        #region Private Methods

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private UAWriteResult DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAWriteResult>();
            // The copy constructor copies both flags, so a clone compares equal to its source.
            var result = new UAWriteResult(this);
            return result;
        }

        #endregion // Private Methods

        #region Private Properties

        // This gives COM clients the runtime type; base.GetType reaches object.GetType and not
        // this explicit interface member.
        Type ComTypes._UAWriteResult.GetType()
        {
            return base.GetType();
        }

        #endregion // Private Properties

    }
}
