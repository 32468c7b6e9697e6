using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Threading.Tasks;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Application.Implementation;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Application.Extensions
{
	/// <summary>
	/// <see cref="IEasyUAApplication"/> extensions.
	/// </summary>
	/// <threadsafety static="true" instance="true"/>
	[ComVisible(false)]
	[ExceptionContractVerification(true)]
	public static class IEasyUAApplicationExtension
	{
		#region '1. Certificates'

		#region '1.1. ObtainNewCertificate methods'

		/// <summary>
		/// Obtains a new application instance certificate from the certificate manager.
		/// </summary>
		/// <param name="application">
		/// The extended object.
		/// </param>
		/// <param name="gdsEndpointDescriptor"> Endpoint descriptor of the Global Discovery Server (GDS). </param>
		/// <returns> The Begin method's return value, which can then be passed to the End method. </returns>
		[NotNull]
		[Throws(typeof(ArgumentNullException))]
		public static IAsyncResult BeginObtainNewCertificate(
			[NotNull] this IEasyUAApplication application, [NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
		{
			Always.RequiresNotNull(application, nameof(application));
			Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

			// Delegates with UAObtainNewCertificateParameters.Default, so every parameterless
			// overload in this file shares the same default settings.
			return application.BeginObtainNewCertificate(gdsEndpointDescriptor,
				UAObtainNewCertificateParameters.Default);
		}

		/// <summary>
		/// Obtains a new application instance certificate from the certificate manager.
		/// </summary>
		/// <param name="application">
		/// The extended object.
		/// </param>
		/// <param name="gdsEndpointDescriptor"> Endpoint descriptor of the Global Discovery Server (GDS). </param>
		/// <param name="parameters"> Parameters of the method. </param>
		/// <returns> The Begin method's return value, which can then be passed to the End method. </returns>
		[NotNull]
		[Throws(typeof(ArgumentNullException))]
		public static IAsyncResult BeginObtainNewCertificate(
			[NotNull] this IEasyUAApplication application, [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
			[NotNull] UAObtainNewCertificateParameters parameters)
		{
			Always.RequiresNotNull(application, nameof(application));
			Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
			Always.RequiresNotNull(parameters, nameof(parameters));

			// Passing null callback and null state means completion is observed only through the
			// returned IAsyncResult.
			return application.BeginObtainNewCertificate(gdsEndpointDescriptor, parameters, null, null);
		}

		/// <summary>
		/// Obtains a new application instance certificate from the certificate manager.
		/// </summary>
		/// <param name="application">
		/// The extended object.
		/// </param>
		/// <param name="gdsEndpointDescriptor"> Endpoint descriptor of the Global Discovery Server (GDS). </param>
		/// <param name="parameters"> Parameters of the method. </param>
		/// <param name="asyncCallback"> The asynchronous callback. </param>
		/// <param name="state"> The user state object. </param>
		/// <returns> The Begin method's return value, which can then be passed to the End method. </returns>
		[NotNull]
		[Throws(typeof(ArgumentNullException))]
		public static IAsyncResult BeginObtainNewCertificate(
			[NotNull] this IEasyUAApplication application, [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
			[NotNull] UAObtainNewCertificateParameters parameters,
			[CanBeNull] AsyncCallback asyncCallback, [CanBeNull] Object state)
		{
			Always.RequiresNotNull(application, nameof(application));
			Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
			Always.RequiresNotNull(parameters, nameof(parameters));

			// This overload passes no progress reporter, so the operation runs without status
			// messages.
			return application.BeginObtainNewCertificate(gdsEndpointDescriptor,
				parameters, asyncCallback, state, null);
		}

		/// <summary>
		/// Obtains a new application instance certificate from the certificate manager.
		/// </summary>
		/// <param name="application">
		/// The extended object.
		/// </param>
		/// <param name="gdsEndpointDescriptor"> Endpoint descriptor of the Global Discovery Server (GDS). </param>
		/// <param name="parameters"> Parameters of the method. </param>
		/// <param name="progress">
		/// Progress reporting (of individual status message strings).
		/// Specify null if progress reporting is not required.
		/// </param>
		/// <returns> The Begin method's return value, which can then be passed to the End method. </returns>
		[NotNull]
		[Throws(typeof(ArgumentNullException))]
		public static IAsyncResult BeginObtainNewCertificate(
			[NotNull] this IEasyUAApplication application, [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
			[NotNull] UAObtainNewCertificateParameters parameters,
			[CanBeNull] IProgress<string[]> progress)
		{
			Always.RequiresNotNull(application, nameof(application));
			Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
			Always.RequiresNotNull(parameters, nameof(parameters));

			// Leaves callback and state null while keeping the progress reporter, so callers can
			// get status messages without supplying a callback.
			return application.BeginObtainNewCertificate(gdsEndpointDescriptor,
				parameters, null, null, progress);
		}

		#endregion // '1.1. ObtainNewCertificate methods'

		#region '1.2. ObtainNewCertificateAsync methods'

		/// <summary>
		/// Asynchronously obtains a new application instance certificate from the certificate manager.
		/// </summary>
		/// <param name="application">
		/// The extended object.
		/// </param>
		/// <param name="gdsEndpointDescriptor"> Endpoint descriptor of the Global Discovery Server (GDS). </param>
		/// <returns> A task representing the asynchronous operation, containing the certificate obtained. </returns>
		[NotNull]
		[Throws(typeof(ArgumentNullException))]
		public static Task<IPkiCertificate> ObtainNewCertificateAsync(
			[NotNull] this IEasyUAApplication application, [NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
		{
			Always.RequiresNotNull(application, nameof(application));
			Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

			// Same default parameters as the Begin overload without parameters, so the task and
			// callback forms behave alike.
			return application.ObtainNewCertificateAsync(gdsEndpointDescriptor,
				UAObtainNewCertificateParameters.Default);
		}

		/// <summary>
		/// Asynchronously obtains a new application instance certificate from the certificate manager.
		/// </summary>
		/// <param name="application">
		/// The extended object.
		/// </param>
		/// <param name="gdsEndpointDescriptor"> Endpoint descriptor of the Global Discovery Server (GDS). </param>
		/// <param name="parameters"> Parameters of the method. </param>
		/// <returns> A task representing the asynchronous operation, containing the certificate obtained. </returns>
		[NotNull]
		[Throws(typeof(ArgumentNullException))]
		public static Task<IPkiCertificate> ObtainNewCertificateAsync(
			[NotNull] this IEasyUAApplication application, [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
			[NotNull] UAObtainNewCertificateParameters parameters)
		{
			Always.RequiresNotNull(application, nameof(application));
			Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
			Always.RequiresNotNull(parameters, nameof(parameters));

			// Null progress is passed on, so no status messages are reported.
			return application.ObtainNewCertificateAsync(gdsEndpointDescriptor, parameters, null);
		}

		/// <summary>
		/// Asynchronously obtains a new application instance certificate from the certificate manager.
		/// </summary>
		/// <param name="application">
		/// The extended object.
		/// </param>
		/// <param name="gdsEndpointDescriptor"> Endpoint descriptor of the Global Discovery Server (GDS). </param>
		/// <param name="progress">
		/// Progress reporting (of individual status message strings).
		/// Specify null if progress reporting is not required.
		/// </param>
		/// <returns> A task representing the asynchronous operation, containing the certificate obtained. </returns>
		[NotNull]
		[Throws(typeof(ArgumentNullException))]
		public static Task<IPkiCertificate> ObtainNewCertificateAsync(
			[NotNull] this IEasyUAApplication application, [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
			[CanBeNull] IProgress<string> progress)
		{
			Always.RequiresNotNull(application, nameof(application));
			Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

			// The single-string reporter is wrapped as an array-of-string reporter because only
			// that form reaches the Begin method; null stays null rather than being wrapped.
			return application.ObtainNewCertificateAsync(gdsEndpointDescriptor,
				(progress != null) ? progress.ToArrayOfStringProgress() : null);
		}

		/// <summary>
		/// Asynchronously obtains a new application instance certificate from the certificate manager.
		/// </summary>
		/// <param name="application">
		/// The extended object.
		/// </param>
		/// <param name="gdsEndpointDescriptor"> Endpoint descriptor of the Global Discovery Server (GDS). </param>
		/// <param name="progress">
		/// Progress reporting (of individual status message strings).
		/// Specify null if progress reporting is not required.
		/// </param>
		/// <returns> A task representing the asynchronous operation, containing the certificate obtained. </returns>
		[NotNull]
		[Throws(typeof(ArgumentNullException))]
		public static Task<IPkiCertificate> ObtainNewCertificateAsync(
			[NotNull] this IEasyUAApplication application, [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
			[CanBeNull] IProgress<string[]> progress)
		{
			Always.RequiresNotNull(application, nameof(application));
			Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

			// Uses the default parameters; progress may be null.
			return application.ObtainNewCertificateAsync(gdsEndpointDescriptor,
				UAObtainNewCertificateParameters.Default, progress);
		}

		/// <summary>
		/// Asynchronously obtains a new application instance certificate from the certificate manager.
		/// </summary>
		/// <param name="application">
		/// The extended object.
		/// </param>
		/// <param name="gdsEndpointDescriptor"> Endpoint descriptor of the Global Discovery Server (GDS). </param>
		/// <param name="parameters"> Parameters of the method. </param>
		/// <param name="progress">
		/// Progress reporting (of individual status message strings).
		/// Specify null if progress reporting is not required.
		/// </param>
		/// <returns> A task representing the asynchronous operation, containing the certificate obtained. </returns>
		[NotNull]
		[Throws(typeof(ArgumentNullException))]
		public static Task<IPkiCertificate> ObtainNewCertificateAsync(
			[NotNull] this IEasyUAApplication application, [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
			[NotNull] UAObtainNewCertificateParameters parameters,
			[CanBeNull] IProgress<string[]> progress)
		{
			Always.RequiresNotNull(application, nameof(application));
			Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
			Always.RequiresNotNull(parameters, nameof(parameters));

			// Adapts the Begin/End pair into a task. The descriptor goes in as the FromAsync
			// argument, while parameters and progress are captured by the delegate because
			// FromAsync forwards only one argument plus state.
			return Task<IPkiCertificate>.Factory.FromAsync(
				delegate(UAEndpointDescriptor descriptor, AsyncCallback callback, Object state)
				{
					// Uses the descriptor handed in by FromAsync, which is the same
					// gdsEndpointDescriptor passed below.
					return application.BeginObtainNewCertificate(descriptor,
						parameters, callback, state, progress);
				},
				application.EndObtainNewCertificate,
				gdsEndpointDescriptor, null);
		}

		#endregion // '1.2. ObtainNewCertificateAsync methods'

		#region '1.3. ObtainNewCertificate methods'

		/// <summary>
		/// Obtains a new application instance certificate from the certificate manager.
		/// </summary>
		/// <param name="application">
		/// The extended object.
		/// </param>
		/// <param name="gdsEndpointDescriptor"> Endpoint descriptor of the Global Discovery Server (GDS). </param>
		/// <returns> The newly created certificate. </returns>
		[NotNull]
		[Throws(typeof(ArgumentNullException)), Throws(typeof(OperationCanceledException)),
		 Throws(typeof(UAException))]
		public static IPkiCertificate ObtainNewCertificate(
			[NotNull] this IEasyUAApplication application, [NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
		{
			Always.RequiresNotNull(application, nameof(application));
			Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

			// Blocking form with the default parameters and no progress reporting.
			return application.ObtainNewCertificate(gdsEndpointDescriptor, UAObtainNewCertificateParameters.Default);
		}

		/// <summary>
		/// Obtains a new application instance certificate from the certificate manager.
		/// </summary>
		/// <param name="application">
		/// The extended object.
		/// </param>
		/// <param name="gdsEndpointDescriptor"> Endpoint descriptor of the Global Discovery Server (GDS). </param>
		/// <param name="progress">
		/// Progress reporting (of individual status message strings). Specify null if progress reporting is not
		/// required.
		/// </param>
		/// <returns> The newly created certificate. </returns>
		[NotNull]
		[Throws(typeof(ArgumentNullException)), Throws(typeof(OperationCanceledException)),
		 Throws(typeof(UAException))]
		public static IPkiCertificate ObtainNewCertificate(
			[NotNull] this IEasyUAApplication application, [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
			[CanBeNull] IProgress<string> progress)
		{
			Always.RequiresNotNull(application, nameof(application));
			Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

			// The single-string reporter is wrapped as an array-of-string reporter; null is passed
			// as null.
			IAsyncResult asyncResult = application.BeginObtainNewCertificate(gdsEndpointDescriptor,
				UAObtainNewCertificateParameters.Default,
				(progress != null) ? progress.ToArrayOfStringProgress() : null);
			// End blocks until the operation completes and rethrows its failure, which is the
			// source of the declared OperationCanceledException and UAException.
			return application.EndObtainNewCertificate(asyncResult);
		}

		/// <summary>
		/// Obtains a new application instance certificate from the certificate manager.
		/// </summary>
		/// <param name="application">
		/// The extended object.
		/// </param>
		/// <param name="gdsEndpointDescriptor"> Endpoint descriptor of the Global Discovery Server (GDS). </param>
		/// <param name="progress">
		/// Progress reporting (of individual status message strings). Specify null if progress reporting is not
		/// required.
		/// </param>
		/// <returns> The newly created certificate. </returns>
		[NotNull]
		[Throws(typeof(ArgumentNullException)), Throws(typeof(OperationCanceledException)),
		 Throws(typeof(UAException))]
		public static IPkiCertificate ObtainNewCertificate(
			[NotNull] this IEasyUAApplication application, [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
			[CanBeNull] IProgress<string[]> progress)
		{
			Always.RequiresNotNull(application, nameof(application));
			Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

			IAsyncResult asyncResult = application.BeginObtainNewCertificate(gdsEndpointDescriptor,
				UAObtainNewCertificateParameters.Default, progress);
			// Blocks until completion, like the other synchronous overloads.
			return application.EndObtainNewCertificate(asyncResult);
		}

		/// <summary>
		/// Obtains a new application instance certificate from the certificate manager.
		/// </summary>
		/// <param name="application">
		/// The extended object.
		/// </param>
		/// <param name="gdsEndpointDescriptor"> Endpoint descriptor of the Global Discovery Server (GDS). </param>
		/// <param name="parameters"> Parameters of the method. </param>
		/// <returns> The newly created certificate. </returns>
		[Description("Obtains a new application instance certificate from the certificate manager, and stores it for subsequent usage.")]
		[NotNull]
		[Throws(typeof(ArgumentNullException)), Throws(typeof(OperationCanceledException)),
		 Throws(typeof(UAException))]
		public static IPkiCertificate ObtainNewCertificate(
			[NotNull] this IEasyUAApplication application, [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
			[NotNull] UAObtainNewCertificateParameters parameters)
		{
			Always.RequiresNotNull(application, nameof(application));
			Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
			Always.RequiresNotNull(parameters, nameof(parameters));

			IAsyncResult asyncResult =
				application.BeginObtainNewCertificate(gdsEndpointDescriptor, parameters, null);
			// Blocks the calling thread until the certificate is obtained or the operation fails.
			return application.EndObtainNewCertificate(asyncResult);
		}

		/// <summary>
		/// Obtains a new application instance certificate from the certificate manager.
		/// </summary>
		/// <param name="application">
		/// The extended object.
		/// </param>
		/// <param name="gdsEndpointDescriptor"> Endpoint descriptor of the Global Discovery Server (GDS). </param>
		/// <param name="parameters"> Parameters of the method. </param>
		/// <param name="progress">
		/// Progress reporting (of individual status message strings). Specify null if progress reporting is not
		/// required.
		/// </param>
		/// <returns> The newly created certificate. </returns>
		[NotNull]
		[Throws(typeof(ArgumentNullException)), Throws(typeof(OperationCanceledException)),
		 Throws(typeof(UAException))]
		public static IPkiCertificate ObtainNewCertificate(
			[NotNull] this IEasyUAApplication application, [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
			[NotNull] UAObtainNewCertificateParameters parameters,
			[CanBeNull] IProgress<string[]> progress)
		{
			Always.RequiresNotNull(application, nameof(application));
			Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));
			Always.RequiresNotNull(parameters, nameof(parameters));

			IAsyncResult asyncResult = application.BeginObtainNewCertificate(gdsEndpointDescriptor,
				parameters, progress);
			// Blocks until the certificate is obtained or the operation fails.
			return application.EndObtainNewCertificate(asyncResult);
		}

		#endregion // '1.3. ObtainNewCertificate methods'

		#endregion // '1. Certificates'

		#region '2. Export methods'

		/// <summary>
		/// Exports the OPC client application configuration as an XML file.
		/// </summary>
		/// <param name="application">
		/// The extended object.
		/// </param>
		/// <param name="filePath"> Path of the file to export to. </param>
		[Throws(typeof(ArgumentNullException))]
		[SuppressMessage("Microsoft.VirtualMachineAssertion.NotPortable", "ExceedsExceptionContract", Justification =
			"Edge.BriviNex.Inspection.Checkers.ExceptionContract-ExceedsExceptionContract false positive")]
		[Throws(typeof(UAException))]
		public static void ExportApplicationConfigurationToFile([NotNull] this IEasyUAApplication application,
			[NotNull] string filePath)
		{
			Always.RequiresNotNull(application, nameof(application));
			Always.RequiresNotNull(filePath, nameof(filePath));

			// Note that the path "filePath" has not been checked for invalid characters before this
			// point. If a path has invalid characters, an exception is thrown by FileStream; we
			// need to capture them and transform it into an UAException.

			if (!PathUtilities.IsValidPath(filePath))
				throw UAException.Create(new CustomException(
					String.Format(CultureInfo.CurrentCulture,
						"The path \"{0}\" to application configuration export file is not valid.", filePath)));

			// Kept outside the try so the finally can dispose it; it stays null when opening
			// fails.
			FileStream configurationFileStream = null;
			try
			{
				// First open the file stream; exceptions during doing this need to be reproted as exceptions.
				Exception exception = FileUtilities.TryOpen(filePath, FileMode.Create, FileAccess.Write,
					out configurationFileStream);

				// Check for an exception opening the file stream, and process it
				if (exception != null)
					throw UAException.Create(exception);

				// Call application at the other build of this method with the file stream.
				application.ExportApplicationConfiguration(configurationFileStream);
			}
			finally
			{
				// The stream can be null if TryOpen failed, so it is disposed only after a
				// successful open, including when export throws.
				if (configurationFileStream != null)
				{
					configurationFileStream.Dispose();
				}
			}
		}

		/// <summary>
		/// Exports the registration information for this application.
		/// </summary>
		/// <param name="application">
		/// The extended object.
		/// </param>
		/// <param name="stream"> The file to export to. </param>
		[Throws(typeof(ArgumentNullException))]
		[SuppressMessage("Microsoft.VirtualMachineAssertion.NotPortable", "ExceedsExceptionContract", Justification =
			"Edge.BriviNex.Inspection.Checkers.ExceptionContract-ExceedsExceptionContract false positive")]
		[Throws(typeof(UAException))]
		public static void ExportApplicationManifest([NotNull] this IEasyUAApplication application,
			[NotNull] Stream stream)
		{
			Always.RequiresNotNull(application, nameof(application));
			Always.RequiresNotNull(stream, nameof(stream));

			// The manifest is serialized exactly as returned, with DataContractSerializer over
			// UAApplicationManifest.
			var manifest = application.GetApplicationManifest();

			var serializer = new DataContractSerializer(typeof (UAApplicationManifest));
			// Serialization failures are returned as an exception rather than thrown, then
			// rethrown as UAException so callers see one exception type. The stream is not
			// disposed here; the caller owns it.
			Exception exception = serializer.TryWriteXmlDocument(stream, manifest);

			if (exception != null)
				throw UAException.Create(exception);
		}

		/// <summary>
		/// Exports the registration information for this application.
		/// </summary>
		/// <param name="application">
		/// The extended object.
		/// </param>
		/// <param name="filePath"> Path of the file to export to. </param>
		[Throws(typeof(ArgumentNullException))]
		[SuppressMessage("Microsoft.VirtualMachineAssertion.NotPortable", "ExceedsExceptionContract", Justification =
			"Edge.BriviNex.Inspection.Checkers.ExceptionContract-ExceedsExceptionContract false positive")]
		[Throws(typeof(UAException))]
		public static void ExportApplicationManifestToFile([NotNull] this IEasyUAApplication application,
			[NotNull] string filePath)
		{
			Always.RequiresNotNull(application, nameof(application));
			Always.RequiresNotNull(filePath, nameof(filePath));

			// Note that the path "filePath" has not been checked for invalid characters before this
			// point. If a path has invalid characters, an exception is thrown by FileStream; we
			// need to capture them and transform it into an UAException.

			if (!PathUtilities.IsValidPath(filePath))
				throw UAException.Create(new CustomException(
					String.Format(CultureInfo.CurrentCulture,
						"The path \"{0}\" to application manifest export file is not valid.", filePath)));

			// Null until opened; FileMode.Create truncates an existing file, so a failed export
			// can leave a partial or empty file.
			FileStream manifestFileStream = null;
			try
			{
				// First open the file stream; exceptions during doing this need to be reproted as exceptions.
				Exception exception = FileUtilities.TryOpen(filePath, FileMode.Create, FileAccess.Write,
					out manifestFileStream);

				// Check for an exception opening the file stream, and process it
				if (exception != null)
					throw UAException.Create(exception);

				// Call application at the other build of this method with the file stream.
				application.ExportApplicationManifest(manifestFileStream);
			}
			finally
			{
				// Disposed only when it was actually opened.
				if (manifestFileStream != null)
				{
					manifestFileStream.Dispose();
				}
			}
		}

		/// <summary>
		/// Exports the UA_registeredApplication configuration element useful for GDS.
		/// </summary>
		/// <param name="application">
		/// The extended object.
		/// </param>
		/// <param name="filePath"> Path of the file to export to. </param>
		[Throws(typeof(ArgumentNullException))]
		[SuppressMessage("Microsoft.VirtualMachineAssertion.NotPortable", "ExceedsExceptionContract", Justification =
			"Edge.BriviNex.Inspection.Checkers.ExceptionContract-ExceedsExceptionContract false positive")]
		[Throws(typeof(UAException))]
		public static void ExportRegisteredApplicationToFile([NotNull] this IEasyUAApplication application,
			[NotNull] string filePath)
		{
			Always.RequiresNotNull(application, nameof(application));
			Always.RequiresNotNull(filePath, nameof(filePath));

			// Note that the path "filePath" has not been checked for invalid characters before this
			// point. If a path has invalid characters, an exception is thrown by FileStream; we
			// need to capture them and transform it into an UAException.

			if (!PathUtilities.IsValidPath(filePath))
				throw UAException.Create(new CustomException(
					String.Format(CultureInfo.CurrentCulture,
						"The path \"{0}\" to registered application export file is not valid.", filePath)));

			// FileMode.Create overwrites any existing file at this path.
			FileStream configurationFileStream = null;
			try
			{
				// First open the file stream; exceptions during doing this need to be reproted as exceptions.
				Exception exception = FileUtilities.TryOpen(filePath, FileMode.Create, FileAccess.Write,
					out configurationFileStream);

				// Check for an exception opening the file stream, and process it
				if (exception != null)
					throw UAException.Create(exception);

				// Call application at the other build of this method with the file stream.
				application.ExportRegisteredApplication(configurationFileStream);
			}
			finally
			{
				// Runs even if the export throws, so the file handle is never left open on the
				// success-or-failure path once opened.
				if (configurationFileStream != null)
				{
					configurationFileStream.Dispose();
				}
			}
		}

		/// <summary>
		/// Exports the secured application configuration as an XML file.
		/// </summary>
		/// <param name="application">
		/// The extended object.
		/// </param>
		/// <param name="filePath"> Path of the file to export to. </param>
		[Throws(typeof(ArgumentNullException))]
		[SuppressMessage("Microsoft.VirtualMachineAssertion.NotPortable", "ExceedsExceptionContract", Justification =
			"Edge.BriviNex.Inspection.Checkers.ExceptionContract-ExceedsExceptionContract false positive")]
		[Throws(typeof(UAException))]
		public static void ExportSecuredApplicationToFile([NotNull] this IEasyUAApplication application,
			[NotNull] string filePath)
		{
			Always.RequiresNotNull(application, nameof(application));
			Always.RequiresNotNull(filePath, nameof(filePath));

			// Note that the path "filePath" has not been checked for invalid characters before this
			// point. If a path has invalid characters, an exception is thrown by FileStream; we
			// need to capture them and transform it into an UAException.

			if (!PathUtilities.IsValidPath(filePath))
				throw UAException.Create(new CustomException(
					String.Format(CultureInfo.CurrentCulture,
						"The path \"{0}\" to secured application export file is not valid.", filePath)));

			// FileMode.Create overwrites any existing file at this path.
			FileStream configurationFileStream = null;
			try
			{
				// First open the file stream; exceptions during doing this need to be reproted as exceptions.
				Exception exception = FileUtilities.TryOpen(filePath, FileMode.Create, FileAccess.Write,
					out configurationFileStream);

				// Check for an exception opening the file stream, and process it
				if (exception != null)
					throw UAException.Create(exception);

				// Call application at the other build of this method with the file stream.
				application.ExportSecuredApplication(configurationFileStream);
			}
			finally
			{
				// Disposed only when TryOpen succeeded.
				if (configurationFileStream != null)
				{
					configurationFileStream.Dispose();
				}
			}
		}

		#endregion // '2. Export methods'

		#region '3. Global Discovery Server functionality'

		/// <summary>
		/// Gets the OPC UA registration information for this application.
		/// </summary>
		/// <param name="application">
		/// The extended object.
		/// </param>
		[Description("Gets the OPC UA registration information for this application.")]
		[NotNull]
		[Throws(typeof(ArgumentNullException))]
		[SuppressMessage("Microsoft.VirtualMachineAssertion.NotPortable", "ExceedsExceptionContract", Justification =
			"Edge.BriviNex.Inspection.Checkers.ExceptionContract-ExceedsExceptionContract false positive")]
		[Throws(typeof(UAException))]
		public static UAApplicationElement GetApplicationElement([NotNull] this IEasyUAApplication application)
		{
			Always.RequiresNotNull(application, nameof(application));

			// Returns a fresh element built from the manifest cast, so callers do not hold the
			// object the manifest returned.
			return new UAApplicationElement((UAApplicationElement)application.GetApplicationManifest());
		}

		/// <summary>
		/// Gets an application ID assigned to the application by a specified GDS.
		/// </summary>
		/// <param name="application">
		/// The extended object.
		/// </param>
		/// <param name="gdsEndpointDescriptor"> Endpoint descriptor of the Global Discovery Server (GDS). </param>
		/// <returns> Application node ID. </returns>
		[Description("Gets an application ID assigned to the application by a specified GDS.")]
		[NotNull]
		[Throws(typeof(ArgumentNullException))]
		[SuppressMessage("Microsoft.VirtualMachineAssertion.NotPortable", "ExceedsExceptionContract", Justification =
			"Edge.BriviNex.Inspection.Checkers.ExceptionContract-ExceedsExceptionContract false positive")]
		[Throws(typeof(UAException))]
		public static UANodeId GetApplicationId([NotNull] this IEasyUAApplication application,
			[NotNull] UAEndpointDescriptor gdsEndpointDescriptor)
		{
			// Validation happens before any GDS call.
			Always.RequiresNotNull(application, nameof(application));
			Always.RequiresNotNull(gdsEndpointDescriptor, nameof(gdsEndpointDescriptor));

			// Get the application URI (just for exceptions)
			var applicationElement = application.GetApplicationElement();

			// The cache is keyed by endpoint descriptor, so each GDS keeps its own ID.
			UANodeId applicationId;

			// Get it form the cache, if it's in there
			if (application.ApplicationIdDictionary.TryGetValue(gdsEndpointDescriptor, out applicationId))
			{
				// A cache hit skips the GDS query entirely.
				return applicationId;
			}

			// Queries the GDS only on a cache miss; the result is not written back to the cache
			// here.
			var registrations = application.FindGdsRegistrations(gdsEndpointDescriptor);

			// Check the number of results
			int count = registrations.Count;

			// Exactly one registration is required. Both zero and two or more registrations are
			// errors rather than picking one.
			if (count == 0)
			{
				// There were no registrations; this is an exception
				throw UAException.Create(new CustomException(
					String.Format(CultureInfo.CurrentCulture,
						"Cannot determine OPC UA application ID, because the application URI \"{0}\" is not registered in the global discovery server \"{1}\".",
						applicationElement.ApplicationUriString, gdsEndpointDescriptor)));
			}
			else if (count >= 2)
			{
				// There was more that one registration; this is an exception
				throw UAException.Create(new CustomException(
					String.Format(CultureInfo.CurrentCulture,
						"Cannot determine OPC UA application ID, because the application URI \"{0}\" is registered more than once in the global discovery server \"{1}\". There are {2} registrations for this application URI.",
						applicationElement.ApplicationUriString, gdsEndpointDescriptor, count)));
			}

			// There was exactly one registration, return it
			applicationId = registrations.Keys.First();
			// With a count of 1, First is the only key.
			return applicationId;
		}

		#endregion // '3. Global Discovery Server functionality'

		#region '4. Other properties'

		/// <summary>
		/// Gets the subject distinguished name the application is configured to use for its certificates.
		/// </summary>
		/// <param name="application">
		/// The extended object.
		/// </param>
		[Description("Gets the subject distinguished name the application is configured to use for its certificates.")]
		[NotNull]
		[Throws(typeof(ArgumentNullException))]
		[SuppressMessage("Microsoft.VirtualMachineAssertion.NotPortable", "ExceedsExceptionContract", Justification =
			"Edge.BriviNex.Inspection.Checkers.ExceptionContract-ExceedsExceptionContract false positive")]
		[Throws(typeof(UAException))]
		public static string GetCertificateSubjectName([NotNull] this IEasyUAApplication application)
		{
			// Reads the subject from the manifest on every call; nothing is cached here.
			Always.RequiresNotNull(application, nameof(application));

			return application.GetApplicationManifest().InstanceCertificateSubject;
		}

		#endregion // '4. Other properties'
	}
}
