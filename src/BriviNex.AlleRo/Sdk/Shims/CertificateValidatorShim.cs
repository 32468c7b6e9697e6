/*
 * Thin subclass of the SDK certificate validator offering a parameterless constructor and one
 * forwarding telemetry to the base.
 */
using System;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Toolkit;

namespace BriviNex.EasyOpc.UA.Sdk.Shims;

internal class CertificateValidatorShim : Opc.Ua.CertificateValidator
{
	[Obsolete]
    public CertificateValidatorShim()
	{
	}
		
	public CertificateValidatorShim([CanBeNull] Opc.Ua.ITelemetryContext telemetry) : base(telemetry)
	{
	}
}
