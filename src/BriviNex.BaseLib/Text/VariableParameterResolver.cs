using System.Collections.ObjectModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Persistence.Stores;
using BriviNex.BaseLib.Text.Implementation;
namespace BriviNex.BaseLib.Text;

/// <summary>
/// A resolver for parameter names that are resolved using a collection of variables.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(false)]
public class VariableParameterResolver<TObject> : ParameterResolverBase<TObject>, IVariableStore<TObject>
{
    /// <summary>
    /// A collection of the existing variables.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
    [ElementsCanBeNull]
    [NotNull]
    public ReadOnlyDictionary<string, TObject> VariableDictionary => new(_variableDictionary);

    /// <summary>
    /// Backing store uses the default string comparer, so keys are case-sensitive; case-insensitive
    /// lookups depend on NormalizeCasing producing the same form that was stored.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ElementsCanBeNull]
    [NotNull]
    private readonly Dictionary<string, TObject> _variableDictionary = new();

    /// <summary>
    /// Gets or sets a variable in the subject dictionary.
    /// </summary>
    /// <param name="key">
    /// Name of the variable (the subject dictionary key).
    /// </param>
    /// <exception cref="ArgumentException">
    /// Thrown if any argument is invalid.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    ///    <para><paramref name="key"/> is <b>null</b>.</para>
    /// </exception>
    /// <exception cref="KeyNotFoundException">
    /// The subject dictionary does not contain the variable.
    /// </exception>
    [CanBeNull]
    public TObject this[[NotNull] string key]
    {
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(KeyNotFoundException))]
        get
        {
            Always.RequiresNotNull(key);
            Always.Requires(!string.IsNullOrEmpty(key));

            // Unlike TryGetVariable, this indexer does not normalize casing, so it finds only the
            // exact key; a missing key throws KeyNotFoundException.
            return _variableDictionary[key];
        }
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        set
        {
            Always.RequiresNotNull(key);
            Always.Requires(!string.IsNullOrEmpty(key));

            // The setter also skips casing normalization, so a key written here with one casing
            // can sit beside the same name in another casing.
            _variableDictionary[key] = value!;
        }
    }

    // Operations

    /// <summary>
    /// Adds or sets the specified variable.
    /// </summary>
    /// <param name="name">
    /// Name of the variable.
    /// </param>
    /// <param name="obj">
    /// Value of the variable.
    /// </param>
    /// <exception cref="ArgumentException">
    /// Thrown when name has zero length.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// Thrown when name is null.
    /// </exception>
    public void Add([NotNull] string name, [CanBeNull] TObject obj)
    {
        Always.RequiresNotNull(name);
        Always.Requires(!string.IsNullOrEmpty(name));

        // Add overwrites an existing entry instead of throwing on a duplicate, and stores the name
        // without casing normalization.
        _variableDictionary[name] = obj!;
    }

    /// <summary>
    /// Tells whether a variable with the specified name exists in the collection.
    /// </summary>
    /// <param name="name">
    /// Name of the variable.
    /// </param>
    /// <param name="ignoreCase">
    /// Determines whether to ignore character case.
    /// </param>
    /// <exception cref="ArgumentException">
    /// Thrown if any argument is invalid.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    ///    <para><paramref name="name"/> is <b>null</b>.</para>
    /// </exception>
    public bool HasVariable(string name, bool ignoreCase)
    {
        Always.RequiresNotNull(name);
        Always.Requires(!string.IsNullOrEmpty(name));

        // The name must be normalized the same way as in SetVariable, or a variable stored with
        // ignoreCase set cannot be found again.
        var normalizedName = NormalizeCasing(name, ignoreCase);

        return _variableDictionary.ContainsKey(normalizedName);
    }


    /// <summary>
    /// Sets the value of an existing variable with the specified name.
    /// </summary>
    /// <param name="name">
    /// Name of the variable.
    /// </param>
    /// <param name="ignoreCase">
    /// Determines whether to ignore character case.
    /// </param>
    /// <param name="obj">
    /// New value of the variable.
    /// </param>
    /// <exception cref="ArgumentException">
    /// Thrown if any argument is invalid.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    ///    <para><paramref name="name"/> is <b>null</b>.</para>
    /// </exception>
    public void SetVariable(string name, bool ignoreCase, TObject obj)
    {
        Always.RequiresNotNull(name);
        Always.Requires(!string.IsNullOrEmpty(name));

        var normalizedName = NormalizeCasing(name, ignoreCase);

        // Assignment through the indexer adds the variable when it is missing instead of failing,
        // even though the summary says "existing variable".
        _variableDictionary[normalizedName] = obj;
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>A string that represents the current object.</returns>
    public override string ToString()
    {
        // MakeParameterString writes its result through an out parameter, and that result is
        // returned as is; null values are passed through as null rather than formatted.
        ParameterStrings.MakeParameterString(
            _variableDictionary.Select((pair) =>
            {
                var key = pair.Key;
                var value = pair.Value;
                // Non-null values are formatted with the invariant culture, so the text does not
                // vary with the current thread's culture.
                return new KeyValuePair<string, string>(key,
                    value == null ? null! : value.FormatToString(CultureInfo.InvariantCulture));
            }),
            out var result);

        return result;
    }

    /// <summary>
    /// Attempts to get a variable with the specified name.
    /// </summary>
    /// <param name="name">
    /// Name of the variable.
    /// </param>
    /// <param name="ignoreCase">
    /// Determines whether to ignore character case.
    /// </param>
    /// <param name="obj">
    /// Value of the variable.
    /// </param>
    /// <exception cref="ArgumentException">
    /// Thrown if any argument is invalid.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    ///    <para><paramref name="name"/> is <b>null</b>.</para>
    /// </exception>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public bool TryGetVariable(string name, bool ignoreCase, out TObject obj)
    {
        Always.RequiresNotNull(name);
        Always.Requires(!string.IsNullOrEmpty(name));

        var normalizedName = NormalizeCasing(name, ignoreCase);

        // On a miss, obj is left as default(TObject) and false is returned.
        return _variableDictionary.TryGetValue(normalizedName, out obj!);
    }

    /// <summary>
    /// Attempts to remove a variable with the specified name from the collection.
    /// </summary>
    /// <param name="name">
    /// Name of the variable.
    /// </param>
    /// <param name="ignoreCase">
    /// Determines whether to ignore character case.
    /// </param>
    /// <exception cref="ArgumentException">
    /// Thrown if any argument is invalid.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    ///    <para><paramref name="name"/> is <b>null</b>.</para>
    /// </exception>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public bool TryRemoveVariable(string name, bool ignoreCase)
    {
        Always.RequiresNotNull(name);
        Always.Requires(!string.IsNullOrEmpty(name));

        var normalizedName = NormalizeCasing(name, ignoreCase);

        // Returns false when nothing matched; a missing name is not an error.
        return _variableDictionary.Remove(normalizedName);
    }

    #region 'IEnumerable' Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    /// <returns>
    /// A enumerator that can be used to iterate through the collection.
    /// </returns>
    public IEnumerator<KeyValuePair<string, TObject>> GetEnumerator()
    {
        // The live dictionary enumerator is returned, so changing variables while enumerating
        // makes the next MoveNext throw InvalidOperationException.
        return _variableDictionary.GetEnumerator();
    }

    #endregion

    #region 'ParameterResolverBase' Overrides

    /// <summary>
    /// Resolves the specified parameter name.
    /// </summary>
    /// <param name="normalizedName">Normalized name of the parameter, according to the value of
    /// <see cref="ParameterResolverBase{TValue}.NameIsCaseSensitive"/> parameter.</param>
    /// <param name="obj">When the method returns, contains the resolved value.</param>
    /// <returns><b>true</b> if the parameter was resolved, <b>false</b> otherwise.</returns>
    /// <exception cref="ArgumentNullException">
    /// Thrown if <paramref name="normalizedName"/> is null.
    /// </exception>
    protected override bool ResolveParameter(string normalizedName, out TObject obj)
    {
        Always.RequiresNotNull(normalizedName);

        // The name arrives already normalized by the base class, so it is not normalized again
        // here.
        return _variableDictionary.TryGetValueWithCheck(normalizedName, out obj);
    }

    #endregion

    #region 'ObjectInvariant' Method

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion
}
