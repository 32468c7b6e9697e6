using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Utilities;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Components
{
	/// <summary>
	/// Stores an instance of a linear converter.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
	[SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
	[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Serializable]
	[Category("Data Converters")]
	[ComVisible(false)]
	[CLSCompliant(true)]
	[Description("Converts values using a linear function.")]
	[Designable]
	[Instances("BriviNex.BaseLibFactory.Components.LinearConverterInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[ToolboxBitmap(typeof(LinearConverter))]
	[ToolboxItem("BriviNex.BaseLib.Toolbox.CommonToolboxItem, BriviNex.BaseLibVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public sealed class LinearConverter : Widget, IDataConverter, IValueEquatable
	{
		#region Constructors and Destructor

		/// <summary>
		/// Creates an instance of the LinearConverter class.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public LinearConverter()
		{
			Construct();
		}

		/// <summary>
		/// Creates an instance of the LinearConverter class.
		/// </summary>
		/// <param name="x1">X coordinate of the first point on the conversion line.</param>
		/// <param name="x2">X coordinate of the second point on the conversion line.</param>
		/// <param name="y1">Y coordinate of the first point on the conversion line.</param>
		/// <param name="y2">Y coordinate of the second point on the conversion line.</param>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "y")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public LinearConverter(double x1, double x2, double y1, double y2)
			: this()
		{
			// These run after this() has applied the defaults, so each one overrides a default
			// value.
			X1 = x1;
			X2 = x2;
			Y1 = y1;
			Y2 = y2;
		}

		/// <summary>
		/// Creates an instance of the LinearConverter class.
		/// </summary>
		/// <param name="x1">X coordinate of the first point on the conversion line.</param>
		/// <param name="x2">X coordinate of the second point on the conversion line.</param>
		/// <param name="y1">Y coordinate of the first point on the conversion line.</param>
		/// <param name="y2">Y coordinate of the second point on the conversion line.</param>
		/// <param name="offX1Limit">Conversion behavior when the input value is off the X1 limit.</param>
		/// <param name="offX2Limit">Conversion behavior when the input value is off the X2 limit.</param>
		/// <param name="offY1Limit">Inverse conversion behavior when the input value is off the Y1 limit.</param>
		/// <param name="offY2Limit">Inverse conversion behavior when the input value is off the Y2 limit.</param>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x")]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "y")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public LinearConverter(double x1, double x2, double y1, double y2, OffLimitBehavior offX1Limit, OffLimitBehavior offX2Limit, OffLimitBehavior offY1Limit, OffLimitBehavior offY2Limit)
			: this(x1, x2, y1, y2)
		{
			// The four limit behaviors start as Normal from Construct and are replaced here.
			OffX1Limit = offX1Limit;
			OffX2Limit = offX2Limit;
			OffY1Limit = offY1Limit;
			OffY2Limit = offY2Limit;
		}

		/// <summary>
		/// Creates an instance of the LinearConverter class.
		/// </summary>
		/// <param name="container">An existing container that the widget should become part of.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public LinearConverter([NotNull] IContainer container)
			: this()
		{
			ContractUtils.RequiresNotNull((object)container, nameof(container));
			container.Add(this);
		}

		/// <summary>
		/// Creates an exact copy of the instance LinearConverter.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public LinearConverter([NotNull] LinearConverter linearConverter)
			: base(linearConverter)
		{
			ContractUtils.RequiresNotNull((object)linearConverter, nameof(linearConverter));
			X1 = linearConverter.X1;
			X2 = linearConverter.X2;
			Y1 = linearConverter.Y1;
			Y2 = linearConverter.Y2;
			OffX1Limit = linearConverter.OffX1Limit;
			OffX2Limit = linearConverter.OffX2Limit;
			OffY1Limit = linearConverter.OffY1Limit;
			OffY2Limit = linearConverter.OffY2Limit;
		}

		/// <summary>
		/// Creates an instance of the LinearConverter class.
		/// </summary>
		/// <param name="info">The SerializationInfo to populate with data.</param>
		/// <param name="context">The destination for this serialization.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		private LinearConverter([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			ContractUtils.RequiresNotNull((object)info, nameof(info));
			X1 = info.GetDouble(nameof(X1));
			X2 = info.GetDouble(nameof(X2));
			Y1 = info.GetDouble(nameof(Y1));
			Y2 = info.GetDouble(nameof(Y2));
			OffX1Limit = (OffLimitBehavior)info.GetValue(nameof(OffX1Limit), typeof(OffLimitBehavior));
			OffX2Limit = (OffLimitBehavior)info.GetValue(nameof(OffX2Limit), typeof(OffLimitBehavior));
			OffY1Limit = (OffLimitBehavior)info.GetValue(nameof(OffY1Limit), typeof(OffLimitBehavior));
			OffY2Limit = (OffLimitBehavior)info.GetValue(nameof(OffY2Limit), typeof(OffLimitBehavior));
		}

		#endregion Constructors and Destructor



		#region Public Static Data

		/// <summary>
		/// The default value of the <see cref="OffX1Limit"/> property.
		/// </summary>
		public const OffLimitBehavior DefaultOffLimitBehavior = OffLimitBehavior.Normal;

		/// <summary>
		/// The default value of the <see cref="X1"/> property.
		/// </summary>
		public const double DefaultX1 = 0.0;

		/// <summary>
		/// The default value of the <see cref="X2"/> property.
		/// </summary>
		public const double DefaultX2 = 100.0;

		/// <summary>
		/// The default value of the <see cref="Y1"/> property.
		/// </summary>
		public const double DefaultY1 = 0.0;

		/// <summary>
		/// The default value of the <see cref="Y2"/> property.
		/// </summary>
		public const double DefaultY2 = 100.0;

		#endregion Public Static Data



		#region Public Static Properties (Derived)

		/// <summary>
		/// The default value of the <see cref="InverseRoot"/> property.
		/// </summary>
		public static double DefaultInverseRoot =>
			ComputeRoot(DefaultInverseSlope, DefaultInverseYIntercept);

		/// <summary>
		/// The default value of the <see cref="InverseSlope"/> property.
		/// </summary>
		public static double DefaultInverseSlope =>
			ComputeSlope(DefaultX1, DefaultX2, DefaultY1, DefaultY2);

		/// <summary>
		/// The default value of the <see cref="InverseYIntercept"/> property.
		/// </summary>
		public static double DefaultInverseYIntercept =>
			ComputeYIntercept(DefaultX1, DefaultY1, DefaultInverseSlope);

		/// <summary>
		/// The default value of the <see cref="Root"/> property.
		/// </summary>
		public static double DefaultRoot =>
			ComputeRoot(DefaultSlope, DefaultYIntercept);

		/// <summary>
		/// The default value of the <see cref="Slope"/> property.
		/// </summary>
		public static double DefaultSlope =>
			ComputeSlope(DefaultX1, DefaultX2, DefaultY1, DefaultY2);

		/// <summary>
		/// The default value of the <see cref="YIntercept"/> property.
		/// </summary>
		public static double DefaultYIntercept =>
			ComputeYIntercept(DefaultX1, DefaultY1, DefaultSlope);

		#endregion Public Static Properties (Derived)



		#region Private Static Methods (Support)

		// Returns the x where the line crosses zero. A zero slope gives an infinite or NaN result
		// rather than an exception. Example: slope 6.25 and intercept -25 give 4.
		private static double ComputeRoot(double slope, double yIntercept)
		{
			return -yIntercept / slope;
		}

		// The argument order is (x1, x2, y1, y2). The inverse properties pass Y values as x and X
		// values as y to reuse this method for the mirrored line. Equal x1 and x2 yield infinity
		// or NaN, not an exception.
		private static double ComputeSlope(double x1, double x2, double y1, double y2)
		{
			return (y2 - y1) / (x2 - x1);
		}

		// Solves y1 = slope * x1 + b for b using the first point only. Example: 0 - 6.25 * 4 =
		// -25.
		private static double ComputeYIntercept(double x1, double y1, double slope)
		{
			return y1 - slope * x1;
		}

		private static double EvaluateF(double slope, double yIntercept, double x)
		{
			return slope * x + yIntercept;
		}

		private static double InputValue([CanBeNull] object value, [NotNull] CultureInfo cultureInfo)
		{
			ContractUtils.RequiresNotNull((object)cultureInfo, nameof(cultureInfo));

			double retValue;
			switch (value)
			{
				case int inputInt32:
					retValue = (double)inputInt32;
					break;
				case double inputDouble:
					retValue = inputDouble;
					break;
				default:
					retValue = System.Convert.ToDouble(value, cultureInfo);
					break;
			}
			return retValue;
		}

		private static void OffLimitError(double value, double limitExceeded, [NotNull] string paramName)
		{
			ContractUtils.RequiresNotNull((object)paramName, nameof(paramName));

			// A value equal to the limit is never passed here, because the callers only report
			// strictly off-limit inputs. So the "above" branch means strictly greater.
			var relation = value < limitExceeded ? "below" : "above";
			var errorMessage =
				$"The value {value} is {relation} the limit {limitExceeded}.";
			// The exception carries the offending value and the parameter name of the public
			// method, either x or y.
			throw new ArgumentOutOfRangeException(paramName, value, errorMessage);
		}

		#endregion Private Static Methods (Support)



		#region Public Properties (Derived)

		/// <summary>
		/// The root of the inverse conversion function.
		/// </summary>
		[Category("Inverse")]
		[Description("The root of the inverse conversion function.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties(RefreshProperties.All)]
		public double InverseRoot => ComputeRoot(InverseSlope, InverseYIntercept);

		/// <summary>
		/// The slope of the inverse conversion function.
		/// </summary>
		[Category("Inverse")]
		[Description("The slope of the inverse conversion function.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties(RefreshProperties.All)]
		public double InverseSlope => ComputeSlope(Y1, Y2, X1, X2);

		/// <summary>
		/// The y-intercept of the inverse conversion function.
		/// </summary>
		[Category("Inverse")]
		[Description("The y-intercept of the inverse conversion function.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties(RefreshProperties.All)]
		public double InverseYIntercept => ComputeYIntercept(Y1, X1, InverseSlope);

		/// <summary>
		/// Conversion behavior when the input value is off the X1 limit.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(OffLimitBehavior.Normal)]
		[Description("Conversion behavior when the input value is off the X1 limit.")]
		[PropertyBehavior(true)]
		public OffLimitBehavior OffX1Limit { get; set; }

		/// <summary>
		/// Conversion behavior when the input value is off the X2 limit.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(OffLimitBehavior.Normal)]
		[Description("Conversion behavior when the input value is off the X2 limit.")]
		[PropertyBehavior(true)]
		public OffLimitBehavior OffX2Limit { get; set; }

		/// <summary>
		/// Inverse conversion behavior when the input value is off the Y1 limit.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(OffLimitBehavior.Normal)]
		[Description("Inverse conversion behavior when the input value is off the Y1 limit.")]
		[PropertyBehavior(true)]
		public OffLimitBehavior OffY1Limit { get; set; }

		/// <summary>
		/// Inverse conversion behavior when the input value is off the Y2 limit.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(OffLimitBehavior.Normal)]
		[Description("Inverse conversion behavior when the input value is off the Y2 limit.")]
		[PropertyBehavior(true)]
		public OffLimitBehavior OffY2Limit { get; set; }

		/// <summary>
		/// The root of the conversion function.
		/// </summary>
		[Category("Derived")]
		[Description("The root of the conversion function.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties(RefreshProperties.All)]
		public double Root => ComputeRoot(Slope, YIntercept);

		/// <summary>
		/// The slope of the conversion function.
		/// </summary>
		[Category("Derived")]
		[Description("The slope of the conversion function.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties(RefreshProperties.All)]
		public double Slope => ComputeSlope(X1, X2, Y1, Y2);

		/// <summary>
		/// X coordinate of the first point on the conversion line.
		/// </summary>
		[Category("Parameters")]
		[DefaultValue(DefaultX1)]
		[Description("X coordinate of the first point on the conversion line.")]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		public double X1 { get; set; }

		/// <summary>
		/// X coordinate of the second point on the conversion line.
		/// </summary>
		[Category("Parameters")]
		[DefaultValue(DefaultX2)]
		[Description("X coordinate of the second point on the conversion line.")]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		public double X2 { get; set; }

		/// <summary>
		/// The y-intercept of the conversion function.
		/// </summary>
		[Category("Derived")]
		[Description("The y-intercept of the conversion function.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties(RefreshProperties.All)]
		public double YIntercept => ComputeYIntercept(X1, Y1, Slope);

		/// <summary>
		/// Y coordinate of the first point on the conversion line.
		/// </summary>
		[Category("Parameters")]
		[DefaultValue(DefaultY1)]
		[Description("Y coordinate of the first point on the conversion line.")]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		public double Y1 { get; set; }

		/// <summary>
		/// Y coordinate of the second point on the conversion line.
		/// </summary>
		[Category("Parameters")]
		[DefaultValue(DefaultY2)]
		[Description("Y coordinate of the second point on the conversion line.")]
		[PropertyBehavior(true)]
		[RefreshProperties(RefreshProperties.All)]
		public double Y2 { get; set; }

		#endregion Public Properties (Derived)



		#region Public Methods

		/// <summary>
		/// Calculates the F(x) value.
		/// </summary>
		/// <param name="x">The 'x' argument.</param>
		/// <returns>
		/// The F(x) value.
		/// </returns>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x")]
		public double EvaluateF(double x)
		{
			// A vertical or degenerate line has no defined slope, so this check comes before the
			// limit tests; without it ComputeSlope would divide by zero and return infinity or NaN
			// instead of failing.
			if (X1 == X2)
				throw new InvalidOperationException("Conversion cannot be computed when X1 equals to X2.");
			// "Below X1" depends on the line's direction. When X1 < X2 the X1 end is the lower
			// bound; when X2 < X1 it is the upper bound. Example: X1 = 100, X2 = 0 makes x = 120
			// off the X1 limit and x = -5 off the X2 limit.
			if ((X1 < X2 && x < X1) || (X2 < X1 && x > X1))
			{
				// An OffLimitBehavior value not listed here falls through to the linear result,
				// the same as Normal.
				switch (OffX1Limit)
				{
					case OffLimitBehavior.Normal:
						break;
					case OffLimitBehavior.Error:
						// OffLimitError always throws, so the break after it is never reached.
						OffLimitError(x, X1, nameof(x));
						break;
					case OffLimitBehavior.Clamp:
						// Clamp returns the end point's Y value exactly, not a computed value, so
						// there is no rounding at the limit.
						return Y1;
				}
			}
			// The two limit checks cannot both be true for one x, because X1 != X2 is already
			// guaranteed here.
			if ((X1 < X2 && x > X2) || (X2 < X1 && x < X2))
			{
				switch (OffX2Limit)
				{
					case OffLimitBehavior.Normal:
						break;
					case OffLimitBehavior.Error:
						OffLimitError(x, X2, nameof(x));
						break;
					case OffLimitBehavior.Clamp:
						return Y2;
				}
			}
			// Worked example: X1 = 4, X2 = 20, Y1 = 0, Y2 = 100 gives slope 6.25 and y-intercept
			// -25, so F(12) = 6.25 * 12 - 25 = 50.
			return EvaluateF(Slope, YIntercept, x);
		}

		/// <summary>
		/// Calculates the F<sup>-1</sup>(y) value.
		/// </summary>
		/// <param name="y">The 'y' argument.</param>
		/// <returns>
		/// The F<sup>-1</sup>(y) value.
		/// </returns>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "y")]
		public double EvaluateInverseF(double y)
		{
			// This mirrors EvaluateF with the roles of X and Y swapped. Equal Y values would make
			// the inverse slope divide by zero.
			if (Y1 == Y2)
				throw new InvalidOperationException("Inverse conversion cannot be computed when Y1 equals to Y2.");
			// The direction rule matches EvaluateF. The Y1 end is the lower bound only when Y1 <
			// Y2.
			if ((Y1 < Y2 && y < Y1) || (Y2 < Y1 && y > Y1))
			{
				switch (OffY1Limit)
				{
					case OffLimitBehavior.Normal:
						break;
					case OffLimitBehavior.Error:
						OffLimitError(y, Y1, nameof(y));
						break;
					case OffLimitBehavior.Clamp:
						// Clamping an inverse result returns the matching X end point, so
						// F(F⁻¹(y)) stays on the segment.
						return X1;
				}
			}
			if ((Y1 < Y2 && y > Y2) || (Y2 < Y1 && y < Y2))
			{
				switch (OffY2Limit)
				{
					case OffLimitBehavior.Normal:
						break;
					case OffLimitBehavior.Error:
						OffLimitError(y, Y2, nameof(y));
						break;
					case OffLimitBehavior.Clamp:
						return X2;
				}
			}
			// Same line as above: inverse slope 16 / 100 = 0.16 and inverse intercept 4 - 0.16 * 0
			// = 4, so F⁻¹(50) = 0.16 * 50 + 4 = 12, which round-trips F(12) = 50.
			return EvaluateF(InverseSlope, InverseYIntercept, y);
		}

		/// <summary>
		/// Determines whether the specified <see cref="LinearConverter"/> has
		/// the same value as the current one.
		/// </summary>
		/// <param name="other">The <see cref="LinearConverter"/> to compare with the current instance.</param>
		/// <returns>
		/// <b>true</b> if the specified <see cref="LinearConverter"/> has
		/// the same value as the current one; otherwise, <b>false</b>.
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public bool ValueEquals([CanBeNull] LinearConverter other)
		{
			// This is a value comparison. Doubles use Equals so that two NaN coordinates compare
			// as equal, which == would not do.
			if (other == null)
				return false;
			if (ReferenceEquals(other, this))
				return true;
			// Only the stored inputs are compared. Slope, intercept and root are derived from
			// them, so they add nothing.
			return
				base.ValueEquals(other) &&
				OffX1Limit == other.OffX1Limit &&
				OffX2Limit == other.OffX2Limit &&
				OffY1Limit == other.OffY1Limit &&
				OffY2Limit == other.OffY2Limit &&
				X1.Equals(other.X1) &&
				X2.Equals(other.X2) &&
				Y1.Equals(other.Y1) &&
				Y2.Equals(other.Y2);
		}

		#endregion Public Methods



		#region Public Methods (Declared)

		/// <summary>
		/// Creates a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public override object Clone()
		{
			return DeepClone();
		}

		#endregion Public Methods (Declared)



		#region IDataConverter Members

		/// <summary>
		/// Converts value with a parameter, according to the specified culture.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="parameter">The parameter. Passed unchanged.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>
		/// The computed value.
		/// </returns>
		public object Convert(object value, object parameter, CultureInfo culture)
		{
			NoContract.RequiresNotNull((object) culture, nameof(culture));

			// A culture is required even for numeric input, because the fallback conversion
			// depends on it.
			double d = InputValue(value, culture);
			return EvaluateF(d);
		}

		/// <summary>
		/// Converts value backwards with a parameter, according to the specified culture.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="parameter">The parameter. Passed unchanged.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>
		/// The computed value.
		/// </returns>
		public object ConvertBack(object value, object parameter, CultureInfo culture)
		{
			NoContract.RequiresNotNull((object) culture, nameof(culture));

			// The parameter argument is not used for the backward conversion.
			double d = InputValue(value, culture);
			return EvaluateInverseF(d);
		}

		#endregion IDataConverter Members



		#region Serialization Support

		/// <summary>
		/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
		/// <param name="context">The destination for this serialization.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SecurityCritical]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull((object)info, nameof(info));

			base.GetObjectData(info, context);

			// The keys are the property names. A rename changes the stored data and breaks reading
			// data written earlier.
			info.AddValue(nameof(X1), X1);
			info.AddValue(nameof(X2), X2);
			info.AddValue(nameof(Y1), Y1);
			info.AddValue(nameof(Y2), Y2);
			info.AddValue(nameof(OffX1Limit), OffX1Limit);
			info.AddValue(nameof(OffX2Limit), OffX2Limit);
			info.AddValue(nameof(OffY1Limit), OffY1Limit);
			info.AddValue(nameof(OffY2Limit), OffY2Limit);
		}

		#endregion Serialization Support



		#region Public Methods (IValueEquatable Members)

		/// <summary>
		/// Determines whether the instance has the same value as the specified <see cref="object"/>.
		/// </summary>
		/// <param name="other">The <see cref="object"/> to compare with the instance.</param>
		/// <returns>
		/// <b>true</b> if the specified <see cref="object"/> has same value as the current one; otherwise, <b>false</b>.
		/// </returns>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
		public bool ValueEquals([CanBeNull] object other)
		{
			if (other is null)
				return false;

			if (ReferenceEquals(this, other))
				return true;

			// An exact type match is required, so a value of another type never counts as equal
			// even if it carries the same fields.
			if (other.GetType() != this.GetType())
				return false;

			return ValueEquals((LinearConverter) other);
		}

		#endregion



		#region XML Serialization Support

		/// <summary>
		/// Reads the XML content when the start tag of the element has been met.
		/// </summary>
		/// <param name="reader">The XmlReader to read from.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			// Elements are read strictly in sequence and must follow the same order as
			// WriteXmlElement (X1, Y1, X2, Y2, then limits in the same pairing). That order
			// differs from the binary order and must be kept in step on both sides.
			base.ReadXmlElement(reader);
			X1 = reader.ReadElementContentAsDouble("X1", XmlNs);
			Y1 = reader.ReadElementContentAsDouble("Y1", XmlNs);
			X2 = reader.ReadElementContentAsDouble("X2", XmlNs);
			Y2 = reader.ReadElementContentAsDouble("Y2", XmlNs);
			OffX1Limit = reader.ReadElementContentAsEnum<OffLimitBehavior>("OffX1Limit", XmlNs);
			OffY1Limit = reader.ReadElementContentAsEnum<OffLimitBehavior>("OffY1Limit", XmlNs);
			OffX2Limit = reader.ReadElementContentAsEnum<OffLimitBehavior>("OffX2Limit", XmlNs);
			OffY2Limit = reader.ReadElementContentAsEnum<OffLimitBehavior>("OffY2Limit", XmlNs);
		}

		/// <summary>
		/// Writes the XML content of the element.
		/// </summary>
		/// <param name="writer">The XmlWriter to write to.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			// The base content is written first, because ReadXmlElement consumes it first.
			base.WriteXmlElement(writer);
			writer.WriteElementStringAsDouble("X1", XmlNs, X1);
			writer.WriteElementStringAsDouble("Y1", XmlNs, Y1);
			writer.WriteElementStringAsDouble("X2", XmlNs, X2);
			writer.WriteElementStringAsDouble("Y2", XmlNs, Y2);
			writer.WriteElementStringAsEnum("OffX1Limit", XmlNs, OffX1Limit);
			writer.WriteElementStringAsEnum("OffY1Limit", XmlNs, OffY1Limit);
			writer.WriteElementStringAsEnum("OffX2Limit", XmlNs, OffX2Limit);
			writer.WriteElementStringAsEnum("OffY2Limit", XmlNs, OffY2Limit);
		}

		[NotNull]
		private string XmlNs
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				// The namespace is part of the persisted XML. Changing it makes earlier documents
				// unreadable.
				const string retValue = "urn:BriviNex.BaseLib.Components/LinearConverter";
				return retValue;
			}
		}

		#endregion XML Serialization Support



		#region Private Methods (Support)

		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		[NotNull]
		private LinearConverter DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<LinearConverter>();
			LinearConverter retValue;
			// The copy is made through the copy constructor, so Clone and DeepClone produce
			// whatever that constructor produces.
			retValue = new LinearConverter(this);
			return retValue;
		}

		#endregion Private Methods (Support)



		#region Debug Support

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		#endregion Debug Support



		#region ShouldSerialize Methods

		private bool ShouldSerializeInverseRoot()
		{
			// These compare with ==. A line whose derived value is NaN never equals its default,
			// so it always reports that it should be serialized.
			return !(InverseRoot == DefaultInverseRoot);
		}

		private bool ShouldSerializeInverseSlope()
		{
			return !(InverseSlope == DefaultInverseSlope);
		}

		private bool ShouldSerializeInverseYIntercept()
		{
			return !(InverseYIntercept == DefaultInverseYIntercept);
		}

		private bool ShouldSerializeRoot()
		{
			// The default root is -0 / 1, which is negative zero. Negative zero compares equal to
			// 0 under ==, so a root of 0 is treated as the default.
			return !(Root == DefaultRoot);
		}

		private bool ShouldSerializeSlope()
		{
			// With the defaults (0,0)-(100,100) the slope is 1 and the intercept is 0. Any change
			// to the four points usually changes these derived values too.
			return !(Slope == DefaultSlope);
		}

		private bool ShouldSerializeYIntercept()
		{
			return !(YIntercept == DefaultYIntercept);
		}

		#endregion ShouldSerialize Methods



		#region Private Methods (Note)

		// Sets every stored value to its declared default so that DefaultValue attributes and
		// ShouldSerialize results agree with a fresh instance.
		private void Construct()
		{
			OffX1Limit = DefaultOffLimitBehavior;
			OffX2Limit = DefaultOffLimitBehavior;
			OffY1Limit = DefaultOffLimitBehavior;
			OffY2Limit = DefaultOffLimitBehavior;
			X1 = DefaultX1;
			X2 = DefaultX2;
			Y1 = DefaultY1;
			Y2 = DefaultY2;
		}

		#endregion Private Methods (Note)
	}
}
