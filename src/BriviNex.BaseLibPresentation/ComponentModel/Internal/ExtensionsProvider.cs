/*
 * Queues element extensions for an owner element and applies them once the owner's name-scope root
 * has finished initializing. The constructor looks up the root; if it is already initialized,
 * initialization runs at once, otherwise the Initialized event is awaited. Before that point,
 * ProvideExtension stores each extension with its extended object, and afterwards it applies the
 * extension directly. Initialization calls NameScopeHelper.GetNamedElements on the root and then,
 * outside design mode, flushes the queue. Applying an extension hands it the extended object as an
 * IComponent, wrapping non-components in a uniquely named NamedReference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Presentation.ComponentModel.Internal.Utilities;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal
{
    [SuppressMessage("ReSharper", "UnusedMemberInSuper.Global")]
    internal class ExtensionsProvider
    {
        [NotNull]
        private readonly FrameworkElement _root;
        [NotNull]
        private readonly FrameworkElement _owner;
        private bool _rootInitialized;
        /// <summary>
        /// Keys compare by reference, so distinct extensions that are equal by value are queued
        /// separately; queuing the same instance twice makes Dictionary.Add throw.
        /// </summary>
        [NotNull, ElementsNotNull]
        private readonly Dictionary<IElementExtension, object> _elementExtensions =
            new Dictionary<IElementExtension, object>(ReferenceEqualityComparer<object>.Default);

        /// <summary>
        /// Constructor.
        /// </summary>
        public ExtensionsProvider([NotNull] FrameworkElement owner)
        {
            _owner = owner;

            // Throws when no root is found or when the root is not a FrameworkElement.
            _root = NameScopeHelper.FindRoot(owner) as FrameworkElement ??
                    throw new InvalidOperationException(Resource1.ExtensionsProvider_RootNotFoundText);

            // The flag must be set before Initialize, which returns early while it is false.
            if (_root.IsInitialized)
            {
                _rootInitialized = true;
                Initialize();
            }
            else
                _root.Initialized += root_Initialized;
        }

        /// <summary>
        /// Once the root is initialized, extensions are applied immediately, even in design mode,
        /// because the design-mode check only guards flushing the queue.
        /// </summary>
        internal void ProvideExtension([NotNull] IElementExtension elementExtension, [NotNull] object extendedObject)
        {
            if (_rootInitialized)
                ProvideExtensionInternal(elementExtension, extendedObject, BuildComponents());
            else
                _elementExtensions.Add(elementExtension, extendedObject);
        }

        private static void ProvideExtensionInternal([NotNull] IElementExtension elementExtension, [NotNull] object extendedObject,
            [CanBeNull, ItemNotNull] ComponentCollection components)
        {
            // The fresh GUID string gives each wrapped non-component object a distinct name.
            IComponent proxyObject = extendedObject as IComponent ??
                                     new NamedReference(Guid.NewGuid().ToString(), extendedObject);
            
            elementExtension.SetOwner(proxyObject, components);
        }

        private void ProvideExtensions()
        {
            // BuildComponents returns null, so every extension receives a null component
            // collection.
            var components = BuildComponents();
            foreach (var pair in _elementExtensions)
                ProvideExtensionInternal(pair.Key, pair.Value, components);
            // Clearing after the loop ensures a queued extension is applied at most once.
            _elementExtensions.Clear();
        }


        [CanBeNull, ItemNotNull]
        private ComponentCollection BuildComponents()
        {
            return null;
        }




        private void root_Initialized([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Unsubscribing first makes this handler run only once per provider.
            _root.Initialized -= root_Initialized;
            _rootInitialized = true;
            Initialize();
        }

        private void Initialize()
        {
            if (!_rootInitialized)
                return;

            NameScopeHelper.GetNamedElements(_root, true);
            // In design mode the queued extensions stay in the dictionary and are not applied.
            if (NameScopeHelper.IsDesignMode())
                return;

            ProvideExtensions();
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
