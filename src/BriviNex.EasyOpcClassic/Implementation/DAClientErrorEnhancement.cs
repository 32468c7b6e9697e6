/*
 * Adds OPC Data Access context to an exception chain. The error ID of the head exception is
 * matched against DA result names. For each kind of match, the related request data (item ID,
 * browse filters, access path, data type or property ID) is fetched through the supplied lookup
 * delegate and appended as detail text to the last exception of the path. A marker stored on the
 * head exception makes a repeat call on the same exception add nothing and return false. Inner
 * exceptions are then handled by recursion.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.BaseLib.Collections.Generic;

namespace BriviNex.EasyOpc.Implementation
{
	// ReSharper disable once ClassNeverInstantiated.Global
	internal static class DAClientErrorEnhancement
	{
		// Returns true if the error code was processed, but nothing was done (because it was processed already)
		public static bool ProcessError([NotNull, ItemNotNull] FunctionalList<Exception> reverseExceptionPath,
			[NotNull] Func<object, object> getDataItemFunction, [NotNull] string methodOrEventName)
		{
			// The head exception carries the processed marker and supplies the error ID that is
			// classified below.
			Exception topException = reverseExceptionPath.Head;

			// The marker key is this class's full type name plus ".Processed". A failed
			// WeakDataAdd is read as the marker already being present, so false is returned with
			// no details added; a first visit ends by returning true.
			string processedKey = typeof(DAClientErrorEnhancement).ToString() + ".Processed";
			if (!topException.WeakDataAdd(processedKey, true))
				return false; // Already processed

			// Details are appended to the last exception in the path, not to the head. The inner
			// exception is captured here for the recursive step at the end.
			Exception lastException = reverseExceptionPath.Last();
			Exception innerException = topException.InnerException;

			bool isUnknownItemPath = false;
			bool isInvalidFilter = false;
			bool isErrorRelatedToItem = false;
			bool isErrorRelatedToProperty = false;
			bool isErrorRelatedToDataType = false;
			string errorId = topException.GetErrorId();
			// A DAQuality entry in the exception data marks the error as item-related even when
			// the error ID matches no case below.
			if (topException.Data.Contains(typeof(DAQuality)))
			{
				isErrorRelatedToItem = true;
			}
			// Unlisted IDs leave the flags unchanged. One ID can set several flags:
			// E_UNKNOWN_ITEM_PATH adds both the item ID and the access path, and E_BADTYPE adds
			// the item ID and the requested data type.
			switch (errorId)
			{
				case "{http://opcfoundation.org/DataAccess/}E_BADTYPE": // E_BADTYPE
					isErrorRelatedToItem = true;
					isErrorRelatedToDataType = true;
					break;
				case "{http://opcfoundation.org/DataAccess/}E_INVALIDCONTINUATIONPOINT": // E_INVALIDCONTINUATIONPOINT
					isErrorRelatedToItem = true;
					break;
				case "{http://opcfoundation.org/DataAccess/}E_INVALID_FILTER": // E_INVALID_FILTER
					isInvalidFilter = true;
					isErrorRelatedToItem = true;
					break;
				case "{http://opcfoundation.org/DataAccess/}E_INVALID_ITEM_NAME": // E_INVALID_ITEM_NAME
					isErrorRelatedToItem = true;
					break;
				case "{http://opcfoundation.org/DataAccess/}E_INVALID_ITEM_PATH": // E_INVALID_ITEM_PATH
					isErrorRelatedToItem = true;
					break;
				case "{http://opcfoundation.org/DataAccess/}E_INVALID_PID": // E_INVALID_PID
					isErrorRelatedToItem = true;
					isErrorRelatedToProperty = true;
					break;
				case "{http://opcfoundation.org/DataAccess/}E_NO_ITEM_BUFFERING": // E_NO_ITEM_BUFFERING
					isErrorRelatedToItem = true;
					break;
				case "{http://opcfoundation.org/DataAccess/}E_NO_ITEM_DEADBAND": // E_NO_ITEM_DEADBAND
					isErrorRelatedToItem = true;
					break;
				case "{http://opcfoundation.org/DataAccess/}E_NO_ITEM_SAMPLING": // E_NO_ITEM_SAMPLING
					isErrorRelatedToItem = true;
					break;
				case "{http://opcfoundation.org/DataAccess/}E_NO_WRITEQT": // E_NO_WRITEQT
					isErrorRelatedToItem = true;
					break;
				case "{http://opcfoundation.org/DataAccess/}E_RANGE": // E_RANGE
					isErrorRelatedToItem = true;
					break;
				case "{http://opcfoundation.org/DataAccess/}E_READONLY": // E_READONLY
					isErrorRelatedToItem = true;
					break;
				case "{http://opcfoundation.org/DataAccess/}E_UNKNOWN_ITEM_NAME": // E_UNKNOWN_ITEM_NAME
					isErrorRelatedToItem = true;
					break;
				case "{http://opcfoundation.org/DataAccess/}E_UNKNOWN_ITEM_PATH": // E_UNKNOWN_ITEM_PATH
					isUnknownItemPath = true;
					isErrorRelatedToItem = true;
					break;
				case "{http://opcfoundation.org/DataAccess/}E_WRITEONLY": // E_WRITEONLY
					isErrorRelatedToItem = true;
					break;
				case "{http://opcfoundation.org/DataAccess/}S_CLAMP": // S_CLAMP
					isErrorRelatedToItem = true;
					break;
				case "{http://opcfoundation.org/DataAccess/}S_DATAQUEUEOVERFLOW": // S_DATAQUEUEOVERFLOW
					isErrorRelatedToItem = true;
					break;
				case "{http://opcfoundation.org/DataAccess/}S_UNSUPPORTEDRATE": // S_UNSUPPORTEDRATE
					isErrorRelatedToItem = true;
					break;
			}
			// Each detail comes from a keyed lookup. If the delegate returns null or an object of
			// another type, the pattern test fails and that detail is skipped without error.
			if (isErrorRelatedToItem)
			{
				if (getDataItemFunction("NodeDescriptor") is DANodeDescriptor nodeDescriptor)
					lastException.AddDetail("The item ID used was \"" + nodeDescriptor.ItemId + "\".");
			}
			if (isInvalidFilter)
			{
				if (getDataItemFunction("BrowseParameters") is DABrowseParameters browseParameters)
				{
					lastException.AddDetail("The element name filter used was \"" +
						browseParameters.ElementNameFilter + "\", the vendor filter was \"" +
						browseParameters.VendorFilter + "\".");
				}
			}
			if (isUnknownItemPath)
			{
				if (getDataItemFunction("ItemDescriptor") is DAItemDescriptor itemDescriptor)
					lastException.AddDetail("The access path used was \"" + itemDescriptor.AccessPath + "\".");
			}
			if (isErrorRelatedToDataType)
			{
				if (getDataItemFunction("ItemDescriptor") is DAItemDescriptor itemDescriptor)
					lastException.AddDetail($"The data type used was '{itemDescriptor.RequestedDataType}'.");
			}
			if (isErrorRelatedToProperty)
			{
				if (getDataItemFunction("PropertyDescriptor") is DAPropertyDescriptor propertyDescriptor)
					lastException.AddDetail($"The property ID used was '{propertyDescriptor.PropertyId}'.");
			}

			// The inner exception is processed the same way, with the path extended by it, so it
			// gets its own marker and details; the recursive result is discarded.
			if (innerException != null)
				// Recursion using tail call.
				ObjectUtilities.Ignore(ProcessError(reverseExceptionPath.Insert(innerException), getDataItemFunction, methodOrEventName));

			return true;
		}

	} // class DAClientErrorEnhancement

} // namespace BriviNex.EasyOpc.Implementation
