using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// A base class for all component designers in this library.
    /// </summary>
    /// <remarks>
    /// This class wraps standard virtual methods overrides by other classes to allow proper diagnostic reliability.
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class CommonComponentDesigner :
        ComponentDesigner
    {
        #region Overrides of ComponentDesigner
        /// <summary>
        /// This method will perform the "safe" version of the original action.
        /// </summary>
        /// <remarks>
        /// See the original <see cref="ComponentDesigner"/> class for information about the method.
        /// This class also provides the <see cref="UnsafeDoDefaultAction"/> which may be overridden in this class.
        /// </remarks>
        public sealed override void DoDefaultAction()
        {
            // This method is sealed, so derived classes override UnsafeDoDefaultAction instead.
            // Any exception it throws goes to OnUnexpectedError rather than to the designer host.
            // Because of CallerMemberName, the lambda reports the enclosing method name, here
            // "DoDefaultAction", as methodName.
            ActionExtension.SafeInvoke(UnsafeDoDefaultAction,
                ex => OnUnexpectedError(ex));
        }

        /// <summary>
        /// This method will perform the "safe" version of the original action.
        /// </summary>
        /// <remarks>
        /// See the original <see cref="ComponentDesigner"/> class for information about the method.
        /// This class also provides the <see cref="UnsafeInitialize"/> which may be overridden in this class.
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="component"/> is <b>null</b>.</exception>
        public sealed override void Initialize(IComponent component)
        {
            // The argument is checked before the guarded call. An ArgumentNullException is
            // therefore never passed to OnUnexpectedError.
            Diagnostics.Always.RequiresNotNull(component, nameof(component));

            // Derived classes customise initialisation by overriding UnsafeInitialize, because
            // this method is sealed. The null check above runs outside SafeInvoke, so a null
            // component throws to the caller rather than reaching OnUnexpectedError.
            ActionExtension.SafeInvoke(() => this.UnsafeInitialize(component),
                ex => OnUnexpectedError(ex));
        }

        /// <summary>
        /// This method will perform the "safe" version of the original action.
        /// </summary>
        /// <remarks>
        /// See the original <see cref="ComponentDesigner"/> class for information about the method.
        /// This class also provides the <see cref="UnsafeInitializeExistingComponent"/> which may be overridden in this class.
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="defaultValues"/> is <b>null</b>.</exception>
        public sealed override void InitializeExistingComponent([ItemCanBeNull][NotNull] IDictionary defaultValues)
        {
            // The check runs outside the guarded call so a null dictionary throws to the caller.
            // Null values inside the dictionary are allowed, as the ItemCanBeNull annotation
            // states.
            Diagnostics.Always.RequiresNotNull(defaultValues, nameof(defaultValues));

            // An override of UnsafeInitializeExistingComponent that skips the base call also skips
            // the standard ComponentDesigner behaviour for existing components.
            ActionExtension.SafeInvoke(() => this.UnsafeInitializeExistingComponent(defaultValues),
                ex => OnUnexpectedError(ex));
        }

        /// <summary>
        /// This method will perform the "safe" version of the original action.
        /// </summary>
        /// <remarks>
        /// See the original <see cref="ComponentDesigner"/> class for information about the method.
        /// This class also provides the <see cref="UnsafeInitializeNewComponent"/> which may be overridden in this class.
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="defaultValues"/> is <b>null</b>.</exception>
        public sealed override void InitializeNewComponent([ItemCanBeNull] IDictionary defaultValues)
        {
            // As with existing components, only the dictionary itself must be non-null. Its
            // entries may be null.
            Diagnostics.Always.RequiresNotNull(defaultValues, nameof(defaultValues));

            ActionExtension.SafeInvoke(() => this.UnsafeInitializeNewComponent(defaultValues),
                ex => OnUnexpectedError(ex));
        }

        #pragma warning disable 618

        /// <summary>
        /// This method will perform the "safe" version of the original action.
        /// </summary>
        /// <remarks>
        /// See the original <see cref="ComponentDesigner"/> class for information about the method.
        /// This class also provides the <see cref="UnsafeInitializeNonDefault"/> which may be overridden in this class.
        /// </remarks>
        public sealed override void InitializeNonDefault()
        {
            // This calls a deprecated base member, which is why warning 618 is disabled around
            // this region. Errors are routed to OnUnexpectedError like the other wrappers.
            ActionExtension.SafeInvoke(UnsafeInitializeNonDefault,
                ex => OnUnexpectedError(ex));
        }

        /// <summary>
        /// This method will perform the "safe" version of the original action.
        /// </summary>
        /// <remarks>
        /// See the original <see cref="ComponentDesigner"/> class for information about the method.
        /// This class also provides the <see cref="UnsafeOnSetComponentDefaults"/> which may be overridden in this class.
        /// </remarks>
        public sealed override void OnSetComponentDefaults()
        {
            // This is deprecated in the base class and kept only so that overrides of
            // UnsafeOnSetComponentDefaults still run inside the error guard.
            ActionExtension.SafeInvoke(UnsafeOnSetComponentDefaults,
                ex => OnUnexpectedError(ex));
        }

        #pragma warning restore 618

        /// <summary>
        /// This method will perform the "safe" version of the original action.
        /// </summary>
        /// <remarks>
        /// See the original <see cref="ComponentDesigner"/> class for information about the method.
        /// This class also provides the <see cref="UnsafePostFilterAttributes"/> method which may be overridden in this class.
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="attributes"/> is <b>null</b>.</exception>
        protected override void PostFilterAttributes([ItemNotNull] IDictionary attributes)
        {
            // Unlike the initialisation wrappers, every value in the dictionary must be non-null
            // as well as the dictionary itself. These filter methods are not sealed, so an
            // override here replaces both the check and the error guard unless it calls this base
            // implementation.
            Diagnostics.Always.RequiresAllNotNull(attributes, nameof(attributes));

            // The dictionary is passed by reference, so entries the override adds or removes
            // before an exception is caught stay changed.
            ActionExtension.SafeInvoke(() => UnsafePostFilterAttributes(attributes),
                ex => OnUnexpectedError(ex));
        }

        /// <summary>
        /// This method will perform the "safe" version of the original action.
        /// </summary>
        /// <remarks>
        /// See the original <see cref="ComponentDesigner"/> class for information about the method.
        /// This class also provides the <see cref="UnsafePostFilterEvents"/> method which may be overridden in this class.
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="events"/> is <b>null</b>.</exception>
        protected override void PostFilterEvents([ItemNotNull] IDictionary events)
        {
            // Every value in the dictionary must be non-null, not just the dictionary.
            Diagnostics.Always.RequiresAllNotNull(events, nameof(events));

            ActionExtension.SafeInvoke(() => UnsafePostFilterEvents(events),
                ex => OnUnexpectedError(ex));
        }

        /// <summary>
        /// This method will perform the "safe" version of the original action.
        /// </summary>
        /// <remarks>
        /// See the original <see cref="ComponentDesigner"/> class for information about the method.
        /// This class also provides the <see cref="UnsafePostFilterProperties"/> method which may be overridden in this class.
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="properties"/> is <b>null</b>.</exception>
        protected override void PostFilterProperties([ItemNotNull] IDictionary properties)
        {
            // Every value in the dictionary must be non-null, not just the dictionary.
            Diagnostics.Always.RequiresAllNotNull(properties, nameof(properties));

            ActionExtension.SafeInvoke(() => UnsafePostFilterProperties(properties),
                ex => OnUnexpectedError(ex));
        }

        /// <summary>
        /// This method will perform the "safe" version of the original action.
        /// </summary>
        /// <remarks>
        /// See the original <see cref="ComponentDesigner"/> class for information about the method.
        /// This class also provides the <see cref="UnsafePreFilterAttributes"/> method which may be overridden in this class.
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="attributes"/> is <b>null</b>.</exception>
        protected override void PreFilterAttributes([ItemNotNull][NotNull] IDictionary attributes)
        {
            // Pre-filters run before the post-filters for the same dictionary kind. An exception
            // here is handled separately, so the post-filter still runs on whatever this step left
            // behind.
            Diagnostics.Always.RequiresAllNotNull(attributes, nameof(attributes));

            ActionExtension.SafeInvoke(() => UnsafePreFilterAttributes(attributes),
                ex => OnUnexpectedError(ex));
        }

        /// <summary>
        /// This method will perform the "safe" version of the original action.
        /// </summary>
        /// <remarks>
        /// See the original <see cref="ComponentDesigner"/> class for information about the method.
        /// This class also provides the <see cref="UnsafePreFilterEvents"/> method which may be overridden in this class.
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="events"/> is <b>null</b>.</exception>
        protected override void PreFilterEvents([ItemNotNull] IDictionary events)
        {
            // Every value in the dictionary must be non-null, not just the dictionary.
            Diagnostics.Always.RequiresAllNotNull(events, nameof(events));

            ActionExtension.SafeInvoke(() => UnsafePreFilterEvents(events),
                ex => OnUnexpectedError(ex));
        }

        /// <summary>
        /// This method will perform the "safe" version of the original action.
        /// </summary>
        /// <remarks>
        /// See the original <see cref="ComponentDesigner"/> class for information about the method.
        /// This class also provides the <see cref="UnsafePreFilterProperties"/> method which may be overridden in this class.
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="properties"/> is <b>null</b>.</exception>
        protected override void PreFilterProperties([ItemNotNull] IDictionary properties)
        {
            // Every value in the dictionary must be non-null, not just the dictionary.
            Diagnostics.Always.RequiresAllNotNull(properties, nameof(properties));

            ActionExtension.SafeInvoke(() => UnsafePreFilterProperties(properties),
                ex => OnUnexpectedError(ex));
        }

        #endregion

        /// <summary>
        /// Called when there is an unexpected error in <see cref="CommandVerb"/>.
        /// </summary>
        /// <param name="exception">
        /// A <see cref="Exception"/> object that represents the exception that needs to be handled.
        /// </param>
        /// <param name="methodName">
        /// The name of the method, in which the exception occurred.
        /// </param>
        /// <param name="commandVerb">
        /// A <see cref="CommandVerb"/> object where the exception has occurred.
        /// </param>
        protected virtual void OnCommandVerbUnexpectedError([NotNull] Exception exception,
            [CanBeNull] string methodName, [NotNull] CommandVerb commandVerb)
        {
            // The default implementation only validates its arguments and does nothing else.
            // methodName may be null.
            Diagnostics.Always.RequiresNotNull(exception, nameof(exception));
            Diagnostics.Always.RequiresNotNull(commandVerb, nameof(commandVerb));
        }

        /// <summary>
        /// Called when there is an unexpected error.
        /// </summary>
        /// <param name="exception">
        /// A <see cref="Exception"/> object that represents the exception that needs to be handled.
        /// </param>
        /// <param name="methodName">
        /// The name of the method, in which the exception occurred.
        /// </param>
        protected virtual void OnUnexpectedError([NotNull] Exception exception,
            [CanBeNull][CallerMemberName] string methodName = null)
        {
            // By default this only validates the exception, so errors caught by the wrappers are
            // dropped silently. Override this to log or report them. Calling it with a null
            // exception throws.
            Diagnostics.Always.RequiresNotNull(exception, nameof(exception));
        }

        /// <summary>
        /// A method that performs the original action "unsafely", giving derived classes a chance to override its behavior.
        /// </summary>
        protected virtual void UnsafeDoDefaultAction()
        {
            // Overrides should call this base implementation to keep the standard default action
            // of ComponentDesigner.
            base.DoDefaultAction();
        }

        /// <summary>
        /// A method that performs the original action "unsafely", giving derived classes a chance to override its behavior.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="component"/> is <b>null</b>.</exception>
        protected virtual void UnsafeInitialize([NotNull] IComponent component)
        {
            // The check is repeated because derived classes may call this method directly,
            // bypassing the sealed wrapper.
            Diagnostics.Always.RequiresNotNull(component, nameof(component));

            // The base Initialize stores the component for the Component property. An override
            // that skips this call leaves that property unset.
            base.Initialize(component);
        }

        /// <summary>
        /// A method that performs the original action "unsafely", giving derived classes a chance to override its behavior.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="defaultValues"/> is <b>null</b>.</exception>
        protected virtual void UnsafeInitializeExistingComponent([ItemCanBeNull][NotNull] IDictionary defaultValues)
        {
            // This performs the null check and passes the value through in one step, so it has the
            // same effect as the separate check used by the sibling methods.
            base.InitializeExistingComponent(Diagnostics.Always.PassThroughNonNull(defaultValues, nameof(defaultValues)));
        }

        /// <summary>
        /// A method that performs the original action "unsafely", giving derived classes a chance to override its behavior.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="defaultValues"/> is <b>null</b>.</exception>
        protected virtual void UnsafeInitializeNewComponent([ItemCanBeNull][NotNull] IDictionary defaultValues)
        {
            // The check is repeated for direct calls from derived classes.
            Diagnostics.Always.RequiresNotNull(defaultValues, nameof(defaultValues));

            base.InitializeNewComponent(defaultValues);
        }

        /// <summary>
        /// A method that performs the original action "unsafely", giving derived classes a chance to override its behavior.
        /// </summary>
        [Obsolete("InitializeNonDefault: This method has been deprecated. Use InitializeExistingComponent instead. https://go.microsoft.com/fwlink/?linkid=14202 .")]
        protected virtual void UnsafeInitializeNonDefault()
        {
            #pragma warning disable 618
            // Overrides should call this to keep the base behaviour. The Obsolete attribute passes
            // the deprecation warning on to anyone overriding or calling it.
            base.InitializeNonDefault();
            #pragma warning restore 618
        }

        /// <summary>
        /// A method that performs the original action "unsafely", giving derived classes a chance to override its behavior.
        /// </summary>
        [Obsolete("OnSetComponentDefaults: This method has been deprecated. Use InitializeNewComponent instead. https://go.microsoft.com/fwlink/?linkid=14202 .")]
        protected virtual void UnsafeOnSetComponentDefaults()
        {
            #pragma warning disable 618
            // Overrides should call this to keep the base behaviour. The Obsolete attribute passes
            // the deprecation warning on to anyone overriding or calling it.
            base.OnSetComponentDefaults();
            #pragma warning restore 618
        }

        /// <summary>
        /// A method that performs the original action "unsafely", giving derived classes a chance to override its behavior.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="attributes"/> is <b>null</b>.</exception>
        protected virtual void UnsafePostFilterAttributes([ItemNotNull][NotNull] IDictionary attributes)
        {
            // The base call is what lets ComponentDesigner apply its own attribute filtering.
            // Omitting it changes what the designer shows.
            Diagnostics.Always.RequiresAllNotNull(attributes, nameof(attributes));

            base.PostFilterAttributes(attributes);
        }

        /// <summary>
        /// A method that performs the original action "unsafely", giving derived classes a chance to override its behavior.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="events"/> is <b>null</b>.</exception>
        protected virtual void UnsafePostFilterEvents([ItemNotNull][NotNull] IDictionary events)
        {
            Diagnostics.Always.RequiresAllNotNull(events, nameof(events));

            // The base implementation must still run so that the standard event filtering is
            // applied.
            base.PostFilterEvents(events);
        }

        /// <summary>
        /// A method that performs the original action "unsafely", giving derived classes a chance to override its behavior.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="properties"/> is <b>null</b>.</exception>
        protected virtual void UnsafePostFilterProperties([ItemNotNull][NotNull] IDictionary properties)
        {
            Diagnostics.Always.RequiresAllNotNull(properties, nameof(properties));

            // The base implementation must still run so that the standard property filtering is
            // applied.
            base.PostFilterProperties(properties);
        }

        /// <summary>
        /// A method that performs the original action "unsafely", giving derived classes a chance to override its behavior.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="attributes"/> is <b>null</b>.</exception>
        protected virtual void UnsafePreFilterAttributes([ItemNotNull][NotNull] IDictionary attributes)
        {
            Diagnostics.Always.RequiresAllNotNull(attributes, nameof(attributes));

            // Derived classes usually add to or remove from the dictionary around this call. Every
            // value must already be non-null before it is made.
            base.PreFilterAttributes(attributes);
        }

        /// <summary>
        /// A method that performs the original action "unsafely", giving derived classes a chance to override its behavior.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="events"/> is <b>null</b>.</exception>
        protected virtual void UnsafePreFilterEvents([ItemNotNull][NotNull] IDictionary events)
        {
            Diagnostics.Always.RequiresAllNotNull(events, nameof(events));

            // The base implementation must still run so that the standard event filtering is
            // applied.
            base.PreFilterEvents(events);
        }

        /// <summary>
        /// A method that performs the original action "unsafely", giving derived classes a chance to override its behavior.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="properties"/> is <b>null</b>.</exception>
        protected virtual void UnsafePreFilterProperties([ItemNotNull][NotNull] IDictionary properties)
        {
            Diagnostics.Always.RequiresAllNotNull(properties, nameof(properties));

            // The base implementation must still run so that the standard property filtering is
            // applied.
            base.PreFilterProperties(properties);
        }
    }
}
