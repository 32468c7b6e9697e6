using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.DataAccess;

namespace BriviNex.EasyOpc.Implementation
{
    // ReSharper disable NotResolvedInText
    internal static class DAErrorEnhancement
    {
        /// <summary>
        /// Adds hints about the failed data-access call to the outermost exception, walking the
        /// inner-exception chain. Returns false when this exception was already processed, so each
        /// exception contributes its details only once.
        /// </summary>
        public static bool ProcessError([NotNull] System.Exception exception,
            [NotNull] System.Func<object, object?> getDataItemFunction,
            [NotNull] string methodOrEventName, [NotNull] System.Exception outermostException)
        {
            string key = typeof(DAErrorEnhancement).ToString() + ".Processed";
            // The weak-data marker is the guard against processing the same exception twice,
            // including when it is reached again through another chain.
            if (!exception.WeakDataAdd(key, true))
                return false;

            // Captured before any details are added, so the recursion below follows the chain as
            // it was on entry.
            System.Exception? innerException = exception.InnerException;
            // Each flag selects one block of details emitted after the switch. 1 is access path, 2
            // is browse filters, 3 is item ID, 4 is property ID and 5 is requested data type.
            bool exists1 = false;
            bool exists2 = false;
            bool exists3 = false;
            bool exists4 = false;
            bool exists5 = false;

            string errorId = exception.GetErrorId();

            // Any exception carrying a DAQuality in its data gets the item ID detail, whatever its
            // error ID.
            if (exception.Data.Contains(typeof(DAQuality)))
                exists3 = true;

            // Error IDs are compared as exact, case-sensitive strings in the form
            // "{namespace}name". An ID not listed leaves the flags unchanged.
            switch (errorId)
            {
                // Make sure that the error codes are in alphabetical order so that they stay nice
                // in the source code and the code generator works properly

                case ("{http://opcfoundation.org/DataAccess/}E_BADTYPE"):
                    exists3 = true;
                    exists5 = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_INVALIDCONTINUATIONPOINT"):
                    exists3 = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_INVALID_FILTER"):
                    exists2 = true;
                    exists3 = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_INVALID_ITEM_NAME"):
                    exists3 = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_INVALID_ITEM_PATH"):
                    exists3 = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_INVALID_PID"):
                    exists3 = true;
                    exists4 = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_NO_ITEM_BUFFERING"):
                    exists3 = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_NO_ITEM_DEADBAND"):
                    exists3 = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_NO_ITEM_SAMPLING"):
                    exists3 = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_NO_WRITEQT"):
                    exists3 = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_RANGE"):
                    exists3 = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_READONLY"):
                    exists3 = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_UNKNOWN_ITEM_NAME"):
                    exists3 = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_UNKNOWN_ITEM_PATH"):
                    exists1 = true;
                    exists3 = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_WRITEONLY"):
                    exists3 = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}S_CLAMP"):
                    exists3 = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}S_DATAQUEUEOVERFLOW"):
                    exists3 = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}S_UNSUPPORTEDRATE"):
                    exists3 = true;
                    break;
            }

            // Details are added in a fixed order: item ID, filters, access path, data type,
            // property ID. If the getter returns null or an object of another type, that detail is
            // skipped.
            if (exists3)
            {
                DANodeDescriptor? descriptor = getDataItemFunction.Invoke("NodeDescriptor") as DANodeDescriptor;
                if (!(descriptor is null))
                    outermostException.AddDetail($"The item ID used was \"{descriptor.ItemId}\".");
            }

            if (exists2)
            {
                DABrowseParameters? parameters = getDataItemFunction.Invoke("BrowseParameters") as DABrowseParameters;
                if (!(parameters is null))
                    outermostException.AddDetail(
                        $"The element name filter used was \"{parameters.ElementNameFilter}\", the vendor filter was \"{parameters.VendorFilter}\".");
            }

            if (exists1)
            {
                DAItemDescriptor? descriptor = getDataItemFunction.Invoke("ItemDescriptor") as DAItemDescriptor;
                if (!(descriptor is null))
                    outermostException.AddDetail($"The access path used was \"{descriptor.AccessPath}\".");
            }

            // Both this block and the access-path block ask for "ItemDescriptor" separately, so
            // each fetches it independently.
            if (exists5)
            {
                DAItemDescriptor? descriptor = getDataItemFunction.Invoke("ItemDescriptor") as DAItemDescriptor;
                if (!(descriptor is null))
                    outermostException.AddDetail(
                        $"The data type used was '{descriptor.RequestedDataType}'.");
            }

            if (exists4)
            {
                DAPropertyDescriptor? descriptor = getDataItemFunction.Invoke("PropertyDescriptor") as DAPropertyDescriptor;
                if (!(descriptor is null))
                    outermostException.AddDetail($"The property ID used was '{descriptor.PropertyId}'.");
            }

            // The recursion is bounded by the chain length, and the processed marker stops it from
            // repeating. Its result is discarded because an already-processed inner exception is
            // not an error.
            if (!(innerException is null))
                ObjectUtilities.Ignore(ProcessError(innerException, getDataItemFunction, methodOrEventName, outermostException));
            return true;
        }
    }
}
