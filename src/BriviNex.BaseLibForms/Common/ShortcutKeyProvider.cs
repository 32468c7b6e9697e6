using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Gives controls (such as buttons) and tool strip items shortcut keys: pressing the keys in the form that holds the
    /// control or item clicks it, when it is enabled and visible. The keys can also be shown in the tooltip of a control.
    /// </summary>
    [ComVisible(false)]
    [ProvideProperty("ShortcutKeys", typeof(object))]
    [Description("Provides shortcut keys for controls and tool strip items.")]
    public class ShortcutKeyProvider : Component, IExtenderProvider
    {
        public ShortcutKeyProvider()
        {
        }

        public ShortcutKeyProvider([NotNull] IContainer container)
        {
            Always.RequiresNotNull(container, nameof(container));
            container.Add(this);
        }

        public bool CanExtend(object extendee) => extendee is Control || extendee is ToolStripItem;

        /// <summary>
        /// Gets the shortcut keys of a control or tool strip item; <see cref="Keys.None"/> when it has none.
        /// </summary>
        [DefaultValue(Keys.None)]
        public Keys GetShortcutKeys([NotNull] object extendee)
        {
            Always.RequiresNotNull(extendee, nameof(extendee));
            return _shortcutKeys.TryGetValue(extendee, out Keys keys) ? keys : Keys.None;
        }

        /// <summary>
        /// Sets the shortcut keys of a control or tool strip item; <see cref="Keys.None"/> removes them.
        /// </summary>
        public void SetShortcutKeys([NotNull] object extendee, Keys keys)
        {
            Always.RequiresNotNull(extendee, nameof(extendee));

            if (keys == Keys.None)
                _shortcutKeys.Remove(extendee);
            else
            {
                _shortcutKeys[extendee] = keys;
                if (extendee is Control control)
                {
                    HookForm(control);
                    control.HandleCreated += (sender, e) => HookForm(control);
                }
                else if (extendee is ToolStripItem item)
                {
                    HookForm(item.Owner);
                    item.OwnerChanged += (sender, e) => HookForm(item.Owner);
                }
            }
        }

        /// <summary>
        /// Shows the shortcut keys of a control in its tooltip (after the tooltip text), or stops showing them when
        /// <paramref name="toolTip"/> is <b>null</b>.
        /// </summary>
        public void SetShowShortcutKeysOnToolTip([NotNull] Control control, [CanBeNull] ToolTip toolTip)
        {
            Always.RequiresNotNull(control, nameof(control));

            if (_toolTipTexts.TryGetValue(control, out var previous))
            {
                previous.ToolTip.SetToolTip(control, previous.Text);
                _toolTipTexts.Remove(control);
            }
            if (toolTip == null)
                return;
            Keys keys = GetShortcutKeys(control);
            string text = toolTip.GetToolTip(control) ?? "";
            _toolTipTexts[control] = (toolTip, text);
            if (keys != Keys.None)
                toolTip.SetToolTip(control, $"{text} ({KeysConverter.ConvertToString(keys)})");
        }

        private void HookForm([CanBeNull] Control control)
        {
            Form form = control?.FindForm();
            if (form == null || _hookedForms.Contains(form))
                return;
            _hookedForms.Add(form);
            form.KeyPreview = true;
            form.KeyDown += Form_KeyDown;
            form.Disposed += (sender, e) => _hookedForms.Remove(form);
        }

        private void Form_KeyDown([NotNull] object sender, [NotNull] KeyEventArgs e)
        {
            var form = (Form)sender;
            foreach (KeyValuePair<object, Keys> pair in _shortcutKeys)
            {
                if (pair.Value != e.KeyData)
                    continue;
                switch (pair.Key)
                {
                    case ButtonBase button when button.FindForm() == form && button.Enabled && button.Visible:
                        if (button is IButtonControl buttonControl)
                            buttonControl.PerformClick();
                        else if (button is RadioButton radioButton)
                            radioButton.PerformClick();
                        else if (button is CheckBox checkBox)
                            checkBox.Checked = !checkBox.Checked;
                        e.Handled = true;
                        return;
                    case ToolStripItem item when item.Owner?.FindForm() == form && item.Enabled && item.Available:
                        item.PerformClick();
                        e.Handled = true;
                        return;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (Form form in _hookedForms)
                    form.KeyDown -= Form_KeyDown;
                _hookedForms.Clear();
                _shortcutKeys.Clear();
            }
            base.Dispose(disposing);
        }

        [NotNull]
        private static readonly KeysConverter KeysConverter = new KeysConverter();

        [NotNull]
        private readonly Dictionary<object, Keys> _shortcutKeys = new Dictionary<object, Keys>();

        [NotNull]
        private readonly Dictionary<Control, (ToolTip ToolTip, string Text)> _toolTipTexts = new Dictionary<Control, (ToolTip, string)>();

        [NotNull]
        private readonly HashSet<Form> _hookedForms = new HashSet<Form>();
    }
}
