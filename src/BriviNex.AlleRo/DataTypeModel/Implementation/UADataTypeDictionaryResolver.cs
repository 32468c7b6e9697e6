using System.Globalization;
using System.IO;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.InformationResources;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.DataTypeModel.Extensions;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Implementation;

/// <summary>
/// A base class for objects that read and parse data type dictionaries.
/// </summary>
/// <typeparam name="TDataTypeDictionaryEntry">
/// The type of the data type dictionary entries that the descendant parsers produce.
/// </typeparam>
internal abstract class UADataTypeDictionaryResolver<TDataTypeDictionaryEntry>
{
    #region Private Fields

    /// <summary>
    /// Null puts the resolver in detached mode: dictionaries can then come only from resources, and
    /// server lookups fail with error 12052.
    /// </summary>
    [CanBeNull]
    private readonly IUADataTypeDictionaryProvider _dataTypeDictionaryProvider;

    #endregion

    #region MakeDataTypeDictionaryEntryResult

    /// <summary>
    /// Makes a data type dictionary entry.
    /// </summary>
    /// <param name="dictionaryByteArray">A data type dictionary byte array.</param>
    /// <param name="dataTypeDictionaryId">The data type dictionary identifier.</param>
    /// <returns>
    /// An operation result that indicates success or failure of the operation; when successful, it also contains
    /// the data type dictionary entry.
    /// </returns>
    /// <remarks>
    /// Passing <c>null</c> for <paramref name="dictionaryByteArray"/> does not necessarily need to return failure.
    /// </remarks>
    [NotNull]
    public abstract ValueResult<TDataTypeDictionaryEntry> MakeDataTypeDictionaryEntryResult(
        [CanBeNull] byte[] dictionaryByteArray,
        [NotNull] UAModelNodeDescriptor dataTypeDictionaryId);

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="dataTypeDictionaryProvider">The data type dictionary provider.</param>
    protected UADataTypeDictionaryResolver([CanBeNull] IUADataTypeDictionaryProvider dataTypeDictionaryProvider)
    {
        _dataTypeDictionaryProvider = dataTypeDictionaryProvider;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Retrieves the specified data type dictionary entry.
    /// </summary>
    /// <param name="dataTypeDictionaryId">The data type dictionary identifier.</param>
    /// <returns>
    /// An operation result that indicates success or failure of the operation; when successful, it also contains
    /// the data type dictionary entry.
    /// </returns>
    [NotNull]
    public ValueResult<TDataTypeDictionaryEntry> RetrieveDataTypeDictionaryEntryResult(
        [NotNull] UAModelNodeDescriptor dataTypeDictionaryId)
    {
        // A failed retrieval is passed on as a failure before any parsing, so the derived parser
        // never sees a byte array from a failed lookup.
        var typeDictionaryByteArrayResult = RetrieveTypeDictionaryByteArrayResult(dataTypeDictionaryId);
        if (!typeDictionaryByteArrayResult.Succeeded)
            return ValueResult.FromFailed<TDataTypeDictionaryEntry>(typeDictionaryByteArrayResult);

        var typeDictionaryByteArray = typeDictionaryByteArrayResult.Value;
        // The byte array may be null if the provider returned a successful result with no value;
        // each override decides whether null is a failure.
        return MakeDataTypeDictionaryEntryResult(typeDictionaryByteArray, dataTypeDictionaryId);
    }

    /// <summary>Returns a string that represents the current object.</summary>
    [MustUseReturnValue]
    public override string ToString()
    {
        // The text shows whether a provider is attached, and it is embedded in error messages
        // through the "{0}" placeholder.
        if (_dataTypeDictionaryProvider != null)
            return "attached";

        return "detached";
    }

    #endregion

    #region Private Methods

    [NotNull]
    private ValueResult<byte[]> RetrieveTypeDictionaryByteArrayResult([NotNull] UAModelNodeDescriptor dataTypeDictionaryId)
    {
        // A null node descriptor means the endpoint descriptor holds a resource location rather
        // than a server address, so the dictionary is read from a bundled resource instead of the
        // server.
        return dataTypeDictionaryId.NodeDescriptor.IsNull
            ? RetrieveTypeDictionaryByteArrayResultFromResource(dataTypeDictionaryId.EndpointDescriptor)
            : RetrieveTypeDictionaryStreamByteArrayFromServer(dataTypeDictionaryId);
    }

    [NotNull]
    private ValueResult<byte[]> RetrieveTypeDictionaryByteArrayResultFromResource(
        [NotNull] ResourceDescriptor resourceDescriptor)
    {
        // Only the resource path is handled here; the server path returns bytes directly from the
        // provider.
        var streamResult = RetrieveTypeDictionaryStreamResultFromResource(resourceDescriptor);
        if (!streamResult.Succeeded)
            return ValueResult.FromFailed<byte[]>(streamResult);

        using var stream = streamResult.Value;
        // The resource stream is copied into memory so the bytes can be reparsed from a fresh
        // stream by the derived resolver.
        using var memoryStream = new MemoryStream();
        // Copy failures come back as a returned exception rather than being thrown, and are
        // wrapped as error 12051 with the copy exception as the inner cause.
        var copyException = stream.TryCopyTo(memoryStream);
        if (copyException != null)
        {
            return ValueResult.Failure<byte[]>(new UAEngineException(
                UADataTypeModelErrorCodes.DictionaryResolverDictionaryStreamCopyError,
                string.Format(CultureInfo.CurrentCulture,
                    "The data type dictionary resolver \"{0}\" encountered an error copying the data type dictionary data for resource \"{1}\".",
                    this, resourceDescriptor), copyException));
        }

        return ValueResult.Success(memoryStream.ToArray());
    }

    [NotNull]
    private ValueResult<byte[]> RetrieveTypeDictionaryStreamByteArrayFromServer(
        [NotNull] UAModelNodeDescriptor dataTypeDictionaryId)
    {
        // Detached mode cannot reach a server, so a node-based identifier fails here instead of
        // dereferencing a null provider.
        if (_dataTypeDictionaryProvider == null)
        {
            return ValueResult.Failure<byte[]>(new UAEngineException(
                UADataTypeModelErrorCodes.DictionaryResolverIsInDetachedMode,
                string.Format(CultureInfo.CurrentCulture,
                    "The data type dictionary resolver \"{0}\" could not retrieve the type dictionary \"{1}\", because it operates in detached mode.",
                    this, dataTypeDictionaryId)));
        }

        // The provider's result, success or failure, is returned unchanged without adding resolver
        // context.
        return _dataTypeDictionaryProvider.GetDataTypeDictionaryFromDataTypeDictionaryId(dataTypeDictionaryId);
    }

    [NotNull]
    private ValueResult<Stream> RetrieveTypeDictionaryStreamResultFromResource(
        [NotNull] ResourceDescriptor resourceDescriptor)
    {
        var url = resourceDescriptor.Url;
        var resourceHandler = CommonStreamResourceHandler.Instance;
        // A null URL and an unsupported scheme both give the same error, 12054, so the message
        // cannot tell the two apart.
        if (url == null || !resourceHandler.CanHandle(url))
        {
            return ValueResult.Failure<Stream>(new UAEngineException(
                UADataTypeModelErrorCodes.DictionaryResolverUnrecognizedResourceScheme,
                string.Format(CultureInfo.CurrentCulture,
                    "The data type dictionary resolver \"{0}\" does not recognize the data type dictionary resource scheme in \"{1}\".",
                    this, resourceDescriptor)));
        }

        var streamResult = resourceHandler.GetResource(url);
        if (!streamResult.Succeeded)
        {
            // Load failures keep the handler's exception as the inner cause of error 12053.
            return ValueResult.Failure<Stream>(new UAEngineException(
                UADataTypeModelErrorCodes.DictionaryResolverResourceLoadError,
                string.Format(CultureInfo.CurrentCulture,
                    "The data type dictionary resolver \"{0}\" could not load the type dictionary from resource \"{1}\".",
                    this, resourceDescriptor), streamResult.Exception));
        }

        return ValueResult.Success(streamResult.Value);
    }

    #endregion
}
