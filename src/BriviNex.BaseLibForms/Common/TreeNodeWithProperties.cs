using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;

#pragma warning disable 618

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Represents a node in a Windows.Forms.TreeView.
    /// </summary>
    [Serializable]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class TreeNodeWithProperties : TreeNode, INodeProperties
    {
        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public TreeNodeWithProperties()
        {
        }

        /// <summary>
        /// Initializes a new instance of this class, taking a label text as a parameter.
        /// </summary>
        /// <param name="text">Text label.</param>
        public TreeNodeWithProperties([CanBeNull] string text)
            : base(text)
        {
        }

        /// <summary>
        /// Initializes a new instance of this class, taking a label text, a set of child nodes as parameters.
        /// </summary>
        /// <param name="text">Text label.</param>
        /// <param name="children">Child nodes.</param>
        public TreeNodeWithProperties([CanBeNull] string text, [NotNull, ItemNotNull] TreeNode[] children)
            : base(text, Check.PassThroughAllNonNull(children, nameof(children)))
        {
        }

        /// <summary>
        /// Initializes a new instance of this class, taking a label text and indexes into the images collection as parameters.
        /// </summary>
        /// <param name="text">Text label.</param>
        /// <param name="imageIndex">Index of the default image to use.</param>
        /// <param name="selectedImageIndex">Index of the image when the node is selected.</param>
        public TreeNodeWithProperties([CanBeNull] string text, int imageIndex, int selectedImageIndex)
            : base(text, imageIndex, selectedImageIndex)
        {
        }
        /// <summary>
        /// Initializes a new instance of this class, taking a label text, indexes into the images collection and a set of child nodes as parameters.
        /// </summary>
        /// <param name="text">Text label.</param>
        /// <param name="imageIndex">Index of the default image to use.</param>
        /// <param name="selectedImageIndex">Index of the image when the node is selected.</param>
        /// <param name="children">Child nodes.</param>
        public TreeNodeWithProperties([CanBeNull] string text, int imageIndex, int selectedImageIndex, [NotNull, ItemNotNull] TreeNode[] children)
            : base(text, imageIndex, selectedImageIndex, Check.PassThroughAllNonNull(children, nameof(children)))
        {
        }

        /// <summary>
        /// Initializes a new instance of this class from serialized data.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected TreeNodeWithProperties([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        #endregion

        /// <summary>
        /// Starts as Color.Empty, the default Color value.
        /// </summary>
        private Color _borderColor;

        /// <summary>
        /// Color of the border around the node.
        /// </summary>
        [Category("Appearance")]
        [Description("Color of the border around the node.")]
        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                // Color equality compares names as well as ARGB values, so a named colour and an
                // ARGB colour with the same value count as a change and cause a redraw.
                if (_borderColor != value)
                {
                    _borderColor = value;
                    // Redraw only when the node sits in a tree whose window handle exists. A
                    // detached node just stores the colour and shows it once it is drawn.
                    TreeView tv = TreeView;
                    if ((tv != null) && (tv.IsHandleCreated))
                        TreeView.Invalidate();
                }
            }
        }

        /// <summary>
        /// Creates a new TreeNode that is a copy of the current node.
        /// </summary>
        /// <returns>A new TreeNode that is a copy of this instance.</returns>
        public override object Clone()
        {
            // base.Clone creates an instance of this node's runtime type, so the cast holds. It
            // copies only what TreeNode itself knows, so the border colour has to be copied here.
            object baseClone = base.Clone();
            ((TreeNodeWithProperties) baseClone)._borderColor = BorderColor;
            // Returns the clone typed as object, matching the base Clone signature.
            return baseClone;
        }

        /// <summary>
        /// Deserializes the TreeNode.
        /// </summary>
        /// <param name="info">The SerializationInfo to use.</param>
        /// <param name="context">The StreamingContext to use.</param>
        protected override void Deserialize(SerializationInfo info, StreamingContext context)
        {
            // Deserialize the base's properties
            base.Deserialize(info, context);

            // Deserialize this class
            object borderColorValue = info.GetValue("BorderColor", typeof (Color));
            // Only a Color value replaces the field; anything else leaves the colour as it was. A
            // missing "BorderColor" entry makes GetValue throw before this check.
            if (borderColorValue is Color)
            {
                Color borderColor = (Color) borderColorValue;
                // Sets the field rather than the property, so loading never asks a tree to redraw.
                _borderColor = borderColor;
            }
        }

        /// <summary>
        /// Serializes the TreeNode.
        /// </summary>
        /// <param name="info">The SerializationInfo to use.</param>
        /// <param name="context">The StreamingContext to use.</param>
        protected override void Serialize(SerializationInfo info, StreamingContext context)
        {
            // Serialize the base's properties
            base.Serialize(info, context);

            // Serialize this class
            info.AddValue("BorderColor", BorderColor);
        }
    }
}
