using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Extended list view item.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Serializable]
    internal class ListViewItemWithProperties : ListViewItem, INodeProperties
    {
        #region  Constructors and destructor and disposer

        // Permit derived classes to inherit all kinds of constructor availability available for ListViewItem.

        /// <summary>
        /// Constructor.
        /// </summary>
        public ListViewItemWithProperties()
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="items">Items.</param>
        public ListViewItemWithProperties([CanBeNull] [ItemCanBeNull] string[] items) : base(items)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="group">Group.</param>
        public ListViewItemWithProperties([CanBeNull] ListViewGroup group) : base(group)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="text">Text.</param>
        public ListViewItemWithProperties([CanBeNull] string text) : base(text)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="text">Text.</param>
        /// <param name="imageIndex">Image index.</param>
        public ListViewItemWithProperties([CanBeNull] string text, int imageIndex) : base(text, imageIndex)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="items">Items.</param>
        /// <param name="imageIndex">Image index.</param>
        public ListViewItemWithProperties([CanBeNull] [ItemCanBeNull] string[] items, int imageIndex) : base(items, imageIndex)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="subItems">Items.</param>
        /// <param name="imageIndex">Image index.</param>
        public ListViewItemWithProperties(
            [NotNull] [ItemNotNull] ListViewItem.ListViewSubItem[] subItems,
            int imageIndex)
            : base(Check.PassThroughAllNonNull(subItems, nameof(subItems)), imageIndex)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="items">Items.</param>
        /// <param name="imageKey">Image key.</param>
        public ListViewItemWithProperties([CanBeNull] [ItemCanBeNull] string[] items, [CanBeNull] string imageKey)
            : base(items, imageKey)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="text">Text.</param>
        /// <param name="group">Group.</param>
        public ListViewItemWithProperties(
            [CanBeNull] string text,
            [CanBeNull] ListViewGroup group)
            : base(text, group)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="items">Items.</param>
        /// <param name="group">Group.</param>
        public ListViewItemWithProperties(
            [CanBeNull] [ItemCanBeNull] string[] items,
            [CanBeNull] ListViewGroup group)
            : base(items, group)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="text">Text.</param>
        /// <param name="imageKey">Image key.</param>
        public ListViewItemWithProperties([CanBeNull] string text, [CanBeNull] string imageKey)
            : base(text, imageKey)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="subItems">Items.</param>
        /// <param name="imageKey">Image key.</param>
        public ListViewItemWithProperties(
            [NotNull] [ItemNotNull] ListViewItem.ListViewSubItem[] subItems,
            [CanBeNull] string imageKey)
            : base(Check.PassThroughAllNonNull(subItems, nameof(subItems)), imageKey)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="subItems">Items.</param>
        /// <param name="imageKey">Image key.</param>
        /// <param name="group">Group.</param>
        public ListViewItemWithProperties(
            [NotNull] [ItemNotNull] ListViewItem.ListViewSubItem[] subItems,
            [CanBeNull] string imageKey,
            [CanBeNull] ListViewGroup group)
            : base(Check.PassThroughAllNonNull(subItems, nameof(subItems)), imageKey, group)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="items">Items.</param>
        /// <param name="imageKey">Image key.</param>
        /// <param name="group">Group.</param>
        public ListViewItemWithProperties(
            [CanBeNull] [ItemCanBeNull] string[] items,
            [CanBeNull] string imageKey,
            [CanBeNull] ListViewGroup group)
            : base(items, imageKey, group)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="text">Text.</param>
        /// <param name="imageIndex">Image index.</param>
        /// <param name="group">Group.</param>
        public ListViewItemWithProperties(
            [CanBeNull] string text,
            int imageIndex,
            [CanBeNull] ListViewGroup group) : base(text, imageIndex, group)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="items">Items.</param>
        /// <param name="imageIndex">Image index.</param>
        /// <param name="group">Group.</param>
        public ListViewItemWithProperties(
            [CanBeNull] [ItemCanBeNull] string[] items,
            int imageIndex,
            [CanBeNull] ListViewGroup group)
            : base(items, imageIndex, group)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="text">Text.</param>
        /// <param name="imageKey">Image key.</param>
        /// <param name="group">Group.</param>
        public ListViewItemWithProperties(
            [CanBeNull] string text,
            [CanBeNull] string imageKey,
            [CanBeNull] ListViewGroup group)
            : base(text, imageKey, group)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="subItems">Items.</param>
        /// <param name="imageIndex">Image index.</param>
        /// <param name="group">Group.</param>
        public ListViewItemWithProperties(
            [NotNull] [ItemNotNull] ListViewItem.ListViewSubItem[] subItems,
            int imageIndex,
            [CanBeNull] ListViewGroup group)
            : base(Check.PassThroughAllNonNull(subItems, nameof(subItems)), imageIndex, group)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="items">Items.</param>
        /// <param name="imageKey">Image key.</param>
        /// <param name="foreColor">Foreground color.</param>
        /// <param name="backColor">Background color.</param>
        /// <param name="font">Font.</param>
        public ListViewItemWithProperties(
            [CanBeNull] [ItemCanBeNull] string[] items,
            [CanBeNull] string imageKey,
            Color foreColor,
            Color backColor,
            [CanBeNull] Font font)
            : base(items, imageKey, foreColor, backColor, font)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="items">Items.</param>
        /// <param name="imageIndex">Image index.</param>
        /// <param name="foreColor">Foreground color.</param>
        /// <param name="backColor">Background color.</param>
        /// <param name="font">Font.</param>
        public ListViewItemWithProperties(
            [CanBeNull] [ItemCanBeNull] string[] items,
            int imageIndex,
            Color foreColor,
            Color backColor,
            [CanBeNull] Font font)
            : base(items, imageIndex, foreColor, backColor, font)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="items">Items.</param>
        /// <param name="imageIndex">Image index.</param>
        /// <param name="foreColor">Foreground color.</param>
        /// <param name="backColor">Background color.</param>
        /// <param name="font">Font.</param>
        /// <param name="group">Group.</param>
        public ListViewItemWithProperties(
            [CanBeNull] [ItemCanBeNull] string[] items,
            int imageIndex,
            Color foreColor,
            Color backColor,
            [CanBeNull] Font font,
            [CanBeNull] ListViewGroup group)
            : base(items, imageIndex, foreColor, backColor, font, group)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="items">Items.</param>
        /// <param name="imageKey">Image key.</param>
        /// <param name="foreColor">Foreground color.</param>
        /// <param name="backColor">Background color.</param>
        /// <param name="font">Font.</param>
        /// <param name="group">Group.</param>
        public ListViewItemWithProperties(
            [CanBeNull] [ItemCanBeNull] string[] items,
            [CanBeNull] string imageKey,
            Color foreColor,
            Color backColor,
            [CanBeNull] Font font,
            [CanBeNull] ListViewGroup group)
            : base(items, imageKey, foreColor, backColor, font, group)
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected ListViewItemWithProperties(
            [NotNull] SerializationInfo info,
            StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        { }

        #endregion

        /// <summary>
        /// A new item holds Color.Empty, which the enhancer treats as no border.
        /// </summary>
        private Color _borderColor;

        /// <summary>
        /// Gets or sets the border color for the node.
        /// </summary>
        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                // Repaints only on an actual change, so setting the same colour repeatedly causes
                // no flicker.
                if (_borderColor != value)
                {
                    _borderColor = value;
                    // An item not in a list view, or whose list view has no handle yet, needs no
                    // repaint. The colour is used at the next paint.
                    if (ListView is ListView listView)
                    {
                        if (listView.IsHandleCreated)
                        {
                            ListView.Invalidate();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a copy of this item.
        /// </summary>
        public override object Clone()
        {
            // base.Clone does not carry the border colour, so it is copied here. The field is
            // written directly because the clone belongs to no list view and needs no
            // invalidation.
            object result = base.Clone();
            // ReSharper disable once PossibleNullReferenceException
            (result as ListViewItemWithProperties)._borderColor = BorderColor;
            return result;
        }

        /// <summary>
        /// Deserialize data during the deserialization process
        /// </summary>
        /// <param name="info">Data</param>
        /// <param name="context">Streaming context</param>
        protected override void Deserialize(SerializationInfo info, StreamingContext context)
        {
            // The key "BorderColor" must match the one written by Serialize. The value is applied
            // only when it is a Color, and the field is set directly since the item is not in a
            // list view yet.
            base.Deserialize(info, context);
            // assuming that we are successful with extracting the value - that is, it exists - otherwise, whatever.
            var valueObject = info.GetValue("BorderColor", typeof(Color));
            if (valueObject is Color color)
            {
                _borderColor = color;
            }
        }

        /// <summary>
        /// Serialize data.
        /// </summary>
        /// <param name="info">Data</param>
        /// <param name="context">Streaming context</param>
        protected override void Serialize(SerializationInfo info, StreamingContext context)
        {
            // Base data is written first; the "BorderColor" key must stay in step with Deserialize
            // or stored items lose their border colour.
            base.Serialize(info, context);
            info.AddValue("BorderColor", BorderColor);
        }
    }
}
