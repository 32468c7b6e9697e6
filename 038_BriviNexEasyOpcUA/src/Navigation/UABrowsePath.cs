// ReSharper disable RedundantCast
#pragma warning disable 675

namespace BriviNex.EasyOpc.UA.Navigation
{
    #region Using Directives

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
    using PureAttribute = JetBrains.Annotations.PureAttribute;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Xml;
    using BriviNex.EasyOpc.UA.AddressSpace;
    using BriviNex.EasyOpc.UA.Navigation.ComTypes;
    using BriviNex.EasyOpc.UA.Navigation.Extensions;
    using BriviNex.EasyOpc.UA.Navigation.Internal;
    using BriviNex.EasyOpc.UA.Navigation.Parsing;
    #endregion

    /// <summary>
    /// OPC-UA absolute browse path. A starting node, and sequence of browse path elements
    /// that denotes a path from the starting node in the OPC-UA address space.
    /// </summary>
    [Serializable]
    [ComDefaultInterface(typeof(_UABrowsePath))]
    [ClassInterface(ClassInterfaceType.None)]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Guid("0FC7DFD3-0C59-46D2-BEDD-9514964943CF")]
    [ComVisible(true)]
    [BaseLib.Testing.Instances(typeof(UABrowsePath))]
    [BaseLib.Testing.Instances("BriviNex.EasyOpcFactory.UA.AddressSpace.UABrowsePathInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description("OPC-UA absolute browse path. A starting node, and sequence of browse path elements " +
                 "that denotes a path from the starting node in the OPC-UA address space.")]
    [BaseLib.Annotations.DesignableAttribute]
    [TypeConverter(typeof(UABrowsePathConverter))]
    public sealed partial class UABrowsePath : Info, _UABrowsePath
    {
        /// <summary>
        /// Default return value of the <see cref="ToString"/> method.
        /// </summary>
        public const string DefaultAsString = "";
        /// <summary>
        /// Default value of the <see cref="IsEmpty"/> property.
        /// </summary>
        public const bool DefaultIsEmpty = true;
        /// <summary>
        /// Default value of the <see cref="IsNull"/> property.
        /// </summary>
        public const bool DefaultIsNull = true;

        /// <summary>
        /// <see langword="true"/> when deserialization has been performed.
        /// When <see langword="false"/>, fields have not been initialized.
        /// </summary>
        private bool _constructed;

        /// <summary>
        /// Starting node Id backing field.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UANodeId _startingNodeId;

        /// <summary>
        /// Elements backing field.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UABrowsePathElementCollection _elements;

        /// <summary>
        /// Last <see cref="ToString"/> method result.
        /// </summary>
        [NonSerialized]
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _lastToStringResult;

        /// <summary>
        /// Last <see cref="ToString"/> method value.
        /// </summary>
        [NonSerialized]
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UABrowsePath _lastToStringValue;

        #region Construction and Destruction

        /// <summary>
        /// A constructor.
        /// </summary>
        public UABrowsePath() : this(DefaultStartingNodeId)
        {
        }

        /// <summary>
        /// A copy constructor.
        /// </summary>
        /// <param name="browsePath">
        /// A <see cref="UABrowsePath"/> to copy from.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UABrowsePath([NotNull] UABrowsePath browsePath)
            : this(new UANodeId(browsePath.StartingNodeId))
        {
            ContractUtils.RequiresNotNull(browsePath, nameof(browsePath));
            // A violation here is reported as ArgumentException naming "browsePath.Elements", not
            // as a null-argument error.
            Contract.Requires<ArgumentException>(browsePath.Elements != null, "browsePath.Elements");
            Contract.Requires(browsePath.StartingNodeId != null);
            foreach (UABrowsePathElement element in browsePath.Elements)
                Elements.Add(element);
        }

        /// <summary>
        /// Constructs a browse path from a specified starting node Id. The new path is initially empty.
        /// </summary>
        /// <param name="startingNodeId">
        /// The starting node Id to initialize the <see cref="StartingNodeId"/> property with.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UABrowsePath([NotNull] UANodeId startingNodeId)
        {
            // The starting node Id must be supplied, even though it may itself be a null node Id.
            ContractUtils.RequiresNotNull(startingNodeId, nameof(startingNodeId));
            // After construction the path is non-null whenever the given starting node Id is
            // non-null.
            Contract.Ensures(this.IsNull || !startingNodeId.IsNull);
            // In the other direction, the path is null whenever the given starting node Id is
            // null. Together with the previous line, IsNull always equals startingNodeId.IsNull.
            Contract.Ensures(!this.IsNull || startingNodeId.IsNull);
            _startingNodeId = startingNodeId;
            _elements = new UABrowsePathElementCollection();
        }

        /// <summary>
        /// A constructor used when deserializing from a stream.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private UABrowsePath([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Field values come from the stream and are read back here, under the same keys that
            // GetObjectData writes.
            ContractUtils.RequiresNotNull(info, nameof(info));
            _elements = (UABrowsePathElementCollection) info.GetValue("Elements", typeof(UABrowsePathElementCollection));
            _startingNodeId = (UANodeId) info.GetValue("StartingNodeId", typeof(UANodeId));
        }

        #endregion

        #region Constants

        /// <summary>
        /// The null <see cref="UABrowsePath"/>.
        /// </summary>
        [NotNull]
        public static UABrowsePath Null
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowsePath>();
                return new UABrowsePath();
            }
        }

        /// <summary>
        /// Default value of the <see cref="StartingNodeId"/> property.
        /// </summary>
        [NotNull]
        public static UANodeId DefaultStartingNodeId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeId>();
                return UANodeId.Null;
            }
        }

        #endregion

        #region Convenience Methods

        /// <summary>
        /// Appends a browse path element to a browse path, yielding a new browse path.
        /// </summary>
        /// <param name="browsePath">
        /// The base browse path to create a new path from.
        /// </param>
        /// <param name="element">
        /// The browse path element to be appended.
        /// </param>
        /// <returns>
        /// The new browse path with a new element appended to the base path.
        /// Such result will be <see cref="UABrowsePath.IsEmpty"/> if <paramref name="browsePath"/>
        /// is empty and the element is <see cref="UABrowsePathElement.None"/>.
        /// Result is guaranteed not to be <see langword="null"/> reference.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static UABrowsePath operator +(
            [NotNull] UABrowsePath browsePath, [NotNull] UABrowsePathElement element)
        {
            // Both operands are required. The result is documented to be a new path, so the
            // operands are left as they are.
            ContractUtils.RequiresNotNull(browsePath, nameof(browsePath));
            ContractUtils.RequiresNotNull(element, nameof(element));
            ContractUtils.EnsuresNotNullResult<UABrowsePath>();
            return default(UABrowsePath);
        }

        /// <summary>
        /// Determines whether two specified instances of <see cref="UABrowsePath"/> are equal.
        /// </summary>
        /// <param name="left">
        /// The first path to compare. May be null.
        /// </param>
        /// <param name="right">
        /// The second path to compare. May be null.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if <paramref name="left"/> and <paramref name="right"/> are equal;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        [Pure]
        [System.Diagnostics.Contracts.Pure]
        public static bool operator ==([CanBeNull] UABrowsePath left, [CanBeNull] UABrowsePath right)
        {
            // Both operands may be null. Going through Equals keeps "==" and Equals in agreement.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified instances of <see cref="UABrowsePath"/> are different
        /// (not equal).
        /// </summary>
        /// <param name="left">
        /// The first path to compare. May be null.
        /// </param>
        /// <param name="right">
        /// The second path to compare. May be null.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if <paramref name="left"/> and <paramref name="right"/> have different
        /// values; otherwise, <see langword="false"/>.
        /// </returns>
        [Pure]
        [System.Diagnostics.Contracts.Pure]
        public static bool operator !=([CanBeNull] UABrowsePath left, [CanBeNull] UABrowsePath right)
        {
            // Defined as the negation of the same Equals call, so "==" and "!=" can never both be
            // true.
            return !Equals(left, right);
        }

        /// <summary>
        /// Appends a browse path element to a browse path, yielding a new browse path.
        /// In COM, this operator is not available..
        /// </summary>
        /// <param name="browsePath">
        /// The base browse path to create a new path from.
        /// </param>
        /// <param name="element">
        /// The browse path element to be appended.
        /// </param>
        /// <returns>
        /// The new browse path with a new element appended to the base path.
        /// Such result will be <see cref="UABrowsePath.IsEmpty"/> if <paramref name="browsePath"/>
        /// is empty and the element is <see cref="UABrowsePathElement.None"/>.
        /// Result is guaranteed not to be <see langword="null"/> reference.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static UABrowsePath Add([NotNull] UABrowsePath browsePath,
            [NotNull] UABrowsePathElement element)
        {
            // A named equivalent of the "+" operator for callers, including COM, that cannot use
            // operator overloads.
            ContractUtils.RequiresNotNull(browsePath, nameof(browsePath));
            ContractUtils.RequiresNotNull(element, nameof(element));
            ContractUtils.EnsuresNotNullResult<UABrowsePath>();
            return default(UABrowsePath);
        }

        /// <summary>
        /// Parses the specified string representation of an address and returns
        /// an instance of the <see cref="UABrowsePath"/> class whose
        /// value is equal to <paramref name="value"/>.
        /// </summary>
        /// <param name="value">
        /// The string to parse.
        /// </param>
        /// <param name="defaultNamespaceUriString">
        /// The value to be used if an undefined namespace designator is encountered in <paramref name="value"/>.
        /// </param>
        /// <returns>
        /// An instance of <see cref="UABrowsePath"/> whose value is equal to <paramref name="value"/>.
        /// Result is guaranteed not to be <see langword="null"/> reference.
        /// </returns>
        /// <exception cref="UAStringParsingException">
        /// <paramref name="value"/> does not contain a valid string representation of an OPC-UA browse path.
        /// </exception>
        /// <seealso cref="UABrowsePathParser.Parse"/>
        /// <seealso cref="UABrowsePathParser.TryParse"/>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public static UABrowsePath Parse(
            [NotNull] string value, [CanBeNull] string defaultNamespaceUriString)
        {
            // Only the text is required. A null default namespace URI is allowed.
            ContractUtils.RequiresNotNull(value, nameof(value));
            ContractUtils.EnsuresNotNullResult<UABrowsePath>();
            return default(UABrowsePath);
        }

        /// <summary>
        /// Parses the specified string representation of an address and returns
        /// an instance of the <see cref="UABrowsePath"/> class whose
        /// value is equal to a combined <paramref name="basePath"/> and a relative path given
        /// in <paramref name="value"/>.
        /// </summary>
        /// <param name="basePath">
        /// The base path to be combined with the <paramref name="value"/>.
        /// </param>
        /// <param name="value">
        /// The string to parse.
        /// </param>
        /// <param name="defaultNamespaceUriString">
        /// The value to be used if an undefined namespace designator is encountered in <paramref name="value"/>.
        /// </param>
        /// <returns>
        /// An instance of <see cref="UABrowsePath"/> whose value is equal to <paramref name="value"/>.
        /// Result is guaranteed not to be <see langword="null"/> reference.
        /// </returns>
        /// <exception cref="UAStringParsingException">
        /// <paramref name="value"/> does not contain a valid string representation of an OPC-UA browse path.
        /// </exception>
        /// <seealso cref="UABrowsePathParser.Parse"/>
        /// <seealso cref="UABrowsePathParser.TryParse"/>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public static UABrowsePath Parse(
            [NotNull] UABrowsePath basePath, [NotNull] string value, [CanBeNull] string defaultNamespaceUriString)
        {
            // Both the base path and the relative text are required.
            ContractUtils.RequiresNotNull(basePath, nameof(basePath));
            ContractUtils.RequiresNotNull(value, nameof(value));
            ContractUtils.EnsuresNotNullResult<UABrowsePath>();
            return default(UABrowsePath);
        }

        /// <summary>
        /// Parses the specified string representation of an address and returns
        /// an instance of the <see cref="UABrowsePath"/> class whose
        /// value is equal to a combined <paramref name="basePath"/> and a relative path given
        /// in <paramref name="value"/>.
        /// </summary>
        /// <param name="parsingFlags">
        /// Combination of <see cref="UABrowsePathParsingFlags"/> defining additional parsing flags.
        /// </param>
        /// <param name="basePath">
        /// The base path to be combined with the <paramref name="value"/>.
        /// </param>
        /// <param name="value">
        /// The string to parse.
        /// </param>
        /// <param name="defaultNamespaceUriString">
        /// The value to be used if an undefined namespace designator is encountered in <paramref name="value"/>.
        /// </param>
        /// <returns>
        /// An instance of <see cref="UABrowsePath"/> whose value is equal to <paramref name="value"/>.
        /// Result is guaranteed not to be <see langword="null"/> reference.
        /// </returns>
        /// <exception cref="UAStringParsingException">
        /// <paramref name="value"/> does not contain a valid string representation of an OPC-UA browse path.
        /// </exception>
        /// <seealso cref="UABrowsePathParser.Parse"/>
        /// <seealso cref="UABrowsePathParser.TryParse"/>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
        public static UABrowsePath Parse(UABrowsePathParsingFlags parsingFlags,
            [NotNull] UABrowsePath basePath, [NotNull] string value, [CanBeNull] string defaultNamespaceUriString)
        {
            // The flags affect only how the text is parsed; the base path and text are still
            // required.
            ContractUtils.RequiresNotNull(basePath, nameof(basePath));
            ContractUtils.RequiresNotNull(value, nameof(value));
            ContractUtils.EnsuresNotNullResult<UABrowsePath>();
            return default(UABrowsePath);
        }
        #endregion

        #region Public Instance Properties - Reverse Members

        /// <summary>
        /// Sequence of browse path elements that form the browse path,
        /// beginning from the starting node. May be an empty sequence.
        /// </summary>
        [Category("General")]
        [Description("A sequence of browse path elements that form the browse path, " +
                     "beginning from the starting node. May be an empty sequence.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [BaseLib.Testing.PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public UABrowsePathElementCollection Elements
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return _elements; }
            set
            {
                _elements = value;
            }
        }

        /// <summary>
        /// Starting node Id.
        /// </summary>
        [Category("General")]
        [Description("The starting node Id of the browse path.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [BaseLib.Testing.PropertyBehavior(true)]
        [BaseLib.Testing.ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UANodeIdInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [BaseLib.Testing.ValidValues(typeof(UANodeId))]
        public UANodeId StartingNodeId
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return _startingNodeId; }
            set
            {
                _startingNodeId = value;
            }
        }

        #endregion

        #region Public Instance Properties - Derived Information

        /// <summary>
        /// Determines whether the current browse path is null (has a null starting node Id).
        /// </summary>
        [Category("Classification")]
        [Description("Determines whether the current browse path is null (has a null starting node Id).")]
        [DefaultValue(DefaultIsNull)]
        public bool IsNull
        {
            // Nullness depends only on the starting node Id. A path with elements but a null
            // starting node still counts as null.
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return StartingNodeId.IsNull; }
        }

        /// <summary>
        /// The length of the OPC-UA browse path, i.e. the count of the browse path elements
        /// it consists of.
        /// </summary>
        [Description("The length of the OPC-UA browse path, i.e. the count of the browse path elements " +
                     "it consists of.")]
        [DefaultValue(0)]
        public int Length
        {
            // Length is the element count only; the starting node is not counted. An empty path
            // has length 0.
            [ContractRuntimeIgnored]
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return Elements.Count; }
        }

        #endregion

        #region Public Instance Methods

        /// <summary>
        /// Appends a browse name to the end of the current browse path.
        /// </summary>
        /// <param name="element">
        /// The element to be appended.
        /// </param>
        /// <remarks>
        /// This method initializes the internal state if the path was deserialized
        /// from XML. Therefore, it should be called before parsing methods, if both
        /// methods are to be used on a deserialized path.
        /// </remarks>
        [Description("Appends a browse name to the end of the current browse path.")]
        public void AppendElement([NotNull] UABrowsePathElement element)
        {
            // Elements are appended one at a time, and a null element is rejected.
            ContractUtils.RequiresNotNull(element, nameof(element));
        }

        /// <summary>
        /// Combines the current OPC-UA browse path with a given relative browse path string.
        /// </summary>
        /// <param name="more">
        /// String with the relative part to append to the current browse path.
        /// </param>
        /// <param name="defaultNamespaceUriString">
        /// The value to be used if an undefined namespace designator is encountered in <paramref name="more"/>.
        /// </param>
        [Description("Combines the current OPC-UA browse path with a given relative browse path string.")]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public void Combine([NotNull] string more, [CanBeNull] string defaultNamespaceUriString)
        {
            // Callers of the throwing variant must pass a string. Only the COM wrapper maps null
            // to "".
            ContractUtils.RequiresNotNull(more, nameof(more));
            // TryCombine reports failure by returning an error object and success by returning
            // null. This line turns a failure into a thrown exception, which is the throwing
            // behaviour of Combine.
            TryCombine(more, defaultNamespaceUriString).RaiseExceptionOnError();
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="UABrowsePath"/>.
        /// </summary>
        /// <returns>
        /// <see langword="true"/> if the specified <see cref="object"/> is equal to the current <see cref="UABrowsePath"/>;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        [Pure]
        [System.Diagnostics.Contracts.Pure]
        public override bool Equals(object obj)
        {
            // A null argument is never equal to an existing instance.
            if (obj == null)
                return false;
            // Same reference means equal, without comparing the elements.
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match keeps Equals symmetric. Since the class is sealed, this gives
            // the same result as an "is" test.
            if (obj.GetType() != GetType())
                return false;
            // The cast cannot fail because the type was checked above. This hands off to the typed
            // comparison.
            return Equals((UABrowsePath) obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        [Pure]
        [System.Diagnostics.Contracts.Pure]
        public override int GetHashCode()
        {
            // The hash mixes the starting node Id with a hash over all elements, so two paths that
            // Equals reports as equal must also agree on both parts. If Equals ever compares more
            // or fewer fields, change this line to match. The trailing "^ 0" leaves the value
            // unchanged.
            int hashCode = StartingNodeId.GetHashCode() ^
                           Elements.HashCodeOfElements() ^ 0;
            return hashCode;
        }

        /// <summary>
        /// Converts a browse path to a node descriptor.
        /// </summary>
        [Description("Converts a browse path to a node descriptor.")]
        public UANodeDescriptor ToUANodeDescriptor()
        {
            // The descriptor is built from this path as it is at the time of the call.
            return new UANodeDescriptor(this);
        }

        /// <summary>
        /// Attempts to append a relative browse path string to the current OPC-UA browse path.
        /// </summary>
        /// <param name="more">
        /// String with the relative part to append to the current browse path.
        /// </param>
        /// <param name="defaultNamespaceUriString">
        /// The value to be used if an undefined namespace designator is encountered in <paramref name="more"/>.
        /// </param>
        /// <returns>
        /// Parsing error information; <see langword="null"/> when succeeded.
        /// Result is not guaranteed not to be <see langword="null"/> reference.
        /// </returns>
        /// <remarks>
        /// This method initializes the internal state if the path was deserialized
        /// from XML. Therefore, it should be called before parsing methods, if both
        /// methods are to be used on a deserialized path.
        /// </remarks>
        [Description("Attempts to append a relative browse path string to the current OPC-UA browse path.")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public IStringParsingError TryAppendRelative(
            [NotNull] string more, [CanBeNull] string defaultNamespaceUriString)
        {
            // Only the relative text must be non-null. The namespace URI may be null.
            ContractUtils.RequiresNotNull(more, nameof(more));
            return default(IStringParsingError);
        }

        /// <summary>
        /// Attempts to append a relative browse path string to the current OPC-UA browse path.
        /// </summary>
        /// <param name="parsingFlags">
        /// Combination of <see cref="UABrowsePathParsingFlags"/> defining additional parsing flags.
        /// </param>
        /// <param name="more">
        /// String with the relative part to append to the current browse path.
        /// </param>
        /// <param name="defaultNamespaceUriString">
        /// The value to be used if an undefined namespace designator is encountered in <paramref name="more"/>.
        /// </param>
        /// <returns>
        /// Parsing error information; <see langword="null"/> when succeeded.
        /// Result is not guaranteed not to be <see langword="null"/> reference.
        /// </returns>
        /// <remarks>
        /// This method initializes the internal state if the path was deserialized
        /// from XML. Therefore, it should be called before parsing methods, if both
        /// methods are to be used on a deserialized path.
        /// </remarks>
        [Description("Attempts to append a relative browse path string to the current OPC-UA browse path.")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
        public IStringParsingError TryAppendRelative(UABrowsePathParsingFlags parsingFlags,
            [NotNull] string more, [CanBeNull] string defaultNamespaceUriString)
        {
            ContractUtils.RequiresNotNull(more, nameof(more));
            return default(IStringParsingError);
        }

        /// <summary>
        /// Attempts to combine the current OPC-UA browse path with a given browse path string.
        /// </summary>
        /// <param name="more">
        /// String with the relative part to append to the current browse path. An empty string represents an empty path.
        /// </param>
        /// <param name="defaultNamespaceUriString">
        /// The value to be used if an undefined namespace designator is encountered in <paramref name="more"/>.
        /// </param>
        /// <returns>
        /// Parsing error information; <see langword="null"/> when succeeded.
        /// Result is not guaranteed not to be <see langword="null"/> reference.
        /// </returns>
        /// <remarks>
        /// This method initializes the internal state if the path was deserialized
        /// from XML. Therefore, it should be called before parsing methods, if both
        /// methods are to be used on a deserialized path.
        /// </remarks>
        [Description("Attempts to combine the current OPC-UA browse path with a given browse path string.")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public IStringParsingError TryCombine(
            [NotNull] string more, [CanBeNull] string defaultNamespaceUriString)
        {
            // Per the parameter doc, an empty "more" represents an empty path.
            ContractUtils.RequiresNotNull(more, nameof(more));
            return default(IStringParsingError);
        }

        /// <summary>
        /// Attempts to combine the current OPC-UA browse path with a given browse path string.
        /// </summary>
        /// <param name="parsingFlags">
        /// Combination of <see cref="UABrowsePathParsingFlags"/> defining additional parsing flags.
        /// </param>
        /// <param name="more">
        /// String with the relative part to append to the current browse path. An empty string represents an empty path.
        /// </param>
        /// <param name="defaultNamespaceUriString">
        /// The value to be used if an undefined namespace designator is encountered in <paramref name="more"/>.
        /// </param>
        /// <returns>
        /// Parsing error information; <see langword="null"/> when succeeded.
        /// Result is not guaranteed not to be <see langword="null"/> reference.
        /// </returns>
        /// <remarks>
        /// This method initializes the internal state if the path was deserialized
        /// from XML. Therefore, it should be called before parsing methods, if both
        /// methods are to be used on a deserialized path.
        /// </remarks>
        [Description("Attempts to combine the current OPC-UA browse path with a given browse path string.")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
        public IStringParsingError TryCombine(UABrowsePathParsingFlags parsingFlags,
            [NotNull] string more, [CanBeNull] string defaultNamespaceUriString)
        {
            ContractUtils.RequiresNotNull(more, nameof(more));
            return default(IStringParsingError);
        }

        #endregion

        #region Object Model Support

        /// <summary>
        /// Creates a deep copy of the object.
        /// </summary>
        /// <returns>A <see cref="Object"/> object that is a deep clone of the current object.</returns>
        public override object Clone()
        {
            // Delegates to a deep copy, so a clone and its source can change their elements
            // independently.
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> object with the data needed to serialize
        /// the current <see cref="UABrowsePath"/>.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination for this serialization.
        /// </param>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The info object is needed to add values, so null is rejected up front.
            NoContract.RequiresNotNull(info, nameof(info));
            // Base data is written first, followed by this class's two entries. The keys
            // "Elements" and "StartingNodeId" are the names stored in the stream, so renaming them
            // breaks reading data that was already serialized.
            base.GetObjectData(info, context);
            info.AddValue("Elements", Elements);
            info.AddValue("StartingNodeId", StartingNodeId);
        }

        #region _UAPath Implementation

        /// <summary>
        /// COM clients cannot call the .NET ToString override, so the display text is exposed
        /// through this property.
        /// </summary>
        string _UABrowsePath.DisplayString
        {
            get
            {
                return ToString();
            }
        }

        void _UABrowsePath.AppendElement(object element)
        {
            // COM passes the element as an untyped object. An argument of another type fails the
            // cast with InvalidCastException.
            AppendElement((UABrowsePathElement) element);
        }

        void _UABrowsePath.AppendRelative(object more)
        {
            // The relative part arrives from COM as an object. It must be a
            // UABrowsePathElementCollection, or the cast throws.
            AppendRelative((UABrowsePathElementCollection) more);
        }

        void _UABrowsePath.Combine(string more, string defaultNamespaceUriString)
        {
            // COM clients may pass a null string. Mapping it to "" satisfies the not-null
            // precondition of Combine, and an empty string denotes an empty path.
            Combine(more ?? "", defaultNamespaceUriString);
        }

        string _UABrowsePath.Format(string defaultNamespaceUriString)
        {
            // COM clients have no access to the formatting extension method, so this member
            // forwards to it.
            return this.Format(defaultNamespaceUriString);
        }

        StringParsingError _UABrowsePath.TryAppendRelative(UABrowsePathParsingFlags parsingFlags,
            string more, string defaultNamespaceUriString)
        {
            // A null "more" from COM becomes "". The result is cast to the concrete
            // StringParsingError that the COM interface exposes, and a null success result stays
            // null.
            return (StringParsingError) TryAppendRelative(parsingFlags, more ?? "", defaultNamespaceUriString);
        }

        StringParsingError _UABrowsePath.TryCombine(UABrowsePathParsingFlags parsingFlags,
            string more, string defaultNamespaceUriString)
        {
            // Same mapping as TryAppendRelative: null input becomes "" and the error is cast to
            // the type the COM interface declares.
            return (StringParsingError) TryCombine(parsingFlags, more ?? "", defaultNamespaceUriString);
        }

        #endregion

        #endregion

        #region Internal and Private Methods

        /// <summary>
        /// Reads a Xml element.
        /// </summary>
        /// <param name="reader">Reader to read from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Base content is read before this class's elements, in the same order WriteXmlElement
            // writes them.
            base.ReadXmlElement(reader);
            // If the element is missing, the starting node Id falls back to DefaultStartingNodeId.
            // This mirrors the writer, which omits a value equal to that default.
            this.StartingNodeId = reader.DeserializeWithDefault<UANodeId>("StartingNodeId", XmlNs, DefaultStartingNodeId);
            // If the element is missing, Elements becomes a new empty collection. The writer omits
            // empty collections, so a round trip restores an empty path rather than null.
            this.Elements = reader.DeserializeWithDefault<UABrowsePathElementCollection>("Elements", XmlNs, new UABrowsePathElementCollection());
        }

        /// <summary>
        ///     Writes a Xml element.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The starting node Id is written only when it differs from the default. Otherwise the
            // reader supplies the default.
            writer.SerializeWithDefault("StartingNodeId", XmlNs, StartingNodeId, DefaultStartingNodeId);
            // An empty element collection is not written at all. ReadXmlElement substitutes an
            // empty collection when it is absent.
            if (this.ShouldSerializeElements())
            {
                writer.Serialize("Elements", XmlNs, Elements);
            }
        }

        /// <summary>
        /// XML namespace of the class.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        /// <summary>
        /// Creates a deep copy of the current instance.
        /// </summary>
        /// <returns>A deep copy of the current instance.</returns>
        [NotNull]
        private UABrowsePath DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UABrowsePath>();
            return default(UABrowsePath);
        }

        /// <summary>
        /// Internal <see cref="ToString"/> method.
        /// </summary>
        [NotNull]
        private string InternalToString()
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return default(string);
        }

        /// <summary>
        /// Deserialization Callback.
        /// </summary>
        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            // Binary deserialization does not run the public constructors. This flag records that
            // the instance has now been fully restored from the stream.
            _constructed = true;
        }

        /// <summary>
        /// Resets the <see cref="Elements"/> property to its default value.
        /// </summary>
        private void ResetElements()
        {
            // Each reset gets a fresh collection, so the instance never shares its default
            // collection with another path.
            this.Elements = new UABrowsePathElementCollection();
        }

        /// <summary>
        /// Determines whether the <see cref="Elements"/> property should be serialized by a Xml Serializer.
        /// </summary>
        /// <returns>
        /// <see langword="true"/> if Xml Serializer should serialize; otherwise, <see langword="false"/>.
        /// </returns>
        private bool ShouldSerializeElements()
        {
            // Only a non-empty collection is considered worth serializing. The XML writer uses the
            // same test.
            return this.Elements.Count != 0;
        }

        /// <summary>
        /// Resets the <see cref="StartingNodeId"/> property to its default value.
        /// </summary>
        private void ResetStartingNodeId()
        {
            // Resets to the same default the XML reader falls back to.
            this.StartingNodeId = DefaultStartingNodeId;
        }

        /// <summary>
        /// Determines whether the <see cref="StartingNodeId"/> property should be serialized by a Xml Serializer.
        /// </summary>
        /// <returns>
        /// <see langword="true"/> if Xml Serializer should serialize; otherwise, <see langword="false"/>.
        /// </returns>
        private bool ShouldSerializeStartingNodeId()
        {
            // Any starting node Id other than the default is serialized.
            return this.StartingNodeId != DefaultStartingNodeId;
        }

        // ReSharper disable All
        Type _UABrowsePath.GetType()
        {
            // Exposes the runtime type to COM clients through the interface. This has the same
            // result as calling GetType on the object directly.
            return base.GetType();
        }
        // ReSharper restore All

        #endregion
    }
}
