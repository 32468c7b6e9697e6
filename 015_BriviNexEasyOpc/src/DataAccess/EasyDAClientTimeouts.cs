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
    /// Provides timeouts for the various functions in <see cref="EasyDAClient"/>.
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
    [Instances(typeof(EasyDAClientTimeouts))]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.EasyDAClientTimeoutsInstances, BriviNex.EasyOpcClassicFactory, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    #endregion
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyDAClientTimeouts
#pragma warning disable 618
        : ISerializable
#pragma warning restore 618
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <remarks>
        /// Initializes this instance with respect to the defaults. These defaults correspond to the default
        /// values of the corresponding OPC Classic timeout properties.
        /// </remarks>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public EasyDAClientTimeouts()
            : this(
#pragma warning disable 612
                Assemblies.EasyOpcClassicRaw.SafeCreateInstance<IRawEasyDAClientTimeouts>(RawTypeName)
#pragma warning restore 612
                )
        {
        }

        /// <summary>
        /// Initializes a new instance of this class by copying <paramref name="timeouts"/>.
        /// </summary>
        /// <param name="timeouts">The source of information used to initialize this instance.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAClientTimeouts([NotNull] EasyDAClientTimeouts timeouts) : this()
        {
            if (timeouts == null) throw new ArgumentNullException("timeouts");

            this.BrowseAccessPaths = timeouts.BrowseAccessPaths;
            this.BrowseNodes = timeouts.BrowseNodes;
            this.BrowseProperties = timeouts.BrowseProperties;
            this.BrowseServers = timeouts.BrowseServers;
            this.GetProperty = timeouts.GetProperty;
            this.ReadItem = timeouts.ReadItem;
            this.WriteItem = timeouts.WriteItem;
        }

        /// <summary>
        /// Initializes a new instance of this class for a given raw server.
        /// </summary>
        /// <param name="raw">The raw server used as a backend of this object.</param>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public EasyDAClientTimeouts([NotNull] IRawEasyDAClientTimeouts raw)
        {
            if (raw == null) throw new ArgumentNullException("raw");

            this._defaultRaw = Assemblies.EasyOpcClassicRaw.SafeCreateInstance<IRawEasyDAClientTimeouts>(RawTypeName);
            this._raw = raw;
        }

        /// <summary>
        /// Initializes a new instance of this class with serialized data.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyDAClientTimeouts(
            [NotNull] SerializationInfo info,
            StreamingContext context)
            : this()
        {
            if (info == null) throw new ArgumentNullException("info");

            this.BrowseAccessPaths = info.GetInt32("BrowseAccessPaths");
            this.BrowseNodes = info.GetInt32("BrowseNodes");
            this.BrowseProperties = info.GetInt32("BrowseProperties");
            this.BrowseServers = info.GetInt32("BrowseServers");
            this.GetProperty = info.GetInt32("GetProperty");
            this.ReadItem = info.GetInt32("ReadItem");
            this.WriteItem = info.GetInt32("WriteItem");
        }

        /// <summary>
        /// Field.
        /// </summary>
        [NotNull] private readonly IRawEasyDAClientTimeouts _defaultRaw;
        /// <summary>
        /// Field.
        /// </summary>
        [NotNull] private readonly IRawEasyDAClientTimeouts _raw;

        private const string RawTypeName = "BriviNex.EasyOpcRaw.DataAccess.RawEasyDAClientTimeouts";
        #endregion // Construction

        /// <summary>
        /// Gets the default set of timeouts.
        /// </summary>
        /// <value>
        /// The default set of timeouts.
        /// </value>
        [NotNull]
        public static EasyDAClientTimeouts Default
        {
            get { return new EasyDAClientTimeouts(); }
        }

        /// <summary>
        /// Compares two instances for equality.
        /// </summary>
        /// <param name="clientTimeouts1">First instance to compare.</param>
        /// <param name="clientTimeouts2">Second instance to compare.</param>
        /// <returns><b>True</b> if the object instances are equal; otherwise, <b>false</b>.</returns>
        public static bool operator ==([CanBeNull] EasyDAClientTimeouts clientTimeouts1, [CanBeNull] EasyDAClientTimeouts clientTimeouts2)
        {
            if (ReferenceEquals(clientTimeouts1, clientTimeouts2))
            {
                return true;
            }

            if (ReferenceEquals(clientTimeouts1, null) || ReferenceEquals(clientTimeouts2, null))
            {
                return false;
            }

            return clientTimeouts1.Equals(clientTimeouts2);
        }

        /// <summary>
        /// Compares two instances for inequality.
        /// </summary>
        /// <param name="clientTimeouts1">First instance to compare.</param>
        /// <param name="clientTimeouts2">Second instance to compare.</param>
        /// <returns><b>True</b> if the object instances are not equal; otherwise, <b>false</b>.</returns>
        public static bool operator !=([CanBeNull] EasyDAClientTimeouts clientTimeouts1, [CanBeNull] EasyDAClientTimeouts clientTimeouts2)
        {
            return !(clientTimeouts1 == clientTimeouts2);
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

            info.AddValue("BrowseAccessPaths", this.BrowseAccessPaths);
            info.AddValue("BrowseNodes", this.BrowseNodes);
            info.AddValue("BrowseProperties", this.BrowseProperties);
            info.AddValue("BrowseServers", this.BrowseServers);
            info.AddValue("GetProperty", this.GetProperty);
            info.AddValue("ReadItem", this.ReadItem);
            info.AddValue("WriteItem", this.WriteItem);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the timeout for the function <see cref="EasyDAClient.BrowseAccessPaths(string, string, string, string)"/>.
        /// </summary>
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [Description("Browse access paths timeout. Number of milliseconds.")]
        public int BrowseAccessPaths
        {
            get { return this._raw.BrowseAccessPaths; }
            set { this._raw.BrowseAccessPaths = value; }
        }

        /// <summary>
        /// Gets or sets the timeout for the function <see cref="EasyDAClient.BrowseNodes(string)"/>.
        /// </summary>
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [Description("Browse nodes timeout. Number of milliseconds.")]
        public int BrowseNodes
        {
            get { return this._raw.BrowseNodes; }
            set { this._raw.BrowseNodes = value; }
        }

        /// <summary>
        /// Gets or sets the timeout for the function <see cref="EasyDAClient.BrowseProperties(string, string, string)"/>.
        /// </summary>
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [Description("Browse properties timeout. Number of milliseconds.")]
        public int BrowseProperties
        {
            get { return this._raw.BrowseProperties; }
            set { this._raw.BrowseProperties = value; }
        }

        /// <summary>
        /// Gets or sets the timeout for the function <see cref="EasyDAClient.BrowseServers(string, string)"/>.
        /// </summary>
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [Description("Browse servers timeout. Number of milliseconds.")]
        public int BrowseServers
        {
            get { return this._raw.BrowseServers; }
            set { this._raw.BrowseServers = value; }
        }

        /// <summary>
        /// Gets or sets the timeout for the function <see cref="EasyDAClient.GetProperty(RequestProperties)"/>.
        /// </summary>
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [Description("Get property timeout. Number of milliseconds.")]
        public int GetProperty
        {
            get { return this._raw.GetProperty; }
            set { this._raw.GetProperty = value; }
        }

        /// <summary>
        /// Gets or sets the timeout for the function <see cref="EasyDAClient.ReadItem(RequestProperties)"/>.
        /// </summary>
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [Description("Read item timeout. Number of milliseconds.")]
        public int ReadItem
        {
            get { return this._raw.ReadItem; }
            set { this._raw.ReadItem = value; }
        }

        /// <summary>
        /// Gets or sets the timeout for the function <see cref="EasyDAClient.WriteItem(RequestProperties, object)"/>.
        /// </summary>
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [Description("Write item timeout. Number of milliseconds.")]
        public int WriteItem
        {
            get { return this._raw.WriteItem; }
            set { this._raw.WriteItem = value; }
        }
        #endregion // Properties

        /// <summary>
        /// Copies the content of this instance to <paramref name="target"/>.
        /// </summary>
        /// <param name="target">The target object to copy to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyDAClientTimeouts target)
        {
            if (target == null) throw new ArgumentNullException("target");

            target.BrowseAccessPaths = this.BrowseAccessPaths;
            target.BrowseNodes = this.BrowseNodes;
            target.BrowseProperties = this.BrowseProperties;
            target.BrowseServers = this.BrowseServers;
            target.GetProperty = this.GetProperty;
            target.ReadItem = this.ReadItem;
            target.WriteItem = this.WriteItem;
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

            var typedObj = (EasyDAClientTimeouts)obj;

            return
                typedObj.BrowseAccessPaths == this.BrowseAccessPaths &&
                typedObj.BrowseNodes == this.BrowseNodes && typedObj.BrowseProperties == this.BrowseProperties &&
                typedObj.BrowseServers == this.BrowseServers && typedObj.GetProperty == this.GetProperty &&
                typedObj.ReadItem == this.ReadItem && typedObj.WriteItem == this.WriteItem;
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
            return
                this.BrowseAccessPaths.GetHashCode() ^ this.BrowseNodes.GetHashCode() ^
                this.BrowseProperties.GetHashCode() ^ this.BrowseServers.GetHashCode() ^ this.GetProperty.GetHashCode() ^
                this.ReadItem.GetHashCode() ^ this.WriteItem.GetHashCode();
        }
        #endregion

        #region Default property values
        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        protected void ResetBrowseAccessPaths()
        {
            this.BrowseAccessPaths = this._defaultRaw.BrowseAccessPaths;
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        protected void ResetBrowseNodes()
        {
            this.BrowseNodes = this._defaultRaw.BrowseNodes;
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        protected void ResetBrowseProperties()
        {
            this.BrowseProperties = this._defaultRaw.BrowseProperties;
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        protected void ResetBrowseServers()
        {
            this.BrowseServers = this._defaultRaw.BrowseServers;
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        protected void ResetGetProperty()
        {
            this.GetProperty = this._defaultRaw.GetProperty;
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        protected void ResetReadItem()
        {
            this.ReadItem = this._defaultRaw.ReadItem;
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        protected void ResetWriteItem()
        {
            this.WriteItem = this._defaultRaw.WriteItem;
        }

        /// <summary>
        /// Determines whether the property should be serialized.
        /// </summary>
        /// <returns><b>True</b> if the property should be serialized; otherwise, <b>false</b>.</returns>
        protected bool ShouldSerializeBrowseAccessPaths()
        {
            return (this.BrowseAccessPaths != this._defaultRaw.BrowseAccessPaths);
        }

        /// <summary>
        /// Determines whether the property should be serialized.
        /// </summary>
        /// <returns><b>True</b> if the property should be serialized; otherwise, <b>false</b>.</returns>
        protected bool ShouldSerializeBrowseNodes()
        {
            return (this.BrowseNodes != this._defaultRaw.BrowseNodes);
        }

        /// <summary>
        /// Determines whether the property should be serialized.
        /// </summary>
        /// <returns><b>True</b> if the property should be serialized; otherwise, <b>false</b>.</returns>
        protected bool ShouldSerializeBrowseProperties()
        {
            return (this.BrowseProperties != this._defaultRaw.BrowseProperties);
        }

        /// <summary>
        /// Determines whether the property should be serialized.
        /// </summary>
        /// <returns><b>True</b> if the property should be serialized; otherwise, <b>false</b>.</returns>
        protected bool ShouldSerializeBrowseServers()
        {
            return (this.BrowseServers != this._defaultRaw.BrowseServers);
        }

        /// <summary>
        /// Determines whether the property should be serialized.
        /// </summary>
        /// <returns><b>True</b> if the property should be serialized; otherwise, <b>false</b>.</returns>
        protected bool ShouldSerializeGetProperty()
        {
            return (this.GetProperty != this._defaultRaw.GetProperty);
        }

        /// <summary>
        /// Determines whether the property should be serialized.
        /// </summary>
        /// <returns><b>True</b> if the property should be serialized; otherwise, <b>false</b>.</returns>
        protected bool ShouldSerializeReadItem()
        {
            return (this.ReadItem != this._defaultRaw.ReadItem);
        }

        /// <summary>
        /// Determines whether the property should be serialized.
        /// </summary>
        /// <returns><b>True</b> if the property should be serialized; otherwise, <b>false</b>.</returns>
        protected bool ShouldSerializeWriteItem()
        {
            return (this.WriteItem != this._defaultRaw.WriteItem);
        }
        #endregion // Default property values
    }
}
