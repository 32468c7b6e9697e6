/*
 * Keeps TokenInfo items in a keyed collection whose key for each item is its
 * TokenProfileUriString, so items can be looked up, tested and removed by that string. Equality
 * compares contents through ContentEquals and the hash is built from the elements, so two separate
 * collections can compare equal under Equals and ==. Clone produces a new collection through the
 * copy constructor. The explicit _TokenInfoCollection members form the COM-visible surface: they
 * take object items and cast them to TokenInfo, and they turn a null key into an empty string
 * before delegating to the typed members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IdentityModel.Subject.ComTypes;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IdentityModel.Subject
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// A collection of token infos (<see cref="TokenInfo"/>), keyed by their token profiles.
/// </summary>
/// <threadsafety static="true" instance="false"/>
/// <seealso cref="T:KeyedCollection2{string,TokenInfo}" />
/// <seealso cref="T:ICloneable" />
////////////////////////////////////////////////////////////////////////////////////////////////////

[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=" + VersionInformation.Value + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=" + VersionInformation.Value + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=" + VersionInformation.Value + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=" + VersionInformation.Value + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Guid("476FCFE9-25B5-4BB9-A4D7-FDF25DC2C710")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_TokenInfoCollection))]
[ComVisible(true)]
[CLSCompliant(true)]
[Serializable]
[Description("A collection of token infos (TokenInfo), keyed by their token profiles.")]
[DisplayName("Token Info Collection")]
[Designable]
[Instances("BriviNex.BaseLibFactory.IdentityModel.TokenInfoCollectionInstances, BriviNex.BaseLibFactory, Version=" + VersionInformation.Value + ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class TokenInfoCollection : KeyedCollection2<string, TokenInfo>, _TokenInfoCollection, ICloneable
{
    // Constructors and destructors

    public TokenInfoCollection() { }

    /// <summary>
    /// Copy constructor used by DeepClone; the source collection goes through
    /// Always.PassThroughAllNonNull, and that call's return value seeds the base collection.
    /// </summary>
    public TokenInfoCollection([ItemNotNull] [NotNull] TokenInfoCollection tokenInfoCollection) :
        base(Always.PassThroughAllNonNull(tokenInfoCollection, nameof(tokenInfoCollection))) { }

    /// <summary>
    /// Builds the collection from a read-only list; the list goes through
    /// Always.PassThroughAllNonNull before the base constructor receives it.
    /// </summary>
    public TokenInfoCollection([ItemNotNull] [NotNull] IReadOnlyList<TokenInfo> list) :
        base(Always.PassThroughAllNonNull(list, nameof(list))) { }

    // Public operators

    public static bool operator ==([CanBeNull][ItemNotNull] TokenInfoCollection? left, [CanBeNull][ItemNotNull] TokenInfoCollection? right)
    {
        // Both operands are checked by Always.RequiresNullOrAllNotNull before comparing; the
        // parameters are marked as allowed to be null.
        Always.RequiresNullOrAllNotNull(left, nameof(left));
        Always.RequiresNullOrAllNotNull(right, nameof(right));

        // The static object.Equals returns true for the same reference or for two nulls, and false
        // when only one side is null. Otherwise it calls the Equals override below, so the
        // contents decide.
        return Equals(left, right);
    }

    public static bool operator !=([CanBeNull][ItemNotNull] TokenInfoCollection? left, [CanBeNull][ItemNotNull] TokenInfoCollection? right)
    {
        Always.RequiresNullOrAllNotNull(left, nameof(left));
        Always.RequiresNullOrAllNotNull(right, nameof(right));

        // Negates the same object.Equals path that == uses, so the two operators give opposite
        // answers for the same operands.
        return !Equals(left, right);
    }

    //

    // Public properties

    [CanBeNull]
    [ItemNotNull]
    [XmlIgnore]
    [DisplayName("Keys")]
    [Description("A collection of token profiles that are keys to the token infos in the dictionary.")]
    [DefaultValue(null)]
    public ICollection<string>? Keys => Dictionary?.Keys;

    //

    // Public methods

    public override bool Equals([CanBeNull] object? obj)
    {
        // Comparing runtime types rejects null and any object that is not exactly a
        // TokenInfoCollection, so the cast below cannot fail.
        if ((obj == null) || (GetType() != obj.GetType()))
            return false;

        var other = (TokenInfoCollection)obj;
        // Content equality through ContentEquals, not reference equality; GetHashCode below is
        // likewise built from the elements.
        return this.ContentEquals(other);
    }

    public override int GetHashCode()
    {
        return this.HashCodeOfElements(false);
    }

    public override string ToString()
    {
        // The text is "Token infos: " followed by the ToStringWithCount output, formatted with the
        // current culture and the FirstElement parameters.
        return "Token infos: " + this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
    }

    //

    // ICloneable implementation

    public object Clone()
    {
        // Cloning goes through DeepClone, so the result is a new TokenInfoCollection instance and
        // never this one.
        return DeepClone();
    }

    //

    // _TokenInfoCollection interface implementation

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    _TokenInfo _TokenInfoCollection.this[string key]
    {
        // A null key from a COM caller is replaced with an empty string, which is then looked up
        // like any other key.
        get { return this[key ?? ""]; }
    }

    void _TokenInfoCollection.Add(object item)
    {
        Always.RequiresNotNull(item, nameof(item));
        // The cast throws InvalidCastException when a non-null item is not a TokenInfo; Contains
        // and IndexOf below behave the same way.
        Add((TokenInfo)item);
    }

    bool _TokenInfoCollection.Contains(object item)
    {
        Always.RequiresNotNull(item, nameof(item));
        return Contains((TokenInfo)item);
    }

    IEnumerator _TokenInfoCollection.GetEnumerator()
    {
        return GetEnumerator();
    }

    int _TokenInfoCollection.IndexOf(object item)
    {
        Always.RequiresNotNull(item, nameof(item));
        return IndexOf((TokenInfo)item);
    }

    bool _TokenInfoCollection.Remove(string key)
    {
        // Null keys become an empty string here, as they do in the indexer and in TryGetValue, so
        // Remove never receives a null key.
        return Remove(key ?? "");
    }

    _ElasticVector _TokenInfoCollection.ToList()
    {
        // ToArray takes a snapshot of the current items, and array covariance lets the TokenInfo
        // array be held as object[] for the ElasticVector. Adding or removing items afterwards
        // does not change this array.
        object[] array = this.ToArray();
        return new ElasticVector(array);
    }

    bool _TokenInfoCollection.TryGetValue(string key, out object item)
    {
        // On a miss the out item is set to null and false is returned; on a hit the TokenInfo is
        // handed back typed as object.
        if (!TryGetValue(key ?? "", out TokenInfo value))
        {
            item = null;
            return false;
        }

        item = value;
        return true;
    }

    //

    // Private methods

    [ItemNotNull]
    [NotNull]
    TokenInfoCollection DeepClone()
    {
        // The copy constructor does the cloning; the new collection is seeded from this one
        // through the base constructor.
        return new TokenInfoCollection(this);
    }

    //

    // Protected methods

    [NotNull]
    protected override string GetKeyForItem([NotNull] TokenInfo tokenInfo)
    {
        // Each item's key is its TokenProfileUriString, so two items with the same profile string
        // map to the same key.
        return tokenInfo.TokenProfileUriString;
    }

    Type _TokenInfoCollection.GetType()
    {
        // Exposes the runtime type through the COM interface by forwarding to object.GetType.
        return GetType();
    }

    //
}

}
