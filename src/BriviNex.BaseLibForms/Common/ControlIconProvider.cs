using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Control icon provider.
    /// </summary>
    /// <remarks>
    /// This component extends the behavior of the ToolTip. It allows to do for all <see cref="Control"/> objects
    /// what the <see cref="ErrorProvider"/> does for the <see cref="TextBoxBase"/> descendant controls.
    /// </remarks>
    [Designable]
    [DisplayName("Control Icon Provider")]
    [ToolboxItem(false)]
    [Designer("")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ComVisible(false)]
    [ProvideProperty("ToolTip", typeof(Control))]
    public class ControlIconProvider : Component, IExtenderProvider, ISupportInitialize
    {
        #region Public Constants

        /// <summary>
        /// The default icon alignment.
        /// </summary>
        public const ErrorIconAlignment DefaultIconAlignment = ErrorIconAlignment.MiddleRight;

        /// <summary>
        /// The default icon padding.
        /// </summary>
        public const int DefaultIconPadding = 0;

        #endregion

        #region Private Fields

        /// <summary>
        /// The error provider for enabled controls.
        /// </summary>
        [CanBeNull]
        private ErrorProvider _errorProviderEnabled;

        /// <summary>
        /// The default error provider for disabled controls.
        /// </summary>
        [CanBeNull]
        private ErrorProvider _errorProviderDisabled;

        /// <summary>
        /// The icon to use.
        /// </summary>
        [CanBeNull]
        private Bitmap _icon;

        /// <summary>
        /// The built-in icon to use.
        /// </summary>
        private ControlIcon _selectedIcon;

        /// <summary>
        /// The icon alignment.
        /// </summary>
        private ErrorIconAlignment _iconAlignment = DefaultIconAlignment;

        /// <summary>
        /// The icon padding.
        /// </summary>
        private int _iconPadding;

        /// <summary>
        /// True during initialization.
        /// </summary>
        private bool _initializing;

        /// <summary>
        /// Hashtable with captions keyed by the associated control.
        /// </summary>
        [NotNull, ItemNotNull]
        private readonly Hashtable _captions = new Hashtable();

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ControlIconProvider()
        {
        }

        /// <summary>
        /// Constructor to use with a component container.
        /// </summary>
        public ControlIconProvider([NotNull] IContainer container) : this()
        {
            Always.RequiresNotNull(container, nameof(container));

            container.Add(this);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the icon to display next to a control when its ToolTip string is nonempty.
        /// </summary>
        [CanBeNull]
        [DisplayName("Icon")]
        [Description("Specifies the System.Drawing.Icon that is displayed next to a control when a ToolTip text has been set for the control. " +
                     "If the custom icon is selected and no icon is specified then default error provider icon is displayed.")]
        public Bitmap Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                // Setting any bitmap, including null, selects Custom. A null Custom icon means the
                // stock ErrorProvider icon is shown.
                _selectedIcon = ControlIcon.Custom;
                IconChanged();
            }
        }

        /// <summary>
        /// The icon to display.
        /// </summary>
        [DefaultValue(typeof(ControlIcon), "Custom")]
        [DisplayName("Selected Icon")]
        [Description("Specifies the built-in icon that is displayed next to a control when a ToolTip text has been set for the control. " +
                     "If the custom icon is selected and no icon is specified then default error provider icon is displayed.")]
        public ControlIcon SelectedIcon
        {
            get { return _selectedIcon; }
            set
            {
                if (_selectedIcon != value)
                {
                    _selectedIcon = value;
                    // Custom clears the bitmap so the stock icon is used. Any value other than
                    // Custom or Help is rejected.
                    switch (_selectedIcon)
                    {
                        case ControlIcon.Custom:
                            _icon = null;
                            break;
                        case ControlIcon.Help:
                            _icon = Resource1.Help16;
                            break;
                        default:
                            throw new InvalidEnumArgumentException(nameof(value), (int)value, typeof(ControlIcon));
                    }
                    IconChanged();
                }
            }
        }

        /// <summary>
        /// Determines where the icon should be placed in relation to the control.
        /// </summary>
        [DefaultValue(ErrorIconAlignment.MiddleRight)]
        [Description("Determines the location where the icon should be placed in relation to the control.")]
        [DisplayName("Icon Alignment")]
        public ErrorIconAlignment IconAlignment
        {
            get { return _iconAlignment; }
            set
            {
                if (_iconAlignment != value)
                {
                    _iconAlignment = value;
                    IconAlignmentChanged();
                }
            }
        }

        /// <summary>
        /// Determines the amount of extra space to leave between the control and the icon.
        /// </summary>
        [DefaultValue(0)]
        [Description("Determines the amount of extra space to leave between the specified control and the icon.")]
        [DisplayName("Icon Padding")]
        public int IconPadding
        {
            get { return _iconPadding; }
            set
            {
                if (_iconPadding != value)
                {
                    _iconPadding = value;
                    IconPaddingChanged();
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the ToolTip on the specified control.
        /// </summary>
        public void SetToolTip([NotNull] Control control, [CanBeNull] string caption)
        {
            // A null or empty caption removes the control: its icon is cleared, the handlers are
            // detached and it is dropped from the table. A caption that is unchanged still
            // refreshes the icon below.
            Always.RequiresNotNull(control, nameof(control));

            // Perform the action
            if (_captions.ContainsKey(control))
            {
                // Has been previously added to the hash
                if ((_captions[control] as string) != caption)
                {
                    // Reset if ToolTip is changed
                    UpdateToolTip(control, caption);
                }

                // Control is being removed
                if (string.IsNullOrEmpty(caption))
                {
                    control.SizeChanged -= Control_Changed;
                    control.LocationChanged -= Control_Changed;
                    control.EnabledChanged -= Control_Changed;

                    _captions.Remove(control);
                }
            }

            if (!string.IsNullOrEmpty(caption))
            {
                // Control is being added
                _captions[control] = caption;
                UpdateToolTip(control, caption);

                // Add handlers, avoiding duplicate subscriptions
                control.EnabledChanged -= Control_Changed;
                control.LocationChanged -= Control_Changed;
                control.SizeChanged -= Control_Changed;
                control.EnabledChanged += Control_Changed;
                control.LocationChanged += Control_Changed;
                control.SizeChanged += Control_Changed;
            }
        }

        /// <summary>
        /// Gets the ToolTip on the specified control.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        public string GetToolTip([NotNull] Control control)
        {
            Always.RequiresNotNull(control, nameof(control));

            if (!_captions.ContainsKey(control))
                return null;

            return _captions[control] as string;
        }

        /// <summary>
        /// Indicates whether this instance can provide its extender properties to the specified object.
        /// </summary>
        public bool CanExtend([NotNull] object extendee)
        {
            Always.RequiresNotNull(extendee, nameof(extendee));

            if (extendee is Control)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Signals the object that initialization is starting.
        /// </summary>
        public void BeginInit()
        {
            _initializing = true;
        }

        /// <summary>
        /// Signals the object that initialization is complete.
        /// </summary>
        public void EndInit()
        {
            _initializing = false;

            // Add those controls that were previously not added since initialization was taking place
            foreach (Control control in _captions.Keys)
                UpdateToolTip(control, _captions[control] as string);
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Called when releasing this component.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Remove all handlers from controls
                foreach (Control control in _captions.Keys)
                {
                    UpdateToolTip(control, null);
                    control.EnabledChanged -= Control_Changed;
                    control.LocationChanged -= Control_Changed;
                    control.SizeChanged -= Control_Changed;
                }

                _captions.Clear();

                _errorProviderEnabled?.Dispose();
                _errorProviderDisabled?.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Event Handling

        private void Control_Changed([NotNull] object sender, [NotNull] EventArgs e)
        {
            Control control = sender as Control;
            // EnabledChanged moves the icon between the enabled and disabled providers. Size and
            // location changes re-place the icon next to the control.
            if (control != null)
                UpdateToolTip(control, _captions[control] as string);
        }

        #endregion

        #region Private Methods

        [NotNull]
        private ErrorProvider CreateErrorProvider(bool enabled)
        {
            var result = new ErrorProvider();
            result.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            // A new provider is marked as default so that no reset is attempted. The current
            // custom or disabled icon is applied right away.
            SetErrorProviderIcon(result, true, enabled);
            return result;
        }

        private void IconChanged()
        {
            SetErrorProviderIcon(_errorProviderEnabled, false, true);
            SetErrorProviderIcon(_errorProviderDisabled, false, false);
        }

        private void SetErrorProviderIcon([CanBeNull] ErrorProvider errorProvider, bool providerIsDefault, bool enabled)
        {
            if (errorProvider == null)
                return;

            // Reset or store the original icon for the default error provider
            if (_icon == null && !providerIsDefault)
                errorProvider.TryInvokeMethod("ResetIcon", BindingFlags.NonPublic | BindingFlags.Instance, (object[])null, out var _);

            // The enabled provider keeps its default icon when no custom icon exists. The disabled
            // provider always gets a dimmed version.
            if (_icon != null || enabled == false)
            {
                // Add the custom icon
                if (enabled)
                    errorProvider.Icon = _icon.ToTransparentIcon();
                else
                {
                    // When the control is disabled and no custom icon is set, the dimmed image is
                    // taken from the provider's current icon, which is the ErrorProvider default.
                    using (var iconDisabled = _icon != null ? _icon.MakeDisabled() : errorProvider.Icon.ToBitmap().MakeDisabled())
                    {
                        if (iconDisabled != null)
                            errorProvider.Icon = iconDisabled.ToTransparentIcon();
                    }
                }
            }
        }

        /// <summary>
        /// The designer uses this to reset Icon. It does not refresh the providers.
        /// </summary>
        private void ResetIcon()
        {
            _icon = null;
            _selectedIcon = ControlIcon.Custom;
        }

        /// <summary>
        /// The designer uses this to decide whether to store Icon. The bitmap is stored only when
        /// it was set directly, not when it comes from a built-in choice.
        /// </summary>
        private bool ShouldSerializeIcon()
        {
            return _selectedIcon == ControlIcon.Custom && _icon != null;
        }

        [NotNull]
        private ErrorProvider GetErrorProviderEnabled()
        {
            if (_errorProviderEnabled == null)
                _errorProviderEnabled = CreateErrorProvider(true);
            return _errorProviderEnabled;
        }

        [NotNull]
        private ErrorProvider GetErrorProviderDisabled()
        {
            if (_errorProviderDisabled == null)
                _errorProviderDisabled = CreateErrorProvider(false);
            return _errorProviderDisabled;
        }

        private void IconAlignmentChanged()
        {
            // While initializing, alignment is applied later when EndInit calls UpdateToolTip for
            // each control.
            if (_initializing)
                return;

            // Update icon alignment for all captions
            foreach (Control control in _captions.Keys)
            {
                // Providers that were never created are skipped. They receive the current
                // alignment when they are first used.
                _errorProviderEnabled?.SetIconAlignment(control, _iconAlignment);
                _errorProviderDisabled?.SetIconAlignment(control, _iconAlignment);
            }
        }

        private void IconPaddingChanged()
        {
            if (_initializing)
                return;

            // Update padding for all captions
            foreach (Control control in _captions.Keys)
            {
                _errorProviderEnabled?.SetIconPadding(control, _iconPadding);
                _errorProviderDisabled?.SetIconPadding(control, _iconPadding);
            }
        }

        private void UpdateToolTip([NotNull] Control control, [CanBeNull] string caption)
        {
            // During designer initialization nothing is shown. EndInit replays every stored
            // caption once properties such as alignment and padding are final.
            if (_initializing)
                return;

            // Each control is shown by exactly one of the two providers, depending on its Enabled
            // state. The entry in the other provider is cleared first, so the icon never appears
            // twice.
            if (control.Enabled)
            {
                // Delete from disabled provider
                _errorProviderDisabled?.SetError(control, null);

                var errorProvider = GetErrorProviderEnabled();

                // Reset alignment properties
                errorProvider.SetError(control, null);
                errorProvider.SetIconAlignment(control, _iconAlignment);
                errorProvider.SetIconPadding(control, _iconPadding);

                // Set caption, which automatically activates icon
                errorProvider.SetError(control, caption);
            }
            else
            {
                // Delete from the enabled provider
                _errorProviderEnabled?.SetError(control, null);

                var errorProvider = GetErrorProviderDisabled();

                // Reset alignment properties
                errorProvider.SetError(control, null);
                errorProvider.SetIconAlignment(control, _iconAlignment);
                errorProvider.SetIconPadding(control, _iconPadding);

                // Set caption, which automatically activates icon
                errorProvider.SetError(control, caption);
            }
        }

        #endregion
    }
}
