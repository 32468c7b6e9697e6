namespace BriviNex.BaseLib.OperationModel.ComTypes
{
/// <summary>
/// Holds arguments of an operation in form of a generic <b>Object</b> value.
/// </summary>
[System.Runtime.InteropServices.GuidAttribute("50E19226-5E5B-4AB8-B9BB-CB5FB3A1C58D")]
[System.ComponentModel.Description("Holds arguments of an operation in form of a generic Object value.")]
[global::BriviNex.BaseLib.Annotations.MembersFromAttribute(typeof(BriviNex.BaseLib.OperationModel.ComTypes._OperationArguments))]
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[global::BriviNex.BaseLib.Annotations.InterfaceKindAttribute(global::BriviNex.BaseLib.Annotations.ComInterfaceKind.Object)]
    public  interface _ValueArguments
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
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothingAttribute]
        public new System.Type  GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), "ToString")]
        [System.Runtime.InteropServices.DispId(0)]
        string  DisplayString
        {
            // DisplayString has DispId 0, so it is the default member that late-bound COM clients
            // read when they use the object itself as a value; per ImplementedThrough it is served
            // by the object's ToString.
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
        /// Gets an arbitrary object associated with the current instance.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNull]
        object  State
        {
            // The getter's description speaks of a Handle, but State holds an arbitrary object
            // associated with these arguments, the same one SetState assigns.
            [System.ComponentModel.Description("An arbitrary object associated with the Handle.")]
            get;
            // A setter alongside SetState lets clients that cannot assign properties still change
            // State through a method call.
            set;
        }
        /// <summary>
        /// Creates a new object that is a memberwise copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a memberwise copy of this instance.</returns>
        [global::JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Creates a new object that is a memberwise copy of the current instance.")]
        new BriviNex.BaseLib.OperationModel.OperationArguments  MemberwiseClone();
        
        /// <summary>
        /// Sets an arbitrary object associated with the operation.
        /// </summary>
        /// <param name="state">The arbitrary object associated with the operation.</param>
        [System.ComponentModel.Description("Sets an arbitrary object associated with the operation.")]
        void  SetState([global::JetBrains.Annotations.CanBeNull] object  state);

        /// <summary>
        /// Gets or sets the value that is an argument to the operation.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNull]
        object  Value
        {
            // Value is nullable; a null Value leaves ValueType null as well.
            [System.ComponentModel.Description("Gets or sets the value that is an argument to the operation.")]
            get;
            // The setter may reject a value with ArgumentException, so callers that assign Value
            // from script should expect that failure rather than a silent coercion.
            [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentException))]
            set;
        }
        /// <summary>
        /// Returns the type of the <see cref="P:Value" />, or a null reference if there is no value.
        /// </summary>
        /// <returns>The type of the <see cref="P:Value" />.</returns>
        [global::JetBrains.Annotations.CanBeNull]
        global::System.Type  ValueType
        {
            // ValueType is derived from Value, not stored separately, so it is null exactly when
            // Value is null.
            [System.ComponentModel.Description("Returns the type of the Value, or null if there is no value.")]
            get;
        }
        /// <summary>
        /// Sets a generic Object value that is successful arguments of the operation.
        /// </summary>
        /// <param name="value">The generic Object value to be set.</param>
        [System.ComponentModel.Description("Sets a generic Object value that is successful arguments of the operation.")]
        void  SetValue([global::JetBrains.Annotations.CanBeNull] object  value);
    }
}
