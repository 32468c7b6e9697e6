using System;
using System.Diagnostics.Contracts;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Contracts;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpcRaw.DataAccess;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    ///   Holds various hold periods in this Client.
    /// </summary>
    [DesignableAttribute]

    [TesterAttribute("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InstancesAttribute("BriviNex.EasyOpcClassicFactory.DataAccess.EasyDAClientHoldPeriodsInstances, BriviNex.EasyOpcClassicFactory, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InstancesAttribute(typeof (EasyDAClientHoldPeriods))]

    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable]

    public class EasyDAClientHoldPeriods : ISerializable
    {
        #region Private constants

        private const string RawTypeName = "BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientHoldPeriods";

        #endregion

        #region Private fields

        /// <summary>
        /// Snapshot of the default values, kept apart from _raw so Reset and ShouldSerialize
        /// compare against fresh defaults rather than against whatever the caller changed.
        /// </summary>
        [NotNull] private readonly IRawEasyDAClientHoldPeriods _defaultRaw;
        /// <summary>
        /// Backing store for every public property; this class keeps no values of its own, so
        /// equality, hashing and serialization all read through it.
        /// </summary>
        [NotNull] private readonly IRawEasyDAClientHoldPeriods _raw;

        #endregion

        #region Constructors, Creators and Duplicators

        /// <summary>
        ///   Initializes a new instance of the <see cref="EasyDAClientHoldPeriods"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public EasyDAClientHoldPeriods()
            : this(Assemblies.EasyOpcClassicRaw.SafeCreateInstance<IRawEasyDAClientHoldPeriods>("BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientHoldPeriods"))
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="EasyDAClientHoldPeriods"/> class.
        /// </summary>
        /// <param name="holdPeriods">A source object to initialize members with.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyDAClientHoldPeriods([NotNull] EasyDAClientHoldPeriods holdPeriods)
            : this()
        {
            ContractUtils.RequiresNotNull(holdPeriods, "holdPeriods");
            this.TopicRead = holdPeriods.TopicRead;
            this.TopicWrite = holdPeriods.TopicWrite;
            this.ServerDetach = holdPeriods.ServerDetach;
            this.ItemDetach = holdPeriods.ItemDetach;
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="EasyDAClientHoldPeriods"/> class.
        /// </summary>
        /// <param name="raw">Raw object.</param>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public EasyDAClientHoldPeriods([NotNull] IRawEasyDAClientHoldPeriods raw)
        {
            ContractUtils.RequiresNotNull(raw, "raw");

            // The caller's raw object is kept as is, so changes made through this wrapper show up
            // in that raw object and the other way round.
            this._raw = raw;
            // Defaults always come from a newly created raw instance, even when the raw passed in
            // already holds non-default values.
            this._defaultRaw = Assemblies.EasyOpcClassicRaw.SafeCreateInstance<IRawEasyDAClientHoldPeriods>("BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientHoldPeriods");
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected EasyDAClientHoldPeriods([NotNull] SerializationInfo info, StreamingContext context)
            : this()
        {
            ContractUtils.RequiresNotNull(info, "info");
            this.TopicRead = info.GetInt32("TopicRead");
            this.TopicWrite = info.GetInt32("TopicWrite");
            this.ServerDetach = info.GetInt32("ServerDetach");
            this.ItemDetach = info.GetInt32("ItemDetach");
        }

        #endregion

        #region Default

        /// <summary>
        ///   Gets the default instance of this class.
        /// </summary>
        /// <value>
        ///   The default instance of this class with all members assigned to their default values.
        /// </value>
        [NotNull]
        public static EasyDAClientHoldPeriods Default
        {
            // A new instance is built on every call, so callers may change the result without
            // affecting later reads of Default.
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyDAClientHoldPeriods>();

                return new EasyDAClientHoldPeriods();
            }
        }

        #endregion

        #region Operators

        /// <summary>
        ///   Determines whether two specified instances of this class are equal.
        /// </summary>
        /// <param name="clientHoldPeriods1">The first instance to compare.</param>
        /// <param name="clientHoldPeriods2">The second instance to compare.</param>
        /// <returns>
        ///   <value>true</value> if the two instances are equal; otherwise, <value>false</value>.
        /// </returns>
        public static bool operator ==([CanBeNull] EasyDAClientHoldPeriods clientHoldPeriods1, [CanBeNull] EasyDAClientHoldPeriods clientHoldPeriods2)
        {
            // The reference check also covers both sides being null, which counts as equal.
            if (ReferenceEquals(clientHoldPeriods1, clientHoldPeriods2))
            {
                return true;
            }
            // Exactly one null side means unequal; this test must come before Equals, which would
            // otherwise be called on a null reference.
            if (ReferenceEquals(clientHoldPeriods1, null) || ReferenceEquals(clientHoldPeriods2, null))
            {
                return false;
            }
            return clientHoldPeriods1.Equals(clientHoldPeriods2);
        }

        /// <summary>
        ///   Determines whether two specified instances of this class are not equal.
        /// </summary>
        /// <param name="clientHoldPeriods1">The first instance to compare.</param>
        /// <param name="clientHoldPeriods2">The second instance to compare.</param>
        /// <returns>
        ///   <value>true</value> if the two instances are not equal; otherwise, <value>false</value>.
        /// </returns>
        public static bool operator !=([CanBeNull] EasyDAClientHoldPeriods clientHoldPeriods1, [CanBeNull] EasyDAClientHoldPeriods clientHoldPeriods2)
        {
            // Defined through == so the two operators can never disagree.
            return !(clientHoldPeriods1 == clientHoldPeriods2);
        }

        #endregion

        #region ISerializable methods

        /// <summary>
        ///   Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // These key names are the serialized contract; renaming one breaks reading data
            // written under the old name.
            info.AddValue("TopicRead", this.TopicRead);
            info.AddValue("TopicWrite", this.TopicWrite);
            info.AddValue("ServerDetach", this.ServerDetach);
            info.AddValue("ItemDetach", this.ItemDetach);
        }

        #endregion

        #region Public properties

        /// <summary>
        ///   Gets or sets the period (in milliseconds) during which the connection to an item should be maintained after a read call.
        /// </summary>
        /// <value>Hold time in milliseconds.</value>
        /// <seealso cref="TopicWrite"/>
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("After an item read call, connection to an OPC item will be maintained at least for the time period specified here.")]
        public int TopicRead
        {
            // The value is passed through to the raw object without any range check here; it is in
            // milliseconds.
            get { return this._raw.TopicRead; }
            set { this._raw.TopicRead = value; }
        }

        /// <summary>
        ///   Gets or sets the period (in milliseconds) during which the connection to the item object should be maintained.
        /// </summary>
        /// <value>Hold time in milliseconds.
        /// </value>
        /// <seealso cref="ServerDetach"/>
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("After an Item object is detached (UnsubscribeItem after SubscribeItem), connection to the OPC item will be maintained at least for the time period specified here.")]
        public int ItemDetach
        {
            // Also passed through unchecked; it applies after an item is unsubscribed.
            get { return this._raw.ItemDetach; }
            set { this._raw.ItemDetach = value; }
        }

        /// <summary>
        ///   Gets or sets the period (in milliseconds) during which the connection to the server object should be maintained.
        /// </summary>
        /// <value>Hold time in milliseconds.
        /// </value>
        /// <seealso cref="ItemDetach"/>
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("After a server object is detached, connection to the OPC server will be maintained at least for the time period specified here.")]
        public int ServerDetach
        {
            // Also passed through unchecked; it applies after a server object is detached.
            get { return this._raw.ServerDetach; }
            set { this._raw.ServerDetach = value; }
        }

        /// <summary>
        ///   Gets or sets the period (in milliseconds) during which the connection to an item should be maintained after a write call.
        /// </summary>
        /// <value>Hold time in milliseconds.
        /// </value>
        /// <seealso cref="TopicRead"/>
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("After an item write call, connection to an OPC item will be maintained at least for the time period specified here.")]
        public int TopicWrite
        {
            // Also passed through unchecked; it is the write counterpart of TopicRead.
            get { return this._raw.TopicWrite; }
            set { this._raw.TopicWrite = value; }
        }

        #endregion

        #region CopyTo

        /// <summary>
        ///   Copies all members to target object.
        /// </summary>
        /// <param name="target">The object to which to copy all members.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyDAClientHoldPeriods target)
        {
            ContractUtils.RequiresNotNull(target, "target");
        }

        #endregion

        #region Overrides of Object

        public override bool Equals([CanBeNull] object obj)
        {
            // An exact type match is required, so a derived instance never equals a base instance
            // even when all four periods match, and the relation stays symmetric.
            if (obj == null || base.GetType() != obj.GetType())
            {
                return false;
            }
            EasyDAClientHoldPeriods other = (EasyDAClientHoldPeriods) obj;
            // Compares the same four periods that GetHashCode uses, so equal objects always hash
            // alike.
            return (other.ItemDetach == this.ItemDetach) && (other.ServerDetach == this.ServerDetach) && (other.TopicRead == this.TopicRead) && (other.TopicWrite == this.TopicWrite);
        }

        public override int GetHashCode()
        {
            // XOR lets equal values cancel out: periods 1000, 1000, 0, 0 hash to 0, the same as
            // all zeros. Collisions are allowed; only consistency with Equals is required.
            return this.ItemDetach.GetHashCode() ^ this.ServerDetach.GetHashCode() ^ this.TopicRead.GetHashCode() ^ this.TopicWrite.GetHashCode();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The designer finds Reset and ShouldSerialize methods by their names, so renaming a
        /// property means renaming both of its helpers.
        /// </summary>
        protected void ResetItemDetach()
        {
            this.ItemDetach = this._defaultRaw.ItemDetach;
        }

        /// <summary>
        /// Returns false while the value equals the default, so default values are left out of
        /// designer-generated code.
        /// </summary>
        protected bool ShouldSerializeItemDetach()
        {
            return this.ItemDetach != this._defaultRaw.ItemDetach;
        }

        protected void ResetServerDetach()
        {
            this.ServerDetach = this._defaultRaw.ServerDetach;
        }

        protected bool ShouldSerializeServerDetach()
        {
            return this.ServerDetach != this._defaultRaw.ServerDetach;
        }

        protected void ResetTopicRead()
        {
            this.TopicRead = this._defaultRaw.TopicRead;
        }

        protected bool ShouldSerializeTopicRead()
        {
            return this.TopicRead != this._defaultRaw.TopicRead;
        }

        protected void ResetTopicWrite()
        {
            this.TopicWrite = this._defaultRaw.TopicWrite;
        }

        protected bool ShouldSerializeTopicWrite()
        {
            return this.TopicWrite != this._defaultRaw.TopicWrite;
        }

        #endregion

        #region Object invariant

        /// <summary>
        /// Both raw references are set in the only constructor that assigns fields and are never
        /// reassigned, so they are non-null for the whole lifetime of the object.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this._defaultRaw != null);
            Contract.Invariant(this._raw != null);
        }

        #endregion
    }
}
