/*
 * Maps a component's runtime type, and sometimes a live instance of it, to the name or path of the
 * member that should be linked by default. The public GetDefaultMemberPath asks six nested
 * provider classes in a fixed order, and the first non-null answer wins. Each provider recognises
 * its types by a full-name prefix, an exact full name or the simple name. A few providers read a
 * property of the target instance through reflection to choose between two paths, and wrap that
 * read in IgnoringReflectionExceptions so that a failed read yields null and the search moves on.
 * No state is kept between calls.
 */
namespace BriviNex.BaseLib.ComponentModel.Referencing.Implementation
{
#region Using directives

using System;
using System.Reflection;

using BriviNex.BaseLib.Extensions.Internal;

#endregion

internal static class KnownTypeCasing
{
	/// <summary>
	/// Handles only types whose full name starts with the Windows Forms namespace prefix, then
	/// matches them by simple name. A type derived from a Forms control but declared in another
	/// namespace fails the prefix test and gets no answer here.
	/// </summary>
	private static class WindowsForms
	{
		[JetBrains.Annotations.CanBeNull]
		public static string GetDefaultMemberPath([JetBrains.Annotations.NotNull] Type type, [JetBrains.Annotations.CanBeNull] object target)
		{
			// Evaluate
			string typeName = type.Name;
			string typeFullName = type.FullName;

			// FullName is null for generic type parameters, so that case is treated as an unknown
			// type and never dereferenced.
			if (typeFullName == null || ! typeFullName.StartsWith("System.Windows.Forms.", StringComparison.Ordinal))
				return null;

			// See http://www.components4developers.com/Demos_ms/ComponentDemo/default.aspx for inspiration concerning
			// default and preferred members.
			switch (typeName)
			{
			case "CheckBox":
				// The answer depends on the instance. With ThreeState false the path is Checked.
				// With ThreeState true, a null target or no such public property, the lambda
				// yields null, so the chain continues to the later providers.
				return IgnoringReflectionExceptions(() =>
				{
					PropertyInfo propertyInfo =
						type.GetLowestSingleMember("ThreeState", MemberTypes.Property, BindingFlags.Instance | BindingFlags.Public) as PropertyInfo;
					if (propertyInfo != null && target != null)
					{
						// A getter that throws surfaces from GetValue as
						// TargetInvocationException, which IgnoringReflectionExceptions swallows,
						// giving null.
						bool threeState = (bool)propertyInfo.GetValue(target, null);
						if (! threeState)
							return "Checked";
					}
					return null;
				});

			case "ListBox":
				return "Items.Add";

			case "ListView":
				// Unlike the bare Items.Add for ListBox, this path names one overload by its
				// parameter type.
				return "Items.Add(System.String)";

			default:
				return null;
			}
		}
	}


	/// <summary>
	/// Knows only Rectangle and Ellipse under the WPF shapes namespace, and maps both to Fill.
	/// </summary>
	private static class WindowsShapes
	{
		[JetBrains.Annotations.CanBeNull]
		public static string GetDefaultMemberPath([JetBrains.Annotations.NotNull] Type type, [JetBrains.Annotations.CanBeNull] object target)
		{
			// Evaluate
			string typeName = type.Name;
			string typeFullName = type.FullName;

			if (typeFullName == null || ! typeFullName.StartsWith("System.Windows.Shapes.", StringComparison.Ordinal))
				return null;

			// Give preference to visual properties over logical ones
			switch (typeName)
			{
			case "Rectangle":
				return "Fill";

			case "Ellipse":
				return "Fill";

			default:
				return null;
			}
		}
	}


	/// <summary>
	/// Covers WPF types under System.Windows in three tiers: the exact Window type, then the
	/// Controls.Primitives namespace, then the Controls namespace. Window matches only by exact
	/// full name, so a derived window class in another namespace gets null.
	/// </summary>
	private static class WindowsControls
	{
		[JetBrains.Annotations.CanBeNull]
		public static string GetDefaultMemberPath([JetBrains.Annotations.NotNull] Type type, [JetBrains.Annotations.CanBeNull] object target)
		{
			// Evaluate
			string typeName = type.Name;
			string typeFullName = type.FullName;

			if (typeFullName == null || ! typeFullName.StartsWith("System.Windows.", StringComparison.Ordinal))
				return null;

			// Window (the others will inherit its value, unless overridden).
			if (typeFullName.Equals("System.Windows.Window", StringComparison.Ordinal))
				return "Title";

			// Primitives
			if (typeFullName.StartsWith("System.Windows.Controls.Primitives.", StringComparison.Ordinal))
			{
				// The Primitives prefix also starts with the Controls prefix, so this branch must
				// return on every path. Without it, a primitive such as ToggleButton would be
				// looked up in the Controls table below.
				switch (typeName)
				{
				case "StatusBar":
					return ""; // empty because Window.Title seems to be preferred
				default:
					return null;
				}
			}

			// Controls
			if (! typeFullName.StartsWith("System.Windows.Controls.", StringComparison.Ordinal))
				return null;

			// Give preference to visual properties over logical ones
			switch (typeName)
			{
			// Matching is by simple name within System.Windows.Controls, e.g.
			// System.Windows.Controls.RadioButton yields IsChecked. An empty string is handed back
			// to the caller as a found answer, not as a miss.
			case "Border":
				return "BorderBrush";
			case "Calendar":
				return "DisplayDate";
			case "CheckBox":
				return "IsChecked";
			case "ComboBoxItem":
				return ""; // empty because ContentControl.Content seems to be preferred
			case "ContentControl":
				return ""; // empty because Window.Title seems to be preferred
			case "DatePicker":
				return "DisplayDate";
			case "Expander":
				return ""; // empty because Window.Title seems to be preferred
			case "GroupBox":
				return "Header";
			case "ListBox":
				return "Items.Add";
			case "ListBoxItem":
				return ""; // empty because ContentControl.Content seems to be preferred
			case "ListView":
				return "Items.Add";
			case "MediaElement":
				return "Source";
			case "Menu":
				return ""; // empty because Window.Title seems to be preferred
			case "Page": // e.g. a Wizard
				return "Title";
			case "PasswordBox":
				return "Password";
			case "RadioButton":
				return "IsChecked";
			case "RichTextBox":
				// A two-step path that reaches through Selection to its Text, rather than a
				// property of the control itself.
				return "Selection.Text";
			case "ScrollViewer":
				return ""; // empty because Window.Title seems to be preferred
			case "TabItem":
				return ""; // empty because ContentControl.Content seems to be preferred
			case "TreeView":
				return ""; // empty because Window.Title seems to be preferred
			case "UserControl":
				return ""; // empty because Window.Title seems to be preferred
			case "WebBrowser":
				return "Source";
			default:
				return null;
			}
		}
	}


	/// <summary>
	/// Matches two types by exact full name, then picks an integer or a non-integer path from the
	/// instance's AnimationMode.
	/// </summary>
	private static class SymbolFactoryNet
	{
		[JetBrains.Annotations.CanBeNull]
		public static string GetDefaultMemberPath([JetBrains.Annotations.NotNull] Type type, [JetBrains.Annotations.CanBeNull] object target)
		{
			string typeFullName = type.FullName;
			bool isStandardControl = typeFullName == "SymbolFactoryDotNet.StandardControl";
			bool isCutawayControl = typeFullName == "SymbolFactoryDotNet.CutawayControl";
			if (isStandardControl || isCutawayControl)
			{
				return IgnoringReflectionExceptions(() =>
				{
					PropertyInfo propertyInfo =
						type.GetLowestSingleMember("AnimationMode", MemberTypes.Property, BindingFlags.Instance | BindingFlags.Public) as PropertyInfo;
					if (propertyInfo != null && target != null)
					{
						Enum animationMode = propertyInfo.GetValue(target, null) as Enum;
						// The enum is read through IConvertible, so any underlying integer type
						// works. E.g. a StandardControl whose mode converts to 3 yields
						// AnalogIntValue1, and any other mode yields AnalogValue1.
						if (animationMode != null && ((IConvertible)animationMode).ToInt32(null) == 3) // aInt
						{
							if (isStandardControl)
								return "AnalogIntValue1";
							if (isCutawayControl)
								return "LevelInt";
							return null;
						}
					}
					// Reached when the property is missing, the target is null, the value is not
					// an enum, or the mode is not 3. A type-only query therefore still gets the
					// non-integer path.
					if (isStandardControl)
						return "AnalogValue1";
					if (isCutawayControl)
						return "Level";
					return null;
				});
			}
			return null;
		}
	}


	/// <summary>
	/// Matches by simple name alone, with no namespace check, so a type with one of these names in
	/// any namespace matches too. It runs third in the chain.
	/// </summary>
	private static class IndustrialGadgetsNet
	{
		[JetBrains.Annotations.CanBeNull]
		public static string GetDefaultMemberPath([JetBrains.Annotations.NotNull] Type type, [JetBrains.Annotations.CanBeNull] object target)
		{
			string typeName = type.Name;
			if (typeName == "NetIllumButtonCtrl")
				return "LampOn";
			if (typeName == "Net3PosSwitchCtrl")
				return "HandOn";
			if (typeName == "NetPanelCtrl")
				return "Text1";
			if (typeName == "Net2PosSwitchCtrl")
				return "SwitchOn";
			if (typeName == "NetButtonCtrl")
				return "ButtonDown";
			if (typeName == "NetLightCtrl")
				return "LampOn";
			if (typeName == "NetSliderCtrl" || typeName == "NetMeterCtrl" || typeName == "NetLEDDisplayCtrl")
			{
				return IgnoringReflectionExceptions(() =>
				{
					PropertyInfo propertyInfo = type.GetLowestSingleMember("IntegerMode", MemberTypes.Property, BindingFlags.Instance |
					                                                   BindingFlags.Public) as PropertyInfo;
					// IntegerMode true selects IntegerValue. False, a null target or no such
					// property selects Value, so this branch returns null only after a swallowed
					// reflection exception.
					if (propertyInfo != null && target != null && (bool)propertyInfo.GetValue(target, null))
						return "IntegerValue";
					return "Value";
				});
			}
			if (typeName == "NetDisplayCtrl")
				return "Text1";
			return null;
		}
	}


	/// <summary>
	/// Restricted to one full-name prefix, then looked up by simple name in successive tables. The
	/// first non-null entry wins, so an empty string from any table ends the search.
	/// </summary>
	private static class InstrumentationControls
	{
		[JetBrains.Annotations.CanBeNull]
		public static string GetDefaultMemberPath([JetBrains.Annotations.NotNull] Type type, [JetBrains.Annotations.CanBeNull] object target)
		{
			string typeName = type.Name;
			string typeFullName = type.FullName;
			if (typeFullName == null || ! typeFullName.StartsWith("Iocomp.", StringComparison.Ordinal))
				return null;

			string result = StandardDefaultMemberPath(typeName);
			if (result != null)
				return result;

			result = ProfessionalDefaultMemberPath(typeName);
			if (result != null)
				return result;

			result = PlottingDefaultMemberPath(typeName);
			if (result != null)
				return result;

			return null;
		}

		/// <summary>
		/// Tried before ProfessionalDefaultMemberPath. Every name known here maps to Value.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		private static string StandardDefaultMemberPath([JetBrains.Annotations.NotNull] string typeName)
		{
			// Gadgets
			switch (typeName)
			{
			// Instrument controls get a significantly higher priority than gadgets!
			// Some of the newer OCX controls are missing from the design-time documentation.

			// http://iocomp.com/help/ActiveX/Iocomp.DisplayDouble.html
			case "DisplayDouble":
				return "Value";
			// http://iocomp.com/help/ActiveX/Iocomp.DisplayInteger.html
			case "DisplayInteger":
				return "Value";
			// http://iocomp.com/help/ActiveX/Iocomp.DisplayString.html
			case "DisplayString":
				return "Value";
			// http://iocomp.com/help/ActiveX/Iocomp.EditDouble.html
			case "EditDouble":
				return "Value";
			// http://iocomp.com/help/ActiveX/Iocomp.EditInteger.html
			case "EditInteger":
				return "Value";
			// http://iocomp.com/help/ActiveX/Iocomp.EditString.html
			case "EditString":
				return "Value";
			// http://iocomp.com/help/ActiveX/Iocomp.GaugeAngular.html
			case "GaugeAngular":
				return "Value";
			// http://iocomp.com/help/ActiveX/Iocomp.GaugeLinear.html
			case "GaugeLinear":
				return "Value";
			// http://iocomp.com/help/ActiveX/Iocomp.Led.html
			case "Led":
				return "Value";
			// http://iocomp.com/help/ActiveX/Iocomp.LedBar.html
			case "LedBar":
				return "Value";
			// http://iocomp.com/help/ActiveX/Iocomp.LedSpiral.html
			case "LedSpiral":
				return "Value";
			// http://iocomp.com/help/ActiveX/Iocomp.ModeComboBox.html
			case "ModeComboBox":
				return "Value";
			// http://iocomp.com/help/ActiveX/Iocomp.Odometer.html
			case "Odometer":
				return "Value";
			// http://iocomp.com/help/ActiveX/Iocomp.SevenSegmentAnalog.html
			case "SevenSegmentAnalog":
				return "Value";
			// http://iocomp.com/help/ActiveX/Iocomp.SevenSegmentCharacter.html
			case "SevenSegmentCharacter":
				return "Value";
			// http://iocomp.com/help/ActiveX/Iocomp.SevenSegmentClock.html
			case "SevenSegmentClock":
				return "Value";
			// http://iocomp.com/help/ActiveX/Iocomp.SevenSegmentHexadecimal.html
			case "SevenSegmentHexadecimal":
				return "Value";
			// http://iocomp.com/help/ActiveX/Iocomp.SevenSegmentInteger.html
			case "SevenSegmentInteger":
				return "Value";
			// http://iocomp.com/help/ActiveX/Iocomp.Slider.html
			case "Slider":
				return "Value";
			// http://iocomp.com/help/ActiveX/Iocomp.SwitchLed.html
			case "SwitchLed":
				return "Value";
			// http://iocomp.com/help/ActiveX/Iocomp.SwitchSlider.html
			case "SwitchSlider":
				return "Value";
			// http://iocomp.com/help/ActiveX/Iocomp.SwitchPanel.html
			case "SwitchPanel":
				return "Value";
			// http://iocomp.com/help/ActiveX/Iocomp.SwitchRotary.html
			case "SwitchRotary":
				return "Value";
			// http://iocomp.com/help/ActiveX/Iocomp.SwitchToggle.html
			case "SwitchToggle":
				return "Value";
			// http://iocomp.com/help/ActiveX/Iocomp.Thermometer.html
			case "Thermometer":
				return "Value";
			default:
				return null;
			}
		}

		[JetBrains.Annotations.CanBeNull]
		private static string ProfessionalDefaultMemberPath([JetBrains.Annotations.NotNull] string typeName)
		{
			// Mostly Value, with ValueDataBind for ClockAnalog and ValueX for SwitchQuad. Empty
			// strings mark types for which no member is named, but they still count as found and
			// stop the search.
			switch (typeName)
			{
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.ClockAnalog.html
			case "ClockAnalog":
				return "ValueDataBind";
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.Compass.html
			case "Compass":
				return "Value";
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.GaugeTube.html
			case "GaugeTube":
				return "Value";
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.ImageDisplay.html
			case "ImageDisplay":
				return ""; // Title seems to be preferred
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.LcdMatrix.html
			case "LcdMatrix":
				return "Text";
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.LedArrow.html
			case "LedArrow":
				return "Value";
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.MatrixButtons.html
			case "MatrixButtons":
				return ""; // Title seems to be preferred
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.MatrixLeds.html
			case "MatrixLeds":
				return ""; // Title seems to be preferred
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.Motor.html
			case "Motor":
				return ""; // Title seems to be preferred
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.ObjectCanvas.html
			case "ObjectCanvas":
				return ""; // Title seems to be preferred
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.Panel.html
			case "Panel":
				return ""; // Title seems to be preferred
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.PercentBar.html
			case "PercentBar":
				return ""; // Title seems to be preferred
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.PercentPie.html
			case "PercentPie":
				return ""; // Title seems to be preferred
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.PhonePad.html
			case "PhonePad":
				return ""; // Title seems to be preferred
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.Pipe.html
			case "Pipe":
				return ""; // Title seems to be preferred
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.PipeJoint.html
			case "PipeJoint":
				return ""; // Title seems to be preferred
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.RotationDisplay.html
			case "RotationDisplay":
				return "Value";
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.SevenSegmentClockSmpte.html
			case "SevenSegmentClockSmpte":
				return "Value";
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.SlidingCompass.html
			case "SlidingCompass":
				return "Value";
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.SlidingScale.html
			case "SlidingScale":
				return "Value";
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.SpectrumDisplay.html
			case "SpectrumDisplay":
				return ""; // Title seems to be preferred
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.SwitchLever.html
			case "SwitchLever":
				return "Value";
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.SwitchQuad.html
			case "SwitchQuad":
				return "ValueX";
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.SwitchRocker.html
			case "SwitchRocker":
				return "Value";
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.SwitchRocker3Way.html
			case "SwitchRocker3Way":
				return "Value";
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.Tank.html
			case "Tank":
				return "Value";
			// http://iocomp.com/help/ActiveX/Professional/Iocomp.Valve.html
			case "Valve":
				return "Value";
			default:
				return null;
			}
		}

		[JetBrains.Annotations.CanBeNull]
		private static string PlottingDefaultMemberPath([JetBrains.Annotations.NotNull] string typeName)
		{
			return null;
		}
	}


	/// <summary>
	/// Provider order decides which answer wins: Windows Forms, the two name-matched providers, the
	/// prefix-matched instrument set, WPF shapes, then WPF controls. Example:
	/// System.Windows.Controls.Primitives.StatusBar gets null from the first five and an empty
	/// string from the last, which is returned as is. A type that none of them knows gives null.
	/// </summary>
	[JetBrains.Annotations.CanBeNull]
	public static string GetDefaultMemberPath([JetBrains.Annotations.NotNull] Type type, [JetBrains.Annotations.CanBeNull] object target)
	{
		// Evaluate
		string result = WindowsForms.GetDefaultMemberPath(type, target);
		if (result != null)
			return result;

		result = SymbolFactoryNet.GetDefaultMemberPath(type, target);
		if (result != null)
			return result;

		result = IndustrialGadgetsNet.GetDefaultMemberPath(type, target);
		if (result != null)
			return result;

		result = InstrumentationControls.GetDefaultMemberPath(type, target);
		if (result != null)
			return result;

		result = WindowsShapes.GetDefaultMemberPath(type, target);
		if (result != null)
			return result;

		result = WindowsControls.GetDefaultMemberPath(type, target);
		if (result != null)
			return result;

		return null;
	}

	/// <summary>
	/// Runs a reflection-based lookup and turns AmbiguousMatchException,
	/// TargetParameterCountException and TargetInvocationException into default(TResult), which is
	/// null for the string callers here. Any other exception type still propagates to the caller.
	/// </summary>
	[JetBrains.Annotations.CanBeNull]
	private static TResult IgnoringReflectionExceptions<TResult>([JetBrains.Annotations.NotNull] Func<TResult> func)
	{
		TResult result = default(TResult);
		try
		{
			result = func.Invoke();
		}
		catch (AmbiguousMatchException)
		{
		}
		catch (TargetParameterCountException)
		{
		}
		catch (TargetInvocationException)
		{
		}
		return result;
	}
}
}
