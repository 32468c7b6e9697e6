namespace BriviNex.BaseLib.Runtime.InteropServices.ComTypes
{
/// <summary>
/// Contains parameters that influence instantiation in COM.
/// </summary>
[global::BriviNex.BaseLib.Annotations.MembersFromAttribute(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
[System.ComponentModel.Description("Contains parameters that influence instantiation in COM.")]
[System.Runtime.InteropServices.GuidAttribute("D45D093E-9E6C-4D07-8695-46C96A5D1914")]
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[System.CLSCompliantAttribute(false)]
[global::BriviNex.BaseLib.Annotations.InterfaceKindAttribute(global::BriviNex.BaseLib.Annotations.ComInterfaceKind.Object)]
    public  interface _ComInstantiationParameters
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
        [BriviNex.BaseLib.Annotations.ThrowsNothingAttribute]
        [global::JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        public new System.Type  GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), "ToString")]
        [System.Runtime.InteropServices.DispId(0)]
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
            // StandardName returns the uppercase standard name of the current combination, or an
            // empty string when the settings match no standard combination; reading it never
            // throws.
            [System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            [global::BriviNex.BaseLib.Annotations.ThrowsNothingAttribute]
            get;
            // Setting a standard name replaces the individual settings below with that
            // combination, and an unknown name throws ArgumentException.
            [global::JetBrains.Annotations.CanBeNull]
            [global::BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentException))]
            set;
        }
        /// <summary>
        /// Gets or sets an enum-type value that indicates execution contexts in which the COM object is to be run.
        /// </summary>
        int  ExecutionContext
        {
            // ExecutionContext is an int rather than an enum type so that it marshals plainly to
            // COM clients; it carries execution-context flags.
            [System.ComponentModel.Description("Indicates execution contexts in which the COM object is to be run.")]
            get;
            // Changing this value, or either flag below, can make StandardName empty if the result
            // no longer matches a standard combination.
            set;
        }
        /// <summary>
        /// Override the default activation security for machine remote activations.
        /// </summary>
        bool  OverrideDefaultSecurity
        {
            // OverrideDefaultSecurity applies to remote activations only.
            [System.ComponentModel.Description("Override the default activation security for machine remote activations.")]
            get;
            // This flag is independent of TurnOffActivationSecurity; both can be set at the same
            // time.
            set;
        }
        /// <summary>
        /// Indicates that activation security should be turned off when the COM object is created.
        /// </summary>
        bool  TurnOffActivationSecurity
        {
            // TurnOffActivationSecurity takes effect when the COM object is created, so changing
            // it afterwards does not affect instances that already exist.
            [System.ComponentModel.Description("Indicates that activation security should be turned off when the COM object is created.")]
            get;
            // Setting this flag changes the current combination, which StandardName reflects.
            set;
        }
        /// <summary>
        /// Overrides these COM instantiation parameters by other parameters.
        /// </summary>
        /// <param name="other">The other parameters that will override.</param>
        [global::JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Overrides these COM instantiation parameters by other parameters. Modifies these COM instantiation parameters.")]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.InvalidCastException))]
        BriviNex.BaseLib.Runtime.InteropServices.ComInstantiationParameters  OverrideBy([global::JetBrains.Annotations.NotNull] object  other);
    }
}
