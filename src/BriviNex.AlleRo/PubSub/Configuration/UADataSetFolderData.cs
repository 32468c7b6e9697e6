using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    /// <summary>
    /// Used to organize the published datasets in a tree of folders.
    /// </summary>
    [Description("Used to organize the published datasets in a tree of folders.")]
    [Designable]
    [DisplayName("OPC UA DataSet Folder Data")]
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [PublicAPI]
    [Guid("6228059C-878F-428C-817E-3B020D277282")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(ComTypes._UADataSetFolderData))]
    [CLSCompliant(true)]
    public class UADataSetFolderData : BaseLib.Info, ComTypes._UADataSetFolderData
    {
        #region Construction and destruction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UADataSetFolderData()
            : this(String.Empty)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">Name of the dataset folder.</param>
        public UADataSetFolderData([NotNull] string name)
            : this(Always.PassThroughNonNull(name, "name"), new UAPublishedDataSetDataCollection())
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">Name of the dataset folder.</param>
        /// <param name="publishedDataSets">The published datasets in this dataset folder.</param>
        public UADataSetFolderData([NotNull] string name, [NotNull] [ItemNotNull] UAPublishedDataSetDataCollection publishedDataSets)
            : this(Always.PassThroughNonNull(name, "name"), Always.PassThroughAllNonNull(publishedDataSets, "publishedDataSets"), new UADataSetFolderDataCollection())
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">Name of the dataset folder.</param>
        /// <param name="publishedDataSets">The published datasets in this dataset folder.</param>
        /// <param name="subfolders">Contains dataset folders that are subfolders of this dataset folder.</param>
        public UADataSetFolderData([NotNull] string name, [NotNull] [ItemNotNull] UAPublishedDataSetDataCollection publishedDataSets, [NotNull] [ItemNotNull] UADataSetFolderDataCollection subfolders)
        {
            Always.RequiresNotNull(name, "name");
            Always.RequiresAllNotNull(publishedDataSets, "publishedDataSets");
            Always.RequiresAllNotNull(subfolders, "subfolders");

            this._name = name;
            this.PublishedDataSets = publishedDataSets;
            this.Subfolders = subfolders;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="dataSetFolderData">The instance to copy from.</param>
        public UADataSetFolderData([NotNull] UADataSetFolderData dataSetFolderData)
            : this(Always.PassThroughNonNull(dataSetFolderData, "dataSetFolderData").Name, new UAPublishedDataSetDataCollection(Always.PassThroughNonNull(dataSetFolderData, "dataSetFolderData").PublishedDataSets), new UADataSetFolderDataCollection(Always.PassThroughNonNull(dataSetFolderData, "dataSetFolderData").Subfolders))
        {
        }

        #endregion

        #region Operators

#if FXCOP
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "That's the point of this method")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "That's the point of this method")]
#endif
        /// <summary>
        /// Indicates whether the argument objects are the same.
        /// </summary>
        /// <param name="left">An object to compare.</param>
        /// <param name="right">An object to compare.</param>
        /// <returns>
        /// <see langword="true"/> if the objects are in the same state; otherwise, <see langword="false"/>.
        /// </returns>
        public static bool operator ==([CanBeNull] UADataSetFolderData left, [CanBeNull] UADataSetFolderData right)
        {
            return Equals(left, right);
        }

#if FXCOP
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "That's the point of this method")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "That's the point of this method")]
#endif
        /// <summary>
        /// Indicates whether the argument objects are not the same.
        /// </summary>
        /// <param name="left">An object to compare.</param>
        /// <param name="right">An object to compare.</param>
        /// <returns>
        /// <see langword="true"/> if the objects are not in the same state; otherwise, <see langword="false"/>.
        /// </returns>
        public static bool operator !=([CanBeNull] UADataSetFolderData left, [CanBeNull] UADataSetFolderData right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Public properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _name;

        /// <summary>
        /// Name of the dataset folder.
        /// </summary>
        [Description("Name of the dataset folder.")]
        [DefaultValue("")]
        // ReSharper disable once UseNameofExpression
        [DisplayName("Name")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = Always.PassThroughNonNull(value, "value");
            }
        }

        /// <summary>
        /// The published datasets in this dataset folder.
        /// </summary>
        [Description("The published datasets in this dataset folder.")]
        // ReSharper disable once UseNameofExpression
        [DisplayName("Published Data Sets")]
        public UAPublishedDataSetDataCollection PublishedDataSets { get; }

        /// <summary>
        /// Contains dataset folders that are subfolders of this dataset folder.
        /// </summary>
        [Description("Contains dataset folders that are subfolders of this dataset folder.")]
        [DisplayName("Subfolders")]
        public UADataSetFolderDataCollection Subfolders { get; }

        #endregion

        #region Public methods

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">Another object to compare to.</param>
        /// <returns>
        /// <see langword="true" /> if <paramref name="obj" /> and this instance have the same state, <see langword="false" />.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((UADataSetFolderData) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                return (base.GetHashCode() * 397) ^ (this._name != null ? this._name.GetHashCode() : 0);
            }
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            return this.DeepClone();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UADataSetFolderData.DisplayString
        {
            get
            {
                return this.ToString();
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UADataSetFolderData.Name
        {
            get
            {
                return this.Name;
            }
            set
            {
                this.Name = value ?? "";
            }
        }

        protected bool Equals([NotNull] UADataSetFolderData other)
        {
            Always.RequiresNotNull(other, "other");

            return base.Equals(other) && string.Equals(this._name, other._name) && Equals(this.PublishedDataSets, other.PublishedDataSets) && Equals(this.Subfolders, other.Subfolders);
        }

        #endregion

        #region Private methods

        [NotNull]
        private UADataSetFolderData DeepClone()
        {
            return new UADataSetFolderData(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void ResetPublishedDataSets()
        {
            this.PublishedDataSets.Clear();
        }

        private bool ShouldSerializePublishedDataSets()
        {
            return this.PublishedDataSets.Count != 0;
        }

        private void ResetSubfolders()
        {
            this.Subfolders.Clear();
        }

        private bool ShouldSerializeSubfolders()
        {
            return this.Subfolders.Count != 0;
        }

        #endregion

        Type ComTypes._UADataSetFolderData.GetType()
        {
            return this.GetType();
        }
    }
}
