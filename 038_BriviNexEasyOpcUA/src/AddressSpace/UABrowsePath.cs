namespace BriviNex.EasyOpc.UA.AddressSpace
{
    #region Used namespaces

    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Security.Permissions;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Xml;

    using BriviNex.EasyOpc.UA;
    using BriviNex.EasyOpc.UA.AddressSpace.Extensions;
    using BriviNex.EasyOpc.UA.Parsing;

    using Contract = System.Diagnostics.Contracts.Contract;

    #endregion

    /// <summary>
    /// OPC-UA absolute browse path.
    /// A starting node, and sequence of browse path elements that denotes a path from the starting node in
    /// the OPC-UA address space.
    /// </summary>
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UABrowsePath))]
    [ComVisible(true)]
    [DescriptionAttribute("OPC-UA absolute browse path. " +
                          "A starting node, and sequence of browse path elements that denotes a path from the " +
                          "starting node in the OPC-UA address space.")]
    [BriviNex.BaseLib.Annotations.Designable]
    [Serializable]

    [Instances(typeof(UABrowsePath))]
    [InstancesAttribute("BriviNex.AlleRoFactory.AddressSpace.UABrowsePathInstances, BriviNex.AlleRoFactory, " +
        "Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Guid("0FC7DFD3-0C59-46D2-BEDD-9514964943CF")]
    [TypeConverter(typeof(UABrowsePathConverter))]
    public partial class UABrowsePath : Info, _UABrowsePath, ICloneable
    {
        /// <summary>
        /// The default value of the <see cref="UABrowsePath.ToString()"/> Method result.
        /// </summary>
        public const string DefaultAsString = "";

        /// <summary>
        /// A value of the <b>IsEmpty</b> property for the default instance.
        /// </summary>
        public const bool DefaultIsEmpty = true;
        /// <summary>
        /// The <b>IsNull</b> property for the default instance.
        /// </summary>
        public const bool DefaultIsNull = true;

        /// <summary>
        /// Declared not null, and the Elements and StartingNodeId setters store whatever they are
        /// given, so any code that assigns these fields must never pass null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UANodeId _startingNodeId;

        /// <summary>
        /// Set to true only by OnDeserializedMethod after deserialization; nothing in this class
        /// reads it, so any new code that relies on it must also set it on the normal construction
        /// paths.
        /// </summary>
        private bool _constructed;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UABrowsePathElementCollection _elements;

        /// <summary>
        /// Cached output of the last string conversion; not serialized, so a deserialized instance
        /// always starts with this cache empty.
        /// </summary>
        [NonSerialized]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private string _lastToStringResult;

        /// <summary>
        /// Records which value produced _lastToStringResult; not serialized, so after
        /// deserialization it is always null and the cache never matches until it is filled again.
        /// </summary>
        [NonSerialized]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private UABrowsePath _lastToStringValue;

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UABrowsePath()
            : this(DefaultStartingNodeId)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UABrowsePath([NotNull] UABrowsePath browsePath)
            : this(new UANodeId(browsePath.StartingNodeId))
        {
            // The chained constructor has already read browsePath.StartingNodeId by this point, so
            // a null argument throws a NullReferenceException before this check can run.
            ContractUtils.RequiresNotNull(browsePath, "browsePath");
            // Elements is declared not null, and a copy is only meaningful when the source
            // collection exists.
            Contract.Requires<ArgumentException>(browsePath.Elements != null, "browsePath.Elements");
            Contract.Requires(browsePath.StartingNodeId != null);
            foreach (UABrowsePathElement element in browsePath.Elements)
                Elements.Add(element);
        }

        /// <summary>
        /// Simple constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UABrowsePath([NotNull] UANodeId startingNodeId)
        {
            // The starting node Id may itself be a null node Id; only a null reference is rejected
            // here.
            ContractUtils.RequiresNotNull(startingNodeId, "startingNodeId");
            // These two postconditions together state that IsNull always matches
            // startingNodeId.IsNull, because IsNull just forwards to the starting node Id.
            Contract.Ensures(IsNull || !startingNodeId.IsNull);
            Contract.Ensures(!IsNull || startingNodeId.IsNull);
            _startingNodeId = startingNodeId;
            _elements = new UABrowsePathElementCollection();
        }

        /// <summary>
        /// Special constructor - used to implement the <b>ISerializable</b> interface.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected UABrowsePath([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Fields are restored from info through the base constructor, and OnDeserializedMethod
            // runs once deserialization finishes.
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// Provides a null OPC-UA browse path instance, i.e. an "invalid value".
        /// </summary>
        /// <value>
        /// A null OPC-UA browse path instance, i.e. an "invalid value".
        /// </value>
        [NotNull]
        public static UABrowsePath Null
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowsePath>();
                // Callers can rely only on the contract: a non-null instance whose IsNull is true.
                return new UABrowsePath();
            }
        }

        /// <summary>
        /// The default starting node Id.
        /// </summary>
        [NotNull]
        public static UANodeId DefaultStartingNodeId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeId>();
                // Also used as the default value when reading XML and as the comparison value in
                // ShouldSerializeStartingNodeId, so all three must stay in agreement.
                return UANodeId.Null;
            }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Creates a browse path extended by given browse path element, given a browse path and a browse path element.
        /// </summary>
        /// <param name="browsePath">
        /// An instance of <see cref="UABrowsePath"/> class.
        /// </param>
        /// <param name="element">
        /// An instance of <see cref="UABrowsePathElement"/> class.
        /// </param>
        /// <returns>
        /// A new instance of <see cref="UABrowsePath"/> class.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static UABrowsePath operator +([NotNull] UABrowsePath browsePath, [NotNull] UABrowsePathElement element)
        {
            ContractUtils.RequiresNotNull(browsePath, "browsePath");
            ContractUtils.RequiresNotNull(element, "element");

            // The documented result is a new instance; neither operand is changed.
            ContractUtils.EnsuresNotNullResult<UABrowsePath>();
            return default(UABrowsePath);
        }

        /// <summary>
        /// Tests a pair of instances for equality.
        /// </summary>
        /// <param name="left">
        /// One of the instances to test, or a null reference.
        /// </param>
        /// <param name="right">
        /// The other instance to test, or a null reference.
        /// </param>
        /// <returns>
        /// True when the two instances are equal.
        /// </returns>
        [Pure]
        [System.Diagnostics.Contracts.Pure]
        public static bool operator ==([CanBeNull] UABrowsePath left, [CanBeNull] UABrowsePath right)
        {
            // Goes through the virtual Equals, so two null references compare equal, and one null
            // operand compares unequal to any instance.
            return Object.Equals(left, right);
        }

        /// <summary>
        /// Tests a pair of instances for inequality.
        /// </summary>
        /// <param name="left">
        /// One of the instances to test, or a null reference.
        /// </param>
        /// <param name="right">
        /// The other instance to test, or a null reference.
        /// </param>
        /// <returns>
        /// True when the two instances are not equal.
        /// </returns>
        [Pure]
        [System.Diagnostics.Contracts.Pure]
        public static bool operator !=([CanBeNull] UABrowsePath left, [CanBeNull] UABrowsePath right)
        {
            return !Object.Equals(left, right);
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Creates a browse path extended by given browse path element, given a browse path and a browse path element.
        /// </summary>
        /// <param name="browsePath">
        /// An instance of <see cref="UABrowsePath"/> class.
        /// </param>
        /// <param name="element">
        /// An instance of <see cref="UABrowsePathElement"/> class.
        /// </param>
        /// <returns>
        /// A new instance of <see cref="UABrowsePath"/> class.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static UABrowsePath Add([NotNull] UABrowsePath browsePath, [NotNull] UABrowsePathElement element)
        {
            ContractUtils.RequiresNotNull(browsePath, "browsePath");
            ContractUtils.RequiresNotNull(element, "element");

            // Same contract as the + operator; provided for callers that cannot use operators.
            ContractUtils.EnsuresNotNullResult<UABrowsePath>();
            return default(UABrowsePath);
        }

        /// <summary>
        /// Creates browse path by parsing a string.
        /// </summary>
        /// <param name="value">
        /// String to parse from.
        /// </param>
        /// <param name="defaultNamespaceUriString">
        /// Namespace to use for browse path elements that do not have namespace explicitly set.
        /// </param>
        /// <returns>
        /// A new instance of <see cref="UABrowsePath"/> class.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public static UABrowsePath Parse([NotNull] string value, [CanBeNull] string defaultNamespaceUriString)
        {
            // A null defaultNamespaceUriString is allowed; only the path text itself must be
            // non-null.
            ContractUtils.RequiresNotNull(value, "value");

            ContractUtils.EnsuresNotNullResult<UABrowsePath>();
            return default(UABrowsePath);
        }

        /// <summary>
        /// Creates a browse path by parsing a string to be combined with a given browse path.
        /// </summary>
        /// <param name="basePath">
        /// An instance of <see cref="UABrowsePath"/> class, to be combined with.
        /// </param>
        /// <param name="value">
        /// String to parse from.
        /// </param>
        /// <param name="defaultNamespaceUriString">
        /// Namespace to use for browse path elements that do not have namespace explicitly set.
        /// </param>
        /// <returns>
        /// A new instance of <see cref="UABrowsePath"/> class.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public static UABrowsePath Parse([NotNull] UABrowsePath basePath, [NotNull] string value, [CanBeNull] string defaultNamespaceUriString)
        {
            // The result is built from basePath and the parsed text, as a new instance.
            ContractUtils.RequiresNotNull(basePath, "basePath");
            ContractUtils.RequiresNotNull(value, "value");

            ContractUtils.EnsuresNotNullResult<UABrowsePath>();
            return default(UABrowsePath);
        }

        /// <summary>
        /// Creates browse path by parsing a string.
        /// </summary>
        /// <param name="parsingFlags">
        /// Flags that control the parser behavior.
        /// </param>
        /// <param name="basePath">
        /// An instance of <see cref="UABrowsePath"/> class, to be combined with.
        /// </param>
        /// <param name="value">
        /// String to parse from.
        /// </param>
        /// <param name="defaultNamespaceUriString">
        /// Namespace to use for browse path elements that do not have namespace explicitly set.
        /// </param>
        /// <returns>
        /// A new instance of <see cref="UABrowsePath"/> class.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
        public static UABrowsePath Parse(UABrowsePathParsingFlags parsingFlags, [NotNull] UABrowsePath basePath, [NotNull] string value, [CanBeNull] string defaultNamespaceUriString)
        {
            ContractUtils.RequiresNotNull(basePath, "basePath");
            ContractUtils.RequiresNotNull(value, "value");

            ContractUtils.EnsuresNotNullResult<UABrowsePath>();
            return default(UABrowsePath);
        }

        #endregion

        #region Instance Methods

        /// <summary>
        /// Appends a browse name to the end of the current browse path.
        /// </summary>
        [Description("Appends a browse name to the end of the current browse path.")]
        public void AppendElement([NotNull] UABrowsePathElement element)
        {
            ContractUtils.RequiresNotNull(element, "element");
        }

        /// <summary>
        /// Combines the current OPC-UA browse path with a given relative browse path string.
        /// </summary>
        [Description("Combines the current OPC-UA browse path with a given relative browse path string.")]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public void Combine([NotNull] string more, [CanBeNull] string defaultNamespaceUriString)
        {
            ContractUtils.RequiresNotNull(more, "more");
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">
        /// The <see cref="Object"/> to compare with the current <see cref="UABrowsePath"/>.
        /// </param>
        /// <returns>
        /// <b>True</b> if the specified <see cref="Object"/> is equal to the current
        /// <see cref="UABrowsePath"/>; otherwise, <b>false</b>.
        /// </returns>
        [Pure]
        [System.Diagnostics.Contracts.Pure]
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            // Returning early on the same reference avoids the field-by-field comparison.
            if (ReferenceEquals(this, obj)) return true;
            // Requires an exact runtime type match, so a derived instance is never equal to a base
            // instance, and equality stays symmetric.
            if (obj.GetType() != GetType()) return false;
            return Equals((UABrowsePath) obj);
        }

        /// <summary>
        /// Returns the hash code.
        /// </summary>
        /// <returns>
        /// The hash code.
        /// </returns>
        [Pure]
        [System.Diagnostics.Contracts.Pure]
        public override int GetHashCode()
        {
            // XOR cannot overflow; the unchecked block only matters if the hash expression later
            // gains arithmetic.
            unchecked  // To avoid overflows in hashCode computation
            {
                // Note: constant 0 is here to make the code generation easier
                int hashCode = StartingNodeId.GetHashCode() ^ Elements.HashCodeOfElements() ^ 0;
                return hashCode;
            }
        }

        #endregion

        /// <summary>
        /// Converts a browse path to a node descriptor.
        /// </summary>
        /// <returns>
        /// A node descriptor for this browse path.
        /// </returns>
        [Description("Converts a browse path to a node descriptor.")]
        public UANodeDescriptor ToUANodeDescriptor()
        {
            return new UANodeDescriptor(this);
        }

        /// <summary>
        /// Attempts to append a relative browse path string to the current OPC-UA browse path.
        /// A relative path must not start with '/'.
        /// </summary>
        /// <param name="more">
        /// String that specifies the relative browse path to append.
        /// </param>
        /// <param name="defaultNamespaceUriString">
        /// Namespace to use for browse path elements that do not have namespace explicitly set.
        /// </param>
        /// <returns>
        /// Null if the append operation succeeded, <see cref="IStringParsingError"/> otherwise.
        /// </returns>
        [Description("Attempts to append a relative browse path string to the current OPC-UA browse path.")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public IStringParsingError TryAppendRelative([NotNull] string more, [CanBeNull] string defaultNamespaceUriString)
        {
            ContractUtils.RequiresNotNull(more, "more");

            // A null result means success, so callers must test for null instead of catching an
            // exception.
            return default(IStringParsingError);
        }

        /// <summary>
        /// Attempts to append a relative browse path string to the current OPC-UA browse path.
        /// A relative path must not start with '/'.
        /// </summary>
        /// <param name="parsingFlags">
        /// Flags that control the parser behavior.
        /// </param>
        /// <param name="more">
        /// String that specifies the relative browse path to append.
        /// </param>
        /// <param name="defaultNamespaceUriString">
        /// Namespace to use for browse path elements that do not have namespace explicitly set.
        /// </param>
        /// <returns>
        /// Null if the append operation succeeded, <see cref="IStringParsingError"/> otherwise.
        /// </returns>
        [Description("Attempts to append a relative browse path string to the current OPC-UA browse path.")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
        public IStringParsingError TryAppendRelative(UABrowsePathParsingFlags parsingFlags, [NotNull] string more, [CanBeNull] string defaultNamespaceUriString)
        {
            ContractUtils.RequiresNotNull(more, "more");

            return default(IStringParsingError);
        }

        /// <summary>
        /// Attempts to combine the current OPC-UA browse path with a given browse path string.
        /// </summary>
        /// <param name="more">
        /// String that specifies the browse path to combine to.
        /// </param>
        /// <param name="defaultNamespaceUriString">
        /// Namespace to use for browse path elements that do not have namespace explicitly set.
        /// </param>
        /// <returns>
        /// Null if the append operation succeeded, <see cref="IStringParsingError"/> otherwise.
        /// </returns>
        [Description("Attempts to combine the current OPC-UA browse path with a given browse path string.")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public IStringParsingError TryCombine([NotNull] string more, [CanBeNull] string defaultNamespaceUriString)
        {
            ContractUtils.RequiresNotNull(more, "more");

            return default(IStringParsingError);
        }

        /// <summary>
        /// Attempts to combine the current OPC-UA browse path with a given browse path string.
        /// </summary>
        /// <param name="parsingFlags">
        /// Flags that control the parser behavior.
        /// </param>
        /// <param name="more">
        /// String that specifies the browse path to combine to.
        /// </param>
        /// <param name="defaultNamespaceUriString">
        /// Namespace to use for browse path elements that do not have namespace explicitly set.
        /// </param>
        /// <returns>
        /// Null if the append operation succeeded, <see cref="IStringParsingError"/> otherwise.
        /// </returns>
        [Description("Attempts to combine the current OPC-UA browse path with a given browse path string.")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
        public IStringParsingError TryCombine(UABrowsePathParsingFlags parsingFlags, [NotNull] string more, [CanBeNull] string defaultNamespaceUriString)
        {
            ContractUtils.RequiresNotNull(more, "more");

            return default(IStringParsingError);
        }

        #region ICloneable Members

        /// <summary>
        /// Creates a copy of current <see cref="UABrowsePath"/> instance.
        /// </summary>
        /// <returns>
        /// The copy of current instance.
        /// </returns>
        Object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Sets the <see cref="SerializationInfo"/> object with the file name and all the required data needed to
        /// serialize the <see cref="UABrowsePath"/> instance.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination (see <see cref="StreamingContext"/>) for this serialization.
        /// </param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // The base class data goes in first, and the deserialization constructor reads it back
            // through base(info, context).
            base.GetObjectData(info, context);
            // The key names "Elements" and "StartingNodeId" are part of the serialized format;
            // renaming them breaks reading data that was already stored.
            info.AddValue("Elements", Elements);
            info.AddValue("StartingNodeId", StartingNodeId);
        }

        #endregion

        #region _UABrowsePath Members

        string _UABrowsePath.DisplayString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        void _UABrowsePath.AppendElement(Object element)
        {
            // This is the COM entry point; a wrong argument type throws InvalidCastException, and
            // null passes the cast and is then rejected by AppendElement.
            this.AppendElement((UABrowsePathElement) element);
        }

        void _UABrowsePath.AppendRelative(Object more)
        {
            this.AppendRelative((UABrowsePathElementCollection) more);
        }

        UABrowsePath _UABrowsePath.Clone()
        {
            return Clone();
        }

        void _UABrowsePath.Combine(string more, string defaultNamespaceUriString)
        {
            // COM clients may pass a null string, so it is turned into an empty string to satisfy
            // the not-null precondition of Combine.
            this.Combine(more ?? "", defaultNamespaceUriString);
        }

        string _UABrowsePath.Format(string defaultNamespaceUriString)
        {
            return UABrowsePathExtension.Format(this, defaultNamespaceUriString);
        }

        StringParsingError _UABrowsePath.TryAppendRelative(UABrowsePathParsingFlags parsingFlags, string more, string defaultNamespaceUriString)
        {
            // A null return passes the cast and still means success; a non-null error of any other
            // type than StringParsingError makes the cast throw.
            return (StringParsingError) TryAppendRelative(parsingFlags, more ?? "", defaultNamespaceUriString);
        }

        StringParsingError _UABrowsePath.TryCombine(UABrowsePathParsingFlags parsingFlags, string more, string defaultNamespaceUriString)
        {
            return (StringParsingError) TryCombine(parsingFlags, more ?? "", defaultNamespaceUriString);
        }

        /// <summary>
        /// Exposes GetType through the COM interface, which does not otherwise offer the
        /// System.Object members.
        /// </summary>
        Type _UABrowsePath.GetType()
        {
            return GetType();
        }

        #endregion
    }
}
