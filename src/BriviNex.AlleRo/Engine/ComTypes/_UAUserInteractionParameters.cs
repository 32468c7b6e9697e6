#nullable enable

using System.ComponentModel;

namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
    #region _UAUserInteractionParameters Interface

    /// <summary>
    /// Interface defining members of type <c>UAUserInteractionParameters</c> that are visible from COM.
    /// </summary>
    [System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("79DF1B0A-0098-4F86-A7E1-88A940480EE8")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Reflected)]
    [Description("Contains parameters that influence the interaction of the component with the user.")]
    public interface _UAUserInteractionParameters
    {
        #region object

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        [JetBrains.Annotations.CanBeNull]
        [Description("Gets the Type of the current instance.")]
        System.Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0),BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), nameof(ToString))]
        [JetBrains.Annotations.CanBeNull]
        [Description("The display string for the current object.")]
        string DisplayString { get; }

        #endregion

        #region ICloneable (IClone)

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        #endregion

        #region UAClientParameters

        /// <summary>
        /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        [JetBrains.Annotations.NotNull]
        [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        string StandardName { get; [param: JetBrains.Annotations.CanBeNull][BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentException))]set; }

        /// <summary>
        /// The time the user is given to respond to notifications requiring acceptance of a condition (in milliseconds).
        /// </summary>
        [BriviNex.BaseLib.Annotations.ValueLimits(1, int.MaxValue)]
        [Description("The time the user is given to respond to notifications requiring acceptance of a condition (in milliseconds).")]
        int AcceptNotificationTimeout { get; [param: BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]set; }

        /// <summary>
        /// Sets the object properties back to their defaults.
        /// </summary>
        [Description("Sets the object properties back to their defaults.")]
        void Reset();

        #endregion

    }

    #endregion

}
