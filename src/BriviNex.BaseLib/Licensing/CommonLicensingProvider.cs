/*
 * Hands out shared ICommonLicensing objects, one for each distinct pair of license identifier list
 * and option expression. GetCommonLicensing turns its input into a list and, under a lock, either
 * returns the cached object or calls the injected factory through CreateCommonLicensing and caches
 * the result. CreateCommonLicensing subscribes to the new object's activation, invalid and valid
 * events and forwards each one to the CommonLicensingEventSource singleton log. The component name
 * is not part of the cache key, so the first caller's name is captured by the handlers and appears
 * in every later log entry for that key.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Widgets.Licensing;

namespace BriviNex.BaseLib.Licensing;

////<summary>
//// Provides a custom implementation of <see cref="ICommonLicensing"/> interface.
////</summary>
[CLSCompliant(true)]
[ComVisible(false)]
public class CommonLicensingProvider
{
    /// <summary>
    /// Factory from the constructor, called only on a cache miss with the caller's component name,
    /// the id list built from the input, the option expression and the service provider.
    /// </summary>
    [NotNull]
    private readonly Func<string, List<string>, string, IServiceProvider, ICommonLicensing> _createCommonLicensingFunction;

    /// <summary>
    /// Cache keyed by (license id list, option expression). Lists are compared element by element
    /// in order, so [A, B] and [B, A] are separate keys. The hash uses only the list elements, so
    /// keys that differ only in option expression share a bucket and are told apart by the equality
    /// check.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<(List<string> licenseIds, string optionExpression), ICommonLicensing> _commonLicensingDictionary = new(
        new FunctionDefinedEqualityComparer<(List<string> licenseIds, string optionExpression)>(
            (tuple1, tuple2) => tuple1.licenseIds.SequenceEqual(tuple2.licenseIds) && tuple1.optionExpression == tuple2.optionExpression,
            tuple => tuple.licenseIds.HashCodeOfElements()));

    ////<summary>
    //// Initializes a new instance of the <see cref="CommonLicensingProvider"/> class.
    ////</summary>
    ////<param name="createCommonLicensingFunction">
    //// The function to use to create the <see cref="ICommonLicensing"/> object for components that request it.
    //// When called, accepts four parameters:
    //// - the component name (string),
    //// - the list of allowed license identifiers,
    //// - the option expression,
    //// - a service provider.
    ////</param>
    ////<exception cref="AbLeArgumentNullException">
    //// <para><paramref name="createCommonLicensingFunction"/> is a null reference (<c>Nothing</c> in Visual Basic).</para>
    //// </exception>
    public CommonLicensingProvider([NotNull] Func<string, List<string>, string, IServiceProvider, ICommonLicensing> createCommonLicensingFunction)
    {
        Always.RequiresNotNull(createCommonLicensingFunction, nameof(createCommonLicensingFunction));

        _createCommonLicensingFunction = createCommonLicensingFunction;
    }

    ////<summary>
    //// Gets an instance of <see cref="ICommonLicensing"/> for given component.
    ////</summary>
    [NotNull]
    public ICommonLicensing GetCommonLicensing([NotNull] string componentName, [NotNull] IEnumerable<string> licenseIds, [NotNull] IServiceProvider serviceProvider)
    {
        Always.RequiresNotNull(componentName, nameof(componentName));
        Always.RequiresNotNull(licenseIds, nameof(licenseIds));
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));

        // Passes an empty option expression, so these calls share cache entries with explicit
        // string.Empty calls but never with a non-empty expression.
        return GetCommonLicensing(componentName, licenseIds, string.Empty, serviceProvider);
    }

    ////<summary>
    //// Gets an instance of <see cref="ICommonLicensing"/> for given component.
    ////</summary>
    [NotNull]
    public ICommonLicensing GetCommonLicensing([NotNull] string componentName, [NotNull] IEnumerable<string> licenseIds, [NotNull] string optionExpression, [NotNull] IServiceProvider serviceProvider)
    {
        Always.RequiresNotNull(componentName, nameof(componentName));
        Always.RequiresNotNull(licenseIds, nameof(licenseIds));
        Always.RequiresNotNull(optionExpression, nameof(optionExpression));
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));

        // Enumerates the input once into a list that serves as both the cache key and the factory
        // argument.
        List<string> licenseIdList = licenseIds.ToList();

        ICommonLicensing? commonLicensing;
        // Lookup, creation and insertion happen under one lock, so concurrent callers with equal
        // keys get the same object; if the factory throws, nothing is stored and the next call
        // tries again.
        lock (_commonLicensingDictionary)
        {
            (List<string> licenseIds, string optionExpression) key = (licenseIdList, optionExpression);
            if (!_commonLicensingDictionary.TryGetValue(key, out commonLicensing))
            {
                commonLicensing = CreateCommonLicensing(componentName, licenseIdList, optionExpression, serviceProvider);
                _commonLicensingDictionary.AddNew(key, commonLicensing);
            }
        }
        return commonLicensing;
    }

    [NotNull]
    private ICommonLicensing CreateCommonLicensing([NotNull] string componentName, [NotNull][ItemNotNull] List<string> licenseIds, [NotNull] string optionExpression, [NotNull] IServiceProvider serviceProvider)
    {
        ICommonLicensing commonLicensing = _createCommonLicensingFunction(componentName, licenseIds, optionExpression, serviceProvider);

        // Hook up event listeners
        commonLicensing.LicensesActivated += (_, _) =>
        {
            // License info is read each time the event fires, not when the object is created.
            StringObjectDictionary licenseInfo = commonLicensing.GetLicenseInfo(LicensingContext.Empty);
#pragma warning disable CA2000 // Dispose objects before losing scope
            // A missing serial number is logged as 0, and missing issuer or subject names are
            // logged as empty strings.
            CommonLicensingEventSource.Log.LicensingStarted(
                componentName,
                serialNumber: (uint?) licenseInfo.GetValueOrDefault2(LicensingCommon.MakeLicenseInfoKey("Multipurpose", "SerialNumber")) ?? 0,
                issuerName: (string?) licenseInfo.GetValueOrDefault2(LicensingCommon.MakeLicenseInfoKey("Multipurpose", "IssuerName")) ?? "",
                subjectName: (string?) licenseInfo.GetValueOrDefault2(LicensingCommon.MakeLicenseInfoKey("Multipurpose", "SubjectName")) ?? "");
#pragma warning restore CA2000 // Dispose objects before losing scope
        };
        commonLicensing.LicenseInvalid += (_, args) =>
        {
            Exception exception = args.Exception;
            // The empty-string fallback keeps the message non-null, as LicensingCheckInvalid
            // requires.
            CommonLicensingEventSource.Log.LicensingCheckInvalid(
                componentName,
                message: exception.Message ?? "");
        };
        commonLicensing.LicenseValid += (_, _) =>
        {
            CommonLicensingEventSource.Log.LicensingCheckValid(componentName);
        };
        return commonLicensing;
    }

    // Class Invariant

    [UsedImplicitly]
    [SuppressMessage("Style", "IDE0051:Remove unused private members", Justification = "Only used from debugger.")]
    private void ObjectInvariant()
    {
    }
}
