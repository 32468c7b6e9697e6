/*
 * Loads a TValue by turning bytes, a file, a managed resource, a resource descriptor or a URI into
 * a stream, then passing that stream to the single parsing function given at construction. Every
 * source ends in FromStream, which returns that function's result unchanged. FromResource chooses
 * between FromFile and FromUri. FromUri first asks the resource handler whether it accepts the
 * URI, then fetches the stream from it. Invalid paths, failed opens, missing resources and
 * rejected URIs come back as failed ValueResults, and null arguments go to the Always guard calls.
 * The explicit _StreamLoader members let non-generic callers reach the same paths with
 * object-typed arguments.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.InformationResources;
using BriviNex.BaseLib.IO.ComTypes;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.IO
{
    /// <summary>
    /// Uses a stream to load a value from various sources.
    /// </summary>
    [ComVisible(false), CLSCompliant(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Uses a stream to load a value from various sources.")]
    [DisplayName("Stream Loader")]
    [Designable(true)]
    [Guid("6F8F64C0-09BF-47CB-BFD8-D757EF49AA5F")]
    public class StreamLoader<TValue> : _StreamLoader
    {
        /// <summary>
        /// Parsing function that every load path ends in.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Func<Stream, ValueResult<TValue>> _fromStreamFunction;

        /// <summary>
        /// Used only by FromUri, both to check the URI and to open its stream.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IInformationResourceHandler<Stream> _streamResourceHandler;

        /// <summary>
        /// Uses CommonStreamResourceHandler.Instance as the URI handler.
        /// </summary>
        public StreamLoader([NotNull] Func<Stream, ValueResult<TValue>> fromStreamFunction)
            : this(Always.PassThroughNonNull(fromStreamFunction, nameof(fromStreamFunction)), CommonStreamResourceHandler.Instance)
        { }

        /// <summary>
        /// Both arguments are required and kept for the loader's lifetime.
        /// </summary>
        public StreamLoader([NotNull] Func<Stream, ValueResult<TValue>> fromStreamFunction, [NotNull] IInformationResourceHandler<Stream> streamResourceHandler)
        {
            Always.RequiresNotNull(fromStreamFunction, nameof(fromStreamFunction));
            Always.RequiresNotNull(streamResourceHandler, nameof(streamResourceHandler));

            _fromStreamFunction = fromStreamFunction;
            _streamResourceHandler = streamResourceHandler;
        }

        [Description("Loads a value from an array of bytes.")]
        [NotNull]
        public ValueResult<TValue> FromBytes([NotNull] byte[] bytes)
        {
            Always.RequiresNotNull(bytes, nameof(bytes));

            // The read-only MemoryStream wraps the caller's array and is disposed once FromStream
            // returns. The parsing function must therefore read everything it needs before it
            // returns.
            using (var stream = new MemoryStream(bytes, false))
            {
                return FromStream(stream);
            }
        }

        [Description("Loads a value from a file.")]
        [NotNull]
        public ValueResult<TValue> FromFile([NotNull] string filePathAndName)
        {
            // A path that fails the validity check returns a failure before any open is attempted.
            // The file is then opened for read with FileShare.Read.
            Always.RequiresNotNull(filePathAndName, nameof(filePathAndName));

            // Path must be valid
            if (!PathUtilities.IsValidPath(filePathAndName))
                return ValueResult.Failure<TValue>(new CustomException(
                    $"Stream loader cannot load from a file with an invalid path: \"{filePathAndName}\".")
                    .SetErrorId("BriviNex.{D0C5C25A}"));

            // Try creating stream
            Exception exception = FileStreamUtilities.TryNew(filePathAndName, FileMode.Open, FileAccess.Read, FileShare.Read, out var stream);
            // The opened FileStream is not disposed here, so closing it is left to the parsing
            // function or to whatever it returns.
            if (exception != null)
                return ValueResult.Failure<TValue>(exception);

            // Let the method do it
            return FromStream(stream);
        }

        [Description("Loads a value from a managed resource.")]
        [NotNull]
        public ValueResult<TValue> FromManagedResource([NotNull] Uri uri)
        {
            Always.RequiresNotNull(uri, nameof(uri));

            // Try getting the stream
            Exception exception = StreamUtilities.TryGetFromManagedResource(uri, false, out var stream);
            // A thrown lookup error and a lookup that found nothing are reported separately. The
            // second case gets its own error id.
            if (exception != null)
                return ValueResult.Failure<TValue>(exception);

            if (stream == null)
                return ValueResult.Failure<TValue>(new CustomException(
                    $"Could not find managed resource \"{uri}\" for loading \"{typeof(TValue)}\" from stream.")
                    .SetErrorId("BriviNex.{B6B1C38C}"));

            // Let the method do it
            return FromStream(stream);
        }

        [Description("Loads a value from a resource, given a resource descriptor.")]
        [NotNull]
        public ValueResult<TValue> FromResource([NotNull] ResourceDescriptor resourceDescriptor)
        {
            Always.RequiresNotNull(resourceDescriptor, nameof(resourceDescriptor));

            // A descriptor with no Url is treated as a file path taken from UrlString, and is
            // loaded through FromFile instead of the handler.
            Uri uri = resourceDescriptor.Url;
            if (uri == null)
                return FromFile(resourceDescriptor.UrlString);

            return FromUri(uri);
        }

        [Description("Loads a value from a stream.")]
        [NotNull]
        public ValueResult<TValue> FromStream([NotNull] Stream stream)
        {
            Always.RequiresNotNull(stream, nameof(stream));

            // Invoke the stream loading function
            return _fromStreamFunction(stream);
        }

        [Description("Loads a value from a URI.")]
        [NotNull]
        public ValueResult<TValue> FromUri([NotNull] Uri uri)
        {
            // Schemes the handler rejects fail without calling GetResource.
            Always.RequiresNotNull(uri, nameof(uri));

            // Check whether we can handle the specified URI
            if (!_streamResourceHandler.CanHandle(uri))
                return ValueResult.Failure<TValue>(new CustomException(
                    $"Unrecognized scheme in \"{uri}\" for loading \"{typeof(TValue)}\" from stream.")
                    .SetErrorId("BriviNex.{B2E0E706}"));

            // Get the resource stream
            ValueResult<Stream> streamResult = _streamResourceHandler.GetResource(uri);
            // FromFailed re-types the stream failure as a TValue failure and keeps its error.
            if (!streamResult.Succeeded)
                return ValueResult.FromFailed<TValue>(streamResult);

            // Get the actual stream
            Stream stream = streamResult.Value;

            // Let the method do it
            return FromStream(stream);
        }

        #region Explicit implementation of non-generic interface

        /// <summary>
        /// Hidden from the debugger and reuses ToString for the non-generic display text.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _StreamLoader.DisplayString => ToString();

        [Description("Loads a value from an array of bytes.")]
        ValueResult _StreamLoader.FromBytes(object bytes)
        {
            // The argument must be an object[] whose elements are each passed to Convert.ToByte.
            // For example, new object[] { 1, 255 } becomes bytes {1, 255}, while an element of 256
            // throws OverflowException. A byte[] argument fails the object[] cast.
            return FromBytes(((object[])Always.PassThroughNonNull(bytes, nameof(bytes))).Select(Convert.ToByte).ToArray());
        }

        [Description("Loads a value from a file.")]
        ValueResult _StreamLoader.FromFile(string filePathAndName)
        {
            // Mapping null to an empty string sends a null path to FromFile's path check rather
            // than to its null guard.
            return FromFile(filePathAndName ?? "");
        }

        [Description("Loads a value from a resource, given a resource descriptor.")]
        ValueResult _StreamLoader.FromResource(object resourceDescriptor)
        {
            // A non-null argument of any other type throws InvalidCastException at the cast.
            return FromResource((ResourceDescriptor)Always.PassThroughNonNull(resourceDescriptor, nameof(resourceDescriptor)));
        }

        [Description("Loads a value from a stream.")]
        ValueResult _StreamLoader.FromStream(object stream)
        {
            // The cast requires a Stream; anything else throws InvalidCastException.
            return FromStream((Stream)Always.PassThroughNonNull(stream, nameof(stream)));
        }

        /// <summary>
        /// Returns the runtime type, including the closed TValue, to non-generic callers.
        /// </summary>
        Type _StreamLoader.GetType() => GetType();

        #endregion
    }
}
