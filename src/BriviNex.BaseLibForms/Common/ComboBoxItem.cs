/*
 * Holds the data for one owner-drawn combo box entry: display text, an image chosen by key or
 * index, tooltip text and a free tag. ToString returns Text, so a combo box displays and measures
 * the item by that text.
 */
using System;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    internal class ComboBoxItem
    {
        [NotNull]
        private string _text;

        public ComboBoxItem([NotNull, LocalizationRequired(true)]string text)
        {
            this._text = text;
        }

        [NotNull, LocalizationRequired(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Text
        {
            get { return this._text; }
            // The setter rejects null through Check.PassThroughNonNull, which matches the
            // ArgumentNullException that the InvalidValue attribute declares.
            set { this._text = Check.PassThroughNonNull(value, nameof(value)); }
        }

        [CanBeNull, LocalizationRequired(false)]
        public string ImageKey { get; set; }

        /// <summary>
        /// ComboBoxWithImage uses this index only when ImageKey is not found in its image list.
        /// </summary>
        public int ImageIndex { get; set; }

        [CanBeNull, LocalizationRequired(true)]
        public string ToolTipText { get; set; }

        [CanBeNull]
        public object Tag { get; set; }

        [MustUseReturnValue]
        public override string ToString()
        {
            return this.Text;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
