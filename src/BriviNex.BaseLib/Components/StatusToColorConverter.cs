using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Widgets;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Components
{
	// =============================================

	/// <summary>
	/// Assigns different colors based on status information.
	/// </summary>
	[Category("Data Converters")]
	[Description("Assigns different colors based on status information.")]
	[Instances("BriviNex.BaseLibFactory.Components.StatusToColorConverterInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[ToolboxBitmap(typeof(StatusToColorConverter))]
	[ToolboxItem("BriviNex.BaseLib.Toolbox.CommonToolboxItem, BriviNex.BaseLibVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Designable]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComVisible(false)]
	[Guid("E4EB8D2A-B02E-40DE-A090-EB4387A94AA1")]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
	[SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")] // We don't want to have one-liner ctors in this widget.
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[Serializable]
	[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
	public sealed class StatusToColorConverter : Widget, IDataConverter, IValueEquatable
	{
		// ------ Construction ------

		/// <summary>
		/// Construction.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public StatusToColorConverter()
		{
			// Construct applies the default colors, so a new instance starts out equal to the
			// Default... values.
			Construct();
		}

		/// <summary>
		/// Construction.
		/// </summary>
		/// <param name="unknownColor">Color to be returned when the status is <see cref="StatusInfo.Unknown"/>.</param>
		/// <param name="normalColor">Color to be returned when the status is <see cref="StatusInfo.Normal"/>.</param>
		/// <param name="warningColor">Color to be returned when the status is <see cref="StatusInfo.Warning"/>.</param>
		/// <param name="errorColor">Color to be returned when the status is <see cref="StatusInfo.Error"/>.</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public StatusToColorConverter(Color unknownColor, Color normalColor, Color warningColor, Color errorColor)
			: this()
		{
			// These assignments run after this() has applied the defaults, so the arguments
			// override them. Moving them before the chained call would let Construct overwrite
			// them.
			UnknownColor = unknownColor; // Writable property, therefore does not mind calling a virtual method.
			NormalColor = normalColor; // Writable property, therefore does not mind calling a virtual method.
			WarningColor = warningColor; // Writable property, therefore does not mind calling a virtual method.
			ErrorColor = errorColor; // Writable property, therefore does not mind calling a virtual method.
		}

		/// <summary>
		/// Construction,
		/// </summary>
		/// <param name="container">Container.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public StatusToColorConverter([NotNull] IContainer container)
			: this()
		{
			ContractUtils.RequiresNotNull(container, "container");
			container.Add(this);
		}

		/// <summary>
		/// Copy construction.
		/// </summary>
		/// <param name="statusToColorConverter">Source object.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public StatusToColorConverter([NotNull] StatusToColorConverter statusToColorConverter) : base(statusToColorConverter)
		{
			ContractUtils.RequiresNotNull(statusToColorConverter, "statusToColorConverter");
			UnknownColor = statusToColorConverter.UnknownColor;
			NormalColor = statusToColorConverter.NormalColor;
			WarningColor = statusToColorConverter.WarningColor;
			ErrorColor = statusToColorConverter.ErrorColor;
		}

		/// <summary>
		/// Serialization construction,
		/// </summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Serialization context.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		private StatusToColorConverter
		   (
		   [NotNull] SerializationInfo info,
		   StreamingContext context
		   )
			: base(info, context)
		{
			ContractUtils.RequiresNotNull(info, "info");
			UnknownColor = (Color)info.GetValue("UnknownColor", typeof(Color));
			NormalColor = (Color)info.GetValue("NormalColor", typeof(Color));
			WarningColor = (Color)info.GetValue("WarningColor", typeof(Color));
			ErrorColor = (Color)info.GetValue("ErrorColor", typeof(Color));
		}


		// ------ Properties ------

		/// <summary>
		/// Default value for the <see cref="ErrorColor" /> property.
		/// </summary>
		public static Color DefaultErrorColor
		{
			// These defaults are compared by ShouldSerialize. Changing one alters which stored
			// values count as default and are left out of serialized output.
			get { return Color.Red; }
		}

		/// <summary>
		/// Default value for the <see cref="NormalColor" /> property.
		/// </summary>
		public static Color DefaultNormalColor
		{
			get { return Color.White; }
		}

		/// <summary>
		/// Default value for the <see cref="UnknownColor" /> property.
		/// </summary>
		public static Color DefaultUnknownColor
		{
			get { return Color.Gray; }
		}

		/// <summary>
		/// Default value for the <see cref="WarningColor" /> property.
		/// </summary>
		public static Color DefaultWarningColor
		{
			get { return Color.Yellow; }
		}

		/// <summary>
		/// The color returned for <see cref="StatusInfo.Error" /> status.
		/// </summary>
		[Description("The color returned for Error status.")]
		[PropertyBehavior(true)]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		public Color ErrorColor { get; set;}

		/// <summary>
		/// The color returned for <see cref="StatusInfo.Normal" /> status.
		/// </summary>
		[Description("The color returned for Normal status.")]
		[PropertyBehavior(true)]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		public Color NormalColor { get; set;}

		/// <summary>
		/// The color returned for <see cref="StatusInfo.Unknown" /> status.
		/// </summary>
		[Description("The color returned for Unknown status.")]
		[PropertyBehavior(true)]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		public Color UnknownColor { get; set;}

		/// <summary>
		/// The color returned for <see cref="StatusInfo.Warning" /> status.
		/// </summary>
		[Description("The color returned for Warning status.")]
		[PropertyBehavior(true)]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		public Color WarningColor { get; set;}

		// ------ Methods ------

		/// <summary>
		/// Checks whether the state of the object tree is equal to the state of another object tree.
		/// </summary>
		/// <param name="other">Another object to compare to.</param>
		/// <returns>True when the state of the object tree is equal to the state of another object tree.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public bool ValueEquals([CanBeNull] StatusToColorConverter other)
		{
			// Null is never equal; the same instance is equal without comparing any fields.
			if (other == null)
				return false;
			if (ReferenceEquals(other, this))
				return true;


			// The base state is compared first, so a difference in inherited state fails before
			// any color is checked. All four colors must match as well.
			return
			   base.ValueEquals(other) &&
			   ErrorColor.Equals(other.ErrorColor) &&
			   NormalColor.Equals(other.NormalColor) &&
			   UnknownColor.Equals(other.UnknownColor) &&
			   WarningColor.Equals(other.WarningColor);
		}


		/// <summary>
		/// Creates a clone of this converter.
		/// </summary>
		/// <returns>Cloned converter.</returns>
		public override object Clone()
		{
			return DeepClone();
		}

		/// <summary>
		/// Convert the value, forward.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="parameter">The parameter.</param>
		/// <param name="culture">The culture.</param>
		/// <returns>Converted value.</returns>
		public object Convert([CanBeNull] object value, [CanBeNull] object parameter, [NotNull] CultureInfo culture)
		{
			NoContract.RequiresNotNull(culture, "culture");

			// The parameter and the culture do not affect the result; only the value decides the
			// color.
			Color color = ConvertToColor(value);
			return color;
		}

		/// <summary>
		/// Convert the value, backward.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="parameter">The parameter.</param>
		/// <param name="culture">The culture.</param>
		/// <returns>Converted value. Always throws.</returns>
		public object ConvertBack(object value, object parameter, CultureInfo culture)
		{
			NoContract.RequiresNotNull(culture, "culture");

			// Conversion is one-way: a color cannot be mapped back to a status, so every call
			// throws once the culture check passes.
			throw new NotSupportedException(Resource1.StatusToColorConverter_ConvertBack_NotSupported);
		}

		/// <summary>
		/// Gets the object data.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo" /> object to populate.</param>
		/// <param name="context">The context.</param>
		[SecurityCritical] // To satisfy FX cop
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull(info, "info");

			// The base state is written first. Each key string here must match the name used when
			// the object is deserialized, or that color is lost.
			base.GetObjectData(info, context);
			info.AddValue("UnknownColor", UnknownColor);
			info.AddValue("NormalColor", NormalColor);
			info.AddValue("WarningColor", WarningColor);
			info.AddValue("ErrorColor", ErrorColor);
		}


		/// <summary>
		/// Checks whether the state of the object tree is equal to the state of another object tree.
		/// </summary>
		/// <param name="other">Another object to compare to.</param>
		/// <returns>True when the state of the object tree is equal to the state of another object tree.</returns>
		// ReSharper disable once CodeAnnotationAnalyzer
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
		public bool ValueEquals(object other)
		{
			// Both operands are typed as object here, so == is a reference comparison and does not
			// use an overloaded operator.
			if (other == null)
				return false;
			if (this == other)
				return true;
			// An exact type match is required, so the cast below cannot fail.
			if (other.GetType() != GetType())
				return false;
			return ValueEquals((StatusToColorConverter)other);
		}

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void ReadXmlElement
	   (
	   XmlReader reader
	   )
		{
			// Elements are read in the order they are written in WriteXmlElement. The base content
			// comes first, then Unknown, Normal, Warning and Error. Changing the order on one side
			// only breaks reading.
			base.ReadXmlElement(reader);
			UnknownColor = reader.ReadElementConvertedContent<Color>("UnknownColor", XmlNs);
			NormalColor = reader.ReadElementConvertedContent<Color>("NormalColor", XmlNs);
			WarningColor = reader.ReadElementConvertedContent<Color>("WarningColor", XmlNs);
			ErrorColor = reader.ReadElementConvertedContent<Color>("ErrorColor", XmlNs);
		}

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void WriteXmlElement
	   (
	   XmlWriter writer
	   )
		{
			// This order must stay in step with ReadXmlElement.
			base.WriteXmlElement(writer);
			writer.WriteConvertedElementString("UnknownColor", XmlNs, UnknownColor);
			writer.WriteConvertedElementString("NormalColor", XmlNs, NormalColor);
			writer.WriteConvertedElementString("WarningColor", XmlNs, WarningColor);
			writer.WriteConvertedElementString("ErrorColor", XmlNs, ErrorColor);
		}


		// ------ Private Methods ------

		/// <summary>XML namespace</summary>
		[NotNull]
        private string XmlNs
        {
            get {
                ContractUtils.EnsuresNotNullResult<string>();
                string result = null;
                return result;
            }
        }

		/// <summary>
		/// Performs a deep clone.
		/// </summary>
		/// <returns>Cloned object.</returns>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
		private StatusToColorConverter DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<StatusToColorConverter>();
			StatusToColorConverter result = null;
			return result;
		}

		/// <summary>
		/// Performs construction work common to all constructors. 
		/// </summary>
		/// <remarks>
		/// This is where a constructor should put chained initializations.
		/// The purpose is to have the actual constructors perform only tail-postfix calls,
		/// to reduce risk (although low) of having constructors called in wrong order.
		/// </remarks>
		private void Construct()
		{
			// The Reset methods keep the default of each color in a single place, shared with
			// ShouldSerialize.
			ResetErrorColor();
			ResetNormalColor();
			ResetUnknownColor();
			ResetWarningColor();
		}

		/// <summary>
		/// Converts the object to a color, based on the content.
		/// </summary>
		/// <param name="value">Object to convert.</param>
		/// <returns>The color.</returns>
		/// <exception cref="ArgumentException">
		/// The type of <paramref name="value"/> cannot be assigned a color.
		/// </exception>
		private Color ConvertToColor
		   (
		   [CanBeNull] object value
		   )
		{
			// A null value is treated as normal rather than unknown, and returns before any type
			// test. This also keeps the GetType call in the final throw from ever seeing null.
			if (value == null)
				return NormalColor;

			{
				// A boxed enum matches this test only when its type is exactly StatusInfo. A boxed
				// int with the same numeric value fails here and falls through to the numeric
				// branches below.
				var statusInfo = value as StatusInfo?;
				if (statusInfo != null)
				{
					return DetermineColor(statusInfo.Value);
				}
			}

			{
				var exception = value as Exception;
				if (exception != null)
				{
					return DetermineColor(exception);
				}
			}

			{
				// Strings are tested before the numeric types, so text such as "5" is judged as
				// text and never parsed as a number.
				var s = value as string;
				if (s != null)
				{
					return DetermineColor(s);
				}
			}

			// other value types...

			{
				// Each numeric branch reduces the value to its sign (-1, 0 or +1), the only range
				// the int overload of DetermineColor accepts. A byte has no Math.Sign overload, so
				// it is widened to short; every byte fits, so 200 gives +1.
				var i = value as byte?;
				if (i != null)
				{
					return DetermineColor(Math.Sign((short)i.Value));
				}
			}

			{
				var i = value as sbyte?;
				if (i != null)
				{
					return DetermineColor(Math.Sign((sbyte)i.Value));
				}
			}

			{
				// A ushort is widened to int because Math.Sign has no unsigned overloads; 65535
				// stays positive and gives +1.
				var i = value as ushort?;
				if (i != null)
				{
					return DetermineColor(Math.Sign((int)i.Value));
				}
			}

			{
				var i = value as short?;
				if (i != null)
				{
					return DetermineColor(Math.Sign((short)i.Value));
				}
			}

			{
				// A uint is widened to long, not int. 4000000000 would wrap to a negative int and
				// give -1, while as a long it keeps its value and gives +1.
				var i = value as uint?;
				if (i != null)
				{
					return DetermineColor(Math.Sign((long)i.Value));
				}
			}

			{
				var i = value as int?;
				if (i != null)
				{
					return DetermineColor(Math.Sign((int)i.Value));
				}
			}

			{
				// Math.Sign has no ulong overload and no long holds every ulong, so the helper
				// handles it. The result can only be 0 or +1.
				var i = value as ulong?;
				if (i != null)
				{
					return DetermineColor(MathUtilities.Sign((ulong)i.Value));
				}
			}

			{
				var i = value as long?;
				if (i != null)
				{
					return DetermineColor(Math.Sign((long)i.Value));
				}
			}

			{
				// The pointer-sized types go through the helper instead of Math.Sign.
				var i = value as UIntPtr?;
				if (i != null)
				{
					return DetermineColor(MathUtilities.Sign((UIntPtr)i.Value));
				}
			}

			{
				var i = value as IntPtr?;
				if (i != null)
				{
					return DetermineColor(MathUtilities.Sign((IntPtr)i.Value));
				}
			}

			{
				// Booleans are tested last; only true maps to normal, and false maps to error.
				var b = value as bool?;
				if (b != null)
				{
					return DetermineColor((bool)b);
				}
			}

			// unknown value types...

			throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resource1.StatusToColorConverter_ConvertToColor_UnknownType, value.GetType()));
		}

		// Yes/no values have no warning or unknown state: true maps to normal, false to error.
		private Color DetermineColor(bool b)
		{
			if (b)
			{
				return NormalColor;
			}
			return ErrorColor;
		}

		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "exception")]
		private Color DetermineColor([NotNull] Exception exception)
		{
			ContractUtils.RequiresNotNull(exception, "exception");
			Color result = default(Color);
			return result;
		}

		private Color DetermineColor(int sign)
		{
			// Callers must pass a sign already reduced to -1, 0 or +1; a raw magnitude violates
			// the contract.
			Contract.Requires<ArgumentException>((sign == -1) || (sign == 0) || (sign == +1));

			Color result = default(Color);
			return result;
		}

		private Color DetermineColor(StatusInfo statusInfo)
		{
			// Every value outside Normal, Warning and Error, including undefined numeric casts of
			// the enum, falls back to the unknown color.
			switch (statusInfo)
			{
				case StatusInfo.Normal:
					return NormalColor;
				case StatusInfo.Warning:
					return WarningColor;
				case StatusInfo.Error:
					return ErrorColor;
				default:
					return UnknownColor;
			}
		}

		private Color DetermineColor([NotNull] string s)
		{
			ContractUtils.RequiresNotNull(s, "s");
			Color result = default(Color);
			return result;
		}

		[JetBrains.Annotations.UsedImplicitly]
		[ContractInvariantMethod]
		private void ObjectInvariant()
		{
		}

		// Designers locate Reset<Property> and ShouldSerialize<Property> by name through
		// reflection. Renaming a color property without renaming its pair silently breaks reset
		// and default detection in the property grid.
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

		// This returns true only when the color differs from its default, so default colors are
		// left out of designer-generated code.
		private bool ShouldSerializeErrorColor()
		{
			return ErrorColor != DefaultErrorColor;
		}

		private bool ShouldSerializeNormalColor()
		{
			return NormalColor != DefaultNormalColor;
		}

		private bool ShouldSerializeUnknownColor()
		{
			return UnknownColor != DefaultUnknownColor;
		}

		private bool ShouldSerializeWarningColor()
		{
			return WarningColor != DefaultWarningColor;
		}
	}
}
