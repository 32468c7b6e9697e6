/*
 * Describes one entry that a search filter returns from GetItemsToRender. It holds an Id, optional
 * text, value and image or image key, and an enabled flag, all as read-only properties set in the
 * constructors. A static factory builds the match-case entry from a boolean flag.
 */
using System;
using System.Drawing;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    internal class SearchFilterItem
    {
        public bool Enabled { get; }

        public Guid Id { get; }

        [CanBeNull]
        public Image Image { get; }

        [CanBeNull]
        public string ImageKey { get; }

        [CanBeNull]
        public string Text { get; }

        [CanBeNull]
        public object Value { get; }

        public SearchFilterItem(Guid id, [CanBeNull] string text, [CanBeNull] object value, bool enabled)
        {
            this.Enabled = enabled;
            this.Id = id;
            this.Text = text;
            this.Value = value;
        }

        /// <summary>
        /// Sets only Image, so ImageKey stays null. The ImageKey overload below does the reverse,
        /// and the four-argument constructor leaves both null.
        /// </summary>
        public SearchFilterItem(Guid id, [CanBeNull] string text, [CanBeNull] object value, bool enabled, [CanBeNull] Image image)
            : this(id, text, value, enabled)
        {
            this.Image = image;
        }

        public SearchFilterItem(Guid id, [CanBeNull] string text, [CanBeNull] object value, bool enabled, [CanBeNull] string imageKey)
            : this(id, text, value, enabled)
        {
            this.ImageKey = imageKey;
        }


        /// <summary>
        /// The item's Value is the matchCase boolean itself. Its Id is a fixed Guid, so every
        /// match-case item built here shares one Id. Its image is passed through
        /// MakeTransparentImage with Color.Magenta.
        /// </summary>
        [NotNull]
        public static SearchFilterItem CreateMatchCaseSearchFilterItem(bool matchCase, bool enabled)
        {
            return new SearchFilterItem(
                new Guid("CC8E7114-E92E-4B39-9CB2-1216BE0F9747"),
                SearchBoxResource.SearchFilterMatchCaseText, matchCase, enabled,
                SearchBoxComboBoxEnhancer.MakeTransparentImage(SearchBoxResource.SearchFilterMatchCase, Color.Magenta)
            );
        }
    }
}
