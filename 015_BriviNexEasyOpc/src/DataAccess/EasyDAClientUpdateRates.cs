namespace BriviNex.EasyOpc.DataAccess
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing.Design;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    using JetBrains.Annotations;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Reflection.Extensions;
    using BriviNex.BaseLib.Testing;
    using BriviNex.EasyOpcRaw.DataAccess;

    /// <summary>
    /// Provides rates used to update items requested by read and write functions of <see cref="EasyDAClient"/>.
    /// </summary>
    /// <remarks>
    /// <para><b>Serialization</b> - Instances of this type are serializable using standard .NET mechanisms.</para>
    /// </remarks>
    [Serializable]
    #region Tester and Instances attributes
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    #region Serialization tester attributes
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
#pragma warning disable 618
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
#pragma warning restore 618
    #endregion
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyDAClientUpdateRates))]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.EasyDAClientUpdateRatesInstances, BriviNex.EasyOpcClassicFactory, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    #endregion
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyDAClientUpdateRates
#pragma warning disable 618
        : ISerializable
#pragma warning restore 618
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <remarks>
        /// Initializes this instance with respect to the defaults.
        /// </remarks>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public EasyDAClientUpdateRates()
            : this(
#pragma warning disable 612
                Assemblies.EasyOpcClassicRaw.SafeCreateInstance<IRawEasyDAClientUpdateRates>(RawTypeName)
#pragma warning restore 612
                )
        {
        }

        /// <summary>
        /// Initializes a new instance of this class by copying <paramref name="updateRates"/>.
        /// </summary>
        /// <param name="updateRates">The source of information used to initialize this instance.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyDAClientUpdateRates([NotNull] EasyDAClientUpdateRates updateRates) : this()
        {
            if (updateRates == null)
                throw new ArgumentNullException("updateRates");

            this.ReadAutomatic = updateRates.ReadAutomatic;
            this.WriteAutomatic = updateRates.WriteAutomatic;
        }

        /// <summary>
        /// Initializes a new instance of this class for a given raw server.
        /// </summary>
        /// <param name="raw">The raw server used as a backend of this object.</param>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public EasyDAClientUpdateRates([NotNull] IRawEasyDAClientUpdateRates raw)
        {
            if (raw == null) throw new ArgumentNullException("raw");

            this._defaultRaw = Assemblies.EasyOpcClassicRaw.SafeCreateInstance<IRawEasyDAClientUpdateRates>(RawTypeName);
            this._raw = raw;
        }

        /// <summary>
        /// Initializes a new instance of this class with serialized data.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected EasyDAClientUpdateRates(
            [NotNull] SerializationInfo info,
            StreamingContext context)
            : this()
        {
            if (info == null) throw new ArgumentNullException("info");

            this.ReadAutomatic = info.GetInt32("ReadAutomatic");
            this.WriteAutomatic = info.GetInt32("WriteAutomatic");
        }

        /// <summary>
        /// Field.
        /// </summary>
        [NotNull] private readonly IRawEasyDAClientUpdateRates _defaultRaw;
        /// <summary>
        /// Field.
        /// </summary>
        [NotNull] private readonly IRawEasyDAClientUpdateRates _raw;

        private const string RawTypeName = "BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientUpdateRates";

        #endregion // Construction

        /// <summary>
        /// Gets the default set of rates.
        /// </summary>
        /// <value>
        /// The default set of rates.
        /// </value>
        [NotNull]
        public static EasyDAClientUpdateRates Default
        {
            get { return new EasyDAClientUpdateRates(); }
        }

        /// <summary>
        /// Compares two instances for equality.
        /// </summary>
        /// <param name="clientUpdateRates1">First instance to compare.</param>
        /// <param name="clientUpdateRates2">Second instance to compare.</param>
        /// <returns><b>True</b> if the object instances are equal; otherwise, <b>false</b>.</returns>
        public static bool operator ==([CanBeNull] EasyDAClientUpdateRates clientUpdateRates1, [CanBeNull] EasyDAClientUpdateRates clientUpdateRates2)
        {
            if (ReferenceEquals(clientUpdateRates1, clientUpdateRates2))
            {
                return true;
            }

            if (ReferenceEquals(clientUpdateRates1, null) || ReferenceEquals(clientUpdateRates2, null))
            {
                return false;
            }

            return clientUpdateRates1.Equals(clientUpdateRates2);
        }

        /// <summary>
        /// Compares two instances for inequality.
        /// </summary>
        /// <param name="clientUpdateRates1">First instance to compare.</param>
        /// <param name="clientUpdateRates2">Second instance to compare.</param>
        /// <returns><b>True</b> if the object instances are not equal; otherwise, <b>false</b>.</returns>
        public static bool operator !=([CanBeNull] EasyDAClientUpdateRates clientUpdateRates1, [CanBeNull] EasyDAClientUpdateRates clientUpdateRates2)
        {
            return !(clientUpdateRates1 == clientUpdateRates2);
        }

        #region State management
#if CODE_ANALYSIS
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
#endif
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(
            [NotNull] SerializationInfo info,
            StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");

            info.AddValue("ReadAutomatic", this.ReadAutomatic);
            info.AddValue("WriteAutomatic", this.WriteAutomatic);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the automatic update rate for reads.
        /// </summary>
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [Description("After an item read call, the initial update rate of the item is set to this value (for new items), or the current update rate is lowered to this value (for existing items). In milliseconds.")]
        public int ReadAutomatic
        {
            get { return this._raw.ReadAutomatic; }
            set { this._raw.ReadAutomatic = value; }
        }

        /// <summary>
        /// Gets or sets the automatic update rate for writes.
        /// </summary>
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [Description("After an item write call, the initial update rate of the item is set to this value (for new items), or the current update rate is lowered to this value (for existing items). In milliseconds.")]
        public int WriteAutomatic
        {
            get { return this._raw.WriteAutomatic; }
            set { this._raw.WriteAutomatic = value; }
        }
        #endregion // Properties

        /// <summary>
        /// Copies the content of this instance to <paramref name="target"/>.
        /// </summary>
        /// <param name="target">The target object to copy to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyDAClientUpdateRates target)
        {
            if (target == null) throw new ArgumentNullException("target");

            target.ReadAutomatic = this.ReadAutomatic;
            target.WriteAutomatic = this.WriteAutomatic;
        }

        #region Object Override Members
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The <see cref="Object"/> to compare with the current <see cref="Object"/>.</param>
        /// <returns>
        ///   <b>true</b> if the specified <see cref="Object"/> is equal to the current <see cref="Object"/>; otherwise, <b>false</b>.
        /// </returns>
        /// <seealso cref="Object.Equals(object)"/>
        public override bool Equals([CanBeNull] object obj)
        {
            if (((obj == null) || (this.GetType() != obj.GetType())))
            {
                return false;
            }

            var typedObj = (EasyDAClientUpdateRates)obj;

            return typedObj.ReadAutomatic == this.ReadAutomatic && typedObj.WriteAutomatic == this.WriteAutomatic;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="Object"/>.
        /// </returns>
        /// <seealso cref="Object.GetHashCode"/>
        public override int GetHashCode()
        {
            return this.ReadAutomatic.GetHashCode() ^ this.WriteAutomatic.GetHashCode();
        }
        #endregion

        #region Default property values

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        protected void ResetReadAutomatic()
        {
            this.ReadAutomatic = this._defaultRaw.ReadAutomatic;
        }

        /// <summary>
        /// Determines whether the property should be serialized.
        /// </summary>
        /// <returns><b>True</b> if the property should be serialized; otherwise, <b>false</b>.</returns>
        protected bool ShouldSerializeReadAutomatic()
        {
            return (this.ReadAutomatic != this._defaultRaw.ReadAutomatic);
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        protected void ResetWriteAutomatic()
        {
            this.WriteAutomatic = this._defaultRaw.WriteAutomatic;
        }

        /// <summary>
        /// Determines whether the property should be serialized.
        /// </summary>
        /// <returns><b>True</b> if the property should be serialized; otherwise, <b>false</b>.</returns>
        protected bool ShouldSerializeWriteAutomatic()
        {
            return (this.WriteAutomatic != this._defaultRaw.WriteAutomatic);
        }
        #endregion // Default property values
    }
}
