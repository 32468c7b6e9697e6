/*
 * Declares three COM-visible interfaces through which COM clients reach event notifications.
 * _UAEventData carries one notification. _UAEventFilter decides which notifications are reported
 * and which fields come back with each one. _UAFieldResultDictionary maps each selected field to
 * its result. By their descriptions, the fields named in a filter's SelectClauses are the ones
 * whose results appear in an event data's FieldResults. Each interface names a Code Contracts
 * class through ContractClass, and the argument and result conditions for its members live in that
 * class.
 */
#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AlarmsAndConditions;
using BriviNex.EasyOpc.UA.Filtering;

#endregion

// ReSharper disable InconsistentNaming
namespace BriviNex.EasyOpc.UA.ComTypes
{
    /// <summary>
    /// Contains event notification information.
    /// </summary>
    [CLSCompliant(false)]
    [Description("Contains event notification information.")]
    [Guid("865781B1-A39D-4513-A283-6234A3205CDB")]
    [InterfaceKind(ComInterfaceKind.Wrapper)]
    [ComVisible(true)]
    [MembersFrom(typeof(_Info))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    // ReSharper restore InconsistentNaming
    [ContractClass(typeof(UAEventDataContract))]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    // ReSharper disable once InconsistentNaming
    public interface _UAEventData
    {
        /// <summary>
        /// COM clients see only the members an interface declares, not those inherited from Object,
        /// so GetType is declared again here to let them query the runtime type. It is annotated as
        /// possibly returning null.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// DISPID 0 is the COM default member, so a script that uses the object as a plain value,
        /// for instance when printing it, gets this string.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Clone returns object, so a caller must cast the copy back to the event data type. It is
        /// annotated never to return null.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// Read-only and annotated never null, so callers can read base event properties from it
        /// without a null check.
        /// </summary>
        [NotNull]
        UABaseEventObject BaseEvent
        {
            [Description("Base event object.")]
            get;
        }

        /// <summary>
        /// Null is listed as an invalid value paired with ArgumentNullException, so the setter must
        /// be given a dictionary, never null.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        UAFieldResultDictionary FieldResults
        {
            [Description("Results for each of the fields in the select clauses of the event filter.")]
            get;
            set;
        }

        /// <summary>
        /// The field is typed object so automation callers can pass it as a variant. The field must
        /// not be null, but the value may be null.
        /// </summary>
        [Description("Sets a value of specified field in the event data.")]
        void SetFieldValue([NotNull] object attributeField, [CanBeNull] object value);

        /// <summary>
        /// Follows the Try pattern: the result tells whether the field was found. When it is false,
        /// value is annotated as possibly null, and COM callers receive it as a by-reference
        /// argument.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        [Description("Attempts to retrieve a value of specified field from the event data.")]
        bool TryGetFieldValue([NotNull] object attributeField, [CanBeNull] out object value);
    }

    /// <summary>
    /// Defines the conditions under which an event notification should be reported.
    /// </summary>
    [CLSCompliant(false)]
    [Description("Defines the conditions under which an event notification should be reported.")]
    [Guid("5E9D0A8F-D791-4FE8-856F-C4699F7C2A46")]
    [InterfaceKind(ComInterfaceKind.Wrapper)]
    [ComVisible(true)]
    [MembersFrom(typeof(_Parameters))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    // ReSharper restore InconsistentNaming
    [ContractClass(typeof(_UAEventFilterContract))]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    // ReSharper disable once InconsistentNaming
    public interface _UAEventFilter
    {
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// The getter is annotated never null, while the setter accepts null. Readers should
        /// therefore test for an empty string, which the description gives as meaning no standard
        /// name.
        /// </summary>
        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Unlike WhereClause, this collection must not be null: null is listed as an invalid value
        /// paired with ArgumentNullException.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        _UAAttributeFieldCollection SelectClauses
        {
            [Description("Collection of the attribute fields to return with each Event in a Notification.")]
            get;
            set;
        }

        /// <summary>
        /// Null is allowed here and means no where clause is set. There is no null rule on the
        /// setter, in contrast to SelectClauses.
        /// </summary>
        [CanBeNull]
        UAContentFilterElement WhereClause
        {
            [Description("The criteria limiting the Notifications.")]
            get;
            set;
        }
    }

    /// <summary>
    /// This is a dictionary where the key is an attribute field, and the value is a value result
    /// of that field.
    /// </summary>
    [CLSCompliant(false)]
    [Description("This is a dictionary where the key is an attribute field, and the value is a value result of that field.")]
    [Guid("30ECB8F5-C32F-40F0-BD69-397417BC354A")]
    [InterfaceKind(ComInterfaceKind.DictionaryWrapper)]
    [Dictionary(typeof(UAAttributeField), typeof(ValueResult))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    // ReSharper restore InconsistentNaming
    [ContractClass(typeof(UAFieldResultDictionaryContract))]
    [ComVisible(true)]
    // ReSharper disable once InconsistentNaming
    public interface _UAFieldResultDictionary
    {
        /// <summary>
        /// The key is typed object so COM callers can pass a UAAttributeField as a variant, while
        /// the Dictionary attribute fixes UAAttributeField keys and ValueResult values. The indexer
        /// is read-only, so entries can only enter through Add.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        ValueResult this[[NotNull] object key]
        {
            [Description("Gets the element with the specified key.")]
            get;
        }

        int Count
        {
            [Description("Gets the number of elements actually contained in the collection.")]
            get;
        }

        [Description("Returns an enumerator that iterates through a collection.")]
        [NotNull]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Neither key nor item may be null. Item is typed object but, per the Dictionary
        /// attribute, holds a ValueResult.
        /// </summary>
        [Description("Adds an element with the provided key and value to the dictionary.")]
        void Add([NotNull] object key, [NotNull] object item);

        [Description("Removes all elements from the collection.")]
        void Clear();

        [Description("Determines whether the dictionary contains an element with the specified key.")]
        bool ContainsKey([NotNull] object key);

        /// <summary>
        /// Returns whether an entry for the key was found and removed.
        /// </summary>
        [Description("Removes the element with the specified key from the collection.")]
        bool Remove([NotNull] object key);

        /// <summary>
        /// Gives false rather than failing when the key is absent, and value may then be null. It
        /// is typed object, so callers cast it to ValueResult.
        /// </summary>
        [Description("Gets the value associated with the specified key.")]
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        bool TryGetValue([NotNull] object key, [CanBeNull] out object value);
    }
}
