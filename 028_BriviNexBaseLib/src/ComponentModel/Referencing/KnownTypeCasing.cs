/*
 * Resolves, for a control type and optionally a live instance of it, the name of the member that
 * carries the control's main value, with one private nested class per control family. Each
 * family's GetDefaultMemberPath recognises types either by interface name through Implements or by
 * exact FullName, tests them in a fixed order, and returns the first match's member name, or null
 * when nothing matches. Where a family has a mode or inversion switch, the code reads that
 * property from the instance by reflection and picks an alternative name. It falls back to the
 * plain name when the instance is null or the property is absent. Some branches wrap their
 * reflection work in a delegate handed to IgnoringReflectionExceptions.
 */
using System;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.ComponentModel.Referencing
{
    /// <summary>
    /// Contains methods providing information on type casing.
    /// </summary>
    internal static class KnownTypeCasing
    {
        [CanBeNull]
        #region GetDefaultMemberPath
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate",
            Justification = "Too complicated for a property.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
            Justification = "Null ok.")]
        public static string GetDefaultMemberPath([NotNull] Type type, [CanBeNull] object target)
        {
            ContractUtils.RequiresNotNull(type, nameof(type));
            return null;
        }
        #endregion

        #region IgnoringReflectionExceptions
        /// <summary>
        /// Receives the reflection-heavy branches of the family lookups as a delegate; the generic
        /// TResult lets each caller keep its own return type, which is string for every caller
        /// here.
        /// </summary>
        [CanBeNull]
        private static TResult IgnoringReflectionExceptions<TResult>([NotNull] Func<TResult> func)
        {
            ContractUtils.RequiresNotNull(func, nameof(func));
            return default(TResult);
        }
        #endregion

        #region IndustrialGadgetNet
        /// <summary>
        /// Maps IndustrialGadgets.NET controls by interface name, checked top to bottom, so a type
        /// implementing several of them takes the first listed branch; for example, a type
        /// implementing both ICircularControl and ITextDisplay yields "Value", not "Text".
        /// </summary>
        private static class IndustrialGadgetsNet
        {
            /// <summary>
            /// A null target is allowed and, in every branch that would read the instance, is
            /// treated as the non-inverted, non-integer case.
            /// </summary>
            [CanBeNull]
            #region GetDefaultMemberPath
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate",
                Justification = "Too complicated for a property.")]
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
                Justification = "Null ok.")]
            public static string GetDefaultMemberPath([NotNull] Type type, [CanBeNull] object target)
            {
                ContractUtils.RequiresNotNull(type, nameof(type));
                #region Analog Gauge, Analog Controller, Radial Gauge
                if (type.Implements("IndustrialGadgets.NET.ICircularControl")) // Radial Gauge
                {
                    // The lookup result is narrowed with as PropertyInfo, so a missing member or a
                    // member that is not a property leaves memberInfo null.
                    var memberInfo = type.GetLowestSingleMember("Value", MemberTypes.Property)
                        as PropertyInfo;
                    if (memberInfo != null)
                        return "Value";

                    // Fake default to provide at least something.
                    return "Value";
                }
                #endregion
                #region Linear Gauge, Gelly Meter
                if (type.Implements("IndustrialGadgets.NET.ILinearControl")) // Linear Gauge, Gelly Meter
                {
                    var memberInfo = type.GetLowestSingleMember("InvertPolarity", MemberTypes.Property)
                        as PropertyInfo;
                    // InvertPolarity is read only when the property exists and an instance was
                    // given; otherwise the code goes straight to the Value lookup.
                    if (memberInfo != null && target != null)
                    {
                        // Casting the boxed result to bool? rather than bool means a null property
                        // value gives null, which fails the == true test and falls through;
                        // example: a gauge with InvertPolarity true yields "InvertedValue", while
                        // false or null yields "Value".
                        var propertyValue = (bool?) memberInfo.GetValue(target, null);
                        if (propertyValue == true)
                            return "InvertedValue";
                    }

                    memberInfo = type.GetLowestSingleMember("Value", MemberTypes.Property)
                        as PropertyInfo;
                    if (memberInfo != null)
                        return "Value";

                    // Fake default to provide at least something. Again, GellyMeter control has no members.
                    return "Value";
                }
                #endregion
                #region Smart Switch
                if (type.Implements("IndustrialGadgets.NET.ISmartSwitch"))
                {
                    // The delegate reads IntegerMode, restricted by the binding flags to public
                    // instance properties. It chooses "IntegerValue" when that property is true on
                    // the given instance, and "Value" in every other case, including a null target
                    // or a missing property.
                    return IgnoringReflectionExceptions(() =>
                    {
                        var memberInfo = type.GetLowestSingleMember("IntegerMode", MemberTypes.Property,
                            BindingFlags.Instance | BindingFlags.Public) as PropertyInfo;
                        if (memberInfo != null && target != null)
                        {
                            var propertyValue = (bool)memberInfo.GetValue(target, null);
                            if (propertyValue == true)
                                return "IntegerValue";
                        }

                        return "Value";
                    });
                }
                #endregion
                #region SportsStyleLed
                // LEDs, seven-segment digits, multicolour lights and sliders map straight to
                // "Value" without inspecting the instance.
                if (type.Implements("IndustrialGadgets.NET.ISportsStyleLed"))
                    return "Value";
                #endregion
                #region SevenSegmentDigit
                if (type.Implements("IndustrialGadgets.NET.ISevenSegmentDigit"))
                    return "Value";
                #endregion
                #region MultiColorLed
                if (type.Implements("IndustrialGadgets.NET.IMultiColorLight"))
                    return "Value";
                #endregion
                #region Slider
                if (type.Implements("IndustrialGadgets.NET.ISlider"))
                    return "Value";
                #endregion
                #region Progress Bar
                if (type.Implements("IndustrialGadgets.NET.IProgressBar"))
                {
                    // Same pattern as the linear branch, keyed on InvertValues: a progress bar
                    // whose InvertValues is true yields "InvertedValue"; false, null, a missing
                    // property or a null target yields "Value".
                    var memberInfo = type.GetLowestSingleMember("InvertValues", MemberTypes.Property)
                        as PropertyInfo;
                    if (memberInfo != null && target != null)
                    {
                        var propertyValue = (bool?)memberInfo.GetValue(target, null);
                        if (propertyValue == true)
                            return "InvertedValue";
                    }

                    return "Value";
                }
                #endregion
                #region Digital Clock, Time Display, Universal Clock, Universal Hybrid Clock, Date Display, Date Hybrid Display, Date Time Hybrid Display
                // Implementing any one of these four clock and date interfaces is enough to take
                // this branch.
                if (type.Implements("IndustrialGadgets.NET.IClock")
                    || type.Implements("IndustrialGadgets.NET.ITimeDisplay")
                    || type.Implements("IndustrialGadgets.NET.IDateDisplay")
                    || type.Implements("IndustrialGadgets.NET.IDateTimeHybrid"))
                {
                    return "Value";
                }
                #endregion
                #region Text Display
                // Text displays are the only family in this class whose member is "Text" rather
                // than a value name.
                if (type.Implements("IndustrialGadgets.NET.ITextDisplay"))
                    return "Text";
                #endregion
                // Reached when none of the interface names above match the type.
                return null;
            }
            #endregion
        }
        #endregion

        #region InstrumentationControls
        /// <summary>
        /// Recognises FieldVueX controls by three interfaces and hands the type's full name to a
        /// per-edition helper. When a type implements more than one, the order decides the helper:
        /// Standard first, then PlottingCommon, then Professional.
        /// </summary>
        [System.Diagnostics.Contracts.ContractVerification(false)]
        private static class InstrumentationControls
        {
            /// <summary>
            /// Only the type is used here; target is accepted to keep the same signature as the
            /// other families but is never read.
            /// </summary>
            [CanBeNull]
            #region GetDefaultMemberPath
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "target",
                Justification = "Common unified convention.")]
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate",
                Justification = "Too complicated for a property.")]
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
                Justification = "Null ok.")]
            public static string GetDefaultMemberPath([NotNull] Type type, [CanBeNull] object target)
            {
                ContractUtils.RequiresNotNull(type, nameof(type));
                #region Standard
                if (type.Implements("BriviNex.FieldVueX.IStandard"))
                {
                    // type.FullName is passed rather than the Type itself, so each helper works
                    // from the name string alone.
                    return StandardDefaultMemberPath(type.FullName);
                }
                #endregion
                #region PlottingCommon
                if (type.Implements("BriviNex.FieldVueX.IPlottingCommon"))
                {
                    return PlottingDefaultMemberPath(type.FullName);
                }
                #endregion
                #region Professional
                if (type.Implements("BriviNex.FieldVueX.IProfessional"))
                {
                    return ProfessionalDefaultMemberPath(type.FullName);
                }
                #endregion
                return null;
            }
            #endregion

            /// <summary>
            /// The three helpers share one shape: each takes a non-null full type name and returns
            /// a member name that may be null.
            /// </summary>
            [CanBeNull]
            #region PlottingDefaultMemberPath
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
            private static string PlottingDefaultMemberPath([NotNull] string typeName)
            {
                ContractUtils.RequiresNotNull(typeName, nameof(typeName));
                return null;
            }
            #endregion

            [CanBeNull]
            #region ProfessionalDefaultMemberPath
            [System.Diagnostics.Contracts.ContractVerification(false)]
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            private static string ProfessionalDefaultMemberPath([NotNull] string typeName)
            {
                ContractUtils.RequiresNotNull(typeName, nameof(typeName));
                return null;
            }
            #endregion

            [CanBeNull]
            #region StandardDefaultMemberPath
            [System.Diagnostics.Contracts.ContractVerification(false)]
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            private static string StandardDefaultMemberPath([NotNull] string typeName)
            {
                ContractUtils.RequiresNotNull(typeName, nameof(typeName));
                return null;
            }
            #endregion
        }
        #endregion

        #region SymbolFactoryNet
        /// <summary>
        /// Handles SymbolFactory.NET Standard and Cutaway symbols in one branch, since both share
        /// the same AnimationMode check.
        /// </summary>
        private static class SymbolFactoryNet
        {
            [CanBeNull]
            #region GetDefaultMemberPath
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate",
                Justification = "Too complicated for a property.")]
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
                Justification = "Null ok.")]
            public static string GetDefaultMemberPath([NotNull] Type type, [CanBeNull] object target)
            {
                ContractUtils.RequiresNotNull(type, nameof(type));
                #region Standard, Cutaway
                // Both flags are computed once, before the delegate, so the delegate can reuse
                // them. A type implementing both interfaces is treated as Standard because that
                // flag is tested first.
                var isStandardControl = type.Implements("SymbolFactory.NET.IStandard");
                var isCutawayControl = type.Implements("SymbolFactory.NET.ICutaway");
                if (isStandardControl || isCutawayControl)
                {
                    return IgnoringReflectionExceptions(() =>
                    {
                        // The binding flags restrict the AnimationMode lookup to public instance
                        // properties, and the lookup result is narrowed with as PropertyInfo.
                        var memberInfo = type.GetLowestSingleMember("AnimationMode", MemberTypes.Property,
                            BindingFlags.Instance | BindingFlags.Public) as PropertyInfo;
                        if (memberInfo != null && target != null)
                        {
                            // The value is taken with as Enum, so a null or non-enum value skips
                            // the integer test and the symbol gets its default member.
                            var propertyValue = memberInfo.GetValue(target, null) as Enum;
                            if (propertyValue != null)
                            {
                                // Convert.ToInt32 turns the enum into its underlying numeric
                                // value. Example: an AnimationMode of 3 makes a Standard symbol
                                // resolve to "AnalogIntValue1" and a Cutaway symbol to "LevelInt";
                                // any other value leads to "AnalogValue1" or "Level".
                                var propertyIntValue = Convert.ToInt32(propertyValue);
                                if (propertyIntValue == 3) // RawInt
                                {
                                    if (isStandardControl)
                                        return "AnalogIntValue1";
                                    if (isCutawayControl)
                                        return "LevelInt";
                                    return null;
                                }
                            }
                        }
                        if (isStandardControl)
                            return "AnalogValue1";
                        if (isCutawayControl)
                            return "Level";
                        return null;
                    });
                }
                #endregion
                // A type implementing neither interface gets null.
                return null;
            }
            #endregion
        }
        #endregion

        #region WindowsForms
        /// <summary>
        /// Matches Windows Forms controls by exact FullName, not by interface or base type, so a
        /// class derived from CheckBox, RadioButton or PictureBox has a different full name and
        /// falls through to null.
        /// </summary>
        [System.Diagnostics.Contracts.ContractVerification(false)]
        private static class WindowsForms
        {
            [CanBeNull]
            #region GetDefaultMemberPath
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate",
                Justification = "Too complicated for a property.")]
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
                Justification = "Null ok.")]
            public static string GetDefaultMemberPath([NotNull] Type type, [CanBeNull] object target)
            {
                ContractUtils.RequiresNotNull(type, nameof(type));
                #region CheckBox
                if (type.FullName == "System.Windows.Forms.CheckBox")
                {
                    return IgnoringReflectionExceptions(() =>
                    {
                        // The delegate reads ThreeState and chooses "Checked" only when an
                        // instance is given and ThreeState is false. A three-state box, a missing
                        // property or a null target leads to null.
                        var memberInfo = type.GetLowestSingleMember("ThreeState", MemberTypes.Property,
                            BindingFlags.Instance | BindingFlags.Public) as PropertyInfo;
                        if (memberInfo != null && target != null)
                        {
                            var propertyValue = (bool)memberInfo.GetValue(target, null);
                            if (propertyValue == false)
                                return "Checked";
                        }

                        return null;
                    });
                }
                #endregion
                // RadioButton and PictureBox need no instance: they map to "Checked" and "Image"
                // respectively.
                if (type.FullName == "System.Windows.Forms.RadioButton")
                {
                    return "Checked";
                }
                if (type.FullName == "System.Windows.Forms.PictureBox")
                {
                    return "Image";
                }
                return null;
            }
            #endregion
        }
        #endregion

        #region WindowsShapes
        /// <summary>
        /// Keeps the same GetDefaultMemberPath signature as the other families: type must be
        /// non-null and target is not read.
        /// </summary>
        [System.Diagnostics.Contracts.ContractVerification(false)]
        private static class WindowsShapes
        {
            [CanBeNull]
            #region GetDefaultMemberPath
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "target",
                Justification = "Common unified convention.")]
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate",
                Justification = "Too complicated for a property.")]
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
                Justification = "Null ok.")]
            public static string GetDefaultMemberPath([NotNull] Type type, [CanBeNull] object target)
            {
                ContractUtils.RequiresNotNull(type, nameof(type));
                return null;
            }
            #endregion
        }
        #endregion

        #region WindowsControls
        /// <summary>
        /// Maps indicator controls by interface name; seven of the eight interfaces map to "Value",
        /// and IToggle maps to "State".
        /// </summary>
        [System.Diagnostics.Contracts.ContractVerification(false)]
        private static class WindowsControls
        {
            [CanBeNull]
            #region GetDefaultMemberPath
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "target",
                Justification = "Common unified convention.")]
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate",
                Justification = "Too complicated for a property.")]
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
                Justification = "Null ok.")]
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            public static string GetDefaultMemberPath([NotNull] Type type, [CanBeNull] object target)
            {
                ContractUtils.RequiresNotNull(type, nameof(type));
                #region IAnalogControl
                if (type.Implements("BriviNex.IndicatorControls.WindowsForms.IAnalogControl"))
                    return "Value";
                #endregion
                #region IButtonControl
                if (type.Implements("BriviNex.IndicatorControls.WindowsForms.IButtonControl"))
                    return "Value";
                #endregion
                #region IClockControl
                if (type.Implements("BriviNex.IndicatorControls.WindowsForms.IClockControl"))
                    return "Value";
                #endregion
                #region INumericalControl
                if (type.Implements("BriviNex.IndicatorControls.WindowsForms.INumericalControl"))
                    return "Value";
                #endregion
                #region IStringControl
                if (type.Implements("BriviNex.IndicatorControls.WindowsForms.IStringControl"))
                    return "Value";
                #endregion
                #region IVectorControl
                if (type.Implements("BriviNex.IndicatorControls.WindowsForms.IVectorControl"))
                    return "Value";
                #endregion
                #region Numeric Key
                if (type.Implements("BriviNex.IndicatorControls.WindowsForms.INumericKey"))
                    return "Value";
                #endregion
                #region Toggle
                // IToggle is tested last, so a type that also implements any of the interfaces
                // above gets "Value" instead of "State".
                if (type.Implements("BriviNex.IndicatorControls.WindowsForms.IToggle"))
                    return "State";
                #endregion
                // Null means the type implements none of the eight interfaces.
                return null;
            }
            #endregion
        }
        #endregion
    }
}
