using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasySparkplug.OperationModel;

namespace BriviNex.EasySparkplug;

/// <summary>
/// Represents the method that will handle the <see cref="E:SparkplugProducer.PublishingError" /> event.
/// </summary>
/// <param name="sender">The source of the event.</param>
/// <param name="e">A <see cref="T:SparkplugProducerPublishingErrorEventArgs" /> that contains the event data.</param>
public delegate void SparkplugProducerPublishingErrorEventHandler(
    [NotNull] object sender, [NotNull] SparkplugProducerPublishingErrorEventArgs e);
