using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Collections;
using BriviNex.BaseLib.Xml.Extensions;
using ObjectUtilities = BriviNex.BaseLib.Utilities.Internal.ObjectUtilities;

namespace BriviNex.EasyOpc.UA.DataTypeModel
{
    /// <summary>
    /// Defines the OPC-UA Binary data type system parameters.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable]
    [Description("Contains parameters for OPC Binary data type system (in OPC UA).")]
    [Guid("B46A2E02-5D92-4A25-9112-A349FFED4B13")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UAOpcBinaryDtsParameters))]
    [ComVisible(true)]
    [InheritTesters(false)]
    [Instances("BriviNex.EasyOpcFactory.UA.DataTypeModel.UAOpcBinaryDtsParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(UAOpcBinaryDtsParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [DisplayName(@"OPC-UA Binary DTS Parameters")]
    [Designable]
    public sealed class UAOpcBinaryDtsParameters
        : UADataTypeSystemParameters,
            ComTypes._UAOpcBinaryDtsParameters
    {
        /// <summary>
        /// Default implicit import dictionary.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private static readonly StringStringDictionary DefaultImplicitImportDictionaryInstance = new StringStringDictionary
            {
                { "http://opcfoundation.org/BinarySchema/", string.Empty },
                { "http://brivinex.com/OpcUA/Fixup/", string.Empty },
            };

        /// <summary>
        /// Default namespace redirection dictionary.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private static readonly StringStringDictionary DefaultNamespaceRedirectionDictionaryInstance = new StringStringDictionary
            {
                { "http://opcfoundation.org/UA/BuiltInTypes/", "http://opcfoundation.org/UA/2008/02/Types.bsd" },
            };

        /// <summary>
        /// Default type name remapping dictionary.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private static readonly XmlQualifiedName2Dictionary DefaultTypeNameRemappingDictionaryInstance;

        /// <summary>
        /// Default well known location template dictionary.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private static readonly StringStringDictionary DefaultWellKnownLocationTemplateDictionaryInstance = new StringStringDictionary
            {
                { "http://opcfoundation.org/UA/", "net.res://localhost/{assemblyFullName}/{namespace}.Opc.Ua.Types.bsd" },
                { "http://brivinex.com/OpcUA/Fixup/", "net.res://localhost/{assemblyFullName}/{namespace}.FixupTypes.bsd" },
            };

        /// <summary>
        /// Holds the <see cref="AllowDataPastEndOfStream"/> property.
        /// </summary>
        private bool _allowDataPastEndOfStream;

        /// <summary>
        /// Holds the <see cref="OverrideLocationForKnownNamespaces"/> property.
        /// </summary>
        private bool _overrideLocationForKnownNamespaces;

        /// <summary>
        /// Holds the <see cref="ImplicitImportDictionary"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private StringStringDictionary _implicitImportDictionary = new StringStringDictionary();

        /// <summary>
        /// Holds the <see cref="NamespaceRedirectionDictionary"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private StringStringDictionary _namespaceRedirectionDictionary = new StringStringDictionary();

        /// <summary>
        /// Holds the <see cref="TypeNameRemappingDictionary"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private XmlQualifiedName2Dictionary _typeNameRemappingDictionary = new XmlQualifiedName2Dictionary();

        /// <summary>
        /// Holds the <see cref="WellKnownLocationTemplateDictionary"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private StringStringDictionary _wellKnownLocationTemplateDictionary = new StringStringDictionary();

        /// <summary>
        /// Initializes the static data of the <see cref="UAOpcBinaryDtsParameters"/> class.
        /// </summary>
        static UAOpcBinaryDtsParameters()
        {
            var dictionary = new XmlQualifiedName2Dictionary();
            // This cast and the one in DefaultTypeNameRemappingDictionary must stay in step, since
            // both read and write the entries through the same base Dictionary view.
            var baseDictionary = (Dictionary<XmlQualifiedName2, XmlQualifiedName2>)dictionary;
            // Entries are added through the base Dictionary view. Dictionary.Add throws
            // ArgumentException on a duplicate key, so each source name may appear only once here.
            baseDictionary.Add(
                new XmlQualifiedName2("String", "http://opcfoundation.org/BinarySchema/"),
                new XmlQualifiedName2("CharArray", "http://opcfoundation.org/BinarySchema/"));
            baseDictionary.Add(
                new XmlQualifiedName2("ExtensionObject", "http://opcfoundation.org/UA/"),
                new XmlQualifiedName2("ExtensionObject", "http://brivinex.com/OpcUA/Fixup/"));
            baseDictionary.Add(
                new XmlQualifiedName2("QualifiedName", "http://opcfoundation.org/UA/"),
                new XmlQualifiedName2("QualifiedName", "http://brivinex.com/OpcUA/Fixup/"));
            baseDictionary.Add(
                new XmlQualifiedName2("Int32", "http://opcfoundation.org/UA/"),
                new XmlQualifiedName2("Int32", "http://opcfoundation.org/BinarySchema/"));
            // The static instance is only the template. Instances get copies from
            // DefaultTypeNameRemappingDictionary, so changing an instance's dictionary never
            // changes these defaults.
            DefaultTypeNameRemappingDictionaryInstance = dictionary;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAOpcBinaryDtsParameters"/> class.
        /// </summary>
        public UAOpcBinaryDtsParameters()
        {
            // The default constructor fills every property from the defaults: both flags true and
            // each dictionary a fresh copy of its template.
            Reset();
        }

        /// <summary>
        /// Initializes new instance of the <see cref="UAOpcBinaryDtsParameters"/> class.
        /// </summary>
        /// <param name="dataTypeSystemParameters">Source object to copy from.</param>
        public UAOpcBinaryDtsParameters([NotNull] UADataTypeSystemParameters dataTypeSystemParameters)
            : base(Always.PassThroughNonNull(dataTypeSystemParameters, nameof(dataTypeSystemParameters)))
        {
            // The base initializer has already rejected null via PassThroughNonNull. This line
            // repeats the precondition for this constructor.
            Always.RequiresNotNull(dataTypeSystemParameters, nameof(dataTypeSystemParameters));

            // After the base copies its own state from the source, this type's properties are set
            // to the defaults, because the source is not known to be a UAOpcBinaryDtsParameters.
            Reset();
        }

        /// <summary>
        /// Initializes new instance of the <see cref="UAOpcBinaryDtsParameters"/> class.
        /// </summary>
        /// <param name="opcBinaryDtsParameters">Source object to copy from.</param>
        public UAOpcBinaryDtsParameters([NotNull] UAOpcBinaryDtsParameters opcBinaryDtsParameters)
            : base(Always.PassThroughNonNull(opcBinaryDtsParameters, nameof(opcBinaryDtsParameters)))
        {
            // A null source is rejected both here and in the base initializer, before any property
            // is read.
            Always.RequiresNotNull(opcBinaryDtsParameters, nameof(opcBinaryDtsParameters));

            AllowDataPastEndOfStream = opcBinaryDtsParameters.AllowDataPastEndOfStream;
            ImplicitImportDictionary.AddRange(opcBinaryDtsParameters.ImplicitImportDictionary);
            NamespaceRedirectionDictionary.AddRange(opcBinaryDtsParameters.NamespaceRedirectionDictionary);
            OverrideLocationForKnownNamespaces = opcBinaryDtsParameters.OverrideLocationForKnownNamespaces;
            // Each dictionary gets its own instance, filled from the source's entries.
            TypeNameRemappingDictionary.AddRange(opcBinaryDtsParameters.TypeNameRemappingDictionary);
            WellKnownLocationTemplateDictionary.AddRange(opcBinaryDtsParameters.WellKnownLocationTemplateDictionary);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAOpcBinaryDtsParameters"/> class.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors", Justification = "Binary serialization is not supported.")]
        private UAOpcBinaryDtsParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The keys read here must match the names written in GetObjectData exactly. A missing
            // key throws SerializationException.
            AllowDataPastEndOfStream = info.GetBoolean("AllowDataPastEndOfStream");
            ImplicitImportDictionary = info.GetObjectNotNull<StringStringDictionary>("ImplicitImportDictionary");
            NamespaceRedirectionDictionary = info.GetObjectNotNull<StringStringDictionary>("NamespaceRedirectionDictionary");
            OverrideLocationForKnownNamespaces = info.GetBoolean("OverrideLocationForKnownNamespaces");
            // The backing field is assigned directly, whereas the other dictionaries go through
            // their null-rejecting setters.
            _typeNameRemappingDictionary = info.GetObjectNotNull<XmlQualifiedName2Dictionary>("TypeNameRemappingDictionary");
            WellKnownLocationTemplateDictionary = info.GetObjectNotNull<StringStringDictionary>("WellKnownLocationTemplateDictionary");
        }

        /// <summary>
        /// Yields an instance equivalent to a default-constructed object; this instance contains the default parameters.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UAOpcBinaryDtsParameters Default
        {
            // Each read builds a new instance, so callers can modify the result without affecting
            // later reads.
            get { return new UAOpcBinaryDtsParameters(); }
        }

        /// <summary>
        /// Gets a value whether two instances of <see cref="UAOpcBinaryDtsParameters"/> are equal.
        /// </summary>
        /// <param name="first">First instance of <see cref="UAOpcBinaryDtsParameters"/> to compare.</param>
        /// <param name="second">Second instance of <see cref="UAOpcBinaryDtsParameters"/> to compare.</param>
        /// <returns>True of instances are equal, otherwise false.</returns>      
        public static bool operator ==([CanBeNull] UAOpcBinaryDtsParameters first, [CanBeNull] UAOpcBinaryDtsParameters second)
        {
            // Both sides are cast to object so the comparison is by reference and does not call
            // this operator again. Two nulls compare equal here.
            if ((object)first == (object)second)
            {
                return true;
            }

            // Exactly one side is null at this point, so the two are unequal.
            if (((object)first == null) || ((object)second == null))
            {
                return false;
            }

            return first.Equals(second);
        }

        /// <summary>
        /// Gets a value whether two instances of <see cref="UAOpcBinaryDtsParameters"/> are not equal.
        /// </summary>
        /// <param name="first">First instance of <see cref="UAOpcBinaryDtsParameters"/> to compare.</param>
        /// <param name="second">Second instance of <see cref="UAOpcBinaryDtsParameters"/> to compare.</param>
        /// <returns>True of instances are not equal, otherwise false.</returns>     
        public static bool operator !=([CanBeNull] UAOpcBinaryDtsParameters first, [CanBeNull] UAOpcBinaryDtsParameters second)
        {
            return !(first == second);
        }

        /// <summary>
        /// Yields the default implicit import dictionary.
        /// </summary>
        /// <remarks>
        /// Always yields a new constructed instance.
        /// </remarks>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private static StringStringDictionary DefaultImplicitImportDictionary
        {
            get
            {
                // Each read returns a fresh dictionary. Callers may mutate the result without
                // changing the static defaults or other instances.
                var result = new StringStringDictionary();
                foreach (var pair in DefaultImplicitImportDictionaryInstance)
                {
                    result.Add(pair.Key, pair.Value);
                }

                return result;
            }
        }

        /// <summary>
        /// Yields the default namespace redirection dictionary.
        /// </summary>
        /// <remarks>
        /// Always yields a new constructed instance.
        /// </remarks>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private static StringStringDictionary DefaultNamespaceRedirectionDictionary
        {
            get
            {
                var result = new StringStringDictionary();
                foreach (var pair in DefaultNamespaceRedirectionDictionaryInstance)
                {
                    result.Add(pair.Key, pair.Value);
                }

                return result;
            }
        }

        /// <summary>
        /// Yields the default type name remapping dictionary.
        /// </summary>
        /// <remarks>
        /// Always yields a new constructed instance.
        /// </remarks>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private static XmlQualifiedName2Dictionary DefaultTypeNameRemappingDictionary
        {
            get
            {
                var result = new XmlQualifiedName2Dictionary();
                // Each key and value is rebuilt with new XmlQualifiedName2, so the returned
                // dictionary holds no entry objects shared with the static template.
                foreach (var pair in (Dictionary<XmlQualifiedName2, XmlQualifiedName2>)DefaultTypeNameRemappingDictionaryInstance)
                {
                    ((Dictionary<XmlQualifiedName2, XmlQualifiedName2>)result).Add(new XmlQualifiedName2(pair.Key), new XmlQualifiedName2(pair.Value));
                }

                return result;
            }
        }

        /// <summary>
        /// Yields the default well known location template dictionary.
        /// </summary>
        /// <remarks>
        /// Always yields a new constructed instance.
        /// </remarks>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private static StringStringDictionary DefaultWellKnownLocationTemplateDictionary
        {
            get
            {
                var result = new StringStringDictionary();
                foreach (var pair in DefaultWellKnownLocationTemplateDictionaryInstance)
                {
                    result.Add(pair.Key, pair.Value);
                }

                return result;
            }
        }

        /// <summary>
        /// Establishes the class invariant.
        /// </summary>
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        /// <summary>
        /// Determines whether there must be no data left after decoding the extension object body.
        /// </summary>
        [Description("Determines whether there must be no data left after decoding the extension object body.")]
        [DisplayName(@"Allow Data Past End Of Stream")]
        [PropertyBehavior(true)]
        [DefaultValue(true)]
        public bool AllowDataPastEndOfStream
        {
            [Pure]
            get { return _allowDataPastEndOfStream; }
            set { _allowDataPastEndOfStream = value; }
        }

        /// <summary>
        /// Namespaces listed in this dictionary will be assumed imported even if not imported explicitly.
        /// </summary>
        [Description("Namespaces listed in this dictionary will be assumed imported even if not imported explicitly.")]
        [DisplayName(@"Implicit Import Dictionary")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public StringStringDictionary ImplicitImportDictionary
        {
            [Pure]
            get { return _implicitImportDictionary; }
            set
            {
                Always.RequiresAllNotNull(value, nameof(value));
                _implicitImportDictionary = value;
            }
        }

        /// <summary>
        /// References to namespaces that are sources in this dictionary are redirected to specified targets.
        /// </summary>
        [Description("References to namespaces that are sources in this dictionary are redirected to specified targets.")]
        [DisplayName(@"Namespace Redirection Dictionary")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public StringStringDictionary NamespaceRedirectionDictionary
        {
            [Pure]
            get { return _namespaceRedirectionDictionary; }
            set
            {
                Always.RequiresAllNotNull(value, nameof(value));
                _namespaceRedirectionDictionary = value;
            }
        }

        /// <summary>
        /// Determines whether the DTS will use the known data type dictionary location if available.
        /// </summary>
        [Description("Determines whether the DTS will use the known data type dictionary location if available.")]
        [DisplayName(@"Override Location For Known Namespaces")]
        [PropertyBehavior(true)]
        [DefaultValue(true)]
        public bool OverrideLocationForKnownNamespaces
        {
            [Pure]
            get { return _overrideLocationForKnownNamespaces; }
            set { _overrideLocationForKnownNamespaces = value; }
        }

        /// <summary>
        /// Contains type name remappings. The DTS will look for the target type name instead, if the source type name is found in this dictionary.
        /// </summary>
        [Description("Contains type name remappings. The DTS will look for the target type name instead, if the source type name is found in this dictionary.")]
        [DisplayName(@"Type Name Remapping Dictionary")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public XmlQualifiedName2Dictionary TypeNameRemappingDictionary
        {
            [Pure]
            get { return _typeNameRemappingDictionary; }
            set
            {
                Always.RequiresAllNotNull(value, nameof(value));
                _typeNameRemappingDictionary = value;
            }
        }

        /// <summary>
        /// Contains well known locations of data type dictionaries.
        /// </summary>
        [Description("Contains well known locations of data type dictionaries.")]
        [DisplayName(@"Well Known Location Template Dictionary")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public StringStringDictionary WellKnownLocationTemplateDictionary
        {
            [Pure]
            get { return _wellKnownLocationTemplateDictionary; }
            set
            {
                Always.RequiresAllNotNull(value, nameof(value));
                _wellKnownLocationTemplateDictionary = value;
            }
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current instance.
        /// </summary>
        /// <param name="obj">The object to compare with the current instance.</param>
        /// <returns>True if the specified object is equal to the current instance, otherwise false.</returns>
        public override bool Equals(object? obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Comparison requires the exact same runtime type. An instance of another
            // UADataTypeSystemParameters type is never equal to this one.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAOpcBinaryDtsParameters)obj);
        }

        /// <summary>
        /// Determines whether the specified <see cref="UAOpcBinaryDtsParameters"/> is equal to the current instance.
        /// </summary>
        /// <param name="other">The <see cref="UAOpcBinaryDtsParameters"/> to compare with the current instance.</param>
        /// <returns>True if the specified <see cref="UAOpcBinaryDtsParameters"/> is equal to the current instance, otherwise false.</returns>
        public bool Equals([CanBeNull] UAOpcBinaryDtsParameters? other)
        {
            if (other is null)
                return false;
            // Dictionaries are compared by content, so separately built dictionaries with the same
            // entries count as equal.
            return
                base.Equals(other)
                && (other.AllowDataPastEndOfStream == AllowDataPastEndOfStream)
                && IReadOnlyDictionaryExtension.ContentEquals(ImplicitImportDictionary, other.ImplicitImportDictionary)
                && IReadOnlyDictionaryExtension.ContentEquals(NamespaceRedirectionDictionary, other.NamespaceRedirectionDictionary)
                && (other.OverrideLocationForKnownNamespaces == OverrideLocationForKnownNamespaces)
                && IReadOnlyDictionaryExtension.ContentEquals(TypeNameRemappingDictionary, other.TypeNameRemappingDictionary)
                && IReadOnlyDictionaryExtension.ContentEquals(WellKnownLocationTemplateDictionary, other.WellKnownLocationTemplateDictionary);
        }

        /// <summary>
        /// Returns a hash code for the particular instance.
        /// </summary>
        /// <returns>Hash code for the particular instance.</returns>
        public override int GetHashCode()
        {
            // Only base data and AllowDataPastEndOfStream feed the hash. Equal instances compare
            // these same values, so equal objects always get the same hash code.
            return base.GetHashCode()
                ^ AllowDataPastEndOfStream.GetHashCode()
                ;
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            return "UA OPC Binary DTS Parameters";
        }

        // The clone comes from the copy constructor. Every dictionary is freshly filled from this
        // instance's entries.
        public override object Clone()
        {
            return DeepClone();
        }

        // The key names written here are the ones the serialization constructor reads back.
        // Renaming one on either side breaks deserialization.
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // Base data is written first, matching the constructor, which passes info to the base
            // constructor before reading this type's keys.
            base.GetObjectData(info, context);
            info.AddValue("AllowDataPastEndOfStream", AllowDataPastEndOfStream);
            info.AddValue("ImplicitImportDictionary", ImplicitImportDictionary);
            info.AddValue("NamespaceRedirectionDictionary", NamespaceRedirectionDictionary);
            info.AddValue("OverrideLocationForKnownNamespaces", OverrideLocationForKnownNamespaces);
            info.AddValue("TypeNameRemappingDictionary", TypeNameRemappingDictionary);
            info.AddValue("WellKnownLocationTemplateDictionary", WellKnownLocationTemplateDictionary);
        }

        /// <summary>
        /// <para>Represents the entry point for the interface when accessed by a COM client.</para>
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAOpcBinaryDtsParameters.DisplayString
        {
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string ComTypes._UAOpcBinaryDtsParameters.StandardName
        {
            // The value is forwarded to the base COM interface implementation, so both interfaces
            // read and write the same value.
            get { return ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName; }
            set { ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value; }
        }

        Type ComTypes._UAOpcBinaryDtsParameters.GetType()
        {
            return GetType();
        }

        // Elements are read in the exact order WriteXmlElement writes them. The reader is
        // forward-only, so reordering either method breaks round-tripping.
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // A missing element reads as true, which matches Reset and the writer's default of
            // true.
            AllowDataPastEndOfStream = reader.ReadElementContentAsBooleanWithDefault("AllowDataPastEndOfStream", XmlNs, true);
            // If the dictionary element is absent, the property is set to a fresh copy of the
            // defaults instead of keeping whatever value it held before.
            if (reader.IsStartElement("ImplicitImportDictionary", XmlNs))
            {
                ImplicitImportDictionary = reader.DeserializeNotNull<StringStringDictionary>("ImplicitImportDictionary", XmlNs);
            }
            else
            {
                ResetImplicitImportDictionary();
            }

            if (reader.IsStartElement("NamespaceRedirectionDictionary", XmlNs))
            {
                NamespaceRedirectionDictionary = reader.DeserializeNotNull<StringStringDictionary>("NamespaceRedirectionDictionary", XmlNs);
            }
            else
            {
                ResetNamespaceRedirectionDictionary();
            }

            OverrideLocationForKnownNamespaces = reader.ReadElementContentAsBooleanWithDefault("OverrideLocationForKnownNamespaces", XmlNs, true);
            if (reader.IsStartElement("TypeNameRemappingDictionary", XmlNs))
            {
                TypeNameRemappingDictionary = reader.DeserializeNotNull<XmlQualifiedName2Dictionary>("TypeNameRemappingDictionary", XmlNs);
            }
            else
            {
                ResetTypeNameRemappingDictionary();
            }

            if (reader.IsStartElement("WellKnownLocationTemplateDictionary", XmlNs))
            {
                WellKnownLocationTemplateDictionary = reader.DeserializeNotNull<StringStringDictionary>("WellKnownLocationTemplateDictionary", XmlNs);
            }
            else
            {
                ResetWellKnownLocationTemplateDictionary();
            }
        }

        // The element order here is the contract ReadXmlElement depends on: base content,
        // AllowDataPastEndOfStream, ImplicitImportDictionary, NamespaceRedirectionDictionary,
        // OverrideLocationForKnownNamespaces, TypeNameRemappingDictionary, then
        // WellKnownLocationTemplateDictionary.
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Passing true as the default matches the reader, which substitutes true when the
            // element is missing.
            writer.WriteElementStringAsBooleanWithDefault("AllowDataPastEndOfStream", XmlNs, AllowDataPastEndOfStream, true);
            // A dictionary element is written only when this check holds. If it is skipped, the
            // reader restores the default dictionary.
            if (ShouldSerializeImplicitImportDictionary())
            {
                writer.Serialize("ImplicitImportDictionary", XmlNs, ImplicitImportDictionary);
            }

            if (ShouldSerializeNamespaceRedirectionDictionary())
            {
                writer.Serialize("NamespaceRedirectionDictionary", XmlNs, NamespaceRedirectionDictionary);
            }

            writer.WriteElementStringAsBooleanWithDefault("OverrideLocationForKnownNamespaces", XmlNs, OverrideLocationForKnownNamespaces, true);
            if (ShouldSerializeTypeNameRemappingDictionary())
            {
                writer.Serialize("TypeNameRemappingDictionary", XmlNs, TypeNameRemappingDictionary);
            }

            if (ShouldSerializeWellKnownLocationTemplateDictionary())
            {
                writer.Serialize("WellKnownLocationTemplateDictionary", XmlNs, WellKnownLocationTemplateDictionary);
            }
        }

        /// <summary>
        /// Yields the XML namespace of this type.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // The namespace comes from this type's data contract, so reading and writing use the
            // same namespace for every element.
            get { return ObjectUtilities.DataContractStaticNamespace<UAOpcBinaryDtsParameters>(this); }
        }

        [NotNull]
        private UAOpcBinaryDtsParameters DeepClone()
        {
            return new UAOpcBinaryDtsParameters(this);
        }

        /// <summary>
        /// Verifies the object's internal invariant.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        // Every property is set here, so an instance built through Reset holds no leftover values
        // from field initializers.
        private void Reset()
        {
            AllowDataPastEndOfStream = true;
            ImplicitImportDictionary = DefaultImplicitImportDictionary;
            NamespaceRedirectionDictionary = DefaultNamespaceRedirectionDictionary;
            TypeNameRemappingDictionary = DefaultTypeNameRemappingDictionary;
            WellKnownLocationTemplateDictionary = DefaultWellKnownLocationTemplateDictionary;
            OverrideLocationForKnownNamespaces = true;
        }

        // A fresh copy of the defaults is assigned, so the instance never holds the shared static
        // template.
        private void ResetImplicitImportDictionary()
        {
            ImplicitImportDictionary = DefaultImplicitImportDictionary;
        }

        private bool ShouldSerializeImplicitImportDictionary()
        {
            return ImplicitImportDictionary != DefaultImplicitImportDictionaryInstance;
        }

        private void ResetNamespaceRedirectionDictionary()
        {
            NamespaceRedirectionDictionary = DefaultNamespaceRedirectionDictionary;
        }

        private bool ShouldSerializeNamespaceRedirectionDictionary()
        {
            return NamespaceRedirectionDictionary != DefaultNamespaceRedirectionDictionaryInstance;
        }

        private void ResetTypeNameRemappingDictionary()
        {
            TypeNameRemappingDictionary = DefaultTypeNameRemappingDictionary;
        }

        private bool ShouldSerializeTypeNameRemappingDictionary()
        {
            return TypeNameRemappingDictionary != DefaultTypeNameRemappingDictionaryInstance;
        }

        private void ResetWellKnownLocationTemplateDictionary()
        {
            WellKnownLocationTemplateDictionary = DefaultWellKnownLocationTemplateDictionary;
        }

        private bool ShouldSerializeWellKnownLocationTemplateDictionary()
        {
            return WellKnownLocationTemplateDictionary != DefaultWellKnownLocationTemplateDictionaryInstance;
        }
    }
}
