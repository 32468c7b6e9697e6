/*
 * Turns a WinForms ComboBox into a search box by hooking the combo's text, key, focus and
 * visibility events. It adds optional small buttons and a counter label inside the combo, and
 * forwards search commands through SearchBoxCommandEvent, whose handler writes a
 * SearchEngineResult back into the event args. The State property is the hub: Search sets it to
 * Searching, raises the command through RaiseCommand and stores the converted result. Each State
 * change recolours the edit border, toggles the progress bar and refreshes the buttons. Options
 * must be assigned before buttons, hint, counter or the typing-delay auto-search appear.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// SearchBox user interface - combo box enhancer.
    /// </summary>
    internal class SearchBoxComboBoxEnhancer : ComboBoxEnhancer, ISearchBoxControl
    {
        #region Public Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="comboBox">The <see cref="T:System.Windows.Forms.ComboBox"/>
        /// that this SearchBox enhancer will enhance.</param>
        /// <param name="toolTip">Tool tip component for showing help on buttons.</param>
        /// <param name="shortcutKeyProvider">Shortcut key provider.</param>
        /// <param name="substituteDropDownButton">Substitute DropDown Button.</param>
        public SearchBoxComboBoxEnhancer([NotNull] ComboBox comboBox, [CanBeNull] ToolTip toolTip,
            [CanBeNull] ShortcutKeyProvider shortcutKeyProvider, bool substituteDropDownButton)
            : base(Check.PassThroughNonNull(comboBox, nameof(comboBox)))
        {
            // Both are kept for OptionsChanged, which attaches tooltips and shortcut keys to
            // buttons it creates and detaches them from buttons it removes.
            _toolTip = toolTip;
            _shortcutKeyProvider = shortcutKeyProvider;

            // TextUpdate and TextChanged both lead to TextChanged(), so typed and programmatic
            // text changes get the same state, button and timer handling.
            ComboBox.TextUpdate += ComboBox_TextUpdate;
            ComboBox.TextChanged += ComboBox_TextChanged;
            ComboBox.KeyDown += ComboBox_KeyDown;
            // Leave and VisibleChanged cancel a pending auto-search and an unfinished entry.
            ComboBox.Leave += ComboBox_Leave;
            ComboBox.VisibleChanged += ComboBox_VisibleChanged;

            if (substituteDropDownButton)
            {
                // These flags and DropDownButton come from the base enhancer; DropDownButton is
                // checked for null because the tooltip can only be set on an existing control.
                OverlayDropDownButton = true;
                OwnDropDownButton = true;
                if (DropDownButton is not null)
                { 
                    toolTip?.SetToolTip(DropDownButton, SearchBoxResource.DropDownButtonToolTipText);
                }
            }
        }

        #endregion Public Constructors

        #region Properties - Implementation of ISearchBoxControl

        /// <summary>
        /// Gets or sets the counter's count value of ISearchBox.
        /// </summary>
        [System.ComponentModel.DisplayName("Count")]
        [System.ComponentModel.DefaultValue(0)]
        public int Count
        {
            get { return _count; }
            // Equal values are ignored, so UpdateCounter runs only on a real change; UpdateCounter
            // may also switch State between Found and NotFound.
            set { if (_count != value) { _count = value; UpdateCounter(); } }
        }

        /// <summary>
        /// Gets or sets the counter's current value of ISearchBox.
        /// </summary>
        [System.ComponentModel.DisplayName("Current")]
        [System.ComponentModel.DefaultValue(0)]
        public int Current
        {
            get { return _current; }
            set { if (_current != value) { _current = value; UpdateCounter(); } }
        }

        /// <summary>
        /// Options for the ISearchBox.
        /// </summary>
        [System.ComponentModel.DisplayName("Options")]
        [System.ComponentModel.DefaultValue(null)]
        [CanBeNull]
        public SearchBoxOptions Options
        {
            get { return _options; }
            // There is no equality check, so assigning the same object again reapplies colours,
            // hint and buttons. Assigning null removes every button and the counter and clears the
            // hint.
            set { _options = value; OptionsChanged(); }
        }

        /// <summary>
        /// ISearchBox state.
        /// </summary>
        public SearchBoxState State
        {
            get { return _state; }
            set
            {
                if (_state != value)
                {
                    _state = value;
                    // Each state picks a border colour from the options; with no options every
                    // state gets Color.Empty.
                    switch (_state)
                    {
                        case SearchBoxState.None:
                            ShowProgressBar = false;
                            EditBorderColor = _options?.EditTextBorderColor ?? Color.Empty;
                            break;
                        case SearchBoxState.Entering:
                            ShowProgressBar = false;
                            EditBorderColor = _options?.EditTextBorderColor ?? Color.Empty;
                            break;
                        case SearchBoxState.Searching:
                            EditBorderColor = _options?.EditTextBorderColor ?? Color.Empty;
                            // Searching is the only state that can show the progress bar, and only
                            // when the options enable it.
                            ShowProgressBar = _options?.ShowProgressBar ?? false;
                            break;
                        case SearchBoxState.Found:
                            ShowProgressBar = false;
                            EditBorderColor = _options?.EditTextFoundBorderColor ?? Color.Empty;
                            break;
                        case SearchBoxState.NotFound:
                            ShowProgressBar = false;
                            EditBorderColor = _options?.EditTextNotFoundBorderColor ?? Color.Empty;
                            break;
                        default:
                            ShowProgressBar = false;
                            EditBorderColor = _options?.EditTextBorderColor ?? Color.Empty;
                            break;
                    }
                    // isEditing is true only while the user is entering text in the focused combo,
                    // so the EditText visibility flag never applies in other states.
                    UpdateButtons(_state == SearchBoxState.Entering && ComboBox.Focused);
                }
            }
        }
        #endregion Properties - Implementation of ISearchBoxControl

        #region Other Public Methods

        /// <summary>
        /// Overloaded. Sets the text, then launches the search command.
        /// </summary>
        /// <param name="text">Text for searching.</param>
        /// <param name="command">Command.</param>
        public void SetTextAndDoCommand(string text, SearchEngineCommand command)
        {
            // Empty or null text clears the box and raises Clear whatever command was passed;
            // State takes the handler's result.
            if (string.IsNullOrEmpty(text))
            {
                ComboBox.Text = "";  // ""
                State = RaiseCommand(SearchEngineCommand.Clear, ComboBox.Text);
                return;
            }
            // Only the SearchAll family is accepted; any other command with non-empty text returns
            // without even setting the text.
            switch (command)
            {
                case SearchEngineCommand.SearchAll:
                case SearchEngineCommand.SearchAllAndSelectFirst:
                case SearchEngineCommand.SearchAllAndSelectLast:
                case SearchEngineCommand.SearchAllAndSelectNext:
                case SearchEngineCommand.SearchAllAndSelectPrevious:
                    // Setting Text fires the TextChanged handlers, which set State to Entering and
                    // may start the timer if the combo is focused. Search then replaces that
                    // state, and RaiseCommand stops the timer when a handler is attached.
                    ComboBox.Text = text;
                    Search(command);
                    break;
                default:
                    return;
            }
        }

        #endregion Other Public Methods

        #region Other Public Events

        /// <summary>
        /// Occurs when event arguments have the command for searching.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<SearchBoxCommandEventArgs> SearchBoxCommandEvent;

        #endregion Other Public Events

        #region Public Methods - Implementation of ISearchBoxControl

        /// <summary>
        /// Sets the search result value.
        /// </summary>
        /// <param name="result"><see cref="SearchEngineResult"/></param>
        public void SetResult(SearchEngineResult result)
        {
            // Lets the search engine report a result outside the event call, for example Found,
            // which switches the border to the found colour.
            State = ConvertResultToState(result);
        }

        #endregion Public Methods - Implementation of ISearchBoxControl

        #region Private Static Methods

        /// <summary>
        /// NotImplemented, NotFound, NoNext and NoPrevious all map to NotFound, so the user sees
        /// one failure colour for each of them. Values that are not listed fall back to None.
        /// </summary>
        private static SearchBoxState ConvertResultToState(SearchEngineResult result)
        {
            switch (result)
            {
                case SearchEngineResult.None:
                    return SearchBoxState.None;
                case SearchEngineResult.Found:
                    return SearchBoxState.Found;
                case SearchEngineResult.NotImplemented:
                case SearchEngineResult.NotFound:
                case SearchEngineResult.NoNext:
                case SearchEngineResult.NoPrevious:
                    return SearchBoxState.NotFound;
                case SearchEngineResult.Searching:
                    return SearchBoxState.Searching;
                default:
                    return SearchBoxState.None;
            }
        }

        [CanBeNull]
        internal static Image MakeTransparentImage([CanBeNull] Image image, Color transparentColor)
        {
            // Only a non-icon, non-animated Bitmap with a non-empty colour is changed.
            // MakeTransparent alters that bitmap in place and the same instance is returned. Other
            // images, and null, come back unchanged.
            if ((image is Bitmap bitmap) && (!transparentColor.IsEmpty) 
                && (bitmap.RawFormat.Guid != System.Drawing.Imaging.ImageFormat.Icon.Guid) 
                && (!ImageAnimator.CanAnimate(bitmap)))
            {
                bitmap.MakeTransparent(transparentColor);
            }
            return image;
        }
        #endregion Private Static Methods

        #region Private/Protected

        [CanBeNull]
        private Button _clearSearchButton;
        [CanBeNull]
        private Label _counterLabel;
        private int _count;
        private int _current;
        [CanBeNull]
        private Button _findNextButton;
        [CanBeNull]
        private Button _findPreviousButton;
        [CanBeNull]
        private SearchBoxOptions _options;
        [CanBeNull]
        private Button _searchButton;
        /// <summary>
        /// These cache the options' show flags so UpdateButtons can compute visibility without
        /// reading the options. None means the matching control is not created.
        /// </summary>
        private SearchBoxOptions.ShowStates _showSearchButton = SearchBoxOptions.ShowStates.None;
        private SearchBoxOptions.ShowStates _showClearSearchButton = SearchBoxOptions.ShowStates.None;
        private SearchBoxOptions.ShowStates _showCounterLabel = SearchBoxOptions.ShowStates.None;
        private SearchBoxOptions.ShowStates _showStopSearchButton = SearchBoxOptions.ShowStates.None;
        private SearchBoxOptions.ShowStates _showFindNextButton = SearchBoxOptions.ShowStates.None;
        private SearchBoxOptions.ShowStates _showFindPreviousButton = SearchBoxOptions.ShowStates.None;
        private SearchBoxState _state = SearchBoxState.None;
        [CanBeNull]
        private Button _stopSearchButton;
        [CanBeNull]
        private readonly ToolTip _toolTip;
        [CanBeNull]
        private readonly ShortcutKeyProvider _shortcutKeyProvider;
        /// <summary>
        /// Created on the first TimerStart and reused; it drives the delayed auto-search.
        /// </summary>
        [CanBeNull]
        private Timer _timer;

        #region Private Event Handling Methods

        private void ClearSearchButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Selecting first keeps focus in the combo. Clearing the text then runs TextChanged,
            // which raises Clear.
            ComboBox.Select();
            ComboBox.Text = "";  // ""
        }

        private void ComboBox_KeyDown([NotNull] object sender, [NotNull] KeyEventArgs e)
        {
            // Enter does nothing without options; Shift+Enter uses ShiftEnterKeyCommand instead of
            // EnterKeyCommand.
            if ((e.KeyCode == Keys.Enter) && (_options is not null))
            {
                Search((e.Shift) ? _options.ShiftEnterKeyCommand : _options.EnterKeyCommand);
            }
        }

        private void ComboBox_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            TimerStop();
            // Entering means the text was typed but not yet searched; that entry is cancelled by
            // raising Clear with the current text.
            if (_state == SearchBoxState.Entering)
            {
                State = RaiseCommand(SearchEngineCommand.Clear, ComboBox.Text);
            }
        }

        private void ComboBox_Leave([NotNull] object sender, [NotNull] EventArgs e)
        {
            TimerStop();
            // Same cancellation as on visibility change: leaving the combo stops the countdown and
            // clears an unsearched entry.
            if (_state == SearchBoxState.Entering)
            {
                State = RaiseCommand(SearchEngineCommand.Clear, ComboBox.Text);
            }
        }

        private void ComboBox_TextChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            TextChanged();
        }

        private void ComboBox_TextUpdate([NotNull] object sender, [NotNull] EventArgs e)
        {
            TextChanged();
        }

        private void FindPreviousButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            Search(SearchEngineCommand.SearchAllAndSelectPrevious);
        }

        private void FindNextButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            Search(SearchEngineCommand.SearchAllAndSelectNext);
        }

        /// <summary>
        /// Search and find buttons are enabled only when this is true, because without a subscriber
        /// a search has no one to run it.
        /// </summary>
        private bool IsAnyCommandHandler()
        {
            return (SearchBoxCommandEvent is not null);
        }

        /// <summary>
        /// currentTextState is always a single flag, so the first test asks whether showState
        /// contains it. Example: showState SomeText|EditText with EditText gives true. A Searching
        /// flag in showState also shows the control during a search whatever the text state is.
        /// </summary>
        private bool CalculateVisible(SearchBoxOptions.ShowStates showState,
            SearchBoxOptions.ShowStates currentTextState)
        {
            // Base flag
            if ((showState & currentTextState) == currentTextState) return true;
            // Additional flag for searching status
            if ((_state == SearchBoxState.Searching) && ((showState & SearchBoxOptions.ShowStates.Searching) == SearchBoxOptions.ShowStates.Searching)) 
                return true;
            return false;
        }

        private SearchBoxState RaiseCommand(SearchEngineCommand command, [CanBeNull] string text)
        {
            // Any command cancels the pending auto-search first.
            TimerStop();
            // Handlers never receive a search for empty text: each SearchAll variant becomes Stop,
            // while Clear and Stop pass through unchanged.
            if (string.IsNullOrEmpty(text))
            {
                switch (command)
                {
                    case SearchEngineCommand.SearchAll:
                    case SearchEngineCommand.SearchAllAndSelectFirst:
                    case SearchEngineCommand.SearchAllAndSelectLast:
                    case SearchEngineCommand.SearchAllAndSelectNext:
                    case SearchEngineCommand.SearchAllAndSelectPrevious:
                        command = SearchEngineCommand.Stop;
                        break;
                    default:
                        break;
                }
            }
            // Null text uses the one-argument constructor and leaves Text null, as the stop button
            // does. An empty string is passed on as "".
            var eventArgs = (text is null)
                ? new SearchBoxCommandEventArgs(command)
                : new SearchBoxCommandEventArgs(command, text);
            // Handlers run synchronously and report through eventArgs.Result. If several handlers
            // write it, the last value stays.
            SearchBoxCommandEvent?.Invoke(this, eventArgs);
            // With no handler, Result keeps its default value, and that value is converted like
            // any other.
            return ConvertResultToState(eventArgs.Result);
        }

        private void Search(SearchEngineCommand command)
        {
            // Passing false drops the edit-only visibility flag before the search starts.
            UpdateButtons(false);
            if (!string.IsNullOrEmpty(ComboBox.Text) && IsAnyCommandHandler())
            {
                // The searched text is added to the history before the handler runs.
                SaveText(ComboBox.Text);
                // State passes through Searching so its border and progress-bar rules apply, then
                // the handler's result replaces it.
                State = SearchBoxState.Searching;
                State = RaiseCommand(command, ComboBox.Text);
            }
            else
            {
                // With no text or no handler nothing is raised and the box returns to None.
                State = SearchBoxState.None;
            }
        }

        private void SearchButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ComboBox.Select();
            Search(SearchEngineCommand.SearchAll);
        }

        private void OptionsChanged()
        {
            // Hover and pressed colours change only when options exist; clearing Options leaves
            // the last colours in place.
            if (_options is not null)
            {
                MouseDownButtonBackColor = _options.MouseDownButtonBackColor;
                MouseOverButtonBackColor = _options.MouseOverButtonBackColor;
            }
            // New buttons take their initial visibility from only the SomeText or NoText
            // state; EditText and Searching are applied later by UpdateButtons.
            bool hasText = !string.IsNullOrEmpty(ComboBox.Text);
            // New buttons take their first visibility from only SomeText or NoText; EditText and
            // Searching are applied later by UpdateButtons.
            SearchBoxOptions.ShowStates currentTextState = hasText ? SearchBoxOptions.ShowStates.SomeText
                : SearchBoxOptions.ShowStates.NoText;
            // Control SearchAll (magnifying glass) button
            _showSearchButton = _options?.ShowSearchButton ?? SearchBoxOptions.ShowStates.None;
            // Each control follows the same pattern. A None flag unhooks, detaches and disposes an
            // existing control and nulls the field. Any other flag creates the control only if it
            // is missing, so an existing one keeps its visibility until UpdateButtons runs.
            if (_showSearchButton == SearchBoxOptions.ShowStates.None)
            {
                if (_searchButton is not null)
                {
                    ComboBox.Controls.Remove(_searchButton);
                    _searchButton.Click -= SearchButton_Click;
                    _toolTip?.SetToolTip(_searchButton, null);
                    _searchButton.Dispose();
                    _searchButton = null;
                }
            }
            else
            {
                if (_searchButton is null)
                {
                    // The search button starts enabled on text alone; UpdateButtons later also
                    // requires a command handler.
                    _searchButton = new Button()
                    {
                        Width = 15,
                        Enabled = hasText,
                        Visible = ((_showSearchButton & currentTextState) == currentTextState),
                        // Further the icon size can be changed to "32" instead "14"
                        Image = MakeTransparentImage(SearchBoxResource.FindAll14, Color.Magenta),
                    };
                    _searchButton.Click += SearchButton_Click;
                    ComboBox.Controls.Add(_searchButton);
                    _toolTip?.SetToolTip(_searchButton, SearchBoxResource.SeachButtonToolTipText);
                }
            }
            // Control Clear Search Button (cross) button
            _showClearSearchButton = _options?.ShowClearButton ?? SearchBoxOptions.ShowStates.None;
            if (_showClearSearchButton == SearchBoxOptions.ShowStates.None)
            {
                if (_clearSearchButton is not null)
                {
                    ComboBox.Controls.Remove(_clearSearchButton);
                    _clearSearchButton.Click -= ClearSearchButton_Click;
                    _toolTip?.SetToolTip(_clearSearchButton, null);
                    _clearSearchButton.Dispose();
                    _clearSearchButton = null;
                }
            }
            else
            {
                if (_clearSearchButton is null)
                {
                    _clearSearchButton = new Button()
                    {
                        Width = 15,
                        Enabled = hasText,
                        Visible = ((_showClearSearchButton & currentTextState) == currentTextState),
                        Image = MakeTransparentImage(SearchBoxResource.ClearSearch14, Color.Magenta),
                    };
                    _clearSearchButton.Click += ClearSearchButton_Click;
                    ComboBox.Controls.Add(_clearSearchButton);
                    _toolTip?.SetToolTip(_clearSearchButton, SearchBoxResource.ClearSearchButtonToolTipText);
                }
            }
            // Control StopSearch button
            _showStopSearchButton = _options?.ShowStopSearchButton ?? SearchBoxOptions.ShowStates.None;
            if (_showStopSearchButton == SearchBoxOptions.ShowStates.None)
            {
                if (_stopSearchButton is not null)
                {
                    ComboBox.Controls.Remove(_stopSearchButton);
                    _stopSearchButton.Click -= StopSearchButton_Click;
                    _toolTip?.SetToolTip(_stopSearchButton, null);
                    _stopSearchButton.Dispose();
                    _stopSearchButton = null;
                }
            }
            else
            {
                if (_stopSearchButton is null)
                {
                    _stopSearchButton = new Button()
                    {
                        Width = 15,
                        Enabled = hasText,
                        Visible = ((_showStopSearchButton & currentTextState) == currentTextState),
                        Image = MakeTransparentImage(SearchBoxResource.StopSearch14, Color.Magenta),
                    };
                    _stopSearchButton.Click += StopSearchButton_Click;
                    ComboBox.Controls.Add(_stopSearchButton);
                    _toolTip?.SetToolTip(_stopSearchButton, SearchBoxResource.StopSearchButtonToolTipText);
                }
            }
            // Control FindPrevious button
            _showFindPreviousButton = _options?.ShowFindPreviousButton ?? SearchBoxOptions.ShowStates.None;
            if (_showFindPreviousButton == SearchBoxOptions.ShowStates.None)
            {
                if (_findPreviousButton is not null)
                {
                    ComboBox.Controls.Remove(_findPreviousButton);
                    _findPreviousButton.Click -= FindPreviousButton_Click;
                    // The shortcut is reset to Keys.None before disposal so the provider no longer
                    // maps Shift+F3 to a disposed button.
                    _shortcutKeyProvider?.SetShortcutKeys(_findPreviousButton, Keys.None);
                    if (_toolTip != null)
                    {
                        // Shortcut display on the tooltip is switched off only when it could have
                        // been switched on, which needs a tooltip.
                        _shortcutKeyProvider?.SetShowShortcutKeysOnToolTip(_findPreviousButton, null);
                    }
                    _toolTip?.SetToolTip(_findPreviousButton, null);
                    _findPreviousButton.Dispose();
                    _findPreviousButton = null;
                }
            }
            else
            {
                if (_findPreviousButton is null)
                {
                    // Find buttons start enabled only with text and a subscribed handler, the same
                    // rule UpdateButtons applies.
                    _findPreviousButton = new Button()
                    {
                        Width = 15,
                        Enabled = hasText && IsAnyCommandHandler(),
                        Visible = ((_showFindPreviousButton & currentTextState) == currentTextState),
                        // Further the icon size can be changed to "32" instead "14"
                        Image = MakeTransparentImage(SearchBoxResource.FindPrevious14, Color.Magenta),
                    };
                    _findPreviousButton.Click += FindPreviousButton_Click;
                    ComboBox.Controls.Add(_findPreviousButton);
                    _toolTip?.SetToolTip(_findPreviousButton, SearchBoxResource.FindPreviousButtonToolTipText);
                    // Shift+F3 goes to the find-previous button; F3 goes to find-next below.
                    _shortcutKeyProvider?.SetShortcutKeys(_findPreviousButton, Keys.F3 | Keys.Shift);
                    if (_toolTip != null)
                    {
                        _shortcutKeyProvider?.SetShowShortcutKeysOnToolTip(_findPreviousButton, _toolTip);
                    }
                }
            }
            // Contorl FindNext button
            _showFindNextButton = _options?.ShowFindNextButton ?? SearchBoxOptions.ShowStates.None;
            if (_showFindNextButton == SearchBoxOptions.ShowStates.None)
            {
                if (_findNextButton is not null)
                {
                    ComboBox.Controls.Remove(_findNextButton);
                    _findNextButton.Click -= FindNextButton_Click;
                    // Mirrors the find-previous teardown: the F3 mapping and tooltip display are
                    // removed before disposal.
                    _shortcutKeyProvider?.SetShortcutKeys(_findNextButton, Keys.None);
                    if (_toolTip != null)
                    {
                        _shortcutKeyProvider?.SetShowShortcutKeysOnToolTip(_findNextButton, null);
                    }
                    _toolTip?.SetToolTip(_findNextButton, null);
                    _findNextButton.Dispose();
                    _findNextButton = null;
                }
            }
            else
            {
                if (_findNextButton is null)
                {
                    _findNextButton = new Button()
                    {
                        Width = 15,
                        Enabled = hasText && IsAnyCommandHandler(),
                        Visible = ((_showFindNextButton & currentTextState) == currentTextState),
                        // Further the icon size cen be changed to "32" instead "14"
                        Image = MakeTransparentImage(SearchBoxResource.FindNext14, Color.Magenta),
                    };
                    _findNextButton.Click += FindNextButton_Click;
                    ComboBox.Controls.Add(_findNextButton);
                    _toolTip?.SetToolTip(_findNextButton, SearchBoxResource.FindNextButtonToolTipText);
                    _shortcutKeyProvider?.SetShortcutKeys(_findNextButton, Keys.F3);
                    if (_toolTip != null)
                    {
                        _shortcutKeyProvider?.SetShowShortcutKeysOnToolTip(_findNextButton, _toolTip);
                    }
                }
            }
            // Control counter label
            _showCounterLabel = _options?.ShowCounter ?? SearchBoxOptions.ShowStates.None;
            if (_showCounterLabel == SearchBoxOptions.ShowStates.None)
            {
                if (_counterLabel is not null)
                {
                    ComboBox.Controls.Remove(_counterLabel);
                    _counterLabel.Dispose();
                    _counterLabel = null;
                }
            }
            else
            {
                if (_counterLabel is null)
                {
                    // AutoSize with a small top padding; the label has no click handler, so its
                    // removal below needs no unhooking.
                    _counterLabel = new Label()
                    {
                        AutoSize = true,
                        Padding = new Padding(0, 2, 0, 0),
                        Visible = ((_showCounterLabel & currentTextState) == currentTextState),
                    };
                    // The text is formatted before the label is added, so it never shows empty.
                    UpdateCounter();
                    ComboBox.Controls.Add(_counterLabel);
                }
            }
            // Control hint string
            Hint = (_options?.ShowHint ?? false) ? _options?.HintText ?? SearchBoxResource.HintText : null;
        }

        private void SaveText(
            [NotNull][JetBrains.Annotations.LocalizationRequired] string text)
        {
            // History is kept only when the base enhancer has no DropDown. Contains uses string
            // equality, so a repeat search adds nothing, while a different case counts as new
            // text.
            if (DropDown is null && !ComboBox.Items.Contains(text))
            {
                ComboBox.Items.Add(text);
            }
        }

        /// <summary>
        /// Dispose of components (including the timer). 
        /// </summary>
        protected override void Dispose()
        {
            // The timer is stopped before disposal so a tick cannot start a search on a disposed
            // control.
            TimerStop();
            _timer?.Dispose();
            _timer = null;
            base.Dispose();
        }

        private void StopSearchButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ComboBox.Select();
            // Null text builds event args with a null Text, and Stop is never rewritten by
            // RaiseCommand.
            State = RaiseCommand(SearchEngineCommand.Stop, null);
        }

        private void TextChanged()
        {
            bool hasText = !string.IsNullOrEmpty(ComboBox.Text);
            // Any text means the user is entering; no text returns the box to None. The State
            // setter then refreshes the buttons.
            State = hasText ? SearchBoxState.Entering : SearchBoxState.None;
            // This refresh uses focus alone as the editing flag; with text present the state is
            // Entering, so the result matches the setter's.
            UpdateButtons(ComboBox.Focused);
            // Auto-search starts only for text in the focused combo, so programmatic text changes
            // while unfocused never trigger it.
            if (hasText && ComboBox.Focused)
            {
                TimerStart();
            }
            else
            {
                TimerStop();
            }
            // Emptying the box raises Clear at once, so the handler can reset its results without
            // waiting for the timer.
            if (!hasText)
            {
                State = RaiseCommand(SearchEngineCommand.Clear, ComboBox.Text);
            }
        }

        /// <summary>
        /// Every call restarts the countdown, so typing delays the search. Example: with
        /// AutoSearchDelay 500 and 300 ms between two keystrokes, one search fires 500 ms after the
        /// second key.
        /// </summary>
        private void TimerStart()
        {
            if (_timer is null)
            {
                _timer = new Timer();
                _timer.Tick += Timer_Tick;
            }
            else
            {
                _timer.Stop();
            }
            // With null options the lifted comparison is false. A delay of zero or less leaves the
            // timer stopped, so auto-search is off.
            if (_options?.AutoSearchDelay > 0)
            {
                _timer.Interval = _options.AutoSearchDelay;
                _timer.Start();
            }
        }

        private void TimerStop()
        {
            _timer?.Stop();
        }

        private void Timer_Tick([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Stopping first makes the timer one-shot, so a tick cannot repeat the search.
            TimerStop();
            if (_options is not null)
            {
                Search(_options.AutoSearchCommand);
            }
        }

        private void UpdateButtons(bool isEditing)
        {
            bool hasText = !string.IsNullOrEmpty(ComboBox.Text);
            // Text with editing gives EditText, text without editing gives SomeText, and no text
            // gives NoText.
            SearchBoxOptions.ShowStates currentTextState = hasText
                ? (isEditing ? SearchBoxOptions.ShowStates.EditText : SearchBoxOptions.ShowStates.SomeText)
                : SearchBoxOptions.ShowStates.NoText;
            // Clear, stop and counter need only text to be enabled; search and find also need a
            // subscribed handler.
            if (_clearSearchButton is not null)
            {
                _clearSearchButton.Visible = CalculateVisible(_showClearSearchButton, currentTextState);
                _clearSearchButton.Enabled = hasText;
            }
            if (_stopSearchButton is not null)
            {
                _stopSearchButton.Visible = CalculateVisible(_showStopSearchButton, currentTextState);
                _stopSearchButton.Enabled = hasText;
            }
            if (_searchButton is not null)
            {
                _searchButton.Visible = CalculateVisible(_showSearchButton, currentTextState);
                _searchButton.Enabled = hasText && IsAnyCommandHandler();
            }
            if (_findPreviousButton is not null)
            {
                _findPreviousButton.Visible = CalculateVisible(_showFindPreviousButton, currentTextState);
                _findPreviousButton.Enabled = hasText && IsAnyCommandHandler();
            }
            if (_findNextButton is not null)
            {
                _findNextButton.Visible = CalculateVisible(_showFindNextButton, currentTextState);
                _findNextButton.Enabled = hasText && IsAnyCommandHandler();
            }
            if (_counterLabel is not null)
            {
                _counterLabel.Visible = CalculateVisible(_showCounterLabel, currentTextState);
                _counterLabel.Enabled = hasText;
            }
        }

        private void UpdateCounter()
        {
            // Keeps the result state in line with the count. A count of zero or less turns Found
            // into NotFound, and a positive count turns NotFound into Found. Other states are left
            // alone.
            if (_count <= 0)
            {
                if (_state == SearchBoxState.Found)
                {
                    State = SearchBoxState.NotFound;
                }
            }
            else
            {
                if (_state == SearchBoxState.NotFound)
                {
                    State = SearchBoxState.Found;
                }
            }
            if (_counterLabel is null)
                return;
            // The default format uses sections for positive, negative and zero, so zero and
            // negatives print "-". Example: current 3 with count 12 gives "3/12", and 0 with 0
            // gives "-/-".
            _counterLabel.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture,
                _options?.CounterFormat ?? @"{0:#;-;-}/{1:#;-;-}", _current, _count);
        }
        #endregion
        #endregion Private/Protected
    }
}
