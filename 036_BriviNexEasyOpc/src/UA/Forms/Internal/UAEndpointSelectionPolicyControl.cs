/*
 * Lets the user edit an endpoint selection policy in three ways: custom fields in combo boxes and
 * check boxes, predefined policies as radio buttons, and read-only feedback showing the security
 * ranking, precision and error, warning and info messages. SetValue fills every control from a
 * policy and keeps that policy in _policy, and GetValue writes the control state back into a
 * policy the caller supplies. Each user edit in the custom part runs UpdateCustom. It resets the
 * advanced settings on _policy, copies the controls into it with GetValue and shows it again with
 * SetValue, so the derived displays stay current. Filling the controls and linking the transport
 * profile to protocol and encoding raise change events of their own. The flags _inSetValue and
 * _inControlChanged keep those events from re-entering this cycle.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Internal;
using BriviNex.BaseLib.Forms.Krypton.Toolkit;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.Properties;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Forms.Internal
{
    /// <summary>
    /// Hidden from the toolbox and the designer and not visible to COM. It implements IValueControl
    /// through the object-typed GetValue and SetValue and through IsReadOnly, and it is always
    /// editable.
    /// </summary>
    [BriviNex.BaseLib.Annotations.Designable(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.54.1311.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [System.Runtime.InteropServices.ComVisible(false)]
    [ToolboxItem(false)]
    public class UAEndpointSelectionPolicyControl : UserControl, IValueControl
    {
        /// <summary>
        /// Set only while the transport profile handler moves the protocol and data encoding combo
        /// boxes. It stops their handlers from resetting the transport profile to "any" and from
        /// running an inner UpdateCustom. The outer handler runs UpdateCustom once after clearing
        /// the flag.
        /// </summary>
        private bool _inControlChanged;

        /// <summary>
        /// True while SetValue fills the controls. Clearing item lists, selecting items and
        /// checking radio buttons inside SetValueInternal all raise change events. Every handler
        /// tests this flag, so none of them calls UpdateCustom or SetValue in the middle of a fill.
        /// </summary>
        private bool _inSetValue;

        /// <summary>
        /// The policy from the last SetValue, assigned at the end of SetValueInternal. It stays
        /// null until the first SetValue; while it is null, UpdateCustom does nothing and GetValue
        /// copies no advanced settings. It is the only source of the advanced settings, because no
        /// control on this page shows them.
        /// </summary>
        [CanBeNull]
        private UAEndpointSelectionPolicy _policy;

        /// <summary>
        /// Container that owns the tool tip; Dispose releases it.
        /// </summary>
        [CanBeNull]
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ToolTip toolTip1;
        [NotNull]
        private System.Windows.Forms.ComboBox securityPolicyDisplayNameComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        [NotNull]
        private System.Windows.Forms.ComboBox messageSecurityModeComboBox;
        private System.Windows.Forms.Label label3;
        [NotNull]
        private System.Windows.Forms.ComboBox dataEncodingComboBox;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// A 2-pixel-wide label with a 3D border, drawn as a vertical line between the custom
        /// fields and the predefined radio buttons; label16 is the horizontal line above the
        /// ranking area.
        /// </summary>
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        [NotNull]
        private System.Windows.Forms.RadioButton defaultRadioButton;
        [NotNull]
        private System.Windows.Forms.RadioButton noMessageSecurityRadioButton;
        [NotNull]
        private System.Windows.Forms.RadioButton guaranteedIntegrityRadioButton;
        /// <summary>
        /// Visible when any of the five advanced settings differs from the values UpdateCustom
        /// writes: a zero security level allowed, same port and same site enforced, a Negative
        /// message security preference, and obsolete policies not rejected.
        /// </summary>
        [NotNull]
        private BriviNex.BaseLib.Forms.Krypton.Toolkit.KryptonWrapLabel advancedSettingsSpecifiedKryptonWrapLabel;
        [NotNull]
        private System.Windows.Forms.RadioButton guaranteedIntegrityExcludingObsoleteRadioButton;
        [NotNull]
        private System.Windows.Forms.RadioButton guaranteedIntegrityAndConfidentialityRadioButton;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// Shows the policy's CustomPolicySpecifier after a single leading space; SetValueInternal
        /// sets it.
        /// </summary>
        [NotNull]
        private System.Windows.Forms.Label customPolicySpecifierLabel;
        [NotNull]
        private System.Windows.Forms.ComboBox protocolComboBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        /// <summary>
        /// Refilled by DisplayMessages on every SetValue.
        /// </summary>
        [NotNull]
        private BriviNex.BaseLib.Forms.Common.MessagesPanel messagesPanel1;
        [NotNull]
        private System.Windows.Forms.Label authenticationRankingLabel;
        [NotNull]
        private System.Windows.Forms.Label confidentialityRankingLabel;
        [NotNull]
        private System.Windows.Forms.Label integrityRankingLabel;
        private System.Windows.Forms.Label label16;
        [NotNull]
        private System.Windows.Forms.ComboBox transportProfileDisplayNameComboBox;
        private System.Windows.Forms.Label label17;
        [NotNull]
        private System.Windows.Forms.RadioButton fullySecuredRadioButton;
        [NotNull]
        private System.Windows.Forms.CheckBox requireAuthenticationCheckBox;
        private System.Windows.Forms.Label label13;
        [NotNull]
        private System.Windows.Forms.CheckBox requireConfidentialityCheckBox;
        [NotNull]
        private System.Windows.Forms.CheckBox requireIntegrityCheckBox;
        private System.Windows.Forms.Label label14;
        /// <summary>
        /// Shows policy.IsPrecise as capitalized yes/no text.
        /// </summary>
        [NotNull]
        private System.Windows.Forms.Label isPreciseLabel;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label19;

        /// <summary>
        /// InitializeComponent creates every child control and wires the handlers, so it must run
        /// before any GetValue or SetValue. The combo boxes stay empty until the first SetValue.
        /// </summary>
        public UAEndpointSelectionPolicyControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the policy's messages in the given panel. If the policy reports at least one
        /// error, warnings and info messages are not queried and their lists are set empty, so
        /// errors appear alone. Without errors, all three lists are shown. The method uses no
        /// instance state, so it works with any panel.
        /// </summary>
        internal static void DisplayMessages([NotNull] MessagesPanel messagesPanel,
            [NotNull] UAEndpointSelectionPolicy policy)
        {
            var errorMessages = policy.GetErrorMessages();
            var hasErrors = errorMessages.Any();
            var warningMessages = hasErrors ? Enumerable.Empty<string>() : policy.GetWarningMessages();
            var infoMessages = hasErrors ? Enumerable.Empty<string>() : policy.GetInfoMessages();
            messagesPanel.ErrorMessages = errorMessages.ToObservableCollection();
            messagesPanel.WarningMessages = warningMessages.ToObservableCollection();
            messagesPanel.InfoMessages = infoMessages.ToObservableCollection();
        }

        /// <summary>
        /// Placeholder texts. Every "any" text is the same string. GetValue decides what a combo
        /// box means by comparing its displayed text with these properties, so a real entry with
        /// the same text would be read as "any". SetValueInternal and GetValue must keep using the
        /// same properties.
        /// </summary>
        [NotNull]
        private static string AnyDataEncodingText => "- any -";

        [NotNull]
        private static string AnyMessageSecurityText => "- any -";

        [NotNull]
        private static string AnyProtocolText => "- any -";

        [NotNull]
        private static string AnySecurityPolicyText => "- any -";

        [NotNull]
        private static string AnyTransportProfileText => "- any -";

        /// <summary>
        /// Shown when AllowedMessageSecurityModes matches none of the five single cases in
        /// SetValueInternal. GetValue has no branch for this text or for the invalid text, so the
        /// caller's policy keeps the mode it already had.
        /// </summary>
        [NotNull]
        private static string CombinationMessageSecurityText => "- combination -";

        [NotNull]
        private static string InvalidMessageSecurityText => "- invalid -";

        [NotNull]
        private static string NoneMessageSecurityText => "None";

        [NotNull]
        private static string SignMessageSecurityText => "Sign";

        [NotNull]
        private static string SignAndEncryptMessageSecurityText => "Sign and encrypt";

        /// <summary>
        /// Shown as an extra item when the policy has a URI string but no display name. GetValue
        /// skips that item, so the URI survives untouched.
        /// </summary>
        [NotNull]
        private static string UnknownSecurityPolicyText => "- unknown -";

        [NotNull]
        private static string UnknownTransportProfileText => "- unknown -";

        /// <summary>
        /// Sets the label to one of three texts, each with a matching 12x12 icon. SelectNotNull
        /// chooses the pair by the ranking's Sign and receives the candidates in the order Never,
        /// Sometimes, Always. The six leading spaces in the text leave room for the icon, which is
        /// aligned middle-left on the ranking labels.
        /// </summary>
        private static void DisplaySecurityRanking([NotNull] Label label, Sign securityRanking)
        {
            var text = securityRanking.SelectNotNull("Never", "Sometimes", "Always");
            var image = securityRanking.SelectNotNull(
                new Bitmap(Resources.Delete, 12, 12),
                new Bitmap(Resources.Question, 12, 12),
                new Bitmap(Resources.Ok, 12, 12));
            label.Text = @"      " + text;
            label.Image = image;
        }

        /// <summary>
        /// Writes the control state into the given policy in place and writes only the fields the
        /// controls can express. A field whose control shows a placeholder with no mapping keeps
        /// its current value: an invalid or combination mode, or an unknown security policy or
        /// transport profile. The advanced settings are taken from _policy.
        /// </summary>
        public void GetValue([NotNull] UAEndpointSelectionPolicy policy)
        {
            Always.RequiresNotNull(policy, nameof(policy));

            // Example: the text "Sign" sets the modes to Sign, and "- any -" sets them to Any. The
            // texts "- combination -" and "- invalid -" match no branch and leave the value as it
            // was.
            if (messageSecurityModeComboBox.Text == NoneMessageSecurityText)
                policy.AllowedMessageSecurityModes = UAMessageSecurityModes.None;
            else if (messageSecurityModeComboBox.Text == SignMessageSecurityText)
                policy.AllowedMessageSecurityModes = UAMessageSecurityModes.Sign;
            else if (messageSecurityModeComboBox.Text == SignAndEncryptMessageSecurityText)
                policy.AllowedMessageSecurityModes = UAMessageSecurityModes.SignAndEncrypt;
            else if (messageSecurityModeComboBox.Text == AnyMessageSecurityText)
                policy.AllowedMessageSecurityModes = UAMessageSecurityModes.Any;

            // The cast yields null when nothing is selected, as before the first SetValue. The
            // "any" item clears the URI string rather than the display name. A standard or
            // appended item assigns its DisplayName.
            var securityPolicyItem = (DisplayNameItem) securityPolicyDisplayNameComboBox.SelectedItem;
            if ((securityPolicyItem != null) && (securityPolicyItem.Text != UnknownSecurityPolicyText))
            {
                if (securityPolicyItem.Text == AnySecurityPolicyText)
                    policy.SecurityPolicyUriString = string.Empty;
                else
                    policy.SecurityPolicyDisplayName = securityPolicyItem.DisplayName;
            }

            // The "any" placeholder is stored as an empty string, which SetValueInternal maps back
            // to the placeholder.
            policy.DataEncodingName = 
                dataEncodingComboBox.Text != AnyDataEncodingText
                ? dataEncodingComboBox.Text
                : string.Empty;

            policy.ProtocolName =
                protocolComboBox.Text != AnyProtocolText
                ? protocolComboBox.Text
                : string.Empty;

            // Same handling as the security policy: an unknown item is skipped, "any" clears the
            // URI string, and any other item sets the display name.
            var transportProfileItem = (DisplayNameItem) transportProfileDisplayNameComboBox.SelectedItem;
            if ((transportProfileItem != null) && (transportProfileItem.Text != UnknownTransportProfileText))
            {
                if (transportProfileItem.Text == AnyTransportProfileText)
                    policy.TransportProfileUriString = string.Empty;
                else
                    policy.TransportProfileDisplayName = transportProfileItem.DisplayName;
            }

            // Required security
            policy.RequireAuthentication = requireAuthenticationCheckBox.Checked;
            policy.RequireConfidentiality = requireConfidentialityCheckBox.Checked;
            policy.RequireIntegrity = requireIntegrityCheckBox.Checked;

            // Advanced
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
        /// Raises _inSetValue before filling, so the change events raised during the fill neither
        /// run UpdateCustom nor call SetValue again. The finally block lowers the flag even if
        /// filling throws, so later user edits are still handled.
        /// </summary>
        public void SetValue([NotNull] UAEndpointSelectionPolicy policy)
        {
            Always.RequiresNotNull(policy, nameof(policy));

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
        /// The control has no read-only mode. Reading always gives false, setting false is accepted
        /// and ignored, and setting true throws NotSupportedException.
        /// </summary>
        public bool IsReadOnly
        {
            get => false;
            set
            {
                if (value)
                    throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Untyped entry point of IValueControl. A null value fails the argument check, and a value
        /// of another type fails the cast with InvalidCastException.
        /// </summary>
        public void GetValue(object value)
        {
            Always.RequiresNotNull(value, nameof(value));

            GetValue((UAEndpointSelectionPolicy) value);
        }

        /// <summary>
        /// Same checks as the untyped GetValue, then the typed SetValue runs.
        /// </summary>
        public void SetValue(object value)
        {
            Always.RequiresNotNull(value, nameof(value));

            SetValue((UAEndpointSelectionPolicy) value);
        }

        /// <summary>
        /// The combo box is owner-drawn. Index is -1 when there is no item to draw, and then only
        /// the background and the focus rectangle are painted. Text uses the combo box font and
        /// foreground colour, or ControlDark while this control is disabled.
        /// </summary>
        private void dataEncodingComboBox_DrawItem([NotNull] object sender, [NotNull] DrawItemEventArgs e)
        {
            e.DrawBackground();

            if (e.Index >= 0)
            {
                // Text
                e.Graphics.DrawString(dataEncodingComboBox.Items[e.Index].ToString(), dataEncodingComboBox.Font,
                    new SolidBrush(Enabled ? dataEncodingComboBox.ForeColor : Color.FromKnownColor(KnownColor.ControlDark)), e.Bounds);
            }

            e.DrawFocusRectangle();
        }

        /// <summary>
        /// When the user picks a data encoding other than "any", the transport profile is set back
        /// to its "any" item, which is always the first item after SetValueInternal. The handler is
        /// skipped under _inControlChanged, because then the transport profile handler made the
        /// change, and resetting the profile would undo the user's choice there.
        /// </summary>
        private void dataEncodingComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] System.EventArgs e)
        {
            if (!_inSetValue && !_inControlChanged)
            {
                if (dataEncodingComboBox.Text != AnyDataEncodingText)
                {
                    transportProfileDisplayNameComboBox.SelectedItem = transportProfileDisplayNameComboBox.Items
                        .Cast<DisplayNameItem>().First(item => item.Text == AnyTransportProfileText);
                }

                UpdateCustom();
            }
        }

        /// <summary>
        /// Checking a predefined radio button loads that policy through SetValue, which replaces
        /// every custom field and _policy. The Checked test ignores the event raised when a button
        /// is unchecked. The _inSetValue test ignores the events raised when SetValueInternal
        /// checks the button that matches the policy it shows.
        /// </summary>
        private void defaultRadioButton_CheckedChanged([NotNull] object sender, [NotNull] System.EventArgs e)
        {
            if (!_inSetValue && defaultRadioButton.Checked)
                SetValue(UAEndpointSelectionPolicy.Default);
        }

        /// <summary>
        /// Same pattern as defaultRadioButton_CheckedChanged, for the fully secured policy.
        /// </summary>
        private void fullySecuredRadioButton_CheckedChanged([NotNull] object sender, [NotNull] System.EventArgs e)
        {
            if (!_inSetValue && fullySecuredRadioButton.Checked)
                SetValue(UAEndpointSelectionPolicy.FullySecured);
        }

        /// <summary>
        /// Same pattern, for guaranteed integrity and confidentiality.
        /// </summary>
        private void guaranteedIntegrityAndConfidentialityRadioButton_CheckedChanged([NotNull] object sender, [NotNull] System.EventArgs e)
        {
            if (!_inSetValue && guaranteedIntegrityAndConfidentialityRadioButton.Checked)
                SetValue(UAEndpointSelectionPolicy.GuaranteedIntegrityAndConfidentiality);
        }

        /// <summary>
        /// Same pattern, for guaranteed integrity excluding obsolete security policies.
        /// </summary>
        private void guaranteedIntegrityExcludingObsoleteRadioButton_CheckedChanged([NotNull] object sender, [NotNull] System.EventArgs e)
        {
            if (!_inSetValue && guaranteedIntegrityExcludingObsoleteRadioButton.Checked)
                SetValue(UAEndpointSelectionPolicy.GuaranteedIntegrityExcludingObsolete);
        }

        /// <summary>
        /// Same pattern, for guaranteed integrity.
        /// </summary>
        private void guaranteedIntegrityRadioButton_CheckedChanged([NotNull] object sender, [NotNull] System.EventArgs e)
        {
            if (!_inSetValue && guaranteedIntegrityRadioButton.Checked)
                SetValue(UAEndpointSelectionPolicy.GuaranteedIntegrity);
        }

        /// <summary>
        /// Same drawing as dataEncodingComboBox_DrawItem; the items here are plain strings.
        /// </summary>
        private void messageSecurityModeComboBox_DrawItem([NotNull] object sender, [NotNull] DrawItemEventArgs e)
        {
            e.DrawBackground();

            if (e.Index >= 0)
            {
                // Text
                e.Graphics.DrawString(messageSecurityModeComboBox.Items[e.Index].ToString(), messageSecurityModeComboBox.Font,
                    new SolidBrush(Enabled ? messageSecurityModeComboBox.ForeColor : Color.FromKnownColor(KnownColor.ControlDark)), e.Bounds);
            }

            e.DrawFocusRectangle();
        }

        /// <summary>
        /// The message security mode has no effect on other controls, so a user change only runs
        /// UpdateCustom.
        /// </summary>
        private void messageSecurityModeComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] System.EventArgs e)
        {
            if (!_inSetValue)
                UpdateCustom();
        }

        /// <summary>
        /// Same pattern as defaultRadioButton_CheckedChanged, for the no-message-security policy.
        /// </summary>
        private void noMessageSecurityRadioButton_CheckedChanged([NotNull] object sender, [NotNull] System.EventArgs e)
        {
            if (!_inSetValue && noMessageSecurityRadioButton.Checked)
                SetValue(UAEndpointSelectionPolicy.NoMessageSecurity);
        }

        /// <summary>
        /// Same drawing as dataEncodingComboBox_DrawItem.
        /// </summary>
        private void protocolComboBox_DrawItem([NotNull] object sender, [NotNull] DrawItemEventArgs e)
        {
            e.DrawBackground();

            if (e.Index >= 0)
            {
                // Text
                e.Graphics.DrawString(protocolComboBox.Items[e.Index].ToString(), protocolComboBox.Font,
                    new SolidBrush(Enabled ? protocolComboBox.ForeColor : Color.FromKnownColor(KnownColor.ControlDark)), e.Bounds);
            }

            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Mirrors dataEncodingComboBox_SelectedIndexChanged. A specific protocol resets the
        /// transport profile to "any", except under _inControlChanged.
        /// </summary>
        private void protocolComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] System.EventArgs e)
        {
            if (!_inSetValue && !_inControlChanged)
            {
                if (protocolComboBox.Text != AnyProtocolText)
                {
                    transportProfileDisplayNameComboBox.SelectedItem = transportProfileDisplayNameComboBox.Items
                        .Cast<DisplayNameItem>().First(item => item.Text == AnyTransportProfileText);
                }

                UpdateCustom();
            }
        }

        /// <summary>
        /// The three Require check boxes only run UpdateCustom when the user changes them. The new
        /// policy then shows its ranking and messages.
        /// </summary>
        private void requireAuthenticationCheckBox_CheckedChanged([NotNull] object sender, [NotNull] System.EventArgs e)
        {
            if (!_inSetValue)
                UpdateCustom();
        }

        private void requireConfidentialityCheckBox_CheckedChanged([NotNull] object sender, [NotNull] System.EventArgs e)
        {
            if (!_inSetValue)
                UpdateCustom();
        }

        private void requireIntegrityCheckBox_CheckedChanged([NotNull] object sender, [NotNull] System.EventArgs e)
        {
            if (!_inSetValue)
                UpdateCustom();
        }

        /// <summary>
        /// Combo box item for security policies and transport profiles. GetValue passes DisplayName
        /// to the policy, and SetValueInternal searches by it. Text is what the item draws and what
        /// GetValue compares with the placeholder texts. The "any" and "unknown" items both have an
        /// empty DisplayName, so only their Text tells them apart.
        /// </summary>
        private class DisplayNameItem
        {
            /// <summary>
            /// The two-argument form checks both strings for null and creates an item that is not
            /// obsolete. The three-argument form does no null checks.
            /// </summary>
            public DisplayNameItem([NotNull] string displayName, [NotNull] string text) :
                this(
                    Check.PassThroughNonNull(displayName, nameof(displayName)),
                    Check.PassThroughNonNull(text, nameof(text)),
                    false)
            {
            }

            public DisplayNameItem([NotNull] string displayName, [NotNull] string text, bool isObsolete)
            {
                DisplayName = displayName;
                IsObsolete = isObsolete;
                Text = text;
            }

            [NotNull]
            public string DisplayName { get; }

            public bool IsObsolete { get; }

            [NotNull]
            public string Text { get; }
        }

        /// <summary>
        /// Items here are DisplayNameItem objects drawn by their Text. Obsolete entries use a
        /// struck-out copy of the combo box font, which the legend labels label15 and label19
        /// explain.
        /// </summary>
        private void securityPolicyDisplayNameComboBox_DrawItem([NotNull] object sender, [NotNull] DrawItemEventArgs e)
        {
            DisplayNameItem item = null;

            if (e.Index >= 0)
                item = (DisplayNameItem) securityPolicyDisplayNameComboBox.Items[e.Index];

            e.DrawBackground();

            if (item != null)
            {
                // Text
                var font = item.IsObsolete
                    ? new Font(securityPolicyDisplayNameComboBox.Font, FontStyle.Strikeout)
                    : securityPolicyDisplayNameComboBox.Font;
                e.Graphics.DrawString(item.Text, font,
                    new SolidBrush(Enabled ? securityPolicyDisplayNameComboBox.ForeColor : Color.FromKnownColor(KnownColor.ControlDark)), e.Bounds);
            }

            e.DrawFocusRectangle();
        }

        private void securityPolicyDisplayNameComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] System.EventArgs e)
        {
            if (!_inSetValue)
                UpdateCustom();
        }

        /// <summary>
        /// Rebuilds every combo box list on each call, then selects the entry for the policy. When
        /// the policy holds a value that is not in the standard list, an extra entry is appended,
        /// so the value is shown rather than lost. Must run with _inSetValue raised, because each
        /// Clear, selection and Checked assignment raises events. _policy is assigned last.
        /// </summary>
        private void SetValueInternal([NotNull] UAEndpointSelectionPolicy policy)
        {
            // AllowedMessageSecurityModes
            var allowedMessageSecurityModes = policy.AllowedMessageSecurityModes;
            messageSecurityModeComboBox.Items.Clear();
            messageSecurityModeComboBox.Items.Add(AnyMessageSecurityText);
            messageSecurityModeComboBox.Items.AddRange(new object[]
            {
                NoneMessageSecurityText,
                SignMessageSecurityText,
                SignAndEncryptMessageSecurityText,
            });

            string messageSecurityModeText;
            // Example: Sign shows "Sign". Any value matching none of the five cases shows "-
            // combination -".
            switch (allowedMessageSecurityModes)
            {
                case UAMessageSecurityModes.Invalid:
                    messageSecurityModeText = InvalidMessageSecurityText;
                    break;
                case UAMessageSecurityModes.None:
                    messageSecurityModeText = NoneMessageSecurityText;
                    break;
                case UAMessageSecurityModes.Sign:
                    messageSecurityModeText = SignMessageSecurityText;
                    break;
                case UAMessageSecurityModes.SignAndEncrypt:
                    messageSecurityModeText = SignAndEncryptMessageSecurityText;
                    break;
                case UAMessageSecurityModes.Any:
                    messageSecurityModeText = AnyMessageSecurityText;
                    break;
                default:
                    messageSecurityModeText = CombinationMessageSecurityText;
                    break;
            }

            // The invalid and combination texts are not among the four standard items, so they
            // must be appended before the next line can select them by text.
            if (!messageSecurityModeComboBox.Items.Contains(messageSecurityModeText))
                messageSecurityModeComboBox.Items.Add(messageSecurityModeText);

            messageSecurityModeComboBox.Text = messageSecurityModeText;

            // SecurityPolicyDisplayName
            var securityPolicyDisplayName = policy.SecurityPolicyDisplayName;

            securityPolicyDisplayNameComboBox.Items.Clear();
            var anySecurityPolicyItem = new DisplayNameItem(string.Empty, AnySecurityPolicyText);
            securityPolicyDisplayNameComboBox.Items.Add(anySecurityPolicyItem);
            // Each standard display name gets an item whose IsObsolete comes from converting the
            // name to its URI string and asking the policy class whether that URI is obsolete.
            securityPolicyDisplayNameComboBox.Items.AddRange(
                UAUtilities.GetStandardSecurityPolicyDisplayNames().Select(
                    name => new DisplayNameItem(name, name, UAEndpointSelectionPolicy.IsSecurityPolicyUriStringObsolete(
                        UAEndpointSelectionPolicy.SecurityPolicyDisplayNameToUriString(name)))).ToArray());

            // Three cases. With no display name and no URI, "any" is selected. With a URI but no
            // display name, "- unknown -" is added and selected. With a display name outside the
            // standard list, an item with that name is appended and selected, so GetValue can
            // write it back.
            if (string.IsNullOrEmpty(securityPolicyDisplayName))
            {
                if (string.IsNullOrEmpty(policy.SecurityPolicyUriString))
                    securityPolicyDisplayNameComboBox.SelectedItem = anySecurityPolicyItem;
                else
                {
                    var item = new DisplayNameItem(string.Empty, UnknownSecurityPolicyText);
                    securityPolicyDisplayNameComboBox.Items.Add(item);
                    securityPolicyDisplayNameComboBox.SelectedItem = item;
                }
            }
            else
            {
                var item = securityPolicyDisplayNameComboBox.Items.Cast<DisplayNameItem>().FirstOrDefault(
                    candidate => candidate.DisplayName == securityPolicyDisplayName);
                if (item == null)
                {
                    item = new DisplayNameItem(securityPolicyDisplayName, securityPolicyDisplayName);
                    securityPolicyDisplayNameComboBox.Items.Add(item);
                }
                securityPolicyDisplayNameComboBox.SelectedItem = item;
            }

            // DataEncodingName
            var dataEncodingName = policy.DataEncodingName;

            dataEncodingComboBox.Items.Clear();
            dataEncodingComboBox.Items.Add(AnyDataEncodingText);
            // Standard encodings. A different non-empty name from the policy is appended below
            // them and selected.
            dataEncodingComboBox.Items.AddRange(new object[] { "Binary", "XML" });

            if (string.IsNullOrEmpty(dataEncodingName))
                dataEncodingComboBox.SelectedItem = AnyDataEncodingText;
            else
            {
                if (!dataEncodingComboBox.Items.Contains(dataEncodingName))
                    dataEncodingComboBox.Items.Add(dataEncodingName);
                dataEncodingComboBox.SelectedItem = dataEncodingName;
            }

            // ProtocolName
            var protocolName = policy.ProtocolName;

            protocolComboBox.Items.Clear();
            protocolComboBox.Items.Add(AnyProtocolText);
            // Standard protocols. The transport profile handler selects among these items by exact
            // text.
            protocolComboBox.Items.AddRange(new object[] { "HTTP", "HTTPS", "TCP" });

            if (string.IsNullOrEmpty(protocolName))
                protocolComboBox.SelectedItem = AnyProtocolText;
            else
            {
                if (!protocolComboBox.Items.Contains(protocolName))
                    protocolComboBox.Items.Add(protocolName);
                protocolComboBox.SelectedItem = protocolName;
            }

            // TransportProfileDisplayName
            var transportProfileDisplayName = policy.TransportProfileDisplayName;

            transportProfileDisplayNameComboBox.Items.Clear();
            var anyTransportProfileItem = new DisplayNameItem(string.Empty, AnyTransportProfileText);
            transportProfileDisplayNameComboBox.Items.Add(anyTransportProfileItem);
            transportProfileDisplayNameComboBox.Items.AddRange(
                UAUtilities.GetStandardTransportProfileDisplayNames().Select(
                    name => new DisplayNameItem(name, name, UAEndpointSelectionPolicy.IsTransportProfileUriStringObsolete(
                        UAEndpointSelectionPolicy.TransportProfileDisplayNameToUriString(name)))).ToArray());

            // Same three cases as the security policy, using the transport profile URI string and
            // display name.
            if (string.IsNullOrEmpty(transportProfileDisplayName))
            {
                if (string.IsNullOrEmpty(policy.TransportProfileUriString))
                    transportProfileDisplayNameComboBox.SelectedItem = anyTransportProfileItem;
                else
                {
                    var item = new DisplayNameItem(string.Empty, UnknownTransportProfileText);
                    transportProfileDisplayNameComboBox.Items.Add(item);
                    transportProfileDisplayNameComboBox.SelectedItem = item;
                }
            }
            else
            {
                var item = transportProfileDisplayNameComboBox.Items.Cast<DisplayNameItem>().FirstOrDefault(
                    candidate => candidate.DisplayName == transportProfileDisplayName);
                if (item == null)
                {
                    item = new DisplayNameItem(transportProfileDisplayName, transportProfileDisplayName);
                    transportProfileDisplayNameComboBox.Items.Add(item);
                }
                transportProfileDisplayNameComboBox.SelectedItem = item;
            }

            // Custom policy specifier
            customPolicySpecifierLabel.Text = @" " + policy.CustomPolicySpecifier;

            // Advanced settings specified
            advancedSettingsSpecifiedKryptonWrapLabel.Visible =
                !policy.AllowZeroSecurityLevel ||
                !policy.EnforceSamePort ||
                !policy.EnforceSameSite ||
                policy.MessageSecurityPreference != Sign.Negative ||
                policy.RejectObsoleteSecurityPolicies;

            // Ready-made
            if (policy == UAEndpointSelectionPolicy.Default)
                defaultRadioButton.Checked = true;
            else if (policy == UAEndpointSelectionPolicy.NoMessageSecurity)
                noMessageSecurityRadioButton.Checked = true;
            else if (policy == UAEndpointSelectionPolicy.GuaranteedIntegrity)
                guaranteedIntegrityRadioButton.Checked = true;
            else if (policy == UAEndpointSelectionPolicy.GuaranteedIntegrityExcludingObsolete)
                guaranteedIntegrityExcludingObsoleteRadioButton.Checked = true;
            else if (policy == UAEndpointSelectionPolicy.GuaranteedIntegrityAndConfidentiality)
                guaranteedIntegrityAndConfidentialityRadioButton.Checked = true;
            else if (policy == UAEndpointSelectionPolicy.FullySecured)
                fullySecuredRadioButton.Checked = true;
            else
            {
                // No predefined policy equals the shown one, so every radio button is cleared
                // explicitly. Radio buttons only clear each other when one of them becomes
                // checked.
                defaultRadioButton.Checked = false;
                noMessageSecurityRadioButton.Checked = false;
                guaranteedIntegrityRadioButton.Checked = false;
                guaranteedIntegrityExcludingObsoleteRadioButton.Checked = false;
                guaranteedIntegrityAndConfidentialityRadioButton.Checked = false;
                fullySecuredRadioButton.Checked = false;
            }

            // Required security
            requireAuthenticationCheckBox.Checked =
                policy.RequireAuthentication;
            requireConfidentialityCheckBox.Checked =
                policy.RequireConfidentiality;
            requireIntegrityCheckBox.Checked =
                policy.RequireIntegrity;

            // Ranking
            DisplaySecurityRanking(authenticationRankingLabel,
                policy.CommunicationSecurityRanking.Authentication);
            // Each component of CommunicationSecurityRanking is a Sign shown as Never, Sometimes
            // or Always.
            DisplaySecurityRanking(confidentialityRankingLabel,
                policy.CommunicationSecurityRanking.Confidentiality);
            DisplaySecurityRanking(integrityRankingLabel,
                policy.CommunicationSecurityRanking.Integrity);

            // IsPrecise
            isPreciseLabel.Text = policy.IsPrecise.ToYesNoStringCapitalized();

            // Messages
            DisplayMessages(messagesPanel1, policy);

            // Assigned after all controls are filled. Until then _policy still refers to the
            // policy shown before. UpdateCustom later edits this object in place.
            _policy = policy;
        }

        /// <summary>
        /// Same drawing as securityPolicyDisplayNameComboBox_DrawItem, with obsolete transport
        /// profiles struck out.
        /// </summary>
        private void transportProfileDisplayNameComboBox_DrawItem([NotNull] object sender, [NotNull] DrawItemEventArgs e)
        {
            DisplayNameItem item = null;

            if (e.Index >= 0)
                item = (DisplayNameItem) transportProfileDisplayNameComboBox.Items[e.Index];

            e.DrawBackground();

            if (item != null)
            {
                // Text
                var font = item.IsObsolete
                    ? new Font(transportProfileDisplayNameComboBox.Font, FontStyle.Strikeout)
                    : transportProfileDisplayNameComboBox.Font;
                e.Graphics.DrawString(item.Text, font,
                    new SolidBrush(Enabled ? transportProfileDisplayNameComboBox.ForeColor : Color.FromKnownColor(KnownColor.ControlDark)), e.Bounds);
            }

            e.DrawFocusRectangle();
        }

        /// <summary>
        /// When the user picks a transport profile with a display name, the protocol and data
        /// encoding names of its URI are pushed into the other two combo boxes. Exactly one name
        /// selects that name, two or more select "any", and none leaves the combo box unchanged.
        /// Example: a profile that reports only "TCP" selects TCP, and one that reports Binary and
        /// XML selects "- any -". Choosing "any" changes neither combo box.
        /// </summary>
        private void transportProfileDisplayNameComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] System.EventArgs e)
        {
            if (!_inSetValue)
            {
                _inControlChanged = true;
                try
                {
                    var transportProfileDisplayName = ((DisplayNameItem) transportProfileDisplayNameComboBox.SelectedItem)
                        .DisplayName;
                    if (!string.IsNullOrEmpty(transportProfileDisplayName))
                    {
                        var transportProfileUriString = UAEndpointSelectionPolicy
                            .TransportProfileDisplayNameToUriString(transportProfileDisplayName);

                        var protocolNames = UAEndpointSelectionPolicy
                            .GetTransportProfileUriStringProtocolNames(transportProfileUriString).ToArray();
                        if (protocolNames.Any())
                        {
                            var protocolText = protocolNames.HasLengthAtLeast(2)
                                ? AnyProtocolText
                                : protocolNames.First();
                            // Selects by exact text among the existing items; First throws
                            // InvalidOperationException if the derived name is not in the list.
                            protocolComboBox.SelectedItem = protocolComboBox.Items.Cast<string>()
                                .First(item => item == protocolText);
                        }

                        var dataEncodingNames = UAEndpointSelectionPolicy
                            .GetTransportProfileUriStringDataEncodingNames(transportProfileUriString).ToArray();
                        if (dataEncodingNames.Any())
                        {
                            var dataEncodingText = dataEncodingNames.HasLengthAtLeast(2)
                                ? AnyDataEncodingText
                                : dataEncodingNames.First();
                            dataEncodingComboBox.SelectedItem = dataEncodingComboBox.Items.Cast<string>()
                                .First(item => item == dataEncodingText);
                        }
                    }
                }
                finally
                {
                    // Lowered before UpdateCustom, so the refresh below runs with both flags
                    // clear.
                    _inControlChanged = false;
                }

                UpdateCustom();
            }
        }

        /// <summary>
        /// Turns the shown policy into a custom one after a user edit. First the five advanced
        /// settings on _policy are set to their generic values, the same values that hide the
        /// advanced-settings notice. GetValue then copies the controls into _policy, and SetValue
        /// shows it again so the specifier, rankings, precision, messages and radio buttons match.
        /// SetValue must come after GetValue; in the other order it would restore the old values
        /// and discard the edit.
        /// </summary>
        private void UpdateCustom()
        {
            if (_policy != null)
            {
                // Overwrite "advanced" or custom-only settings with generic values
                _policy.AllowZeroSecurityLevel = true;
                _policy.EnforceSamePort = true;
                _policy.EnforceSameSite = true;
                _policy.MessageSecurityPreference = Sign.Negative;
                _policy.RejectObsoleteSecurityPolicies = false;

                GetValue(_policy);
                SetValue(_policy);
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly",
            Justification = "There is really nothing needed.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults",
            MessageId = "BriviNex.BaseLib.Extensions.Internal.SignExtension.SelectNotNull<System.String>(BriviNex.BaseLib.Sign,System.String,System.String,System.String)",
            Justification = "These are not ignored, but just selected from by the method.")]
        protected override void Dispose(bool disposing)
        {
            // Releases the components container, which owns the tool tip, only when disposing
            // explicitly. The base class then disposes the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the child controls, sets their layout, tab order and tool tips, and subscribes
        /// the handlers above. Every combo box is an owner-drawn, fixed-height DropDownList, so its
        /// items appear only through the DrawItem handlers and no free text can be typed. Layout is
        /// suspended while the controls are configured and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UAEndpointSelectionPolicyControl));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.securityPolicyDisplayNameComboBox = new System.Windows.Forms.ComboBox();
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
            this.defaultRadioButton.Image = Resources.Home;
            this.defaultRadioButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.defaultRadioButton.Location = new System.Drawing.Point(331, 66);
            this.defaultRadioButton.Name = "defaultRadioButton";
            this.defaultRadioButton.Size = new System.Drawing.Size(176, 25);
            this.defaultRadioButton.TabIndex = 17;
            this.defaultRadioButton.TabStop = true;
            this.defaultRadioButton.Text = "      &Default (best interoperability)";
            this.toolTip1.SetToolTip(this.defaultRadioButton, "Allows all kinds of connections, and prefers connections with no message security." +
        "");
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
            this.customPolicySpecifierLabel.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Regular, GraphicsUnit.Point,
                ((byte)(0)));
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
            this.fullySecuredRadioButton.Image = Resources.Lock;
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
            this.advancedSettingsSpecifiedKryptonWrapLabel.Font = new Font("Segoe UI", 9F);
            this.advancedSettingsSpecifiedKryptonWrapLabel.ForeColor = Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(57)))), ((int)(((byte)(91)))));
            this.advancedSettingsSpecifiedKryptonWrapLabel.Image = Resources.information_balloon;
            this.advancedSettingsSpecifiedKryptonWrapLabel.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.advancedSettingsSpecifiedKryptonWrapLabel.Location = new System.Drawing.Point(3, 187);
            this.advancedSettingsSpecifiedKryptonWrapLabel.Name = "advancedSettingsSpecifiedKryptonWrapLabel";
            this.advancedSettingsSpecifiedKryptonWrapLabel.Size = new System.Drawing.Size(312, 36);
            this.advancedSettingsSpecifiedKryptonWrapLabel.Text = "      Advanced settings are specified that cannot be individually viewed or changed" +
                " in this part of the page.";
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
            this.label4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point,
                ((byte)(0)));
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
            this.label6.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point,
                ((byte)(0)));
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
            this.label18.Location = new System.Drawing.Point(121, 331);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(114, 16);
            this.label18.TabIndex = 34;
            this.label18.Text = "Is this a precise policy:";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.label15.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Strikeout, GraphicsUnit.Point,
                ((byte)(0)));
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
    }
}
