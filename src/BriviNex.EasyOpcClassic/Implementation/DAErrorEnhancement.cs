/*
 * Adds readable details about OPC Data Access errors to an outermost exception, walking the
 * exception and its inner exceptions recursively. For each exception, its error ID selects which
 * context items to report. The items are fetched by name through getDataItemFunction, and every
 * detail goes onto outermostException rather than onto the exception being examined. A per-class
 * marker stored with WeakDataAdd makes an exception that was already handled return false without
 * adding anything again.
 */
using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.DataAccess;

namespace BriviNex.EasyOpc.Implementation
{
    // ReSharper disable NotResolvedInText
    internal static class DAErrorEnhancement
    {
        public static bool ProcessError([NotNull] System.Exception exception,
            [NotNull] System.Func<object, object?> getDataItemFunction,
            [NotNull] string methodOrEventName, [NotNull] System.Exception outermostException)
        {
            // The marker key includes this class's type name, so it stays separate from the marker
            // ErrorEnhancement stores on the same exception.
            string key = typeof(DAErrorEnhancement).ToString() + ".Processed";
            if (!exception.WeakDataAdd(key, true))
                return false;

            System.Exception? innerException = exception.InnerException;
            // Each flag selects one block of details emitted after the switch.
            bool addAccessPath = false;
            bool addBrowseFilters = false;
            bool addItemId = false;
            bool addPropertyId = false;
            bool addRequestedDataType = false;

            string errorId = exception.GetErrorId();

            // An exception carrying a DAQuality entry in its Data gets the item ID whatever its
            // error ID, including IDs not listed in the switch below.
            if (exception.Data.Contains(typeof(DAQuality)))
                addItemId = true;

            // Unlisted error IDs set no flag here, so only the DAQuality rule above and the
            // inner-exception recursion can still contribute details.
            switch (errorId)
            {
                // Make sure that the error codes are in alphabetical order so that they stay nice
                // in the source code and the code generator works properly

                case ("{http://opcfoundation.org/DataAccess/}E_BADTYPE"):
                    addItemId = true;
                    addRequestedDataType = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_INVALIDCONTINUATIONPOINT"):
                    addItemId = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_INVALID_FILTER"):
                    addBrowseFilters = true;
                    addItemId = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_INVALID_ITEM_NAME"):
                    addItemId = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_INVALID_ITEM_PATH"):
                    addItemId = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_INVALID_PID"):
                    addItemId = true;
                    addPropertyId = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_NO_ITEM_BUFFERING"):
                    addItemId = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_NO_ITEM_DEADBAND"):
                    addItemId = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_NO_ITEM_SAMPLING"):
                    addItemId = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_NO_WRITEQT"):
                    addItemId = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_RANGE"):
                    addItemId = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_READONLY"):
                    addItemId = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_UNKNOWN_ITEM_NAME"):
                    addItemId = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_UNKNOWN_ITEM_PATH"):
                    addAccessPath = true;
                    addItemId = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}E_WRITEONLY"):
                    addItemId = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}S_CLAMP"):
                    addItemId = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}S_DATAQUEUEOVERFLOW"):
                    addItemId = true;
                    break;

                case ("{http://opcfoundation.org/DataAccess/}S_UNSUPPORTEDRATE"):
                    addItemId = true;
                    break;
            }

            // Details are added in a fixed order: item ID, browse filters, access path, data type,
            // then property ID. For example, E_UNKNOWN_ITEM_PATH yields the item ID line followed
            // by the access path line.
            if (addItemId)
            {
                // The "as" cast yields null both when the function returns null and when it
                // returns an object of another type, and in either case the detail is skipped.
                DANodeDescriptor? descriptor = getDataItemFunction.Invoke("NodeDescriptor") as DANodeDescriptor;
                if (!(descriptor is null))
                    outermostException.AddDetail($"The item ID used was \"{descriptor.ItemId}\".");
            }

            if (addBrowseFilters)
            {
                DABrowseParameters? parameters = getDataItemFunction.Invoke("BrowseParameters") as DABrowseParameters;
                if (!(parameters is null))
                    outermostException.AddDetail(
                        $"The element name filter used was \"{parameters.ElementNameFilter}\", the vendor filter was \"{parameters.VendorFilter}\".");
            }

            if (addAccessPath)
            {
                DAItemDescriptor? descriptor = getDataItemFunction.Invoke("ItemDescriptor") as DAItemDescriptor;
                if (!(descriptor is null))
                    outermostException.AddDetail($"The access path used was \"{descriptor.AccessPath}\".");
            }

            if (addRequestedDataType)
            {
                // ItemDescriptor is fetched again here because the access path and the data type
                // are chosen by different error IDs (E_UNKNOWN_ITEM_PATH versus E_BADTYPE), so
                // either block may run alone.
                DAItemDescriptor? descriptor = getDataItemFunction.Invoke("ItemDescriptor") as DAItemDescriptor;
                if (!(descriptor is null))
                    outermostException.AddDetail(
                        $"The data type used was '{descriptor.RequestedDataType}'.");
            }

            if (addPropertyId)
            {
                DAPropertyDescriptor? descriptor = getDataItemFunction.Invoke("PropertyDescriptor") as DAPropertyDescriptor;
                if (!(descriptor is null))
                    outermostException.AddDetail($"The property ID used was '{descriptor.PropertyId}'.");
            }

            // The inner exception is processed with the same outermostException, so details from
            // the whole chain collect in one place. Its return value is discarded, and this call
            // returns true either way.
            if (!(innerException is null))
                ObjectUtilities.Ignore(ProcessError(innerException, getDataItemFunction, methodOrEventName, outermostException));
            return true;
        }
    }
}
