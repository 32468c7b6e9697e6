using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.InformationResources;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.ComponentModel;

/// <summary>
/// Licensing management services.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ExceptionContractVerification(true)]
[ExceptionContractAnnotation(true)]
public class LicensingManagement
{
    /// <summary>
    /// The constructor is private, so Instance is the only object of this class that can exist.
    /// </summary>
    [ThrowsNothing]
    private LicensingManagement()
    {
    }

    #region Static members

    #region Singleton

    /// <summary>
    /// A singleton instance of the <see cref="LicensingManagement"/> class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    public static readonly LicensingManagement Instance = new();

    #endregion

    /// <summary>
    /// Stream resource handler.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static readonly IInformationResourceHandler<Stream> StreamResourceHandler = CommonStreamResourceHandler.Instance;

    /// <summary>
    /// The set of resources that are managed files.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ElementsNotNull]
    [NotNull]
    private static readonly Dictionary<string, Dictionary<string, ResourceDescriptor>> FileResourceDictionary = new(StringComparer.Create(CultureInfo.InvariantCulture, true));

    /// <summary>
    /// The set of resources that are managed resources.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ElementsNotNull]
    [NotNull]
    private static readonly Dictionary<string, Dictionary<string, ResourceDescriptor>> ManagedResourceDictionary = new(StringComparer.Create(CultureInfo.InvariantCulture, true));

    /// <summary>
    /// A list of resource for specified component. Key is a component name. Value is a dictionary
    /// to the resource descriptors. Key is a license identifier.
    /// </summary>
    /// <param name="componentName"> The name of the component. </param>
    /// <returns> The dictionary, or null of not present. </returns>
    [CanBeNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    public static Dictionary<string, ResourceDescriptor>? FindFiles([NotNull] string componentName)
    {
        // Component names are looked up case-insensitively with the invariant culture, so "Foo"
        // and "FOO" find the same entry.
        Always.RequiresNotNull(componentName, nameof(componentName));

        // The lock only covers the lookup. The inner dictionary that is returned is the live
        // registry entry, so reading it while a registration runs happens outside any lock.
        lock (FileResourceDictionary)
            return FileResourceDictionary.GetValueOrDefault2(componentName);
    }

    /// <summary>
    /// A list of resource for specified component. Key is a component name. Value is a dictionary
    /// to the resource descriptors. Key is a license identifier.
    /// </summary>
    /// <param name="componentName"> The name of the component. </param>
    /// <returns> The dictionary, or null of not present. </returns>
    [CanBeNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    public static Dictionary<string, ResourceDescriptor>? FindManagedResources([NotNull] string componentName)
    {
        Always.RequiresNotNull(componentName, nameof(componentName));

        lock (ManagedResourceDictionary)
            return ManagedResourceDictionary.GetValueOrDefault2(componentName);
    }

    #region Internal static methods

    /// <summary>
    /// Registers resource.
    /// </summary>
    /// <param name="resourceDictionary">
    /// The resource dictionary instance in which to register the resource. Key is a product
    /// name. Value is the dictionary of resource descriptors. Key of the dictionary is the license identifier.
    /// </param>
    /// <param name="componentName"> The name of the component for which the
    /// resource is being registered. </param>
    /// <param name="licenseId"> The license identifier to associate the resource with. </param>
    /// <param name="resourceDescriptor"> The resource descriptor. </param>
    [Throws(typeof(ArgumentException))]
    private static void RegisterResource([ElementsNotNull] [NotNull] Dictionary<string, Dictionary<string, ResourceDescriptor>> resourceDictionary, [NotNull] string componentName, [NotNull] string licenseId, [NotNull] ResourceDescriptor resourceDescriptor)
    {
        // Locking on the dictionary passed in also serializes with FindFiles and
        // FindManagedResources, which lock on the same static instance.
        lock (resourceDictionary)
        {
            // Component specific
            if (!resourceDictionary.TryGetValue(componentName, out var dictionary))
            {
                // License identifiers inside one component are also compared case-insensitively,
                // so "Lic1" and "LIC1" count as duplicates.
                dictionary = new(StringComparer.Create(CultureInfo.InvariantCulture, true));
                // The inner dictionary is added before the duplicate check; if that check throws,
                // the component stays registered, possibly with an empty inner dictionary.
                resourceDictionary.AddNew(componentName, dictionary);
            }

            // Already present?
            if (dictionary.ContainsKey(licenseId))
                throw new ArgumentException($@"Attempt to register duplicate resource for license ""{licenseId}"" of component ""{componentName}"".", "componentName, licenseId").SetErrorId("BriviNex.{FAE3F957}");

            // Add it
            dictionary.AddNew(licenseId, resourceDescriptor);
        }
    }

    /// <summary>
    /// Registers resource, checking the resource exists first.
    /// </summary>
    /// <param name="resourceDictionary">
    /// The resource dictionary instance in which to register the resource. key is a product
    /// name. Value is the dictionary of resource descriptors. Key of the dictionary is the license identifier.
    /// </param>
    /// <param name="componentName"> The name of the component for which the
    /// resource is being registered. </param>
    /// <param name="licenseId"> The license identifier to associate the resource with. </param>
    /// <param name="resourceDescriptor"> The resource descriptor. </param>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(CustomException))]
    private static void RegisterResourceWithExistenceCheck([ElementsNotNull] [NotNull] Dictionary<string, Dictionary<string, ResourceDescriptor>> resourceDictionary, [NotNull] string componentName, [NotNull] string licenseId, [NotNull] ResourceDescriptor resourceDescriptor)
    {
        // The checks run in this order: a URL must be present, then a handler must be able to
        // handle it, then the resource must exist. Each failure throws a different
        // CustomException.
        var uri = resourceDescriptor.Url;
        if (uri == null)
            throw new CustomException("Licensing management: Cannot register a resource, there is no URL in the resource descriptor.").SetErrorId("BriviNex.{391EA7BF}");

        // Is there a handler?
        if (!StreamResourceHandler.CanHandle(uri))
            throw new CustomException($@"Licensing management: The resource handle cannot handle URI ""{uri}"".").SetErrorId("BriviNex.{812B4FB2}");

        // Does the resource exist?
        var resourceExistsResult = StreamResourceHandler.ResourceExists(uri);
        // A failed lookup is kept apart from a resource that is simply missing, and the lookup's
        // own exception is passed on as the inner exception.
        if (!resourceExistsResult.Succeeded)
            throw new CustomException($@"Licensing management encountered an error registering resource: ""{resourceDescriptor}"".", resourceExistsResult.Exception).SetErrorId("BriviNex.{87794E4F}");

        // Registration is reached only after the resource is confirmed to exist; nothing is added
        // to the dictionary before this point.
        if (!resourceExistsResult.Value)
            throw new CustomException($@"Licensing management cannot register a resource. The resource does not exist: ""{resourceDescriptor}"".").SetErrorId("BriviNex.{C453344F}");

        // The existence check happens outside the dictionary lock, so the resource may change
        // between the check and the registration.
        RegisterResource(resourceDictionary, componentName, licenseId, resourceDescriptor);
    }

    #endregion Internal static methods

    #endregion Static members

    #region Public instance methods

    /// <summary>
    /// Registers a file for this process.
    /// </summary>
    /// <param name="componentName"> The name of the component for which the
    /// resource is being registered. </param>
    /// <param name="licenseId"> The license identifier to associate the resource with. </param>
    /// <param name="filePath"> The path of the file. </param>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UriFormatException))]
    public void RegisterFile([NotNull] string componentName, [NotNull] string licenseId, [NotNull] string filePath)
    {
        Always.RequiresNotNull(componentName, nameof(componentName));
        Always.RequiresNotNull(licenseId, nameof(licenseId));
        Always.RequiresNotNull(filePath, nameof(filePath));

        // This path does no existence check, so a file that does not exist is still registered.
        RegisterResource(FileResourceDictionary, componentName, licenseId, new ResourceDescriptor(UriUtilities.MakeFileUri(filePath)));
    }

    /// <summary>
    /// Registers a file resource for this process, checking the resource exists first.
    /// </summary>
    /// <param name="componentName"> The name of the component for which the
    /// resource is being registered. </param>
    /// <param name="licenseId"> The license identifier to associate the resource with. </param>
    /// <param name="filePath"> The path of the file. </param>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(UriFormatException))]
    [Throws(typeof(CustomException))]
    public void RegisterFileWithExistenceCheck([NotNull] string componentName, [NotNull] string licenseId, [NotNull] string filePath)
    {
        Always.RequiresNotNull(componentName, nameof(componentName));
        Always.RequiresNotNull(licenseId, nameof(licenseId));
        Always.RequiresNotNull(filePath, nameof(filePath));

        // Files are kept in FileResourceDictionary and managed resources in
        // ManagedResourceDictionary, so the same component and license ID can be registered once
        // in each.
        RegisterResourceWithExistenceCheck(FileResourceDictionary, componentName, licenseId, new ResourceDescriptor(UriUtilities.MakeFileUri(filePath)));
    }

    /// <summary>
    /// Registers a managed resource for this process.
    /// </summary>
    /// <param name="componentName"> The name of the component for which the
    /// resource is being registered. </param>
    /// <param name="licenseId"> The license identifier to associate the resource with. </param>
    /// <param name="assembly"> The assembly that projects the resource. </param>
    /// <param name="resourceNameOrPattern"> The resource name or name pattern within the
    /// project file. If the value contains the wildcard character, this value will be used as a
    /// pattern. The character that contains the wildcard pattern is '*'. Examples:
    /// "BaseLib.resources" - exact name, "BaseLib.*.resources" - any resource in the representative resource
    /// set, "*.resources" - all representative resource sets. </param>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public void RegisterManagedResource([NotNull] string componentName, [NotNull] string licenseId, [NotNull] Assembly assembly, [NotNull] string resourceNameOrPattern)
    {
        Always.RequiresNotNull(componentName, nameof(componentName));
        Always.RequiresNotNull(licenseId, nameof(licenseId));
        Always.RequiresNotNull(assembly, nameof(assembly));
        Always.RequiresNotNull(resourceNameOrPattern, nameof(resourceNameOrPattern));

        // A name containing '*' is registered as a pattern URI, and no check is made that any
        // resource matches it.
        RegisterResource(ManagedResourceDictionary, componentName, licenseId, new ResourceDescriptor(assembly.MakeNetResourceUri(resourceNameOrPattern)));
    }

    /// <summary>
    /// Registers a managed resource for this process.
    /// </summary>
    /// <param name="componentName"> The name of the component for which the
    /// resource is being registered. </param>
    /// <param name="licenseId"> The license identifier to associate the resource with. </param>
    /// <param name="assembly"> The assembly that projects the resource. </param>
    /// <param name="resourceNameOrPattern"> The resource name or name pattern within the
    /// project file. If the value contains the wildcard character, this value will be used as a
    /// pattern. The character that contains the wildcard pattern is '*'. Examples:
    /// "BaseLib.resources" - exact name, "BaseLib.*.resources" - any resource in the representative resource
    /// set, "*.resources" - all representative resource sets. </param>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(CustomException))]
    public void RegisterManagedResourceWithExistenceCheck([NotNull] string componentName, [NotNull] string licenseId, [NotNull] Assembly assembly, [NotNull] string resourceNameOrPattern)
    {
        Always.RequiresNotNull(componentName, nameof(componentName));
        Always.RequiresNotNull(licenseId, nameof(licenseId));
        Always.RequiresNotNull(assembly, nameof(assembly));
        Always.RequiresNotNull(resourceNameOrPattern, nameof(resourceNameOrPattern));

        // Whether a resource with a wildcard pattern counts as existing is decided by the stream
        // resource handler.
        RegisterResourceWithExistenceCheck(ManagedResourceDictionary, componentName, licenseId, new ResourceDescriptor(assembly.MakeNetResourceUri(resourceNameOrPattern)));
    }

    #endregion Public instance methods
}
