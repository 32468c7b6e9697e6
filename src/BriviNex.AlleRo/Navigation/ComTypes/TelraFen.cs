/*
 * Declares the COM-visible contracts for OPC-UA browse paths: a single path element, an ordered
 * collection of elements, a parser with a matching format exception, and the enums for parse error
 * codes and parsing flags. An internal parser interface is also declared, along with the contract
 * for data-change notification event arguments. A string goes into the parser, whose BasePath,
 * DefaultNamespaceUriString and ParsingFlags settings apply to each call. The parser returns
 * either a UABrowsePath or a UABrowsePathElementCollection whose items are UABrowsePathElement
 * objects. Failure comes back either as a nullable StringParsingError from the Try methods or as a
 * UABrowsePathFormatException whose FormatError holds the same error type.
 */
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.ValueDomains;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.ComponentModel.Internal;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Navigation.ComTypes
{

    /// <summary>
    /// The interface is bound through IUnknown only, so COM clients call it through its vtable. The
    /// fixed Guid is its COM identity, and vtable slots follow declaration order. Changing the
    /// Guid, or reordering, inserting or removing members, therefore breaks clients built against
    /// the existing layout.
    /// </summary>
    [CLSCompliant(false), ComVisible(true), Guid("F78C4C94-2D2D-4DCC-BAFF-68A86AD33627"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), InterfaceKind(ComInterfaceKind.CoClass), MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
    [Description("Represents an element in the OPC-UA browse path.")]
    public interface _UABrowsePathElement
    {

        /// <summary>
        /// Redeclaring object's members puts them into the COM vtable, in this order, ahead of the
        /// browse-path members.
        /// </summary>
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// DispId 0 is the COM default-member identifier, and ImplementedThrough ties this property
        /// to object.ToString.
        /// </summary>
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// The setter is declared with InvalidEnumArgumentException, for values that are not
        /// members of UABrowsePathElementType.
        /// </summary>
        UABrowsePathElementType ElementType { [Description("The type of this OPC-UA browse path element.")] get; [Throws(typeof(InvalidEnumArgumentException))] set; }

        bool IncludeSubtypes { [Description("Determines whether subtypes of the specified reference type should be followed.")] get; set; }

        bool IsConfigured { [Description("Determines whether this browse path element object is configured.")] get; }

        bool IsNull { [Description("Determines whether this browse path element object is null.")] get; }

        bool IsSimple { [Description("Determines whether this browse path element object is simple, i.e. specifies a forward, any hierarchical reference.")] get; }

        bool ReferenceIsInverse { [Description("Determines whether this browse path element should follow an inverse reference.")] get; }

        bool ReferenceTypeImplied { [Description("Determines whether the reference type is implied in this browse path element.")] get; }

        /// <summary>
        /// Null is marked invalid by InvalidValue and declared to raise ArgumentNullException on
        /// set. The getter is annotated non-null, so readers need no null check.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UANodeId ReferenceTypeId { [Description("The type of reference to follow.")] get; [Throws(typeof(ArgumentNullException))] set; }

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UAQualifiedName TargetName { [Description("The browse name of the target node.")] get; [Throws(typeof(ArgumentNullException))] set; }

        /// <summary>
        /// The default namespace URI string may be null. When given, its form is governed by the
        /// UANamespaceUriStringValueDomain value domain, the same domain used by the collection's
        /// Format and by the parser's DefaultNamespaceUriString.
        /// </summary>
        [Description("Formats the browse path element into a string.")]
        [NotNull]
        string Format([CanBeNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString);
    }
}

namespace BriviNex.EasyOpc.UA.Navigation.ComTypes
{

    /// <summary>
    /// This is the element collection as COM sees it. Parameters for items and other collections
    /// are typed object, so members that take them declare ArgumentNullException for null and
    /// InvalidCastException for arguments of another type. The indexer alone is typed with
    /// UABrowsePathElement.
    /// </summary>
    [CLSCompliant(false), ComVisible(true), Guid("3EEAC651-8E16-46E2-A07B-ADE95F8EC36F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), InterfaceKind(ComInterfaceKind.InterfacesAreHierarchical, AllowWiderInputs = true), Collection(typeof(UABrowsePathElement))]
    [Description("A collection of browse path elements.")]
    public interface _UABrowsePathElementCollection
    {

        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// The prefix is counted element by element from the start. For example, if the current
        /// collection is A/B/C and collection2 is A/B/D, the result holds A and B. If the first
        /// elements already differ, the result is an empty collection, still non-null by its
        /// annotation.
        /// </summary>
        [Description("Determines the longest common prefix of the current OPC-UA browse path element collection and a given OPC-UA browse path element collection.")]
        [NotNull, ItemNotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidCastException))]
        UABrowsePathElementCollection CommonPrefix([NotNull] object collection2);

        /// <summary>
        /// This gives the element count of the CommonPrefix result without building a collection.
        /// For A/B/C against A/B/D it is 2, and for collections whose first elements differ it is
        /// 0.
        /// </summary>
        [Description("Determines length of the longest common prefix of the current OPC-UA browse path element collection and a given OPC-UA browse path element collection.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidCastException))]
        int CommonPrefixLength([NotNull] object collection2);

        /// <summary>
        /// This takes the same nullable default namespace URI argument as the element-level Format,
        /// with the same value domain.
        /// </summary>
        [Description("Formats the browse path element into a string.")]
        [NotNull]
        string Format([CanBeNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString);

        /// <summary>
        /// The enumerator is the non-generic IEnumerator, because a generic enumerator cannot be
        /// marshalled to COM as such.
        /// </summary>
        [Description("Returns an enumerator that iterates through a collection.")]
        [NotNull]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Add declares only ArgumentNullException, unlike Contains, IndexOf, Insert and Remove,
        /// which also declare InvalidCastException.
        /// </summary>
        [Description("Adds an object to the end of the collection.")]
        [Throws(typeof(ArgumentNullException))]
        void Add([NotNull] object item);

        [Description("Removes all elements from the collection.")]
        void Clear();

        [Description("Determines whether an element is in the collection.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidCastException))]
        bool Contains([NotNull] object item);

        [Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidCastException))]
        int IndexOf([NotNull] object item);

        /// <summary>
        /// ValueLimits sets the index domain to 0 through Int32.MaxValue. Out-of-range indexes are
        /// declared to raise ArgumentOutOfRangeException, and a null or wrongly typed item is
        /// declared to raise the other two exceptions.
        /// </summary>
        [Description("Inserts an element into the collection at the specified index.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(InvalidCastException))]
        void Insert([ValueLimits(0, Int32.MaxValue)] int index, [NotNull] object item);

        [Description("Removes the first occurrence of a specific object from the collection.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidCastException))]
        bool Remove([NotNull] object item);

        [Description("Removes the element at the specified index of the collection.")]
        void RemoveAt(int index);

        /// <summary>
        /// For example, A/B is a prefix of A/B/C, while A/C and A/B/C/D are not. This is the case
        /// in which CommonPrefixLength(prefix) equals the prefix's own Count.
        /// </summary>
        [Description("Determines whether a given OPC-UA browse path element collection is a prefix of the current browse path element collection.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidCastException))]
        bool IsPrefix([NotNull] object prefix);

        /// <summary>
        /// The result is annotated non-null with non-null items, and failure to convert is declared
        /// as InvalidOperationException rather than a null return.
        /// </summary>
        [Description("Converts the current relative path to a sequence of qualified names.")]
        [NotNull, ItemNotNull]
        [Throws(typeof(InvalidOperationException))]
        UAQualifiedNameCollection ToUAQualifiedNameCollection();

        /// <summary>
        /// Reads and writes go through the UABrowsePathElement type. Assigning null is marked
        /// invalid and declared to raise ArgumentNullException.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UABrowsePathElement this[int index] { [Description("Gets or sets the element at the specified index.")] get; set; }

        int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }

        bool IsSimple { [Description("Determines whether the relative browse path is simple, i.e. consists only of elements that specify a forward, any hierarchical reference.")] get; }
    }
}

namespace BriviNex.EasyOpc.UA.Navigation.Parsing
{

    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.ComponentModel.Internal;
    using BriviNex.BaseLib.Data;
    using BriviNex.EasyOpc.UA.AddressSpace;
    using BriviNex.EasyOpc.UA.ValueDomains;

    /// <summary>
    /// This interface is internal and carries no COM attributes, so it is reachable only inside the
    /// assembly.
    /// </summary>
    internal interface IUARelativeBrowsePathParser
    {
        /// <summary>
        /// The outcome is a nullable IStringParsingError rather than an exception. The value string
        /// must not be null, and the target collection is supplied by the caller, so the method
        /// returns no collection of its own.
        /// </summary>
        [CanBeNull]
        IStringParsingError TryParse(
            [NotNull] string value,
            [CanBeNull, ValueDomain(typeof(UANamespaceUriStringValueDomain))] string defaultNamespaceUriString,
            [NotNull, ItemNotNull] UABrowsePathElementCollection browsePathElementCollection);
    }

    /// <summary>
    /// The numbers are explicit, and because the enum is COM-visible, these values form part of its
    /// outside contract.
    /// </summary>
    [CLSCompliant(true), ComVisible(true), Guid("025A95BA-D788-4894-96BA-E15D2F4C0D91")]
    [Description("Enumeration of possible format error codes in an OPC-UA browse path string.")]
    public enum UABrowsePathFormatErrorCode
    {
        /// <summary>
        /// Zero is the default of any unset field of this enum type, so an uninitialized code reads
        /// as no error.
        /// </summary>
        [Description("No format error in an OPC-UA browse path.")]
        None = 0,
        [Description("The OPC-UA browse path is not relative.")]
        NotRelative = 1,
        [Description("No base path given for a relative OPC-UA browse path.")]
        RelativeWithNoBase = 2,
        /// <summary>
        /// The numbering jumps from 2 to 9 here. New codes need unused values so that existing
        /// numbers keep their meaning for stored or remote callers.
        /// </summary>
        [Description("The reference namespace index in the browse path is unknown.")]
        UnknownReferenceNamespaceIndex = 9,
        [Description("The reference type name in the browse path is unknown.")]
        UnknownReferenceTypeName = 10,
        [Description("The browse name is not qualified, and there is no default namespace.")]
        NoDefaultNamespace = 11,
        [Description("The relative path is empty (contains no elements).")]
        EmptyRelativePath = 12,
        [Description("The character prefixing the reference type is invalid.")]
        InvalidReferenceTypeCharacter = 13,
        [Description("A reference or a modifier was expected.")]
        ReferenceOrModifierExpected = 14,
        /// <summary>
        /// Both "standard or extended" codes sit alongside the ExtendedSyntax parsing flag declared
        /// below.
        /// </summary>
        [Description("A standard or extended reference was expected.")]
        StandardOrExtendedReferenceExpected = 15,
        [Description("A standard or extended target was expected.")]
        StandardOrExtendedTargetExpected = 16,
        [Description("A character ending the reference type was expected.")]
        ReferenceTypeEndCharacterExpected = 17,
        [Description("A character ending an argument was expected.")]
        ArgumentEndCharacterExpected = 18,
        [Description("A browse name was expected.")]
        BrowseNameExpected = 19,
        [Description("The namespace index in the browse name is invalid.")]
        InvalidNamespaceIndex = 20,
        [Description("A namespace delimiter was expected.")]
        NamespaceDelimiterExpected = 21,
        [Description("A name was expected.")]
        NameExpected = 22,
        [Description("An incomplete character escape was encountered.")]
        IncompleteCharacterEscape = 23,
        [Description("The format of namespace index is invalid.")]
        NamespaceIndexFormat = 24,
        [Description("Namespace index overflow.")]
        NamespaceIndexOverflow = 25,
        [Description("Unexpected character in browse path/name.")]
        NameUnexpectedCharacter = 26,
        /// <summary>
        /// This code and ReferenceTypeEndCharacterExpected are separate values, so callers that
        /// switch on codes must handle each one.
        /// </summary>
        [Description("Missing '>' for reference type name in browse path.")]
        ReferenceTypeNameFraming = 27,
        /// <summary>
        /// This member carries a trailing comma, which C# allows and which has no effect on the
        /// value.
        /// </summary>
        [Description("Reference type name is null in browse path.")]
        NoReferenceTypeName = 28,
    }
}

namespace BriviNex.EasyOpc.UA.Navigation.Parsing
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using BriviNex.BaseLib;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Data;
    using BriviNex.EasyOpc.UA.AddressSpace;
    using BriviNex.EasyOpc.UA.ValueDomains;

    /// <summary>
    /// Flags marks the values as bits meant to be combined with bitwise OR. The Editor attribute
    /// names a designer type used to edit the flags in design tools.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Description("The flags for parsing OPC-UA browse paths.")]
    [Guid("B8B14333-2BBC-4C0F-A0D3-73D783C7B19C"), Editor("BriviNex.BaseLib.Forms.Design.FlagsEnumEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"), BriviNex.BaseLib.Annotations.Designable]
    [DisplayName2("OPC-UA Browse Path Parsing Flags")]
    [Flags]
    public enum UABrowsePathParsingFlags
    {
        /// <summary>
        /// A value of None means no bit is set, so a test such as (flags &amp; ExtendedSyntax) != 0
        /// is false for it.
        /// </summary>
        [Description("No OPC-UA browse path parsing flags.")]
        None = 0,
        /// <summary>
        /// This flag occupies bit 0. Any further flag needs a distinct bit such as 0x2 or 0x4 so
        /// that combined values can still be separated by bit tests.
        /// </summary>
        [Description("Use extended syntax.")]
        ExtendedSyntax = 0x00000001,
    }
}

namespace BriviNex.EasyOpc.UA.Navigation.Parsing.ComTypes
{

    /// <summary>
    /// This is the COM view of the format exception. It restates System.Exception's members and
    /// adds ErrorId and FormatError, while MembersFrom points at the shared format-exception
    /// interface.
    /// </summary>
    [CLSCompliant(false), ComVisible(true), Guid("80ED3B9B-F034-49B0-AEFD-039A632D1CEA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), InterfaceKind(ComInterfaceKind.CoClass), MembersFrom(typeof(BriviNex.BaseLib.ComTypes._FormatException2))]
    [Description("Indicates an error in the string form of the OPC-UA browse path.")]
    public interface _UABrowsePathFormatException
    {

        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// This member and the ones below mirror System.Exception properties, so COM clients can
        /// read exception state without .NET reflection.
        /// </summary>
        [CanBeNull]
        string Message { [Description("Gets a message that describes the current exception.")] get; }

        [CanBeNull]
        string StackTrace { [Description("Gets a string representation of the immediate frames on the call stack.")] get; }

        [CanBeNull]
        string HelpLink { [Description("Gets or sets a link to the help file associated with this exception.")] get; set; }

        [CanBeNull]
        string Source { [Description("Gets or sets the name of the application or the object that causes the error.")] get; set; }

        [CanBeNull]
        Exception InnerException { [Description("Gets the Exception instance that caused the current exception.")] get; }

        [CanBeNull]
        System.Reflection.MethodBase TargetSite { [Description("Gets the method that throws the current exception.")] get; }

        [CanBeNull]
        [Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
        Exception GetBaseException();

        /// <summary>
        /// VBScriptCompatible(false) marks this method as not meant for VBScript callers. Its
        /// SerializationInfo parameter is annotated non-null and declared to raise
        /// ArgumentNullException.
        /// </summary>
        [Description("Sets the SerializationInfo with information about the exception.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(System.Runtime.Serialization.SerializationException))]
        [VBScriptCompatible(false)]
        void GetObjectData([NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context);

        /// <summary>
        /// The dictionary itself is annotated non-null, but its elements may be null.
        /// </summary>
        [NotNull, ElementsCanBeNull]
        BriviNex.BaseLib.Collections.ComTypes._Dictionary Data { [Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")] get; }

        int HResult { [Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")] get; }

        [NotNull]
        string ErrorId { [Description("The error Id. Empty string when no error.")] get; }

        /// <summary>
        /// The cause uses the same StringParsingError type that the parser's TryParse and
        /// TryParseRelative return. Exception-based callers and Try-based callers therefore inspect
        /// one error shape.
        /// </summary>
        [NotNull]
        BriviNex.BaseLib.StringParsingError FormatError { [Description("The error cause.")] get; }
    }
}

namespace BriviNex.EasyOpc.UA.Navigation.Parsing.ComTypes
{

    /// <summary>
    /// This is the COM view of the parser. BasePath, DefaultNamespaceUriString and ParsingFlags are
    /// settable state on the parser object rather than arguments, so they should be set before
    /// calling Parse, ParseRelative, TryParse or TryParseRelative. Changing them between calls
    /// changes how later strings are read.
    /// </summary>
    [CLSCompliant(false), ComVisible(true), Guid("7535B40D-25FC-4689-93FC-DA9D3C0654FB"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), InterfaceKind(ComInterfaceKind.CoClass), MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Object2))]
    [Description("A parser for OPC-UA absolute and relative browse paths.")]
    public interface _UABrowsePathParser
    {

        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// The argument may be null, and this member declares no exceptions.
        /// </summary>
        [Description("Determines whether a given browse path string determines an absolute browse path.")]
        bool IsAbsolute([CanBeNull] string value);

        /// <summary>
        /// The result is annotated non-null, and a malformed string is declared to raise
        /// UABrowsePathFormatException. TryParse is the non-throwing counterpart.
        /// </summary>
        [Description("Parses a string containing an absolute browse path, and returns a corresponding browse path object.")]
        [NotNull]
        [Throws(typeof(UABrowsePathFormatException))]
        UABrowsePath Parse([CanBeNull] string value);

        /// <summary>
        /// The result is annotated non-null with non-null elements. TryParseRelative is the
        /// non-throwing counterpart.
        /// </summary>
        [Description("Parses a string containing a relative browse path, and returns a corresponding browse path element collection.")]
        [NotNull, ItemNotNull]
        [Throws(typeof(UABrowsePathFormatException))]
        UABrowsePathElementCollection ParseRelative([CanBeNull] string value);

        /// <summary>
        /// The path comes back through an out parameter typed object, annotated non-null, while the
        /// return value is the nullable StringParsingError.
        /// </summary>
        [Description("Attempts to parse a string containing an absolute browse path.")]
        [CanBeNull]
        BriviNex.BaseLib.StringParsingError TryParse([CanBeNull] string value, [NotNull] out object browsePath);

        /// <summary>
        /// Unlike TryParse, the collection is an ordinary parameter rather than out. The caller
        /// therefore passes an existing collection object, matching the internal parser's TryParse
        /// shape.
        /// </summary>
        [Description("Attempts to parse a string containing a relative browse path.")]
        [CanBeNull]
        BriviNex.BaseLib.StringParsingError TryParseRelative([CanBeNull] string value, [NotNull] object browsePathElementCollection);

        /// <summary>
        /// Null is marked invalid and declared to raise ArgumentNullException. The no-base state is
        /// a null browse path object, not a null reference.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UABrowsePath BasePath { [Description("The base path for relative input paths. A null browse path if none given.")] get; set; }

        /// <summary>
        /// The value may be null and is constrained by the UANamespaceUriStringValueDomain value
        /// domain when set.
        /// </summary>
        [CanBeNull]
        [ValueDomain(typeof(UANamespaceUriStringValueDomain))]
        string DefaultNamespaceUriString { [Description("The namespace URI string to be used with all elements that do not explicitly specify a namespace.")] get; set; }

        /// <summary>
        /// This holds a bit combination of UABrowsePathParsingFlags, so several flags can be set at
        /// once.
        /// </summary>
        UABrowsePathParsingFlags ParsingFlags { [Description("The parsing flags to be used.")] get; set; }
    }
}

namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes {

    /// <summary>
    /// This is the COM view of the arguments passed with a data-change notification. MembersFrom
    /// points at the monitored-item-changed event arguments interface, and the members combine
    /// operation outcome, diagnostics and attribute data.
    /// </summary>
    [CLSCompliant(false), ComVisible(true), Guid("D9986E34-5210-4D35-B972-3AB17C807361"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), InterfaceKind(ComInterfaceKind.CoClass), MembersFrom(typeof(BriviNex.EasyOpc.UA.OperationModel.ComTypes._EasyUAMonitoredItemChangedEventArgs))]
    [Description("Provides data for the EasyUAClient.DataChangeNotification event.")]
    public interface _EasyUADataChangeNotificationEventArgs {

        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// Unlike Clone, which returns object, this member returns the OperationEventArgs type
        /// directly.
        /// </summary>
        [Description("Creates a new object that is a memberwise copy of the current instance.")]
        [NotNull]
        OperationEventArgs MemberwiseClone();

        [Description("Returns a long string representation of the current object.")]
        [NotNull]
        string ToLongString();

        /// <summary>
        /// Null is marked invalid, and the setter is declared to raise ArgumentNullException.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        EasyUAMonitoredItemArguments Arguments { [Description("Holds arguments that were used to subscribe to a monitored item in an OPC-UA server.")] get; [Throws(typeof(ArgumentNullException))] set; }

        /// <summary>
        /// The value may be null. The setter declares ArgumentException rather than
        /// ArgumentNullException, so null is not declared as rejected here.
        /// </summary>
        [CanBeNull]
        UAAttributeData AttributeData { [Description("Attribute data: the value of an attribute, together with status code and timestamps.")] get; [Throws(typeof(ArgumentException))] set; }

        /// <summary>
        /// Both the collection and its items are annotated non-null. Assigning null is marked
        /// invalid, but unlike the Arguments setter, no exception is declared for it.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull, ItemNotNull]
        BriviNex.BaseLib.Collections.Specialized.ExceptionCollection Diagnostics { [Description("Diagnostics information (such as warnings) assembled during the operation.")] get; set; }

        /// <summary>
        /// This gives the number of entries in Diagnostics without enumerating the collection.
        /// </summary>
        int DiagnosticsCount { [Description("Count of diagnostic information elements assembled during the operation.")] get; }

        /// <summary>
        /// This is annotated non-null, so a caller gets a string even when Diagnostics holds no
        /// entries.
        /// </summary>
        [NotNull]
        string DiagnosticsSummary { [Description("Textual summary of diagnostics information, one message per line.")] get; }

        [CanBeNull]
        string ErrorId { [Description("Gets or sets the error ID of the error.")] get; set; }

        [CanBeNull]
        string ErrorMessage { [Description("Gets or sets a message that describes the current exception.")] get; set; }

        /// <summary>
        /// This is annotated non-null, while ErrorMessage itself may be null.
        /// </summary>
        [NotNull]
        string ErrorMessageBrief { [Description("The first line of the error message.")] get; }

        [CanBeNull]
        Exception Exception { [Description("Gets the current exception. Contains null reference when no exception.")] get; set; }

        /// <summary>
        /// The normalized collection and its items are annotated non-null, like Diagnostics.
        /// </summary>
        [NotNull, ItemNotNull]
        NormalizedExceptionCollection NormalizedDiagnostics { [Description("A normalized Diagnostics collection.")] get; }

        /// <summary>
        /// This member is null when there was no error, so a non-null value pairs with a failed
        /// operation.
        /// </summary>
        [CanBeNull]
        BriviNex.BaseLib.NormalizedException NormalizedException { [Description("A normalized Exception object, or null if there was no error.")] get; }

        bool Succeeded { [Description("Gets indication whether the operation has succeeded.")] get; }

        StatusInfo StatusInfo { [Description("Status information corresponding to the contents of the event arguments.")] get; }
    }
}
