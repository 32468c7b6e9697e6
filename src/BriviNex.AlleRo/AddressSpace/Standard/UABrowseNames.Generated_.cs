/*
 * Supplies four qualified names in the standard UA namespace as static properties, each backed by
 * its own Lazy field, so a name object is built only when its property is first read and is reused
 * after that. The properties only read the Lazy fields, and the private invariant method checks
 * each created value in debug builds.
 */
using System.Diagnostics;
using BriviNex.EasyOpc.UA.OpcClient;

// ReSharper disable ClassCanBeStatic
// ReSharper disable InconsistentNaming
// ReSharper disable UnusedMember.Global
// ReSharper disable UnusedType.Global

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
    {
    public static partial class UABrowseNames
        {
        /// <summary>
        /// The Lazy constructor that takes only a factory is thread-safe by default, so concurrent
        /// first reads run the factory once and all callers get the same instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UAQualifiedName> LazyYArrayItemType =
            new System.Lazy<UAQualifiedName>(() => new UAQualifiedName(UANamespaces.UA, "YArrayItemType"));

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UAQualifiedName> LazyYAxisDefinition =
            new System.Lazy<UAQualifiedName>(() => new UAQualifiedName(UANamespaces.UA, "YAxisDefinition"));

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UAQualifiedName> LazyZ =
            new System.Lazy<UAQualifiedName>(() => new UAQualifiedName(UANamespaces.UA, "Z"));

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private static readonly System.Lazy<UAQualifiedName> LazyZAxisDefinition =
            new System.Lazy<UAQualifiedName>(() => new UAQualifiedName(UANamespaces.UA, "ZAxisDefinition"));

        /// <summary>
        /// Each getter returns Lazy.Value, so the first read of YArrayItemType creates the name and
        /// later reads return that same object.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UAQualifiedName YArrayItemType { get { return LazyYArrayItemType.Value; } }
        [JetBrains.Annotations.NotNull]
        public static UAQualifiedName YAxisDefinition { get { return LazyYAxisDefinition.Value; } }
        [JetBrains.Annotations.NotNull]
        public static UAQualifiedName Z { get { return LazyZ.Value; } }
        [JetBrains.Annotations.NotNull]
        public static UAQualifiedName ZAxisDefinition { get { return LazyZAxisDefinition.Value; } }

        [JetBrains.Annotations.UsedImplicitly, System.Diagnostics.CodeAnalysis.SuppressMessage("NDepend", "ND1900:Types should not have too many responsibilities.", Justification = "Generated code.")]
        private static void ClassInvariant()
        {
            // Each assert passes while its Lazy value is not yet created, so the check never
            // forces creation; Debug.Assert calls are compiled only in DEBUG builds.
            System.Diagnostics.Debug.Assert(!LazyYArrayItemType.IsValueCreated || YArrayItemType != null);
            System.Diagnostics.Debug.Assert(!LazyYAxisDefinition.IsValueCreated || YAxisDefinition != null);
            System.Diagnostics.Debug.Assert(!LazyZ.IsValueCreated || Z != null);
            System.Diagnostics.Debug.Assert(!LazyZAxisDefinition.IsValueCreated || ZAxisDefinition != null);
        }
        }
    }
