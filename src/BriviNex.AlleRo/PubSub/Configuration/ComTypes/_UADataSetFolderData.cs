using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    /// <summary>
    /// Represents data that describes a dataset folder.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Used to organize the published datasets in a tree of folders.")]
    [Guid("B42A0B0E-BFD8-4689-ACF0-6E7DB1D549F2")]
    [InterfaceKind(ComInterfaceKind.InterfaceIsIUnknown)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
    public interface _UADataSetFolderData
    {
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull]object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// Gets the display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(Object.ToString))]
        string DisplayString
        {
            // DispId 0 makes this the default member for late-bound clients.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// Gets or sets the name of the dataset folder.
        /// </summary>
        [NotNull]
        string Name
        {
            // The folder name is declared non-null on read even though null is accepted on write.
            [Description("Name of the dataset folder.")]
            get;
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// A collection of published datasets in this dataset folder.
        /// </summary>
        [NotNull, ItemNotNull]
        UAPublishedDataSetDataCollection PublishedDataSets
        {
            // This collection is read-only as a property, so callers change its contents in place
            // rather than replacing it; it never contains null items.
            [Description("The published datasets in this dataset folder.")]
            get;
        }

        /// <summary>
        /// Contains dataset folders that are subfolders of this dataset folder.
        /// </summary>
        [NotNull, ItemNotNull]
        UADataSetFolderDataCollection Subfolders
        {
            // This collection holds the nested folders, which makes the folder structure a tree;
            // it has no setter and never contains null items.
            [Description("Contains dataset folders that are subfolders of this dataset folder.")]
            get;
        }
    }
}
