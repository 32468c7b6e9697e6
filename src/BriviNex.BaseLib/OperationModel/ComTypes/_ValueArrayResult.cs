namespace BriviNex.BaseLib.OperationModel.ComTypes
{
/// <summary>
/// Holds result of an operation in form of an array of generic <b>Object</b> values.
/// </summary>
[global::BriviNex.BaseLib.Annotations.MembersFromAttribute(typeof(BriviNex.BaseLib.OperationModel.ComTypes._OperationResult))]
[System.ComponentModel.Description("Holds result of an operation in form of an array of generic Object values.")]
[System.Runtime.InteropServices.GuidAttribute("5F388852-88D6-4C4E-AA5F-D7C692D4FE09")]
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[global::BriviNex.BaseLib.Annotations.InterfaceKindAttribute(global::BriviNex.BaseLib.Annotations.ComInterfaceKind.Object)]
    public  interface _ValueArrayResult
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
        [BriviNex.BaseLib.Annotations.ThrowsNothingAttribute]
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [global::JetBrains.Annotations.CanBeNull]
        public new System.Type  GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), "ToString")]
        [System.Runtime.InteropServices.DispId(0)]
        [global::JetBrains.Annotations.CanBeNull]
        string  DisplayString
        {
            // DispId 0 makes DisplayString the default member for late-bound COM clients; per
            // ImplementedThrough it is served by ToString, even though it is declared CanBeNull
            // while ToString is NotNull.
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
        BriviNex.BaseLib.Collections.Specialized.ExceptionCollection  Diagnostics
        {
            // Diagnostics holds warnings and similar items that do not by themselves make the
            // operation fail; Succeeded depends on Exception, not on this collection.
            [System.ComponentModel.Description("Diagnostics information (such as warnings) assembled during the operation.")]
            get;
            // The setter rejects null with ArgumentNullException, so the collection is never null;
            // to clear it, assign an empty collection instead of null.
            [BriviNex.BaseLib.Annotations.ThrowsAttribute(typeof(System.ArgumentNullException))]
            set;
        }
        /// <summary>
        /// Gets the count of diagnostics assembled during the current operation.
        /// </summary>
        int  DiagnosticsCount
        {
            // DiagnosticsCount is the number of items in Diagnostics; it is 0 when nothing was
            // recorded.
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
            // DiagnosticsSummary is declared NotNull and puts one message on each line; with no
            // diagnostics, callers should expect text without lines rather than null.
            [System.ComponentModel.Description("Textual summary of diagnostics information, one message per line.")]
            get;
        }
        /// <returns>
        /// Gets or sets the error ID of the error.
        /// </returns>
        [global::JetBrains.Annotations.CanBeNull]
        string  ErrorId
        {
            // ErrorId and ErrorMessage are exposed as separate settable strings so COM clients can
            // read failure details without handling an Exception object.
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
            // ErrorMessage is nullable and may hold several lines; ErrorMessageBrief shows only
            // its first line.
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
            // ErrorMessageBrief is declared NotNull even though ErrorMessage can be null, so it
            // stays readable when there was no error.
            [System.ComponentModel.Description("The first line of the error message.")]
            get;
        }
        /// <summary>
        /// Gets or sets the information about the reason of the failure of the operation.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNull]
        global::System.Exception  Exception
        {
            // Exception is the failure marker: a non-null Exception means the operation failed,
            // and ThrowIfFailed throws this object.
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
            // NormalizedDiagnostics is a read-only, normalized view of Diagnostics, and neither
            // the collection nor its items are ever null.
            [System.ComponentModel.Description("A normalized Diagnostics collection.")]
            get;
        }
        /// <summary>
        /// Gets a normalized Exception object, if the operation has failed.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNull]
        BriviNex.BaseLib.NormalizedException  NormalizedException
        {
            // NormalizedException is null exactly when there was no error, so it follows
            // Exception.
            [System.ComponentModel.Description("A normalized Exception object, or null if there was no error.")]
            get;
        }
        /// <summary>
        /// Gets or sets an arbitrary object associated with the operation.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNull]
        object  State
        {
            // State holds caller-owned context that goes along with the result; SetState assigns
            // the same value through a method call.
            [System.ComponentModel.Description("Gets or sets the arbitrary object associated with the operation.")]
            get;
            set;
        }
        /// <summary>
        /// Gets indication whether the operation has succeeded.
        /// </summary>
        bool  Succeeded
        {
            // Succeeded is read-only because it is derived from the failure state rather than set
            // directly.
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
        /// Gets or sets a generic array of Object values that is a successful result of the operation.
        /// </summary>
        [global::JetBrains.Annotations.CanBeNull]
        object  ValueArray
        {
            // ValueArray is typed as object rather than an array so that it can be marshalled to
            // COM as a variant holding an array.
            [System.ComponentModel.Description("Gets a generic array of Object values that is a successful result of the operation.")]
            get;
            // The setter is marked not VB6-compatible; VB6 callers should use SetValueArray
            // instead.
            [BriviNex.BaseLib.Annotations.VB6CompatibleAttribute(false)]
            set;
        }
        /// <summary>
        /// Sets a generic array of Object values that is a successful result of the operation.
        /// </summary>
        /// <param name="valueArray">The generic array of Object values to be set.</param>
        [System.ComponentModel.Description("Sets a generic array of Object values that is a successful result of the operation.")]
        void  SetValueArray([global::JetBrains.Annotations.CanBeNull] object  valueArray);
    }
}
