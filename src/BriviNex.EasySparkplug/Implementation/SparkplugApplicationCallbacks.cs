/*
 * Base for callback holders that tie a basic Sparkplug consumer to the application provider it
 * works for. Both references are set once in the constructor and can only be read afterwards.
 */
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasySparkplug.Implementation
{
    internal abstract class SparkplugApplicationCallbacks
    {
        protected SparkplugApplicationCallbacks([NotNull] BasicEasySparkplugConsumer basicConsumer, [NotNull] ISparkplugApplicationProvider applicationProvider)
        {
            this.BasicConsumer = basicConsumer;
            this.ApplicationProvider = applicationProvider;
        }

        [NotNull]
        public BasicEasySparkplugConsumer BasicConsumer { get; }

        [NotNull]
        public ISparkplugApplicationProvider ApplicationProvider { get; }
    }
}
