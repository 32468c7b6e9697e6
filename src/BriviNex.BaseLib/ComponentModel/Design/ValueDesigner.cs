/*
 * Designer for value components that records the component passed to Initialize and exposes that
 * component's value as TValue. Initialize and DoDefaultAction run their work through
 * ActionExtension.SafeInvoke in overridable Unsafe* methods. The default action does nothing and
 * Verbs returns null, so subclasses add behaviour by overriding those members.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.ComponentModel.Design
{
    /// <exclude />
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable(false)]
    public class ValueDesigner<TValue> : DisposableObject, IDesigner
    {
        private IComponent _component;

        [CanBeNull]
        public IComponent Component { [Pure] get { return _component; } private set { _component = value; } }

        /// <summary>
        /// <see cref="IDesigner.Verbs"/>.
        /// </summary>
        [ItemNotNull, CanBeNull]
        public virtual DesignerVerbCollection Verbs
        {
            // Returns null, not an empty collection.
            get { return null; }
        }

        /// <summary>
        /// <see cref="IDesigner.DoDefaultAction"/>.
        /// </summary>
        public virtual void DoDefaultAction()
        {
            ActionExtension.SafeInvoke(UnsafeDoDefaultAction);
        }

        /// <summary>
        /// <see cref="IDesigner.Component"/>.
        /// </summary>
        public virtual void Initialize([NotNull] IComponent component)
        {
            Always.RequiresNotNull(component, nameof(component));
            ActionExtension.SafeInvoke(() => UnsafeInitialize(component));
        }

        [CanBeNull]
        public TValue Value
        {
            // Returns null when no component is stored yet, and throws InvalidCastException if the
            // component is not a ValueComponent. For a value-type TValue, a null Component makes
            // the unboxing cast throw NullReferenceException.
            get { return (TValue) ((ValueComponent) Component)?.Value; }
        }

        protected virtual void UnsafeDoDefaultAction()
        {
        }

        protected virtual void UnsafeInitialize([NotNull] IComponent component)
        {
            Always.RequiresNotNull(component, nameof(component));
            // Until this runs, Component and Value are null.
            Component = component;
        }
    }
}
