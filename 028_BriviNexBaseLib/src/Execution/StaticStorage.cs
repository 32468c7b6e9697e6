using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Execution
{
    ///<summary>
    /// Extensible static storage.
    ///</summary>
    /// <remarks>
    /// For special applications, such as software development tools or synchronous test case tools, it is useful
    /// to provide storage that allows global data modification by a global action. One such example is an online
    /// diagnostic tool that modifies a situation a running application by a global action.
    /// <para>
    /// This class provides a repository of typed values - a "typed singleton map". Users can add type and value pairs to this storage, and then retrieve these values
    /// anywhere across the running application through a simple interface. Please note that type is a central part of value retrieval, meaning that it is not enough to 
    /// just register the type, it is also important that the same type is later used when accessing the value. For example, if the type is registered with
    /// base interface, then the value cannot be later accessed using the actual type it inherits from, since the implicit conversion of type in declaration
    /// from implementing type to its implemented interface will cause a value retrieval failure.
    /// </para>
    /// <para>
    /// If the data required is an instance of a class, please see also <see cref="StaticEnvironment"/>, which wraps lifetime-limited usage of static storage.
    /// </para>
    /// <para>
    /// User is responsible for marking classes whose instances will be stored to this storage with the <see cref="SerializableAttribute"/>.
    /// </para>
    /// <para>
    /// Note: As a global mutable state, this class is inherently thread-unsafe; user is responsible for ensuring proper thread safety across an entire application. Most of the methods are un-synchronized throughout the call chain, with domain reload being the typical intended use.
    /// </para>
    ///
    /// </remarks>
    [ComVisible(false)]
    public static partial class StaticStorage
    {
        // ReSharper disable NotNullMemberIsNotInitialized
        /// <summary>
        /// Reference object for proper thread serialization.
        /// </summary>
        [NotNull]
        static readonly object Serialize;

        /// <summary>
        /// Stack of dictionaries that are filled with values.
        /// </summary>
        [NotNull]
        static readonly Stack<Dictionary<Type, object>> ValueDictionaryStack;

        // ReSharper restore NotNullMemberIsNotInitialized

        [ContractInvariantMethod]
        [UsedImplicitly]
        static void ClassInvariant()
        {
            // Both static fields are assigned only in the static constructor, so these invariants
            // hold after type initialization.
            Contract.Invariant(Serialize != null);
            Contract.Invariant(ValueDictionaryStack != null);
        }


        /// <summary>
        /// Initializes values.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static StaticStorage()
        {
            // The lock object is created before the stack, so it exists before any level is
            // entered.
            Serialize = new object();

            // Initialize the internal storage list and make sure that there is at least one dictionary in the stack.
            ValueDictionaryStack = new Stack<Dictionary<Type, object>>();

            // This must run after the stack is created, because Enter pushes onto it. It leaves at
            // least one level in place from the start.
            EnterNew();
        }


        /// <summary>
        /// Enters a new static level with the specified value dictionary.
        /// </summary>
        public static void Enter([NotNull] Dictionary<Type, object> valueDictionary)
        {
            // A null dictionary is rejected, so every stack level is a real dictionary.
            ContractUtils.RequiresNotNull(valueDictionary, "valueDictionary");


            #region Auto-generated code placeholder - Enter().

            #endregion
        }

        /// <summary>
        /// Pushes a new, empty defaults storage to the stack, e.g. switches to
        /// a new static level.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
        public static void EnterNew()
        {
            // Each call pushes a fresh, empty dictionary. Values from earlier levels are not
            // copied into it.
            Enter(new Dictionary<Type, object>());
        }

        /// <summary>
        /// Returns to the previous static level.
        /// </summary>
        [NotNull]
        public static Dictionary<Type, object> Leave()
        {
            // Leave is allowed only while a level exists. Calling it with no level fails with
            // InvalidOperationException.
            Contract.Requires<InvalidOperationException>(Level >= 1);
            // The caller receives the removed level's dictionary, never null. It could later be
            // passed to Enter again.
            ContractUtils.EnsuresNotNullResult<Dictionary<Type, object>>();


            #region Auto-generated code placeholder - Leave().

            return default(Dictionary<Type, object>);
            #endregion
        }

        /// <summary>
        /// Gets the value for the specified type (if it exists), or createsand stores a new instance for the specified type if it doesn't.
        /// </summary>
        [NotNull]
        public static T Value<T>()
            where T : new()
        {
            // The new() constraint lets a missing value be created on demand. That is why the
            // result can be promised non-null.
            ContractUtils.EnsuresNotNullResult<T>();


            #region Auto-generated code placeholder - Value().

            return default(T);
            #endregion
        }

        /// <summary>
        /// Event (notification) produced when new value is stored to the dictionary. Note that retrieval of existing value is not considered a change.
        /// </summary>
        [field: NonSerialized]
        public static event EventHandler Changed;

        /// <summary>
        /// Raises the <see cref="Changed"/> event.
        /// </summary>
        static void OnChanged()
        {
            // The sender is null because the event belongs to a static class with no instance.
            // EventArgs.Empty carries no data.
            if (Changed != null)
                Changed(null, EventArgs.Empty);
        }
    }
}
