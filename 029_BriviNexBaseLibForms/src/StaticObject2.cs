#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion

namespace BriviNex.BaseLib.Forms
{
    #region Class StaticObject2

    /// <summary>
    /// Represents a "static" object in a manner that can be expanded in property grid.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    [ComVisible(false)]
    [TypeConverter(typeof(ExpandableStaticObjectConverter))]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class StaticObject2
    {
        #region Constructors and destructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public StaticObject2([NotNull] Type type)
        {
            // A null type is rejected by the constructor, which keeps ObjectType non-null as the
            // invariant requires.
            ContractUtils.RequiresNotNull(type, nameof(type));
            ObjectType = type;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Type that is represented. Used by the type converter.
        /// </summary>
        [NotNull]
        public Type ObjectType { get; private set; }

        #endregion

        #region Contracts

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Converters read ObjectType without a null check.
            Contract.Invariant(ObjectType != null);
        }

        #endregion
    }

    #endregion
}
