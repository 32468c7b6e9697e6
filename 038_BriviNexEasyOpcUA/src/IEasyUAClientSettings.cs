/*
 * Declares the settings surface of a client object as an interface checked by code contracts: a
 * parameter object for this instance, a parameter object for isolated use, and a flag that selects
 * isolation.
 */
using System;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Implementers get their preconditions and postconditions from the contract class named here.
    /// </summary>
    [ContractClass(typeof(EasyUAClientSettingsContract))]
    [Description("Provides access to settings for IEasyUAClient objects.")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_IEasyUAClient" )]
    [ComVisible(false)]
    public interface IEasyUAClientSettings
    {
        /// <summary>
        /// Null is declared an invalid value that is expected to raise ArgumentNullException, and
        /// NotNull lets callers read this property without a null check.
        /// </summary>
        [Description("Contains parameters that influence the behavior of just this instance of the component.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        EasyUAInstanceParameters InstanceParameters { get; set; }

        [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        EasyUAAdaptableParameters IsolatedParameters { get; set; }

        /// <summary>
        /// A plain flag with no declared invalid value, unlike the two parameter properties above.
        /// </summary>
        [Description("Specifies that you wish that the object instance works with an \"isolated\" connection to the OPC server, i.e. one that is not shared with other instances.")]
        bool Isolated { get; set; }
    }
}
