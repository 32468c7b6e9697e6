namespace BriviNex.BaseLib.OperationModel.ComTypes
{
/// <summary>
/// Holds result of an operation in form of a generic <b>Object</b> value.
/// </summary>
[global::BriviNex.BaseLib.Annotations.MembersFromAttribute(typeof(BriviNex.BaseLib.OperationModel.ComTypes._OperationResult))]
[System.ComponentModel.Description("Holds result of an operation in form of a generic Object value.")]
[System.Runtime.InteropServices.GuidAttribute("AD960B5D-7726-4CD5-9099-D66E300F9BC0")]
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[global::BriviNex.BaseLib.Annotations.InterfaceKindAttribute(global::BriviNex.BaseLib.Annotations.ComInterfaceKind.Object)]
    public  interface _ValueResult
    {
        /// <summary>Returns a string that represents the current object.</summary>
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        [global::JetBrains.Annotations.NotNull]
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
        [BriviNex.BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), "ToString")]
        [global::JetBrains.Annotations.CanBeNull]
        [System.Runtime.InteropServices.DispId(0)]
        string  DisplayString
        {
            // DispId 0 makes DisplayString the default member for late-bound COM clients, routed
            // through ToString as ImplementedThrough states.
            [System.ComponentModel.Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Converts the value of the current object to its equivalent string representation using the specified format and culture-specific format information.
        /// </summary>
        /// <param name="format">A numeric format string.</param>
        /// <param name="formatProvider">An object that supplies culture-specific formatting information.</param>
        /// <returns>The string representation of the value of the object as specified by format and provider.</returns>
        [BriviNex.BaseLib.Annotations.VBScriptCompatibleAttribute(false)]
        [global::JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Formats the value of the current instance using the specified format.")]
        string  ToString([global::JetBrains.Annotations.CanBeNull] string  format, [global::JetBrains.Annotations.CanBeNull] global::System.IFormatProvider  formatProvider);

        /// <summary>
        /// Converts the value of the current object to its equivalent string representation using the specified format.
        /// </summary>
        /// <param name="format">A numeric format string.</param>
        /// <returns>The string representation of the value of the object as specified by format.</returns>
        [global::JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Converts the value of the current object to its equivalent string representation using the specified format.")]
        string  ToString([global::JetBrains.Annotations.CanBeNull] string  format);
        
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        [global::JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        object  Clone();
        /// <summary>
        /// Gets or sets the diagnostics assembled during the current operation.
        /// </summary>
        [global::JetBrains.Annotations.NotNull]
        [global::JetBrains.Annotations.ItemNotNull]
        [BriviNex.BaseLib.Testing.InvalidValueAttribute(null, typeof(System.ArgumentNullException))]
        [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
        BriviNex.BaseLib.Collections.Specialized.ExceptionCollection  Diagnostics
        {
            // Diagnostics holds non-fatal items such as warnings; it is separate from Exception,
            // which alone signals failure.
            [System.ComponentModel.Description("Diagnostics information (such as warnings) assembled during the operation.")]
            get;
            // Assigning null throws ArgumentNullException, so the collection is always present;
            // replace it with an empty collection to clear it.
            set;
        }
        /// <summary>
        /// Gets the count of diagnostics assembled during the current operation.
        /// </summary>
        int  DiagnosticsCount
        {
            // DiagnosticsCount mirrors the item count of Diagnostics and is 0 when no diagnostics
            // were recorded.
            [System.ComponentModel.Description("Count of diagnostic information elements assembled during the operation.")]
            get;
        }
        /// <summary>
        /// Gets the textual summary of diagnostics information assembled during the current operation.
        /// </summary>
        [global::JetBrains.Annotations.NotNull]
        [BriviNex.BaseLib.Testing.InvalidValueAttribute(null, typeof(System.ArgumentNullException))]
        string  DiagnosticsSummary
        {
            // DiagnosticsSummary is never null and lists one message per line, which suits callers
            // that only display text.
            [System.ComponentModel.Description("Textual summary of diagnostics information, one message per line.")]
            get;
        }
        /// <returns>
        /// Gets or sets the error ID of the error.
        /// </returns>
        [global::JetBrains.Annotations.CanBeNull]
        string  ErrorId
        {
            // ErrorId is a plain string so that COM clients can branch on the error kind without
            // inspecting the Exception.
            [System.ComponentModel.Description("Gets or sets the error ID of the error.")]
            get;
            set;
        }
        /// <returns>
        /// Gets or sets a message that describes the current exception.
        /// </returns>
        [global::JetBrains.Annotations.CanBeNull]
        string  ErrorMessage
        {
            // ErrorMessage may span several lines; ErrorMessageBrief gives only the first.
            [System.ComponentModel.Description("Gets or sets a message that describes the current exception.")]
            get;
            set;
        }
        /// <returns>
        /// The first line of the error message.
        /// </returns>
        [global::JetBrains.Annotations.NotNull]
        string  ErrorMessageBrief
        {
            // ErrorMessageBrief is NotNull, so it can be shown even when ErrorMessage is null.
            [System.ComponentModel.Description("The first line of the error message.")]
            get;
        }
        /// <summary>
        /// Gets or sets the information about the reason of the failure of the operation.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNull]
        global::System.Exception  Exception
        {
            // A non-null Exception marks the operation as failed; ThrowIfFailed rethrows it and
            // Succeeded reflects it.
            [System.ComponentModel.Description("Gets or sets the information about the reason of the failure of the operation.")]
            get;
            set;
        }
        /// <summary>
        /// Gets a normalized Diagnostics collection.
        /// </summary>
        [global::JetBrains.Annotations.NotNull]
        [global::JetBrains.Annotations.ItemNotNull]
        BriviNex.BaseLib.Collections.Specialized.NormalizedExceptionCollection  NormalizedDiagnostics
        {
            // NormalizedDiagnostics is never null and contains no null items.
            [System.ComponentModel.Description("A normalized Diagnostics collection.")]
            get;
        }
        /// <summary>
        /// Gets a normalized Exception object, if the operation has failed.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNull]
        BriviNex.BaseLib.NormalizedException  NormalizedException
        {
            // NormalizedException is null only when there was no error.
            [System.ComponentModel.Description("A normalized Exception object, or null if there was no error.")]
            get;
        }
        /// <summary>
        /// Gets or sets an arbitrary object associated with the operation.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNull]
        object  State
        {
            // State is caller-owned context; SetState offers the same assignment as a method call.
            [System.ComponentModel.Description("Gets or sets the arbitrary object associated with the operation.")]
            get;
            set;
        }
        /// <summary>
        /// Gets indication whether the operation has succeeded.
        /// </summary>
        bool  Succeeded
        {
            // Succeeded is derived, so there is no setter; change the outcome through Exception.
            [System.ComponentModel.Description("Gets indication whether the operation has succeeded.")]
            get;
        }
        /// <summary>
        /// Creates a new object that is a memberwise copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a memberwise copy of this instance.</returns>
        [global::JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Creates a new object that is a memberwise copy of the current instance.")]
        new BriviNex.BaseLib.OperationModel.OperationResult  MemberwiseClone();
        
        /// <summary>
        /// Sets an arbitrary object associated with the operation.
        /// </summary>
        /// <param name="state">The arbitrary object associated with the operation.</param>
        [System.ComponentModel.Description("Sets an arbitrary object associated with the operation.")]
        void  SetState([global::JetBrains.Annotations.CanBeNull] object  state);
        /// <summary>
        /// Throws <see cref="P:Exception" /> if it is not a null reference.
        /// </summary>
        [System.ComponentModel.Description("Throws Exception if it is not a null reference.")]
        void  ThrowIfFailed();
        /// <summary>
        /// Gets the regularized Object value.
        /// </summary>
        /// <returns>The Object value that is a successful result of the operation.</returns>
        [global::JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.ThrowsNothingAttribute]
        object  RegularizedValue
        {
            // RegularizedValue is a regularized form of Value and is marked ThrowsNothing, so
            // reading it never raises even when Value is unusual.
            [System.ComponentModel.Description("Gets a regularized Object value that is a successful result of the operation.")]
            get;
        }
        /// <summary>
        /// Gets or sets a generic Object value that is a successful result of the operation.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNull]
        object  Value
        {
            // Reading Value never throws, but Value can be null; ValueType is null in that case.
            [System.ComponentModel.Description("Gets a generic Object value that is a successful result of the operation.")]
            [BriviNex.BaseLib.Annotations.ThrowsNothingAttribute]
            get;
            // Assigning Value may throw ArgumentException when the value is not accepted.
            [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentException))]
            set;
        }
        /// <summary>
        /// Returns the type of the <see cref="P:Value" />, or a null reference if there is no value.
        /// </summary>
        /// <returns>The type of the <see cref="P:Value" />.</returns>
        [global::JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.ThrowsNothingAttribute]
        global::System.Type  ValueType
        {
            // ValueType is computed from Value, so it is null exactly when Value is null, and
            // reading it never throws.
            [System.ComponentModel.Description("Returns the type of the Value, or null if there is no value.")]
            get;
        }
        /// <summary>
        /// Sets a generic Object value that is a successful result of the operation.
        /// </summary>
        /// <param name="value">The generic Object value to be set.</param>
        [System.ComponentModel.Description("Sets a generic Object value that is a successful result of the operation.")]
        void  SetValue([global::JetBrains.Annotations.CanBeNull] object  value);
    }
}
