using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Utilities;
using BriviNex.DotProlog.Code;
using BriviNex.DotProlog.Errors;
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.InputOutput;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Loading
{
    /// <summary>
    ///   Provides extension methods for <see cref="ILoader"/>.
    /// </summary>
    public static class ILoaderExtension
    {
        /// <summary>
        ///   (Parse and load the given database.)
        /// </summary>
        /// <param name="loader">
        ///   The loader
        /// </param>
        /// <param name="loadFunction">
        ///   The function that loads the database using a stream loader.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(PrologException))]
        public static void Consult([NotNull] this ILoader loader,
            [NotNull] Func<StreamLoader<IDatabase>, ValueResult<IDatabase>> loadFunction)
        {
            Always.RequiresNotNull(loader, nameof(loader));
            Always.RequiresNotNull(loadFunction, nameof(loadFunction));

            var exception = loader.TryConsult(loadFunction);
            if (exception != null)
            {
                // A PrologException from the load is rethrown as is, keeping its error term; any
                // other exception is wrapped as a system error so callers only ever see
                // PrologException.
                throw exception as PrologException ??
                      new PrologException("Error consulting through a stream loader.", exception,
                          ErrorTerms.SystemError)
                          .SetErrorId("BriviNex.{DC545495}");
            }
        }

        /// <summary>
        ///   (Parse and load the given database.)
        /// </summary>
        /// <param name="loader">
        ///   The loader
        /// </param>
        /// <param name="loadFunction">
        ///   The function that loads the database using a stream loader.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [CanBeNull]
        public static Exception TryConsult([NotNull] this ILoader loader,
            [NotNull] Func<StreamLoader<IDatabase>, ValueResult<IDatabase>> loadFunction)
        {
            Always.RequiresNotNull(loader, nameof(loader));
            Always.RequiresNotNull(loadFunction, nameof(loadFunction));

            // The callback adapts the raw stream handed in by the stream loader into a read-mode
            // text stream, so parsing goes through the normal consult path.
            var streamLoader = new StreamLoader<IDatabase>(stream =>
            {
                IStream dotPrologStream = TextStream.Create(InputOutputMode.Read, stream);
                // Failures surface as a returned exception rather than a throw, so the stream
                // loader receives a failed result instead of an exception escaping the callback.
                var exception1 = loader.TryConsult(dotPrologStream);
                return exception1 == null
                    ? ValueResult.Success(loader.Database)
                    : ValueResult.Failure<IDatabase>(exception1);
            });

            // Only the failure is passed on; a successful result yields null.
            return loadFunction(streamLoader).Exception;
        }

        /// <summary>
        ///   (Parse and load the given database.)
        /// </summary>
        /// <param name="loader">
        ///   The loader
        /// </param>
        /// <param name="stream">
        ///   The stream.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [CanBeNull]
        public static PrologException TryConsult([NotNull] this ILoader loader, [NotNull] IStream stream)
        {
            Always.RequiresNotNull(loader, nameof(loader));
            Always.RequiresNotNull(stream, nameof(stream));

            // Only PrologException is turned into a return value; any other exception thrown while
            // consulting still propagates to the caller.
            try
            {
                loader.Consult(stream);
                return null;
            }
            catch (PrologException exception)
            {
                return exception;
            }
        }

        /// <summary>
        ///   (An experimental library support.)
        /// </summary>
        /// <param name="loader">
        ///   The loader
        /// </param>
        /// <param name="libraryName">
        ///   The name of the library.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [CanBeNull]
        public static Exception TryConsultLibrary([NotNull] this ILoader loader,
            [NotNull] string libraryName)
        {
            Always.RequiresNotNull(loader, nameof(loader));
            Always.RequiresNotNull(libraryName, nameof(libraryName));

            // The resource name is built as the Libraries namespace plus the library name plus
            // ".pl", looked up in the assembly that defines Term; an empty assembly name is used
            // if FullName is null.
            var uri = UriUtilities.MakeNetResourceUri(typeof(Term).Assembly.FullName ?? "",
                typeof(Libraries.NamespaceDoc).Namespace + "." + libraryName + ".pl");
            return loader.TryConsultManagedResource(uri);
        }

        /// <summary>
        ///   (An experimental library support.)
        /// </summary>
        /// <param name="loader">
        ///   The loader
        /// </param>
        /// <param name="uri">
        ///   The URI of managed resource.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [CanBeNull]
        public static Exception TryConsultManagedResource([NotNull] this ILoader loader,
            [NotNull] Uri uri)
        {
            Always.RequiresNotNull(loader, nameof(loader));
            Always.RequiresNotNull(uri, nameof(uri));

            return loader.TryConsult(streamLoader => streamLoader.FromManagedResource(uri));
        }
    }
}
