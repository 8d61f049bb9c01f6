// The start: does the host's part for the two indicators and no more. It reads bars (time, open,
// high, low, close, one a line), puts TalvaLix and TalvaLixPanel on one chart of them and prints
// what each plotted, drew and played.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.Indicators;
using NinjaTrader.NinjaScript.Indicators.OBVIVAN;

namespace Example
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: TalvaLix.exe BARS.csv [OnEachTick]");
                return 2;
            }
            var culture = CultureInfo.InvariantCulture;
            var bars = new Bars(new Instrument { TickSize = 0.25 });
            var prices = new List<double[]>();
            // Blank lines are skipped, and each other line is split on commas: a time, then open,
            // high, low and close, parsed with the invariant culture so a decimal point reads the
            // same on any machine. A malformed line throws and ends the run.
            foreach (var line in File.ReadAllLines(args[0]).Where(l => l.Trim().Length > 0))
            {
                var fields = line.Split(',');
                var ohlc = fields.Skip(1).Select(f => double.Parse(f, culture)).ToArray();
                bars.Add(DateTime.Parse(fields[0], culture), ohlc[0], ohlc[1], ohlc[2], ohlc[3]);
                // The raw prices are kept beside the bars so that tick mode can replay each bar's
                // four values.
                prices.Add(ohlc);
            }
            // Only the exact second argument "OnEachTick" switches to tick mode.
            bool onEachTick = args.Length > 1 && args[1] == "OnEachTick";

            foreach (Indicator indicator in new Indicator[] { new TalvaLix(), new TalvaLixPanel() })
            {
                string name = indicator.GetType().Name;
                indicator.SetState(State.SetDefaults);
                // A script can end itself while its defaults are set; its Refusal is then printed
                // and the next indicator runs.
                if (indicator.State == State.Terminated)
                {
                    Console.WriteLine(name + ": " + indicator.Refusal);
                    continue;
                }
                // Set by the user in the indicator's dialog, after the defaults.
                if (onEachTick) indicator.Calculate = Calculate.OnEachTick;
                indicator.SetState(State.Configure);
                // LoadBars resets CurrentBar to -1, so the first update below lands on bar 0.
                indicator.LoadBars(bars);
                foreach (var ohlc in prices)
                {
                    // Tick mode feeds open, high, low and close as four ticks, four updates a bar;
                    // the first opens the bar, and High and Low grow to the file's values.
                    // Otherwise each bar gets one closed update.
                    if (indicator.Calculate == Calculate.OnEachTick)
                        for (int tick = 0; tick < ohlc.Length; tick++) indicator.AddTick(ohlc[tick], tick == 0);
                    else
                        indicator.CloseBar();
                }

                Console.WriteLine(name + ", last bar:");
                // CurrentBar now sits on the last bar, so index 0 reads it. A plot brush left
                // unset there falls back to the plot's own brush.
                for (int plot = 0; plot < indicator.Plots.Count; plot++)
                    Console.WriteLine("  plot {0} = {1} ({2})", indicator.Plots[plot].Name, indicator.Values[plot][0],
                        Serialize.BrushToString(indicator.PlotBrushes[plot][0] ?? indicator.Plots[plot].Brush));
                if (indicator.BackBrushAll != null)
                    Console.WriteLine("  background " + Serialize.BrushToString(indicator.BackBrushAll));
                // Drawings hold one entry per tag. One placed by time prints its time, else its
                // bar index.
                foreach (var drawing in indicator.Drawings)
                    Console.WriteLine("  drawing {0}: {1} on the {2} panel, {3}, price {4} {5}", drawing.Tag, drawing.Kind,
                        drawing.IsOnPricePanel ? "price" : "indicator's",
                        drawing.Time.HasValue ? drawing.Time.Value.ToString("yyyy-MM-dd HH:mm", culture) : "bar " + drawing.Bar,
                        drawing.Price, drawing.Text);
                foreach (var sound in indicator.Sounds)
                    Console.WriteLine("  sound " + sound);
            }
            return 0;
        }
    }
}
