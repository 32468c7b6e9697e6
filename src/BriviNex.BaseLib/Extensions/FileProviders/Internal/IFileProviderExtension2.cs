using System;
using System.IO;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders.Implementation;
using BriviNex.BaseLib.Extensions.FileProviders.IsolatedStorage;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Extensions.FileProviders.Internal;

/// <summary>
/// Extension methods for the <b>IFileProvider</b> family of types.
/// </summary>
[ComVisible(false)]
public static class IFileProviderExtension2
{
    #region Type-Related

    /// <summary>
    /// Returns string representation of this instance.
    /// </summary>
    /// <param name="fileProvider">The file provider.</param>
    /// <returns>String representation.</returns>
    [NotNull]
    public static string ToStringBetter([NotNull] this IFileProvider fileProvider)
    {
        Always.RequiresNotNull(fileProvider, nameof(fileProvider));

        // Get the current provider type ("dynamic type")
        Type type = fileProvider.GetType();
        // A null ToString result becomes empty, so the comparison works and the method never
        // returns null.
        string toString = fileProvider.ToString() ?? "";
        // ToString returning exactly the full type name means it was not overridden; any other
        // text is treated as a deliberate description and passed through.
        if (toString != type.FullName)
        {
            // No special case - go back to the original implementation - use result of ToString if provided so
            return toString;
        }

        string typeName = type.Name;
        switch (fileProvider)
        {
            case PhysicalFileProvider physicalFileProvider:
                // For example, a root of /srv/data gives: PhysicalFileProvider "/srv/data".
                return $"{typeName} \"{physicalFileProvider.Root}\"";
        }

        // Other types get no extra detail and fall back to the full type name.
        return toString;
    }


    #endregion // Type-Related

    #region Conversions

    /// <summary>
    /// Casts the specified file provider to either <see cref="IWritableFileProvider"/>
    /// or some other <see cref="IFileProvider"/> instance which implements <see cref="IWritableFileProvider"/> interface,
    /// or null.
    /// </summary>
    /// <param name="fileProvider">The file provider.</param>
    /// <returns>Either a valid <see cref="IWritableFileProvider"/> instance, or null.</returns>
    [CanBeNull]
    public static IWritableFileProvider ToWritable([NotNull] this IFileProvider fileProvider)
    {
        Always.RequiresNotNull(fileProvider, nameof(fileProvider));

        // Does it already implement the IWritableFileProvider interface?
        if (fileProvider is IWritableFileProvider writableFileProvider1)
        {
            // Returned as-is, with no wrapper, so the caller gets the same instance.
            return writableFileProvider1;
        }

        switch (fileProvider)
        {
            // Failing
            case FailingFileProvider2 failingFileProvider:
                return new FailingWritableFileProvider(failingFileProvider);

            // Isolated Storage
            case IsolatedStorageFileProvider isolatedStorageFileProvider:
                return new IsolatedStorageWritableFileProvider(isolatedStorageFileProvider);

            // On-Demand
            case OnDemandFileProvider2 onDemandFileProvider:
                return new OnDemandWritableFileProvider(onDemandFileProvider);

            // Physical
            case PhysicalFileProvider physicalFileProvider:
                return new PhysicalWritableFileProvider(physicalFileProvider);

            case PhysicalFileProvider2 physicalFileProvider2:
                return new PhysicalWritableFileProvider(physicalFileProvider2);
        }

        // Null means no writable form is known. ToWritableOrFailing turns this into a failing
        // provider instead.
        return null;
    }


    /// <summary>
    /// Converts the file provider to <see cref="IWritableFileProvider"/> interface, or returns an instance
    /// that will throw exception on all methods.
    /// </summary>
    /// <param name="fileProvider">The file provider.</param>
    /// <returns>Either a valid <see cref="IWritableFileProvider"/> instance or a failing instance.</returns>
    [NotNull]
    public static IWritableFileProvider ToWritableOrFailing([NotNull] this IFileProvider fileProvider)
    {
        Always.RequiresNotNull(fileProvider, nameof(fileProvider));

        // The exception is built by a factory, so the message is formatted only when the failing
        // provider is used. It names the source through its own ToString, not ToStringBetter.
        return fileProvider.ToWritable() ?? new FailingWritableFileProvider(new Func<Exception>(() =>
            new IOException($"Could not derive writable file provider from \"{fileProvider}\".").SetErrorId("BriviNex.{BA54345B}")));
    }


    #endregion // Conversions
}
