/*
 * Exposes an OPC UA application-management component to .NET callers and, through an explicit COM
 * interface, to COM clients. A static Lazy creates the default Instance on first use. A second
 * static Lazy fetches one client/server application service from the shared OPC UA client and
 * serves it as InnerApplication to every instance, including clones. The COM members convert
 * loosely typed arguments for the base class: null strings become empty strings, object arguments
 * are cast to their UA types, and many are null-checked first. The members with try blocks rethrow
 * the root cause of an OperationException instead of the wrapper.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Collections.Specialized.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Application.ComTypes;
using BriviNex.EasyOpc.UA.Application.Extensions;
using BriviNex.EasyOpc.UA.Application.Internal;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Gds;
using Lazy = System.Lazy<BriviNex.EasyOpc.UA.Application.EasyUAApplication>;

namespace BriviNex.EasyOpc.UA.Application
{
    // ReSharper disable once RedundantNameQualifier
    /// <summary>
    ///  <b>EasyUAApplication</b> is a component that allows management of the OPC UA application.
    /// </summary>
    /// <remarks>
    ///  For more information about creating and managing components, refer to
    ///  <see href="http://msdn.microsoft.com/library/system.componentmodel.component.aspx">Component</see>
    ///  class in .NET Framework.
    /// </remarks>
    [ComVisible(true)]
    [PublicAPI]
    [Guid("0F6BE934-443D-4037-A4E8-E4F4A64394BC")]
    [Description("A component that allows management of the OPC UA application.")]
    [ToolboxBitmap(typeof(EasyUAApplication))]
    [Designable]
    [DisplayName("AlleRo Application")]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [CLSCompliant(true)]
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(DEasyUAClientServerApplicationEvents))]
    [ComDefaultInterface(typeof(_EasyUAApplication))]
    public class EasyUAApplication : EasyUAApplicationCore, _EasyUAApplication
    {
        #region Constructors

        /// <summary>
        ///  Initializes a new instance of the <see cref="EasyUAApplication"/> class.
        /// </summary>
        [ThrowsNothing]
        public EasyUAApplication()
        {
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="EasyUAApplication"/> class.
        /// </summary>
        /// <param name="application"> An <see cref="EasyUAApplication"/> object, from which to
        ///  copy application parameters; <see langword="null"/> is not allowed. </param>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAApplication([NotNull] EasyUAApplication application)
            : base(application.PassThroughNonNull(nameof(application)))
        {
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="EasyUAApplication"/> class.
        /// </summary>
        /// <param name="container"> An <see cref="IContainer"/> that represents the container for the component.</param>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAApplication([NotNull] IContainer container)
            : base(container.PassThroughNonNull(nameof(container)))
        {
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="EasyUAApplication"/> class.
        /// </summary>
        /// <param name="info">
        ///  The <see cref="SerializationInfo"/> object to populate with data.</param>
        /// <param name="context">
        ///  The destination for this serialization.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected EasyUAApplication([NotNull] SerializationInfo info, StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
        }

        #endregion
        #region Instance Management

        /// <summary>
        ///  Gets the default instance of the <see cref="EasyUAApplication"/> class.
        /// </summary>
        /// <value>
        ///  The singleton instance of the <see cref="EasyUAApplication"/> class.
        /// </value>
        [NotNull]
        [ThrowsNothing]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static EasyUAApplication Instance => LazyInstance.Value;

        [NotNull]
        [ThrowsNothing]
        private static IEasyUAClientServerApplication GetInnerApplication()
        {
            // The lookup goes through EasyUAClient.SharedInstance, so obtaining the inner
            // application depends on that shared component being able to supply the service; the
            // result is declared nullable and is checked on the next line.
            IEasyUAClientServerApplication? result = EasyUAClient.SharedInstance.GetService<IEasyUAClientServerApplication>();

            // The exception is produced by a lambda, so the CustomException with its message and
            // error id is only built when the failing object invokes the factory, not during this
            // lookup. Because LazyInnerApplication caches whatever is returned here, a missing
            // service is not looked up again for the rest of the process.
            return result ?? new FailingEasyUAClientServerApplication(() => new CustomException("Could not obtain OPC UA client/server application service from the shared OPC UA client component.").SetErrorId("BriviNex.{E7639AF0}"));
        }

        /// <summary>
        /// Static, so the inner application is shared by every EasyUAApplication in the process,
        /// including Instance and every clone. System.Lazy with a factory and no explicit mode runs
        /// GetInnerApplication at most once, on the first read of InnerApplication, with
        /// thread-safe publication of the result.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly System.Lazy<IEasyUAClientServerApplication> LazyInnerApplication =
            new(GetInnerApplication);

        /// <summary>
        /// Lazy is the alias from the usings for System.Lazy of EasyUAApplication. With no factory,
        /// it creates the value through the public parameterless constructor on the first read of
        /// Instance, and every later read returns that same object.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly Lazy LazyInstance = new Lazy();

        #endregion
        #region Cloning

        /// <summary>
        ///  Creates and returns a copy of this object.
        /// </summary>
        /// <returns>
        ///  A copy of this object.
        /// </returns>
        [ThrowsNothing]
        public override object Clone()
        {
            // Delegates to DeepClone, so the copy is a new EasyUAApplication built through the
            // copy constructor rather than a member-wise copy. How much state is duplicated is
            // decided by the base copy constructor. The copy still reaches the same static inner
            // application as the original.
            return DeepClone();
        }

        /// <summary>
        /// Typed counterpart of Clone that returns EasyUAApplication, so callers inside the class
        /// need no cast from object.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private EasyUAApplication DeepClone()
        {
            // Passing this guarantees a non-null argument, so the null check in the copy
            // constructor cannot fail here.
            return new EasyUAApplication(this);
        }

        #endregion

        #region COM Interface for the containing application object

        /// <summary>
        /// Gives COM clients the text of ToString as a read-only property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _EasyUAApplication.DisplayString => this.ToString();

        /// <summary>
        /// COM-facing service lookup by type name.
        /// </summary>
        [ThrowsNothing]
        object? _EasyUAApplication.GetServiceByName(string? serviceTypeName)
        {
            // A null name from COM is replaced by an empty string, so the lookup never receives
            // null. The call binds by ordinary member lookup on the class type, which does not
            // include this explicit implementation.
            return this.GetServiceByName(serviceTypeName ?? "");
        }

        /// <summary>
        /// COM view of CustomReference that reads and writes the base property directly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string? _EasyUAApplication.CustomReference
        {
            // Returns the base value unchanged.
            [ThrowsNothing]
            get => base.CustomReference;
            // Assigning null through COM stores an empty string. A client that writes null and
            // reads the property back gets "" rather than null.
            [ThrowsNothing]
            set => base.CustomReference = value ?? "";
        }


        /// <summary>
        /// Each read wraps the base dictionary in a new StringUANodeIdDictionary so it can be
        /// handed to COM as the read-only dictionary interface. Two reads therefore return two
        /// distinct wrapper objects.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        _StringUANodeIdReadOnlyDictionary _EasyUAApplication.ApplicationIdDictionary =>
            new StringUANodeIdDictionary(base.ApplicationIdDictionary);

        /// <summary>
        /// COM entry point that forwards to the IEasyUAClientServerApplication member of the same
        /// name and returns its boolean result.
        /// </summary>
        [Throws(typeof(Exception))]
        bool _EasyUAApplication.AssureOwnCertificatePack()
        {
            // Only OperationException is caught here and in the same pattern below. Any other
            // exception passes out unchanged, including an InvalidCastException raised by a cast
            // inside the try.
            try
            {
                // The cast selects the IEasyUAClientServerApplication member rather than this
                // _EasyUAApplication member, so the call does not reach itself.
                return ((IEasyUAClientServerApplication) this).AssureOwnCertificatePack();
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                // Throws the innermost exception beneath the wrapper. For example, if the
                // OperationException wraps A and A wraps B, GetBaseException returns B and the COM
                // caller sees B. Throwing an existing exception object this way starts a new stack
                // trace at this line.
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Accepts the arguments as object because COM passes them untyped; they are cast to
        /// UAAssureCertificateArguments before forwarding.
        /// </summary>
        [Throws(typeof(Exception))]
        bool _EasyUAApplication.AssureOwnCertificateOrCertificatePack(object? assureCertificateArguments)
        {
            // The null check runs before the try, so its failure is not subject to the
            // OperationException unwrapping.
            assureCertificateArguments.RequiresNotNull(nameof(assureCertificateArguments));
            try
            {
                // An argument of any type other than UAAssureCertificateArguments makes this cast
                // throw InvalidCastException, which the catch below does not intercept.
                return ((IEasyUAClientServerApplication) this).
                    AssureOwnCertificateOrCertificatePack((UAAssureCertificateArguments) assureCertificateArguments);
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// The sub id may be null and is replaced by an empty string; the certificate type id must
        /// be non-null and is cast to UANodeId.
        /// </summary>
        [Throws(typeof(Exception))]
        void _EasyUAApplication.AssureOwnTrustedPeersCertificateOrCertificatePack(string? certificateSubId, object? certificateTypeId)
        {
            certificateTypeId.RequiresNotNull(nameof(certificateTypeId));
            try
            {
                // For example, a COM call with a null sub id and a UANodeId type id reaches the
                // base as ("", that node id).
                base.AssureOwnTrustedPeersCertificateOrCertificatePack(certificateSubId ?? "",
                    (UANodeId) certificateTypeId);
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Creates the certificate pack through the class's own member. It takes no arguments, so
        /// the only adaptation is the exception unwrapping.
        /// </summary>
        [Throws(typeof(Exception))]
        void _EasyUAApplication.CreateOwnCertificatePack()
        {
            try
            {
                // Binds by member lookup on the class type, which excludes explicit interface
                // implementations, so this line does not resolve to the enclosing member.
                this.CreateOwnCertificatePack();
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Forwards creation arguments after a null check and a cast to
        /// UACreateCertificateArguments.
        /// </summary>
        [Throws(typeof(Exception))]
        void _EasyUAApplication.CreateOwnCertificateOrCertificatePack(object? createOwnCertificateArguments)
        {
            createOwnCertificateArguments.RequiresNotNull(nameof(createOwnCertificateArguments));
            try
            {
                // Calls the base member directly, skipping any override of it in a derived class.
                base.CreateOwnCertificateOrCertificatePack((UACreateCertificateArguments)createOwnCertificateArguments);
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Parameterless COM wrapper around the trusted-peers pack operation.
        /// </summary>
        [Throws(typeof(Exception))]
        void _EasyUAApplication.AssureOwnTrustedPeersCertificatePack()
        {
            try
            {
                // Resolved on the class type, like the other this-qualified calls in this region.
                this.AssureOwnTrustedPeersCertificatePack();
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// COM wrapper for exporting the application configuration to a file path.
        /// </summary>
        [Throws(typeof(Exception))]
        void _EasyUAApplication.ExportApplicationConfigurationToFile(string? filePath)
        {
            try
            {
                // A null path becomes an empty string; how the export treats an empty path is
                // decided by the callee.
                this.ExportApplicationConfigurationToFile(filePath ?? "");
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Forwards export arguments after a null check and a cast to UAExportCertificateArguments.
        /// </summary>
        [Throws(typeof(Exception))]
        void _EasyUAApplication.ExportOwnCertificateOrCertificatePackToFile(object? exportOwnCertificateArguments)
        {
            exportOwnCertificateArguments.RequiresNotNull(nameof(exportOwnCertificateArguments));
            try
            {
                base.ExportOwnCertificateOrCertificatePackToFile((UAExportCertificateArguments)exportOwnCertificateArguments);
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// COM wrapper for exporting the registered-application data to a file.
        /// </summary>
        [Throws(typeof(Exception))]
        void _EasyUAApplication.ExportRegisteredApplicationToFile(string? filePath)
        {
            try
            {
                // A null path is converted to "" before the call.
                this.ExportRegisteredApplicationToFile(filePath ?? "");
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// COM wrapper for exporting the secured-application data to a file.
        /// </summary>
        [Throws(typeof(Exception))]
        void _EasyUAApplication.ExportSecuredApplicationToFile(string? filePath)
        {
            try
            {
                // Same null-to-empty path conversion as the other export wrappers.
                this.ExportSecuredApplicationToFile(filePath ?? "");
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Looks up GDS registrations for an endpoint and returns them as a COM-visible read-only
        /// dictionary.
        /// </summary>
        [Throws(typeof(Exception))]
        _UANodeIdUAApplicationElementReadOnlyDictionary _EasyUAApplication.FindGdsRegistrations(object? gdsEndpointDescriptor)
        {
            gdsEndpointDescriptor.RequiresNotNull(nameof(gdsEndpointDescriptor));
            try
            {
                // The base result is wrapped in a new UANodeIdUAApplicationElementDictionary on
                // every call.
                return new UANodeIdUAApplicationElementDictionary(base.FindGdsRegistrations((UAEndpointDescriptor)gdsEndpointDescriptor));
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Returns a certificate as the nullable COM certificate interface.
        /// </summary>
        [Throws(typeof(Exception))]
        _PkiCertificate? _EasyUAApplication.FindOwnCertificate(string? certificateSubId, object? certificateTypeId)
        {
            // ReSharper disable once ConditionIsAlwaysTrueOrFalse
            certificateTypeId.RequiresNotNull(nameof(certificateTypeId));
            try
            {
                // The null-forgiving operator only affects compile-time nullability analysis. The
                // result cast is a reference conversion, so a null from the base reaches the COM
                // caller as null.
                return (_PkiCertificate?) base.FindOwnCertificate(certificateSubId ?? "", (UANodeId) certificateTypeId!);
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Returns the application element through the IEasyUAClientServerApplication member.
        /// </summary>
        [Throws(typeof(Exception))]
        UAApplicationElement _EasyUAApplication.GetApplicationElement()
        {
            try
            {
                // The interface cast keeps the call from resolving back to this explicit
                // implementation.
                return ((IEasyUAClientServerApplication) this).GetApplicationElement();
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Obtains the application id from a GDS endpoint given as an untyped descriptor.
        /// </summary>
        [Throws(typeof(Exception))]
        UANodeId _EasyUAApplication.GetApplicationId(object? gdsEndpointDescriptor)
        {
            gdsEndpointDescriptor.RequiresNotNull(nameof(gdsEndpointDescriptor));
            try
            {
                // The descriptor is cast to UAEndpointDescriptor; a wrong type fails with
                // InvalidCastException rather than being unwrapped.
                return ((IEasyUAClientServerApplication) this).GetApplicationId(
                    (UAEndpointDescriptor) gdsEndpointDescriptor);
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Returns the subject name for a certificate sub id supplied from COM.
        /// </summary>
        [Throws(typeof(Exception))]
        string _EasyUAApplication.GetCertificateSubjectName(string? certificateSubId)
        {
            try
            {
                // A null sub id is passed as "".
                return base.GetCertificateSubjectName(certificateSubId ?? "");
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Returns the sub-id-to-subject-name mapping as a COM string dictionary.
        /// </summary>
        _StringStringDictionary _EasyUAApplication.GetCertificateSubjectNameDictionary()
        {
            try
            {
                // The interface result is wrapped in a new StringStringDictionary for each call.
                return new StringStringDictionary(((IEasyUAClientServerApplication) this).GetCertificateSubjectNameDictionary());
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Returns the effective manifest as a UAApplicationManifest built from the base result.
        /// </summary>
        UAApplicationManifest _EasyUAApplication.GetEffectiveApplicationManifest()
        {
            try
            {
                // A new UAApplicationManifest is constructed around the base value on every call.
                return new UAApplicationManifest(base.GetEffectiveApplicationManifest());
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Converts the untyped host-name argument before asking the base for effective host names.
        /// </summary>
        StringCollection _EasyUAApplication.GetEffectiveHostNames(object? hostNames)
        {
            try
            {
                // This cast has no null check in front of it: a null argument passes as a null
                // StringCollection, while an object of another type throws InvalidCastException.
                return base.GetEffectiveHostNames((StringCollection?) hostNames);
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Returns the certificate pack for a sub id, or null; allowIncomplete is forwarded
        /// unchanged.
        /// </summary>
        [Throws(typeof(Exception))]
        _UANodeIdPkiCertificateReadOnlyDictionary? _EasyUAApplication.GetOwnCertificatePack(string? certificateSubId, bool allowIncomplete)
        {
            try
            {
                // A null sub id becomes "" before the interface call.
                return ((IEasyUAClientServerApplication) this).GetOwnCertificatePack(certificateSubId ?? "", allowIncomplete);
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Returns the strength score of a private key password as a float taken from the base.
        /// </summary>
        [Throws(typeof(Exception))]
        float _EasyUAApplication.GetPrivateKeyPasswordStrength(string? certificateSubId)
        {
            try
            {
                // The float is passed through without scaling or rounding.
                return base.GetPrivateKeyPasswordStrength(certificateSubId ?? "");
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Reports through the interface member whether an own certificate pack exists.
        /// </summary>
        [Throws(typeof(Exception))]
        bool _EasyUAApplication.HasOwnCertificatePack()
        {
            try
            {
                return ((IEasyUAClientServerApplication) this).HasOwnCertificatePack();
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Checks for a certificate or pack by sub id and type id; the type id must be non-null.
        /// </summary>
        [Throws(typeof(Exception))]
        bool _EasyUAApplication.HasOwnCertificateOrCertificatePack(string? certificateSubId, object? certificateTypeId)
        {
            certificateTypeId.RequiresNotNull(nameof(certificateTypeId));
            try
            {
                // The null-forgiving operator does not change runtime behavior; the earlier
                // RequiresNotNull call is what checks the value.
                return ((IEasyUAClientServerApplication) this).HasOwnCertificateOrCertificatePack(certificateSubId ?? "",
                    (UANodeId) certificateTypeId!);
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Reports whether a private key password is set for the given sub id.
        /// </summary>
        [Throws(typeof(Exception))]
        bool _EasyUAApplication.HasPrivateKeyPassword(string? certificateSubId)
        {
            try
            {
                // The sub id is converted from null to "" before the interface call.
                return ((IEasyUAClientServerApplication) this).HasPrivateKeyPassword(certificateSubId ?? "");
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Forwards import arguments after a null check and a cast to UAImportCertificateArguments.
        /// </summary>
        [Throws(typeof(Exception))]
        void _EasyUAApplication.ImportOwnCertificateOrCertificatePackFromFile(object? importOwnCertificateArguments)
        {
            importOwnCertificateArguments.RequiresNotNull(nameof(importOwnCertificateArguments));
            try
            {
                base.ImportOwnCertificateOrCertificatePackFromFile((UAImportCertificateArguments)importOwnCertificateArguments);
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Lists sub ids matching a pattern.
        /// </summary>
        [Throws(typeof(Exception))]
        StringSet _EasyUAApplication.ListCertificateSubIds(string? certificateSubIdPattern)
        {
            try
            {
                // A null pattern is passed as an empty string; the resulting StringSet is returned
                // as is.
                return base.ListCertificateSubIds(certificateSubIdPattern ?? "");
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

// ReSharper disable once NotNullMemberIsNotInitialized
        [Throws(typeof(Exception))]
        UACertificateTypeElementCollection _EasyUAApplication.ListCertificateTypeElements(
            object? gdsEndpointDescriptor, PkiApplicationStoreKind applicationStoreKind)
        {
            try
            {
                // The descriptor is cast without a preceding check, so a null descriptor reaches
                // the base as null. The store kind is an enum and is forwarded unchanged.
                return base.ListCertificateTypeElements((UAEndpointDescriptor) gdsEndpointDescriptor!, applicationStoreKind);
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Requests a new certificate or pack with arguments cast to UAObtainCertificateArguments
        /// and returns the resulting dictionary, or null.
        /// </summary>
        [Throws(typeof(Exception))]
        _UANodeIdPkiCertificateReadOnlyDictionary? _EasyUAApplication.ObtainNewCertificateOrCertificatePack(
            object? arguments)
        {
            arguments.RequiresNotNull(nameof(arguments));
            try
            {
                // Goes through the interface member, so the class's own
                // ObtainNewCertificateOrCertificatePack is not involved.
                return ((IEasyUAClientServerApplication) this).ObtainNewCertificateOrCertificatePack((UAObtainCertificateArguments)arguments);
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Requests a new certificate pack from the GDS endpoint given by the descriptor.
        /// </summary>
        [Throws(typeof(Exception))]
        _UANodeIdPkiCertificateReadOnlyDictionary _EasyUAApplication.ObtainNewCertificatePack(object? gdsEndpointDescriptor)
        {
            gdsEndpointDescriptor.RequiresNotNull(nameof(gdsEndpointDescriptor));
            try
            {
                // A non-null descriptor of the wrong type fails at this cast with
                // InvalidCastException.
                return ((IEasyUAClientServerApplication) this).ObtainNewCertificatePack((UAEndpointDescriptor) gdsEndpointDescriptor);
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

// ReSharper disable once NotNullMemberIsNotInitialized
        [Throws(typeof(Exception))]
        bool _EasyUAApplication.ProtectOrUnprotectOwnCertificateOrCertificatePack(string? certificateSubId, object? certificateTypeId, string? newPrivateKeyPassword)
        {
            // Sets or clears protection on a certificate or pack; all three arguments arrive from
            // COM possibly null.
            try
            {
                // The sub id and the password are each turned from null into "". What an empty
                // password means for protection is decided by the base method.
                return base.ProtectOrUnprotectOwnCertificateOrCertificatePack(certificateSubId ?? "",
                    (UANodeId) certificateTypeId!, newPrivateKeyPassword ?? "");
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Protects the own certificate pack with a new password supplied from COM.
        /// </summary>
        [Throws(typeof(Exception))]
        void _EasyUAApplication.ProtectOwnCertificatePack(string? newPrivateKeyPassword)
        {
            try
            {
                // A null password is passed as "".
                this.ProtectOwnCertificatePack(newPrivateKeyPassword ?? "");
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Refreshes trust lists from a GDS endpoint and returns the resulting masks;
        /// updateGdsRegistration is forwarded unchanged.
        /// </summary>
        [Throws(typeof(Exception))]
        UATrustListMasks _EasyUAApplication.RefreshTrustLists(
// ReSharper disable once NotNullMemberIsNotInitialized
            object? gdsEndpointDescriptor, bool updateGdsRegistration)
        {
            gdsEndpointDescriptor.RequiresNotNull(nameof(gdsEndpointDescriptor));
            try
            {
                // Runs after the null check above, so the null-forgiving operator only silences
                // analysis.
                return base.RefreshTrustLists((UAEndpointDescriptor) gdsEndpointDescriptor!, updateGdsRegistration);
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Registers the application with a GDS and returns the UANodeId produced by the base call.
        /// </summary>
        [Throws(typeof(Exception))]
        UANodeId _EasyUAApplication.RegisterToGds(object? gdsEndpointDescriptor)
        {
            gdsEndpointDescriptor.RequiresNotNull(nameof(gdsEndpointDescriptor));
            try
            {
                return base.RegisterToGds((UAEndpointDescriptor) gdsEndpointDescriptor);
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Removes the own certificate pack through the class member; no arguments need converting.
        /// </summary>
        [Throws(typeof(Exception))]
        void _EasyUAApplication.RemoveOwnCertificatePack()
        {
            try
            {
                this.RemoveOwnCertificatePack();
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

// ReSharper disable once NotNullMemberIsNotInitialized
        [Throws(typeof(Exception))]
        int _EasyUAApplication.RemoveOwnCertificatesOrCertificatePack(string? certificateSubIdPattern, object? certificateTypeId, bool mustExist, bool updateTrustedPeerCertificates)
        {
            // A null pattern becomes "", and the type id is cast unchecked. The integer result of
            // the base call is returned unchanged.
            try
            {
                return base.RemoveOwnCertificatesOrCertificatePack(certificateSubIdPattern ?? "",
                    (UANodeId) certificateTypeId!,
                    mustExist, updateTrustedPeerCertificates);
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Removes the private key password for a sub id; null is passed as "".
        /// </summary>
        [Throws(typeof(Exception))]
        void _EasyUAApplication.RemovePrivateKeyPassword(string? certificateSubId)
        {
            try
            {
                base.RemovePrivateKeyPassword(certificateSubId ?? "");
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Revokes certificates via a GDS. Only the descriptor is null-checked; the pattern turns
        /// from null into "" and the type id is cast as given.
        /// </summary>
        [Throws(typeof(Exception))]
        int _EasyUAApplication.RevokeOwnCertificatesOrCertificatePack(object? gdsEndpointDescriptor, string? certificateSubIdPattern, object? certificateTypeId)
        {
            gdsEndpointDescriptor.RequiresNotNull(nameof(gdsEndpointDescriptor));
            try
            {
                return base.RevokeOwnCertificatesOrCertificatePack(
                    (UAEndpointDescriptor) gdsEndpointDescriptor, certificateSubIdPattern ?? "",
// ReSharper disable once AssignNullToNotNullAttribute
                    (UANodeId) certificateTypeId);
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Both the sub id and the password turn from null into "" before being stored through the
        /// base.
        /// </summary>
        [Throws(typeof(Exception))]
        void _EasyUAApplication.SetPrivateKeyPassword(string? certificateSubId, string? privateKeyPassword)
        {
            try
            {
                base.SetPrivateKeyPassword(certificateSubId ?? "", privateKeyPassword ?? "");
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Unregisters from the GDS given by the descriptor after a null check and a cast.
        /// </summary>
        [Throws(typeof(Exception))]
        void _EasyUAApplication.UnregisterFromGds(object? gdsEndpointDescriptor)
        {
            gdsEndpointDescriptor.RequiresNotNull(nameof(gdsEndpointDescriptor));
            try
            {
                base.UnregisterFromGds((UAEndpointDescriptor) gdsEndpointDescriptor);
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Removes protection from the own certificate pack through the class member.
        /// </summary>
        [Throws(typeof(Exception))]
        void _EasyUAApplication.UnprotectOwnCertificatePack()
        {
            try
            {
                this.UnprotectOwnCertificatePack();
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

// ReSharper disable once NotNullMemberIsNotInitialized
        [Throws(typeof(Exception))]
        UANodeId _EasyUAApplication.UpdateGdsRegistration(object? gdsEndpointDescriptor)
        {
            // Updates the GDS registration and returns the UANodeId from the base call.
            gdsEndpointDescriptor.RequiresNotNull(nameof(gdsEndpointDescriptor));
            try
            {
                return base.UpdateGdsRegistration((UAEndpointDescriptor) gdsEndpointDescriptor!);
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Validates the own certificate or pack with arguments cast to
        /// UAValidateCertificateArguments after a null check.
        /// </summary>
        [Throws(typeof(Exception))]
        void _EasyUAApplication.ValidateOwnCertificateOrCertificatePack(object? certificateGenerationArguments)
        {
            certificateGenerationArguments.RequiresNotNull(nameof(certificateGenerationArguments));
            try
            {
                base.ValidateOwnCertificateOrCertificatePack((UAValidateCertificateArguments)certificateGenerationArguments);
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Parameterless validation of the own certificate pack.
        /// </summary>
        [Throws(typeof(Exception))]
        void _EasyUAApplication.ValidateOwnCertificatePack()
        {
            try
            {
                this.ValidateOwnCertificatePack();
            }
            // Unchecked exceptions thrown
            catch (BaseLib.OperationModel.OperationException operationException)
            {
                throw operationException.InnerException.GetBaseException();
            }
        }

        /// <summary>
        /// Gives COM clients the runtime type of the object.
        /// </summary>
        Type _EasyUAApplication.GetType()
        {
            // base.GetType is Object.GetType, so an instance of a subclass reports the subclass,
            // not EasyUAApplication.
            return base.GetType();
        }

        /// <summary>
        /// Exposes the application parameters to COM with no null substitution and no exception
        /// unwrapping.
        /// </summary>
        UAClientServerApplicationParameters _EasyUAApplication.ApplicationParameters
        {
            get => base.ApplicationParameters;
            set => base.ApplicationParameters = value;
        }

        /// <summary>
        /// Exposes SerializeSharedData to COM as a plain pass-through to the base property.
        /// </summary>
        bool _EasyUAApplication.SerializeSharedData
        {
            get => base.SerializeSharedData;
            set => base.SerializeSharedData = value;
        }

        #endregion

        #region Overrides

        // fqqn: EasyUAApplicationCore.InnerApplication
        /// <summary>
        ///  Gets the OPC UA client/server application object that the service consumer uses when calling services.
        /// </summary>
        protected override IEasyUAClientServerApplication InnerApplication => LazyInnerApplication.Value;

        #endregion
    }
}
