using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Internal
{
    /// <summary>
    /// The resource tables of the forms hold no images (the image lists' image streams are missing), so the designer
    /// code names the images of image lists through this helper: it first adds blank placeholder images up to the
    /// index, and then names the image.
    /// </summary>
    internal static class ImageListPlaceholders
    {
        public static void SetKeyName([NotNull] ImageList imageList, int index, [NotNull] string name)
        {
            while (imageList.Images.Count <= index)
                imageList.Images.Add(new Bitmap(imageList.ImageSize.Width, imageList.ImageSize.Height));
            imageList.Images.SetKeyName(index, name);
        }
    }
}
