using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Represents a serializable <b>Color</b> object which can be used in property settings classes.
    /// </summary>
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class XmlColor
    {
        /// <summary>
        /// Initializes a new instance of the XmlColor class.
        /// </summary>
        public XmlColor()
        {
        }

        /// <summary>
        /// Initializes a new instance of the XmlColor class with specified color.
        /// </summary>
        public XmlColor(Color color)
            : this()
        {
            this.Color = color;
        }

        /// <summary>
        /// Gets the underlying <b>Color</b> object.
        /// </summary>
        [XmlIgnore]
        public Color Color
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the color in HTML style, e.g. "Empty" or "#00FF00".
        /// </summary>
        [XmlText]
        [DefaultValue("Empty)")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string Text
        {
            get
            {
                // Computed from Color on every read; no text is stored, so text that does not
                // parse reads back in normalized form or as Empty.
                return FromColorToString(this.Color);
            }
            set
            {
                Diagnostics.Always.RequiresNotNull(value, nameof(value));
                // Text that cannot be parsed becomes Color.Empty rather than throwing.
                this.Color = ToColorFromString(value);
            }
        }

        /// <summary>
        /// Converts this object to a <b>Color</b> object.
        /// </summary>
        public static implicit operator Color([CanBeNull] XmlColor xmlColor)
        {
            return ToColor(xmlColor);
        }

        /// <summary>
        /// Converts a <b>Color</b> object to an instance of this object.
        /// </summary>
        [NotNull]
        public static implicit operator XmlColor(Color color)
        {
            return FromColor(color);
        }

        /// <summary>
        /// Converts the <see cref="XmlColor"/> object to a <see cref="Color"/> object.
        /// </summary>
        /// <param name="xmlColor"></param>
        /// <returns></returns>
        public static Color ToColor([CanBeNull] XmlColor xmlColor)
        {
            if (!(xmlColor is null))
            {
                return xmlColor.Color;
            }
            // Converting null yields Color.Empty.
            return Color.Empty;
        }

        /// <summary>
        /// Converts a <b>Color</b> object to an instance of this object.
        /// </summary>
        [NotNull]
        public static XmlColor FromColor(Color color)
        {
            return new XmlColor(color);
        }

        /// <summary>
        /// Converts a color to its HTML-extended-style representation, e.g. "Empty" or "#00FF00".
        /// </summary>
        [NotNull]
        private static string FromColorToString(Color color)
        {
            // Named colors, including Empty, are written by name.
            if (color.IsEmpty)
            {
                return "Empty";
            }
            if (color.IsNamedColor)
            {
                string? name = color.Name;
                if (name != null)
                {
                    return name;
                }
            }
            int argb = color.ToArgb();
            // Opaque colors drop the alpha byte. Opaque green gives "#00FF00"; half-transparent
            // red gives "#80FF0000".
            if ((uint) argb >> 24 == 0xFF)
            {
                return string.Format(CultureInfo.InvariantCulture,
                    @"#{0:X6}", argb & 0xFFFFFF);
            }
            return string.Format(CultureInfo.InvariantCulture,
                @"#{0:X8}", argb);
        }

        /// <summary>
        /// Converts an HTML-extended-style color spec to a color.
        /// </summary>
        private static Color ToColorFromString([CanBeNull] string value)
        {
            if (value != null)
            {
                try
                {
                    // An empty string throws here, and the catch below turns it into Color.Empty.
                    if (value[0] == '#')
                    {
                        // Up to six hex digits get full alpha added, so "#00FF00" is opaque;
                        // longer text must carry its own alpha.
                        return
                            Color.FromArgb((value.Length <= 7 ? unchecked((int) 0xFF000000) : 0) +
                                int.Parse(value.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                    }
                    if (value == "Empty")
                    {
                        return Color.Empty;
                    }
                    // FromName does not throw on an unknown name; it returns a color whose
                    // IsKnownColor is false.
                    return Color.FromName(value);
                }
                catch (Exception)
                {
                }
            }
            return Color.Empty;
        }
    }
}
