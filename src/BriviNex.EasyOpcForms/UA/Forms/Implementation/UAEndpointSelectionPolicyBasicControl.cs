/*
 * Edits a UAEndpointSelectionPolicy through combo boxes, preset radio buttons and requirement
 * check boxes, and shows its rankings, specifier and analysis messages. SetEndpointSelectionPolicy
 * rebuilds every list from the policy while _inSetValue is set, so change handlers ignore the
 * events it raises, and it stores the instance in _policy last. After that, each user edit reaches
 * UpdateCustom. UpdateCustom writes the control state back into that same instance through
 * GetEndpointSelectionPolicy, resets the advanced settings and redisplays it. Preset buttons
 * replace the instance instead. Choosing a transport profile drives the protocol and encoding
 * lists under _inControlChanged, while choosing a concrete protocol or encoding forces the
 * transport profile to "- any -". Until the first SetEndpointSelectionPolicy call, _policy is null
 * and edits change nothing.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Common.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.Properties;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Engine.Analysis;

// ReSharper disable ParameterHidesMember

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
    /// <summary>
    /// Control for OPC UA endpoint selection policy.
    /// </summary>
    [Tester(
        @"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Designable(false)]
    [ToolboxItem(false)]
    internal class UAEndpointSelectionPolicyBasicControl : UserValueControl
    {
        #region Constructors

        /// <summary>
        /// Initializes an instance of the control.
        /// </summary>
        public UAEndpointSelectionPolicyBasicControl()
        {
            // The combo boxes start empty and _policy stays null until SetEndpointSelectionPolicy
            // fills them.
            InitializeComponent();
        }

        #endregion
        #region own members

        /// <summary>
        /// These texts are both displayed and compared against in GetEndpointSelectionPolicy, so a
        /// combo box item and its read-back branch must use the same property.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string SignAndEncryptMessageSecurityText => "Sign and encrypt";

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string SignMessageSecurityText => "Sign";

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string NoneMessageSecurityText => "None";

        /// <summary>
        /// GetEndpointSelectionPolicy has no branch for this text or for "- combination -", so
        /// while either is selected the stored message security modes are left as they were.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string InvalidMessageSecurityText => "- invalid -";

        /// <summary>
        /// Shown when the stored modes are a mix of flags that is neither a single mode nor All.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string CombinationMessageSecurityText => "- combination -";

        /// <summary>
        /// The four "- any -" properties share one text, but each combo box is compared only with
        /// its own property, so they cannot be confused.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string AnyMessageSecurityText => "- any -";

        /// <summary>
        /// Selecting this item makes GetEndpointSelectionPolicy leave the stored security policy
        /// URI untouched.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string UnknownSecurityPolicyText => "- unknown -";

        /// <summary>
        /// Selecting this item makes GetEndpointSelectionPolicy clear the security policy URI
        /// string.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string AnySecurityPolicyText => "- any -";

        /// <summary>
        /// Maps to an empty DataEncodingName in both directions: written as empty, and an empty or
        /// null name is displayed as this item.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string AnyDataEncodingText => "- any -";

        /// <summary>
        /// Maps to an empty ProtocolName in both directions, like the data encoding text.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string AnyProtocolText => "- any -";

        /// <summary>
        /// Plays the same role for the transport profile URI as the security policy "- unknown -"
        /// text.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string UnknownTransportProfileText => "- unknown -";

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string AnyTransportProfileText => "- any -";

        #endregion

        #region own members

        /// <summary>
        /// Shows one of three texts and icons chosen by the sign of the ranking.
        /// </summary>
        private static void DisplaySecurityRanking(
            [NotNull] Label label,
            Sign securityRanking)
        {
            // SelectNotNull picks one of the three arguments according to the ranking; a null
            // policy reaches here as Sign.Zero.
            var text = securityRanking.SelectNotNull(
                "Never",
                "Sometimes",
                "Always");
            // The resource images are scaled to 12 by 12 pixels to fit the 16-pixel-high labels.
            var image = securityRanking.SelectNotNull(
                new Bitmap(Resources.Delete, 12, 12),
                new Bitmap(Resources.Question, 12, 12),
                new Bitmap(Resources.Ok, 12, 12));
            // The leading spaces leave room for the image, which the labels align to the middle
            // left.
            label.Text = @"      " + text;
            // A new scaled Bitmap is built and assigned on every redisplay.
            label.Image = image;
        }

        /// <summary>
        /// Called at the end of every SetEndpointSelectionPolicyInternal run, so the messages panel
        /// is refreshed along with the rest of the display.
        /// </summary>
        internal static void DisplayMessages(
            [NotNull] BriviNex.BaseLib.Forms.Common.MessagesPanel messagesPanel,
            [CanBeNull] UAEndpointSelectionPolicy policy)
        {
            // A null policy is passed on to the analyzer unchanged.
            messagesPanel.UpdateFromValueAnalysis(UAEndpointSelectionPolicyValueAnalyzer.Instance, policy);
        }
        #endregion

        /// <summary>
        /// The instance being edited. GetEndpointSelectionPolicy writes into it in place and
        /// returns it, so anyone holding the object passed to SetControlValue sees later edits. It
        /// is null until the first SetEndpointSelectionPolicy call.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAEndpointSelectionPolicy _policy;

        #region class DisplayNameItem

        /// <summary>
        /// Combo box item for the security policy and transport profile lists. DisplayName is the
        /// value written to the policy, and Text is what is drawn. For "- any -" and "- unknown -"
        /// DisplayName is empty; for standard entries both hold the name.
        /// </summary>
        private class DisplayNameItem
        {
            [NotNull]
            public string DisplayName { get; }

            [NotNull]
            public string Text { get; }

            /// <summary>
            /// True only for standard entries whose URI the utilities report as obsolete; the
            /// DrawItem handlers use it to strike the text out.
            /// </summary>
            public bool IsObsolete { get; }

            /// <summary>
            /// Checks both strings for null and then delegates with IsObsolete false. The
            /// three-argument constructor does no checks.
            /// </summary>
            public DisplayNameItem([NotNull] string displayName, [NotNull] string text)
                : this(Check.PassThroughNonNull(displayName, nameof(displayName)), Check.PassThroughNonNull(text, nameof(text)), false)
            {
            }

            /// <summary>
            /// Used directly for the standard list entries, whose names come from the utilities
            /// rather than from callers.
            /// </summary>
            public DisplayNameItem([NotNull] string displayName, [NotNull] string text, bool isObsolete)
            {
                DisplayName = displayName;
                IsObsolete = isObsolete;
                Text = text;
            }
        }

        #endregion

        /// <summary>
        /// Set only inside transportProfileDisplayNameComboBox_SelectedIndexChanged and read only
        /// by the protocol and data-encoding handlers, the two combo boxes that handler changes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _inControlChanged;

        /// <summary>
        /// True for the whole of SetEndpointSelectionPolicy; every change handler returns at once
        /// while it is set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _inSetValue;

        /// <summary>
        /// Gets the <see cref="UAEndpointSelectionPolicy"/> from this control.
        /// </summary>
        /// <returns></returns>
        [CanBeNull]
        public UAEndpointSelectionPolicy GetEndpointSelectionPolicy()
        {
            // Before any policy has been set there is nothing to write into, so the controls are
            // not read at all.
            if (_policy == null)
            {
                return null;
            }

            // mode
            if (messageSecurityModeComboBox.Text == NoneMessageSecurityText)
            {
                // Each concrete item writes exactly one flag, replacing whatever combination was
                // stored. For example, picking "Sign" on a policy that held Sign plus None leaves
                // only SecuritySign.
                _policy.CommunicationProfile.MessageSecurityModes = UAMessageSecurityModes.SecurityNone;
            }
            else if (messageSecurityModeComboBox.Text == SignMessageSecurityText)
            {
                _policy.CommunicationProfile.MessageSecurityModes = UAMessageSecurityModes.SecuritySign;
            }
            else if (messageSecurityModeComboBox.Text == SignAndEncryptMessageSecurityText)
            {
                _policy.CommunicationProfile.MessageSecurityModes = UAMessageSecurityModes.SecuritySignAndEncrypt;
            }
            else if (messageSecurityModeComboBox.Text == AnyMessageSecurityText)
            {
                // All is displayed again as "- any -" by SetEndpointSelectionPolicyInternal, so
                // the choice survives a round trip.
                _policy.CommunicationProfile.MessageSecurityModes = UAMessageSecurityModes.All;
            }

            // security policy
            var displayNameItem = (DisplayNameItem) securityPolicyDisplayNameComboBox.SelectedItem;
            // The "- unknown -" item leaves the stored URI untouched. The "- any -" item clears
            // the URI. Any other item sets the display name.
            if ((displayNameItem != null) && (displayNameItem.Text != UnknownSecurityPolicyText))
            {
                // Items are told apart by their Text, because "- any -" and "- unknown -" share an
                // empty DisplayName.
                if (displayNameItem.Text == AnySecurityPolicyText)
                {
                    // An empty URI together with an empty display name is what
                    // SetEndpointSelectionPolicyInternal reads back as "- any -".
                    _policy.CommunicationProfile.SecurityPolicyUriString = String.Empty;
                }
                else
                {
                    // This branch assigns only SecurityPolicyDisplayName; it does not assign
                    // SecurityPolicyUriString.
                    _policy.CommunicationProfile.SecurityPolicyDisplayName = displayNameItem.DisplayName;
                }
            }

            // data encoding
            _policy.CommunicationProfile.DataEncodingName = dataEncodingComboBox.Text == AnyDataEncodingText ? string.Empty : dataEncodingComboBox.Text ?? "";

            // protocol
            _policy.CommunicationProfile.ProtocolName = protocolComboBox.Text == AnyProtocolText ? string.Empty : protocolComboBox.Text ?? "";

            // transport profile
            var transportProfileDisplayNameItem = (DisplayNameItem) transportProfileDisplayNameComboBox.SelectedItem;
            // Uses the same three-way rule as the security policy: "- unknown -" keeps the URI, "-
            // any -" clears it, and any other item writes its display name.
            if ((transportProfileDisplayNameItem != null) && (transportProfileDisplayNameItem.Text != UnknownTransportProfileText))
            {
                if (transportProfileDisplayNameItem.Text == AnyTransportProfileText)
                {
                    // With both the URI and the display name empty, the redisplay selects "- any
                    // -" again.
                    _policy.CommunicationProfile.TransportProfileUriString = string.Empty;
                }
                else
                {
                    _policy.CommunicationProfile.TransportProfileDisplayName = transportProfileDisplayNameItem.DisplayName;
                }
            }

            // security requirements
            _policy.RequireAuthentication = requireAuthenticationCheckBox.Checked;
            // The three requirement flags are copied directly from the check boxes on every call,
            // whether or not they changed.
            _policy.RequireConfidentiality = requireConfidentialityCheckBox.Checked;
            _policy.RequireIntegrity = requireIntegrityCheckBox.Checked;

            // Done
            return _policy;
        }

        /// <summary>
        /// Sets the <see cref="UAEndpointSelectionPolicy"/> in this control.
        /// </summary>
        public void SetEndpointSelectionPolicy([CanBeNull] UAEndpointSelectionPolicy policy)
        {
            // Filling the combo boxes, radio buttons and check boxes raises their change events.
            // The flag makes those handlers return early, so they neither call UpdateCustom nor
            // apply a preset while the display is being rebuilt. The finally block clears the flag
            // even if the rebuild throws.
            _inSetValue = true;
            try
            {
                // All the visual state is derived from the policy here, and _policy is replaced at
                // the end.
                SetEndpointSelectionPolicyInternal(policy);
            }
            finally
            {
                _inSetValue = false;
            }
        }

        #region Implementation of IValueControl/IValueEditor (via UserValueControl)

        /// <inheritdoc/>
        public override bool IsNullable => false;

        /// <inheritdoc/>
        public override bool IsPolymorphic => false;

        /// <inheritdoc/>
        public override bool IsReadWrite => true;

        /// <inheritdoc/>
        public override int PageId => 100;

        /// <inheritdoc/>
        public override object GetControlValue() => GetEndpointSelectionPolicy();

        /// <inheritdoc/>
        public override void SetControlValue(object value) => SetEndpointSelectionPolicy((UAEndpointSelectionPolicy) value);

        #endregion

        private void dataEncodingComboBox_DrawItem([NotNull] object sender, [NotNull] DrawItemEventArgs e)
        {
            // Owner-drawn: the background is drawn first, then the text, then the focus rectangle.
            // Index is negative when there is no item to draw. Text turns ControlDark only when
            // this whole control is disabled.
            e.DrawBackground();

            if (e.Index >= 0)
            {
                // The items in this list are strings, so ToString gives the text itself.
                e.Graphics.DrawString(
                    dataEncodingComboBox.Items[e.Index].ToString(),
                    dataEncodingComboBox.Font,
                    new SolidBrush(
                        Enabled
                            ? dataEncodingComboBox.ForeColor
                            : Color.FromKnownColor(KnownColor.ControlDark)),
                    e.Bounds);
            }

            // The focus rectangle is drawn last so that it sits on top of the text.
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Choosing a concrete encoding moves the transport profile to "- any -". For example, with
        /// the transport profile on "- unknown -", picking "XML" selects "- any -", and
        /// GetEndpointSelectionPolicy then clears TransportProfileUriString.
        /// </summary>
        private void dataEncodingComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Process this event only if it was not initiated from SetEndpointSelectionPolicy
            if (_inSetValue || _inControlChanged) return;

            // "Any" or one more?
            if (dataEncodingComboBox.Text != AnyDataEncodingText)
            {
                // Transport profile: "Any" as well
                transportProfileDisplayNameComboBox.SelectedItem =
                    transportProfileDisplayNameComboBox.Items.Cast<DisplayNameItem>().First(item => item.Text == AnyTransportProfileText);
            }

            // Setting the transport profile above raises its handler whenever the selection
            // changes. That handler sees the empty DisplayName of "- any -", skips its cascade and
            // runs UpdateCustom itself, so UpdateCustom runs again here on the rebuilt lists.
            UpdateCustom();
        }

        /// <summary>
        /// Acts only on the button that becomes checked, not the one being unchecked. The preset
        /// replaces the whole policy, including the advanced settings.
        /// </summary>
        private void defaultRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!_inSetValue && defaultRadioButton.Checked)
            {
                // The preset object becomes _policy, so later custom edits write into whatever
                // object this property returned. The rebuild then checks this button again through
                // the == comparisons.
                SetControlValue(UAEndpointSelectionPolicy.Default);
            }
        }

        /// <summary>
        /// Same pattern as defaultRadioButton_CheckedChanged: only the newly checked button applies
        /// its preset.
        /// </summary>
        private void fullySecuredRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!_inSetValue && fullySecuredRadioButton.Checked)
            {
                // The preset replaces everything, including the requirement check boxes and the
                // advanced settings.
                SetControlValue(UAEndpointSelectionPolicy.FullySecured);
            }
        }

        /// <summary>
        /// Same pattern as the other preset handlers.
        /// </summary>
        private void guaranteedIntegrityAndConfidentialityRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!_inSetValue && guaranteedIntegrityAndConfidentialityRadioButton.Checked)
            {
                SetControlValue(UAEndpointSelectionPolicy.GuaranteedIntegrityAndConfidentiality);
            }
        }

        /// <summary>
        /// Same pattern as the other preset handlers.
        /// </summary>
        private void guaranteedIntegrityExcludingObsoleteRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!_inSetValue && guaranteedIntegrityExcludingObsoleteRadioButton.Checked)
            {
                SetControlValue(UAEndpointSelectionPolicy.GuaranteedIntegrityExcludingObsolete);
            }
        }

        /// <summary>
        /// Same pattern as the other preset handlers.
        /// </summary>
        private void guaranteedIntegrityRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!_inSetValue && guaranteedIntegrityRadioButton.Checked)
            {
                SetControlValue(UAEndpointSelectionPolicy.GuaranteedIntegrity);
            }
        }

        /// <summary>
        /// Drawn the same way as the data-encoding combo box: background, then string item text
        /// greyed when disabled, then focus rectangle.
        /// </summary>
        private void messageSecurityModeComboBox_DrawItem([NotNull] object sender, [NotNull] DrawItemEventArgs e)
        {
            e.DrawBackground();

            if (e.Index >= 0)
            {
                e.Graphics.DrawString(
                    messageSecurityModeComboBox.Items[e.Index].ToString(),
                    messageSecurityModeComboBox.Font,
                    new SolidBrush(
                        Enabled
                            ? messageSecurityModeComboBox.ForeColor
                            : Color.FromKnownColor(KnownColor.ControlDark)),
                    e.Bounds);
            }

            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Does not check _inControlChanged, because the transport-profile cascade never changes
        /// this combo box.
        /// </summary>
        private void messageSecurityModeComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Process this event only if it was not initiated from SetEndpointSelectionPolicy
            if (_inSetValue) return;

            // A mode change triggers no cascade and is written back by UpdateCustom.
            UpdateCustom();
        }

        /// <summary>
        /// Same pattern as the other preset handlers.
        /// </summary>
        private void noMessageSecurityRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!_inSetValue && noMessageSecurityRadioButton.Checked)
            {
                SetControlValue(UAEndpointSelectionPolicy.NoMessageSecurity);
            }
        }

        // ReSharper disable once RedundantNameQualifier
        private void protocolComboBox_DrawItem([NotNull] object sender, [NotNull] DrawItemEventArgs e)
        {
            // Drawn like the data-encoding combo box; the items here are plain strings too.
            e.DrawBackground();

            if (e.Index >= 0)
            {
                e.Graphics.DrawString(
                    protocolComboBox.Items[e.Index].ToString(),
                    protocolComboBox.Font,
                    new SolidBrush(
                        Enabled
                            ? protocolComboBox.ForeColor
                            : Color.FromKnownColor(KnownColor.ControlDark)),
                    e.Bounds);
            }

            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Mirrors the data-encoding handler. A concrete protocol forces the transport profile to
        /// "- any -", and that change runs the transport handler's UpdateCustom before this one.
        /// </summary>
        private void protocolComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Process this event only if it was not initiated from SetEndpointSelectionPolicy
            if (_inSetValue || _inControlChanged) return;

            // "Any" or one more?
            if (protocolComboBox.Text != AnyProtocolText)
            {
                // Transport profile: "Any" as well
                transportProfileDisplayNameComboBox.SelectedItem =
                    transportProfileDisplayNameComboBox.Items.Cast<DisplayNameItem>().First(item => item.Text == AnyTransportProfileText);
            }

            UpdateCustom();
        }

        /// <summary>
        /// Each requirement box goes through UpdateCustom, so ticking it also resets the advanced
        /// settings and recomputes the rankings.
        /// </summary>
        private void requireAuthenticationCheckBox_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Process this event only if it was not initiated from SetEndpointSelectionPolicy
            if (_inSetValue) return;

            UpdateCustom();
        }

        /// <summary>
        /// Same as the authentication check box.
        /// </summary>
        private void requireConfidentialityCheckBox_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Process this event only if it was not initiated from SetEndpointSelectionPolicy
            if (_inSetValue) return;

            UpdateCustom();
        }

        /// <summary>
        /// Same as the authentication check box.
        /// </summary>
        private void requireIntegrityCheckBox_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Process this event only if it was not initiated from SetEndpointSelectionPolicy
            if (_inSetValue) return;

            UpdateCustom();
        }

        private void securityPolicyDisplayNameComboBox_DrawItem([NotNull] object sender, [NotNull] DrawItemEventArgs e)
        {
            // The item is resolved first because an index of -1 has none to draw.
            DisplayNameItem item = null;

            if (e.Index >= 0)
            {
                // Only DisplayNameItem objects are ever added to this list, so the cast holds for
                // any valid index.
                item = (DisplayNameItem) securityPolicyDisplayNameComboBox.Items[e.Index];
            }

            e.DrawBackground();

            if (item != null)
            {
                // Obsolete entries are drawn struck out, which matches the legend at the top of
                // the panel.
                var font = item.IsObsolete
                    ? new Font(securityPolicyDisplayNameComboBox.Font, FontStyle.Strikeout)
                    : securityPolicyDisplayNameComboBox.Font;
                var brush = new SolidBrush(
                    Enabled
                        ? securityPolicyDisplayNameComboBox.ForeColor
                        : Color.FromKnownColor(KnownColor.ControlDark));
                // Text, not DisplayName, is drawn, so "- any -" and "- unknown -" show their
                // labels even though their DisplayName is empty.
                e.Graphics.DrawString(item.Text, font, brush, e.Bounds);
            }

            e.DrawFocusRectangle();
        }

        /// <summary>
        /// A security policy change has no cascade to other combo boxes.
        /// </summary>
        private void securityPolicyDisplayNameComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Process this event only if it was not initiated from SetEndpointSelectionPolicy
            if (_inSetValue) return;

            UpdateCustom();
        }

        /// <summary>
        /// Every item list is cleared and rebuilt on each call. Extra entries such as "- invalid
        /// -", "- combination -", "- unknown -" or non-standard names therefore appear only while
        /// the displayed policy needs them.
        /// </summary>
        private void SetEndpointSelectionPolicyInternal([CanBeNull] UAEndpointSelectionPolicy policy)
        {
            // Mode
            var messageSecurityMode = policy?.CommunicationProfile.MessageSecurityModes ?? UAMessageSecurityModes.None;

            // Clearing the items drops the current selection. Any SelectedIndexChanged this raises
            // is ignored because the caller has set _inSetValue.
            messageSecurityModeComboBox.Items.Clear();
            messageSecurityModeComboBox.Items.Add(AnyMessageSecurityText);
            // The three single modes follow "- any -" in a fixed order. Extra entries are appended
            // only after this, by the check below.
            messageSecurityModeComboBox.Items.AddRange(new object[]
            {
                NoneMessageSecurityText,
                SignMessageSecurityText,
                SignAndEncryptMessageSecurityText
            });

            string messageSecurityModeText;
            // A null policy reaches this switch as UAMessageSecurityModes.None, so it displays "-
            // invalid -".
            switch (messageSecurityMode)
            {
                case UAMessageSecurityModes.None:
                    messageSecurityModeText = InvalidMessageSecurityText;
                    break;
                case UAMessageSecurityModes.SecurityNone:
                    messageSecurityModeText = NoneMessageSecurityText;
                    break;
                case UAMessageSecurityModes.SecuritySign:
                    messageSecurityModeText = SignMessageSecurityText;
                    break;
                case UAMessageSecurityModes.SecuritySignAndEncrypt:
                    messageSecurityModeText = SignAndEncryptMessageSecurityText;
                    break;
                // All is recognised before the default case, so it is not treated as a
                // combination.
                case UAMessageSecurityModes.All:
                    messageSecurityModeText = AnyMessageSecurityText;
                    break;
                // Any set of flags other than a single mode or All, for example Sign together with
                // None, is shown as "- combination -".
                default:
                    messageSecurityModeText = CombinationMessageSecurityText;
                    break;
            }

            // The combo box is a drop-down list, so setting Text selects only an existing item.
            // The text is added first so that the assignment below takes effect.
            if (!messageSecurityModeComboBox.Items.Contains(messageSecurityModeText))
            {
                messageSecurityModeComboBox.Items.Add(messageSecurityModeText);
            }

            messageSecurityModeComboBox.Text = messageSecurityModeText;

            // Security policy name
            var securityPolicyName = policy?.CommunicationProfile.SecurityPolicyDisplayName;

            // Items are rebuilt because earlier calls may have left "- unknown -" or a
            // non-standard name in the list.
            securityPolicyDisplayNameComboBox.Items.Clear();

            // The "- any -" and "- unknown -" items have an empty DisplayName. The
            // transport-profile handler relies on that emptiness to recognise them and skip its
            // cascade.
            var anySecurityPolicyItem = new DisplayNameItem(string.Empty, AnySecurityPolicyText);
            securityPolicyDisplayNameComboBox.Items.Add(anySecurityPolicyItem);

            // Standard names are kept in the order the utilities return them, unlike protocols,
            // which are sorted. Each name is turned into a URI string to look up whether it is
            // obsolete.
            securityPolicyDisplayNameComboBox.Items.AddRange(
                UAUtilities.GetStandardSecurityPolicyDisplayNames()
                    .Select((name) => new DisplayNameItem(name, name,
                        UASecurityPolicyUtilities.IsObsolete(UASecurityPolicyUtilities.DisplayNameToUriString(name))))
                    .ToArray());

            // An empty display name with a non-empty URI string means a URI that has no display
            // name. It is shown as "- unknown -" so that GetEndpointSelectionPolicy keeps the URI
            // unchanged.
            if (string.IsNullOrEmpty(securityPolicyName))
            {
                if (string.IsNullOrEmpty(policy?.CommunicationProfile.SecurityPolicyUriString))
                {
                    // Both the name and the URI are empty, which includes a null policy.
                    securityPolicyDisplayNameComboBox.SelectedItem = anySecurityPolicyItem;
                }
                else
                {
                    var unknownSecurityPolicyItem = new DisplayNameItem(string.Empty, UnknownSecurityPolicyText);
                    securityPolicyDisplayNameComboBox.Items.Add(unknownSecurityPolicyItem);
                    securityPolicyDisplayNameComboBox.SelectedItem = unknownSecurityPolicyItem;
                }
            }
            else
            {
                // Matching is by DisplayName. A non-standard name is appended as a new item and is
                // never drawn struck out, because the two-argument constructor sets IsObsolete to
                // false.
                var displayNameItem = securityPolicyDisplayNameComboBox.Items.Cast<DisplayNameItem>().FirstOrDefault(
                    item => item.DisplayName == securityPolicyName);
                if (displayNameItem == null)
                {
                    // The appended item makes the selection below succeed for a name outside the
                    // standard list.
                    displayNameItem = new DisplayNameItem(securityPolicyName, securityPolicyName);
                    securityPolicyDisplayNameComboBox.Items.Add(displayNameItem);
                }

                securityPolicyDisplayNameComboBox.SelectedItem = displayNameItem;
            }

            // DataEncoding
            var dataEncodingName = policy?.CommunicationProfile.DataEncodingName;

            // The fixed entries are "- any -", "Binary" and "XML"; any other encoding name comes
            // only from the policy being shown.
            dataEncodingComboBox.Items.Clear();
            dataEncodingComboBox.Items.Add(AnyDataEncodingText);
            dataEncodingComboBox.Items.AddRange(
                new object[]
                {
                    "Binary",
                    "XML"
                });

            // An empty or null encoding name means "- any -". Any other name is added to the list
            // if it is missing, so that the selection succeeds.
            if (string.IsNullOrEmpty(dataEncodingName))
            {
                dataEncodingComboBox.SelectedItem = AnyDataEncodingText;
            }
            else
            {
                if (!dataEncodingComboBox.Items.Contains(dataEncodingName))
                {
                    dataEncodingComboBox.Items.Add(dataEncodingName);
                }

                dataEncodingComboBox.SelectedItem = dataEncodingName;
            }

            // Protocol
            var protocolName = policy?.CommunicationProfile.ProtocolName;

            // "- any -" stays first, and the standard protocol names follow, sorted with the
            // default string comparison.
            protocolComboBox.Items.Clear();
            protocolComboBox.Items.Add(AnyProtocolText);
            // ReSharper disable once CoVariantArrayConversion
            protocolComboBox.Items.AddRange(
                UAUtilities.GetStandardProtocolNames().OrderBy((s) => s).ToArray());

            // An empty or null protocol name means "- any -". Any other name is added to the list
            // if it is missing, so that the selection succeeds.
            if (string.IsNullOrEmpty(protocolName))
            {
                // This covers a null policy as well as an empty protocol name.
                protocolComboBox.SelectedItem = AnyProtocolText;
            }
            else
            {
                if (!protocolComboBox.Items.Contains(protocolName))
                {
                    protocolComboBox.Items.Add(protocolName);
                }

                // SelectedItem matches by equality, so a string added above is found again.
                protocolComboBox.SelectedItem = protocolName;
            }

            // Transport profile name
            var transportProfileName = policy?.CommunicationProfile.TransportProfileDisplayName;

            // Rebuilt the same way as the security policy list, with obsolete entries marked
            // through their URI strings.
            transportProfileDisplayNameComboBox.Items.Clear();

            var anyTransportProfileItem = new DisplayNameItem(string.Empty, AnyTransportProfileText);
            transportProfileDisplayNameComboBox.Items.Add(anyTransportProfileItem);

            transportProfileDisplayNameComboBox.Items.AddRange(
                UAUtilities.GetStandardTransportProfileDisplayNames()
                    .Select((name) => new DisplayNameItem(name, name,
                        UATransportProfileUriStrings.IsObsolete(UATransportProfileUriStrings.DisplayNameToUriString(name))))
                    .ToArray());

            // Handled the same way as the security policy: "- any -" when both the name and the
            // URI are empty, and "- unknown -" when only the URI is set.
            if (string.IsNullOrEmpty(transportProfileName))
            {
                if (string.IsNullOrEmpty(policy?.CommunicationProfile.TransportProfileUriString))
                {
                    // Both the transport name and the URI are empty, which includes a null policy.
                    transportProfileDisplayNameComboBox.SelectedItem = anyTransportProfileItem;
                }
                else
                {
                    var unknownTransportProfileItem = new DisplayNameItem(string.Empty, UnknownTransportProfileText);
                    transportProfileDisplayNameComboBox.Items.Add(unknownTransportProfileItem);
                    transportProfileDisplayNameComboBox.SelectedItem = unknownTransportProfileItem;
                }
            }
            else
            {
                var displayNameItem = transportProfileDisplayNameComboBox.Items.Cast<DisplayNameItem>().FirstOrDefault(
                    item => item.DisplayName == transportProfileName);
                if (displayNameItem == null)
                {
                    displayNameItem = new DisplayNameItem(transportProfileName, transportProfileName);
                    // Like the security policy, a non-standard transport name is appended and
                    // never drawn struck out.
                    transportProfileDisplayNameComboBox.Items.Add(displayNameItem);
                }

                transportProfileDisplayNameComboBox.SelectedItem = displayNameItem;
            }

            // Communication Profile Specifier
            communicationProfileSpecifierLabel.Text = " " + policy?.CommunicationProfileSpecifier;

            // Advanced settings specified
            advancedSettingsSpecifiedKryptonWrapLabel.Visible =
                (policy?.AllowZeroSecurityLevel != true) ||
                !policy.EnforceSamePort ||
                !policy.EnforceSameSite ||
                (policy.MessageSecurityPreference != Sign.Negative) ||
                policy.RejectObsoleteSecurityPolicies;

            // Default radio button?
            if (policy == UAEndpointSelectionPolicy.Default)
            {
                // Checking a button here raises its CheckedChanged, which returns because of
                // _inSetValue; otherwise it would apply the preset over the policy being shown.
                // After a custom edit, a preset button is checked again only if the edited policy
                // compares equal to that preset with ==.
                defaultRadioButton.Checked = true;
            }
            // No message Security?
            else if (policy == UAEndpointSelectionPolicy.NoMessageSecurity)
            {
                noMessageSecurityRadioButton.Checked = true;
            }
            // Guaranteed integrity?
            else if (policy == UAEndpointSelectionPolicy.GuaranteedIntegrity)
            {
                guaranteedIntegrityRadioButton.Checked = true;
            }
            // Guaranteed integrity exlcuding obsolete?
            else if (policy == UAEndpointSelectionPolicy.GuaranteedIntegrityExcludingObsolete)
            {
                guaranteedIntegrityExcludingObsoleteRadioButton.Checked = true;
            }
            // Guaranteed integrity and confidentiality?
            else if (policy == UAEndpointSelectionPolicy.GuaranteedIntegrityAndConfidentiality)
            {
                guaranteedIntegrityAndConfidentialityRadioButton.Checked = true;
            }
            // Fully secured?
            else if (policy == UAEndpointSelectionPolicy.FullySecured)
            {
                fullySecuredRadioButton.Checked = true;
            }
            else
            {
                // No preset matches, for example after a custom edit, so all six buttons are
                // cleared. Unchecking a button that is already unchecked raises no event.
                defaultRadioButton.Checked = false;
                noMessageSecurityRadioButton.Checked = false;
                guaranteedIntegrityRadioButton.Checked = false;
                guaranteedIntegrityExcludingObsoleteRadioButton.Checked = false;
                guaranteedIntegrityAndConfidentialityRadioButton.Checked = false;
                fullySecuredRadioButton.Checked = false;
            }

            // Security requirements
            requireAuthenticationCheckBox.Checked = policy?.RequireAuthentication ?? false;
            // With a null policy all three boxes are unchecked.
            requireConfidentialityCheckBox.Checked = policy?.RequireConfidentiality ?? false;
            requireIntegrityCheckBox.Checked = policy?.RequireIntegrity ?? false;

            // During the initialization of control, sometimes policy is missing and it is not possible to calculate rankings.
            DisplaySecurityRanking(authenticationRankingLabel, policy?.CommunicationSecurityRanking.Authentication ?? Sign.Zero);
            // The rankings come from the policy's CommunicationSecurityRanking, so they follow the
            // requirement flags and communication profile just displayed.
            DisplaySecurityRanking(confidentialityRankingLabel, policy?.CommunicationSecurityRanking.Confidentiality ?? Sign.Zero);
            DisplaySecurityRanking(integrityRankingLabel, policy?.CommunicationSecurityRanking.Integrity ?? Sign.Zero);

            // A null policy gives null text, which leaves the label empty.
            isPreciseLabel.Text = policy?.IsPrecise.ToYesOrNoStringCapitalized();

            // Refreshed on every rebuild, including a null policy.
            DisplayMessages(messagesPanel1, policy);

            // Assigned last, so _policy still refers to the previous policy while the controls
            // above are being filled.
            _policy = policy;
        }

        /// <summary>
        /// Drawn like the security policy combo box, with obsolete standard profiles struck out.
        /// </summary>
        private void transportProfileDisplayNameComboBox_DrawItem([NotNull] object sender, [NotNull] DrawItemEventArgs e)
        {
            DisplayNameItem item = null;

            if (e.Index >= 0)
            {
                // Only DisplayNameItem objects are added to this list, so the cast holds for any
                // valid index.
                item = (DisplayNameItem) transportProfileDisplayNameComboBox.Items[e.Index];
            }

            e.DrawBackground();

            if (item != null)
            {
                // A new struck-out Font is built for each obsolete item as it is drawn.
                var font = item.IsObsolete
                    ? new Font(transportProfileDisplayNameComboBox.Font, FontStyle.Strikeout)
                    : transportProfileDisplayNameComboBox.Font;
                var brush = new SolidBrush(
                    Enabled
                        ? transportProfileDisplayNameComboBox.ForeColor
                        : Color.FromKnownColor(KnownColor.ControlDark));
                // Item Text is drawn, so "- any -" and "- unknown -" appear even though their
                // DisplayName is empty.
                e.Graphics.DrawString(item.Text, font, brush, e.Bounds);
            }

            e.DrawFocusRectangle();
        }

        /// <summary>
        /// A concrete transport profile pins down the protocol and data encoding where it can. "-
        /// any -" and "- unknown -" have an empty DisplayName and change neither.
        /// </summary>
        private void transportProfileDisplayNameComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Process this event only if it was not initiated from SetEndpointSelectionPolicy
            if (_inSetValue) return;

            // The flag stops the protocol and data-encoding handlers from reacting to the
            // selections made below. Without it, picking a concrete protocol or encoding there
            // would make those handlers force the transport profile back to "- any -", undoing the
            // choice the user just made.
            _inControlChanged = true;
            try
            {
                // (Note: ReSharper complains that this (cast) operation sometimes yields null. The documentation suggests it never will.)
                var transportProfileDisplayName = ((DisplayNameItem) transportProfileDisplayNameComboBox.SelectedItem).DisplayName;

                // Is this other than "Any"?
                if (!string.IsNullOrEmpty(transportProfileDisplayName))
                {
                    // The candidate protocol and encoding names are looked up by URI string rather
                    // than by display name.
                    var transportProfileUriString = UATransportProfileUriStrings.DisplayNameToUriString(transportProfileDisplayName);

                    // Memoized so the sequence is enumerated only once across Any,
                    // HasLengthAtLeast and First.
                    var candidateProtocolNames = UATransportProfileUriStrings.GetProtocolNames(transportProfileUriString).MemoizeAll();
                    if (candidateProtocolNames.Any())
                    {
                        // Exactly one candidate selects that protocol; two or more select "- any
                        // -", because the profile does not pin the protocol down. No candidates
                        // leaves the combo box as it is.
                        var protocolText = candidateProtocolNames.HasLengthAtLeast(2) ? AnyProtocolText : candidateProtocolNames.First();
                        // The chosen text must already be an item, because First throws
                        // InvalidOperationException if none matches. "- any -" is always present,
                        // and a single candidate must be one of the standard protocol names or the
                        // protocol of the policy currently shown.
                        protocolComboBox.SelectedItem = protocolComboBox.Items.Cast<string>().First((item) => item == protocolText);
                    }

                    // Uses the same one, many or none rule as the protocols.
                    var candidateDataEncodingNames = UATransportProfileUriStrings.GetDataEncodingNames(transportProfileUriString).MemoizeAll();
                    if (candidateDataEncodingNames.Any())
                    {
                        var dataEncodingText = candidateDataEncodingNames.HasLengthAtLeast(2) ? AnyDataEncodingText : candidateDataEncodingNames.First();
                        // Here a single candidate must be "Binary", "XML" or the encoding of the
                        // policy currently shown.
                        dataEncodingComboBox.SelectedItem = dataEncodingComboBox.Items.Cast<string>().First((item) => item == dataEncodingText);
                    }
                }
            }
            finally
            {
                // Cleared in finally so that an exception from the lookups cannot leave the
                // protocol and encoding handlers permanently ignoring events.
                _inControlChanged = false;
            }

            // Runs after the flag is cleared, so the cascaded protocol and encoding changes are
            // folded into the policy in a single pass.
            UpdateCustom();
        }

        /// <summary>
        /// Writes the current custom choices into the policy and redisplays it, so the rankings,
        /// messages, specifier and preset buttons follow every edit.
        /// </summary>
        private void UpdateCustom()
        {
            // The returned object is _policy itself, updated in place. The policy passed back into
            // SetEndpointSelectionPolicy is therefore the same instance. It is null before the
            // first SetEndpointSelectionPolicy call, and in that case nothing happens.
            var policy = GetEndpointSelectionPolicy();
            // Nothing happens while no policy has been set.
            if (policy != null)
            {
                // These are exactly the values that hide the advanced-settings label, so any
                // custom edit resets the advanced settings and hides that label.
                policy.AllowZeroSecurityLevel = true;
                policy.EnforceSamePort = true;
                policy.EnforceSameSite = true;
                policy.MessageSecurityPreference = Sign.Negative;
                policy.RejectObsoleteSecurityPolicies = false;
                // SetEndpointSelectionPolicy sets _inSetValue, so the rebuild's own change events
                // do not call UpdateCustom again and there is no loop.
                SetEndpointSelectionPolicy(policy);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed disposal releases the components container, which owns toolTip1.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base disposal disposes the child controls added to Controls in
            // InitializeComponent.
            base.Dispose(disposing);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ToolTip toolTip1;
        /// <summary>
        /// Owner-drawn drop-down list holding DisplayNameItem objects, so selection goes through
        /// SelectedItem.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ComboBox securityPolicyDisplayNameComboBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label label1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label label2;
        /// <summary>
        /// Drop-down list of plain strings, read back through its Text.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ComboBox messageSecurityModeComboBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label label3;
        /// <summary>
        /// Drop-down list of plain strings; a concrete choice forces the transport profile to "-
        /// any -".
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ComboBox dataEncodingComboBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label label4;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label label5;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label label6;
        /// <summary>
        /// Checked only when the displayed policy compares equal to
        /// UAEndpointSelectionPolicy.Default.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private RadioButton defaultRadioButton;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private RadioButton noMessageSecurityRadioButton;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private RadioButton guaranteedIntegrityRadioButton;
        /// <summary>
        /// Visible whenever any of the five advanced settings differs from the values that
        /// UpdateCustom writes, and also for a null policy.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonWrapLabel advancedSettingsSpecifiedKryptonWrapLabel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private RadioButton guaranteedIntegrityExcludingObsoleteRadioButton;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private RadioButton guaranteedIntegrityAndConfidentialityRadioButton;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label label7;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Label communicationProfileSpecifierLabel;
        // ReSharper disable once RedundantNameQualifier
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ComboBox protocolComboBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label label8;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label label9;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label label10;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label label11;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label label12;
        /// <summary>
        /// Filled by DisplayMessages from the value analyzer on every redisplay.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private BriviNex.BaseLib.Forms.Common.MessagesPanel messagesPanel1;
        /// <summary>
        /// The three ranking labels receive a text and an icon from DisplaySecurityRanking.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Label authenticationRankingLabel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Label confidentialityRankingLabel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Label integrityRankingLabel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label label16;
        /// <summary>
        /// Owner-drawn drop-down list of DisplayNameItem objects; its selection drives the protocol
        /// and data-encoding combo boxes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ComboBox transportProfileDisplayNameComboBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label label17;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private RadioButton fullySecuredRadioButton;
        /// <summary>
        /// The three requirement check boxes are written into the policy on every
        /// GetEndpointSelectionPolicy call.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private CheckBox requireAuthenticationCheckBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label label13;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private CheckBox requireConfidentialityCheckBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private CheckBox requireIntegrityCheckBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label label14;
        /// <summary>
        /// Shows Yes or No text for IsPrecise, and is left empty for a null policy.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Label isPreciseLabel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label label18;
        /// <summary>
        /// Together with label19, this forms the legend explaining that struck-out list entries are
        /// obsolete.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label label15;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label label19;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UAEndpointSelectionPolicyBasicControl));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.securityPolicyDisplayNameComboBox = new System.Windows.Forms.ComboBox();
            this.messageSecurityModeComboBox = new System.Windows.Forms.ComboBox();
            this.dataEncodingComboBox = new System.Windows.Forms.ComboBox();
            this.defaultRadioButton = new System.Windows.Forms.RadioButton();
            this.noMessageSecurityRadioButton = new System.Windows.Forms.RadioButton();
            this.guaranteedIntegrityRadioButton = new System.Windows.Forms.RadioButton();
            this.guaranteedIntegrityExcludingObsoleteRadioButton = new System.Windows.Forms.RadioButton();
            this.guaranteedIntegrityAndConfidentialityRadioButton = new System.Windows.Forms.RadioButton();
            this.communicationProfileSpecifierLabel = new System.Windows.Forms.Label();
            this.fullySecuredRadioButton = new System.Windows.Forms.RadioButton();
            this.protocolComboBox = new System.Windows.Forms.ComboBox();
            this.transportProfileDisplayNameComboBox = new System.Windows.Forms.ComboBox();
            this.requireAuthenticationCheckBox = new System.Windows.Forms.CheckBox();
            this.requireConfidentialityCheckBox = new System.Windows.Forms.CheckBox();
            this.requireIntegrityCheckBox = new System.Windows.Forms.CheckBox();
            this.isPreciseLabel = new System.Windows.Forms.Label();
            this.advancedSettingsSpecifiedKryptonWrapLabel = new BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonWrapLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.authenticationRankingLabel = new System.Windows.Forms.Label();
            this.confidentialityRankingLabel = new System.Windows.Forms.Label();
            this.integrityRankingLabel = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.messagesPanel1 = new BriviNex.BaseLib.Forms.Common.MessagesPanel();
            this.label15 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // securityPolicyDisplayNameComboBox
            // 
            this.securityPolicyDisplayNameComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.securityPolicyDisplayNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.securityPolicyDisplayNameComboBox.FormattingEnabled = true;
            this.securityPolicyDisplayNameComboBox.Location = new System.Drawing.Point(120, 72);
            this.securityPolicyDisplayNameComboBox.Name = "securityPolicyDisplayNameComboBox";
            this.securityPolicyDisplayNameComboBox.Size = new System.Drawing.Size(171, 21);
            this.securityPolicyDisplayNameComboBox.TabIndex = 5;
            this.toolTip1.SetToolTip(this.securityPolicyDisplayNameComboBox, "Specifies the display name of the required security policy of the endpoint. Obsol" +
        "ete policies are struck over.");
            this.securityPolicyDisplayNameComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.securityPolicyDisplayNameComboBox_DrawItem);
            this.securityPolicyDisplayNameComboBox.SelectedIndexChanged += new System.EventHandler(this.securityPolicyDisplayNameComboBox_SelectedIndexChanged);
            // 
            // messageSecurityModeComboBox
            // 
            this.messageSecurityModeComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.messageSecurityModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.messageSecurityModeComboBox.FormattingEnabled = true;
            this.messageSecurityModeComboBox.Location = new System.Drawing.Point(171, 45);
            this.messageSecurityModeComboBox.Name = "messageSecurityModeComboBox";
            this.messageSecurityModeComboBox.Size = new System.Drawing.Size(121, 21);
            this.messageSecurityModeComboBox.TabIndex = 3;
            this.toolTip1.SetToolTip(this.messageSecurityModeComboBox, "Specifies what security should be applied to messages exchanges during a Session" +
        ".");
            this.messageSecurityModeComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.messageSecurityModeComboBox_DrawItem);
            this.messageSecurityModeComboBox.SelectedIndexChanged += new System.EventHandler(this.messageSecurityModeComboBox_SelectedIndexChanged);
            // 
            // dataEncodingComboBox
            // 
            this.dataEncodingComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.dataEncodingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dataEncodingComboBox.FormattingEnabled = true;
            this.dataEncodingComboBox.Location = new System.Drawing.Point(170, 129);
            this.dataEncodingComboBox.Name = "dataEncodingComboBox";
            this.dataEncodingComboBox.Size = new System.Drawing.Size(121, 21);
            this.dataEncodingComboBox.TabIndex = 9;
            this.toolTip1.SetToolTip(this.dataEncodingComboBox, "Specifies which data encodings are allowed.");
            this.dataEncodingComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.dataEncodingComboBox_DrawItem);
            this.dataEncodingComboBox.SelectedIndexChanged += new System.EventHandler(this.dataEncodingComboBox_SelectedIndexChanged);
            // 
            // defaultRadioButton
            // 
            this.defaultRadioButton.Image = global::BriviNex.EasyOpc.Properties.Resources.Home;
            this.defaultRadioButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.defaultRadioButton.Location = new System.Drawing.Point(331, 66);
            this.defaultRadioButton.Name = "defaultRadioButton";
            this.defaultRadioButton.Size = new System.Drawing.Size(176, 25);
            this.defaultRadioButton.TabIndex = 17;
            this.defaultRadioButton.TabStop = true;
            this.defaultRadioButton.Text = "      &Default (best interoperability)";
            this.toolTip1.SetToolTip(this.defaultRadioButton, "Allows all kinds of connections, and prefers connections with no message security" +
        ".");
            this.defaultRadioButton.UseVisualStyleBackColor = true;
            this.defaultRadioButton.CheckedChanged += new System.EventHandler(this.defaultRadioButton_CheckedChanged);
            // 
            // noMessageSecurityRadioButton
            // 
            this.noMessageSecurityRadioButton.AutoSize = true;
            this.noMessageSecurityRadioButton.Location = new System.Drawing.Point(331, 46);
            this.noMessageSecurityRadioButton.Name = "noMessageSecurityRadioButton";
            this.noMessageSecurityRadioButton.Size = new System.Drawing.Size(123, 17);
            this.noMessageSecurityRadioButton.TabIndex = 16;
            this.noMessageSecurityRadioButton.TabStop = true;
            this.noMessageSecurityRadioButton.Text = "&No message security";
            this.toolTip1.SetToolTip(this.noMessageSecurityRadioButton, "Allows only connections with no message security.");
            this.noMessageSecurityRadioButton.UseVisualStyleBackColor = true;
            this.noMessageSecurityRadioButton.CheckedChanged += new System.EventHandler(this.noMessageSecurityRadioButton_CheckedChanged);
            // 
            // guaranteedIntegrityRadioButton
            // 
            this.guaranteedIntegrityRadioButton.AutoSize = true;
            this.guaranteedIntegrityRadioButton.Location = new System.Drawing.Point(331, 93);
            this.guaranteedIntegrityRadioButton.Name = "guaranteedIntegrityRadioButton";
            this.guaranteedIntegrityRadioButton.Size = new System.Drawing.Size(120, 17);
            this.guaranteedIntegrityRadioButton.TabIndex = 18;
            this.guaranteedIntegrityRadioButton.TabStop = true;
            this.guaranteedIntegrityRadioButton.Text = "Guaranteed &integrity";
            this.toolTip1.SetToolTip(this.guaranteedIntegrityRadioButton, "Endpoint selection policy that guarantees communication integrity.");
            this.guaranteedIntegrityRadioButton.UseVisualStyleBackColor = true;
            this.guaranteedIntegrityRadioButton.CheckedChanged += new System.EventHandler(this.guaranteedIntegrityRadioButton_CheckedChanged);
            // 
            // guaranteedIntegrityExcludingObsoleteRadioButton
            // 
            this.guaranteedIntegrityExcludingObsoleteRadioButton.Location = new System.Drawing.Point(331, 116);
            this.guaranteedIntegrityExcludingObsoleteRadioButton.Name = "guaranteedIntegrityExcludingObsoleteRadioButton";
            this.guaranteedIntegrityExcludingObsoleteRadioButton.Size = new System.Drawing.Size(181, 34);
            this.guaranteedIntegrityExcludingObsoleteRadioButton.TabIndex = 19;
            this.guaranteedIntegrityExcludingObsoleteRadioButton.TabStop = true;
            this.guaranteedIntegrityExcludingObsoleteRadioButton.Text = "Guaranteed integrity (e&xcluding obsolete security policies)";
            this.toolTip1.SetToolTip(this.guaranteedIntegrityExcludingObsoleteRadioButton, "Endpoint selection policy that guarantees communication integrity, excluding obs" +
        "olete security policies.");
            this.guaranteedIntegrityExcludingObsoleteRadioButton.UseVisualStyleBackColor = true;
            this.guaranteedIntegrityExcludingObsoleteRadioButton.CheckedChanged += new System.EventHandler(this.guaranteedIntegrityExcludingObsoleteRadioButton_CheckedChanged);
            // 
            // guaranteedIntegrityAndConfidentialityRadioButton
            // 
            this.guaranteedIntegrityAndConfidentialityRadioButton.Location = new System.Drawing.Point(331, 149);
            this.guaranteedIntegrityAndConfidentialityRadioButton.Name = "guaranteedIntegrityAndConfidentialityRadioButton";
            this.guaranteedIntegrityAndConfidentialityRadioButton.Size = new System.Drawing.Size(181, 34);
            this.guaranteedIntegrityAndConfidentialityRadioButton.TabIndex = 20;
            this.guaranteedIntegrityAndConfidentialityRadioButton.TabStop = true;
            this.guaranteedIntegrityAndConfidentialityRadioButton.Text = "Guaranteed integrity and &confidentiality";
            this.toolTip1.SetToolTip(this.guaranteedIntegrityAndConfidentialityRadioButton, "Endpoint selection policy that guarantees communication integrity and confidenti" +
        "ality, excluding obsolete security policies.");
            this.guaranteedIntegrityAndConfidentialityRadioButton.UseVisualStyleBackColor = true;
            this.guaranteedIntegrityAndConfidentialityRadioButton.CheckedChanged += new System.EventHandler(this.guaranteedIntegrityAndConfidentialityRadioButton_CheckedChanged);
            // 
            // communicationProfileSpecifierLabel
            // 
            this.communicationProfileSpecifierLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.communicationProfileSpecifierLabel.Location = new System.Drawing.Point(102, 5);
            this.communicationProfileSpecifierLabel.Name = "communicationProfileSpecifierLabel";
            this.communicationProfileSpecifierLabel.Size = new System.Drawing.Size(208, 18);
            this.communicationProfileSpecifierLabel.TabIndex = 1;
            this.communicationProfileSpecifierLabel.Text = "(CommunicationProfileSpecifier)";
            this.communicationProfileSpecifierLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.toolTip1.SetToolTip(this.communicationProfileSpecifierLabel, "Communication profile specifier in string form, <MessageSecurityMode>:<SecurityP" +
        "olicy>:<DataEncoding>.");
            // 
            // fullySecuredRadioButton
            // 
            this.fullySecuredRadioButton.Image = global::BriviNex.EasyOpc.Properties.Resources.Lock;
            this.fullySecuredRadioButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.fullySecuredRadioButton.Location = new System.Drawing.Point(331, 185);
            this.fullySecuredRadioButton.Name = "fullySecuredRadioButton";
            this.fullySecuredRadioButton.Size = new System.Drawing.Size(123, 25);
            this.fullySecuredRadioButton.TabIndex = 21;
            this.fullySecuredRadioButton.TabStop = true;
            this.fullySecuredRadioButton.Text = "      &Fully secured";
            this.toolTip1.SetToolTip(this.fullySecuredRadioButton, "An endpoint selection policy that guarantees integrity, confidentiality and authe" +
        "ntication, with additional safeguards.");
            this.fullySecuredRadioButton.UseVisualStyleBackColor = true;
            this.fullySecuredRadioButton.CheckedChanged += new System.EventHandler(this.fullySecuredRadioButton_CheckedChanged);
            // 
            // protocolComboBox
            // 
            this.protocolComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.protocolComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.protocolComboBox.FormattingEnabled = true;
            this.protocolComboBox.Location = new System.Drawing.Point(60, 129);
            this.protocolComboBox.Name = "protocolComboBox";
            this.protocolComboBox.Size = new System.Drawing.Size(91, 21);
            this.protocolComboBox.TabIndex = 7;
            this.toolTip1.SetToolTip(this.protocolComboBox, "Specifies the name of the protocol of the endpoint.");
            this.protocolComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.protocolComboBox_DrawItem);
            this.protocolComboBox.SelectedIndexChanged += new System.EventHandler(this.protocolComboBox_SelectedIndexChanged);
            // 
            // transportProfileDisplayNameComboBox
            // 
            this.transportProfileDisplayNameComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.transportProfileDisplayNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.transportProfileDisplayNameComboBox.FormattingEnabled = true;
            this.transportProfileDisplayNameComboBox.Location = new System.Drawing.Point(105, 157);
            this.transportProfileDisplayNameComboBox.Name = "transportProfileDisplayNameComboBox";
            this.transportProfileDisplayNameComboBox.Size = new System.Drawing.Size(186, 21);
            this.transportProfileDisplayNameComboBox.TabIndex = 12;
            this.toolTip1.SetToolTip(this.transportProfileDisplayNameComboBox, "Specifies the display name of the required transport profile of the endpoint.");
            this.transportProfileDisplayNameComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.transportProfileDisplayNameComboBox_DrawItem);
            this.transportProfileDisplayNameComboBox.SelectedIndexChanged += new System.EventHandler(this.transportProfileDisplayNameComboBox_SelectedIndexChanged);
            // 
            // requireAuthenticationCheckBox
            // 
            this.requireAuthenticationCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.requireAuthenticationCheckBox.AutoSize = true;
            this.requireAuthenticationCheckBox.Location = new System.Drawing.Point(361, 270);
            this.requireAuthenticationCheckBox.Name = "requireAuthenticationCheckBox";
            this.requireAuthenticationCheckBox.Size = new System.Drawing.Size(15, 14);
            this.requireAuthenticationCheckBox.TabIndex = 27;
            this.toolTip1.SetToolTip(this.requireAuthenticationCheckBox, "Specifies whether authentication of the communication parties is required.");
            this.requireAuthenticationCheckBox.UseVisualStyleBackColor = true;
            this.requireAuthenticationCheckBox.CheckedChanged += new System.EventHandler(this.requireAuthenticationCheckBox_CheckedChanged);
            // 
            // requireConfidentialityCheckBox
            // 
            this.requireConfidentialityCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.requireConfidentialityCheckBox.AutoSize = true;
            this.requireConfidentialityCheckBox.Location = new System.Drawing.Point(361, 286);
            this.requireConfidentialityCheckBox.Name = "requireConfidentialityCheckBox";
            this.requireConfidentialityCheckBox.Size = new System.Drawing.Size(15, 14);
            this.requireConfidentialityCheckBox.TabIndex = 30;
            this.toolTip1.SetToolTip(this.requireConfidentialityCheckBox, "Specifies whether communication confidentiality is required (usually provided by" +
        " encryption).");
            this.requireConfidentialityCheckBox.UseVisualStyleBackColor = true;
            this.requireConfidentialityCheckBox.CheckedChanged += new System.EventHandler(this.requireConfidentialityCheckBox_CheckedChanged);
            // 
            // requireIntegrityCheckBox
            // 
            this.requireIntegrityCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.requireIntegrityCheckBox.AutoSize = true;
            this.requireIntegrityCheckBox.Location = new System.Drawing.Point(361, 302);
            this.requireIntegrityCheckBox.Name = "requireIntegrityCheckBox";
            this.requireIntegrityCheckBox.Size = new System.Drawing.Size(15, 14);
            this.requireIntegrityCheckBox.TabIndex = 33;
            this.toolTip1.SetToolTip(this.requireIntegrityCheckBox, "Specifies whether communication integrity is required (usually provided by signin" +
        "g).");
            this.requireIntegrityCheckBox.UseVisualStyleBackColor = true;
            this.requireIntegrityCheckBox.CheckedChanged += new System.EventHandler(this.requireIntegrityCheckBox_CheckedChanged);
            // 
            // isPreciseLabel
            // 
            this.isPreciseLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.isPreciseLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.isPreciseLabel.Location = new System.Drawing.Point(238, 331);
            this.isPreciseLabel.Name = "isPreciseLabel";
            this.isPreciseLabel.Size = new System.Drawing.Size(90, 16);
            this.isPreciseLabel.TabIndex = 35;
            this.isPreciseLabel.Text = "(IsPrecise)";
            this.isPreciseLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.isPreciseLabel, "Whether the endpoint selection policy determines an endpoint with precise securit" +
        "y and transport parameters.");
            // 
            // advancedSettingsSpecifiedKryptonWrapLabel
            // 
            this.advancedSettingsSpecifiedKryptonWrapLabel.AutoSize = false;
            this.advancedSettingsSpecifiedKryptonWrapLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.advancedSettingsSpecifiedKryptonWrapLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(57)))), ((int)(((byte)(91)))));
            this.advancedSettingsSpecifiedKryptonWrapLabel.Image = global::BriviNex.EasyOpc.Properties.Resources.information_balloon;
            this.advancedSettingsSpecifiedKryptonWrapLabel.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.advancedSettingsSpecifiedKryptonWrapLabel.Location = new System.Drawing.Point(3, 187);
            this.advancedSettingsSpecifiedKryptonWrapLabel.Name = "advancedSettingsSpecifiedKryptonWrapLabel";
            this.advancedSettingsSpecifiedKryptonWrapLabel.Size = new System.Drawing.Size(312, 36);
            this.advancedSettingsSpecifiedKryptonWrapLabel.Text = "      Advanced settings are specified that cannot be individually viewed or chan" +
    "ged in this part of the page.";
            this.advancedSettingsSpecifiedKryptonWrapLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.advancedSettingsSpecifiedKryptonWrapLabel, "Switch to the Advanced or Properties tab, if available, to view or modify the set" +
        "tings not shown here.");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 75);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "&Security policy name:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(47, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(121, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "&Message security mode:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(167, 113);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Data &encoding:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(4, 4);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(94, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Custom (basic):";
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label5.Location = new System.Drawing.Point(321, 4);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(2, 220);
            this.label5.TabIndex = 13;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(332, 4);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "Predefined:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(332, 17);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(143, 13);
            this.label7.TabIndex = 15;
            this.label7.Text = "(in order of security provided)";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(60, 113);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(49, 13);
            this.label8.TabIndex = 6;
            this.label8.Text = "&Protocol:";
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(118, 251);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(210, 13);
            this.label9.TabIndex = 23;
            this.label9.Text = "The current policy is capable of providing...";
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label10.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label10.Location = new System.Drawing.Point(133, 268);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(87, 16);
            this.label10.TabIndex = 25;
            this.label10.Text = "Authentication:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label11.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label11.Location = new System.Drawing.Point(133, 284);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(87, 16);
            this.label11.TabIndex = 28;
            this.label11.Text = "Confidentiality:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label12
            // 
            this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label12.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label12.Location = new System.Drawing.Point(133, 300);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(87, 16);
            this.label12.TabIndex = 31;
            this.label12.Text = "Integrity:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // authenticationRankingLabel
            // 
            this.authenticationRankingLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.authenticationRankingLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.authenticationRankingLabel.Location = new System.Drawing.Point(238, 268);
            this.authenticationRankingLabel.Name = "authenticationRankingLabel";
            this.authenticationRankingLabel.Size = new System.Drawing.Size(92, 16);
            this.authenticationRankingLabel.TabIndex = 26;
            this.authenticationRankingLabel.Text = "(AuthenticationR.)";
            this.authenticationRankingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // confidentialityRankingLabel
            // 
            this.confidentialityRankingLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.confidentialityRankingLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.confidentialityRankingLabel.Location = new System.Drawing.Point(238, 284);
            this.confidentialityRankingLabel.Name = "confidentialityRankingLabel";
            this.confidentialityRankingLabel.Size = new System.Drawing.Size(92, 16);
            this.confidentialityRankingLabel.TabIndex = 29;
            this.confidentialityRankingLabel.Text = "(ConfidentialityR.)";
            this.confidentialityRankingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // integrityRankingLabel
            // 
            this.integrityRankingLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.integrityRankingLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.integrityRankingLabel.Location = new System.Drawing.Point(238, 300);
            this.integrityRankingLabel.Name = "integrityRankingLabel";
            this.integrityRankingLabel.Size = new System.Drawing.Size(90, 16);
            this.integrityRankingLabel.TabIndex = 32;
            this.integrityRankingLabel.Text = "(IntegrityR.)";
            this.integrityRankingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label16
            // 
            this.label16.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label16.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label16.Location = new System.Drawing.Point(4, 226);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(518, 2);
            this.label16.TabIndex = 22;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(13, 160);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(86, 13);
            this.label17.TabIndex = 11;
            this.label17.Text = "&Transport profile:";
            // 
            // label13
            // 
            this.label13.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(344, 251);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(47, 13);
            this.label13.TabIndex = 24;
            this.label13.Text = "Re&quire:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(294, 145);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(16, 13);
            this.label14.TabIndex = 10;
            this.label14.Text = "or";
            // 
            // label18
            // 
            this.label18.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label18.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label18.Location = new System.Drawing.Point(105, 331);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(130, 16);
            this.label18.TabIndex = 34;
            this.label18.Text = "Is this a precise policy:";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // messagesPanel1
            // 
            this.messagesPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.messagesPanel1.ErrorImage = ((System.Drawing.Image)(resources.GetObject("messagesPanel1.ErrorImage")));
            this.messagesPanel1.Location = new System.Drawing.Point(3, 367);
            this.messagesPanel1.Name = "messagesPanel1";
            this.messagesPanel1.Size = new System.Drawing.Size(519, 83);
            this.messagesPanel1.TabIndex = 36;
            this.messagesPanel1.WarningImage = ((System.Drawing.Image)(resources.GetObject("messagesPanel1.WarningImage")));
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Strikeout, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(4, 17);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(64, 13);
            this.label15.TabIndex = 38;
            this.label15.Text = "Stricken-out";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(64, 17);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(113, 13);
            this.label19.TabIndex = 40;
            this.label19.Text = "elements are obsolete.";
            // 
            // UAEndpointSelectionPolicyBasicControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label19);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.isPreciseLabel);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.requireIntegrityCheckBox);
            this.Controls.Add(this.requireConfidentialityCheckBox);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.requireAuthenticationCheckBox);
            this.Controls.Add(this.fullySecuredRadioButton);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.transportProfileDisplayNameComboBox);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.integrityRankingLabel);
            this.Controls.Add(this.confidentialityRankingLabel);
            this.Controls.Add(this.authenticationRankingLabel);
            this.Controls.Add(this.messagesPanel1);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.protocolComboBox);
            this.Controls.Add(this.communicationProfileSpecifierLabel);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.guaranteedIntegrityAndConfidentialityRadioButton);
            this.Controls.Add(this.guaranteedIntegrityExcludingObsoleteRadioButton);
            this.Controls.Add(this.advancedSettingsSpecifiedKryptonWrapLabel);
            this.Controls.Add(this.guaranteedIntegrityRadioButton);
            this.Controls.Add(this.noMessageSecurityRadioButton);
            this.Controls.Add(this.defaultRadioButton);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.dataEncodingComboBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.messageSecurityModeComboBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.securityPolicyDisplayNameComboBox);
            this.Name = "UAEndpointSelectionPolicyBasicControl";
            this.Size = new System.Drawing.Size(525, 450);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
