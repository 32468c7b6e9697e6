using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reactive.Subjects;
using System.Windows.Forms;
using BriviNex.BaseLib.Connectivity;
using BriviNex.Office.Excel;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace BriviNex.Office.Excel.Tests
{
    /// <summary>
    /// Excel's part, done by the test: the calls Excel makes on an RTD server, and the callback it hands over.
    /// </summary>
    public class RtdServerTests
    {
        /// <summary>A reactive RTD server whose topics are subjects the test pushes values into.</summary>
        private sealed class SubjectRtdServer : ReactiveRtdServer<object>
        {
            public readonly Dictionary<string, Subject<object>> Subjects = new Dictionary<string, Subject<object>>();

            protected override IObservable<object> CreateObservable(IReadOnlyList<string> identifiers)
            {
                var subject = new Subject<object>();
                Subjects[string.Join("/", identifiers)] = subject;
                return subject;
            }
        }

        /// <summary>The callback Excel passes to ServerStart; counts the notifications.</summary>
        private sealed class CountingUpdateEvent : IRTDUpdateEvent
        {
            public int NotifyCount;
            public void UpdateNotify() => NotifyCount++;
            public int HeartbeatInterval { get; set; }
            public void Disconnect() { }
        }

        private static object Connect(IRtdServer server, int topicId, params object[] identifiers)
        {
            Array strings = identifiers;
            var getNewValues = true;
            var result = server.ConnectData(topicId, ref strings, ref getNewValues);
            Assert.False(getNewValues);
            return result;
        }

        private static object[,] Refresh(IRtdServer server, out int topicCount)
        {
            topicCount = -1;
            return (object[,])server.RefreshData(ref topicCount);
        }

        [Fact]
        public void HostSessionDeliversTopicValues()
        {
            var server = new SubjectRtdServer();
            IRtdServer host = server;
            var callback = new CountingUpdateEvent();

            Assert.Equal(1, host.ServerStart(callback));
            Assert.Equal(-1, callback.HeartbeatInterval);
            Assert.Null(Connect(host, 7, "Tank", "Level"));
            Assert.Null(Connect(host, 8, "Tank", null));
            server.Subjects["Tank/Level"].OnNext(12.5);

            var values = Refresh(host, out var topicCount);
            Assert.Equal(1, topicCount);
            Assert.Equal(7, values[0, 0]);
            Assert.Equal(12.5, values[1, 0]);

            host.DisconnectData(7);
            Assert.False(server.Subjects["Tank/Level"].HasObservers);
            host.ServerTerminate();
            // Topics still connected at termination are destroyed too.
            Assert.False(server.Subjects["Tank/"].HasObservers);
            Assert.False(server.IsStarted);
        }

        [Fact]
        public void UpdateMakesTimerNotifyHostBeforePeriodicInterval()
        {
            var server = new SubjectRtdServer();
            var callback = new CountingUpdateEvent();
            server.ServerStart(callback);
            try
            {
                Connect(server, 1, "a");
                server.Subjects["a"].OnNext(1);

                // The default periodic interval is 10 s; the update threshold of 1 triggers the timer at once.
                var stopwatch = Stopwatch.StartNew();
                while (callback.NotifyCount == 0 && stopwatch.ElapsedMilliseconds < 5000)
                    Application.DoEvents();
                Assert.Equal(1, callback.NotifyCount);
            }
            finally
            {
                server.ServerTerminate();
            }
        }

        [Fact]
        public void CallsOutOfOrderAreRejected()
        {
            var server = new SubjectRtdServer();
            Assert.Throws<InvalidOperationException>(() => server.ServerTerminate());
            Assert.Throws<ArgumentNullException>(() => server.ServerStart(null));

            server.ServerStart(new DummyRTDUpdateEvent());
            try
            {
                Assert.Throws<InvalidOperationException>(() => server.ServerStart(new DummyRTDUpdateEvent()));
                Connect(server, 1, "a");
                Assert.Throws<ArgumentException>(() => Connect(server, 1, "b"));
                Assert.Throws<ArgumentException>(() => server.DisconnectData(2));
            }
            finally
            {
                server.ServerTerminate();
            }
        }

        [Fact]
        public void RefreshReportsLatestConvertedValuePerConnectedTopic()
        {
            var server = new SubjectRtdServer();
            server.ServerStart(new DummyRTDUpdateEvent());
            try
            {
                Refresh(server, out var emptyCount);
                Assert.Equal(0, emptyCount);

                Connect(server, 1, "long");
                Connect(server, 2, "null");
                Connect(server, 3, "gone");
                server.Subjects["long"].OnNext(1L);
                server.Subjects["long"].OnNext(5000000000L);
                server.Subjects["null"].OnNext(null);
                server.Subjects["gone"].OnNext(3);
                server.DisconnectData(3);

                var values = Refresh(server, out var topicCount);
                Assert.Equal(2, topicCount);
                var byTopic = new Dictionary<object, object> { [values[0, 0]] = values[1, 0], [values[0, 1]] = values[1, 1] };
                // Excel cells take no 64-bit integers: they go as text; null shows as a blank cell.
                Assert.Equal("5000000000", byTopic[1]);
                Assert.Equal("", byTopic[2]);

                // The batch is consumed.
                Refresh(server, out var afterCount);
                Assert.Equal(0, afterCount);
            }
            finally
            {
                server.ServerTerminate();
            }
        }

        [Fact]
        public void RegulatedTopicsBeyondLimitAndObservableErrorsShowAsErrorText()
        {
            var server = new SubjectRtdServer { RegulatedTopicCountLimit = 1 };
            server.ServerStart(new DummyRTDUpdateEvent());
            try
            {
                Connect(server, 1, "first");
                Connect(server, 2, "second");
                Assert.False(server.Subjects.ContainsKey("second"));
                var values = Refresh(server, out _);
                Assert.Equal(2, values[0, 0]);
                Assert.StartsWith("*** Error: Maximum regulated topic count (1) exceeded", (string)values[1, 0]);

                // Disconnecting a bounded topic gives its slot back.
                server.DisconnectData(1);
                Connect(server, 3, "third");
                server.Subjects["third"].OnError(new Exception("boom"));
                values = Refresh(server, out _);
                Assert.Equal(3, values[0, 0]);
                Assert.Equal("*** Error: boom", values[1, 0]);

                Assert.Throws<ArgumentOutOfRangeException>(() => server.RegulatedTopicCountLimit = -1);
            }
            finally
            {
                server.ServerTerminate();
            }
        }

        /// <summary>A connectivity that provides no services.</summary>
        private sealed class EmptyConnectivity : IConnectivity
        {
            public object GetService(Type serviceType) => null;
        }

        private sealed class EmptyConnectivityRtdServer : ConnectivityRtdServerBase
        {
            public EmptyConnectivityRtdServer() : base(new EmptyConnectivity()) { }
            protected override void LogError(string title, Exception exception) => throw exception;
            protected override string GetConnectivityConfigurationPath() => "";
            protected override IObservable<object> CreateObservable(IReadOnlyList<string> identifiers) => throw new NotSupportedException();
        }

        [Fact]
        public void ConnectivityServerWithoutSubscribeServiceFailsToStart()
        {
            var server = new EmptyConnectivityRtdServer();
            Assert.Equal(0, server.ServerStart(new DummyRTDUpdateEvent()));
            server.ServerTerminate();
        }
    }
}
