using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Resources;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Widgets;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Components
{
    /// <summary>
    /// Assigns different colors based on status information.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Serializable]
    [Guid("E4EB8D2A-B02E-40DE-A090-EB4387A94AA1")]
    [Category("Data Converters")]
    [DisplayName("Status To Color Converter")]
    [Description("Assigns different colors based on status information.")]
    [Annotations.Designable]
    [ToolboxBitmap(typeof(StatusToColorConverter))]
    [Instances("BriviNex.BaseLibFactory.Components.StatusToColorConverterInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    // ReSharper disable once UseObjectOrCollectionInitializer
    public sealed class StatusToColorConverter : Widget, Data.IDataConverter, IValueEquatable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StatusToColorConverter"/> class.
        /// </summary>
        public StatusToColorConverter()
        {
            // Construct sets all four colors to their defaults. Constructors that chain here rely
            // on this for every color they do not set.
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusToColorConverter"/> class.
        /// </summary>
        public StatusToColorConverter(Color unknownColor, Color normalColor, Color warningColor, Color errorColor)
            : this()
        {
            // These assignments run after this() has applied the defaults, so the caller's colors
            // replace them.
            UnknownColor = unknownColor;
            NormalColor = normalColor;
            WarningColor = warningColor;
            ErrorColor = errorColor;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusToColorConverter"/> class.
        /// </summary>
        public StatusToColorConverter([NotNull] IContainer container)
        {
            // The null check runs before Construct, so a null container leaves no half-initialized
            // instance registered anywhere.
            Always.RequiresNotNull(container, nameof(container));
            Construct();

            // The instance is added to the container only after the colors are set, so the
            // container never holds a component with unset colors.
            container.Add(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusToColorConverter"/> class.
        /// </summary>
        public StatusToColorConverter([NotNull] StatusToColorConverter statusToColorConverter)
            : base(Always.PassThroughNonNull(statusToColorConverter, nameof(statusToColorConverter)))
        {
            // The copy constructor does not call Construct. Every color must be copied here, or it
            // would be left at default(Color) rather than at its documented default.
            UnknownColor = statusToColorConverter.UnknownColor;
            NormalColor = statusToColorConverter.NormalColor;
            WarningColor = statusToColorConverter.WarningColor;
            ErrorColor = statusToColorConverter.ErrorColor;
        }

        #region Private constructors

        /// <exclude/>
        private StatusToColorConverter([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The names read here must match the names written in GetObjectData. Renaming a
            // property changes its key and breaks previously stored data.
            UnknownColor = info.GetObject<Color>(nameof(UnknownColor));
            NormalColor = info.GetObject<Color>(nameof(NormalColor));
            WarningColor = info.GetObject<Color>(nameof(WarningColor));
            ErrorColor = info.GetObject<Color>(nameof(ErrorColor));
        }

        #endregion

        /// <summary>
        /// Specifies the default value of the <see cref="ErrorColor"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static Color DefaultErrorColor
        {
            get { return Color.Red; }
        }

        /// <summary>
        /// Specifies the default value of the <see cref="NormalColor"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static Color DefaultNormalColor
        {
            get { return Color.White; }
        }

        /// <summary>
        /// Specifies the default value of the <see cref="UnknownColor"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static Color DefaultUnknownColor
        {
            get { return Color.Gray; }
        }

        /// <summary>
        /// Specifies the default value of the <see cref="WarningColor"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static Color DefaultWarningColor
        {
            get { return Color.Orange; }
        }

        /// <summary>
        /// Gets or sets the color returned for Error status.
        /// </summary>
        /// <value>
        /// The color returned for Error status.
        /// The default value is given by property <see cref="DefaultErrorColor"/>.
        /// </value>
        [PropertyBehavior(true)]
        [Description("The color returned for Error status.")]
        [DisplayName("Error Color")]
        public Color ErrorColor { get; set; }

        /// <summary>
        /// Gets or sets the color returned for Normal status.
        /// </summary>
        /// <value>
        /// The color returned for Normal status.
        /// The default value is given by property <see cref="DefaultNormalColor"/>.
        /// </value>
        [PropertyBehavior(true)]
        [Description("The color returned for Normal status.")]
        [DisplayName("Normal Color")]
        public Color NormalColor { get; set; }

        /// <summary>
        /// Gets or sets the color returned for Unknown status.
        /// </summary>
        /// <value>
        /// The color returned for Unknown status.
        /// The default value is given by property <see cref="DefaultUnknownColor"/>.
        /// </value>
        [PropertyBehavior(true)]
        [Description("The color returned for Unknown status.")]
        [DisplayName("Unknown Color")]
        public Color UnknownColor { get; set; }

        /// <summary>
        /// Gets or sets the color returned for Warning status.
        /// </summary>
        /// <value>
        /// The color returned for Warning status.
        /// The default value is given by property <see cref="DefaultWarningColor"/>.
        /// </value>
        [PropertyBehavior(true)]
        [Description("The color returned for Warning status.")]
        [DisplayName("Warning Color")]
        public Color WarningColor { get; set; }

        #region Public methods

        /// <summary>
        /// Determines whether the specified <see cref="StatusToColorConverter"/> is equal to the current <see cref="StatusToColorConverter"/>.
        /// </summary>
        public bool ValueEquals([CanBeNull] StatusToColorConverter other)
        {
            // A null argument is never equal, even to itself, because this instance cannot be
            // null.
            if (ReferenceEquals(other, null))
                return false;
            if (ReferenceEquals(other, this))
                return true;
            // Base state is compared first. Two converters with equal colors but different base
            // data are not equal.
            if (base.ValueEquals(other))
                if (ErrorColor.Equals(other.ErrorColor))
                    if (NormalColor.Equals(other.NormalColor))
                        if (UnknownColor.Equals(other.UnknownColor))
                            if (WarningColor.Equals(other.WarningColor))
                                return true;
            return false;
        }

        /// <summary>
        /// Creates a new <see cref="StatusToColorConverter"/> that is a copy of the current instance.
        /// </summary>
        public override object Clone()
        {
            // The copy goes through the copy constructor, so Clone copies base state and all four
            // colors.
            return DeepClone();
        }

        #endregion

        #region Explicit interface methods

        #region IValueConverter Members

        /// <summary>
        /// Converts a source value to a color.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="parameter">The converter parameter to use; ignored here.</param>
        /// <param name="culture">The culture to use in the converter; ignored here.</param>
        public object Convert([CanBeNull] object value, [CanBeNull] object parameter, [NotNull] CultureInfo culture)
        {
            // The culture is checked but not used, so the result never depends on culture.
            Always.RequiresNotNull(culture, nameof(culture));

            return ConvertToColor(value);
        }

        /// <summary>
        /// Converts a color to a value. This method is not supported.
        /// </summary>
        /// <param name="value">
        /// A color; values of other types raise an exception.
        /// </param>
        /// <param name="parameter">The converter parameter to use; ignored here.</param>
        /// <param name="culture">The culture to use in the converter; ignored here.</param>
        /// <exception cref="NotSupportedException">
        /// Always.
        /// </exception>
        public object ConvertBack(object value, object parameter, CultureInfo culture)
        {
            // The culture check runs before the throw, so a null culture reports an argument error
            // instead of NotSupportedException.
            Always.RequiresNotNull(culture, nameof(culture));

            throw new NotSupportedException(Resource1.StatusToColorConverter_ConvertBack_NotSupported).SetErrorId("BriviNex.{834D9881}");
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates the specified <see cref="SerializationInfo"/> with the data needed to serialize this instance.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination context for this serialization.
        /// </param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // Each key is the property name, which the deserialization constructor reads back. Add
            // any new color here and there together.
            info.AddValue(nameof(UnknownColor), UnknownColor);
            info.AddValue(nameof(NormalColor), NormalColor);
            info.AddValue(nameof(WarningColor), WarningColor);
            info.AddValue(nameof(ErrorColor), ErrorColor);
        }
        #endregion

        #region IValueEquatable Members

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to the current <see cref="StatusToColorConverter"/>.
        /// </summary>
        public bool ValueEquals(object other)
        {
            if (ReferenceEquals(other, null))
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // An exact type match is required. A different type is never equal, even if it carries
            // the same colors.
            if (other.GetType() != GetType())
                return false;
            return ValueEquals((StatusToColorConverter)other);
        }
        #endregion

        #endregion

        #region XML support

        #region Protected methods

        /// <summary>
        /// Reads from the specified <see cref="System.Xml.XmlReader"/> to create an equivalent object.
        /// </summary>
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            // Base content comes first in the XML, so it must be read before the color elements.
            base.ReadXmlElement(reader);

            // The elements are read in the fixed order Unknown, Normal, Warning, Error. This must
            // match the order written in WriteXmlElement.
            UnknownColor = reader.ReadElementConvertedContent<Color>(nameof(UnknownColor), XmlNs);
            NormalColor = reader.ReadElementConvertedContent<Color>(nameof(NormalColor), XmlNs);
            WarningColor = reader.ReadElementConvertedContent<Color>(nameof(WarningColor), XmlNs);
            ErrorColor = reader.ReadElementConvertedContent<Color>(nameof(ErrorColor), XmlNs);
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            // The base element is written first, and ReadXmlElement expects it there.
            base.WriteXmlElement(writer);

            writer.WriteConvertedElementString(nameof(UnknownColor), XmlNs, UnknownColor);
            writer.WriteConvertedElementString(nameof(NormalColor), XmlNs, NormalColor);
            writer.WriteConvertedElementString(nameof(WarningColor), XmlNs, WarningColor);
            writer.WriteConvertedElementString(nameof(ErrorColor), XmlNs, ErrorColor);
        }

        #endregion

        #region Private properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // Every color element uses this namespace, both when written and when read.
            get { return this.DataContractStaticNamespace(); }
        }

        #endregion

        #region Private methods

        [NotNull]
        private StatusToColorConverter DeepClone()
        {
            return new StatusToColorConverter(this);
        }
        #endregion

        #endregion

        #region Construction And Destruction

        private void Construct()
        {
            // These resets also fix the value that each ShouldSerialize method compares against.
            ResetErrorColor();
            ResetNormalColor();
            ResetUnknownColor();
            ResetWarningColor();
        }

        #endregion

        #region Private methods

        private Color ConvertToColor([CanBeNull] object value)
        {
            // A null source value is treated as "no problem" and yields NormalColor, not
            // UnknownColor.
            if (value == null)
                return NormalColor;

            // Convertible:

            switch (value)
            {
                // StatusInfo is matched first, so an enum value is mapped by its named level and
                // never by its underlying number.
                case StatusInfo statusInfo:
                    return DetermineColor(statusInfo);
                // Any Exception, of whatever type, yields ErrorColor.
                case Exception exception:
                    return DetermineColor(exception);
                case string s:
                    // Any non-empty string maps to ErrorColor through the bool overload, whatever
                    // its text. Only the empty string gives NormalColor.
                    return DetermineColor(s); // an empty string is normal; if not empty, it is a mistake
                case byte b:
                    // Integers map by sign: negative gives ErrorColor, zero gives NormalColor and
                    // positive gives WarningColor. For example, -5 is error, 0 is normal and 3 is
                    // warning. Unsigned types can therefore only give normal or warning.
                    return DetermineColor(Math.Sign(b));
                case sbyte sb:
                    return DetermineColor(Math.Sign(sb));
                case ushort s:
                    return DetermineColor(Math.Sign(s));
                case short s:
                    return DetermineColor(Math.Sign(s));
                case uint i:
                    return DetermineColor(Math.Sign(i));
                case int i:
                    return DetermineColor(Math.Sign(i));
                case ulong l:
                    // Math.Sign has no overload for ulong, nuint or nint, so these go through
                    // MathUtilities.Sign. The result must still be -1, 0 or 1 for the switch in
                    // DetermineColor(int).
                    return DetermineColor(MathUtilities.Sign(l));
                case long l:
                    return DetermineColor(Math.Sign(l));
                case nuint i:
                    return DetermineColor(MathUtilities.Sign(i));
                case nint i:
                    return DetermineColor(MathUtilities.Sign(i));
                case bool b:
                    return DetermineColor(b);
            }

            // Exception - value is not null and is of unknown type
            throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resource1.StatusToColorConverter_ConvertToColor_UnknownType, value.GetType())).SetErrorId("BriviNex.{F08291AB}");
        }

        private Color DetermineColor(bool b)
        {
            // A false value means failure, so it gives ErrorColor, and true gives NormalColor. No
            // boolean ever yields WarningColor or UnknownColor.
            if (!b)
                return ErrorColor;
            return NormalColor;
        }

        private Color DetermineColor([NotNull] Exception exception)
        {
            // no way to discern
            return ErrorColor;
        }

        private Color DetermineColor(int sign)
        {
            // Only -1, 0 and 1 are expected here. Any other value asserts in debug builds and
            // falls back to UnknownColor.
            switch (sign)
            {
                case -1:
                    return ErrorColor;
                case 0:
                    return NormalColor;
                case 1:
                    return WarningColor;
                default:
                    Debug.Assert(false, "Should not happen.");
                    return UnknownColor;
            }
        }

        private Color DetermineColor(StatusInfo statusInfo)
        {
            // An undefined StatusInfo value, such as one cast from an out-of-range integer,
            // asserts in debug builds and yields UnknownColor.
            switch (statusInfo)
            {
                case StatusInfo.Unknown:
                    return UnknownColor;
                case StatusInfo.Normal:
                    return NormalColor;
                case StatusInfo.Warning:
                    return WarningColor;
                case StatusInfo.Error:
                    return ErrorColor;
                default:
                    Debug.Assert(false, "Should not happen.");
                    return UnknownColor;
            }
        }

        private Color DetermineColor([NotNull] string s)
        {
            // The string counts as normal (true) only when it is empty.
            return DetermineColor(s.IsEmpty());
        }

        private void ResetErrorColor()
        {
            ErrorColor = DefaultErrorColor;
        }

        private void ResetNormalColor()
        {
            NormalColor = DefaultNormalColor;
        }

        private void ResetUnknownColor()
        {
            UnknownColor = DefaultUnknownColor;
        }

        private void ResetWarningColor()
        {
            WarningColor = DefaultWarningColor;
        }

        private bool ShouldSerializeErrorColor()
        {
            // The color is serialized only when it differs from the default. Color's equality
            // compares more than the ARGB value, so a named color and an identical ARGB color
            // count as different.
            return (ErrorColor != DefaultErrorColor);
        }

        private bool ShouldSerializeNormalColor()
        {
            return (NormalColor != DefaultNormalColor);
        }

        private bool ShouldSerializeUnknownColor()
        {
            return (UnknownColor != DefaultUnknownColor);
        }

        private bool ShouldSerializeWarningColor()
        {
            return (WarningColor != DefaultWarningColor);
        }
        #endregion
    }
}
