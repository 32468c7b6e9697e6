namespace BriviNex.BaseLib.Runtime.InteropServices.ComTypes
{
/// <summary>
/// Contains COM (Component Object Model) configuration.
/// </summary>
[global::BriviNex.BaseLib.Annotations.MembersFromAttribute(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
[System.ComponentModel.Description("Contains COM (Component Object Model) configuration.")]
[System.Runtime.InteropServices.GuidAttribute("A259E8FA-56F4-4A70-8B5C-4513F96DA26A")]
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[System.CLSCompliantAttribute(false)]
[global::BriviNex.BaseLib.Annotations.InterfaceKindAttribute(global::BriviNex.BaseLib.Annotations.ComInterfaceKind.Object)]
    public  interface _ComConfiguration
    {
        /// <summary>Returns a string that represents the current object.</summary>
        [global::JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        string  ToString();

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool  Equals([global::JetBrains.Annotations.CanBeNull] object  obj);

        /// <summary>Returns a hash code for the current object.</summary>
        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int  GetHashCode();

        /// <summary>Gets the <see cref="T:System.Type" /> of the current instance.</summary>
        /// <returns>An <see cref="T:System.Type" /> representing the exact runtime type of the current instance.</returns>
        [global::JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.ThrowsNothingAttribute]
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        public new System.Type  GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNull]
        [System.Runtime.InteropServices.DispId(0)]
        [BriviNex.BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), "ToString")]
        string  DisplayString
        {
            // DispId 0 makes DisplayString the default member for late-bound COM clients; it is
            // served by ToString.
            [System.ComponentModel.Description("The display string for the current object.")]
            get;
        }
        
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        [global::JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        object  Clone();
        
        /// <summary>
        /// Gets a symbolic name of the current parameter combination if it has a standard name.
        /// </summary>
        /// <returns>
        /// The standard name (uppercase) or an empty string if this is not a standard parameter combination.
        /// </returns>
        [global::JetBrains.Annotations.NotNull]
        string  StandardName
        {
            // StandardName is never null: it returns an uppercase name when the parameter
            // combination is a standard one, and an empty string otherwise.
            [System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            [global::BriviNex.BaseLib.Annotations.ThrowsNothingAttribute]
            get;
            // Assigning a name applies the matching standard combination, and an unrecognized name
            // throws ArgumentException; the setter accepts null.
            [global::JetBrains.Annotations.CanBeNull]
            [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentException))]
            set;
        }
        
        /// <summary>
        /// Gets contains parameters that influence instantiation in COM.
        /// </summary>
        [global::JetBrains.Annotations.NotNull]
        BriviNex.BaseLib.Runtime.InteropServices.ComInstantiationParameters  InstantiationParameters
        {
            // InstantiationParameters is never null, and reading it never throws.
            [System.ComponentModel.Description("Contains parameters that influence instantiation in COM.")]
            [global::BriviNex.BaseLib.Annotations.ThrowsNothingAttribute]
            get;
            // Assigning null throws ArgumentNullException, so this property always holds a
            // parameters object.
            [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
            set;
        }
        
        /// <summary>
        /// Gets contains parameters that influence security in COM.
        /// </summary>
        [global::JetBrains.Annotations.NotNull]
        BriviNex.BaseLib.Runtime.InteropServices.ComSecurityParameters  SecurityParameters
        {
            // SecurityParameters is also never null, and reading it never throws.
            [System.ComponentModel.Description("Contains parameters that influence security in COM.")]
            [global::BriviNex.BaseLib.Annotations.ThrowsNothingAttribute]
            get;
            // Assigning null throws ArgumentNullException, which keeps the security parameters
            // always present.
            [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
            set;
        }
    }
}
