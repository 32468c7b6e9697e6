using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComponentModel.Linking
{
    #region Class LinkingTarget

    /// <summary>
    /// Represents a generic linking target.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public abstract class LinkingTarget : AbstractLinkingTarget
    {
        /// <summary>
        /// Creates a linking target from a target object and a target path segment array.
        /// </summary>
        /// <param name="targetObject">Target object.</param>
        /// <param name="targetPathSegmentArray">Target path segment array.</param>
        /// <returns>
        /// Linking target.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static LinkingTarget Create([NotNull] object targetObject,
            [NotNull] ElementPathSegment[] targetPathSegmentArray)
        {
            // Both arguments are required to be non-null. An empty segment array is not rejected
            // by these checks.
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));
            ContractUtils.RequiresNotNull(targetPathSegmentArray, nameof(targetPathSegmentArray));
            // Callers may rely on a non-null result from every Create overload.
            ContractUtils.EnsuresNotNullResult<LinkingTarget>();

            LinkingTarget result = default!;
            return result;
        }

        /// <summary>
        /// Creates a linking target from a target object type and a target path list.
        /// </summary>
        /// <param name="objectType">Type of the target object.</param>
        /// <param name="targetObject">Target object.</param>
        /// <param name="targetPathElements">Target path elements.</param>
        /// <param name="extenderProvider">Extender provider or <c>null</c>.</param>
        /// <returns>
        /// Linking target.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static LinkingTarget Create([NotNull] Type objectType, [NotNull] object targetObject,
            [NotNull] string[] targetPathElements, [CanBeNull] IExtenderProvider? extenderProvider)
        {
            // The extender provider is the only optional argument here, and it is not checked for
            // null.
            ContractUtils.RequiresNotNull(objectType, nameof(objectType));
            ContractUtils.RequiresNotNull(targetObject, nameof(targetObject));
            ContractUtils.RequiresNotNull(targetPathElements, nameof(targetPathElements));
            ContractUtils.EnsuresNotNullResult<LinkingTarget>();

            LinkingTarget result = default!;
            return result;
        }

        /// <summary>
        /// Creates a linking target from a <see cref="ValueTarget"/>.
        /// </summary>
        /// <param name="valueTarget">Value target.</param>
        /// <returns>
        /// Linking target.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static LinkingTarget Create([NotNull] ValueTarget valueTarget)
        {
            ContractUtils.RequiresNotNull(valueTarget, nameof(valueTarget));
            // Beyond non-null, the value target must already carry a target object, and a missing
            // one fails with ArgumentException.
            Contract.Requires<ArgumentException>(valueTarget.TargetObject != null);
            ContractUtils.EnsuresNotNullResult<LinkingTarget>();

            LinkingTarget result = default!;
            return result;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="targetType">The <see cref="TargetType"/> property value.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected LinkingTarget([CanBeNull] Type? targetType)
        {
            // TargetType is fixed at construction and is exposed read-only through a getter with
            // no setter.
            _targetType = targetType;
            // Culture starts as the creating thread's current culture, which satisfies the Culture
            // invariant from the first moment.
            this.Culture = CultureInfo.CurrentCulture;
        }

        /// <summary>
        /// Creates an instance of an event args class.
        /// </summary>
        /// <param name="dataType">Type of the data, i.e. of value of the target's member.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="data">The <see cref="DataEventArgs.Data" /> property value.</param>
        /// <param name="targetObject">Target object.</param>
        /// <returns>An instance of <see cref="DataEventArgs" />.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        protected static DataEventArgs CreateEventArgs([NotNull] Type dataType, [CanBeNull] Type? targetType,
            [CanBeNull] object? data, [CanBeNull] object? targetObject)
        {
            // The null check is on dataType but reports the name "data", so an
            // ArgumentNullException from here names the wrong parameter.
            ContractUtils.RequiresNotNull(dataType, nameof(data));
            ContractUtils.EnsuresNotNullResult<DataEventArgs>();

            DataEventArgs eventArgs = default!;
            return eventArgs;
        }

        /// <summary>
        /// Takes a nullable value, a required target type and an optional format provider, and
        /// returns a possibly null result.
        /// </summary>
        [CanBeNull]
        private static object? ChangeValueType([CanBeNull] object? value, [NotNull] Type conversionType,
            [CanBeNull] IFormatProvider? formatProvider)
        {
            // Only the conversion type is required, and a null value or format provider is
            // allowed.
            ContractUtils.RequiresNotNull(conversionType, nameof(conversionType));

            object? result = default;
            return result;
        }

        /// <summary>
        /// Returns whether the conversion succeeded. The result starts out as the input value, so a
        /// null input comes back unchanged.
        /// </summary>
        private static bool ConvertValueTo([CanBeNull] object? value, [NotNull] Type toType,
            [CanBeNull] out object? result)
        {
            ContractUtils.RequiresNotNull(toType, nameof(toType));
            // Holds the success flag that is returned to the caller.
            bool converted;
            // Preset so that the out parameter is assigned even on the null path, which skips the
            // conversion call.
            result = value;

            // Any exception from conversion is rethrown as an AutomationException that names the
            // target type.
            try
            {
                // A null value is reported as converted without calling ConvertUtilities, whatever
                // toType is, value types included.
                if (value != null)
                    converted = ConvertUtilities.ConvertTo(value, toType, out result);
                else
                    converted = true; // what could be done with null anything...
            }
            catch (System.Exception exception)
            {
                // The original exception is kept as the inner exception so the cause of the
                // failure survives the rethrow.
                throw new AutomationException("Cannot convert the value to data type " + toType, exception);
            }

            // A false result means the value was not converted but nothing was thrown, so callers
            // must check it.
            return converted;
        }

        /// <summary>
        /// Specifies the target value converter, or <see langword="null" />.
        /// </summary>
        [CanBeNull]
        [Description("Specifies the converter to be used when getting and setting the target values.")]
        [DefaultValue(null)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public IDataConverter? Converter { get; set; }

        /// <summary>
        /// The parameter to pass to the IDataConverter The default is null.
        /// </summary>
        [CanBeNull]
        [Description("The parameter to pass to the IDataConverter The default is null.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_IDataConverter")]
        [DefaultValue(null)]
        public object? ConverterParameter { get; set; }

        /// <summary>
        /// The culture in which to evaluate the converter.
        /// </summary>
        [NotNull]
        [Description("The culture in which to evaluate the converter.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public CultureInfo Culture { get; set; }

        /// <summary>
        /// A string specifying how to format the linked value.
        /// </summary>
        /// <value>The default is <see langword="null" />.</value>
        [CanBeNull]
        [DefaultValue(null)]
        [Description("A string that specifies how to format the linked value. A null reference means no formatting.")]
        public string? StringFormat { get; set; }

        /// <summary>
        /// The type of the target object.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DefaultValue(null)]
        [Description("The type of the target object.")]
        public Type? TargetType
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _targetType; }
        }

        /// <summary>
        /// Allows you to manipulate the value being returned by the getter before it gets returned.
        /// </summary>
        /// <param name="value">The value being read.</param>
        /// <param name="sourceType">Target type on the side of the source, i.e. type of the <paramref name="value" />.</param>
        /// <param name="destinationType">Target type on the side of the destination, i.e. the type that should be returned.</param>
        /// <returns>The converted value.</returns>
        [CanBeNull]
        protected virtual object? ConvertFromTarget([CanBeNull] object? value, [NotNull] Type sourceType,
            [NotNull] Type destinationType)
        {
            // The value may be null, but both types are required. Overrides are called with the
            // member type and the requested type.
            ContractUtils.RequiresNotNull(sourceType, nameof(sourceType));
            ContractUtils.RequiresNotNull(destinationType, nameof(destinationType));

            // Overrides may return null.
            object? convertedValue = default;
            return convertedValue;
        }

        /// <summary>
        /// Allows you to manipulate the value being passed to the setter before it gets set.
        /// </summary>
        /// <param name="value">The value being written.</param>
        /// <param name="sourceType">Target type on the side of the source, i.e. type of the<paramref name="value" />.
        /// </param>
        /// <param name="destinationType">Target type on the side of the destination, i.e. the type that should be set.
        /// </param>
        /// <returns>The converted value.</returns>
        [CanBeNull]
        protected virtual object? ConvertToTarget([CanBeNull] object? value, [NotNull] Type sourceType,
            [NotNull] Type destinationType)
        {
            // On write the roles are swapped: the source is the caller's type and the destination
            // is the member type.
            ContractUtils.RequiresNotNull(sourceType, nameof(sourceType));
            ContractUtils.RequiresNotNull(destinationType, nameof(destinationType));

            // Overrides may return null.
            object? convertedValue = default;
            return convertedValue;
        }

        /// <summary>
        /// Default conversion of the value read from the target.
        /// </summary>
        /// <param name="value">The value being read.</param>
        /// <param name="sourceType">Target type on the side of the source, i.e. type of the <paramref name="value" />.</param>
        /// <param name="destinationType">Target type on the side of the destination, i.e. the type that should be returned.</param>
        /// <returns>The converted value.</returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        protected object? DefaultConvertFromTarget([CanBeNull] object? value, [NotNull] Type sourceType,
            [NotNull] Type destinationType)
        {
            // This is the default counterpart of ConvertFromTarget, with the same argument rules.
            ContractUtils.RequiresNotNull(sourceType, nameof(sourceType));
            ContractUtils.RequiresNotNull(destinationType, nameof(destinationType));

            // Null is a valid result here.
            object? convertedValue = null;
            return convertedValue;
        }

        /// <summary>
        /// Default conversion of the value written to the target.
        /// </summary>
        /// <param name="value">The value being written.</param>
        /// <param name="sourceType">Target type on the side of the source, i.e. type of the<paramref name="value" />.
        /// </param>
        /// <param name="destinationType">Target type on the side of the destination, i.e. the type that should be set.
        /// </param>
        /// <returns>The converted value.</returns>
        [CanBeNull]
        protected static object? DefaultConvertToTarget([CanBeNull] object? value, [NotNull] Type sourceType,
            [NotNull] Type destinationType)
        {
            // This is a static default for writes, so it cannot see Converter, ConverterParameter
            // or Culture.
            ContractUtils.RequiresNotNull(sourceType, nameof(sourceType));
            ContractUtils.RequiresNotNull(destinationType, nameof(destinationType));

            // Null is a valid result here.
            object? convertedValue = null;
            return convertedValue;
        }

        #region Object invariant

        /// <summary>
        /// Object invariant method.  Fakes out instance checker of the .NET Code Contracts.
        /// </summary>
        [ContractInvariantMethod]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Culture has a public setter, so assigning null breaks this invariant. The
            // InvalidValue attribute marks null as giving an ArgumentNullException.
            Contract.Invariant(Culture != null);
        }

        #endregion Object invariant

        /// <summary>
        /// The value of <see cref="TargetType" />.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Type? _targetType;
    }

    #endregion
}
