using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.ComInterop.ComTypes
{
    /// <summary>
    /// VarType COM object.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This COM object acts as .NET wrapper of the VARTYPE enumerated type.
    /// It can be used in COM for type introspection or to exchange type information.
    /// .NET code can use the <see cref="T:System.Type"/> class for these purposes.
    /// </para>
    /// </remarks>
    [System.CLSCompliant(false)]
    [ComVisible(true)]
    [System.Diagnostics.Contracts.ContractClass(typeof(VarTypeContract))]
    [System.ComponentModel.Description("Data type specifications used in COM. Contains .NET equivalents of COM VARTYPE.")]
    [Guid("C5CA79AC-1310-4EAA-AFF4-8D5C48C2A4A4")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId="I")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="Var")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    public interface _VarType
    {
        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId="GetType")]
        System.Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)]
        [JetBrains.Annotations.CanBeNull]
        string DisplayString
        { [System.ComponentModel.Description("The display string for the current object.")] get; }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        [JetBrains.Annotations.NotNull]
        object Clone();

        /// <summary>
        /// VarType standard name.
        /// </summary>
        /// <remarks>
        /// <para>
        /// May return an empty string if the VarType does not have a "standard" name.
        /// </para>
        /// </remarks>
        [Testing.InvalidValue("unk", typeof(System.ArgumentException))]
        [JetBrains.Annotations.NotNull]
        string StandardName
        { [System.ComponentModel.Description("A symbolic name of the current VarType if it has a standard name. Empty otherwise.")]
            [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_VarType")]
            get; [JetBrains.Annotations.CanBeNull] set; }

        /// <summary>
        /// VarType value.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This is the main property that declares the type of the VarType instance.
        /// </para>
        /// </remarks>
        VarTypes InternalValue { [System.ComponentModel.Description("The enumerated value of the data type.")] get; set; }

        /// <summary>
        /// IsArray property. Appropriate for VarType-s that describe array types.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_VarType")]
        bool IsArray { [System.ComponentModel.Description("Gets a value indicating whether the VarType is an array.")] get; }

        /// <summary>
        /// IsElementType property. Appropriate for VarType-s that describe array element types.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_VarType")]
        bool IsElementType { [System.ComponentModel.Description("Gets a value indicating whether the VarType can be an array element type.")] get; }

        /// <summary>
        /// Numerical (integer) value of the VarType. Low level method used internally, usually not needed.
        /// </summary>
        int NumericalValue { [System.ComponentModel.Description("The numerical (integer) value of the data type.")] get; set; }

        // Methods

        /// <summary>
        /// Returns the VarType of the elements encompassed by the current array.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_VarType")]
        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("Returns the VarType of the elements encompassed by the current array.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        VarType GetElementType();

        /// <summary>
        /// Returns a VarType object representing an array of the current type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_VarType")]
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Returns a VarType object representing an array of the current type.")]
        VarType MakeArrayType();
    }
}
