using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Navigation.ComTypes;
using BriviNex.EasyOpc.UA.Navigation.Extensions;

namespace BriviNex.EasyOpc.UA.Navigation;

/// <summary>
/// A collection of browse path elements.
/// </summary>
[Designable]
[DisplayName("OPC-UA Browse Path Element Collection")]
[ComDefaultInterface(typeof(_UABrowsePathElementCollection))]
[Guid("C693BD29-7C2B-4A89-86FB-216EBFDDF14D")]
[ClassInterface(ClassInterfaceType.None)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[ComVisible(true)]
[Description("A collection of browse path elements.")]
[Serializable]
public sealed class UABrowsePathElementCollection : Collection<UABrowsePathElement>, _UABrowsePathElementCollection
{
    /// <summary>
    /// Default constructor.
    /// </summary>
    [ThrowsNothing]
    public UABrowsePathElementCollection()
    {
    }

    /// <summary>
    /// Constructor. Initializes the collection to contain a simple relative path given by a collection of qualified
    /// names.
    /// </summary>
    /// <param name="qualifiedNames">
    /// Collection qualified names that specify the path, for which the browse path is initialized.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="qualifiedNames"/> is a <see langword="null"/> reference.
    /// </exception>
    /// <exception cref="NullReferenceException">
    /// The <paramref name="qualifiedNames"/> collection contains an item that is a <see langword="null"/> reference.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public UABrowsePathElementCollection([NotNull, ItemNotNull] IEnumerable<UAQualifiedName> qualifiedNames)
        : base(Always.PassThroughNonNull(qualifiedNames, nameof(qualifiedNames)).Select(UABrowsePathElement.CreateSimple).ToList())
    {
    }

    /// <summary>
    /// Constructor. Initializes the collection to contain the items given.
    /// </summary>
    /// <param name="items">
    /// The items to initialize the collection with.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="items"/> is a <see langword="null"/> reference.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public UABrowsePathElementCollection([NotNull, ItemNotNull] IEnumerable<UABrowsePathElement> items)
        : base(Always.PassThroughNonNull(items, nameof(items)).ToList())
    {
    }

    /// <summary>
    /// Gets an empty collection.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull, ItemNotNull]
    public static UABrowsePathElementCollection Empty
    {
        // Each get returns a new instance because the collection is mutable. A shared instance
        // could be changed by one caller and affect everyone else.
        [ThrowsNothing]
        get { return new UABrowsePathElementCollection(); }
    }

    /// <summary>
    /// Converts a set of qualified names to a relative path consisting only of forward, any hierarchical reference.
    /// </summary>
    [ContractAnnotation("null => null; notnull => notnull"), CanBeNull, ItemNotNull]
    public static implicit operator UABrowsePathElementCollection([CanBeNull, ItemNotNull] UAQualifiedNameCollection qualifiedNames)
    {
        // Null is allowed and passes through as null. A non-null collection with a null item is
        // rejected before any element gets created.
        Always.RequiresNullOrAllNotNull(qualifiedNames, nameof(qualifiedNames));

        return FromUAQualifiedNameCollection(qualifiedNames);
    }

    /// <summary>
    /// Converts a relative path consisting only of forward, any hierarchical reference to a set of qualified names.
    /// </summary>
    /// <exception cref="System.ArgumentException">
    /// The browse path <paramref name="browsePathElements"/> does not represent a simple relative path. Such path
    /// must consist only of elements that specify a forward, any hierarchical reference.
    /// </exception>
    [ContractAnnotation("null => null; notnull => notnull"), ItemNotNull, CanBeNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public static explicit operator UAQualifiedNameCollection(
        [CanBeNull, ItemNotNull] UABrowsePathElementCollection browsePathElements)
    {
        Always.RequiresNullOrAllNotNull(browsePathElements, nameof(browsePathElements));
        // The conversion enforces the same simplicity rule, but it reports a breach as an argument
        // failure, because the collection arrives as the operand.
        Always.Requires(browsePathElements == null || browsePathElements.IsSimple, @"The browse path element collection does not represent a simple relative path. Such path must consist only of elements that specify a forward, any hierarchical reference.");

        // A null operand gives null, as the contract annotation states.
        return browsePathElements?.ToUAQualifiedNameCollection();
    }

    /// <summary>
    /// Returns a new instance that contains the same elements as the given <see cref="UAQualifiedNameCollection"/>.
    /// </summary>
    [ContractAnnotation("null => null; notnull => notnull"), ItemNotNull, CanBeNull]
    [ThrowsNothing]
    public static UABrowsePathElementCollection? FromUAQualifiedNameCollection(
        [CanBeNull, ItemNotNull] IEnumerable<UAQualifiedName>? qualifiedNames)
    {
        // Null maps to null rather than to an empty collection, so callers can tell "no path"
        // apart from "empty path".
        return qualifiedNames != null ? new UABrowsePathElementCollection(qualifiedNames) : null;
    }

    /// <summary>
    /// Determines whether the relative browse path is simple, i.e. consists only of elements that specify a forward,
    /// any hierarchical reference.
    /// </summary>
    [DefaultValue(true)]
    [DisplayName("Is Simple")]
    [Description(@"Determines whether the relative browse path is simple, i.e. consists only of elements that specify a forward, any hierarchical reference.")]
    [ThrowsNothing]
    public bool IsSimple => this.All(element => element.IsSimple);

    /// <summary>
    /// Determines the longest common prefix of the current OPC-UA browse path element collection and a given OPC-UA
    /// browse path element collection.
    /// </summary>
    [Description(@"Determines the longest common prefix of the current OPC-UA browse path element collection and a given OPC-UA browse path element collection.")]
    [MustUseReturnValue, Pure]
    [ItemNotNull, NotNull]
    [Throws(typeof(ArgumentNullException))]
    public IEnumerable<UABrowsePathElement> CommonPrefix(
        [ItemNotNull, NotNull] UABrowsePathElementCollection collection2)
    {
        // This checks the collection and every element in it, not only the reference, so a null
        // element is rejected before any comparison is made.
        Always.RequiresAllNotNull(collection2, nameof(collection2));

        // Both enumerators are disposed when iteration ends. The method is an iterator, so nothing
        // here, including the argument check, runs until the caller starts enumerating.
        using var items1 = this.GetEnumerator();
        using var items2 = collection2.GetEnumerator();
        while (items1.MoveNext())
        {
            // Elements are compared with ==, so the prefix stops at the first pair that the
            // element type's equality operator treats as different. When the second collection
            // runs out first, MoveNext returns false and the prefix ends there as well.
            if (items2.MoveNext() && (items1.Current == items2.Current))
            {
                yield return items1.Current;
            }
            else
            {
                // The method stops at the first mismatch, so a later run of equal elements never
                // counts. For example, [a,b,c] and [a,x,c] give [a].
                yield break;
            }
        }
    }

    /// <summary>
    /// Determines length of the longest common prefix of the current OPC-UA browse path element collection and
    /// a given OPC-UA browse path element collection.
    /// </summary>
    [Description(@"Determines length of the longest common prefix of the current OPC-UA browse path element collection and a given OPC-UA browse path element collection.")]
    [MustUseReturnValue, Pure]
    [Throws(typeof(ArgumentNullException))]
    public int CommonPrefixLength(
        [ItemNotNull, NotNull] UABrowsePathElementCollection collection2)
    {
        Always.RequiresAllNotNull(collection2, nameof(collection2));

        // Count() enumerates the whole lazy prefix, and that is when the comparison runs.
        return CommonPrefix(collection2).Count();
    }

    /// <summary>
    /// Determines whether a given OPC-UA browse path element collection is a prefix of the current browse path
    /// element collection.
    /// </summary>
    /// <param name="prefix">An OPC-UA browse path element collection to be determined as a prefix.</param>
    [Description(@"Determines whether a given OPC-UA browse path element collection is a prefix of the current browse path element collection.")]
    [MustUseReturnValue, Pure]
    [Throws(typeof(ArgumentNullException))]
    public bool IsPrefix(
        [ItemNotNull, NotNull] UABrowsePathElementCollection prefix)
    {
        Always.RequiresAllNotNull(prefix, nameof(prefix));

        // The prefix is matched only when every element of the prefix takes part in the common
        // prefix. For example, [a,b] is a prefix of [a,b,c] (length 2 == Count 2), but [a,b,c] is
        // not a prefix of [a,b]. An empty prefix always matches.
        return this.CommonPrefixLength(prefix) == prefix.Count;
    }

    /// <summary>
    /// Converts the current relative path to a sequence of qualified names.
    /// </summary>
    /// <remarks>
    /// The current browse path element collection must represent a simple relative path. Such path must consist only
    /// of elements that specify a forward, any hierarchical reference.
    /// </remarks>
    [Description(@"Converts the current relative path to a sequence of qualified names.")]
    [Throws(typeof(InvalidOperationException))]
    public UAQualifiedNameCollection ToUAQualifiedNameCollection()
    {
        // Only simple elements carry a target name that is enough on its own to describe the step.
        // A non-simple path throws InvalidOperationException here instead of silently dropping
        // reference information.
        Always.RequiresState(this.IsSimple, @"The browse path element collection does not represent a simple relative path. Such path must consist only of elements that specify a forward, any hierarchical reference.");

        return new UAQualifiedNameCollection(
            this.Select(element => element.TargetName).ToList()!);
    }

    [Throws(typeof(ArgumentNullException))]
    void _UABrowsePathElementCollection.Add(
        [CanBeNull] object? item)
    {
        // COM callers pass untyped objects. Null is rejected explicitly, and a wrong type fails at
        // the cast with InvalidCastException.
        Always.RequiresNotNull(item, nameof(item));

        this.Add((UABrowsePathElement) item);
    }

    [Throws(typeof(ArgumentNullException)), Throws(typeof(InvalidCastException))]
    UABrowsePathElementCollection
        _UABrowsePathElementCollection.CommonPrefix(
        [ItemNotNull, NotNull] object collection2)
    {
        Always.RequiresNotNull(collection2, nameof(collection2));

        // The lazy prefix is materialized into a new collection, because COM clients receive a
        // concrete collection and not a deferred sequence.
        return new UABrowsePathElementCollection(CommonPrefix((UABrowsePathElementCollection) collection2).ToList());
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidCastException))]
    int _UABrowsePathElementCollection.CommonPrefixLength(
        [NotNull] object collection2)
    {
        Always.RequiresNotNull(collection2, nameof(collection2));

        return CommonPrefixLength((UABrowsePathElementCollection) collection2);
    }

    [ThrowsNothing]
    string _UABrowsePathElementCollection.Format(
        [CanBeNull, ValueDomain(typeof(ValueDomains.UANamespaceUriStringValueDomain))] string defaultNamespaceUriString)
    {
        return UABrowsePathElementCollectionExtension.Format(this, defaultNamespaceUriString);
    }

    [Throws(typeof(ArgumentNullException)), Throws(typeof(InvalidCastException))]
    bool _UABrowsePathElementCollection.IsPrefix(
        [ItemNotNull, NotNull] object prefix)
    {
        Always.RequiresNotNull(prefix, nameof(prefix));

        return this.IsPrefix((UABrowsePathElementCollection) prefix);
    }

    [Throws(typeof(ArgumentNullException)), Throws(typeof(InvalidCastException))]
    bool _UABrowsePathElementCollection.Contains(
        [NotNull] object? item)
    {
        Always.RequiresNotNull(item, nameof(item));

        return this.Contains((UABrowsePathElement) item);
    }

    [ThrowsNothing]
    IEnumerator _UABrowsePathElementCollection.GetEnumerator()
    {
        // This exposes the non-generic enumerator that COM enumeration uses.
        return this.GetEnumerator();
    }

    [Throws(typeof(ArgumentNullException)), Throws(typeof(InvalidCastException))]
    int _UABrowsePathElementCollection.IndexOf(
        [NotNull] object? item)
    {
        Always.RequiresNotNull(item, nameof(item));

        return this.IndexOf((UABrowsePathElement) item);
    }

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(InvalidCastException))]
    void _UABrowsePathElementCollection.Insert(
        [ValueLimits(0, int.MaxValue)] int index,
        [NotNull] object? item)
    {
        Always.RequiresNotNull(item, nameof(item));

        this.Insert(index, (UABrowsePathElement) item);
    }

    [Throws(typeof(ArgumentNullException)), Throws(typeof(InvalidCastException))]
    bool _UABrowsePathElementCollection.Remove(
        [NotNull] object? item)
    {
        Always.RequiresNotNull(item, nameof(item));

        return this.Remove((UABrowsePathElement) item);
    }

    Type _UABrowsePathElementCollection.GetType()
    {
        // This forwards to the object's own runtime type, so that COM clients can reach it through
        // this interface.
        return GetType();
    }
}
