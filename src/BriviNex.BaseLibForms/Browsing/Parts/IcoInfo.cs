using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{

/// <summary>
/// Window icon (*.ico) information.
/// </summary>
internal class IcoInfo
{
    /// <summary>
    /// Information about the icon header.
    /// </summary>
    /// <see cref="IcoInfo"/>
    private class IcoHeader
    {
        /// <summary>
        /// Constructs a new instance of the object, from specified
        /// <see cref="T:System.IO.BinaryReader"/>.
        /// </summary>
        /// <param name="reader">The <see cref="T:System.IO.BinaryReader"/> to read from.</param>
        public IcoHeader([NotNull] BinaryReader reader)
        {
            // The field order and widths follow the ICO header layout: three 16-bit little-endian
            // values.
            Reserved = reader.ReadInt16();
            Type = reader.ReadInt16();
            Count = reader.ReadInt16();
        }

        /// <summary>
        /// Reserved. Always zero.
        /// </summary>
        public short Reserved { get; }

        /// <summary>
        /// Type of the icon.
        /// </summary>
        public short Type { get; }

        /// <summary>
        /// Number of icons in the file.
        /// </summary>
        public short Count { get; }
    }

    /// <summary>
    /// Information about an icon entry.
    /// </summary>
    /// <see cref="IcoInfo"/>
    private class IconEntry
    {
        /// <summary>
        /// Constructs a new instance of the object, from specified
        /// <see cref="T:System.IO.BinaryReader"/>.
        /// </summary>
        /// <param name="reader">The <see cref="T:System.IO.BinaryReader"/> to read from.</param>
        public IconEntry([NotNull] BinaryReader reader)
        {
            // The 16-byte directory entry layout. Its width and height are single bytes, so the
            // largest size they can hold is 255.
            Width = reader.ReadByte();
            Height = reader.ReadByte();
            ColorCount = reader.ReadByte();
            Reserved = reader.ReadByte();
            Planes = reader.ReadInt16();
            BitCount = reader.ReadInt16();
            BytesInRes = reader.ReadInt32();
            ImageOffset = reader.ReadInt32();
        }

        /// <summary>
        /// Icon width in pixels.
        /// </summary>
        public byte Width { get; }

        /// <summary>
        /// Icon heigth in pixels.
        /// </summary>
        public byte Height { get; }

        /// <summary>
        /// Number of colors in image.
        /// </summary>
        public byte ColorCount { get; }

        /// <summary>
        /// Reserved. Always zero.
        /// </summary>
        public byte Reserved { get; }

        /// <summary>
        /// Value is for additional check only.
        /// </summary>
        public short Planes { get; }

        /// <summary>
        /// Color depth.
        /// </summary>
        public short BitCount { get; }

        /// <summary>
        /// Image data size.
        /// </summary>
        public int BytesInRes { get; }

        /// <summary>
        /// Offset to image data.
        /// </summary>
        public int ImageOffset { get; }
    }

#region Construction

    /// <summary>
    /// Constructs a new instance of the class.
    /// </summary>
    /// <param name="reader">The <see cref="T:System.IO.BinaryReader"/> to read from.</param>
    public IcoInfo([NotNull] BinaryReader reader)
    {
        _icoHeader = new IcoHeader(reader);

        var sizes = new List<Size>();
        Sizes = sizes;
        // A negative count read from a malformed file gives no entries. A count larger than the
        // data causes the reader to throw an EndOfStreamException.
        for (int i = 0; i < _icoHeader.Count; i++)
        {
            var iconEntry = new IconEntry(reader);
            _entries.Add(iconEntry);
            // Entries with a zero width or height are left out of Sizes. In the ICO format a zero
            // byte means 256, so those sizes are not reported. They are still kept in _entries.
            if ((iconEntry.Height != 0) && (iconEntry.Width != 0))
                sizes.Add(new Size(iconEntry.Width, iconEntry.Height));
        }
    }
#endregion

#region Public Methods

    /// <summary>
    /// Returns an information about sizes embedded in given icon.
    /// </summary>
    /// <param name="icon">icon object to be inspected.</param>
    /// <returns>An array of couples in Size format.</returns>
    [NotNull]
    public static Size[] GetSizes([NotNull] Icon icon)
    {
        try
        {
            IcoInfo icoInfo;
            using (var stream = new MemoryStream())
            {
                // Saves the icon back to ICO bytes so the directory can be read. Images already
                // removed from the Icon object are not included.
                icon.Save(stream);
                stream.Position = 0;
                using (var reader = new BinaryReader(stream))
                {
                    icoInfo = new IcoInfo(reader);
                }
            }
            return icoInfo.Sizes.ToArray();
        }
        catch
        {
            // Suppress
        }
        return Array.Empty<Size>();

    }
#endregion

#region Public Properties

    /// <summary>
    /// Sizes embedded in ICO file.
    /// </summary>
    [NotNull]
    public IEnumerable<Size> Sizes { get; }

#endregion

#region Object Invariant

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
#endregion

#region Private Fields

    /// <summary>
    /// Icon header information. It indicates the number of icons embeded in .ico file.
    /// </summary>
    [NotNull]
    private readonly IcoHeader _icoHeader;

    /// <summary>
    /// Entry information per each icon embedded in the .ico file.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    private readonly List<IconEntry> _entries = new List<IconEntry>();

#endregion
}

}
