using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Attribute providing a description of the annotated entity through reference to another source of the description.
    /// </summary>
    /// <preliminary/>
    [AttributeUsage(AttributeTargets.All)]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public sealed class ReferencedDescriptionAttribute : DescriptionAttribute
    {
        /// <summary>
        /// Both arguments must be non-null. Only the reference is stored; the base description text
        /// is not set here.
        /// </summary>
        public ReferencedDescriptionAttribute([NotNull] Type referencedType, [NotNull] string propertyName)
        {
            ContractUtils.RequiresNotNull(referencedType, nameof(referencedType));
            ContractUtils.RequiresNotNull(propertyName, nameof(propertyName));

            ReferencedType = referencedType;
            PropertyName = propertyName;
        }

        /// <summary>
        /// Gets the referenced type.
        /// </summary>
        [NotNull]
        public Type ReferencedType { get; private set; }

        /// <summary>
        /// Gets the name of the referenced property.
        /// </summary>
        [NotNull]
        public string PropertyName { get; private set; }

        /// <summary>
        /// The Code Contracts rewriter checks these after public members. They hold because the
        /// private setters are assigned only in the constructor, after the null checks.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            Contract.Invariant(ReferencedType != null);
            Contract.Invariant(PropertyName != null);
        }
    }
}
