/*
 * A named text search filter that passes both values as strings to a caller-supplied comparison
 * delegate, together with an optional match-case toggle. When the match-case option is offered,
 * GetItemsToRender returns a second item for it, SetValue routes that item's Guid to the toggle,
 * and LoadFrom and SaveTo persist it. Evaluate sends the delegate true for case sensitivity only
 * when the option exists and the user has switched it on.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Common
{

internal class TextSearchFilter : SearchFilter
{
    private enum TextSearchFilterPersistenceProperty
    {
        MatchCase,
        Version,
    }

    /// <summary>
    /// The user's current match-case choice. It has an effect only when _matchCase is true.
    /// </summary>
    private bool _matchCaseValue;

    [NotNull]
    private readonly string _displayName;
    /// <summary>
    /// A new Guid per instance that identifies this filter's own on/off item in SetValue.
    /// </summary>
    private readonly Guid _id = Guid.NewGuid();
    private readonly bool _matchCase;

    [NotNull]
    private readonly System.Func<string, string, bool, bool> _evaluate;

    public TextSearchFilter(
        [NotNull] string name,
        [NotNull] string displayName,
        [NotNull] System.Func<string, string, bool, bool> evaluate,
        bool matchCase)
        : base(Check.PassThroughNonNull(name, nameof(name)))
    {
        _displayName = displayName;
        _matchCase = matchCase;
        _evaluate = evaluate;
    }

    public override bool Evaluate(object testedValue, object searchValue)
    {
        // Null values reach the delegate as null rather than as empty strings. Example: with
        // _matchCase true and _matchCaseValue false, the third argument is false.
        return _evaluate(testedValue?.ToString(), searchValue?.ToString(), _matchCase && _matchCaseValue);
    }

    public override IEnumerable<SearchFilterItem> GetItemsToRender()
    {
        var displayNameByGuid = (Image == null)
            ? new SearchFilterItem(_id, _displayName, null, Enabled, ImageKey)
            : new SearchFilterItem(_id, _displayName, null, Enabled, Image);

        // Without the match-case option only the filter item is returned; otherwise the match-case
        // item follows it.
        return (!_matchCase) ? new[] {displayNameByGuid}
            : new[] {displayNameByGuid, SearchFilterItem.CreateMatchCaseSearchFilterItem(_matchCaseValue, Enabled)};
    }

    /// <inheritdoc />
    protected override void LoadFrom(Persistence settings)
    {
        base.LoadFrom(settings);

        bool exactMatchValue;
        // Reads the stored flag only when the option exists. A missing key leaves the current
        // value unchanged.
        if (_matchCase && settings.GetValue(nameof(TextSearchFilterPersistenceProperty.MatchCase), out exactMatchValue))
        {
            _matchCaseValue = exactMatchValue;
        }
    }

    /// <inheritdoc />
    protected override void SaveTo(Persistence settings)
    {
        base.SaveTo(settings);

        settings.SetValue(nameof(TextSearchFilterPersistenceProperty.Version), 20190625);

        if (_matchCase)
        {
            settings.SetValue(nameof(TextSearchFilterPersistenceProperty.MatchCase), _matchCaseValue);
        }
    }

    public override void SetValue(Guid valueGuid, object value)
    {
        // Any value that is not a bool is ignored.
        if (!(value is bool))
        {
            return;
        }

        var boolValue = (bool) value;

        if (valueGuid == _id)
        {
            Enabled = boolValue;
            return;
        }

        // Compares against the Id of a match-case item built by the same factory call that
        // GetItemsToRender uses.
        if (valueGuid == SearchFilterItem.CreateMatchCaseSearchFilterItem(_matchCaseValue, Enabled).Id)
        {
            _matchCaseValue = boolValue;
            return;
        }
    }
}

}
