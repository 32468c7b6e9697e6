using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime.Events
{
    /// <summary>
    /// An event that holds its handlers weakly: a handler whose target object has been collected is dropped, and
    /// does not keep the target alive.
    /// </summary>
    /// <typeparam name="T">The delegate type of the handlers.</typeparam>
    public sealed class FastSmartWeakEvent<T> where T : class
    {
        /// <summary>
        /// Adds a handler.
        /// </summary>
        public void Add([CanBeNull] T handler)
        {
            if (!(handler is Delegate @delegate))
                return;
            lock (_entries)
            {
                _entries.RemoveAll(entry => !entry.IsAlive);
                foreach (Delegate single in @delegate.GetInvocationList())
                    _entries.Add(new Entry(single));
            }
        }

        /// <summary>
        /// Removes a handler.
        /// </summary>
        public void Remove([CanBeNull] T handler)
        {
            if (!(handler is Delegate @delegate))
                return;
            lock (_entries)
            {
                foreach (Delegate single in @delegate.GetInvocationList())
                {
                    int index = _entries.FindIndex(entry => entry.Matches(single));
                    if (index >= 0)
                        _entries.RemoveAt(index);
                }
                _entries.RemoveAll(entry => !entry.IsAlive);
            }
        }

        /// <summary>
        /// Calls the handlers whose targets are still alive.
        /// </summary>
        public void Raise([CanBeNull] object sender, [NotNull] EventArgs e)
        {
            Entry[] entries;
            lock (_entries)
            {
                _entries.RemoveAll(entry => !entry.IsAlive);
                entries = _entries.ToArray();
            }
            foreach (Entry entry in entries)
                entry.Invoke(sender, e);
        }

        [NotNull, ItemNotNull]
        private readonly List<Entry> _entries = new List<Entry>();

        private sealed class Entry
        {
            public Entry([NotNull] Delegate handler)
            {
                _method = handler.Method;
                // A static handler has no target to keep alive; it lives as long as the event.
                _target = handler.Target == null ? null : new WeakReference(handler.Target);
            }

            public bool IsAlive => _target == null || _target.IsAlive;

            public bool Matches([NotNull] Delegate handler) =>
                _method == handler.Method && ReferenceEquals(_target?.Target, handler.Target);

            public void Invoke([CanBeNull] object sender, [NotNull] EventArgs e)
            {
                object target = _target?.Target;
                if (_target != null && target == null)
                    return;
                _method.Invoke(target, new[] { sender, e });
            }

            [NotNull]
            private readonly MethodInfo _method;

            [CanBeNull]
            private readonly WeakReference _target;
        }
    }
}
