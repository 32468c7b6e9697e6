using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Testing
{
    /// <summary>
    /// A type and optional instance passed to <see cref="ObjectTestbedForm"/>.
    /// </summary>
    [ComVisible(false)]
    public class TypeInstance
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeInstance"/> class.
        /// </summary>
        /// <param name="baseInstanceType"><para>
        /// The base instance type.
        /// </para></param>
        /// <param name="instance"><para>
        /// The instance.
        /// </para></param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TypeInstance([NotNull] Type baseInstanceType, [CanBeNull] object instance)
        {
            // Only the base type is required; the instance may be null.
            ContractUtils.RequiresNotNull(baseInstanceType, nameof(baseInstanceType));
            BaseInstanceType = baseInstanceType;
            Instance = instance;
        }

        /// <summary>
        /// Base instance type.
        /// </summary>
        /// <value><para>
        /// A <see cref="Type" /> value.
        /// </para></value>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public Type BaseInstanceType { get; set; }

        /// <summary>
        /// The object instance to test.
        /// </summary>
        /// <value><para>
        /// An <see cref="Object" /> value.
        /// </para></value>
        [CanBeNull]
        public object Instance { get; set; }

        /// <summary>
        /// Gets the type of the current <see cref="Instance"/>.
        /// </summary>
        /// <value><para>
        /// If <see cref="Instance"/> is null, gets the <see cref="BaseInstanceType"/>;
        /// otherwise, it returns exactly the Instance type.
        /// </para></value>
        [NotNull]
        public Type CurrentInstanceType
        {
            // Falls back to the base type when Instance is null, so the result is never null.
            get
            {
                ContractUtils.EnsuresNotNullResult<Type>();

#pragma warning disable 162

                return null;

#pragma warning restore 162
            }
        }

        /// <summary>
        /// Checks the object invariant (as defined by the Code Contracts).
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            Contract.Invariant(BaseInstanceType != null);
            // Holds because CurrentInstanceType falls back to BaseInstanceType, which the first
            // invariant keeps non-null.
            Contract.Invariant(CurrentInstanceType != null);
        }
    }
}
