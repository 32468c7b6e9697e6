using System.Drawing;
using System.Text.RegularExpressions;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.Forms.Internal
{
    /// <summary>
    /// The resource tables hold no images, so the image properties of the resource designers return blank placeholders
    /// instead of null: a transparent bitmap whose size is taken from the number in the resource name (16 when there
    /// is none), and the application icon (as in BriviNex.BaseLibForms).
    /// </summary>
    internal static class ResourcePlaceholders
    {
        [NotNull]
        public static Bitmap Bitmap([NotNull] string name, [CanBeNull] object obj)
        {
            if (obj is Bitmap bitmap)
                return bitmap;
            int size = 16;
            var match = Regex.Match(name, @"(?<![0-9])(8|10|12|16|20|22|24|32|48|64)(?![0-9])");
            if (match.Success)
                size = int.Parse(match.Value);
            var placeholder = new Bitmap(size, size);
            placeholder.MakeTransparent();
            return placeholder;
        }

        [NotNull]
        public static Icon Icon([NotNull] string name, [CanBeNull] object obj)
        {
            return obj as Icon ?? (Icon)SystemIcons.Application.Clone();
        }
    }
}
