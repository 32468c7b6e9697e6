using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Gives each control of a <see cref="MemberPathExtender"/> a tooltip with the description (from
    /// <see cref="DescriptionAttribute"/>) of the member of the target type that the control stands for.
    /// </summary>
    [ComVisible(false)]
    [ToolboxItem(false)]
    [Description("Shows descriptions of the members that controls stand for as their tooltips.")]
    public class MemberAttributeBasedToolTip : Component, ISupportInitialize
    {
        public MemberAttributeBasedToolTip()
        {
        }

        public MemberAttributeBasedToolTip([NotNull] IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// Gets or sets the extender that gives the member paths of the controls.
        /// </summary>
        [DefaultValue(null)]
        [CanBeNull]
        public MemberPathExtender MemberPathExtender
        {
            get => _memberPathExtender;
            set
            {
                if (ReferenceEquals(value, _memberPathExtender))
                    return;
                if (_memberPathExtender != null)
                    _memberPathExtender.MemberPathOrTargetTypeChanged -= MemberPathExtenderOnChanged;
                _memberPathExtender = value;
                if (_memberPathExtender != null)
                    _memberPathExtender.MemberPathOrTargetTypeChanged += MemberPathExtenderOnChanged;
                UpdateToolTips();
            }
        }

        /// <summary>
        /// Gets or sets how the descriptions are shown; <see cref="ToolTipOption.None"/> shows none.
        /// </summary>
        [DefaultValue(ToolTipOption.ToolTip)]
        public ToolTipOption ToolTipOption
        {
            get => _toolTipOption;
            set
            {
                _toolTipOption = value;
                UpdateToolTips();
            }
        }

        public void BeginInit()
        {
            _initializing = true;
        }

        public void EndInit()
        {
            _initializing = false;
            UpdateToolTips();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                MemberPathExtender = null;
                _toolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        private void MemberPathExtenderOnChanged([NotNull] object sender, [NotNull] CollectionChangeEventArgs e)
        {
            UpdateToolTips();
        }

        private void UpdateToolTips()
        {
            if (_initializing)
                return;
            _toolTip.RemoveAll();
            if (_memberPathExtender == null || _toolTipOption == ToolTipOption.None)
                return;
            Type targetType = _memberPathExtender.TargetType;
            if (targetType == null)
                return;
            foreach (Control control in _memberPathExtender.Controls)
            {
                string description = GetDescription(targetType, _memberPathExtender.GetMemberPath(control));
                if (!string.IsNullOrEmpty(description))
                    _toolTip.SetToolTip(control, description);
            }
        }

        // The description of the member at the end of a dotted member path.
        [CanBeNull]
        private static string GetDescription([NotNull] Type type, [CanBeNull] string memberPath)
        {
            if (string.IsNullOrEmpty(memberPath))
                return null;
            MemberInfo member = null;
            foreach (string name in memberPath.Split('.'))
            {
                member = type.GetMember(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).FirstOrDefault();
                if (member == null)
                    return null;
                type = (member as PropertyInfo)?.PropertyType ?? (member as FieldInfo)?.FieldType ?? type;
            }
            return member?.GetCustomAttributes(typeof(DescriptionAttribute), true).OfType<DescriptionAttribute>().FirstOrDefault()?.Description;
        }

        [CanBeNull]
        private MemberPathExtender _memberPathExtender;

        private ToolTipOption _toolTipOption = ToolTipOption.ToolTip;

        private bool _initializing;

        [NotNull]
        private readonly ToolTip _toolTip = new ToolTip();
    }
}
