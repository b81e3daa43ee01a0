using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using NinjaTrader.Data;
using NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries;

/// <summary>
/// Does the host's part for the market event handlers: hands each handler an instrument's market
/// data events, asks for one processing action and prints what comes back.
/// </summary>
internal static class MarketEvents
{
    private static int Main(string[] args)
    {
        // Both the instrument and at least one PRICE:VOLUME pair are required; a short argument
        // list exits with 2 and never builds a handler.
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: mono Program.Example.exe INSTRUMENT PRICE:VOLUME [PRICE:VOLUME ...]");
            Console.Error.WriteLine("example: mono Program.Example.exe ES 4500.25:3 4500.5:7");
            return 2;
        }
        // The same input goes through each handler kind in turn, so their printed output can be
        // compared line by line.
        foreach (string kind in new[] { "DedicatedThreadAdapter", "HighPerformanceMarketEventsHandler" })
        {
            SuperDOMSeriesUtils.OnMarketDataPacketedDelegate onMarketData = packet => Console.WriteLine(kind + " packet: "
                + string.Join(" ", packet.Select(e => e.Price.ToString(CultureInfo.InvariantCulture) + ":" + e.Volume)));
            SuperDOMSeriesUtils.IMarketEventHandler handler;
            if (kind == "DedicatedThreadAdapter")
                handler = new SuperDOMSeriesUtils.DedicatedThreadAdapter(args[0], null, onMarketData, null, null);
            else
                handler = new SuperDOMSeriesUtils.HighPerformanceMarketEventsHandler(args[0], onMarketData, null, null);
            handler.Start();
            // An argument with no ':' throws IndexOutOfRangeException at parts[1]. The invariant
            // culture reads "4500.25" the same on every machine.
            foreach (string[] parts in args.Skip(1).Select(arg => arg.Split(':')))
                handler.EnqueueOnMarketData(new MarketDataEventArgs { Price = double.Parse(parts[0], CultureInfo.InvariantCulture), Volume = long.Parse(parts[1]) });
            using (ManualResetEventSlim processed = new ManualResetEventSlim())
            {
                handler.EnqueueProcessing(handedOn =>
                {
                    Console.WriteLine(kind + " processing: " + handedOn);
                    processed.Set();
                });
                // Main blocks here until the action has printed, because a disposed handler runs
                // no action.
                processed.Wait();
            }
            handler.Dispose();
        }
        return 0;
    }
}
