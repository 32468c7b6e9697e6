using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.Internal
{
    /// <summary>
    /// OPC UA abstract PubSub configuration.
    /// </summary>
    /// <remarks>
    /// This is an abstract base class for classes that implement <see cref="IUAReadOnlyPubSubConfiguration"/>.
    /// </remarks>
    // No instances of this class are or should ever be created.
    [System.ComponentModel.DisplayName("OPC UA Abstract PubSub Configuration")]
    [SurfacesPublicly(typeof(IUAReadOnlyPubSubConfiguration))]
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(ComTypes._UAReadOnlyPubSubConfiguration))]
    [System.Runtime.InteropServices.Guid("F5502643-1E72-4125-88ED-7B2878E0DC7E")]
    [SurfacesPublicly(typeof(ComTypes._UAReadOnlyPubSubConfiguration))]
    public abstract class UAAbstractPubSubConfiguration
        : IUAReadOnlyPubSubConfiguration, ComTypes._UAReadOnlyPubSubConfiguration
    {
        /// <summary>
        /// Finds connection element with given name in the PubSub configuration.
        /// </summary>
        /// <param name="pubSubConnectionName">Name of the PubSub connection element.</param>
        /// <returns>
        /// The PubSub connection element found.
        /// </returns>
        /// <exception cref="UAException">Some problem specific to OPC UA occurred during the attempted operation.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public abstract UAPubSubConnectionElement FindConnectionElement([NotNull] string pubSubConnectionName);

        /// <summary>
        /// Finds data set writer element with given element names in the PubSub configuration.
        /// </summary>
        /// <param name="pubSubConnectionName">Name of the PubSub connection element.</param>s
        /// <param name="writerGroupName">Name of the PubSub writer group element.</param>
        /// <param name="dataSetWriterName">Name of the data set writer element.</param>
        /// <returns>
        /// The data set writer element found.
        /// </returns>
        /// <exception cref="UAException">Some problem specific to OPC UA occurred during the attempted operation.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public abstract UADataSetWriterElement FindDataSetWriterElement(
            [NotNull] string pubSubConnectionName, [NotNull] string writerGroupName, [NotNull] string dataSetWriterName);

        /// <summary>
        /// Finds published data set element with given element names in the PubSub configuration.
        /// </summary>
        /// <param name="publishedDataSetName">Name of the PubSub datagram set element.</param>s
        /// <param name="dataSetFolderPath">A collection of strings representing the folder path.</param>
        /// <returns>
        /// The PubSub published data set element found.
        /// </returns>
        /// <exception cref="UAException">Some problem specific to OPC UA occurred during the attempted operation.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public abstract UAPublishedDataSetElement FindPublishedDataSetElement(
            [NotNull] string publishedDataSetName, [NotNull] [ItemNotNull] IReadOnlyList<string> dataSetFolderPath);

        /// <summary>
        /// Finds writer group element with given element names in the PubSub configuration.
        /// </summary>
        /// <param name="pubSubConnectionName">Name of the PubSub connection element.</param>s
        /// <param name="writerGroupName">Name of the PubSub writer group element.</param>
        /// <returns>
        /// The PubSub writer group element found.
        /// </returns>
        /// <exception cref="UAException">Some problem specific to OPC UA occurred during the attempted operation.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public abstract UAWriterGroupElement FindWriterGroupElement(
            [NotNull] string pubSubConnectionName, [NotNull] string writerGroupName);

        /// <summary>
        /// Returns all values of extension fields given by their names.
        /// </summary>
        /// <param name="publishedDataSetName">Name of the PubSub datagram set element.</param>s
        /// <param name="dataSetFolderPath">A collection of strings representing the folder path.</param>
        /// <param name="extensionFieldQualifiedNameList">List of qualified names of the extension fields.</param>
        /// <returns>
        /// A collection of values of an extension fields.
        /// </returns>
        /// <exception cref="UAException">Some problem specific to OPC UA occurred during the attempted operation.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public abstract ValueResult[] GetMultipleExtensionFieldValues(
            [NotNull] string publishedDataSetName, [NotNull] [ItemNotNull] IReadOnlyList<string> dataSetFolderPath,
            [NotNull] [ItemNotNull] IReadOnlyList<UAQualifiedName> extensionFieldQualifiedNameList);

        /// <summary>
        /// Finds PubSub published data set source element with given element names in the PubSub configuration.
        /// </summary>
        /// <param name="publishedDataSetName">Name of the PubSub datagram set element.</param>s
        /// <param name="dataSetFolderPath">A collection of strings representing the folder path.</param>
        /// <returns>
        /// The PubSub published data set source element element found.
        /// </returns>
        /// <exception cref="UAException">Some problem specific to OPC UA occurred during the attempted operation.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public abstract UAPublishedDataSetSourceElement GetPublishedDataSetSourceElement(
            [NotNull] string publishedDataSetName, [NotNull] [ItemNotNull] IReadOnlyList<string> dataSetFolderPath);

        /// <summary>
        /// Gets PubSub configuration element.
        /// </summary>
        /// <returns>
        /// The PubSub configuration element.
        /// </returns>
        /// <exception cref="UAException">Some problem specific to OPC UA occurred during the attempted operation.</exception>
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public abstract UAPubSubConfigurationElement GetPubSubConfigurationElement();

        /// <summary>
        /// Indicates whether there is a dataset folder with the given name under the given folder path in the PubSub configuration..
        /// </summary>
        /// <param name="dataSetFolderPath">A collection of strings representing the folder path.</param>
        /// <param name="dataSetFolderName">Name of the PubSub dataset folder element.</param>s
        /// <returns>
        /// True when the specified dataset folder exists, otherwise false.
        /// </returns>
        /// <exception cref="UAException">Some problem specific to OPC UA occurred during the attempted operation.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public abstract bool HasDataSetFolder(
            [NotNull] [ItemNotNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] string dataSetFolderName);

        /// <summary>
        /// Indicates whether a given extension field exists.
        /// </summary>
        /// <param name="publishedDataSetName">Name of the PubSub datagram set element.</param>s
        /// <param name="dataSetFolderPath">A collection of strings representing the folder path.</param>
        /// <param name="extensionFieldQualifiedName">Qualfied name of the extension field.</param>
        /// <returns>
        /// True when the extension field exists.
        /// </returns>
        /// <exception cref="UAException">Some problem specific to OPC UA occurred during the attempted operation.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public abstract bool HasExtensionField([NotNull] string publishedDataSetName,
            [NotNull] [ItemNotNull] IReadOnlyList<string> dataSetFolderPath, [NotNull] UAQualifiedName extensionFieldQualifiedName);

        /// <summary>
        /// Returns a string collection containing the names of all connections.
        /// </summary>
        /// <returns>The string set.</returns>
        /// <remarks>
        /// <para>
        /// This method gives quick and easy access to the names of all connection elements that exist in the
        /// UA PubSub configuration.
        /// </para>
        /// </remarks>
        /// <exception cref="UAException">Some problem specific to OPC UA occurred during the attempted operation.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public abstract StringCollection ListConnectionNames();

        /// <summary>
        /// Returns a string collection containing the names of all data set folders under given folder path.
        /// </summary>
        /// <param name="dataSetFolderPath">A collection of strings representing the folder path.</param>
        /// <returns>The string set.</returns>
        /// <remarks>
        /// <para>
        /// This method gives quick and easy access to the names of all data set folders that exist in the
        /// UA PubSub configuration under the given folder path.
        /// </para>
        /// </remarks>
        /// <exception cref="UAException">Some problem specific to OPC UA occurred during the attempted operation.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public abstract StringCollection ListDataSetFolderNames([NotNull] [ItemNotNull] IReadOnlyList<string> dataSetFolderPath);

        /// <summary>
        /// Returns a string collection containing the names of all data set writers of a writer group under given pubsub connection.
        /// </summary>
        /// <param name="pubSubConnectionName">Name of the PubSub connection element.</param>s
        /// <param name="writerGroupName">Name of the PubSub writer group element.</param>
        /// <returns>The string set.</returns>
        /// <remarks>
        /// <para>
        /// This method gives quick and easy access to the names of all data set writers under a pubsub writer group,
        /// contained in a pub sub connection.
        /// </para>
        /// </remarks>
        /// <exception cref="UAException">Some problem specific to OPC UA occurred during the attempted operation.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public abstract StringCollection ListDataSetWriterNames(
            [NotNull] string pubSubConnectionName, [NotNull] string writerGroupName);

        /// <summary>
        /// Returns list of all data set writer locators.
        /// </summary>
        /// <returns>
        /// The data set writer locators.
        /// </returns>
        /// <exception cref="UAException">Some problem specific to OPC UA occurred during the attempted operation.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public abstract UADataSetWriterLocator[] ListDataSetWriterLocators(
            [NotNull] string publishedDataSetName, [NotNull] [ItemNotNull] IReadOnlyList<string> dataSetFolderPath);

        /// <summary>
        /// Returns a qualified name set an extension fields of a published data set.
        /// </summary>
        /// <param name="publishedDataSetName">Name of the PubSub datagram set element.</param>s
        /// <param name="dataSetFolderPath">A collection of strings representing the folder path.</param>
        /// <returns>
        /// The qualified name set.
        /// </returns>
        /// <exception cref="UAException">Some problem specific to OPC UA occurred during the attempted operation.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public abstract UAQualifiedNameSet ListExtensionFieldQualifiedNames(
            [NotNull] string publishedDataSetName, [NotNull] [ItemNotNull] IReadOnlyList<string> dataSetFolderPath);

        /// <summary>
        /// Returns a string collection containing the names of all published data sets under given folder path.
        /// </summary>
        /// <param name="dataSetFolderPath">A collection of strings representing the folder path.</param>s
        /// <param name="recursive">Whether to list PubSub datagram set element names recursively under the specified dataset folder path.</param>s
        /// <returns>The string set.</returns>
        /// <remarks>
        /// <para>
        /// This method gives quick and easy access to the names of all published data set elements, possibly recursively under given folder path.
        /// </para>
        /// </remarks>
        /// <exception cref="UAException">Some problem specific to OPC UA occurred during the attempted operation.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public abstract StringCollection ListPublishedDataSetNames(
            [NotNull] [ItemNotNull] IReadOnlyList<string> dataSetFolderPath, bool recursive);

        /// <summary>
        /// Returns a string collection containing the names of all writer groups under given pubsub connection.
        /// </summary>
        /// <param name="pubSubConnectionName">Name of the PubSub connection element.</param>s
        /// <returns>The string set.</returns>
        /// <remarks>
        /// <para>
        /// This method gives quick and easy access to the names of all writer groups, contained in a pub sub connection.
        /// </para>
        /// </remarks>
        /// <exception cref="UAException">Some problem specific to OPC UA occurred during the attempted operation.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        [Throws(typeof(UALogicalException))]
        public abstract StringCollection ListWriterGroupNames([NotNull] string pubSubConnectionName);

        #region ComTypes._UAReadOnlyPubSubConfiguration Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAReadOnlyPubSubConfiguration.DisplayString
        {
            // COM clients read the text form through this property. It is hidden from debugger
            // views because it only repeats ToString.
            get { return ToString(); }
        }

        UAPubSubConnectionElement ComTypes._UAReadOnlyPubSubConfiguration.FindConnectionElement([NotNull] string pubSubConnectionName)
        {
            try
            {
                // COM clients can pass null strings, but the abstract lookups take non-null names
                // and declare ArgumentNullException. Mapping null to an empty string means a
                // missing name is searched for as "" instead of being rejected as an argument.
                return FindConnectionElement(pubSubConnectionName ?? "");
            }
            catch (OperationException operationException)
            {
                // COM clients get the underlying cause rather than the operation wrapper: the
                // inner exception is unwrapped down to its innermost base exception and thrown in
                // place of the OperationException. The same unwrapping is repeated in every member
                // of this region, so a client sees the same kind of error whichever entry point it
                // calls. Exceptions of any other type are not caught and reach the client
                // unchanged.
                throw operationException.InnerException.GetBaseException();
            }
        }

        UADataSetWriterElement ComTypes._UAReadOnlyPubSubConfiguration.FindDataSetWriterElement([NotNull] string pubSubConnectionName,
            string writerGroupName, [NotNull] string dataSetWriterName)
        {
            try
            {
                // All three names are mapped independently, so any mix of null arguments is
                // accepted from COM.
                return FindDataSetWriterElement(pubSubConnectionName ?? "", writerGroupName ?? "", dataSetWriterName ?? "");
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        UAPublishedDataSetElement ComTypes._UAReadOnlyPubSubConfiguration.FindPublishedDataSetElement(
            [NotNull] string publishedDataSetName, object dataSetFolderPath)
        {
            try
            {
                string publishedDataSetName_ = publishedDataSetName ?? "";
                // The folder path arrives from COM as an untyped object and must be an object
                // array. Any other type throws InvalidCastException inside the try, and because it
                // is not an OperationException it propagates as is. A null path stays null through
                // the null-conditional operator, so the null check is left to the abstract method.
                // Elements are cast to string one by one; a non-string element throws, while a
                // null element passes through as null.
                IReadOnlyList<string> dataSetFolderPath_ = ((object[]) dataSetFolderPath)?.Cast<string>().ToList();
                // Arguments are forwarded in the order the abstract method expects.
                return FindPublishedDataSetElement(publishedDataSetName_, dataSetFolderPath_);
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        UAWriterGroupElement ComTypes._UAReadOnlyPubSubConfiguration.FindWriterGroupElement([NotNull] string pubSubConnectionName,
            string writerGroupName)
        {
            try
            {
                // Null names become empty strings before the lookup.
                return FindWriterGroupElement(pubSubConnectionName ?? "", writerGroupName ?? "");
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        object[] ComTypes._UAReadOnlyPubSubConfiguration.ListAllConnectionDataSetWriterLocators(
            [NotNull] string pubSubConnectionName)
        {
            try
            {
                // The abstract class declares no member with this name, so this resolves to an
                // extension method from the configuration extensions. The explicit "this." is
                // needed for extension-method lookup. Locators are converted to an object array
                // because COM clients cannot consume the generic result.
                return this.ListAllConnectionDataSetWriterLocators(pubSubConnectionName ?? "").Cast<object>().ToArray();
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        object[] ComTypes._UAReadOnlyPubSubConfiguration.ListAllDataSetWriterLocators()
        {
            try
            {
                // This has the same extension-method and object-array conversion as the
                // per-connection variant, but over the whole configuration.
                return this.ListAllDataSetWriterLocators().Cast<object>().ToArray();
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        StringCollection ComTypes._UAReadOnlyPubSubConfiguration.ListAllPublishedDataSetNames()
        {
            try
            {
                // The StringCollection is returned as is, because it is already usable from COM.
                return this.ListAllPublishedDataSetNames();
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        UAPubSubConnectionElement ComTypes._UAReadOnlyPubSubConfiguration.GetConnectionElement([NotNull] string pubSubConnectionName)
        {
            try
            {
                // This Get variant is an extension method, unlike the abstract Find variant, but
                // the null-to-empty mapping and the error unwrapping are identical.
                return this.GetConnectionElement(pubSubConnectionName ?? "");
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        StringCollection ComTypes._UAReadOnlyPubSubConfiguration.ListDataSetFolderNames(object dataSetFolderPath)
        {
            // Initial check
            Always.RequiresNotNull(dataSetFolderPath, nameof(dataSetFolderPath));
            // This cast runs before the try block, so its failures are never unwrapped. The
            // earlier check ensures the cast is never applied to null. ToList copies the elements,
            // so later changes to the caller's array do not affect the lookup.
            List<string> dataSetFolderPath_ = ((object[]) dataSetFolderPath).Cast<string>().ToList();
            // The abstract method requires every path segment to be non-null, so null segments are
            // rejected here with an argument error before any lookup runs. An empty array passes
            // and is handed on as an empty path.
            Always.RequiresAllNotNull(dataSetFolderPath_, nameof(dataSetFolderPath));

            try
            {
                // The path has already been fully validated, so only operation failures are
                // expected from this point.
                return ListDataSetFolderNames(dataSetFolderPath_);
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        UADataSetWriterElement ComTypes._UAReadOnlyPubSubConfiguration.GetDataSetWriterElement([NotNull] string pubSubConnectionName,
            string writerGroupName, [NotNull] string dataSetWriterName)
        {
            try
            {
                // All three names are mapped from null to empty. The writer group parameter
                // carries no NotNull annotation on this interface, yet it is handled the same way
                // as the others.
                return this.GetDataSetWriterElement(pubSubConnectionName ?? "", writerGroupName ?? "", dataSetWriterName ?? "");
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        object[] ComTypes._UAReadOnlyPubSubConfiguration.ListDataSetWriterLocators(
            [NotNull] string publishedDataSetName, object dataSetFolderPath)
        {
            try
            {
                string publishedDataSetName_ = publishedDataSetName ?? "";
                IReadOnlyList<string> dataSetFolderPath_ = ((object[]) dataSetFolderPath)?.Cast<string>().ToList();
                // The locator array is converted to object elements in the same order for COM
                // clients.
                return this.ListDataSetWriterLocators(publishedDataSetName_, dataSetFolderPath_).Cast<object>().ToArray();
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// The annotation promises COM callers a non-null collection, which relies on the abstract
        /// method never returning null.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        StringCollection ComTypes._UAReadOnlyPubSubConfiguration.ListDataSetWriterNames([NotNull] string pubSubConnectionName,
            string writerGroupName)
        {
            try
            {
                // Nulls become empty strings, so a lookup with a null name runs against an empty
                // name instead of failing as an argument error.
                return ListDataSetWriterNames(pubSubConnectionName ?? "", writerGroupName ?? "");
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        UAQualifiedNameSet ComTypes._UAReadOnlyPubSubConfiguration.ListExtensionFieldQualifiedNames(
            [NotNull] string publishedDataSetName, object dataSetFolderPath)
        {
            try
            {
                string publishedDataSetName_ = publishedDataSetName ?? "";
                IReadOnlyList<string> dataSetFolderPath_ = ((object[]) dataSetFolderPath)?.Cast<string>().ToList();
                // The set is returned unchanged. A null path remains null and is checked by the
                // abstract method.
                return ListExtensionFieldQualifiedNames(publishedDataSetName_, dataSetFolderPath_);
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        object ComTypes._UAReadOnlyPubSubConfiguration.GetExtensionFieldValue([NotNull] string publishedDataSetName,
            object dataSetFolderPath, object extensionFieldQualifiedName)
        {
            // initial check
            Always.RequiresNotNull((extensionFieldQualifiedName), nameof(extensionFieldQualifiedName));
            try
            {
                string publishedDataSetName_ = publishedDataSetName ?? "";
                IReadOnlyList<string> dataSetFolderPath_ = ((object[]) dataSetFolderPath)?.Cast<string>().ToList();
                // The non-null check above has already run. The value is passed through once more
                // before the cast, so a non-UAQualifiedName object throws InvalidCastException,
                // which is not an OperationException and therefore reaches the caller unchanged.
                UAQualifiedName extensionFieldQualifiedName_ =
                    (UAQualifiedName) Always.PassThroughNonNull(extensionFieldQualifiedName,
                        nameof(extensionFieldQualifiedName));
                // This resolves to an extension method, because no abstract member of this name is
                // declared here.
                return this.GetExtensionFieldValue(publishedDataSetName_, dataSetFolderPath_, extensionFieldQualifiedName_);
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        object[] ComTypes._UAReadOnlyPubSubConfiguration.GetMultipleExtensionFieldValues([NotNull] string publishedDataSetName,
            object dataSetFolderPath, object extensionFieldQualifiedNameList)
        {
            // Initial check
            Always.RequiresNotNull(extensionFieldQualifiedNameList, "extensionFieldQualifiedNameList");

            try
            {
                string publishedDataSetName_ = publishedDataSetName ?? "";
                IReadOnlyList<string> dataSetFolderPath_ = ((object[]) dataSetFolderPath)?.Cast<string>().ToList();
                // The list of names must be an object array whose elements are all
                // UAQualifiedName. A wrong element type throws during Cast as the list is copied.
                // The null check before the try only covers the array itself, not its elements.
                IReadOnlyList<UAQualifiedName> extensionFieldQualifiedNameList_ =
                    ((object[]) extensionFieldQualifiedNameList).Cast<UAQualifiedName>().ToList();
                // The ValueResult array is re-boxed as an object array for COM. Results keep the
                // same order and count as the requested names; for example, three names give three
                // entries.
                return this.GetMultipleExtensionFieldValues(publishedDataSetName_, dataSetFolderPath_,
                    extensionFieldQualifiedNameList_).Cast<object>().ToArray();
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        UAPublishedDataItemsElement ComTypes._UAReadOnlyPubSubConfiguration.GetPublishedDataItemsElement(
            [NotNull] string publishedDataSetName, object dataSetFolderPath)
        {
            try
            {
                string publishedDataSetName_ = publishedDataSetName ?? "";
                // A null array is allowed and passes through as null, but an array that contains
                // any null element is rejected before it is converted. This differs from the
                // sibling members, which let null elements reach the abstract method.
                IReadOnlyList<string> dataSetFolderPath_ =
                    (Always.PassThroughNullOrAllNonNull((object[]) dataSetFolderPath,
                        nameof(dataSetFolderPath)))?.Cast<string>().ToList();
                // The conversion happens inside the try, so argument errors from the check
                // propagate as is, since they are not OperationException.
                return this.GetPublishedDataItemsElement(publishedDataSetName_, dataSetFolderPath_);
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        UAPublishedDataSetElement ComTypes._UAReadOnlyPubSubConfiguration.GetPublishedDataSetElement(object dataSetFolderPath,
            [NotNull] string publishedDataSetName)
        {
            // Initial check
            Always.RequiresNullOrAllNotNull((object[]) dataSetFolderPath, nameof(dataSetFolderPath));

            try
            {
                string publishedDataSetName_ = publishedDataSetName ?? "";
                IReadOnlyList<string> dataSetFolderPath_ = ((object[]) dataSetFolderPath)?.Cast<string>().ToList();
                // The COM parameter order is the folder path first and then the name, but the call
                // underneath takes the name first.
                return this.GetPublishedDataSetElement(publishedDataSetName_, dataSetFolderPath_);
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        StringCollection ComTypes._UAReadOnlyPubSubConfiguration.ListPublishedDataSetNames(object dataSetFolderPath,
            bool recursive)
        {
            // Initial check
            Always.RequiresNotNull(dataSetFolderPath, nameof(dataSetFolderPath));
            // The same pre-checks as the folder listing apply: the array must be non-null and
            // contain no null segments. The recursive flag is passed on unchanged.
            List<string> dataSetFolderPath_ = ((object[]) dataSetFolderPath).Cast<string>().ToList();
            Always.RequiresAllNotNull(dataSetFolderPath_, nameof(dataSetFolderPath));

            try
            {
                // Operation failures are unwrapped, as in the other members.
                return ListPublishedDataSetNames(dataSetFolderPath_, recursive);
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        ComTypes._UAPublishedDataSetSourceElement ComTypes._UAReadOnlyPubSubConfiguration.GetPublishedDataSetSourceElement(
            [NotNull] string publishedDataSetName, [NotNull] object dataSetFolderPath)
        {
            try
            {
                string publishedDataSetName_ = publishedDataSetName ?? "";
                IReadOnlyList<string> dataSetFolderPath_ = ((object[]) dataSetFolderPath)?.Cast<string>().ToList();
                // The concrete source element is returned through its COM interface type.
                return this.GetPublishedDataSetSourceElement(publishedDataSetName_, dataSetFolderPath_);
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        UAPublishedEventsElement ComTypes._UAReadOnlyPubSubConfiguration.GetPublishedEventsElement([NotNull] string publishedDataSetName,
            [NotNull] object dataSetFolderPath)
        {
            // The array cast happens inside this check, before the try block. A null path is
            // accepted, but a non-array value throws InvalidCastException without being unwrapped,
            // and null elements are rejected as an argument error.
            Always.RequiresNullOrAllNotNull((object[]) dataSetFolderPath, nameof(dataSetFolderPath));
            try
            {
                string publishedDataSetName_ = publishedDataSetName ?? "";
                IReadOnlyList<string> dataSetFolderPath_ = ((object[]) dataSetFolderPath)?.Cast<string>().ToList();
                // A null path passed the check above and is forwarded as null.
                return this.GetPublishedEventsElement(publishedDataSetName_, dataSetFolderPath_);
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        UAPubSubConfigurationElement ComTypes._UAReadOnlyPubSubConfiguration.GetPubSubConfigurationElement()
        {
            try
            {
                // There are no arguments to convert; only the error unwrapping applies.
                return GetPubSubConfigurationElement();
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        UAWriterGroupElement ComTypes._UAReadOnlyPubSubConfiguration.GetWriterGroupElement([NotNull] string pubSubConnectionName,
            string writerGroupName)
        {
            try
            {
                // Both names are mapped from null to empty, matching FindWriterGroupElement.
                return this.GetWriterGroupElement(pubSubConnectionName ?? "", writerGroupName ?? "");
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        StringCollection ComTypes._UAReadOnlyPubSubConfiguration.ListWriterGroupNames([NotNull] string pubSubConnectionName)
        {
            try
            {
                // A null connection name becomes an empty string and is looked up as a name.
                return ListWriterGroupNames(pubSubConnectionName ?? "");
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        bool ComTypes._UAReadOnlyPubSubConfiguration.HasDataSetFolder(object dataSetFolderPath, [NotNull] string dataSetFolderName)
        {
            // Initial check
            Always.RequiresNotNull(dataSetFolderPath, nameof(dataSetFolderPath));

            // The path must be a non-null object array of strings before the folder name is looked
            // up under it. Both checks run outside the try, so they are never unwrapped.
            List<string> dataSetFolderPath_ = ((object[])dataSetFolderPath).Cast<string>().ToList();
            Always.RequiresAllNotNull(dataSetFolderPath_, nameof(dataSetFolderPath));
            try
            {
                // A null folder name is mapped to an empty one after the path has been validated.
                return HasDataSetFolder(dataSetFolderPath_, dataSetFolderName ?? "");
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        bool ComTypes._UAReadOnlyPubSubConfiguration.HasExtensionField(string publishedDataSetName, object dataSetFolderPath,
            [NotNull] object extensionFieldQualifiedName)
        {
            // Initial check
            Always.RequiresNotNull(extensionFieldQualifiedName, nameof(extensionFieldQualifiedName));
            try
            {
                // A null published data set name is mapped to empty, as in the other members.
                string publishedDataSetName_ = publishedDataSetName ?? "";
                IReadOnlyList<string> dataSetFolderPath_ = ((object[]) dataSetFolderPath)?.Cast<string>().ToList();
                // This is a direct cast with no conversion, so a COM object of any other type
                // throws InvalidCastException. A null value was already rejected by the check
                // before the try.
                UAQualifiedName extensionFieldQualifiedName_ = (UAQualifiedName) extensionFieldQualifiedName;
                return HasExtensionField(publishedDataSetName_, dataSetFolderPath_, extensionFieldQualifiedName_);
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        object[] ComTypes._UAReadOnlyPubSubConfiguration.SearchPublishedDataSet(object dataSetFolderPath,
            [NotNull] string publishedDataSetName)
        {
            // Initial check
            Always.RequiresNotNull(dataSetFolderPath, nameof(dataSetFolderPath));

            // This runs before the try, so a wrong argument type surfaces directly as
            // InvalidCastException, the same as in the other folder-path members.
            List<string> dataSetFolderPath_ = ((object[])dataSetFolderPath).Cast<string>().ToList();
            // Null segments are refused here; an empty path is accepted.
            Always.RequiresAllNotNull(dataSetFolderPath_, nameof(dataSetFolderPath));
            try
            {
                string[] result = this.SearchPublishedDataSet(dataSetFolderPath_, publishedDataSetName ?? "");
                // A null search result is returned to COM as null rather than as an empty array. A
                // non-null string array is copied into an object array element by element.
                return result?.Cast<object>().ToArray();
            }
            catch (OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// This explicit implementation exposes the runtime type to COM. Inside it, the simple name
        /// GetType() binds to Object.GetType(), because an explicit interface member cannot be
        /// called by its simple name. The call therefore does not recurse, and it returns the
        /// concrete derived type rather than this abstract base.
        /// </summary>
        Type ComTypes._UAReadOnlyPubSubConfiguration.GetType()
        {
            return GetType();
        }

        #endregion // ComTypes._UAReadOnlyPubSubConfiguration Members
    }
}
