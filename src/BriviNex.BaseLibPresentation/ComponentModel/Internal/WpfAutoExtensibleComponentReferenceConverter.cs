/*
 * Converts a name string read from XAML at runtime into the object that carries that name, for a
 * given destination type. Both conversion methods depend on
 * NameScopeHelper.IsReadingXamlInRuntime, which returns a presentation context provider or null;
 * without a provider, nothing converts. ConvertFrom searches with NameScopeHelper.FindObject and
 * shapes a hit to fit the destination type. When no object is found, it asks the XAML name
 * resolver for a fixup token so the XAML loader can complete the reference later.
 * WpfComponentReferenceConverter creates this converter at runtime for string values its base
 * converter could not resolve.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Presentation.ComponentModel.Internal.Utilities;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal // in BriviNex.BaseLibPresentation.Contracts assembly
{

#region WpfAutoExtensibleComponentReferenceConverter Class

    /// <summary>
    /// Type converter that is specific to WPF
    /// </summary>

    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class WpfAutoExtensibleComponentReferenceConverter : TypeConverter
    {

    #region Fields

        /// <summary>
        /// The type the caller wants back; it decides whether a found object is returned as is or
        /// wrapped in a NamedReference.
        /// </summary>
        [NotNull]
        readonly Type _destinationType;

    #endregion

    #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="destinationType"></param>

        public WpfAutoExtensibleComponentReferenceConverter([NotNull] Type destinationType)
        {
            // A null destination type is rejected here, which the invariant then relies on.
            ContractUtils.RequiresNotNull(destinationType, nameof(destinationType));

            _destinationType = destinationType;
        }

    #endregion

    #region Invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        void ObjectInvariant()
        {
            Contract.Invariant(_destinationType != null, "_destinationType != null");
        }

    #endregion

    #region Public Methods

        /// <summary>
        /// Determines if this converter can convert an object in the given source type to the native type of the converter
        /// using the context.
        /// </summary>
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            NoContract.RequiresNotNull(sourceType, nameof(sourceType));

            // Only string sources convert, and only while a runtime XAML read supplies a context
            // provider; every other case returns false without asking the base converter.
            if (NameScopeHelper.IsReadingXamlInRuntime(context) != null)
            {
                if (sourceType == typeof(string))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Converts the given value to the native format of the converter using the context.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Non-string values, null included, convert to null instead of throwing.
            string reference = value as string;
            if (reference == null)
                return null;

            // Outside runtime XAML reading there is no scope to search, so the result is null.
            PresentationContextProvider presentationContextProvider = NameScopeHelper.IsReadingXamlInRuntime(context);
            if (presentationContextProvider == null)
                return null;

            // The last argument is true only when a name resolver exists and reports
            // IsFixupTokenAvailable; a missing context or resolver makes it false.
            object resultObject = NameScopeHelper.FindObject(reference, presentationContextProvider,
                presentationContextProvider.PresentationContext?.NameResolver?.IsFixupTokenAvailable ?? false);
            // Once an object is found it is always returned, whether or not it matches the
            // destination type; only the way it is returned varies.
            if (resultObject != null)
            {
                // The checks run in order: an instance of the destination type wins, and otherwise
                // a NamedReference is built if the destination type can hold one. For example,
                // with destination NamedReference and the name "okButton" found on a Button, the
                // first check fails and the second returns NamedReference("okButton", button).
                if (_destinationType.IsInstanceOfType(resultObject))
                {
                    //the found object is exactly what we expected - return it
                    return resultObject;
                }
                else if (_destinationType.IsAssignableFrom(typeof(NamedReference)))
                {
                    //we can return a NamedReference instance, return it 

                    NamedReference namedReference = new NamedReference(reference, resultObject);
                    return namedReference;
                }

                //still nothing? return the object
                return resultObject;
            }

            // No object was found, so the resolver is asked for a fixup token covering this one
            // name; the XAML loader can use the token to finish the assignment once the name
            // becomes known.
            object fixupToken = presentationContextProvider.PresentationContext?.NameResolver?.GetFixupToken(new[] { reference });
            // The token is null when there is no context, no resolver, or the resolver issues
            // none; the name is then reported as unresolvable, with the value included in the
            // message.
            if (fixupToken == null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Resource1.WpfAutoExtensibleComponentReferenceConverter_CannotResolveNameTextFormat, value));
            }

            return fixupToken;
        }

    #endregion

    }

#endregion

}
