using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NinjaTrader.Data;
using NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries;
using Xunit;

public class MarketEventHandlerTests
{
    /// <summary>
    /// This is a generous bound, so a slow machine doesn't fail a test whose handler is only late.
    /// </summary>
    private static readonly TimeSpan Patience = TimeSpan.FromSeconds(10);

    /// <summary>
    /// One handler of the given kind, with what it hands back recorded in order: each market data
    /// packet, and each processing action's flag.
    /// </summary>
    private sealed class Recorder
    {
        public readonly SuperDOMSeriesUtils.IMarketEventHandler Handler;
        /// <summary>
        /// Packets and action flags share one list so tests can check their relative order. The
        /// lock is needed because handlers call back from other threads.
        /// </summary>
        public readonly List<object> Calls = new List<object>();
        public readonly HashSet<int> PacketThreads = new HashSet<int>();
        public readonly ManualResetEventSlim ActionRan = new ManualResetEventSlim();

        public Recorder(string kind)
        {
            // Each recorder gets its own instrument name, so no two recorders use the same one.
            string instrument = "ES " + Guid.NewGuid();
            if (kind == "dedicated")
                Handler = new SuperDOMSeriesUtils.DedicatedThreadAdapter(instrument, null, OnMarketData, null, null);
            else
                Handler = new SuperDOMSeriesUtils.HighPerformanceMarketEventsHandler(instrument, OnMarketData, null, null);
        }

        private void OnMarketData(List<MarketDataEventArgs> packet)
        {
            lock (Calls)
            {
                Calls.Add(packet);
                PacketThreads.Add(Thread.CurrentThread.ManagedThreadId);
            }
        }

        public void Process()
        {
            Handler.EnqueueProcessing(handedOn =>
            {
                lock (Calls)
                    Calls.Add(handedOn);
                ActionRan.Set();
            });
        }

        public List<MarketDataEventArgs> Give(int count)
        {
            // Each event is a distinct object with default reference equality, so comparing lists
            // checks identity and order.
            List<MarketDataEventArgs> events = Enumerable.Range(0, count).Select(i => new MarketDataEventArgs()).ToList();
            events.ForEach(Handler.EnqueueOnMarketData);
            return events;
        }

        public List<MarketDataEventArgs> Events()
        {
            // Flattening the packets keeps the checks independent of how events were grouped into
            // packets.
            return Calls.OfType<List<MarketDataEventArgs>>().SelectMany(packet => packet).ToList();
        }
    }

    [Theory]
    [InlineData("dedicated")]
    [InlineData("high-performance")]
    public void EventsComeBackInOrderOffTheCallersThreadBeforeTheProcessingAction(string kind)
    {
        Recorder recorder = new Recorder(kind);
        recorder.Handler.Start();
        List<MarketDataEventArgs> given = recorder.Give(3);
        recorder.Process();

        Assert.True(recorder.ActionRan.Wait(Patience));
        Assert.Equal(given, recorder.Events());
        // The action's flag comes last, so it ran after every packet, and true says events were
        // handed on.
        Assert.Equal(true, recorder.Calls.Last());
        Assert.Single(recorder.Calls.OfType<bool>());
        Assert.DoesNotContain(Thread.CurrentThread.ManagedThreadId, recorder.PacketThreads);
        recorder.Handler.Dispose();
    }

    [Theory]
    [InlineData("dedicated")]
    [InlineData("high-performance")]
    public void AStoppedHandlerKeepsEventsAndTellsItsActionNothingWasHandedOn(string kind)
    {
        Recorder recorder = new Recorder(kind);
        recorder.Handler.Start();
        // Stopped before any event arrives, so the given event stays queued and the action sees
        // false.
        recorder.Handler.Stop();
        recorder.Give(1);
        recorder.Process();

        Assert.True(recorder.ActionRan.Wait(Patience));
        Assert.Equal(new object[] { false }, recorder.Calls);
        Assert.True(recorder.Handler.HasNewData());
        recorder.Handler.Dispose();
    }

    [Theory]
    [InlineData("dedicated")]
    [InlineData("high-performance")]
    public void ADisposedHandlerHandsNothingBack(string kind)
    {
        Recorder recorder = new Recorder(kind);
        recorder.Handler.Start();
        recorder.Handler.Dispose();
        // A second Dispose must not throw.
        recorder.Handler.Dispose();
        recorder.Give(1);
        recorder.Process();

        // A short wait suffices here because the action is expected never to run.
        Assert.False(recorder.ActionRan.Wait(TimeSpan.FromMilliseconds(300)));
        Assert.Empty(recorder.Calls);
    }

    [Theory]
    [InlineData("dedicated")]
    [InlineData("high-performance")]
    public void AFullMarketDataBufferKeepsTheNewest1024Events(string kind)
    {
        Recorder recorder = new Recorder(kind);
        // All 1030 events arrive before Start. The buffer keeps 1024, so the oldest 1030 - 1024 =
        // 6 are dropped, hence Skip(6).
        List<MarketDataEventArgs> given = recorder.Give(1030);
        Assert.True(recorder.Handler.HasNewData());
        recorder.Handler.Start();
        recorder.Process();

        Assert.True(recorder.ActionRan.Wait(Patience));
        Assert.Equal(given.Skip(6), recorder.Events());
        Assert.False(recorder.Handler.HasNewData());
        recorder.Handler.Dispose();
    }
}
