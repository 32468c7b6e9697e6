#pragma warning disable 618 // Type or member is obsolete

using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Aliasing.ComTypes
{
    #region _Aliasable

    /// <summary>
    /// An object that can be aliased by a string name.
    /// </summary>
    /// <remarks>
    /// Use this interface in COM to get access to properties required to implement aliasing.
    /// </remarks>
    [ComVisible(true)]
    [Guid("98494757-8E03-4D19-87F3-ABEE93F7BD45")]
    [InterfaceKind(ComInterfaceKind.None)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Description("An object that can be aliased by a string name.")] // OK
    public interface _Aliasable
    {
        // Only properties should be present here!

        /// <summary>
        /// When non-empty, specifies the name of the alias that will be used in place of this object.
        /// </summary>
        [NotNull]
        string AliasName
        {
            // The getter is marked NotNull while the setter accepts null, so implementations must
            // map a null assignment to a non-null value when read back.
            [Description("When non-empty, specifies the name of the alias that will be used in place of this object.")]
            get;
            // Assigning null or an empty string leaves the object unaliased as far as AliasName is
            // concerned.
            [param: CanBeNull] set;
        }

        /// <summary>
        /// Determines whether this object is aliased.
        /// </summary>
        bool IsAliased { [Description("Determines whether this object is aliased.")] get; }
    }

    #endregion
}
