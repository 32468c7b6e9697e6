/*
 * Declares a vtable-only COM interface that locates a dataset writer in a PubSub configuration by
 * three names: connection, writer group and dataset writer. Its members come from BaseLib's _Info
 * interface through MembersFrom. Each name's getter is annotated non-null while its setter accepts
 * null.
 */
using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    #region Interface _UADataSetWriterLocator

    /// <summary>
    /// Contains names of objects that specify the location of the dataset in the PubSub configuration.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [System.ComponentModel.Description("Contains names of objects that specify the location of the dataset in the PubSub configuration.")]
    [Guid("F926848D-B391-42A2-BB52-EAE387A5371B")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(BaseLib.ComTypes._Info))]
    public interface _UADataSetWriterLocator
    {
        #region Standard methods - for COM visibility

        // Methods that do not need specific language mapping

        [NotNull, System.ComponentModel.Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// The comparand may be null per the CanBeNull annotation.
        /// </summary>
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Annotated CanBeNull and ThrowsNothing.
        /// </summary>
        [CanBeNull, System.ComponentModel.Description("Gets the Type of the current instance."), ThrowsNothing]
        Type GetType();

        // Properties
        // Don't automatically remap "DisplayString" to "ToString()" because of
        // specifics of Visual Basic porting, see https://github.com/dotnet/docs/issues/37586
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

        #endregion

        #region Standard methods and properties on this level

        /// <summary>
        /// Returns object, so callers cast the copy back to the locator interface.
        /// </summary>
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// One of the three names that together form the location; the getter never returns null,
        /// even after null was assigned, per the annotations.
        /// </summary>
        [NotNull]
        string DataSetWriterName { [System.ComponentModel.Description("Name of the dataset writer.")] [NotNull] get; [param: CanBeNull] set; }

        /// <summary>
        /// Connection name, with the same non-null getter and nullable setter.
        /// </summary>
        [NotNull]
        string PubSubConnectionName { [System.ComponentModel.Description("Name of the PubSub connection.")] [NotNull] get; [param: CanBeNull] set; }

        /// <summary>
        /// Writer group name, with the same non-null getter and nullable setter.
        /// </summary>
        [NotNull]
        string WriterGroupName { [System.ComponentModel.Description("Name of the writer group.")] [NotNull] get; [param: CanBeNull] set; }

        #endregion
    }
    #endregion
}
