// Stand-in for the OpenTelemetry.Exporter.Jaeger package, which is not served: AddJaegerExporter exports the
// traces with the OTLP exporter (Jaeger receives OTLP), to its default endpoint.
using System;
using OpenTelemetry.Exporter;

namespace OpenTelemetry.Exporter
{
    /// <summary>Options of the Jaeger exporter; the callers set none.</summary>
    public class JaegerExporterOptions
    {
    }
}

namespace OpenTelemetry.Trace
{
    /// <summary>Adds the Jaeger exporter to a tracer provider.</summary>
    public static class JaegerExporterHelperExtensions
    {
        /// <summary>Adds a trace exporter for Jaeger, handing the traces on to the OTLP exporter.</summary>
        public static TracerProviderBuilder AddJaegerExporter(this TracerProviderBuilder builder,
            Action<JaegerExporterOptions> configure)
        {
            if (builder == null)
                throw new ArgumentNullException(nameof(builder));

            configure?.Invoke(new JaegerExporterOptions());
            return builder.AddOtlpExporter();
        }
    }
}
