using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.ServiceModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Navigation;
using System.Diagnostics.Contracts;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using AddressSpace_DANodeElement = BriviNex.EasyOpc.DataAccess.AddressSpace.DANodeElement;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Composition.ComTypes;
using BriviNex.BaseLib.ComInterop;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes
{
    /// <summary>
    /// A collection of node elements (<see cref="DANodeElement"/>), keyed by their names.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification = "_Edbl")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", Justification = "_Edbl")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I", Justification = "_Edbl")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DANodeElement", Justification = "Reviewed.")]
    [ComVisible(true)]
    [Guid("D31E5208-EA12-40C5-A0BF-FC719EE76F48")]
    [Description("A collection of node elements (DANodeElement), keyed by their names.")]
    [Collection(typeof(AddressSpace.DANodeElement))]
    [KeyedCollection(typeof(string), typeof(AddressSpace.DANodeElement)), InterfaceKind(ComInterfaceKind.Dictionary, AllowWiderInputs = true)]
    [ContractClass(typeof(DANodeElementCollectionContract))]
    [CLSCompliant(false)]
    public interface _DANodeElementCollection
    {
        /// <summary>
        /// Gets the element with the specified key.
        /// </summary>
        /// <remarks>
        /// If you specify a non-existent key when getting a value, an exception is thrown. 
        /// </remarks>
        [NotNull]
        AddressSpace.DANodeElement this[[CanBeNull] string key] { [Description("Gets the element with the specified key.")] get; }

        /// <summary>
        /// Gets the number of elements actually contained in the collection.
        /// </summary>
        int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        [NotNull]
        [Description("Returns an enumerator that iterates through a collection.")]
        System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// Adds an object to the end of the collection.
        /// </summary>
        /// <param name="item">
        /// The object to be appended to the end of the collection. 
        /// </param>
        /// <remarks>
        /// If the collection is read-only or has a fixed size, this method returns E_NOTIMPL.
        /// </remarks>
        [Description("Adds an object to the end of the collection.")]
        void Add([NotNull] object item);

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        /// <remarks>
        /// If the collection is read-only or has a fixed size, this method returns E_NOTIMPL.
        /// </remarks>
        [Description("Removes all elements from the collection.")]
        void Clear();

        /// <summary>
        /// Determines whether the collection contains an element with the specified key.
        /// </summary>
        [Description("Determines whether the collection contains an element with the specified key.")]
        bool Contains([CanBeNull] string key);

        /// <summary>
        /// Removes the element with the specified key from the collection.
        /// </summary>
        /// <returns>
        /// True if the element is successfully removed; otherwise, false.
        /// </returns>
        /// <remarks>
        /// If the collection is read-only or has a fixed size, this method returns E_NOTIMPL.
        /// </remarks>
        [Description("Removes the element with the specified key from the collection.")]
        bool Remove([CanBeNull] string key);
    }
}
