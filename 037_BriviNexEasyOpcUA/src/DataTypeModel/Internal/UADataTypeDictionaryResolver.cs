using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.SwissKnife;
using BriviNex.BaseLib.Threading;
using BriviNex.EasyOpc.UA.DataTypeModel.Extensions;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Internal
{
    /// <summary>
    /// Data type dictionary resolver.
    /// </summary>
    /// <typeparam name="TDataTypeDictionaryEntry">
    /// Type of data type dictionary entry.
    /// </typeparam>
    internal abstract class UADataTypeDictionaryResolver<TDataTypeDictionaryEntry>
    {
        /// <summary>
        /// Obtains data type dictionary entry.
        /// </summary>
        /// <param name="dictionaryByteArray">
        /// Dictionary byte array.
        /// </param>
        /// <param name="dataTypeDictionaryId">
        /// Data type ID of the dictionary entry to obtain.
        /// </param>
        /// <returns>
        /// Data type dictionary entry.
        /// </returns>
        [NotNull]
        public abstract ValueResult<TDataTypeDictionaryEntry> MakeDataTypeDictionaryEntryResult(
            [CanBeNull] byte[] dictionaryByteArray,
            [NotNull] UAModelNodeDescriptor dataTypeDictionaryId);

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dataTypeModelProvider">
        /// Data type model provider to use.
        /// </param>
        protected UADataTypeDictionaryResolver([CanBeNull] IUADataTypeModelProvider dataTypeModelProvider)
        {
            // A null provider puts the resolver in detached mode: resource and file dictionaries
            // still load, but any dictionary that names a server node fails with -2042.
            this._dataTypeModelProvider = dataTypeModelProvider;
        }

        /// <summary>
        /// Reads data type dictionary entry into the specified type dictionary entry result.
        /// </summary>
        /// <param name="dataTypeDictionaryId">
        /// Data type ID of the dictionary entry to read.
        /// </param>
        /// <returns>
        /// Data type dictionary entry.
        /// </returns>
        [NotNull]
        public ValueResult<TDataTypeDictionaryEntry> RetrieveDataTypeDictionaryEntryResult(
            [NotNull] UAModelNodeDescriptor dataTypeDictionaryId)
        {
            // Try to obtain the dictionary
            ValueResult<byte[]> dictionaryByteArrayResult = this.RetrieveTypeDictionaryByteArrayResult(
                dataTypeDictionaryId);

            // Check failure from the server
            if(!dictionaryByteArrayResult.Succeeded)
                return ValueResult.FromFailed<TDataTypeDictionaryEntry>(dictionaryByteArrayResult);

            // Succeeded, grab the value
            byte[] dictionaryByteArray = dictionaryByteArrayResult.Value;

            // Process the data
            ValueResult<TDataTypeDictionaryEntry> result = this.MakeDataTypeDictionaryEntryResult(
                dictionaryByteArray, dataTypeDictionaryId);

            // The byte array passed on may be empty; how empty or malformed XML is handled is up
            // to the subclass.
            return result;
        }

        /// <summary>
        /// Returns a text representing the instance.
        /// </summary>
        /// <returns>
        /// Text representing the instance.
        /// </returns>
        public override string ToString()
        {
            // The text appears in every failure message, so it shows whether a failure happened in
            // attached or detached mode.
            if(this._dataTypeModelProvider != null)
                return "attached";
            return "detached";
        }

        /// <summary>
        /// Tries to retrieve the type dictionary stream, i.e. the representation of the dictionary in XML, as a byte array,
        /// from one of the specified sources.
        /// </summary>
        /// <param name="dataTypeDictionaryId">
        /// Data type ID of the dictionary entry to obtain.
        /// </param>
        /// <returns>
        /// Value result with a type dictionary stream as byte array.
        /// </returns>
        /// <remarks>
        /// <para>
        /// If the node descriptor part of data type dictionary ID is null (<c>NodeDescriptor.IsNull</c>),
        /// the type dictionary stream is read from a resource descriptor based on the endpoint descriptor
        /// (<c>DataTypeDictionaryId.EndpointDescriptor</c>) part of <paramref name="dataTypeDictionaryId" />.
        /// That can point to a managed resource or a file path, determined by scheme
        /// recognized as by <see cref="ResourceDescriptor.ResourceKind"/>.
        /// </para>
        /// <para>
        /// If the node descriptor is not null, the type dictionary is read from the actual server, using the
        /// attached data type model provider.
        /// </para>
        /// </remarks>
        [NotNull]
        private ValueResult<byte[]> RetrieveTypeDictionaryByteArrayResult(
            [NotNull] UAModelNodeDescriptor dataTypeDictionaryId)
        {
            // Check the node descriptor's nullness.
            if(dataTypeDictionaryId.NodeDescriptor.IsNull)
                return this.RetrieveTypeDictionaryByteArrayResultFromResource(dataTypeDictionaryId.EndpointDescriptor);

            // Reached only when the node descriptor is not null, so a dictionary ID that has both
            // a node and an endpoint is always read from the server and its endpoint is ignored.
            return this.RetrieveTypeDictionaryStreamByteArrayFromServer(dataTypeDictionaryId);
        }

        /// <summary>
        /// Tries to retrieve the type dictionary stream, i.e. the representation of the dictionary in XML, as a byte array,
        /// from one of the specified sources, based on a resource descriptor.
        /// </summary>
        /// <param name="resourceDescriptor">
        /// Resource descriptor that points to the XML data.
        /// </param>
        /// <returns>
        /// Value result with a type dictionary stream as byte array.
        /// </returns>
        [NotNull]
        private ValueResult<byte[]> RetrieveTypeDictionaryByteArrayResultFromResource(
            [NotNull] ResourceDescriptor resourceDescriptor)
        {
            // Create a stream from the resource.
            ValueResult<Stream> streamResult = this.RetrieveTypeDictionaryStreamResultFromResource(resourceDescriptor);
            // Failures from the resource lookup keep their own code (-2043 to -2046) and are
            // passed through unchanged.
            if(!streamResult.Succeeded)
                return ValueResult.FromFailed<byte[]>(streamResult);
            Stream stream = streamResult.Value;
            // Both the input stream and the MemoryStream are released by these using blocks.
            using (stream)
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // TryCopyTo reports a copy failure as a returned exception rather than throwing,
                // so this method can wrap it in a result with code -2041 instead of propagating
                // it.
                Exception exception = stream.TryCopyTo(memoryStream);
                if(exception != null)
                    return ValueResult.Failure<byte[]>(
                        new CustomException(
                            string.Format(CultureInfo.CurrentCulture,
                            "The data type dictionary resolver \"{0}\" encountered an error copying the data type dictionary data for resource \"{1}\".",
                            this, resourceDescriptor),
                            exception), -2041);

                // ToArray returns a copy sized to the written length, so the array stays valid
                // after the memory stream is disposed; an empty resource gives an empty array, not
                // a failure.
                return ValueResult.Success(memoryStream.ToArray());
            }
        }

        /// <summary>
        /// Tries to retrieve the type dictionary stream, i.e. the representation of the dictionary in XML, as a byte array,
        /// from one of the specified sources, based on a data type ID, by reading from the attached data type model provider.
        /// </summary>
        /// <param name="dataTypeDictionaryId">
        /// Data type ID of the dictionary entry to obtain.
        /// </param>
        /// <returns>
        /// Value result with a type dictionary stream as byte array.
        /// </returns>
        [NotNull]
        private ValueResult<byte[]> RetrieveTypeDictionaryStreamByteArrayFromServer(
            [NotNull] UAModelNodeDescriptor dataTypeDictionaryId)
        {
            // Read the value.
            if(this._dataTypeModelProvider == null)
            {
                // Each failure path in this class has its own negative code, -2041 to -2046, so
                // callers can tell where a load failed.
                return ValueResult.Failure<byte[]>(
                    new CustomException(string.Format(CultureInfo.CurrentCulture,
                    "The data type dictionary resolver \"{0}\" could not retrieve the type dictionary \"{1}\", because it operates in detached mode.",
                    this, dataTypeDictionaryId)),
                    -2042);
            }

            // Return the result
            return this._dataTypeModelProvider.GetDataTypeDictionaryFromDataTypeDictionaryId(dataTypeDictionaryId);
        }

        /// <summary>
        /// Tries to obtain a stream from the specified resource.
        /// </summary>
        /// <param name="resourceDescriptor">
        /// Resource descriptor that points to the XML data.
        /// </param>
        /// <returns>
        /// Value result with a stream.
        /// </returns>
        [NotNull]
        private ValueResult<Stream> RetrieveTypeDictionaryStreamResultFromResource(
            [NotNull] ResourceDescriptor resourceDescriptor)
        {
            // A descriptor with no URI, or with a URI that is neither a managed resource nor a
            // file or UNC path, falls through to the -2046 failure.
            Uri uri = resourceDescriptor.Uri;
            if(uri != null)
            {
                // Check the kind of URI.
                if(uri.IsManagedResource())
                {
                    // The lookup can succeed and still yield no stream; a missing resource is
                    // therefore checked separately below and reported as -2044, not -2043.
                    Exception mruException = StreamUtilities.TryGetFromManagedResource(uri, false, out Stream memoryStream);
                    if(mruException != null)
                    {
                        return ValueResult.Failure<Stream>(
                            new CustomException(string.Format(CultureInfo.CurrentCulture,
                                "The data type dictionary resolver \"{0}\" could " +
                                "not load the type dictionary from managed resource \"{1}\".",
                                this, resourceDescriptor),
                            mruException), -2043);
                    }
                    // A null stream here means the resource was not found, as opposed to an error
                    // while loading it.
                    if(memoryStream == null)
                    {
                        return ValueResult.Failure<Stream>(
                            new CustomException(string.Format(CultureInfo.CurrentCulture,
                            "The data type dictionary resolver \"{0}\" could not find the managed resource \"{1}\" of the type dictionary.",
                                this, resourceDescriptor)),
                            -2044);
                    }
                    return ValueResult.Success<Stream>(memoryStream);
                }

                // Check file name
                if(uri.IsFile || uri.IsUnc)
                {
                    // LocalPath turns a file or UNC URI into a path the file system accepts, with
                    // escaped characters decoded.
                    string fullPath = uri.LocalPath;

                    // Open the file.
                    Exception fileException = FileStreamUtilities.TryNew(fullPath, FileMode.Open,
                        FileAccess.Read, FileShare.Read, out FileStream fileStream);
                    // Open mode fails if the file does not exist, and read sharing lets other
                    // readers keep the file open at the same time.
                    if(fileException != null)
                    {
                        return ValueResult.Failure<Stream>(
                            new CustomException(string.Format(CultureInfo.CurrentCulture,
                            "The data type dictionary resolver \"{0}\" could not load " +
                            "the type dictionary from file path \"{1}\".",
                            this, fullPath),
                            fileException), -2045);
                    }
                    return ValueResult.Success((Stream)fileStream);
                }
            }

            // Report different URI scheme
            return ValueResult.Failure<Stream>(
                new CustomException(string.Format(CultureInfo.CurrentCulture,
                "The data type dictionary resolver \"{0}\" does not recognize the data type dictionary resource scheme in \"{1}\".",
                this, resourceDescriptor)), -2046);
        }

        /// <summary>
        /// Set once in the constructor; null means detached mode.
        /// </summary>
        [CanBeNull]
        private readonly IUADataTypeModelProvider _dataTypeModelProvider;
    }
}
