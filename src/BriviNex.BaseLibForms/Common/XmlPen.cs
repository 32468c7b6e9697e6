using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using JetBrains.Annotations;
using System.Xml.Serialization;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Represents a serializable Pen object which can be used in property settings classes.
    /// </summary>
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class XmlPen
    {
        /// <summary>
        /// Initializes a new instance of the XmlPen class.
        /// </summary>
        public XmlPen()
        {
        }

        /// <summary>
        /// Initializes a new instance of the XmlPen class with specified pen.
        /// </summary>
        public XmlPen([NotNull] Pen pen)
            : this()
        {
            Always.RequiresNotNull(pen, nameof(pen));
            // Only color and dash style are kept; width and other pen settings are lost.
            this.Color = pen.Color;
            this.DashStyle = pen.DashStyle;
        }

        /// <summary>
        /// Gets or sets the color of the pen.
        /// </summary>
        [DefaultValue(typeof(Color), "Empty")]
        [XmlElement(Type = typeof(XmlColor))]
        public Color Color { get; set; }

        /// <summary>
        /// Gets or sets the style of the dash line drawn with this pen.
        /// </summary>
        [DefaultValue(DashStyle.Solid)]
        public DashStyle DashStyle { get; set; }

        /// <summary>
        /// Creates a pen.
        /// </summary>
        /// <returns></returns>
        [NotNull]
        public Pen Create()
        {
            // Each call creates a new Pen that the caller must dispose.
            return new Pen(this.Color)
            {
                DashStyle = this.DashStyle,
            };
        }

        /// <summary>
        /// Converts this object to a <b>Pen</b> object.
        /// </summary>
        [CanBeNull]
        public static implicit operator Pen([CanBeNull] XmlPen xmlPen)
        {
            return ToPen(xmlPen);
        }

        /// <summary>
        /// Converts a <b>Pen</b> object to an instance of this object.
        /// </summary>
        [CanBeNull]
        public static implicit operator XmlPen([CanBeNull] Pen pen)
        {
            return FromPen(pen);
        }

        /// <summary>
        /// Converts this object to a <b>Pen</b> object.
        /// </summary>
        [CanBeNull]
        public static Pen ToPen([CanBeNull] XmlPen xmlPen)
        {
            // A null XmlPen gives a null Pen; otherwise a new Pen is created, and the caller owns
            // it.
            return xmlPen?.Create();
        }

        /// <summary>
        /// Converts a <b>Pen</b> object to an instance of this object.
        /// </summary>
        [CanBeNull]
        public static XmlPen FromPen([CanBeNull] Pen pen)
        {
            // A null pen maps to null rather than to a default XmlPen.
            if (!(pen is null))
            {
                return new XmlPen(pen);
            }
            return null;
        }
    }
}
