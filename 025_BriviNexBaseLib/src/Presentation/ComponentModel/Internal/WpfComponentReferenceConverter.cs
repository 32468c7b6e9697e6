using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Presentation.ComponentModel.Internal.Utilities;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal // in BriviNex.BaseLibPresentation.Contracts assembly
{

#region WpfComponentReferenceConverter Class

    /// <summary>
    /// Type converter for <see cref="IComponent"/> objects in a designer surface;
    /// when the standard value collection is obtained, only the names on the design surface are returned.
    /// </summary>

    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class WpfComponentReferenceConverter<TTargetType, TReferenceType> : ReferenceConverter where TReferenceType : class, INamedReference
    {

    #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>

        public WpfComponentReferenceConverter()
            : base(typeof(TTargetType))
        {
        }

    #endregion

    #region Public Methods

        /// <summary>
        /// Determines if this converter can convert an object to another type, using the specified context.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
        {
            PublicNoContract.RequiresNotNull(destinationType, nameof(destinationType));

            // Checked before the string branch, so a null destination type fails even when the
            // context is null.
            if (destinationType == typeof(string))
            {
                // With no context or instance there is nothing to check the value against, so
                // string conversion is offered anyway.
                if (context == null || context.Instance == null)
                    return true;

                // These are the two kinds that ConvertTo below can turn into a name without the
                // base class.
                if (context.Instance is INamedReference || context.Instance is IComponent)
                    return true;
            }

            // For any other destination or instance type, the base reference converter decides.
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts the given value object to the specified destination type, using the specified context and culture information.
        /// </summary>

        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "1#")]
        public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, CultureInfo culture, [CanBeNull] object value, Type destinationType)
        {
            PublicNoContract.RequiresNotNull(destinationType, nameof(destinationType));

            if (destinationType == typeof(string))
            {
                // Named references are checked before components, so an object that is both gets
                // its reference name rather than its site name.
                INamedReference namedReference = value as INamedReference;
                if (namedReference != null)
                    return namedReference.GetReferenceName();

                // A component counts only when its site has a name; an unsited or unnamed
                // component goes to the base converter.
                IComponent component = value as IComponent;
                if (component != null)
                    if (component.Site?.Name != null)
                        return component.Site.Name;
            }

            // Also reached for strings when the value is null or has no name to give.
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Determines if this converter can convert an object in the given source type to the native type of the converter, using the specified context.
        /// </summary>

        public override bool CanConvertFrom([CanBeNull] ITypeDescriptorContext context, Type sourceType)
        {
            PublicNoContract.RequiresNotNull(sourceType, nameof(sourceType));

            // Any string is accepted here; unknown names are resolved, or rejected, later in
            // ConvertFrom.
            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Converts the given value object to the specified value type, which is the native type of the converter, using the specified context and culture information.
        /// </summary>

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        public override object ConvertFrom([CanBeNull] ITypeDescriptorContext context, CultureInfo culture, object value)
        {

            // The base converter gets the first try, and its result decides which branch below
            // runs.
            object obj = base.ConvertFrom(context, culture, value);

            if (obj != null)
            {
                // Already of the target type, so it is returned without being wrapped.
                if (obj is TTargetType)
                    return obj;

                // a named reference of another type: wrap it into our reference type
                INamedReference namedReference = obj as INamedReference;
                if (namedReference != null)
                {
                    // A reference that is already of our reference type is not wrapped again and
                    // falls through to the proxy step.
                    TReferenceType referenceOfType = obj as TReferenceType;
                    if (referenceOfType == null)
                    {
                        // Wrapping needs a constructor on the reference type that takes one
                        // INamedReference; without one this step is skipped.
                        ConstructorInfo ctor = typeof(TReferenceType).GetConstructor(new[] { typeof(INamedReference) });
                        if (ctor != null)
                        {
                            object referencedComponent = ctor.Invoke(new object[] { namedReference });
                            if (referencedComponent is TTargetType)
                                return referencedComponent;
                        }
                    }
                }

                // try to construct a reference proxy
                {
                    // Needs a constructor taking the original input and the resolved object, for
                    // example the name and the found element.
                    var ctor = typeof(TReferenceType).GetConstructor(new[] { typeof(string), typeof(object) });
                    if (ctor != null)
                    {
                        // The result is kept only if it is of the target type; otherwise obj is
                        // returned unchanged at the end.
                        object referencedComponent = ctor.Invoke(new[] { value, obj });
                        if (referencedComponent is TTargetType) return referencedComponent;
                    }
                }
            }

            // Only reached when the base converter found nothing; a non-string input then stays
            // null.
            if (obj == null)
            {
                string text = value as string;
                if (text != null)
                {
                    // take the string and try to convert to our type:
                    // It is most likely just a name of the object somewhere in the instance tree.
                    if (!NameScopeHelper.IsDesignMode())
                    {
                        // Runtime: extended search - could help to discover named objects that are deeper in instance tree.
                        WpfAutoExtensibleComponentReferenceConverter converter = new WpfAutoExtensibleComponentReferenceConverter(typeof(TTargetType));
                        obj = converter.ConvertFrom(context, culture, value);
                    }
                    else
                    {
                        // Design time: the name is handed to a reference-type constructor that
                        // takes a string, instead of searching the instance tree.
                        var ctor = typeof(TReferenceType).GetConstructor(new[] { typeof(string) });
                        if (ctor != null)
                        {
                            object referencedComponent = ctor.Invoke(new[] { value });
                            ISite site = referencedComponent as ISite;
                            // A reference that is also an ISite can site a new target instance,
                            // but only when the target type is a component.
                            if (site != null && typeof(IComponent).IsAssignableFrom(typeof(TTargetType)))
                            {
                                // Needs a public parameterless constructor on the target type;
                                // without one the reference itself is returned.
                                ConstructorInfo designTimeComponentCtor = typeof(TTargetType).GetConstructor(Type.EmptyTypes);
                                if (designTimeComponentCtor != null)
                                {
                                    object designTimeComponent = designTimeComponentCtor.Invoke(new object[] { });
                                    IComponent siteUsingComponent = designTimeComponent as IComponent;
                                    if (siteUsingComponent != null)
                                    {
                                        // The new component reports the name through this site, so
                                        // converting back with ConvertTo yields the same name.
                                        siteUsingComponent.Site = site;
                                        referencedComponent = designTimeComponent;
                                    }
                                }
                            }
                            // Returns the reference, or the sited component that replaced it.
                            if (referencedComponent != null) return referencedComponent;
                        }
                    }
                }
            }

            // At runtime this is the extended-search result, which may be a fixup token instead of
            // the object.
            return obj;
        }

        /// <summary>
        /// Gets a value indicating whether this object supports a standard set of values that can be picked from a list, using the specified context.
        /// </summary>

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // Standard values are always offered, whatever the context.
            return true;
        }

        /// <summary>
        /// Gets a value indicating whether the list of standard values returned from the
        /// <see cref="M:System.ComponentModel.TypeConverter.GetStandardValues"/> method is an exclusive
        /// list of possible values, using the specified context.
        /// </summary>

        public override bool GetStandardValuesExclusive([CanBeNull] ITypeDescriptorContext context)
        {
            // The list is exclusive, so only the listed names can be picked.
            return true;
        }

    #endregion

    }

#endregion

}
