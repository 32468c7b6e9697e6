#pragma warning disable 1591

#define CODE_ANALYSIS
#define CONTRACTS_FULL

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Windows;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal.Utilities
{
    /// <summary>
    /// Contract surface for finding named elements and name scopes in the element tree; only a few
    /// lookups carry real bodies.
    /// </summary>
    internal static class NameScopeHelper
    {
        /// <summary>
        /// Wraps an action so it can be hooked to initialization events; the invariant below
        /// requires the action to be non-null.
        /// </summary>
        private class DoAction
        {
            [NotNull]
            private readonly Action _action;

            public DoAction([NotNull] Action action)
            {
                ContractUtils.RequiresNotNull(action, "action");
            }

            /// <summary>
            /// Handler shapes match the standard event signature, so both sender and arguments must
            /// be non-null.
            /// </summary>
            public void Initialized([NotNull] object sender, [NotNull] EventArgs e)
            {
                ContractUtils.RequiresNotNull(sender, "sender");
                ContractUtils.RequiresNotNull(e, "e");
            }

            public void NameResolver_OnNameScopeInitializationComplete([NotNull] object sender, [NotNull] EventArgs e)
            {
                ContractUtils.RequiresNotNull(sender, "sender");
                ContractUtils.RequiresNotNull(e, "e");
            }

            [System.Diagnostics.Contracts.ContractInvariantMethod]
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                // Ties the field to the constructor precondition: a DoAction never holds a null
                // action.
                System.Diagnostics.Contracts.Contract.Invariant(_action != null);
            }
        }

        /// <summary>
        /// Find element result.
        /// </summary>
        public enum FindElementResult
        {
            /// <summary>
            /// Doesn't matter.
            /// </summary>
            None = 0,
            /// <summary>
            /// Element was found.
            /// </summary>
            Found = 0,
            /// <summary>
            /// Element wasn't found.
            /// </summary>
            NotFound,
            /// <summary>
            /// Element wasn't found, but we might need to wait for initialization of root.
            /// </summary>
            WaitToInitialize,
            /// <summary>
            /// Current application is unknown.
            /// </summary>
            UnknownCurrentApplication,
            /// <summary>
            /// Main window (the root) is unknown for current application.
            /// </summary>
            UnknownMainWindow,
            /// <summary>
            /// Found object is not framework element.
            /// </summary>
            IsNotFrameworkElement,
            /// <summary>
            /// Target object is unknown.
            /// </summary>
            UnknownTargetObject,
            /// <summary>
            /// Scope owner is unknown.
            /// </summary>
            UnknownScopeOwner,
            /// <summary>
            /// Context is unknown.
            /// </summary>
            UnknownContext,
        }

        /// <summary>
        /// Reserved lookup key for the scope root; the brackets set it apart from ordinary element
        /// names.
        /// </summary>
        [JetBrains.Annotations.NotNullAttribute]
        public const string RootElementName = "[Root]";

        [JetBrains.Annotations.NotNullAttribute]
        public const string TargetElementName = "[Target]";

        /// <summary>
        /// Returns the value of the <c>DesignerProperties.IsInDesignMode</c> dependency property.
        /// </summary>
        /// <returns>
        /// true if this control is in DesignMode; otherwise, false.
        /// </returns>
        public static bool IsDesignMode()
        {
            // We need to use a DependencyObject - old dependency property, therefore no contract return.
            return System.ComponentModel.DesignerProperties.GetIsInDesignMode(new DependencyObject());
        }

        /// <summary>
        /// Finds out whether XAML is being read in run time (e.g. application is being loaded from/started from XAML).
        /// </summary>
        /// <param name="context">Markup context.</param>
        /// <returns>Presentation context provider; <see langword="null" /> if not being read from XAML in run-time.
        /// </returns>
        [CanBeNull]
        public static PresentationContextProvider IsReadingXamlInRuntime([CanBeNull] System.ComponentModel.ITypeDescriptorContext context)
        {
            // No contracts - the "null" return has a meaning

            // Check ITypeDescriptorContext and its properties for null - we cannot continue
            if (context == null)
                return null;
            // Each of these being set means a design-time or property context, not a bare XAML
            // read, so the method declines.
            if (context.Container != null)
                return null;
            if (context.Instance != null)
                return null;
            if (context.PropertyDescriptor != null)
                return null;

            // This functionality doesn't really make any sense at design time (Visual Studio is always using XAML).
            // We'd just results into too many errors if we tried to update data bindings at design-time.
            if (IsDesignMode())
                return null;

            // Create a fictive presentation context from the XAML context
            var presentationContext = new PresentationContext(context);
            // If service not available, we just don't know
            if (presentationContext.NameResolver == null)
                return null;
            // Both the name resolver and the root provider are needed later, so a context missing
            // either is not returned.
            if (presentationContext.RootObjectProvider == null)
                return null;
            // Clear unneeded
            presentationContext.TargetObject = null;

            // Done
            return new PresentationContextProvider { PresentationContext = presentationContext };
        }

        /// <summary>
        /// Finds an element in the name-indexed database.
        /// The user can specify the name of the element in the <c>Name</c> property, and this method
        /// will find it.
        /// </summary>
        /// <param name="name">Name of the element.</param>
        /// <param name="contextProvider">Context provider.</param>
        /// <returns> Element; <see langword="null" /> when not found.</returns>
        /// <exception cref="ArgumentNullException"> Argument <paramref name="name" /> is <see langword="null" />.
        /// </exception>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#")]
        public static FrameworkElement FindElement([NotNull] string name, [CanBeNull] IPresentationContextProvider contextProvider)
        {
            // The context provider may be null; only the name is required.
            ContractUtils.RequiresNotNull(name, "name");

            // No postconditions (yet)
            return null;
        }

        /// <summary>
        /// Finds a namescoped object (possibly partial name) in the name-indexed database.
        /// The user can specify the name of the element in the <c>Name</c> property, and this method
        /// will find it.
        /// </summary>
        /// <param name="name">Name of the element.</param>
        /// <param name="contextProvider">Context provider.</param>
        /// <param name="onlySingleName">Whether only single <paramref name="name" /> is expected.</param>
        /// <returns> Object; <see langword="null" /> when not found.</returns>
        /// <exception cref="ArgumentNullException"> Argument <paramref name="name" /> is <see langword="null" />.
        /// </exception>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#")]
        public static object FindObject([NotNull] string name, [CanBeNull] IPresentationContextProvider contextProvider, bool onlySingleName)
        {
            // Same precondition as the other overloads; onlySingleName does not change the
            // argument rules.
            ContractUtils.RequiresNotNull(name, "name");

            // No postconditions (yet)
            return null;
        }

        /// <summary>
        /// Finds a namescoped object (possibly partial name) in the name-indexed database.
        /// The user can specify the name of the element in the <c>Name</c> property, and this method
        /// will find it.
        /// </summary>
        /// <param name="name">Name of the element.</param>
        /// <param name="dependencyObject">Dependency object (scope root).</param>
        /// <returns> Object; <see langword="null" /> when not found.</returns>
        /// <exception cref="ArgumentNullException"> Argument <paramref name="name" /> is <see langword="null" />.
        /// </exception>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#")]
        public static object FindObject([NotNull] string name, [CanBeNull] DependencyObject dependencyObject)
        {
            // A null scope root is allowed here; only the name is required.
            ContractUtils.RequiresNotNull(name, "name");

            // No postconditions (yet)
            return null;
        }

        /// <summary>
        /// Finds an element in the name-indexed database.
        /// The user can specify the name of the element in the <c>Name</c> property, and this method
        /// will find it.
        /// </summary>
        /// <param name="name">Name of the element.</param>
        /// <param name="contextProvider">Context provider.</param>
        /// <param name="element">Element that is retrieved.</param>
        /// <returns> A value that says how the element was found or why it wasn't found.</returns>
        /// <exception cref="ArgumentNullException"> Argument <paramref name="name" /> is <see langword="null" />.</exception>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#")]
        public static FindElementResult FindElement([NotNull] string name, [CanBeNull] IPresentationContextProvider contextProvider, [CanBeNull] out FrameworkElement element)
        {
            // None and Found are both 0, so the default result reads as Found; callers must check
            // the out element too.
            ContractUtils.RequiresNotNull(name, "name");

            // No postconditions (yet)
            element = null;
            // default(FindElementResult) is 0, which is Found as well as None.
            return default(FindElementResult);
        }

        /// <summary>
        /// Finds an element in the name-indexed database.
        /// The user can specify the name of the element in the <c>Name</c> property, and this method
        /// will find it.
        /// </summary>
        /// <param name="name">Name of the element.</param>
        /// <param name="contextProvider">Context provider.</param>
        /// <param name="action">Action.</param>
        /// <param name="element">Element that is retrieved.</param>
        /// <returns> A value that says how the element was found or why it wasn't found.</returns>
        /// <exception cref="ArgumentNullException"> Argument <paramref name="name" /> is <see langword="null" />.
        /// </exception>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
        public static FindElementResult FindElement([NotNull] string name, [CanBeNull] IPresentationContextProvider contextProvider, [CanBeNull] Action action, [CanBeNull] out FrameworkElement element)
        {
            // The action may be null; only the name is required.
            ContractUtils.RequiresNotNull(name, "name");

            // No postconditions (yet)
            element = null;
            return default(FindElementResult);
        }

        /// <summary>
        /// Returns all the element names in the database (snapshot).
        /// </summary>
        /// <param name="contextProvider">Context provider.</param>
        /// <returns> Collection of <see cref="string" /> values. Unless an error occurs, capacity of the array
        /// matches its <c>Count</c>.</returns>
        [NotNull]
        public static ICollection GetElementNames([CanBeNull] IPresentationContextProvider contextProvider)
        {
            // No preconditions

            ContractUtils.EnsuresNotNullResult<ICollection>();
            // The null return only satisfies the compiler; the ensures call above promises a
            // non-null collection to callers.
            return null;
        }

        /// <summary>
        /// Returns all the secondary element names in the namescope (snapshot).
        /// </summary>
        /// <param name="contextProvider">Context provider.</param>
        /// <returns> Collection of <see cref="NamedReference" /> values. Unless an error occurs, capacity of the
        /// array matches its <c>Count</c>.</returns>
        [NotNull]
        public static ICollection GetNamedReferences([CanBeNull] IPresentationContextProvider contextProvider)
        {
            // No preconditions

            ContractUtils.EnsuresNotNullResult<ICollection>();
            return null;
        }

        /// <summary>
        /// Returns all the components in the namescope (snapshot).
        /// </summary>
        /// <param name="contextProvider">Context provider.</param>
        /// <returns> Collection of <see cref="NamedComponent" /> values. Unless an error occurs, capacity of the
        /// array matches its <c>Count</c>.</returns>
        [NotNull]
        public static ICollection GetNamedComponents([CanBeNull] IPresentationContextProvider contextProvider)
        {
            // No preconditions

            ContractUtils.EnsuresNotNullResult<ICollection>();
            return null;
        }

        /// <summary>
        /// Returns all the elements in the namescope (snapshot).
        /// </summary>
        /// <param name="contextProvider">Context provider.</param>
        /// <returns> Collection of <see cref="NamedElement" /> values. Unless an error occurs, capacity of the
        /// array matches its <c>Count</c>.</returns>
        [NotNull]
        public static ICollection GetNamedElements([CanBeNull] IPresentationContextProvider contextProvider)
        {
            // No preconditions

            ContractUtils.EnsuresNotNullResult<ICollection>();
            return null;
        }

        /// <summary>
        /// Returns the element registered for the name in the current scope.
        /// Once element is registered, you can later on retrieve it with the <c>FindObject</c> method.
        /// </summary>
        /// <param name="scopedElement">Scoped element (element that needs to be registered).</param>
        /// <param name="contextProvider">Context provider.</param>
        /// <returns> Registered element; <see langword="null" /> when not found.</returns>
        /// <exception cref="ArgumentNullException"> Argument <paramref name="scopedElement" /> is <see langword="null" />.
        /// </exception>
        [CanBeNull]
        public static string GetRegisteredName([NotNull] object scopedElement, [CanBeNull] IPresentationContextProvider contextProvider)
        {
            // The element to look up is required; a null provider is allowed and the result may
            // still be null.
            ContractUtils.RequiresNotNull(scopedElement, "scopedElement");

            // No postconditions (yet)
            return null;
        }

        /// <summary>
        /// Returns a new unique name for the element.
        /// </summary>
        /// <param name="baseName">Base name.</param>
        /// <param name="dependencyObject">Dependency object.</param>
        /// <returns> A new unique name.</returns>
        /// <exception cref="ArgumentNullException"> Argument <paramref name="baseName" /> is <see langword="null" />,
        ///  argument <paramref name="dependencyObject" /> is <see langword="null" />.</exception>
        [NotNull]
        public static string GetNewUniqueName([NotNull] string baseName, [NotNull] DependencyObject dependencyObject)
        {
            // Both the base name and the scope object are required; the result is promised
            // non-null.
            ContractUtils.RequiresNotNull(baseName, "baseName");
            ContractUtils.RequiresNotNull(dependencyObject, "dependencyObject");

            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }

        /// <summary>
        /// Returns a new unique name for the element.
        /// </summary>
        /// <param name="baseName">Base name.</param>
        /// <param name="names">Enumeration of names.</param>
        /// <returns> A new unique name.</returns>
        /// <exception cref="ArgumentNullException">Argument <paramref name="baseName" /> is <see langword="null" />.
        /// Argument <paramref name="names" /> is <see langword="null" />.</exception>
        [NotNull]
        public static string GetNewUniqueName([NotNull] string baseName, [NotNull] System.Collections.Generic.IEnumerable<string> names)
        {
            // An empty names sequence is allowed; only a null one is rejected.
            ContractUtils.RequiresNotNull(baseName, "baseName");
            ContractUtils.RequiresNotNull(names, "names");

            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }

        /// <summary>
        /// Returns a new unique name for the element.
        /// </summary>
        /// <param name="baseName">Base name.</param>
        /// <param name="containsName">Function determining whether there is a name in given scope.</param>
        /// <returns> A new unique name.</returns>
        /// <exception cref="ArgumentNullException"> Argument <paramref name="baseName" /> is <see langword="null" />.
        /// Argument <paramref name="containsName" /> is <see langword="null" />.</exception>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public static string GetNewUniqueName([NotNull] string baseName, [NotNull] Func<string, bool> containsName)
        {
            // Both the base name and the predicate are required.
            ContractUtils.RequiresNotNull(baseName, "baseName");
            ContractUtils.RequiresNotNull(containsName, "containsName");

            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }

        /// <summary>
        /// Finds the root from captured NonPublic context.
        /// </summary>
        /// <param name="serviceProvider">Service provider.</param>
        /// <returns> Root.</returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "NonPublic")]
        public static object FindRootFromNonPublicContext([CanBeNull] IServiceProvider serviceProvider)
        {
            // No preconditions

            if (serviceProvider == null)
                return null;

            // Reads private fields by reflection; if either field is missing or empty the result
            // is null rather than an exception.
            object root = null;
            Type serviceProviderType = serviceProvider.GetType();
            // Instance and NonPublic together are needed, since a non-public field is not found
            // with default binding flags.
            FieldInfo contextField = serviceProviderType.GetField("_context", BindingFlags.Instance | BindingFlags.NonPublic);
            object context = (contextField != null) ? contextField.GetValue(serviceProvider) : null;
            if (context != null)
            {
                Type contextType = context.GetType();
                FieldInfo rootElementField = contextType.GetField("_rootElement", BindingFlags.Instance | BindingFlags.NonPublic);
                // A missing field on the context type also yields null.
                if (rootElementField != null)
                    root = rootElementField.GetValue(context);
            }

            return root;
        }

        /// <summary>
        /// Finds the name scope defined by any of the object's ancestors.
        /// </summary>
        /// <param name="anyObject">Arbitrary object containing name scope anywhere in its ancestry.</param>
        /// <returns>Name scope object.</returns>
        /// <exception cref="ArgumentNullException">Argument <paramref name="anyObject" /> is <see langword="null" />.
        /// </exception>
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object")]
        public static object FindDesignTimeNameScope([NotNull] object anyObject)
        {
            // The object is required; a null result means no design-time scope was found.
            ContractUtils.RequiresNotNull(anyObject, "anyObject");

            // No postconditions (yet)
            return null;
        }

        /// <summary>
        /// Returns all the element names in the database (snapshot).
        /// </summary>
        /// <param name="targetObject">Target object.</param>
        /// <param name="addRootIfExist">Whether the root should be included in the scope.</param>
        /// <returns> Collection of <see cref="string" /> values. Unless an error occurs, capacity of the array
        /// matches its <c>Count</c>.</returns>
        [NotNull]
        public static ICollection GetElementNames([CanBeNull] DependencyObject targetObject, bool addRootIfExist)
        {
            // No preconditions

            ContractUtils.EnsuresNotNullResult<ICollection>();
            return null;
        }

        /// <summary>
        /// Returns all the elements in the namescope (snapshot).
        /// </summary>
        /// <param name="targetObject">Target object.</param>
        /// <param name="addRootIfExist">Whether the root should be included in the scope.</param>
        /// <returns> Collection of <see cref="NamedElement" /> values. Unless an error occurs, capacity of the
        /// array matches its <c>Count</c>.</returns>
        [NotNull]
        public static ICollection GetNamedElements([CanBeNull] DependencyObject targetObject, bool addRootIfExist)
        {
            // No preconditions

            ContractUtils.EnsuresNotNullResult<ICollection>();
            return null;
        }

        /// <summary>
        /// Cleans up potential name escape characters, so that the result cannot be used as a simple name.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <returns> Name or path that cannot be used as simple name.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [LocalizationRequired(false)]
        public static string GetNameOrPath([NotNull] [LocalizationRequired(false)] string name)
        {
            // The name is required and the result is promised non-null, even when the input is
            // empty.
            ContractUtils.RequiresNotNull(name, "name");

            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }

        /// <summary>
        /// Registers a name for the object.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="scopedElement">Scoped element.</param>
        /// <param name="contextProvider">Context provider.</param>
        /// <returns> A value that indicates whether registration was successful.
        /// A value <see langword="false" />.
        /// Registration can fail e.g. when the scope (<c>INameScope</c>) is null.</returns>
        /// <exception cref="ArgumentNullException"> Argument <paramref name="name" /> is <see langword="null" />.
        /// Argument <paramref name="scopedElement" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentException"> An
        /// element with this name exists in the <paramref name="contextProvider" /> or is null. -or-
        /// This method was called on a name scope that is read-only.</exception>
        public static bool RegisterName([NotNull] string name, [NotNull] object scopedElement, [CanBeNull] IPresentationContextProvider contextProvider)
        {
            // Both name and element are required; a null provider is allowed by this contract.
            ContractUtils.RequiresNotNull(name, "name");
            ContractUtils.RequiresNotNull(scopedElement, "scopedElement");
            // No postconditions (yet)
            return false;
        }

        /// <summary>
        /// Unregisters a name for an item.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="contextProvider">Context provider.</param>
        /// <returns> A value that says whether unregistration was successful.</returns>
        /// <exception cref="ArgumentNullException"> Argument <paramref name="name" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentException"> An element
        /// with this name does not exist in the <paramref name="contextProvider" /> or is null.</exception>
        public static bool UnregisterName([NotNull] string name, [CanBeNull] IPresentationContextProvider contextProvider)
        {
            // Only the name is required; the provider may be null.
            ContractUtils.RequiresNotNull(name, "name");
            // No postconditions (yet)
            return false;
        }

        /// <summary>
        /// Finds the root in the current namescope.
        /// </summary>
        /// <param name="contextProvider">Context provider.</param>
        /// <returns> Object that is the root in the current scope.</returns>
        [CanBeNull]
        public static DependencyObject FindRoot([CanBeNull] IPresentationContextProvider contextProvider)
        {
            // The root is stored under the reserved root name, so finding the root is a plain name
            // lookup.
            return FindObject(RootElementName, contextProvider, false) as DependencyObject;
        }

        /// <summary>
        /// Finds the root.
        /// </summary>
        /// <param name="obj">Object.</param>
        /// <returns> Root.</returns>
        [CanBeNull]
        public static DependencyObject FindRoot([NotNull] DependencyObject obj)
        {
            // Requires a starting object, though the root itself may be null.
            ContractUtils.RequiresNotNull(obj, "obj");

            // Nothing to verify
            return null;
        }

        /// <summary>
        /// Follows provider chains to the first dependency object; a null or non-provider object
        /// ends the walk with null.
        /// </summary>
        [CanBeNull]
        private static DependencyObject FindDependencyTarget([CanBeNull] object obj)
        {
            // A provider whose target points back to itself would loop forever; the walk relies on
            // chains ending.
            while (obj != null)
            {
                var dependencyObject = obj as DependencyObject;
                if (dependencyObject != null)
                    return dependencyObject;

                // A non-provider gives null through the conditional access, which ends the loop.
                var contextProvider = obj as IPresentationContextProvider;
                obj = contextProvider?.PresentationContext?.TargetObject;
            }

            return null;
        }

        /// <summary>
        /// Promises a non-null list even when the provider is null.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private static List<NamedElement> GetNamedElementsInternal([CanBeNull] IPresentationContextProvider contextProvider)
        {
            ContractUtils.EnsuresNotNullResult<List<NamedElement>>();
            // Nothing to verify
            return null;
        }

        /// <summary>
        /// Result and out object follow the same rules as the public FindElement overloads.
        /// </summary>
        private static FindElementResult FindObjectInternal([NotNull] string name, [CanBeNull] IPresentationContextProvider contextProvider, [CanBeNull] Action action, [CanBeNull] out object obj)
        {
            ContractUtils.RequiresNotNull(name, "name");

            // No contracts on disposable value
            // No postconditions (yet)
            obj = null;
            return default(FindElementResult);
        }

        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#")]
        private static FindElementResult FindObjectInternal([NotNullAttribute, LocalizationRequiredAttribute(false)] string name, [CanBeNull] DependencyObject dependencyObject, [CanBeNull] Action action, [CanBeNull] out object obj)
        {
            ContractUtils.RequiresNotNull(name, "name");

            // No contracts on disposable value
            // No postconditions (yet)
            obj = null;
            return default(FindElementResult);
        }

        /// <summary>
        /// Single-name lookup; the same null rules as FindObjectInternal apply.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#")]
        private static FindElementResult FindSingleObjectInternal([NotNull] string name, [CanBeNull] DependencyObject dependencyObject, [CanBeNull] Action action, [CanBeNull] out object obj)
        {
            ContractUtils.RequiresNotNull(name, "name");

            // No contracts on disposable value
            // No postconditions (yet)
            obj = null;
            return default(FindElementResult);
        }

        [NotNull]
        private static List<NamedElement> GetNamedElementsInternal([CanBeNull] DependencyObject targetObject, bool addRootIfExist)
        {
            ContractUtils.EnsuresNotNullResult<List<NamedElement>>();
            return null;
        }

        /// <summary>
        /// Finds the scope from the root element; a missing root or a root that is not a
        /// FrameworkElement gives null.
        /// </summary>
        [CanBeNull]
        private static System.Windows.Markup.INameScope FindNameScope([CanBeNull] IPresentationContextProvider contextProvider)
        {
            // Looks up the root by its reserved name; the cast drops roots that are not
            // FrameworkElements.
            var rootElement = FindObject(RootElementName, contextProvider, false) as FrameworkElement;

            if (rootElement != null)
            {
                // The scope owner is not needed here; only the scope is returned.
                DependencyObject scopeOwner;
                return FindScope(rootElement, out scopeOwner);
            }

            return null;
        }

        /// <summary>
        /// Walks up the logical tree to the first object that owns a name scope; the out owner is
        /// null when none is found.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_namescope")]
        [System.ComponentModel.Description("Finds the nearest namescope by walking up the logical tree.")]
        private static System.Windows.Markup.INameScope FindScope([CanBeNull] DependencyObject dependencyObject, [CanBeNull] out DependencyObject scopeOwner)
        {
            while (dependencyObject != null)
            {
                // Try to find the NameScope object on the given object
                var nameScope = System.Windows.NameScope.GetNameScope(dependencyObject);

                // In designer, try to find namescope in the purely designer namescope object
                if (nameScope == null)
                {
                    // The designer-only scope is tried only in design mode, so runtime lookups
                    // never use it.
                    if (IsDesignMode())
                        nameScope = FindDesignTimeNameScope(dependencyObject) as System.Windows.Markup.INameScope;
                }

                if (nameScope != null)
                {
                    // The owner and the scope are set together, so a non-null owner always means a
                    // scope was found.
                    scopeOwner = dependencyObject;
                    return nameScope;
                }

                // The logical parent is used, not the visual one, since name scopes follow the
                // logical tree.
                dependencyObject = System.Windows.LogicalTreeHelper.GetParent(dependencyObject);
            }

            // The out owner must be assigned on every path; null here tells callers no scope
            // exists.
            scopeOwner = null;
            return null;
        }

        /// <summary>
        /// Finds the root in the current namescope.
        /// </summary>
        /// <param name="objects">Collection of objects.</param>
        /// <returns> Root.</returns>
        [CanBeNull]
        private static DependencyObject FindRoot([CanBeNull] System.Collections.Generic.ICollection<object> objects)
        {
            // Three passes in order of cost: direct scope owners, then ancestor scopes, then open
            // windows. The first hit wins.
            if (objects != null)
            {
                // Search top-level name scopes
                foreach (object obj in objects)
                {
                    // Any dependency object is accepted, despite the variable name.
                    var frameworkElement = obj as DependencyObject;
                    if (frameworkElement != null)
                    {
                        var nameScope = System.Windows.NameScope.GetNameScope(frameworkElement);
                        if (nameScope != null)
                            return frameworkElement;
                    }
                }

                // Search name scopes recursively
                foreach (object obj in objects)
                {
                    DependencyObject scopeOwner;
                    // The scope itself is dropped; only its owner counts as the root.
                    FindScope(obj as DependencyObject, out scopeOwner);
                    if (scopeOwner != null)
                        return scopeOwner;
                }

                // Search windows (it may happen that it will already find a root there, like in Blend designer)
                foreach (object obj in objects)
                {
                    // Runs only when no object or ancestor owns a scope.
                    DependencyObject rootInWindows = FindRootInWindows(obj as DependencyObject);
                    if (rootInWindows != null)
                        return rootInWindows;
                }
            }

            return null;
        }

        [CanBeNull]
        private static DependencyObject FindRootInWindows([CanBeNull] DependencyObject dependencyObject)
        {
            // Without a current application or its window list there is nothing to match against.
            if (System.Windows.Application.Current?.Windows == null)
                return null;

            while (dependencyObject != null)
            {
                // Identity comparison: the object counts as a root only if it is one of the open
                // windows.
                if (System.Linq.Enumerable.Any(System.Linq.Enumerable.Cast<object>(System.Windows.Application.Current?.Windows), window => window == (object)dependencyObject))
                    return dependencyObject;

                // Follows FrameworkElement.Parent; any other dependency object ends the walk.
                dependencyObject = (dependencyObject as FrameworkElement)?.Parent;
            }

            return null;
        }

        /// <summary>
        /// Finds a root from a collection of name/value pairs.
        /// </summary>
        /// <param name="namesAndValues">Names and values.</param>
        /// <returns> Root.</returns>
        [CanBeNull]
        private static DependencyObject FindRoot([NotNull] System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, object>> namesAndValues)
        {
            // The sequence is required; an empty one still gives a null root.
            ContractUtils.RequiresNotNull(namesAndValues, "namesAndValues");

            // No postconditions (yet)
            return null;
        }

        /// <summary>
        /// Static invariants on the reserved names; the constants make them hold already.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(RootElementName != null);
            System.Diagnostics.Contracts.Contract.Invariant(TargetElementName != null);
        }
    }
}
