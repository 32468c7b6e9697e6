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
using AddressSpace_DAPropertyElement = BriviNex.EasyOpc.DataAccess.AddressSpace.DAPropertyElement;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Composition.ComTypes;
using BriviNex.BaseLib.ComInterop;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes
{
    /// <summary>
    /// A collection of property elements (<see cref="DAPropertyElement"/>), keyed by their names.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores", Justification = "_Edbl")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", Justification = "_Edbl")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I", Justification = "_Edbl")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAPropertyElement", Justification = "Reviewed.")]
    [ComVisible(true)]
    [Guid("885CD305-2CF6-49B0-9CE5-4A1FE9794374")]
    [Description("A collection of property elements (DAPropertyElement), keyed by their names.")]
    [Collection(typeof(AddressSpace.DAPropertyElement))]
    [KeyedCollection(typeof(DAPropertyDescriptor), typeof(AddressSpace.DAPropertyElement)), InterfaceKind(ComInterfaceKind.Dictionary, AllowWiderInputs = true)]
    [ContractClass(typeof(DAPropertyElementCollectionContract))]
    [CLSCompliant(false)]
    public interface _DAPropertyElementCollection
    {
        /// <summary>
        /// Gets the element with the specified key.
        /// </summary>
        /// <remarks>
        /// If you specify a non-existent key when getting a value, an exception is thrown. 
        /// </remarks>
        [NotNull]
        AddressSpace.DAPropertyElement this[[NotNull] object key] { [Description("Gets the element with the specified key.")] get; }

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
        bool Contains([NotNull] object key);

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
        bool Remove([NotNull] object key);
    }
}
