/*
 * An abstract class, visible to COM but hidden from designers and editor completion, that derives
 * from a COM interface so this assembly's type library refers directly to the one that defines
 * that interface. It holds no state and runs no logic. Every member except the explicit GetType
 * mapping is abstract, so only a subclass that supplies all of them can be instantiated.
 */
using System;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// Dummy class causing a direct reference to BriviNex.EasyOpcClassicCore type library.
    /// Needed for Delphi type library importer.
    /// </summary>
    [ComVisible(true), CLSCompliant(false)]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Description(
        "Dummy class causing a direct reference to BriviNex.EasyOpcClassicCore type library. " +
        "Needed for Delphi type library importer.")]
    public abstract class _DummyClassForEasyOpcClassicCoreReference :
        BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes._EasyDAItemChangedEventArgs
    {
        public abstract string DisplayString
        {
            get;
        }

        public abstract BriviNex.BaseLib.Collections.Specialized.ExceptionCollection Diagnostics
        {
            get; set;
        }

        public abstract int DiagnosticsCount
        {
            get;
        }

        public abstract string DiagnosticsSummary
        {
            get;
        }

        public abstract string ErrorId
        {
            get; set;
        }

        public abstract string ErrorMessage
        {
            get; set;
        }

        public abstract string ErrorMessageBrief
        {
            get;
        }

        public abstract Exception Exception
        {
            get; set;
        }

        public abstract BriviNex.BaseLib.Collections.Specialized.NormalizedExceptionCollection
            NormalizedDiagnostics
        {
            get;
        }

        public abstract BriviNex.BaseLib.NormalizedException NormalizedException
        {
            get;
        }

        public abstract bool Succeeded
        {
            get;
        }

        public abstract object Clone();

        /// <summary>
        /// Declared with the same name as the protected Object.MemberwiseClone, so calls made
        /// through this type reach this public abstract version, which returns OperationEventArgs
        /// rather than object.
        /// </summary>
        public abstract BriviNex.BaseLib.OperationModel.OperationEventArgs MemberwiseClone();

        public abstract string ToLongString();

        public abstract BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemSubscriptionArguments
            Arguments
        {
            get; set;
        }

        public abstract BriviNex.BaseLib.Data.StatusInfo StatusInfo
        {
            get;
        }

        public abstract BriviNex.EasyOpc.DataAccess.DAVtq Vtq
        {
            get; set;
        }

        /// <summary>
        /// The interface's GetType is implemented explicitly, and an explicit member cannot be
        /// called by its simple name. The unqualified GetType call inside therefore binds to
        /// Object.GetType rather than to this method, so it returns the runtime type and does not
        /// recurse.
        /// </summary>
        Type BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes._EasyDAItemChangedEventArgs.GetType()
        {
            return GetType();
        }
    }
}
