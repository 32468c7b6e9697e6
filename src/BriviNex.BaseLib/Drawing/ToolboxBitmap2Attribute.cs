using System.Drawing;

namespace BriviNex.BaseLib.Drawing
{
    using BriviNex.BaseLib.Diagnostics;

    /// <summary>
    /// Acts as an attribute to indicate the icon that represents a component in a toolbox.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ToolboxBitmap2Attribute : System.Drawing.ToolboxBitmapAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolboxBitmap2Attribute"/> class using the specified bitmap.
        /// </summary>
        /// <param name="imageFile">A file that contains a <see cref="Bitmap"/> to associate with a component.</param>
        /// <include file='Instantiation.xdoc' path='instantiation/*[parent::instantiation/@class="ToolboxBitmap2Attribute" and parent::instantiation/@location="parameterized"]' />
        public ToolboxBitmap2Attribute([JetBrains.Annotations.NotNull] string imageFile)
            : base(Always.PassThroughNonNull(imageFile, nameof(imageFile)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolboxBitmap2Attribute"/> class using the specified bitmap.
        /// </summary>
        /// <param name="t">A <see cref="System.Type"/> used to extract the small bitmap from the low-order 4 bits of the resource manifest to display on the toolbox.</param>
        /// <include file='Instantiation.xdoc' path='instantiation/*[parent::instantiation/@class="ToolboxBitmap2Attribute" and parent::instantiation/@location="parameterized"]' />
        public ToolboxBitmap2Attribute([JetBrains.Annotations.NotNull] System.Type t)
            : base(Always.PassThroughNonNull(t, nameof(t)))
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolboxBitmap2Attribute"/> class that gets its image from
        /// the specified type.
        /// </summary>
        /// <param name="t">The <see cref="System.Type"/> of the receiver, which is used to get the assembly.</param>
        /// <param name="name">The resource name to retrieve from the assembly.</param>
        /// <include file='Instantiation.xdoc' path='instantiation/*[parent::instantiation/@class="ToolboxBitmap2Attribute" and parent::instantiation/@location="parameterized"]' />
        public ToolboxBitmap2Attribute([JetBrains.Annotations.NotNull] System.Type t, [JetBrains.Annotations.NotNull] string name)
            : base(Always.PassThroughNonNull(t, nameof(t)), Always.PassThroughNonNull(name, nameof(name)))
        {
        }
    }
}
