namespace BriviNex.BaseLib.Navigation
{
    #region Using directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;  // for Description and others
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Drawing.Design;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Xml;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Browsing;
    using BriviNex.BaseLib.Collections.Generic;
    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.Collections.Specialized;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Navigation.ComTypes;
    using BriviNex.BaseLib.Navigation.Internal;
    using BriviNex.BaseLib.Navigation.Parsing;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Utilities.Internal;
    using BriviNex.BaseLib.Xml;

    #endregion

    /// <summary>
    /// A sequence of strings (browse names) that denotes a path in a tree.
    /// </summary>
    [TypeConverter(typeof(BrowsePathConverter))]
    [Designable]
    [Description("A sequence of strings (browse names) that denotes a path in a tree.")]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._BrowsePath))]
    [Guid("2CFFB6AC-BA6B-4698-AF2F-42DEE677A233")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(BrowsePath))]
    [Instances("BriviNex.BaseLibFactory.Browsing.BrowsePathInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Serializable]
    public sealed partial class BrowsePath : Info, ComTypes._BrowsePath
    {
        #region Public constants

        /// <summary>
        /// String representation of a completely empty (root) path.
        /// </summary>
        public const string DefaultPathString = "/";

        #endregion

        #region Private fields

        // Holds the path's browse names in order from the root, unescaped. The field is declared
        // non-null, so every member here reads it without a null check. An empty collection means
        // the root.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private StringCollection _browseNames;

        #endregion

        #region Construction and destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowsePath"/> class.
        /// <para/>
        /// This is the default constructor, creating an instance that represents the root.
        /// </summary>
        public BrowsePath() : this(Enumerable.Empty<string>())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowsePath"/> class.
        /// </summary>
        /// <param name="browsePath">Browse path to use as a base. May not be <c>null</c>. The created instance contains
        /// a copy of the path.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public BrowsePath([NotNull] BrowsePath browsePath) : this(Always.PassThroughNonNull(browsePath, nameof(browsePath)).BrowseNames)
        {
            // A null source fails here with the argument name reported rather than failing later
            // inside the copy.
            ContractUtils.RequiresNotNull(browsePath, nameof(browsePath));
            // Also rejects a source whose collection is null. This can only come from an instance
            // that was not built by one of the usual constructors.
            Contract.Requires<ArgumentException>(browsePath.BrowseNames != null, "browsePath.BrowseName");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowsePath"/> class from a given base path and a string value representing a relative path.
        /// </summary>
        /// <param name="basePath">Browse path to use as a base. May be <c>null</c>, which means relative to the root.</param>
        /// <param name="value">String representation of a browse path. May not be <c>null</c>. In order to represent
        /// an absolute path-string, the string value's <see cref="M:System.String.Length"/> must be 0 or 1. The Length,
        /// if zero, also produces a root.</param>
        public BrowsePath([CanBeNull] BrowsePath basePath, [NotNull] string value) : this(Parse(basePath, value))
        {
            // This check runs only after Parse in the constructor initializer has returned. A null
            // value is therefore caught by the check inside Parse first.
            ContractUtils.RequiresNotNull(value, nameof(value));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowsePath"/> class from a given string that represents an absolute path.
        /// </summary>
        /// <param name="value">String representation of a browse path. May not be <c>null</c>. In order
        /// to represent an absolute path-string, the string value's <see cref="M:System.String.Length"/>
        /// must be 0 or 1. The Length, if zero, also produces a root.</param>
        public BrowsePath([NotNull] string value) : this(Parse(value))
        {
            // As with the two-argument constructor, Parse in the initializer has already seen the
            // value, so Parse's own null check is the one that fires first.
            ContractUtils.RequiresNotNull(value, nameof(value));
        }

        /// <summary>
        /// Creates a new instance of the <see cref="BrowsePath"/> class by deserializing stored data.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> object containing the serialized data of an object.</param>
        /// <param name="context">A <see cref="StreamingContext"/> object containing the context (source) of the serialized data.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private BrowsePath([NotNull] SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // The base constructor has already consumed the info before this check runs. This
            // check documents the contract rather than guarding the base call.
            ContractUtils.RequiresNotNull(info, nameof(info));
            // GetObjectData stores only the escaped "PathString", so the names are parsed back from it.
            _browseNames = Parse(info.GetString("PathString") ?? DefaultPathString).BrowseNames;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the root browse path instance.
        /// </summary>
        [NotNull]
        public static BrowsePath Root
        {
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get
            {
                // Each access builds a fresh instance. A caller that appends to or assigns the
                // returned root cannot change what later callers of Root get.
                Contract.Ensures(Contract.Result<BrowsePath>() != null);
                return new BrowsePath();
            }
        }

        #endregion

        #region Public operators

        /// <summary>
        /// Creates a new browse path as a sum of an existing browse path and a string.
        /// </summary>
        /// <param name="browsePath">A browse path. May not be <c>null</c>.</param>
        /// <param name="name">Browse name to add. May not be <c>null</c>.</param>
        /// <returns>A new browse path, equivalent to the result of calling the <see cref="M:AppendBrowseName"/> method
        /// and passing <paramref name="name"/> as the single parameter.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static BrowsePath operator +([NotNull] BrowsePath browsePath, [NotNull] string name)
        {
            // The operator does not change the left operand. It delegates to Add, which works on a
            // copy.
            ContractUtils.RequiresNotNull(browsePath, nameof(browsePath));
            // Null and empty names are both rejected, because IsValidBrowseName is false for
            // either.
            Contract.Requires<ArgumentException>(BrowsePath.IsValidBrowseName(name), "Attempt to add an invalid browse name.");

            Contract.Ensures(Contract.Result<BrowsePath>() != null);

            // For example, "/A" + "B" gives a new path whose names are A, B, and the "/A" instance
            // keeps only A.
            return Add(browsePath, name);
        }

        /// <summary>
        /// Determines whether two specified instances of the <see cref="BrowsePath"/> class are equal.
        /// </summary>
        /// <param name="left">First operand. May be <c>null</c>.</param>
        /// <param name="right">Second operand. May be <c>null</c>.</param>
        /// <returns><c>true</c> if <paramref name="left"/> equals <paramref name="right"/>; otherwise, <c>false</c>.</returns>
        [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
        public static bool operator ==([CanBeNull] BrowsePath left, [CanBeNull] BrowsePath right)
        {
            // Uses object.Equals(object, object). Two nulls compare equal and one null compares
            // unequal; only when both are non-null does it reach the override below.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified instances of the <see cref="BrowsePath"/> class are not equal.
        /// </summary>
        /// <param name="left">First operand. May be <c>null</c>.</param>
        /// <param name="right">Second operand. May be <c>null</c>.</param>
        /// <returns><c>true</c> if <paramref name="left"/> does not equal <paramref name="right"/>; otherwise, <c>false</c>.</returns>
        [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
        public static bool operator !=([CanBeNull] BrowsePath left, [CanBeNull] BrowsePath right)
        {
            // Defined as the exact negation of ==, so the two operators can never both be true for
            // the same pair.
            return !Equals(left, right);
        }

        /// <summary>
        /// Creates a new browse path as a sum of an existing browse path and a string.
        /// </summary>
        /// <param name="browsePath">A browse path. May not be <c>null</c>.</param>
        /// <param name="name">Browse name to add. May not be <c>null</c>.</param>
        /// <returns>A new browse path, equivalent to the result of calling the <see cref="M:AppendBrowseName"/> method
        /// and passing <paramref name="name"/> as the single parameter.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static BrowsePath Add([NotNull] BrowsePath browsePath, [NotNull] string name)
        {
            ContractUtils.RequiresNotNull(browsePath, nameof(browsePath));
            Contract.Requires<ArgumentException>(IsValidBrowseName(name), "Attempt to add an invalid browse name.");

            Contract.Ensures(Contract.Result<BrowsePath>() != null);

            // The new name goes onto a copy, so the caller's instance keeps its original names.
            BrowsePath instance = new BrowsePath(browsePath);
            // The name is stored raw (unescaped). Escaping happens only when the path string is
            // produced.
            instance.BrowseNames.Add(name);
            return instance;
        }

        /// <summary>
        /// Performs implicit conversion of a string to a <see cref="BrowsePath"/> object.
        /// </summary>
        /// <param name="value">String representation of browse path. May be <c>null</c>.</param>
        /// <returns>New instance of the <see cref="BrowsePath"/> class. <c>null</c> if <paramref name="value"/> is <c>null</c>.</returns>
        [CanBeNull]
        [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
        public static implicit operator BrowsePath([CanBeNull] string value)
        {
            // Unlike Parse, a null or empty string converts to null here, not to the root. Code
            // that assigns "" to a BrowsePath variable gets null.
            return FromString(value);
        }

        /// <summary>
        /// Escapes a browse name.
        /// </summary>
        /// <param name="browseName">Raw (unescaped) browse name. May not be <c>null</c>.</param>
        /// <returns>Escaped browse name. Always has a non-zero length.
        /// <para/>
        /// For example, escaping "Simulation.Ramp" results in "Simulation\.Ramp".</returns>
        [NotNull]
        [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static string EscapeBrowseName([NotNull] string browseName)
        {
            // The result is built from a path with this single name, so escaping follows exactly
            // the same rules as PathString.
            ContractUtils.RequiresNotNull(browseName, nameof(browseName));
            // An empty name is rejected, which is why the documented result always has a non-zero
            // length.
            Contract.Requires<ArgumentException>(IsValidBrowseName(browseName), Resource1.BrowsePath_EscapeBrowseName_InvalidBrowseName);
            Contract.Ensures(Contract.Result<string>() != null);

            return ToPathString(new BrowsePath(new[] { browseName }));
        }

        /// <summary>
        /// Converts a given enumerable to a new instance of the <see cref="BrowsePath"/> class.
        /// </summary>
        /// <param name="enumerable">An enumerable. May be <c>null</c>.</param>
        /// <returns>New instance of the <see cref="BrowsePath"/> class. <c>null</c> if <paramref name="enumerable"/> is <c>null</c>.</returns>
        [CanBeNull]
        [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static BrowsePath FromEnumerable([CanBeNull] IEnumerable<string> enumerable)
        {
            // A null sequence gives null rather than the root. An empty sequence gives the root.
            return enumerable != null ? new BrowsePath(enumerable) : null;
        }

        /// <summary>
        /// Converts a string to a new instance of the <see cref="BrowsePath"/> class.
        /// </summary>
        /// <param name="value">String representation of browse path. May be <c>null</c> or empty.</param>
        /// <returns>New instance of the <see cref="BrowsePath"/> class. <c>null</c> if <paramref name="value"/>
        /// is <c>null</c> or empty.</returns>
        [CanBeNull]
        [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static BrowsePath FromString([CanBeNull] string value)
        {
            // Both null and "" map to null. Parse("") instead yields the root, so the two entry
            // points differ on empty input.
            return String.IsNullOrEmpty(value) ? null : new BrowsePath(value);
        }

        /// <summary>
        /// Determines whether a given string is valid browse name, a basic constituent of browse path.
        /// </summary>
        /// <param name="browseName">String of raw (unescaped) browse name. May be <c>null</c>.</param>
        /// <returns><c>true</c> if <paramref name="browseName"/> is a valid browse name; otherwise, <c>false</c>.</returns>
        /// <remarks>
        /// At present, this method returns <c>true</c> for any non-<c>null</c> and non-empty string string.
        /// </remarks>
        [ContractAnnotation("null => false")]
        [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static bool IsValidBrowseName([CanBeNull] string browseName)
        {
            // Any non-empty string counts, including ones made only of separators or dots. Those
            // characters are handled by escaping, not by rejection.
            return !String.IsNullOrEmpty(browseName);
        }

        /// <summary>
        /// Converts a string path representation of a browse path to a new instance of the <see cref="BrowsePath"/> class.
        /// </summary>
        /// <param name="value">String representation of browse path. May not be <c>null</c>.
        ///  In order to represent an absolute path-string, the string value's <see cref="M:System.String.Length"/>
        /// must be 0 or 1. The Length, if zero, also produces a root.</param>
        /// <returns>New instance of the <see cref="BrowsePath"/> class.</returns>
        [NotNull]
        [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static BrowsePath Parse([NotNull] string value)
        {
            ContractUtils.RequiresNotNull(value, nameof(value));
            Contract.Ensures(Contract.Result<BrowsePath>() != null);
            // A null base means the value is resolved against the root.
            return Parse(null, value);
        }

        /// <summary>
        /// Converts a string path representation of a browse path - relative to a given base path - to a new instance of the <see cref="BrowsePath"/> class.
        /// </summary>
        /// <param name="basePath">Browse path to use as a base. May be <c>null</c>, which means relative to the root.</param>
        /// <param name="value">String representation of relative browse path. May not be <c>null</c>.
        ///  In order to represent just a base-relative path-string, the string value's <see cref="M:System.String.Length"/>
        /// must be 0. The additional possible Length of 1 allows representing a path that evaluates to a non-strict prefix of the base path.</param>
        /// <returns>New instance of the <see cref="BrowsePath"/> class.</returns>
        [NotNull]
        [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static BrowsePath Parse([CanBeNull] BrowsePath basePath, [NotNull] string value)
        {
            ContractUtils.RequiresNotNull(value, nameof(value));
            Contract.Ensures(Contract.Result<BrowsePath>() != null);
            // The error is returned, not thrown, by TryParse. This method turns it into a format
            // exception carrying the offending value.
            IStringParsingError error;
            BrowsePath browsePath;
            error = TryParse(basePath, value, out browsePath);
            if (error != null)
            {
                // Throws. Control does not reach the return when there is an error.
                BrowsePathParser.CheckFormatError(error, value);
            }

            // Non-null whenever no error was reported, which satisfies the Ensures above.
            return browsePath;
        }

        /// <summary>
        /// Converts a string path representation of a browse path - relative to a given base path - to a new instance of the <see cref="BrowsePath"/> class,
        /// limited to a specified maximum number of levels by which are backward locations allowed.
        /// </summary>
        /// <param name="basePath">Browse path to use as a base. May be <c>null</c>, which means relative to the root.</param>
        /// <param name="value">String representation of relative browse path. May not be <c>null</c>.
        ///  In order to represent just a base-relative path-string, the string value's <see cref="M:System.String.Length"/>
        /// must be 0. The additional possible Length of 1 allows representing a path that evaluates to a non-strict prefix of the base path.</param>
        /// <param name="maximumParentDepth">The maximum number of parent browse names that may be processed before a <c>..</c> limits the path.
        /// Default is 0, which forbids use of <c>..</c>.</param>
        /// <returns>New instance of the <see cref="BrowsePath"/> class.</returns>
        [NotNull]
        [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static BrowsePath Parse([CanBeNull] BrowsePath basePath, [NotNull] string value, int maximumParentDepth)
        {
            ContractUtils.RequiresNotNull(value, nameof(value));
            // Zero is allowed and is the default elsewhere. It forbids any ".." step.
            Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0, nameof(maximumParentDepth));
            Contract.Ensures(Contract.Result<BrowsePath>() != null);
            IStringParsingError error;
            BrowsePath browsePath;
            error = TryParse(basePath, value, maximumParentDepth, out browsePath);
            if (error != null)
            {
                // Throws with the input string, so callers see which text failed.
                BrowsePathParser.CheckFormatError(error, value);
            }
            return browsePath;
        }

        /// <summary>
        /// Attempts to convert a string path representation of a browse path to a new instance of the <see cref="BrowsePath"/> class.
        /// </summary>
        /// <param name="value">String representation of browse path. May not be <c>null</c>.
        ///  In order to represent an absolute path-string, the string value's <see cref="M:System.String.Length"/>
        /// must be 0 or 1. The Length, if zero, also produces a root.</param>
        /// <param name="browsePath">When this method returns, contains a new instance of the <see cref="BrowsePath"/>
        /// class, if the conversion process succeeded; or <c>null</c>, if <paramref name="value"/> is invalid.
        /// </param>
        /// <returns>If successful, <c>null</c>; otherwise, an <see cref="IStringParsingError"/> instance that
        /// describes the problem with the string passed.</returns>
        [CanBeNull]
        [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static IStringParsingError TryParse([NotNull] string value, [CanBeNull] out BrowsePath browsePath)
        {
            ContractUtils.RequiresNotNull(value, nameof(value));
            // Resolved against the root, so a relative string is treated as starting at the root.
            return TryParse(null, value, out browsePath);
        }

        #endregion

        #region Public properties and indexers

        /// <summary>
        /// Gets the collection of browse names that make up this instance of the <see cref="BrowsePath"/> class.
        /// </summary>
        [Description("A sequence of browse names that form the browse path, starting from the root. May be an empty sequence.")]
        [Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public StringCollection BrowseNames
        {
            // Returns the live collection, not a copy. Adding or removing names through it changes
            // this path, its hash code and its equality directly.
            [ContractRuntimeIgnored]
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get => _browseNames;
        }

        /// <summary>
        /// Determines whether the current browse path represents the root, i.e. is empty.
        /// </summary>
        [Category("Classification")]
        [Description("Determines whether the current browse path represents the root, i.e. is empty.")]
        [DefaultValue(true)]
        public bool IsEmpty
        {
            // True only for the root. The designer default of true matches a newly constructed
            // instance.
            [ContractRuntimeIgnored]
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get => Length == 0;
        }

        /// <summary>
        /// Gets or sets string representation of the browse path.
        /// </summary>
        /// <value>The string representation of the browse path.</value>
        /// <returns>The browse path in an escaped string form; always absolute.</returns>
        [Description("The browse path in an escaped string form; always absolute.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(DefaultPathString)]
        [DataMember]
        [PropertyBehavior(false)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string PathString
        {
            // The getter always yields the absolute, escaped form. For a root it yields
            // DefaultPathString, which is also the designer and XML default.
            [ContractRuntimeIgnored]
            [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get
            {
                // Never null, even for the root.
                Contract.Ensures(Contract.Result<string>() != null);
                return ToPathString();
            }
            // The setter parses the whole string before assigning anything.
            set
            {
                // Null is rejected here. The COM setter maps null to "" before it reaches this
                // point.
                ContractUtils.RequiresNotNull(value, nameof(value));
                // Parse throws on malformed text before Assign runs, so a bad value leaves the
                // current names untouched.
                Assign(Parse(value));
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Appends a browse name to the end of the current browse path.
        /// </summary>
        /// <param name="browseName">Browse name to append. Must be a non-<c>null</c>, non-empty string.</param>
        [Description("Appends a browse name to the end of the current browse path.")]
        public void AppendBrowseName([NotNull] string browseName)
        {
            // Only null and empty are refused. The name is added raw, with no parsing, so
            // separators inside it become part of one name.
            Contract.Requires<ArgumentException>(IsValidBrowseName(browseName), Resource1.BrowsePath_AppendBrowseName_InvalidBrowseName);
            // Mutates this instance in place, unlike the + operator and Add.
            _browseNames.Add(browseName);
        }

        /// <summary>
        /// Appends a relative browse path to the end of the current browse path.
        /// </summary>
        /// <param name="more">String representation of relative path to append to the end of the current path.
        /// May not be <c>null</c>; must contain a non-zero Length.</param>
        public void AppendRelative([NotNull] string more)
        {
            ContractUtils.RequiresNotNull(more, nameof(more));
            // A depth of zero means a ".." in the string is refused.
            AppendRelative(more, 0);
        }

        /// <summary>
        /// Appends a relative browse path to the end of the current browse path. Maximum parent depth is also specified.
        /// </summary>
        /// <param name="more">String representation of relative path to append to the end of the current path.
        /// May not be <c>null</c>; must contain a non-zero Length.</param>
        /// <param name="maximumParentDepth">
        /// The maximum number of parent browse names that may be processed before ".." prohibits the operation.</param>
        [Description("Appends a relative browse path to the end of the current browse path. Maximum parent depth is also specified.")]
        public void AppendRelative([NotNull] string more, int maximumParentDepth)
        {
            ContractUtils.RequiresNotNull(more, nameof(more));
            // Negative depths are refused before any parsing happens.
            Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0, nameof(maximumParentDepth));

            IStringParsingError error;
            // All parsing happens first. This instance changes only if no error comes back.
            error = TryAppendRelative(more, maximumParentDepth);
            if (error != null)
            {
                // Throws, so the caller never sees a half-applied append.
                BrowsePathParser.CheckFormatError(error, more);
            }
        }

        /// <summary>
        /// Combines the current browse path with a given (relative) browse path string.
        /// </summary>
        /// <param name="more">String representation of a browse path. May not be <c>null</c>. In order to represent
        /// an absolute path-string, the string value's <see cref="M:System.String.Length"/> must be 0 or 1. The Length, if zero,
        /// also produces a root and effectively clears this instance.</param>
        [Description("Combines the current browse path with a given relative browse path string.")]
        public void Combine([NotNull] string more)
        {
            ContractUtils.RequiresNotNull(more, nameof(more));
            // The result is parsed against this path as the base. Depending on the string, it can
            // be absolute and replace the path entirely.
            IStringParsingError error = TryCombine(more);
            if (error != null)
            {
                // When this throws, TryCombine has already left the instance unchanged.
                BrowsePathParser.CheckFormatError(error, more);
            }
        }

        /// <summary>
        /// Determines the longest common prefix of the current browse path and a given browse path.
        /// </summary>
        /// <param name="path2">Second path.</param>
        /// <returns>An enumerable sequence of browse names.</returns>
        [Description("Determines the longest common prefix of the current browse path and a given browse path.")]
        [NotNull]
        [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
        public IEnumerable<string> CommonPrefix([NotNull] BrowsePath path2)
        {
            // This is an iterator method. These checks, and the null check on path2, run on the
            // first MoveNext, not when the method is called.
            ContractUtils.RequiresNotNull(path2, nameof(path2));
            Contract.Ensures(Contract.Result<IEnumerable<string>>() != null);

            // Both enumerators are disposed even if the caller stops enumerating early.
            using (var enumerator1 = _browseNames.GetEnumerator())
            {
                using (var enumerator2 = path2.BrowseNames.GetEnumerator())
                {
                    // The loop is bounded by the shorter path, because the inner MoveNext fails
                    // once path2 runs out.
                    while (enumerator1.MoveNext())
                    {
                        if (enumerator2.MoveNext())
                        {
                            // Uses string equality, which is ordinal and case-sensitive. For
                            // example, "/A/b" and "/A/B" share only A.
                            if (enumerator1.Current == enumerator2.Current)
                            {
                                // Names are yielded as they match. For "/A/B/C" and "/A/B/X", the
                                // yields are A, then B, and the sequence then stops.
                                yield return enumerator1.Current;
                                // Skips the break so the next pair is compared.
                                continue;
                            }
                        }
                        // Stops at the first mismatch or when path2 is exhausted. Later equal
                        // names are never counted, so "/A/X/C" against "/A/Y/C" yields only A.
                        break;  // from the loop
                    }
                }
            }
        }

        /// <summary>
        /// Determines length of the longest common prefix of the current browse path and a given browse path.
        /// </summary>
        /// <param name="path2">Second path.</param>
        /// <returns>The number of browse names at the start of the both paths that are the same.</returns>
        [Description("Determines length of the longest common prefix of the current browse path and a given browse path.")]
        [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
        public int CommonPrefixLength([NotNull] BrowsePath path2)
        {
            ContractUtils.RequiresNotNull(path2, nameof(path2));

            // Enumerates the lazy prefix in full. For "/A/B/C" against "/A/B" the count is 2, and
            // against the root it is 0.
            return Enumerable.Count(CommonPrefix(path2));
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns><c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.</returns>
        [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
        public override bool Equals(object obj)
        {
            // A null argument is never equal. The == operator handles the both-null case before
            // this is reached.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact runtime type, so an instance never equals an object of another
            // type even if that object holds the same names.
            if (obj.GetType() != GetType()) return false;
            // Casts to reach the private overload, which compares the names in order.
            return Equals((BrowsePath)obj);
        }

        /// <summary>
        /// Serves as a hash function.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
        public override int GetHashCode()
        {
            // The hash is computed from the names, in line with the element-wise Equals. Two paths
            // that are equal therefore hash alike. Because the collection is mutable, a path must
            // not be changed while it is a key in a hash table.
            return _browseNames.HashCodeOfElements();
        }

        /// <summary>
        /// Determines whether a given browse path is a prefix of the current browse path.
        /// </summary>
        /// <param name="prefix">The prefix, a potential shorter browse path.</param>
        /// <returns><c>true</c> if <paramref name="prefix"/> is a (non-strict) prefix of the current path;
        /// otherwise, <c>false</c>. Every path is always a non-strict prefix of itself.</returns>
        [Description("Determines whether a given browse path is a prefix of the current browse path.")]
        [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool IsPrefix([NotNull] BrowsePath prefix)
        {
            ContractUtils.RequiresNotNull(prefix, nameof(prefix));
            // A non-strict test: a path is a prefix of itself, and the root is a prefix of every
            // path. For example, "/A" is a prefix of "/A/B", but "/A/B" is not a prefix of "/A".
            bool result =
                CommonPrefixLength(prefix) == prefix.Length;
            return result;
        }

        /// <summary>
        /// Computes a relative path string that leads from the current browse to a given browse path.
        /// </summary>
        /// <param name="toPath">Target path. May not be <c>null</c>.</param>
        /// <returns>Relative path leading from the base (current) path to given <paramref name="toPath"/>.</returns>
        [NotNull]
        [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
        public string RelativeTo([NotNull] BrowsePath toPath)
        {
            ContractUtils.RequiresNotNull(toPath, nameof(toPath));
            Contract.Ensures(Contract.Result<string>() != null);
            // A depth of zero means that ".." steps count against a limit of nothing.
            return RelativeTo(toPath, 0);
        }

        /// <summary>
        /// Computes a relative path string that leads from the current browse to a given browse path, with specified maximum parent depth.
        /// </summary>
        /// <param name="toPath">Target path. May not be <c>null</c>.</param>
        /// <param name="maximumParentDepth">
        /// The maximum number of parent browse names that may be processed before ".." prohibits the operation.</param>
        /// <returns>Relative path leading from the base (current) path to given <paramref name="toPath"/>.</returns>
        [Description("Computes a relative path string that leads from the current browse to a given browse path, with specified maximum parent depth.")]
        [NotNull]
        [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
        public string RelativeTo([NotNull] BrowsePath toPath, int maximumParentDepth)
        {
            ContractUtils.RequiresNotNull(toPath, nameof(toPath));
            // Negative depths are refused before any work is done.
            Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0, nameof(maximumParentDepth));
            Contract.Ensures(Contract.Result<string>() != null);

            // TryRelativeTo is called on a copy, so whatever it does with its receiver cannot
            // affect this instance.
            BrowsePath selfCopy = DeepClone();
            string relativeString;
            // Any error from TryRelativeTo is discarded. The method returns whatever string
            // TryRelativeTo produced in the out parameter.
            selfCopy.TryRelativeTo(toPath, maximumParentDepth, out relativeString);  // ignore the error
            return relativeString;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [NotNull]
        [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
        public override string ToString()
        {
            // Same text as PathString, so ToString output can be parsed back into an equal path.
            return PathString;
        }

        /// <summary>
        /// Attempts to append a relative browse path string to the current browse path.
        /// </summary>
        /// <param name="more">String representation of relative path to append to the end of the current path.
        /// May not be <c>null</c>; must contain a non-zero Length.</param>
        /// <returns>If successful, <c>null</c>; otherwise, an <see cref="IStringParsingError"/> instance that
        /// describes the problem with the string passed.</returns>
        [CanBeNull]
        public IStringParsingError TryAppendRelative([NotNull] string more)
        {
            ContractUtils.RequiresNotNull(more, nameof(more));
            // The default depth of zero refuses any ".." step.
            return TryAppendRelative(more, 0);
        }

        /// <summary>
        /// Attempts to append a relative browse path string to the current browse path, with specified maximum parent depth.
        /// </summary>
        /// <param name="more">String representation of relative path to append to the end of the current path.
        /// May not be <c>null</c>; must contain a non-zero Length.</param>
        /// <param name="maximumParentDepth">
        /// The maximum number of parent browse names that may be processed before ".." prohibits the operation.</param>
        /// <returns>If successful, <c>null</c>; otherwise, an <see cref="IStringParsingError"/> instance that
        /// describes the problem with the string passed.</returns>
        [CanBeNull]
        [Description("Attempts to append a relative browse path string to the current browse path, with specified maximum parent depth.")]
        public IStringParsingError TryAppendRelative([NotNull] string more, int maximumParentDepth)
        {
            ContractUtils.RequiresNotNull(more, nameof(more));
            Contract.Requires<ArgumentOutOfRangeException>(maximumParentDepth >= 0, nameof(maximumParentDepth));

            BrowsePath browsePath;
            // The result is parsed into a separate instance, with this path as the base. When an
            // error is returned, _browseNames has not been touched.
            IStringParsingError error = TryParse(this, more, maximumParentDepth, out browsePath);
            if (error != null)
                return error;
            // The collection is cleared only after parsing has succeeded. The result's names are
            // then copied in, so this keeps the same collection object as before.
            _browseNames.Clear();
            // Copies from the parsed instance. Callers holding the BrowseNames reference see the
            // new contents.
            _browseNames.AddRange(browsePath._browseNames);
            return null;
        }

        /// <summary>
        /// Attempts to assign an absolute browse path string to the current browse path object.
        /// </summary>
        /// <param name="absolute">String representation of absolute browse path. May not be <c>null</c>.
        ///  In order to represent an absolute path-string, the string value's <see cref="M:System.String.Length"/>
        /// must be 0 or 1. The Length, if zero, also produces a root.</param>
        /// <returns>If successful, <c>null</c>; otherwise, an <see cref="IStringParsingError"/> instance that
        /// describes the problem with the string passed, and the current instance remains unchanged.</returns>
        [CanBeNull]
        [Description("Attempts to assign an absolute browse path string to the current browse path object.")]
        public IStringParsingError TryAssign([NotNull] string absolute)
        {
            ContractUtils.RequiresNotNull(absolute, nameof(absolute));

            BrowsePath browsePath;
            // Parsing is absolute, so the current value plays no part in the result.
            IStringParsingError error = TryParse(absolute, out browsePath);
            if (error != null)
                return error;
            // Reached only when parsing succeeded, which keeps the documented rule that a failed
            // attempt leaves the instance unchanged.
            Assign(browsePath);
            return null;
        }

        /// <summary>
        /// Attempts to combine the current browse path with a given relative browse path string.
        /// </summary>
        /// <param name="more">String representation of a browse path. May not be <c>null</c>. In order to represent
        /// a relative path-string, the string value's <see cref="M:System.String.Length"/> must be 0. An additional possible
        /// Length of 1 allows representing a path that evaluates to a non-strict prefix of the base path.</param>
        /// <returns>If successful, <c>null</c>; otherwise, an <see cref="IStringParsingError"/> instance that
        /// describes the problem with the string passed, and the current instance remains unchanged.</returns>
        [CanBeNull]
        [Description("Attempts to combine the current browse path with a given relative browse path string.")]
        public IStringParsingError TryCombine([NotNull] string more)
        {
            ContractUtils.RequiresNotNull(more, nameof(more));

            BrowsePath browsePath;
            // This path is the base for the parse, but the parse writes into a new instance, so a
            // failed parse changes nothing here.
            IStringParsingError error = TryParse(this, more, out browsePath);
            if (error != null)
                return error;
            // The whole parsed path replaces the current value. It is not appended to it.
            Assign(browsePath);
            return null;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            // Returns a separate path. Changing the clone's names does not change this instance.
            return DeepClone();
        }

        /// <summary>
        /// When implemented in a derived class, populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The check runs without contract rewriting, so it stays active in every build.
            NoContract.RequiresNotNull(info, nameof(info));
            // The base data is written first and this type's entry after it. Only the escaped
            // PathString is stored, not the collection itself.
            base.GetObjectData(info, context);
            // The key "PathString" is what deserialization looks for. Renaming it breaks data
            // written before the rename.
            info.AddValue("PathString", PathString);
        }

        // COM clients get the same text as ToString and PathString.
        string ComTypes._BrowsePath.DisplayString => ToString();

        // The number of browse names; the root has length 0.
        int ComTypes._BrowsePath.Length => _browseNames.Count;

        void ComTypes._BrowsePath.AppendBrowseName(string browseName)
        {
            // COM may pass null. It is mapped to "", which IsValidBrowseName rejects, so the
            // caller gets an ArgumentException rather than a null-argument failure.
            AppendBrowseName(browseName ?? "");
        }

        void ComTypes._BrowsePath.AppendRelative(string more, int maximumParentDepth)
        {
            // Null from COM becomes "", so it goes through the normal parse and error path instead
            // of the null check.
            AppendRelative(more ?? "", maximumParentDepth);
        }

        void ComTypes._BrowsePath.Combine(string more)
        {
            // Null from COM becomes "". The Combine documentation describes zero length as
            // producing the root.
            Combine(more ?? "");
        }

        // The result is copied into a new StringCollection, because COM cannot consume the lazy
        // iterator directly.
        [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
        StringCollection ComTypes._BrowsePath.CommonPrefix(object path2)
        {
            // The cast throws InvalidCastException for any object that is not a BrowsePath. A null
            // argument passes the cast and is rejected by CommonPrefix's null check.
            return new StringCollection(CommonPrefix((BrowsePath)path2).ToList());
        }

        int ComTypes._BrowsePath.CommonPrefixLength(object path2)
        {
            // As with CommonPrefix, a foreign object fails the cast and null fails the argument
            // check.
            return CommonPrefixLength((BrowsePath)path2);
        }

        bool ComTypes._BrowsePath.IsPrefix(object prefix)
        {
            // Non-BrowsePath objects from COM fail the cast before any comparison is made.
            return IsPrefix((BrowsePath)prefix);
        }

        string ComTypes._BrowsePath.PathString
        {
            get => PathString;
            // Null from COM becomes "". It then goes through Parse rather than the setter's null
            // rejection.
            set => PathString = value ?? "";
        }

        string ComTypes._BrowsePath.RelativeTo(object toPath, int maximumParentDepth)
        {
            // The cast has the same limits as the other COM members that take object.
            return RelativeTo((BrowsePath)toPath, maximumParentDepth);
        }

        [Description("Attempts to append a relative browse path string to the current browse path, with specified maximum parent depth.")]
        StringParsingError ComTypes._BrowsePath.TryAppendRelative(string more, int maximumParentDepth)
        {
            // The interface exposes the concrete error class. A successful call returns null, and
            // null survives the cast.
            return (StringParsingError)TryAppendRelative(more ?? "", maximumParentDepth);
        }

        [Description("Attempts to assign an absolute browse path string to the current browse path object.")]
        StringParsingError ComTypes._BrowsePath.TryAssign(string absolute)
        {
            // Null from COM becomes "", and the call then follows TryAssign's usual parse rules.
            return (StringParsingError)TryAssign(absolute ?? "");
        }

        [Description("Attempts to combine the current browse path with a given relative browse path string.")]
        StringParsingError ComTypes._BrowsePath.TryCombine(string more)
        {
            // A null result, meaning success, stays null through the cast.
            return (StringParsingError)TryCombine(more ?? "");
        }

        bool ComTypes._BrowsePath.TryRelativeTo(object toPath, int maximumParentDepth, out string relativeResult)
        {
            // The cast has the same limits as the other COM members that take object.
            return TryRelativeTo((BrowsePath)toPath, maximumParentDepth, out relativeResult);
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Reads the XML data from the element that represents this instance.
        /// </summary>
        /// <param name="reader">The reader.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The check runs without contract rewriting, so it is present in all builds.
            NoContract.RequiresNotNull(reader, nameof(reader));

            // The base element is read before PathString, in the same order that WriteXmlElement
            // writes them. Swapping either side breaks round-tripping.
            base.ReadXmlElement(reader);

            // A missing PathString element falls back to DefaultPathString, so XML written for a
            // root can omit it and still read back as the root. This goes through the setter, so a
            // malformed string throws.
            PathString = reader.ReadElementContentAsStringWithDefault("PathString", XmlNs, BrowsePath.DefaultPathString);
        }

        /// <summary>
        /// Writes the XML data that represent this instance to the element.
        /// </summary>
        /// <param name="writer">The writer.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);

            // The default is passed to the writer as well as the reader, so the two sides agree on
            // what a missing element means.
            writer.WriteElementStringWithDefault("PathString", XmlNs, PathString, BrowsePath.DefaultPathString);
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Returns a new browse path instance that is a deep clone (copy) of this instance.
        /// </summary>
        /// <returns>A deep clone (copy) of this instance.</returns>
        [NotNull]
        internal BrowsePath DeepClone()
        {
            // Returns a new instance, never this one.
            Contract.Ensures(Contract.Result<BrowsePath>() != null);
            return new BrowsePath(this);
        }

        #endregion

        #region Private properties

        /// <summary>
        /// Gets the XML namespace used for (de)serialization.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);
                // The namespace comes from this object, so reading and writing always use the same
                // one.
                return ObjectUtilities.DataContractStaticNamespace(this);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Determines whether a given browse path is equal to the current browse path.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns><c>true</c> if both paths consist of the same browse names; otherwise, <c>false</c>.</returns>
        [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool Equals([NotNull] BrowsePath other)
        {
            // Only called after the public Equals has ruled out null, so this check should never
            // fail.
            ContractUtils.RequiresNotNull(other, nameof(other));
            // Compares the names in order with string equality, so "/A/B" and "/B/A" are not
            // equal.
            bool result =
                other._browseNames.SequenceEqual(_browseNames);
            return result;
        }

        private bool ShouldSerializeBrowseNames()
        {
            // Reports false for the root, so an empty collection is left out when serializing.
            return _browseNames.Count != 0;
        }

        Type ComTypes._BrowsePath.GetType()
        {
            // Gives COM clients the runtime type.
            return GetType();
        }

        #endregion
    }
}
