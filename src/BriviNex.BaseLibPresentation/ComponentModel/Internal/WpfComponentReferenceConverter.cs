using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using JetBrains.Annotations;
using DataFormats = System.Windows.DataFormats;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Presentation.ComponentModel.Internal.Utilities;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal
{
    /// <summary>
    /// Extended ReferenceConverter for WPF components. It handles specific WPF cases to enable serialization.
    /// </summary>
    /// <seealso cref="System.ComponentModel.ReferenceConverter" />
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class WpfComponentReferenceConverter : ReferenceConverter
    {
        [NotNull]
        private readonly Type _targetType;
        [NotNull]
        private readonly Type _referenceType;
        // true to indicate that the converter only resolves references at design time; otherwise, false.
        private readonly bool _onlyDesignTime;

        /// <summary>
        /// Only reachable through the public constructor, so every instance sets the design-time
        /// flag before use; the reference type is derived from the target type once and reused by
        /// all ConvertFrom attempts.
        /// </summary>
        private WpfComponentReferenceConverter([NotNull] Type targetType)
            : base(Check.PassThroughNonNull(targetType, nameof(targetType)))
        {
            _targetType = targetType;
            _referenceType = WpfComponentReferenceTypes.GetReferenceType(targetType);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WpfComponentReferenceConverter" /> class, indicating
        /// if the converter specifically handles designtime resolutions, using the type specified.
        /// </summary>
        /// <param name="targetType">The type that the converter will target.</param>
        /// <param name="onlyDesignTime">True to indicate that the converter only resolves references at design time; otherwise, false.</param>
        public WpfComponentReferenceConverter([NotNull] Type targetType, bool onlyDesignTime)
            :
            this(Check.PassThroughNonNull(targetType, nameof(targetType)))
        {
            _onlyDesignTime = onlyDesignTime;
        }

        /// <summary>
        /// Returns whether this object can be converted to an object of the specified type, using the specified context.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destinationType"></param>
        /// <returns>
        /// <c>true</c> if this converter can perform the conversion; otherwise <c>false</c>.
        /// </returns>
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            // With the design-time flag set, every conversion entry point reports no support
            // outside design mode, so the property behaves as if it had no converter at run time.
            if (_onlyDesignTime)
            {
                if (!NameScopeHelper.IsDesignMode())
                {
                    return false;
                }
            }

            if (destinationType == typeof(string))
            {
                // Without an instance to inspect, string conversion is reported as supported so a
                // caller asking in general still gets a yes.
                if (context == null || context.Instance == null)
                {
                    // Always OK to convert from itself.
                    return true;
                }

                // Here, we have a specific algorithm for converting from the two possible "styles" of references:
                // - INamedReference
                // - Component

                if (context.Instance is INamedReference
                    ||
                    context.Instance is IComponent)
                {
                    return true;
                }
            }

            // Any other destination type, or an instance that is neither a named reference nor a
            // component, keeps the standard ReferenceConverter answer.
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts the given value object to the specified destination type.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="culture">A CultureInfo object. If a null reference is passed, the current culture is assumed.</param>
        /// <param name="value">The Object to convert.</param>
        /// <param name="destinationType">The Type to convert the value parameter to.</param>
        /// <returns>
        /// An Object that represents the converted value.
        /// </returns>
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, CultureInfo culture,
            [CanBeNull] object value, Type destinationType)
        {
            // Returns null rather than throwing outside design mode, so callers must accept a null
            // result when the flag is set.
            if (_onlyDesignTime)
            {
                if (!NameScopeHelper.IsDesignMode())
                {
                    return null;
                }
            }

            if (destinationType == typeof(string))
            {
                // If the value that is being converted is an INamedReference, use our own conversion function.
                if (value is INamedReference namedReference)
                {
                    // A named reference is written out by its own name even when no container or
                    // name scope knows the object.
                    return namedReference.GetReferenceName();
                }

                // If the value that is being converted is an IComponent, use our own conversion function.
                if (value is IComponent component)
                {
                    // ReSharper disable once ConditionIsAlwaysTrueOrFalse
                    // ReSharper disable once HeuristicUnreachableCode
                    if (component.Site?.Name != null)
                    {
                        // A component with no site or an unnamed site falls through to the base
                        // converter instead of producing an empty name.
                        return component.Site.Name;
                    }
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Returns whether this converter can convert an object of the given type to the type of this converter, using the
        /// specified context, and optionally uses a natural language name.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sourceType"></param>
        /// <returns>
        /// <c>true</c> if this converter can perform the conversion; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanConvertFrom([CanBeNull] ITypeDescriptorContext context, Type sourceType)
        {
            if (_onlyDesignTime)
            {
                if (!NameScopeHelper.IsDesignMode())
                {
                    return false;
                }
            }

            if (sourceType == typeof(string))
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Converts the given object to the type of this converter, using the specified context and culture information.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context.</param>
        /// <param name="culture">The <see cref="T:System.Globalization.CultureInfo" /> to use as the current culture.</param>
        /// <param name="value">The <see cref="T:System.Object" /> to convert.</param>
        /// <returns>
        /// An <see cref="T:System.Object" /> that represents the converted value.
        /// </returns>
        /// <exception cref="T:System.NotSupportedException">The conversion cannot be performed.</exception>
        public override object ConvertFrom([CanBeNull] ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (_onlyDesignTime)
            {
                if (!NameScopeHelper.IsDesignMode())
                {
                    return null;
                }
            }

            // The base converter resolves the string against the components it can see; every
            // attempt below only reshapes that resolved object into the target type.
            var result = base.ConvertFrom(context, culture, value);
            if (result != null)
            {
                if (_targetType.IsInstanceOfType(result))
                {
                    return result;
                }

                // We have got resolved reference to the object, but we need to try to make a named reference from it.
                if (result is INamedReference namedReference)
                {
                    // The one-argument constructor taking the named reference is only tried when
                    // the resolved object does not already have the reference type; any result that is not
                    // an instance of the target type is discarded.
                    if (!_referenceType.IsInstanceOfType(result))
                    {
                        var targetConstructorWithNamedReference = _referenceType.GetConstructor(new[] { typeof(INamedReference) });
                        if (targetConstructorWithNamedReference != null)
                        {
                            var r = targetConstructorWithNamedReference.Invoke(new object[] { namedReference });
                            if (_targetType.IsInstanceOfType(r))
                            {
                                return r;
                            }
                        }
                    }
                }

                // Try converting from (string, object) if the target reference type has such constructor.
                var targetConstructorWithStringObject = _referenceType.GetConstructor(new[] { typeof(string), typeof(object) });
                if (targetConstructorWithStringObject != null)
                {
                    // The original value, normally the name string, is passed together with the
                    // resolved object, so the constructor receives both the name and the instance
                    // it stands for.
                    var r = targetConstructorWithStringObject.Invoke(new[] { value, result });
                    if (_targetType.IsInstanceOfType(r))
                    {
                        return r;
                    }
                }
            }

            // If the given reference name is not found in our project space, try if we can create the reference without the project space item.
            if (result == null && value is string)
            {
                if (!NameScopeHelper.IsDesignMode())
                {
                    // Run time. Fall back to the AutoExtensible case.
                    var wpfAutoExtensibleComponentReferenceConverter = new WpfAutoExtensibleComponentReferenceConverter(this._targetType);
                    result = wpfAutoExtensibleComponentReferenceConverter.ConvertFrom(context, culture, value);
                    return result;
                }
                else
                {
                    // Design time. Try to create instance of the target reference type.
                    var targetConstructorWithString = _referenceType.GetConstructor(new[] { typeof(string) });
                    if (targetConstructorWithString != null)
                    {
                        var r = targetConstructorWithString.Invoke(new object[] { value });
                        // A reference type built from the name that is also a site stands for a
                        // component that does not exist yet; when the target is a component with a
                        // parameterless constructor, a fresh component is created and given that
                        // site, so it carries the name.
                        if (r is ISite site)
                        {
                            if (typeof(IComponent).IsAssignableFrom(_targetType))
                            {
                                // Try to create an instance of the target component.
                                var emptyConstructor = _targetType.GetConstructor(System.Type.EmptyTypes);
                                if (emptyConstructor != null)
                                {
                                    var targetComponent = emptyConstructor.Invoke(Array.Empty<object>());
                                    if (targetComponent is IComponent component)
                                    {
                                        component.Site = site;
                                        r = targetComponent;
                                    }
                                }
                            }
                        }

                        // If no such component can be made, the object built from the string is
                        // returned as it is.
                        if (r != null)
                        {
                            return r;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns whether this object supports a standard set of values that can be picked from a list, using the
        /// specified context.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        /// <c>true</c>, as this converter supports a standard set of values.
        /// </returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // Always true together with an exclusive list, so a property grid offers only a
            // drop-down of existing references rather than free text.
            return true;
        }

        /// <summary>
        /// Returns whether the collection of standard values returned from GetStandardValues() is an exclusive list of possible values, using the
        /// specified context.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>
        /// <c>true</c> if the <see cref="T:System.Collections.ICollection" /> returned from <see cref="M:ReferenceConverter.GetStandardValues(ITypeDescriptorContext)" /> is an exhaustive list of possible values; otherwise,<c>false</c> if other values are possible.
        /// </returns>
        public override bool GetStandardValuesExclusive([CanBeNull] ITypeDescriptorContext context)
        {
            return true;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
