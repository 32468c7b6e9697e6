#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop.Database;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Implementation;

#endregion

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Contains information necessary to identify and connect to an object, such as the object's ProgID.
    /// </summary>
    /// <seealso cref="ResourceDescriptor">ResourceDescriptor Class (BaseLib)</seealso>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._ObjectDescriptor))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
    [CLSCompliant(true)]
    [Guid("9B611326-581A-49BD-AF0C-ADCAD2E16DF5")]
    // Descriptions
    [Description("Contains information necessary to identify and connect to an object, such as the object's ProgID.")]
    // Design time, testability:
    [Designable]
    [Instances("BriviNex.BaseLibFactory.ObjectDescriptorInstances, BriviNex.BaseLibFactory")]
    [Instances(typeof(ObjectDescriptor))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
    // --
    [MembersFrom(typeof(ComTypes._EndpointDescriptor))]
    [TypeConverter(typeof(ObjectDescriptorConverter))]
    public partial class ObjectDescriptor : EndpointDescriptor, ComTypes._ObjectDescriptor
    {
        /// <summary>
        /// The default value of <b>Authority</b> property.
        /// </summary>
        public const string DefaultAuthority = "";

        /// <summary>
        /// The default value of <b>Fragment</b> property.
        /// </summary>
        public const string DefaultFragment = "";

        /// <summary>
        /// The default value of <b>ClsidString</b> property.
        /// </summary>
        public const string DefaultClsidString = ""; // NOTE: The number format of Guid makes GUID.Empty.ToString() unsuitable

        /// <summary>
        /// The default value of <b>Clsid</b> property.
        /// </summary>
        public static Guid DefaultClsid
        {
            // A property rather than a constant because Guid values cannot be const.
            get { return Guid.Empty; }
        }

        /// <summary>
        /// The default value of <b>Host</b> property.
        /// </summary>
        public const string DefaultHost = "";

        /// <summary>
        /// The default value of <b>ObjectId</b> property.
        /// </summary>
        public const string DefaultObjectId = "";

        /// <summary>
        /// The default value for Dcom as Scheme.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Dcom")]
        public const string DcomScheme = "dcom";

        /// <summary>
        /// The default value of <b>Location</b> property.
        /// </summary>
        public const string DefaultLocation = "";

        /// <summary>
        /// The default value of <b>MachineName</b> property.
        /// </summary>
        public const string DefaultMachineName = "";

        /// <summary>
        /// The default value of <b>Password</b> property.
        /// </summary>
        public const string DefaultPassword = "";

        /// <summary>
        /// The default value of <b>Path</b> property.
        /// </summary>
        public const string DefaultPath = "";

        /// <summary>
        /// The default value of <b>PathAndQuery</b> property.
        /// </summary>
        public const string DefaultPathAndQuery = "";

        /// <summary>
        /// The default value of <b>ProgId</b> property.
        /// </summary>
        public const string DefaultProgId = "";

        /// <summary>
        /// The default value of <b>Query</b> property.
        /// </summary>
        public const string DefaultQuery = "";

        /// <summary>
        /// The default value for Dcom as Scheme.
        /// </summary>
        public const string DefaultScheme = "dcom";

        /// <summary>
        /// The default value of <b>ServerClass</b> property.
        /// </summary>
        public const string DefaultServerClass = "";

        /// <summary>
        /// The default value of <b>UrlString</b> property.
        /// </summary>
        public const string DefaultUrlString = "dcom:";

        /// <summary>
        /// The default value of <b>Uri</b> property.
        /// </summary>
        [NotNull]
        public static Uri DefaultUri
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<Uri>();

                // A new Uri is built on each read, so callers may change it without affecting the
                // default.
                return new Uri(DefaultUrlString);
            }
        }

        /// <summary>
        /// The default value of <b>UserInfo</b> property.
        /// </summary>
        public const string DefaultUserInfo = "";

        /// <summary>
        /// The default value of <b>UserName</b> property.
        /// </summary>
        public const string DefaultUserName = "";

        /// <summary>
        /// Gets an empty <see cref="ObjectDescriptor"/> instance.
        /// </summary>
        [NotNull]
        public static ObjectDescriptor Null
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<ObjectDescriptor>();

                // Each read returns a new empty instance; changing it never affects later reads.
                return new ObjectDescriptor();
            }
        }

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDescriptor"/> class.
        /// </summary>
        public ObjectDescriptor()
            : this("", "")
        { }

        /// <overloads>
        /// Initializes a new instance of the <see cref="ObjectDescriptor"/> class.
        /// </overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDescriptor"/> class.
        /// </summary>
        /// <param name="clsid">
        /// CLSID of the object.
        /// </param>
        public ObjectDescriptor(Guid clsid)
            : this("", clsid)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDescriptor"/> class.
        /// </summary>
        /// <param name="comClassRegistration">
        /// Class registration record in the <see cref="BriviNex.BaseLib.ComInterop">COM Database</see>.
        /// </param>
        public ObjectDescriptor([NotNull] ComClassRegistration comClassRegistration)
            : this("", comClassRegistration)
        {
            ContractUtils.RequiresNotNull(comClassRegistration, "comClassRegistration");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDescriptor"/> class.
        /// </summary>
        /// <param name="machineName">
        /// <see cref="MachineName">MachineName</see> of the object.
        /// </param>
        /// <param name="comClassRegistration">
        /// Class registration record in the <see cref="BriviNex.BaseLib.ComInterop">COM Database</see>.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public ObjectDescriptor([NotNull] string machineName,
            [NotNull] ComClassRegistration comClassRegistration)
            : this(machineName, comClassRegistration.ObjectId)
        {
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(comClassRegistration, "comClassRegistration");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDescriptor"/> class.
        /// </summary>
        /// <param name="machineName">
        /// <see cref="MachineName">MachineName</see> of the object.
        /// </param>
        /// <param name="clsid">
        /// CLSID of the object.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ObjectDescriptor([NotNull] string machineName, Guid clsid)
        {
            ContractUtils.RequiresNotNull(machineName, "machineName");
            MachineName = machineName;
            Clsid = clsid;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDescriptor"/> class.
        /// </summary>
        /// <param name="machineName">
        /// <see cref="MachineName">MachineName</see> of the object.
        /// </param>
        /// <param name="objectId">
        /// The object&apos;s ID, i.e. ProgID[/CLSID].
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ObjectDescriptor([NotNull] string machineName, [NotNull] string objectId)
        {
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(objectId, "objectId");
            MachineName = machineName;
            ObjectId = objectId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDescriptor"/> class
        /// with a given descriptor string.
        /// </summary>
        /// <param name="descriptorString">
        /// String that the descriptor should represent.
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ObjectDescriptor([NotNull] string descriptorString)
        : base(descriptorString)
        {
            ContractUtils.RequiresNotNull(descriptorString, "descriptorString");
            SyncSegmentsFromUri();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDescriptor"/> class
        /// with a given descriptor string.
        /// </summary>
        /// <param name="descriptorString">
        /// String that this <b>ObjectDescriptor</b> instance should represent.
        /// </param>
        /// <param name="networkSecurity">
        /// <para>
        /// Network security to use when establishing the connection.
        /// </para>
        /// <para>
        /// When descriptor string contains a user name and a password and the <b>IsEmpty</b> property of
        /// <paramref name="networkSecurity"/> is <c>False</c>,
        /// <see cref="ArgumentException">ArgumentException</see> is thrown.
        /// </para>
        /// </param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ObjectDescriptor([NotNull] string descriptorString, [NotNull] NetworkSecurity networkSecurity)
            : base(descriptorString, networkSecurity)
        {
            ContractUtils.RequiresNotNull(descriptorString, "descriptorString");
            ContractUtils.RequiresNotNull(networkSecurity, "networkSecurity");
            SyncSegmentsFromUri();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDescriptor"/> class
        /// with a given descriptor string.
        /// </summary>
        /// <param name="objectDescriptor">
        /// Descriptor instance this instance should represent.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ObjectDescriptor([NotNull] ObjectDescriptor objectDescriptor)
            : base(objectDescriptor)
        {
            ContractUtils.RequiresNotNull(objectDescriptor, "objectDescriptor");
            Contract.Requires(objectDescriptor.MachineName != null);
            Contract.Requires(objectDescriptor.ServerClass != null);
            SyncSegmentsFromUri();
        }

        #endregion

        #region Construction - Preserved

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectDescriptor"/> instance in conformance with
        /// the SerializerAttribute
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected ObjectDescriptor([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            SyncSegmentsFromUri();
        }

        #endregion

        #region Operators

        public static bool operator ==([CanBeNull] ObjectDescriptor left, [CanBeNull] ObjectDescriptor right)
        {
            // Covers both-null and same-instance; after this, a single null operand means not
            // equal.
            if (ReferenceEquals(left, right))
                return true;

            if (ReferenceEquals(left, null))
                return false;
            if (ReferenceEquals(right, null))
                return false;

            return left.Equals(right);
        }

        public static bool operator !=([CanBeNull] ObjectDescriptor left, [CanBeNull] ObjectDescriptor right)
        {
            return !(left == right);
        }

        //
        // Conversions (from other types to ObjectDescriptor)

        /// <summary>
        /// Converts a COM class registration record to an <see cref="ObjectDescriptor"/> instance.
        /// </summary>
        /// <param name="comClassRegistration">
        /// COM class registration record.
        /// </param>
        [CanBeNull]
        public static implicit operator ObjectDescriptor([CanBeNull] ComClassRegistration comClassRegistration)
        {
            return ObjectDescriptor.FromComClassRegistration(comClassRegistration);
        }

        /// <summary>
        /// Converts a CLSID to an <see cref="ObjectDescriptor"/> instance.
        /// </summary>
        /// <param name="clsid">
        /// GUID of the class.
        /// </param>
        [NotNull]
        public static implicit operator ObjectDescriptor(Guid clsid)
        {
            ContractUtils.EnsuresNotNullResult<ObjectDescriptor>();

            return ObjectDescriptor.FromGuid(clsid);
        }

        /// <summary>
        /// Converts a descriptor string to an <see cref="ObjectDescriptor"/> instance.
        /// </summary>
        /// <param name="descriptorString">
        /// Descriptor string.
        /// </param>
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public static implicit operator ObjectDescriptor([CanBeNull] string descriptorString)
        {
            return ObjectDescriptor.FromString(descriptorString);
        }

        #endregion

        #region Factory

        /// <summary>
        /// Creates a new <see cref="ObjectDescriptor"/> instance from a COM class registration record.
        /// </summary>
        /// <param name="comClassRegistration">
        /// Class registration record in the <see cref="BriviNex.BaseLib.ComInterop">COM Database</see>.
        /// </param>
        [CanBeNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static ObjectDescriptor FromComClassRegistration([CanBeNull] ComClassRegistration comClassRegistration)
        {
            // A null registration gives a null descriptor rather than an empty one, which the
            // implicit conversion passes on.
            return (comClassRegistration != null) ? new ObjectDescriptor(comClassRegistration) : null;
        }

        /// <summary>
        /// Creates a new <see cref="ObjectDescriptor"/> instance from a CLSID.
        /// </summary>
        /// <param name="clsid">
        /// CLSID of the desired object.
        /// </param>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static ObjectDescriptor FromGuid(Guid clsid)
        {
            ContractUtils.EnsuresNotNullResult<ObjectDescriptor>();

            // No machine name means the object is addressed on the local side of the descriptor.
            return new ObjectDescriptor("", clsid);
        }

        /// <summary>
        /// Creates a new <see cref="ObjectDescriptor"/> instance from a descriptor string.
        /// </summary>
        /// <param name="descriptorString">
        /// Descriptor string to convert from.
        /// </param>
        [CanBeNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public static ObjectDescriptor FromString([CanBeNull] string descriptorString)
        {
            // A null string gives null rather than an empty descriptor; "" still builds an
            // instance.
            return (descriptorString != null) ? new ObjectDescriptor(descriptorString) : null;
        }

        #endregion

        #region Parsing

        private static bool TryParseClsidFormOfServerClass([NotNull] string input, out Guid result)
        {
            // NOTE: If input is not legacy server class or if it is empty guid, we set result to Guid.Empty.

            ContractUtils.RequiresNotNull(input, "input");

            // Assume failure
            result = DefaultClsid;

            // A shorter string cannot hold a braced 36-character GUID, so it is treated as a
            // ProgID; result stays Guid.Empty on every failure path.
            if (input.Length < 38) // i.e. "{12345678-90AB-CDEF-1234-567890ABCDEF}".Length
                return false;
            if (input[0] != '{')
                return false;
            // Only the first 38 characters are checked, so "{guid}extra" still parses as a CLSID
            // form and the trailing text is ignored.
            if (input[37] != '}')
                return false;

            // Substring(1, 36) strips the braces; Guid.TryParse sets result to Guid.Empty when it
            // fails, so the default assigned above is kept either way.
            return Guid.TryParse(input.Substring(1, 36), out result);
        }

        [NotNull]
        private static string[] ResolveUriSegments([NotNull] IEnumerable<string> baseSegments, [NotNull] IEnumerable<string> uriSegments)
        {
            ContractUtils.RequiresNotNull(baseSegments, "baseSegments");
            ContractUtils.RequiresNotNull(uriSegments, "uriSegments");
            ContractUtils.EnsuresNotNullResult<string[]>();

            // The base segments are copied so removing ".." entries never alters the caller's
            // sequence.
            var result = new List<string>(baseSegments);

            foreach (string segment in uriSegments)
            {
                if (segment == "..")
                {
                    // A ".." with nothing left to remove would climb above the root, so it is
                    // rejected.
                    if (result.Count == 0)
                        throw new ArgumentException("The path of the object descriptor must be absolute.", "uri");
                    result.RemoveAt(result.Count - 1);
                }
                else
                    result.Add(segment);
            }

            return result.ToArray();
        }

        #endregion

        #region Properties

        [DataMember(Name = "Clsid")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Guid _clsid = DefaultClsid;

        /// <summary>
        /// The CLSID of the object.
        /// </summary>
        [Description("Contains the CLSID of the object.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public Guid Clsid
        {
            get { return _clsid; }
            set
            {
                // While a Clsid update is in progress the nested set is ignored; this counter
                // stops the Clsid and ClsidString updates from re-entering each other endlessly.
                if (_updatingClsid != 0)
                    return;

                // The change handler runs only after the field is stored and only when the value
                // really differs, so setting the same GUID raises no cascade.
                var oldValue = _clsid;
                _clsid = value;
                if (value != oldValue)
                    OnClsidChange(oldValue);
            }
        }

        /// <summary>
        /// Resets the <see cref="Clsid"/> property of this <see cref="ResourceDescriptor"/> to its default value.
        /// </summary>
        private void ResetClsid()
        {
            Clsid = DefaultClsid;
        }

        /// <summary>
        /// Determines if the <see cref="Clsid"/> property of this <see cref="ResourceDescriptor"/>
        /// is set to a a non-default value.
        /// </summary>
        /// <remarks>Use this method to determine if the <b>Clsid</b> property
        /// is set to a value other than its default value.
        /// This property is intended for use by objects that are hosting this component
        /// (such as the Visual Studio .NET Properties window).
        /// If <b>True</b>, the host should display the property in the Properties window
        /// using a visual cue (such as displaying the property name in bold type).</remarks>
        private bool ShouldSerializeClsid()
        {
            return Clsid != DefaultClsid;
        }

        [DataMember(Name = "MachineName")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _machineName = DefaultMachineName;

        /// <summary>
        /// <see cref="String">String</see> part of the complete GUID in the form of "{12345678-...}",
        /// which determines the CLSID of the object.
        /// </summary>
        [Description("Contains the CLSID string of the object.")]
        [DefaultValue(DefaultClsidString)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public string ClsidString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _clsidString;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");

                // Re-entrant sets during a ClsidString update are dropped; see the counters below.
                if (_updatingClsidString != 0)
                    return;

                // Compared ignoring case, so "abc..." and "ABC..." count as the same CLSID string
                // and trigger no update.
                if (string.Equals(value, _clsidString, StringComparison.OrdinalIgnoreCase)) // NOTE: Change from default - newly allow lowercase GUID
                    return;

                _clsidString = value;

                OnClsidChangeFromClsidString();
            }
        }

        /// <summary>
        /// CLSID string.
        /// </summary>
        [DataMember(Name = "ClsidString")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _clsidString = DefaultClsidString;

        /// <summary>
        /// Name of the machine. Determines the computer on which the object is located.
        /// </summary>
        [Description("Name of the machine. Determines the computer on which the object is located.")]
        [DefaultValue(DefaultMachineName)]
        [ValidValues("BriviNex.BaseLibFactory.UriPartValidValues")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [Editor("BriviNex.BaseLib.Design.ComputerNameEditor, BriviNex.BaseLibVSDesign", typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string MachineName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _machineName;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");

                if (_updatingMachineName != 0)
                    return;

                // Unlike the other identifiers, MachineName compares with ordinal case, so
                // changing only the letter case still triggers an update.
                if (value == _machineName)
                    return;

                _machineName = value;
                OnMachineNameChange();
            }
        }

        [DataMember(Name = "ObjectId")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _objectId = DefaultObjectId;

        /// <summary>
        /// Object ID, which determines the object on the server computer, referenced by this descriptor.
        /// </summary>
        [Description("Contains the object ID, i.e. ProgID, {CLSID}, or ProgID/{CLSID}.")]
        [DefaultValue(DefaultObjectId)]
        [ValidValues("BriviNex.BaseLibFactory.UriPartValidValues")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ObjectId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _objectId;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");

                if (_updatingObjectId != 0)
                    return;

                // A value differing only in case is ignored, so the stored casing stays as it was
                // first set.
                if (string.Equals(value, _objectId, StringComparison.OrdinalIgnoreCase)) // Case-insensitive compare
                    return;

                _objectId = value;

                OnObjectIdChange();
            }
        }

        [DataMember(Name = "ProgId")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _progId = DefaultProgId;

        /// <summary>
        /// URI portion of the descriptor representing a string in the form of "FNPLibSrv.FNPLib".
        /// </summary>
        [Description("Contains ProgID of the object.")]
        [DefaultValue(DefaultProgId)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ProgId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _progId;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");

                if (_updatingProgId != 0)
                    return;

                // Case-only changes to the ProgID are ignored and keep the earlier casing.
                if (string.Equals(value, _progId, StringComparison.OrdinalIgnoreCase)) // Case-insensitive compare
                    return;

                _progId = value;

                OnProgIdChange();
            }
        }

        [DataMember(Name = "ServerClass")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _serverClass = DefaultServerClass;

        /// <summary>
        /// URI portion of the descriptor representing a string in the form of either "FNPLibSrv.FNPLib"
        /// or "{12345678-90AB-CDEF-1234-567890ABCDEF}" that is used for purely historical reasons.
        /// </summary>
        [Description("Contains ProgID or {CLSID} of the object.")]
        [DefaultValue(DefaultServerClass)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.UriPartValidValues")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ServerClass
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _serverClass;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");

                if (_updatingServerClass != 0)
                    return;

                // Case-only changes are ignored, so "{ABC...}" and "{abc...}" count as the same
                // server class.
                if (string.Equals(value, _serverClass, StringComparison.OrdinalIgnoreCase)) // Case-insensitive compare
                    return;

                _serverClass = value;

                OnServerClassChange();
            }
        }

        /// <summary>
        /// Determines whether CLSID for the object is given in this descriptor.
        /// </summary>
        [Description("Determines whether CLSID for the object is given in this descriptor.")]
        [Browsable(false)]
        public bool HasClsid
        {
            get { return Clsid != Guid.Empty; }
        }

        /// <summary>
        /// Determines whether ProgID for the object is given in this descriptor.
        /// </summary>
        [Description("Determines whether ProgID for the object is given in this descriptor.")]
        [Browsable(false)]
        public bool HasProgId
        {
            get { return ProgId.Length != 0; }
        }

        /// <summary>
        /// Contains ProgID (if given) or {CLSID} of the object. Setting it sets the <see cref="ServerClass"/>,
        /// which accepts either form.
        /// </summary>
        [Description("Contains ProgID (if given) or {CLSID} of the object.")]
        [DefaultValue("")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [IgnoreDataMember]
        [XmlIgnore]
        public string ServerProgram
        {
            get
            {
                if (HasProgId)
                    return ProgId;
                return (ClsidString.Length != 0) ? "{" + ClsidString + "}" : "";
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                ServerClass = value;
            }
        }

        #endregion

        #region Public Instance Properties

        /// <summary>
        /// An authority part of the resource URI.
        /// </summary>
        [Category("Derived")]
        [Description("An authority part of the resource URI.")]
        [DefaultValue(DefaultAuthority)]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances")]
        [ValidValues(typeof(string))]
        [ValidValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(false)]
        public new string Authority
        {
            get { return base.Authority; }
            set { base.Authority = value; }
        }

        /// <summary>
        /// Determines whether the object descriptor is null.
        /// </summary>
        [Description("Determines whether the object descriptor is null.")]
        [DefaultValue(true)]
        public bool IsNull
        {
            get
            {
                // A descriptor is null only when the URL is the bare scheme ("dcom:") and both
                // ObjectId and MachineName are empty.
                return UrlString == InitialScheme + ":"
                       && ObjectId.IsEmpty() && MachineName.IsEmpty();
            }
        }

        /// <summary>
        /// The fragment portion of the URI.
        /// </summary>
        [Category("URI Builder")]
        [Description("The fragment portion of the URI.")]
        [DefaultValue(DefaultFragment)]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances")]
        [ValidValues(typeof(string))]
        [ValidValue(null)]
        [IgnoreDataMember]
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        public new string Fragment
        {
            get { return base.Fragment; }
            set { base.Fragment = value; }
        }

        /// <summary>
        /// The object's location.
        /// </summary>
        [Description("The object's location.")]
        [DefaultValue(DefaultLocation)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(false)]
        public string Location
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Location is just another name for MachineName; setting either changes both.
                return MachineName;
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                MachineName = value;
            }
        }

        /// <summary>
        /// The user name associated with the user that accesses the URI.
        /// </summary>
        [Category("URI Builder")]
        [Description("The user name associated with the user that accesses the URI.")]
        [DefaultValue(DefaultUserName)]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances")]
        [ValidValues(typeof(string))]
        [ValidValue(null)]
        [IgnoreDataMember]
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        public new string UserName
        {
            get { return base.UserName; }
            set { base.UserName = value; }
        }

        /// <summary>
        /// Gets the UserName and Password properties separated by a colon (:).
        /// </summary>
        [Category("Derived")]
        [Description("Gets the UserName and Password properties separated by a colon (:).")]
        [DefaultValue(DefaultUserInfo)]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances")]
        [ValidValues(typeof(string))]
        [ValidValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(false)]
        public new string UserInfo
        {
            get { return base.UserInfo; }
            set { base.UserInfo = value; }
        }

        /// <summary>
        /// The password associated with the user that accesses the URI.
        /// </summary>
        [Category("URI Builder")]
        [Description("The password associated with the user that accesses the URI.")]
        [DefaultValue(DefaultPassword)]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances")]
        [ValidValues(typeof(string))]
        [ValidValue(null)]
        [IgnoreDataMember]
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        public new string Password
        {
            get { return base.Password; }
            set { base.Password = value; }
        }

        /// <summary>
        /// The path to the resource referenced by the URI.
        /// </summary>
        [Category("URI Builder")]
        [Description("The path to the resource referenced by the URI.")]
        [DefaultValue(DefaultPath)]
        [ValidValues(typeof(string))]
        [ValidValue(null)]
        [IgnoreDataMember]
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        public new string Path
        {
            get { return base.Path; }
            set { base.Path = value; }
        }

        /// <summary>
        /// Gets the concatenated Path and Query properties.
        /// </summary>
        [Category("Derived")]
        [Description("Gets the concatenated Path and Query properties.")]
        [DefaultValue(DefaultPathAndQuery)]
        [ValidValues(typeof(string))]
        [ValidValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(false)]
        public new string PathAndQuery
        {
            get { return base.PathAndQuery; }
            set { base.PathAndQuery = value; }
        }

        /// <summary>
        /// The query information included in the URI.
        /// </summary>
        [Category("URI Builder")]
        [Description("The query information included in the URI.")]
        [DefaultValue(DefaultQuery)]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances")]
        [ValidValues(typeof(string))]
        [ValidValue(null)]
        [IgnoreDataMember]
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        public new string Query
        {
            get { return base.Query; }
            set { base.Query = value; }
        }

        /// <summary>
        /// Host name or IP address of a server.
        /// </summary>
        [Category("URI Builder")]
        [Description("The Domain Name System (DNS) host name or IP address of a server.")]
        [DefaultValue(DefaultHost)]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances")]
        [ValidValues(typeof(string))]
        [ValidValue(null)]
        [Editor("BriviNex.BaseLib.Design.ComputerNameEditor, BriviNex.BaseLibVSDesign", typeof(UITypeEditor))]
        [IgnoreDataMember]
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        public new string Host
        {
            get { return base.Host; }
            set { base.Host = value; }
        }

        /// <summary>
        /// A URL string of the resource.
        /// </summary>
        [Description("A URL string of the resource.")]
        [DefaultValue(DefaultUrlString)]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances")]
        [ValidValues(typeof(string))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public new string UrlString
        {            
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                var result = ((ComTypes._ResourceDescriptor)this).UrlString;
                return result == null ? null : result;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                ((ComTypes._ResourceDescriptor)this).UrlString = value;
            }
        }

        /// <summary>
        /// A short URL string of the resource.
        /// </summary>
        [Description("A short URL string of the resource.")]
        [DefaultValue(DefaultUrlString)]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        public string ShortUrlString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return UriUtilityProxy.ShortenUrlString(UrlString);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Uri">Uri</see> instance for this resource descriptor.
        /// </summary>
        [Category("URI Builder")]
        [Description("Gets or sets the Uri instance for this resource descriptor.")]
        [CanBeNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [IgnoreDataMember]
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [XmlIgnore]
        public new Uri Uri
        {
            get { return base.Url; }
            set { base.Url = value; }
        }

        #endregion

        #region Public Instance Methods

        /// <summary>
        /// Returns a value indicating whether this instance is equal to a specified object.
        /// </summary>
        /// <param name="obj">
        /// An object to compare with this instance.
        /// </param>
        /// <returns>
        /// <c>True</c> if <paramref name="obj"/> has the same value as this instance; otherwise, <c>False</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // The exact type must match, so a subclass instance never equals an ObjectDescriptor
            // even with the same values.
            if (obj == null || GetType() != obj.GetType())
                return false;
            ObjectDescriptor other = (ObjectDescriptor) obj;
            return Equals(other);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// 32-bit hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // Equality is decided by GeneratedEquals while the hash comes from the base type; the
            // two must agree for hashed collections to work.
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns a string that represents the current <see cref="ObjectDescriptor"/>.
        /// </summary>
        /// <returns>
        /// <see cref="String">String</see> representation of the value of the current <see cref="ObjectDescriptor"/> object.
        /// </returns>
        public override string ToString()
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return base.ToString();
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        public override object Clone()
        {
            // Clone goes through the copy constructor, so a clone is a new instance rather than a
            // shared reference.
            return DeepClone();
        }

        #endregion

        #region Public Instance Methods - Serialization

        /// <summary>
        /// Populate a <see cref="SerializationInfo">SerializationInfo</see> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo">SerializationInfo</see> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination (see <see cref="StreamingContext">StreamingContext</see>) for this serialization.
        /// </param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // The base data is written first; the keys below must match the DataMember names so
            // the serialization constructor can read them back.
            base.GetObjectData(info, context);
            info.AddValue("MachineName", _machineName);
            info.AddValue("Clsid", _clsid);
            info.AddValue("ClsidString", _clsidString);
            info.AddValue("ObjectId", _objectId);
            info.AddValue("ProgId", _progId);
            info.AddValue("ServerClass", _serverClass);
        }

        #endregion

        #region Explicitly Implemented Interface Methods

        string ComTypes._ObjectDescriptor.DisplayString
        {
            get { return ToString(); }
        }

        string ComTypes._ObjectDescriptor.UrlString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // The COM view never returns null: a missing base URL string is reported as "".
                var result = base.UrlString;
                return result ?? "";
            }
            set
            {
                ((ComTypes._ResourceDescriptor) this).UrlString = value;
            }
        }

        string ComTypes._ObjectDescriptor.ClsidString
        {
            get { return ClsidString; }
            // COM callers may pass null; it is turned into "" because the managed setter rejects
            // null.
            set { ClsidString = value ?? ""; }
        }

        string ComTypes._ObjectDescriptor.Location
        {
            get { return Location; }
            // Null from COM becomes "" so the not-null requirement of Location holds.
            set { Location = value ?? ""; }
        }

        string ComTypes._ObjectDescriptor.MachineName
        {
            get { return MachineName; }
            // Null from COM becomes "" so the not-null requirement of MachineName holds.
            set { MachineName = value ?? ""; }
        }

        string ComTypes._ObjectDescriptor.ObjectId
        {
            get { return ObjectId; }
            // Null from COM becomes "" so the not-null requirement of ObjectId holds.
            set { ObjectId = value ?? ""; }
        }

        string ComTypes._ObjectDescriptor.ProgId
        {
            get { return ProgId; }
            // Null from COM becomes "" so the not-null requirement of ProgId holds.
            set { ProgId = value ?? ""; }
        }

        string ComTypes._ObjectDescriptor.ServerClass
        {
            get { return ServerClass; }
            // Null from COM becomes "" so the not-null requirement of ServerClass holds.
            set { ServerClass = value ?? ""; }
        }

        Type ComTypes._ObjectDescriptor.GetType()
        {
            return GetType();
        }

        #endregion
        #region Private or Protected Instance Methods
        /// <summary>
        /// Gets the initial value for the <b>Scheme</b> property (and URL string).
        /// </summary>
        /// <returns>
        /// Scheme, e.g. "http".
        /// </returns>
        protected override string InitialScheme
        {
            // This scheme is used for the initial URL string, giving "dcom:" for an empty
            // descriptor.
            get { return DefaultScheme; }
        }

        /// <summary>
        /// Determines whether this instance is equals to another instance.
        /// </summary>
        /// <param name="other">
        /// Object to compare with this instance.
        /// </param>
        /// <returns>
        /// <c>true</c> if this instance is equal to <paramref name="other"/>; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] ObjectDescriptor other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            return ObjectUtility.GeneratedEquals(this,
                other);
        }

        #endregion
        #region Private or Protected Instance Methods - Serialization

        /// <summary>
        /// Reads XML element.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
        }

        /// <summary>
        /// Writes XML element.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
        }
        #endregion
        #region Internal Instance Properties

        /// <summary>
        /// Segments extracted from the existing <see cref="ResourceDescriptor.Path">Path</see> property.
        /// </summary>
        [NotNull]
        private IEnumerable<string> UninterpretedSegments
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IEnumerable<string>>();

                string progId;
                Guid clsid;
                IEnumerable<string> uninterpretedSegments;
                ParseUriSegments(out progId, out clsid, out uninterpretedSegments);

                // Parsing may leave the out value null; an empty array keeps callers free of null
                // checks.
                return uninterpretedSegments ?? new string[0];
            }
        }

        #endregion
        #region Internal Instance Methods

        /// <summary>
        /// Creates a copy of this descriptor. 
        /// </summary>
        [NotNull]
        private ObjectDescriptor DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<ObjectDescriptor>();

            return new ObjectDescriptor(this);
        }

        #endregion
        #region Private Instance Properties

        /// <summary>
        /// The number of concurrent updates of the <see cref="ClsidString"/> property.
        /// </summary>
        private int _updatingClsidString;

        /// <summary>
        /// The number of concurrent updates of the <see cref="Clsid"/> property.
        /// </summary>
        private int _updatingClsid;

        /// <summary>
        /// The number of concurrent updates of the <see cref="ObjectId"/> property.
        /// </summary>
        private int _updatingObjectId;

        /// <summary>
        /// The number of concurrent updates of the <see cref="MachineName"/> property.
        /// </summary>
        private int _updatingMachineName;

        /// <summary>
        /// The number of concurrent updates of the <see cref="ProgId"/> property.
        /// </summary>
        private int _updatingProgId;

        /// <summary>
        /// The number of concurrent updates of the <see cref="ServerClass"/> property.
        /// </summary>
        private int _updatingServerClass;

        #endregion
        #region Private Instance Methods
        // All string fields must stay non-null and all update counters non-negative; every setter
        // above relies on this.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        { 
            Contract.Invariant(_clsidString != null);
            Contract.Invariant(_machineName != null);
            Contract.Invariant(_objectId != null);
            Contract.Invariant(_progId != null);
            // Update counters are nesting depths, so a negative value would mean an unbalanced end
            // of update.
            Contract.Invariant(_serverClass != null);
            Contract.Invariant(_updatingClsid >= 0);
            Contract.Invariant(_updatingClsidString >= 0);
            Contract.Invariant(_updatingMachineName >= 0);
            Contract.Invariant(_updatingObjectId >= 0);
            Contract.Invariant(_updatingProgId >= 0);
            Contract.Invariant(_updatingServerClass >= 0);
        }

        private void OnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
        }

        /// <summary>
        /// Updates the <see cref="Clsid"/> property from the <see cref="ClsidString"/> property.
        /// </summary>
        private void UpdateClsidFromClsidString()
        {
            Guid clsid;
            // An unparsable ClsidString leaves Clsid unchanged rather than resetting it, so the
            // two can differ until a valid string is set.
            if (Guid.TryParse(_clsidString, out clsid))
                Clsid = clsid;
        }

        /// <summary>
        /// Updates the <see cref="ClsidString"/> property from the <see cref="Clsid"/> property.
        /// </summary>
        private void UpdateClsidStringFromClsid()
        {
            // The default CLSID is written as "" so a descriptor with no CLSID round-trips to the
            // same ClsidString as a new instance.
            ClsidString = (_clsid == DefaultClsid) ? "" : _clsid.ToString();
        }

        /// <summary>
        /// Updates the <see cref="ObjectId"/> property from the <see cref="ProgId"/> and <see cref="ClsidString"/> properties.
        /// </summary>
        private void UpdateObjectIdFromSegments()
        {
            var objectId = new List<string>();

            if (!string.IsNullOrEmpty(ProgId))
                objectId.Add(ProgId);

            if (!string.IsNullOrEmpty(ClsidString))
                objectId.Add("{" + ClsidString + "}");

            // Empty parts are skipped, so the result is "ProgId", "{clsid}", "ProgId/{clsid}" or
            // "" with no stray separator.
            ObjectId = string.Join("/", objectId);
        }

        /// <summary>
        /// Updates the <see cref="ResourceDescriptor.Path">Path</see> property from the <see cref="ProgId"/> and <see cref="ClsidString"/> properties.
        /// </summary>
        private void UpdatePathFromSegments()
        {
            var segments = new List<string>();

            if (!string.IsNullOrEmpty(ProgId))
                segments.Add(ProgId);

            if (!string.IsNullOrEmpty(ClsidString))
                segments.Add("{" + ClsidString + "}");

            // Path segments that are neither ProgID nor CLSID are appended after them so
            // rebuilding the path does not drop them.
            segments.AddRange(UninterpretedSegments);

            string path = string.Join("/", segments);
            Path = path;
        }

        /// <summary>
        /// Updates the <see cref="ProgId"/> and <see cref="ClsidString"/> properties from the <see cref="ObjectId"/> property.
        /// </summary>
        private void UpdateSegmentsFromObjectId()
        {
            // Splitting "Lib.App/{guid}" gives two segments; each is unescaped before parsing so
            // percent-encoded characters compare as plain text.
            var objectId = _objectId.Split('/');
            for (int i = 0; i < objectId.Length; i++)
            {
                // Split never yields null elements, so the ?? guard only keeps the call safe if
                // the array source changes.
                objectId[i] = Uri.UnescapeDataString(objectId[i] ?? "");
            }
            string progId;
            Guid clsid;
            IEnumerable<string> uninterpretedSegments;
            ParseSegmentList(objectId, out progId, out clsid, out uninterpretedSegments);

            ProgId = progId;
            // Guid.Empty maps to the empty string rather than the zero GUID text, matching
            // DefaultClsidString.
            ClsidString = (clsid == Guid.Empty) ? "" : clsid.ToString();

            // NOTE: uninterpretedSegments are not used, here.
        }

        /// <summary>
        /// Updates the <see cref="ProgId"/> and <see cref="ClsidString"/> properties from the <see cref="ServerClass"/> property.
        /// </summary>
        private void UpdateSegmentsFromServerClass()
        {
            Guid clsid;
            // Is it server class in the form of "{12345678-90AB-CDEF-1234-567890ABCDEF}"?
            if (TryParseClsidFormOfServerClass(_serverClass, out clsid))
            {
                // Yes -> update the CLSID and clear the ProgID
                ClsidString = (clsid == Guid.Empty) ? "" : clsid.ToString();
                ProgId = "";
            }
            else
            {
                // No -> update the ProgID and clear the CLSID
                ClsidString = "";
                ProgId = _serverClass;
            }
        }

        /// <summary>
        /// Updates the <see cref="MachineName"/>, <see cref="ProgId"/> and <see cref="ClsidString"/> properties from the <see cref="ResourceDescriptor.Uri">Uri</see> property.
        /// </summary>
        private void UpdateSegmentsFromUri()
        {
            var uri = Uri;
            // Only the host component is taken, unescaped; a null Uri clears MachineName instead
            // of leaving the old value.
            MachineName = (uri == null) ? "" : uri.GetComponents(UriComponents.Host, UriFormat.Unescaped);

            // And update segments
            string progId;
            Guid clsid;
            IEnumerable<string> uninterpretedSegments;
            ParseUriSegments(out progId, out clsid, out uninterpretedSegments);

            ProgId = progId;
            ClsidString = (clsid == Guid.Empty) ? "" : clsid.ToString();
        }

        /// <summary>
        /// Updates the <see cref="ServerClass"/> property from the <see cref="ProgId"/> and <see cref="ClsidString"/> properties.
        /// </summary>
        private void UpdateServerClassFromSegments()
        {
            // ProgID wins over CLSID: a descriptor with both yields ServerClass equal to the
            // ProgID alone.
            if (!string.IsNullOrEmpty(ProgId))
                ServerClass = ProgId;
            else if (!string.IsNullOrEmpty(ClsidString))
                ServerClass = "{" + ClsidString + "}";
            else
                ServerClass = "";
        }
        #endregion
        #region Descriptor Serialization Support

        /// <summary>
        /// Resets the <see cref="Uri"/> property of this descriptor to its default value.
        /// </summary>
        private void ResetUri()
        {
            Uri = DefaultUri;
        }

        /// <summary>
        /// Determines if the <see cref="Uri"/> property of this descriptor
        /// is set to a a non-default value.
        /// </summary>
        /// <remarks>Use this method to determine if the <b>Uri</b> property
        /// is set to a value other than its default value.
        /// This property is intended for use by objects that are hosting this component
        /// (such as the Visual Studio .NET Properties window).
        /// If <b>True</b>, the host should display the property in the Properties window
        /// using a visual cue (such as displaying the property name in bold type).</remarks>
        /// <returns> True = the Uri is not the default value.</returns>
        private bool ShouldSerializeUri()
        {
            var uri = Uri;
            // No Uri means nothing to persist.
            if (uri == null)
                return false;
            // Compared as text because a new default Uri instance is built on each read.
            return uri.ToString() != DefaultUri.ToString();
        }

        #endregion
    }
}
