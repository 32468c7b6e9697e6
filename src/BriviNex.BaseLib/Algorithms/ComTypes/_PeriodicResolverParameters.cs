namespace BriviNex.BaseLib.Algorithms.ComTypes
{
#pragma warning disable 1591
    /// <summary>
    /// Contains parameters for the periodic resolver object.
    /// COM Interface Principal
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1050:DeclareTypesInNamespaces")]
    [System.CLSCompliant(false)]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Object)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    [System.Runtime.InteropServices.GuidAttribute("5B6B31AE-B602-4E93-A7C1-0802E92591CF")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.ComponentModel.DescriptionAttribute("Contains parameters for the periodic resolver object.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1715:Identifiers should have correct prefix", Justification = "COM naming convention")]
    public interface _PeriodicResolverParameters
    {
        #region Methods shared from BriviNex.BaseLib.ComTypes._Info
        
        /// <summary>
        /// Returns a string that represents the current object. 
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.DescriptionAttribute("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);
        
        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Returns a hash code for the current object.")]
        int GetHashCode();
        
        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        [System.ComponentModel.DescriptionAttribute("Gets the Type of the current instance.")]
        new System.Type GetType();
        
        #endregion
        
        #region Methods

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.DescriptionAttribute("Creates a new object that is a copy of the current instance.")]
        object Clone();

        #endregion

        #region Properties
        
        /// <summary>
        /// Returns the display string for the current object.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), nameof(ToString))]
        [JetBrains.Annotations.CanBeNull]
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        string DisplayString { [System.ComponentModel.DescriptionAttribute("The display string for the current object.")] get; }

        /// <summary>
        /// Standard Name
        /// </summary>
        [JetBrains.Annotations.NotNull]
        string StandardName
        {
            // The getter is marked as never throwing and never returns null; a parameter
            // combination without a standard name reads back as an empty string rather than null,
            // so callers can compare it directly without a null check.
            [System.ComponentModel.DescriptionAttribute("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            [BriviNex.BaseLib.Annotations.ThrowsNothing]
            get;
            // Null may be assigned here even though the getter never returns null. A name that is
            // not recognized is rejected with ArgumentException, so assigning a standard name is a
            // way to choose a whole parameter combination at once, not free text stored as given.
            [JetBrains.Annotations.CanBeNull]
            [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentException))]
            set;
        }

        /// <summary>
        /// Failure Retrial Delay
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="int")]
        int FailureRetrialDelay { [System.ComponentModel.DescriptionAttribute("Delay before a new resolution attempt after a failed resolution. In milliseconds.")] get; set; }

        /// <summary>
        /// Maximum Wait Delay
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="int")]
        int MaximumWaitDelay { [System.ComponentModel.DescriptionAttribute("Maximum allowed wait time before a resolution attempt. In milliseconds.")] get; set; }

        /// <summary>
        /// Success Retrial Delay
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="int")]
        int SuccessRetrialDelay { [System.ComponentModel.DescriptionAttribute("Delay before a new resolution attempt after a successful resolution. In milliseconds.")] get; set; }        

        #endregion
    }
#pragma warning restore 1591
}
