using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{
    /// <summary>
    /// A collection of application elements (typically servers), keyed by their discovery URLs.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("77CE0F30-375B-4F26-A772-DB53BDEE0C60")]
    [InterfaceKind(ComInterfaceKind.DualInterface, AllowWiderInputs = true)]
    [ContractClass(typeof(_UAApplicationElementCollectionContract))]
    [KeyedCollection(typeof(string), typeof(UAApplicationElement))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores",
        Justification = "Underscore prefix for the '...Class' interfaces to prevent namespace conflicts.")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix",
        Justification = "This interface provides the Item method which will cause confusion for non-English programmers")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I",
        Justification = "Matches the Class name.")]
    public interface _UAApplicationElementCollection
    {
        /// <summary>
        /// Gets the element with the specified key.
        /// </summary>
        [NotNull]
        UAApplicationElement this[[CanBeNull] string key] { get; }

        /// <summary>
        /// Gets the number of elements actually contained in the collection.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        [NotNull]
        System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// Adds an object to the end of the collection.
        /// </summary>
        void Add([NotNull] object item);

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        void Clear();

        /// <summary>
        /// Determines whether the collection contains an element with the specified key.
        /// </summary>
        bool Contains([CanBeNull] string key);

        /// <summary>
        /// Removes the element with the specified key from the collection.
        /// </summary>
        bool Remove([CanBeNull] string key);
    }
}
