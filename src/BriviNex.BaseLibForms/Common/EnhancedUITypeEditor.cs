using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Design;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Enhances a possibly existing base editor with the ability to provide the edit and paint value capability.
    /// </summary>
    internal class EnhancedUITypeEditor : FormsUITypeEditor
    {
        /// <summary>
        /// The base editor - a possibly existing <see cref="UITypeEditor"/>, or <c>null</c>.
        /// </summary>
        [CanBeNull]
        private readonly UITypeEditor _baseEditor;

        /// <summary>
        /// The image - an <see cref="Image"/> instance to display as the paint value, or <c>null</c> for none.
        /// </summary>
        [CanBeNull]
        private readonly Image _image;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="baseEditor">The base type editor, or <c>null</c> for none.</param>
        /// <param name="image">The <see cref="Image"/> instance to be used for the paint value (or <c>null</c> for none).</param>
        public EnhancedUITypeEditor([CanBeNull] UITypeEditor baseEditor, [NotNull] Image image)
        {
            _baseEditor = baseEditor;
            _image = image;
        }

        /// <summary>
        /// Edits the specified value.
        /// </summary>
        /// <returns>
        /// The new value of the object.
        /// </returns>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
        /// <param name="provider">An <see cref="IServiceProvider"/> instance that this editor can use to obtain services.</param>
        /// <param name="value">The object to edit.</param>
        protected override object UnsafeEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // With no base editor, editing yields null rather than the value passed in.
            return _baseEditor?.EditValue(context, provider, value);
        }

        /// <summary>
        /// Gets the editor style used by the <see cref="M:System.Drawing.Design.UITypeEditor.EditValue(System.Object)"/> method.
        /// </summary>
        /// <returns>
        /// The editing style supported by the type editor.
        /// </returns>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
        protected override UITypeEditorEditStyle UnsafeGetEditStyle(ITypeDescriptorContext context)
        {
            // Without a base editor, the style falls back to the inherited default.
            return _baseEditor?.GetEditStyle(context) ?? base.UnsafeGetEditStyle(context);
        }

        /// <summary>
        /// Indicates whether this editor supports painting a representation of a value.
        /// </summary>
        /// <returns>
        /// true if <see cref="M:System.Drawing.Design.UITypeEditor.PaintValue(System.Object,System.Drawing.Graphics,System.Drawing.Rectangle)"/> is implemented; otherwise, false.
        /// </returns>
        /// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
        protected override bool UnsafeGetPaintValueSupported(ITypeDescriptorContext context)
        {
            // A supplied image takes precedence over whatever the base editor reports.
            if (_image != null)
                return true;
            return _baseEditor?.GetPaintValueSupported(context) ?? base.UnsafeGetPaintValueSupported(context);
        }

        /// <summary>
        /// Gets a value indicating whether the value can be resized.
        /// </summary>
        /// <value><c>true</c> if this instance is drop down resizable; otherwise, <c>false</c>.</value>
        public override bool IsDropDownResizable
        {
            // Follows the base editor when there is one, otherwise the inherited default.
            get => _baseEditor?.IsDropDownResizable ?? base.IsDropDownResizable;
        }

        /// <summary>
        /// Paints a representative value of the value for graphical interface (GUI).
        /// </summary>
        /// <param name="e">A <see cref="PaintValueEventArgs"/> that indicates what to paint and where to paint it.</param>
        protected override void UnsafePaintValue(PaintValueEventArgs e)
        {
            if (_image != null)
            {
                var graphics = e.Graphics;
                if (graphics != null)
                {
                    // Exclude from being affected at the edges, so that the rectangle borders are properly painted.
                    graphics.ExcludeClip(new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, 1));
                    // Each call removes a one-pixel strip along one edge of the bounds from the
                    // clip, so the image cannot paint over the cell border.
                    graphics.ExcludeClip(new Rectangle(e.Bounds.Left, e.Bounds.Top, 1, e.Bounds.Height));
                    graphics.ExcludeClip(new Rectangle(e.Bounds.Width, e.Bounds.Top, 1, e.Bounds.Height));
                    graphics.ExcludeClip(new Rectangle(e.Bounds.Left, e.Bounds.Height, e.Bounds.Width, 1));

                    // Adjust the rectangle. Otherwise, it is outside the exclusion region.
                    var rectangle = e.Bounds;
                    // Centres a square with side equal to the bounds height. For example, bounds
                    // 20 wide and 16 high at x=0 give a 16×16 square at x=2. If the bounds are
                    // narrower than they are tall, the offset is negative.
                    rectangle = new Rectangle(rectangle.Left + ((rectangle.Width - rectangle.Height) / 2), rectangle.Top, rectangle.Height, rectangle.Height);

                    graphics.DrawImage(_image, rectangle);
                }
            }
            else
            {
                // With no image, painting is left to the base editor, or nothing is painted if
                // there is none.
                _baseEditor?.PaintValue(e);
            }
        }
    }
}
