/*
 * A Windows Forms user control that shows an endpoint selection policy and lets the user edit it.
 * SetValue loads a policy into the combo boxes, check boxes, radio buttons, ranking labels and
 * message panel, and keeps it in _policy; GetValue writes the control state back into a policy.
 * Any edit to a basic control goes through UpdateCustom, which resets the advanced settings, reads
 * the controls into the kept policy and reloads it, so the derived labels refresh. The radio
 * buttons load predefined policies instead. The _inSetValue and _inControlChanged flags stop
 * handlers from reacting to changes the code makes itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Forms.Internal;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.Properties;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
    /// <summary>
    /// Two-way editor for one endpoint selection policy, reached through IValueControl's untyped
    /// GetValue and SetValue as well as the typed overloads. The control does not own the policy
    /// object it is given. It keeps a reference so that later edits and reads can work on it.
    /// </summary>
    [ToolboxItem(false)]
    [Designable(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.58.451.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class UAEndpointSelectionPolicyControl : UserControl, IValueControl
    {
        // fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _inControlChanged;
        /// <summary>
        /// True for the whole of SetValue. Every change handler tests it, so filling the controls
        /// from a policy never counts as a user edit. Without it, a radio button checked during
        /// loading would call SetValue again and recurse.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _inSetValue;
        /// <summary>
        /// The policy last loaded by SetValue, or null before the first load. GetValue copies the
        /// advanced settings from it, and UpdateCustom edits it in place. While it is null, user
        /// edits change no policy.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private UAEndpointSelectionPolicy _policy;
        /// <summary>
        /// Container for designer components such as the tool tip; Dispose releases it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private System.ComponentModel.IContainer components;

        // constructors
        public UAEndpointSelectionPolicyControl()
        {
            // Builds the child controls and wires their handlers. The combo boxes stay empty until
            // the first SetValue fills them.
            InitializeComponent();
        }

        /// <summary>
        /// Fills the panel's three lists from the policy. When there is at least one error,
        /// warnings and info are replaced by empty sequences, so errors are shown alone. For
        /// example, one error and two warnings give one error and no warnings. Also called from
        /// SetValueInternal whenever a policy is loaded.
        /// </summary>
        internal static void DisplayMessages([NotNull] MessagesPanel messagesPanel, [NotNull] UAEndpointSelectionPolicy policy)
        {
            IEnumerable<string> errorMessages = policy.GetErrorMessages();
            bool anyErrorMessages = errorMessages.Any();
            IEnumerable<string> warningMessages = anyErrorMessages ? Enumerable.Empty<string>() : policy.GetWarningMessages();
            IEnumerable<string> infoMessages = anyErrorMessages ? Enumerable.Empty<string>() : policy.GetInfoMessages();
            messagesPanel.ErrorMessages = errorMessages.ToObservableCollection();
            messagesPanel.WarningMessages = warningMessages.ToObservableCollection();
            messagesPanel.InfoMessages = infoMessages.ToObservableCollection();
        }

        /// <summary>
        /// All five "any" texts are the same string. The controls are matched by their displayed
        /// text, so a real protocol or encoding with this exact name could not be told apart from
        /// "any".
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static string AnyDataEncodingText => "- any -";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static string AnyMessageSecurityText => "- any -";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static string AnyProtocolText => "- any -";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static string AnySecurityPolicyText => "- any -";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static string AnyTransportProfileText => "- any -";

        /// <summary>
        /// Shown only when SetValueInternal meets a modes value outside the listed cases. GetValue
        /// matches none of its branches for this text and leaves AllowedMessageSecurityModes
        /// unchanged, so the combination survives a round trip.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static string CombinationMessageSecurityText => "- combination -";

        /// <summary>
        /// Like the combination text, this only appears when loading an Invalid value, and GetValue
        /// leaves the modes unchanged when it is selected.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static string InvalidMessageSecurityText => "- invalid -";

        /// <summary>
        /// The three mode texts must match the items SetValueInternal adds, because GetValue maps
        /// the selection back to a mode by text comparison.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static string NoneMessageSecurityText => "None";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static string SignMessageSecurityText => "Sign";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static string SignAndEncryptMessageSecurityText => "Sign and encrypt";

        /// <summary>
        /// Selected when a policy names a security policy only by URI string and has no display
        /// name. GetValue skips this item, so the URI string in the target policy is left as it
        /// was.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static string UnknownSecurityPolicyText => "- unknown -";

        /// <summary>
        /// Same role as the security policy unknown text, for the transport profile URI string.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static string UnknownTransportProfileText => "- unknown -";

        /// <summary>
        /// Picks one of three texts and a matching 12×12 icon from the sign, in the order Never,
        /// Sometimes, Always. The six leading spaces move the text past the icon, which the
        /// designer aligns middle-left.
        /// </summary>
        private static void DisplaySecurityRanking([NotNull] Label label, Sign securityRanking)
        {
            string text = securityRanking.SelectNotNull("Never", "Sometimes", "Always");
            Image image = securityRanking.SelectNotNull(new Bitmap(Resources.Delete, 12, 12), new Bitmap(Resources.Question, 12, 12), new Bitmap(Resources.Ok, 12, 12));
            label.Text = "      " + text;
            label.Image = image;
        }

        /// <summary>
        /// Writes the visible state into the given policy. Combo boxes whose selection is
        /// "unknown", "invalid" or "combination", or is missing, leave the matching policy values
        /// untouched. Other choices map to mode values, to names, or to an empty string for "any".
        /// </summary>
        public void GetValue([NotNull] UAEndpointSelectionPolicy policy)
        {
            // messageSecurityModeComboBox
            if (messageSecurityModeComboBox.Text == NoneMessageSecurityText)
            {
                policy.AllowedMessageSecurityModes = UAMessageSecurityModes.None;
            }
            else if (messageSecurityModeComboBox.Text == SignMessageSecurityText)
            {
                policy.AllowedMessageSecurityModes = UAMessageSecurityModes.Sign;
            }
            else if (messageSecurityModeComboBox.Text == SignAndEncryptMessageSecurityText)
            {
                policy.AllowedMessageSecurityModes = UAMessageSecurityModes.SignAndEncrypt;
            }
            else if (messageSecurityModeComboBox.Text == AnyMessageSecurityText)
            {
                policy.AllowedMessageSecurityModes = UAMessageSecurityModes.Any;
            }

            // securityPolicyDisplayNameComboBox
            DisplayNameItem securityPolicyDisplayNameItem = (DisplayNameItem) securityPolicyDisplayNameComboBox.SelectedItem;
            // A null selection or the unknown item changes nothing. This keeps a URI string that
            // the list cannot show by display name.
            if ((securityPolicyDisplayNameItem != null) && (securityPolicyDisplayNameItem.Text != UnknownSecurityPolicyText))
            {
                if (securityPolicyDisplayNameItem.Text == AnySecurityPolicyText)
                {
                    // "Any" clears the requirement through the URI string rather than the display
                    // name. The "any" item carries an empty display name in any case.
                    policy.SecurityPolicyUriString = String.Empty;
                }
                else
                {
                    policy.SecurityPolicyDisplayName = securityPolicyDisplayNameItem.DisplayName;
                }
            }

            // dataEncodingComboBox
            policy.DataEncodingName = dataEncodingComboBox.Text == AnyDataEncodingText ? String.Empty : dataEncodingComboBox.Text;

            // protocolComboBox
            policy.ProtocolName = protocolComboBox.Text == AnyProtocolText ? String.Empty : protocolComboBox.Text;

            // transportProfileDisplayNameComboBox
            DisplayNameItem transportProfileDisplayNameItem = (DisplayNameItem) transportProfileDisplayNameComboBox.SelectedItem;
            if ((transportProfileDisplayNameItem != null) && (transportProfileDisplayNameItem.Text != UnknownTransportProfileText))
            {
                if (transportProfileDisplayNameItem.Text == AnyTransportProfileText)
                {
                    policy.TransportProfileUriString = String.Empty;
                }
                else
                {
                    policy.TransportProfileDisplayName = transportProfileDisplayNameItem.DisplayName;
                }
            }

            // requireAuthenticationCheckBox
            policy.RequireAuthentication = requireAuthenticationCheckBox.Checked;

            // requireConfidentialityCheckBox
            policy.RequireConfidentiality = requireConfidentialityCheckBox.Checked;

            // requireIntegrityCheckBox
            policy.RequireIntegrity = requireIntegrityCheckBox.Checked;

            // The control has no widgets for these advanced settings, so they are copied from the
            // last loaded policy. When GetValue is called from UpdateCustom, source and target are
            // the same object.
            if (_policy != null)
            {
                policy.AllowZeroSecurityLevel = _policy.AllowZeroSecurityLevel;
                policy.EnforceSamePort = _policy.EnforceSamePort;
                policy.EnforceSameSite = _policy.EnforceSameSite;
                policy.MessageSecurityPreference = _policy.MessageSecurityPreference;
                policy.RejectObsoleteSecurityPolicies = _policy.RejectObsoleteSecurityPolicies;
            }
        }

        /// <summary>
        /// The flag is cleared in finally, so an exception while loading does not leave every
        /// change handler disabled.
        /// </summary>
        public void SetValue([NotNull] UAEndpointSelectionPolicy policy)
        {
            _inSetValue = true;
            try
            {
                SetValueInternal(policy);
            }
            finally
            {
                _inSetValue = false;
            }
        }

        /// <summary>
        /// The control is always editable. Setting false is accepted, while setting true throws.
        /// </summary>
        public bool IsReadOnly
        {
            get => false;
            set
            {
                if (value)
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Untyped entry point for IValueControl. A value of another type makes the cast throw.
        /// </summary>
        public void GetValue(object value)
        {
            GetValue((UAEndpointSelectionPolicy) value);
        }

        public void SetValue(object value)
        {
            SetValue((UAEndpointSelectionPolicy) value);
        }

        /// <summary>
        /// The combo boxes are owner-drawn, so each one paints its own items. Index is negative
        /// when there is no item to paint, and then only the background and focus rectangle are
        /// drawn. The text turns gray when the whole control is disabled.
        /// </summary>
        private void dataEncodingComboBox_DrawItem([NotNull] object sender, [NotNull] DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                e.Graphics.DrawString(this.dataEncodingComboBox.Items[e.Index].ToString(), this.dataEncodingComboBox.Font, new SolidBrush(this.Enabled ? this.dataEncodingComboBox.ForeColor : Color.FromKnownColor(KnownColor.ControlDark)), e.Bounds);
            }
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Choosing a concrete encoding resets the transport profile to "any", because a profile
        /// implies its own encoding. That selection raises the transport profile handler, which
        /// changes nothing else for the "any" item. The guard on _inControlChanged stops this reset
        /// when the change came from a profile.
        /// </summary>
        private void dataEncodingComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!_inSetValue && !_inControlChanged)
            {
                if (this.dataEncodingComboBox.Text != AnyDataEncodingText)
                {
                    transportProfileDisplayNameComboBox.SelectedItem = transportProfileDisplayNameComboBox.Items.Cast<DisplayNameItem>().First(item => item.Text == AnyTransportProfileText);
                }

                UpdateCustom();
            }
        }

        /// <summary>
        /// CheckedChanged fires both for the button being unchecked and for the one being checked.
        /// The Checked test reacts only to the newly chosen one. The whole form is then reloaded
        /// from the predefined policy.
        /// </summary>
        private void defaultRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!_inSetValue && this.defaultRadioButton.Checked)
            {
                SetValue(UAEndpointSelectionPolicy.Default);
            }
        }

        private void fullySecuredRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!_inSetValue && this.fullySecuredRadioButton.Checked)
            {
                SetValue(UAEndpointSelectionPolicy.FullySecured);
            }
        }

        private void guaranteedIntegrityAndConfidentialityRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!_inSetValue && this.guaranteedIntegrityAndConfidentialityRadioButton.Checked)
            {
                SetValue(UAEndpointSelectionPolicy.GuaranteedIntegrityAndConfidentiality);
            }
        }

        private void guaranteedIntegrityExcludingObsoleteRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!_inSetValue && this.guaranteedIntegrityExcludingObsoleteRadioButton.Checked)
            {
                SetValue(UAEndpointSelectionPolicy.GuaranteedIntegrityExcludingObsolete);
            }
        }

        private void guaranteedIntegrityRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!_inSetValue && this.guaranteedIntegrityRadioButton.Checked)
            {
                SetValue(UAEndpointSelectionPolicy.GuaranteedIntegrity);
            }
        }

        /// <summary>
        /// Same owner-draw scheme as the data encoding box. Items here are plain strings.
        /// </summary>
        private void messageSecurityModeComboBox_DrawItem([NotNull] object sender, [NotNull] DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                e.Graphics.DrawString(this.messageSecurityModeComboBox.Items[e.Index].ToString(), this.messageSecurityModeComboBox.Font, new SolidBrush(this.Enabled ? this.messageSecurityModeComboBox.ForeColor : Color.FromKnownColor(KnownColor.ControlDark)), e.Bounds);
            }
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Mode changes never affect other combo boxes, so only _inSetValue is checked.
        /// </summary>
        private void messageSecurityModeComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!_inSetValue)
            {
                UpdateCustom();
            }
        }

        private void noMessageSecurityRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!_inSetValue && this.noMessageSecurityRadioButton.Checked)
            {
                SetValue(UAEndpointSelectionPolicy.NoMessageSecurity);
            }
        }

        private void protocolComboBox_DrawItem([NotNull] object sender, [NotNull] DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                e.Graphics.DrawString(this.protocolComboBox.Items[e.Index].ToString(), this.protocolComboBox.Font, new SolidBrush(this.Enabled ? this.protocolComboBox.ForeColor : Color.FromKnownColor(KnownColor.ControlDark)), e.Bounds);
            }
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Mirrors the data encoding handler. A concrete protocol clears the transport profile to
        /// "any", unless the profile handler itself set the protocol.
        /// </summary>
        private void protocolComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!_inSetValue && !_inControlChanged)
            {
                if (this.protocolComboBox.Text != AnyProtocolText)
                {
                    transportProfileDisplayNameComboBox.SelectedItem = transportProfileDisplayNameComboBox.Items.Cast<DisplayNameItem>().First(item => item.Text == AnyTransportProfileText);
                }

                UpdateCustom();
            }
        }

        private void requireAuthenticationCheckBox_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!_inSetValue)
            {
                UpdateCustom();
            }
        }

        private void requireConfidentialityCheckBox_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!_inSetValue)
            {
                UpdateCustom();
            }
        }

        private void requireIntegrityCheckBox_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!_inSetValue)
            {
                UpdateCustom();
            }
        }

        /// <summary>
        /// The item is looked up before the background is drawn, so an empty slot paints only
        /// background and focus. Obsolete policies are drawn with strikeout, matching the legend
        /// labels in the layout.
        /// </summary>
        private void securityPolicyDisplayNameComboBox_DrawItem([NotNull] object sender, [NotNull] DrawItemEventArgs e)
        {
            DisplayNameItem item = null;
            if (e.Index >= 0)
            {
                item = (DisplayNameItem) this.securityPolicyDisplayNameComboBox.Items[e.Index];
            }

            e.DrawBackground();

            if (item != null)
            {
                Font font = item.IsObsolete ? new Font(this.securityPolicyDisplayNameComboBox.Font, FontStyle.Strikeout) : this.securityPolicyDisplayNameComboBox.Font;
                e.Graphics.DrawString(item.Text, font, new SolidBrush(this.Enabled ? this.securityPolicyDisplayNameComboBox.ForeColor : Color.FromKnownColor(KnownColor.ControlDark)), e.Bounds);
            }

            e.DrawFocusRectangle();
        }

        private void securityPolicyDisplayNameComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!_inSetValue)
            {
                UpdateCustom();
            }
        }

        /// <summary>
        /// Rebuilds each combo box's items on every load, then selects the policy's value. A value
        /// missing from the standard list is appended so it can still be shown and returned
        /// unchanged by GetValue. Derived labels, the radio buttons and the messages are refreshed
        /// last.
        /// </summary>
        private void SetValueInternal([NotNull] UAEndpointSelectionPolicy policy)
        {
            // messageSecurityModeComboBox
            UAMessageSecurityModes allowedMessageSecurityModes = policy.AllowedMessageSecurityModes;

            // The list always starts with "any" and the three single modes. An "invalid" or
            // "combination" entry is added only when the current value needs it.
            this.messageSecurityModeComboBox.Items.Clear();
            this.messageSecurityModeComboBox.Items.Add(AnyMessageSecurityText);
            this.messageSecurityModeComboBox.Items.AddRange(new object[] { NoneMessageSecurityText, SignMessageSecurityText, SignAndEncryptMessageSecurityText });

            string messageSecurityText;
            switch (allowedMessageSecurityModes)
            {
                case UAMessageSecurityModes.Invalid:
                    messageSecurityText = InvalidMessageSecurityText;
                    break;
                case UAMessageSecurityModes.None:
                    messageSecurityText = NoneMessageSecurityText;
                    break;
                case UAMessageSecurityModes.Sign:
                    messageSecurityText = SignMessageSecurityText;
                    break;
                case UAMessageSecurityModes.SignAndEncrypt:
                    messageSecurityText = SignAndEncryptMessageSecurityText;
                    break;
                case UAMessageSecurityModes.Any:
                    messageSecurityText = AnyMessageSecurityText;
                    break;
                default:
                    messageSecurityText = CombinationMessageSecurityText;
                    break;
            }
            // The text must already be an item. The box is a drop-down list, and setting Text
            // there only selects a matching item.
            if (!this.messageSecurityModeComboBox.Items.Contains(messageSecurityText))
            {
                this.messageSecurityModeComboBox.Items.Add(messageSecurityText);
            }
            this.messageSecurityModeComboBox.Text = messageSecurityText;

            // securityPolicyDisplayNameComboBox
            string securityPolicyDisplayName = policy.SecurityPolicyDisplayName;

            this.securityPolicyDisplayNameComboBox.Items.Clear();
            DisplayNameItem anySecurityPolicyDisplayNameItem = new DisplayNameItem(String.Empty, AnySecurityPolicyText);
            this.securityPolicyDisplayNameComboBox.Items.Add(anySecurityPolicyDisplayNameItem);
            // Each standard name also carries an obsolete flag, found by turning the name into a
            // URI string and testing that string. The draw handler uses the flag for strikeout.
            this.securityPolicyDisplayNameComboBox.Items.AddRange(UAUtilities.GetStandardSecurityPolicyDisplayNames().Select(name => new DisplayNameItem(name, name, UASecurityPolicyUriStrings.IsObsolete(UASecurityPolicyUriStrings.DisplayNameToUriString(name)))).ToArray());

            // Three cases follow. No display name and no URI string selects "any". A URI string
            // without a display name selects an added "unknown" item. A display name is matched
            // against the list, or added when not present.
            if (String.IsNullOrEmpty(securityPolicyDisplayName))
            {
                if (String.IsNullOrEmpty(policy.SecurityPolicyUriString))
                {
                    this.securityPolicyDisplayNameComboBox.SelectedItem = anySecurityPolicyDisplayNameItem;
                }
                else
                {
                    DisplayNameItem unknownItem = new DisplayNameItem(String.Empty, UnknownSecurityPolicyText);
                    this.securityPolicyDisplayNameComboBox.Items.Add(unknownItem);
                    this.securityPolicyDisplayNameComboBox.SelectedItem = unknownItem;
                }
            }
            else
            {
                // Matching is by DisplayName, not by displayed text, because "any" and "unknown"
                // share empty display names but differ in text.
                DisplayNameItem item = this.securityPolicyDisplayNameComboBox.Items.Cast<DisplayNameItem>().FirstOrDefault(item1 => item1.DisplayName == securityPolicyDisplayName);
                if (item == null)
                {
                    // A nonstandard name is added without the obsolete flag, so it is never struck
                    // out.
                    item = new DisplayNameItem(securityPolicyDisplayName, securityPolicyDisplayName);
                    this.securityPolicyDisplayNameComboBox.Items.Add(item);
                }
                this.securityPolicyDisplayNameComboBox.SelectedItem = item;
            }

            // dataEncodingComboBox
            string dataEncodingName = policy.DataEncodingName;

            this.dataEncodingComboBox.Items.Clear();
            this.dataEncodingComboBox.Items.Add(AnyDataEncodingText);
            this.dataEncodingComboBox.Items.AddRange(new object[] { "Binary", "XML" });

            if (String.IsNullOrEmpty(dataEncodingName))
            {
                this.dataEncodingComboBox.SelectedItem = AnyDataEncodingText;
            }
            else
            {
                // For example, a stored encoding of "JSON" is not in the list, so it is added
                // after "XML" and selected.
                if (!this.dataEncodingComboBox.Items.Contains(dataEncodingName))
                {
                    this.dataEncodingComboBox.Items.Add(dataEncodingName);
                }
                this.dataEncodingComboBox.SelectedItem = dataEncodingName;
            }

            // protocolComboBox
            string protocolName = policy.ProtocolName;

            this.protocolComboBox.Items.Clear();
            this.protocolComboBox.Items.Add(AnyProtocolText);
            this.protocolComboBox.Items.AddRange(new object[] { "HTTP", "HTTPS", "TCP" });

            if (String.IsNullOrEmpty(protocolName))
            {
                this.protocolComboBox.SelectedItem = AnyProtocolText;
            }
            else
            {
                // Same rule as the data encoding box. An unlisted protocol name is appended so the
                // selection can show it.
                if (!this.protocolComboBox.Items.Contains(protocolName))
                {
                    this.protocolComboBox.Items.Add(protocolName);
                }
                this.protocolComboBox.SelectedItem = protocolName;
            }

            // transportProfileDisplayNameComboBox
            string transportProfileDisplayName = policy.TransportProfileDisplayName;

            this.transportProfileDisplayNameComboBox.Items.Clear();
            DisplayNameItem anyTransportProfileDisplayNameItem = new DisplayNameItem(String.Empty, AnyTransportProfileText);
            this.transportProfileDisplayNameComboBox.Items.Add(anyTransportProfileDisplayNameItem);
            this.transportProfileDisplayNameComboBox.Items.AddRange(UAUtilities.GetStandardTransportProfileDisplayNames().Select(name => new DisplayNameItem(name, name, UATransportProfileUriStrings.IsObsolete(UATransportProfileUriStrings.DisplayNameToUriString(name)))).ToArray());

            // Same three cases as the security policy box, applied to the transport profile's
            // display name and URI string.
            if (String.IsNullOrEmpty(transportProfileDisplayName))
            {
                if (String.IsNullOrEmpty(policy.TransportProfileUriString))
                {
                    this.transportProfileDisplayNameComboBox.SelectedItem = anyTransportProfileDisplayNameItem;
                }
                else
                {
                    DisplayNameItem unknownItem = new DisplayNameItem(String.Empty, UnknownTransportProfileText);
                    this.transportProfileDisplayNameComboBox.Items.Add(unknownItem);
                    this.transportProfileDisplayNameComboBox.SelectedItem = unknownItem;
                }
            }
            else
            {
                DisplayNameItem item = this.transportProfileDisplayNameComboBox.Items.Cast<DisplayNameItem>().FirstOrDefault(item1 => item1.DisplayName == transportProfileDisplayName);
                if (item == null)
                {
                    item = new DisplayNameItem(transportProfileDisplayName, transportProfileDisplayName);
                    this.transportProfileDisplayNameComboBox.Items.Add(item);
                }
                this.transportProfileDisplayNameComboBox.SelectedItem = item;
            }

            // customPolicySpecifierLabel
            customPolicySpecifierLabel.Text = " " + policy.CustomPolicySpecifier;

            // advancedSettingsSpecifiedKryptonWrapLabel
            advancedSettingsSpecifiedKryptonWrapLabel.Visible = !policy.AllowZeroSecurityLevel || !policy.EnforceSamePort || !policy.EnforceSameSite || (policy.MessageSecurityPreference != Sign.Negative) || policy.RejectObsoleteSecurityPolicies;

            // style
            if (policy == UAEndpointSelectionPolicy.Default)
            {
                this.defaultRadioButton.Checked = true;
            }
            else if (policy == UAEndpointSelectionPolicy.NoMessageSecurity)
            {
                this.noMessageSecurityRadioButton.Checked = true;
            }
            else if (policy == UAEndpointSelectionPolicy.GuaranteedIntegrity)
            {
                this.guaranteedIntegrityRadioButton.Checked = true;
            }
            else if (policy == UAEndpointSelectionPolicy.GuaranteedIntegrityExcludingObsolete)
            {
                this.guaranteedIntegrityExcludingObsoleteRadioButton.Checked = true;
            }
            else if (policy == UAEndpointSelectionPolicy.GuaranteedIntegrityAndConfidentiality)
            {
                this.guaranteedIntegrityAndConfidentialityRadioButton.Checked = true;
            }
            else if (policy == UAEndpointSelectionPolicy.FullySecured)
            {
                this.fullySecuredRadioButton.Checked = true;
            }
            else
            {
                // A custom policy matches no preset, so every button is cleared explicitly. Radio
                // grouping only unchecks the others when one button becomes checked.
                this.defaultRadioButton.Checked = false;
                this.noMessageSecurityRadioButton.Checked = false;
                this.guaranteedIntegrityRadioButton.Checked = false;
                this.guaranteedIntegrityExcludingObsoleteRadioButton.Checked = false;
                this.guaranteedIntegrityAndConfidentialityRadioButton.Checked = false;
                this.fullySecuredRadioButton.Checked = false;
            }

            // requireAuthenticationCheckBox
            requireAuthenticationCheckBox.Checked = policy.RequireAuthentication;

            // requireConfidentialityCheckBox
            requireConfidentialityCheckBox.Checked = policy.RequireConfidentiality;

            // requireIntegrityCheckBox
            requireIntegrityCheckBox.Checked = policy.RequireIntegrity;

            // authenticationRankingLabel
            DisplaySecurityRanking(authenticationRankingLabel, policy.CommunicationSecurityRanking.Authentication);

            // confidentialityRankingLabel
            DisplaySecurityRanking(confidentialityRankingLabel, policy.CommunicationSecurityRanking.Confidentiality);

            // integrityRankingLabel
            DisplaySecurityRanking(integrityRankingLabel, policy.CommunicationSecurityRanking.Integrity);

            // isPreciseLabel
            isPreciseLabel.Text = policy.IsPrecise.ToYesOrNoStringCapitalized();

            // messagesPanel1
            DisplayMessages(this.messagesPanel1, policy);

            // finish

            _policy = policy;
        }

        /// <summary>
        /// Same owner-draw rules as the security policy box, with obsolete transport profiles
        /// struck out.
        /// </summary>
        private void transportProfileDisplayNameComboBox_DrawItem([NotNull] object sender, [NotNull] DrawItemEventArgs e)
        {
            DisplayNameItem item = null;
            if (e.Index >= 0)
            {
                item = (DisplayNameItem) this.transportProfileDisplayNameComboBox.Items[e.Index];
            }

            e.DrawBackground();

            if (item != null)
            {
                Font font = item.IsObsolete ? new Font(this.transportProfileDisplayNameComboBox.Font, FontStyle.Strikeout) : this.transportProfileDisplayNameComboBox.Font;
                e.Graphics.DrawString(item.Text, font, new SolidBrush(this.Enabled ? this.transportProfileDisplayNameComboBox.ForeColor : Color.FromKnownColor(KnownColor.ControlDark)), e.Bounds);
            }

            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Picking a concrete profile pushes its protocol and encoding into those boxes. With two
        /// or more candidates, "any" is chosen; with exactly one, that one is chosen. The "any" and
        /// "unknown" items have empty display names and push nothing. The flag keeps the two other
        /// handlers from resetting the profile in response.
        /// </summary>
        private void transportProfileDisplayNameComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!_inSetValue)
            {
                _inControlChanged = true;
                try
                {
                    string transportProfileText = ((DisplayNameItem) this.transportProfileDisplayNameComboBox.SelectedItem).DisplayName;
                    if (!String.IsNullOrEmpty(transportProfileText))
                    {
                        string transportProfileUriString = UATransportProfileUriStrings.DisplayNameToUriString(transportProfileText);

                        IEnumerable<string> protocolNames = UATransportProfileUriStrings.GetProtocolNames(transportProfileUriString);
                        if (protocolNames.Any())
                        {
                            // For example, a profile with protocol names {"TCP"} selects "TCP",
                            // while {"HTTP", "HTTPS"} selects "any".
                            string protocolText = protocolNames.HasLengthAtLeast(2) ? AnyProtocolText : protocolNames.First();
                            protocolComboBox.SelectedItem = protocolComboBox.Items.Cast<string>().First(item => item == protocolText);
                        }

                        IEnumerable<string> dataEncodingNames = UATransportProfileUriStrings.GetDataEncodingNames(transportProfileUriString);
                        if (dataEncodingNames.Any())
                        {
                            string dataEncodingText = dataEncodingNames.HasLengthAtLeast(2) ? AnyDataEncodingText : dataEncodingNames.First();
                            dataEncodingComboBox.SelectedItem = dataEncodingComboBox.Items.Cast<string>().First(item => item == dataEncodingText);
                        }
                    }
                }
                finally
                {
                    _inControlChanged = false;
                }

                UpdateCustom();
            }
        }

        /// <summary>
        /// Turns a basic edit into a custom policy. The advanced settings are reset to the values
        /// that hide the advanced-settings label. The controls are then read into _policy and it is
        /// reloaded, which refreshes the rankings, specifier, messages and radio buttons. Nothing
        /// happens before the first SetValue.
        /// </summary>
        private void UpdateCustom()
        {
            if (_policy != null)
            {
                _policy.AllowZeroSecurityLevel = true;
                _policy.EnforceSamePort = true;
                _policy.EnforceSameSite = true;
                _policy.MessageSecurityPreference = Sign.Negative;
                _policy.RejectObsoleteSecurityPolicies = false;
                GetValue(_policy);
                SetValue(_policy);
            }
        }


        /// <summary>
        /// Releases the designer container when disposing explicitly, then lets the base control
        /// dispose its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It creates the child controls, makes the four combo boxes owner-drawn
        /// drop-down lists, and attaches the DrawItem, SelectedIndexChanged and CheckedChanged
        /// handlers above. It leaves the combo boxes without items.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UAEndpointSelectionPolicyControl));
            this.securityPolicyDisplayNameComboBox = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.messageSecurityModeComboBox = new System.Windows.Forms.ComboBox();
            this.dataEncodingComboBox = new System.Windows.Forms.ComboBox();
            this.defaultRadioButton = new System.Windows.Forms.RadioButton();
            this.noMessageSecurityRadioButton = new System.Windows.Forms.RadioButton();
            this.guaranteedIntegrityRadioButton = new System.Windows.Forms.RadioButton();
            this.guaranteedIntegrityExcludingObsoleteRadioButton = new System.Windows.Forms.RadioButton();
            this.guaranteedIntegrityAndConfidentialityRadioButton = new System.Windows.Forms.RadioButton();
            this.customPolicySpecifierLabel = new System.Windows.Forms.Label();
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
            this.securityPolicyDisplayNameComboBox.Location = new System.Drawing.Point(170, 72);
            this.securityPolicyDisplayNameComboBox.Name = "securityPolicyDisplayNameComboBox";
            this.securityPolicyDisplayNameComboBox.Size = new System.Drawing.Size(121, 21);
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
            this.messageSecurityModeComboBox.Location = new System.Drawing.Point(170, 45);
            this.messageSecurityModeComboBox.Name = "messageSecurityModeComboBox";
            this.messageSecurityModeComboBox.Size = new System.Drawing.Size(121, 21);
            this.messageSecurityModeComboBox.TabIndex = 3;
            this.toolTip1.SetToolTip(this.messageSecurityModeComboBox, "Specifies what security should be applied to messages exchanges during a Session." +
        "");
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
            this.defaultRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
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
            this.noMessageSecurityRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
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
            this.guaranteedIntegrityRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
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
            this.guaranteedIntegrityExcludingObsoleteRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.guaranteedIntegrityExcludingObsoleteRadioButton.Location = new System.Drawing.Point(331, 116);
            this.guaranteedIntegrityExcludingObsoleteRadioButton.Name = "guaranteedIntegrityExcludingObsoleteRadioButton";
            this.guaranteedIntegrityExcludingObsoleteRadioButton.Size = new System.Drawing.Size(181, 34);
            this.guaranteedIntegrityExcludingObsoleteRadioButton.TabIndex = 19;
            this.guaranteedIntegrityExcludingObsoleteRadioButton.TabStop = true;
            this.guaranteedIntegrityExcludingObsoleteRadioButton.Text = "Guaranteed integrity (e&xcluding obsolete security policies)";
            this.toolTip1.SetToolTip(this.guaranteedIntegrityExcludingObsoleteRadioButton, "Endpoint selection policy that guarantees communication integrity, excluding obso" +
        "lete security policies.");
            this.guaranteedIntegrityExcludingObsoleteRadioButton.UseVisualStyleBackColor = true;
            this.guaranteedIntegrityExcludingObsoleteRadioButton.CheckedChanged += new System.EventHandler(this.guaranteedIntegrityExcludingObsoleteRadioButton_CheckedChanged);
            // 
            // guaranteedIntegrityAndConfidentialityRadioButton
            // 
            this.guaranteedIntegrityAndConfidentialityRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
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
            // customPolicySpecifierLabel
            // 
            this.customPolicySpecifierLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.customPolicySpecifierLabel.Location = new System.Drawing.Point(102, 5);
            this.customPolicySpecifierLabel.Name = "customPolicySpecifierLabel";
            this.customPolicySpecifierLabel.Size = new System.Drawing.Size(208, 18);
            this.customPolicySpecifierLabel.TabIndex = 1;
            this.customPolicySpecifierLabel.Text = "(CustomPolicySpecifier)";
            this.customPolicySpecifierLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.toolTip1.SetToolTip(this.customPolicySpecifierLabel, "Policy specifier in string form, <MessageSecurityMode>:<SecurityPolicy>:<DataEnc" +
        "oding>.");
            // 
            // fullySecuredRadioButton
            // 
            this.fullySecuredRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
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
            this.advancedSettingsSpecifiedKryptonWrapLabel.Text = "      Advanced settings are specified that cannot be individually viewed or ch" +
    "anged in this part of the page.";
            this.advancedSettingsSpecifiedKryptonWrapLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.advancedSettingsSpecifiedKryptonWrapLabel, "Switch to the Advanced or Properties tab, if available, to view or modify the set" +
        "tings not shown here.");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(57, 75);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "&Security policy name:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(43, 48);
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
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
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
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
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
            this.label16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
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
            this.label18.Location = new System.Drawing.Point(121, 331);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(114, 16);
            this.label18.TabIndex = 34;
            this.label18.Text = "Is this a precise policy:";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // messagesPanel1
            // 
            this.messagesPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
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
            // UAEndpointSelectionPolicyControl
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
            this.Controls.Add(this.customPolicySpecifierLabel);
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
            this.Name = "UAEndpointSelectionPolicyControl";
            this.Size = new System.Drawing.Size(525, 450);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The designer sets these child controls once and never replaces them. Only the ones
        /// referenced by code are marked NotNull.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.ComboBox securityPolicyDisplayNameComboBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.ToolTip toolTip1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.ComboBox messageSecurityModeComboBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.ComboBox dataEncodingComboBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.Label label1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.Label label2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.Label label3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.Label label4;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.Label label5;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.RadioButton defaultRadioButton;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.RadioButton noMessageSecurityRadioButton;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.RadioButton guaranteedIntegrityRadioButton;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonWrapLabel advancedSettingsSpecifiedKryptonWrapLabel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.Label label6;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.Label label7;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.RadioButton guaranteedIntegrityExcludingObsoleteRadioButton;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.RadioButton guaranteedIntegrityAndConfidentialityRadioButton;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.Label label8;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Label customPolicySpecifierLabel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.ComboBox protocolComboBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.Label label9;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.Label label10;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.Label label11;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.Label label12;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private BriviNex.BaseLib.Forms.Common.MessagesPanel messagesPanel1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Label authenticationRankingLabel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Label confidentialityRankingLabel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Label integrityRankingLabel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.Label label16;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.ComboBox transportProfileDisplayNameComboBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.Label label17;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.RadioButton fullySecuredRadioButton;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.CheckBox requireAuthenticationCheckBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.Label label13;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.CheckBox requireConfidentialityCheckBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.CheckBox requireIntegrityCheckBox;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.Label label14;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Label isPreciseLabel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.Label label18;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.Label label15;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.Label label19;


        /// <summary>
        /// Combo box entry for the security policy and transport profile lists. It pairs the value
        /// written to the policy with the text shown to the user.
        /// </summary>
        private class DisplayNameItem
        {
            /// <summary>
            /// Shorthand for an item that is not obsolete. Both strings are passed through a
            /// non-null check first.
            /// </summary>
            public DisplayNameItem([NotNull] string displayName, [NotNull] string text)
                : this(displayName.PassThroughNonNull(nameof(displayName)), text.PassThroughNonNull(nameof(text)), false)
            {
            }

            /// <summary>
            /// Stores the three values as given. Callers pass an empty display name for the "any"
            /// and "unknown" entries.
            /// </summary>
            public DisplayNameItem([NotNull] string displayName, [NotNull] string text, bool isObsolete)
            {
                this.DisplayName = displayName;
                this.IsObsolete = isObsolete;
                this.Text = text;
            }

            /// <summary>
            /// The name written to the policy by GetValue. It is empty for "any" and "unknown",
            /// which is how the transport profile handler knows to push nothing.
            /// </summary>
            [NotNull]
            public string DisplayName{ get; }
            /// <summary>
            /// When true, the draw handlers use a strikeout font for this entry.
            /// </summary>
            public bool IsObsolete { get; }
            /// <summary>
            /// The displayed string, which GetValue and the handlers compare against the "any" and
            /// "unknown" texts.
            /// </summary>
            [NotNull]
            public string Text{ get; }
        } // DisplayNameItem
    } // UAEndpointSelectionPolicyControl
}
