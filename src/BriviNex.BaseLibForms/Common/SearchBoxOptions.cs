using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common;

/// <summary>
/// Options for customizing behavior of a search box.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class SearchBoxOptions
{
	/// <summary>Flags indicating a specific state.</summary>
	[Flags]
	[ComVisible(false)]
	public enum ShowStates
	{
		/// <summary>Component is not shown in any state.</summary>
		None = 0,

		/// <summary>Component is shown when there's no text.</summary>
		NoText = 0x00001,

		/// <summary>Component is shown when there's text in the edit.</summary>
		EditText = 0x00002,

		/// <summary>Component is shown when there's some text in the search box.</summary>
		SomeText = 0x00004,

		/// <summary>Component is shown while searching.</summary>
		Searching = 0x00008,

		/// <summary>Component is always shown.</summary>
		Always = 0x0000F,
	}

	/// <summary>Default value for the <see cref="CounterFormat"/> property.</summary>
	public const string DefaultCounterFormat = "{0:#;-;-}/{1:#;-;-}";

	/// <summary>Default value for the <see cref="DefaultSearchFilter"/> property.</summary>
	public const SearchFilterType DefaultDefaultSearchFilter = SearchFilterType.StartsWith;

	/// <summary>Default value for the <see cref="SearchFilters"/> property.</summary>
	public const SearchFilterTypes DefaultSearchFilters = SearchFilterTypes.All;

	/// <summary>
	/// Gets or sets value indicating whether to show a progress bar during time-consuming operations.
	/// </summary>
	[DefaultValue(false)]
	[DisplayName("Show Progress Bar")]
	public bool ShowProgressBar { get; set; }

	/// <summary>
	/// Gets or sets the optional hint text that becomes shown in an empty edit.
	/// </summary>
	[CanBeNull]
	[DefaultValue(null)]
	[DisplayName("Hint Text")]
	public string HintText { get; set; }

	/// <summary>
	/// Gets or sets the search engine command executed automatically after typing a character into the search
	/// edit area.
	/// </summary>
	[DefaultValue(SearchEngineCommand.SearchAll)]
	[DisplayName("Auto Search Command")]
	public SearchEngineCommand AutoSearchCommand { get; set; } = SearchEngineCommand.SearchAll;

	/// <summary>
	/// Gets or sets the delay in milliseconds between typing character into the search edit area and starting
	/// the automatic search. Set to -1 to specify no automatic searching.
	/// </summary>
	[DefaultValue(1000)]
	[DisplayName("Auto Search Delay")]
	public int AutoSearchDelay { get; set; } = 1_000;

	/// <summary>
	/// Gets or sets the search engine command executed after selecting a value in the recent searched values
	/// menu.
	/// </summary>

	[DefaultValue(SearchEngineCommand.SearchAllAndSelectNext)]
	[DisplayName("Command After Select Recent Searched Value")]
	public SearchEngineCommand CommandAfterSelectRecentSearchedValue { get; set; } = SearchEngineCommand.SearchAllAndSelectNext;

	/// <summary>
	/// Gets or sets the counter string format. The two placeholders in braces represent current position (and
	/// selection) index and count.
	/// </summary>
	[CanBeNull]
	[DefaultValue(DefaultCounterFormat)]
	[DisplayName("Counter Format")]
	public string CounterFormat { get; set; } = DefaultCounterFormat;

	/// <summary>
	/// Gets or sets the default search filter.
	/// </summary>
	[DefaultValue(SearchFilterType.StartsWith)]
	[DisplayName("Default Search Filter")]
	public SearchFilterType DefaultSearchFilter { get; set; } = SearchFilterType.StartsWith;

	/// <summary>
	/// Gets or sets the search engine command executed after pressing the Enter key.
	/// </summary>
	[DefaultValue(SearchEngineCommand.SearchAllAndSelectNext)]
	[DisplayName("Enter Key Command")]
	public SearchEngineCommand EnterKeyCommand { get; set; } = SearchEngineCommand.SearchAllAndSelectNext;

	/// <summary>
	/// Gets or sets the maximum number of recent values. Can be 0.
	/// </summary>
	[DefaultValue(10)]
	[DisplayName("Maximum Recent Values")]
	public int MaximumRecentValues { get; set; } = 10;

	/// <summary>
	/// Gets or sets the mouse down colors for the button controls.
	/// </summary>
	[DefaultValue(typeof(Color), "Red")]
	[DisplayName("Mouse Down Button Back Color")]
	public Color MouseDownButtonBackColor { get; set; } = Color.Red;

	/// <summary>
	/// Gets or sets the mouse over colors for the button controls.
	/// </summary>
	[DefaultValue(typeof(Color), "Pink")]
	[DisplayName("Mouse Over Button Back Color")]
	public Color MouseOverButtonBackColor { get; set; } = Color.Pink;

	/// <summary>
	/// Gets or sets the search engine command executed after pressing the Enter key while holding the
	/// Shift key.
	/// </summary>
	[DefaultValue(SearchEngineCommand.SearchAllAndSelectPrevious)]
	[DisplayName("Shift Enter Key Command")]
	public SearchEngineCommand ShiftEnterKeyCommand { get; set; } = SearchEngineCommand.SearchAllAndSelectPrevious;

	/// <summary>
	/// Gets or sets whether the Search button is shown.
	/// </summary>
	[DefaultValue(ShowStates.NoText | ShowStates.EditText)]
	[DisplayName("Show Search Button")]
	public ShowStates ShowSearchButton { get; set; } = ShowStates.NoText | ShowStates.EditText;

	/// <summary>
	/// Gets or sets whether the Stop Search button is shown.
	/// </summary>
	[DefaultValue(ShowStates.Searching)]
	[DisplayName("Show Stop Search Button")]
	public ShowStates ShowStopSearchButton { get; set; } = ShowStates.Searching;

	/// <summary>
	/// Gets or sets whether the Clear button is shown.
	/// </summary>
	[DefaultValue(ShowStates.SomeText)]
	[DisplayName("Show Clear Button")]
	public ShowStates ShowClearButton { get; set; } = ShowStates.SomeText;

	/// <summary>
	/// Gets or sets whether the results counter is shown.
	/// </summary>
	[DefaultValue(ShowStates.Always)]
	[DisplayName("Show Counter")]
	public ShowStates ShowCounter { get; set; } = ShowStates.Always;

	/// <summary>
	/// Gets or sets value indicating whether to show a tool tip in the control.
	/// </summary>
	[DefaultValue(true)]
	[DisplayName("Show ToolTip")]
	public bool ShowToolTip { get; set; } = true;

	/// <summary>
	/// Gets or sets whether the Find Next button is shown.
	/// </summary>
	[DefaultValue(ShowStates.Always)]
	[DisplayName("Show Find Next Button")]
	public ShowStates ShowFindNextButton { get; set; } = ShowStates.Always;

	/// <summary>
	/// Gets or sets whether the Find Previous button is shown.
	/// </summary>
	[DefaultValue(ShowStates.Always)]
	[DisplayName("Show Find Previous Button")]
	public ShowStates ShowFindPreviousButton { get; set; } = ShowStates.Always;

	/// <summary>
	/// Gets or sets value indicating whether to show a hint in an empty edit box.
	/// </summary>
	[DefaultValue(true)]
	[DisplayName("Show Hint")]
	public bool ShowHint { get; set; } = true;

	/// <summary>
	/// Gets or sets the border color (the outline) used in the search box.
	/// </summary>
	[DefaultValue(typeof(Color), "")]
	[DisplayName("Edit Text Border Color")]
	public Color EditTextBorderColor { get; set; } = Color.Empty;

	/// <summary>
	/// Gets or sets the border color (the outline) used in the search box when the search succeeded.
	/// </summary>
	[DefaultValue(typeof(Color), "LightGreen")]
	[DisplayName("Edit Text Found Border Color")]
	public Color EditTextFoundBorderColor { get; set; } = Color.LightGreen;

	/// <summary>
	/// Gets or sets the border color (the outline) used in the search box when the search did not succeed.
	/// </summary>
	[DefaultValue(typeof(Color), "Red")]
	[DisplayName("Edit Text Not Found Border Color")]
	public Color EditTextNotFoundBorderColor { get; set; } = Color.Red;

	/// <summary>
	/// Gets or sets the flags indicating the search filters to provide in the search box.
	/// </summary>
	[DefaultValue(DefaultSearchFilters)]
	[DisplayName("Search Filters")]
	public SearchFilterTypes SearchFilters { get; set; } = DefaultSearchFilters;
}
