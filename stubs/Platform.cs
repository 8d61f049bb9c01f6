// Stand-in for NinjaTrader 8, the host program that loads these indicators; not its code. It holds
// only the members that src/ and example/ call, written from those callers.
using System;
using System.Collections.Generic;
using System.IO;
using NinjaTrader.Cbi;

namespace NinjaTrader.Core
{
    public static class Globals
    {
        /// <summary>The folder the host runs from.</summary>
        public static string InstallDir
        {
            get { return Path.GetDirectoryName(typeof(Globals).Assembly.Location); }
        }
    }
}

namespace NinjaTrader.Custom
{
    /// <summary>The host's text resources; the indicators only name it in Display attributes.</summary>
    public class Resource { }
}

namespace NinjaTrader.Cbi
{
    public class Instrument
    {
        public double TickSize { get; set; }
    }
}

namespace NinjaTrader.Data
{
    /// <summary>The bars of one instrument, oldest first.</summary>
    public class Bars
    {
        internal readonly List<DateTime> Times = new List<DateTime>();
        internal readonly List<double> Opens = new List<double>();
        internal readonly List<double> Highs = new List<double>();
        internal readonly List<double> Lows = new List<double>();
        internal readonly List<double> Closes = new List<double>();

        public Bars(Instrument instrument)
        {
            Instrument = instrument;
        }

        public Instrument Instrument { get; }

        /// <summary>All bars loaded.</summary>
        public int Count { get { return Times.Count; } }

        public void Add(DateTime time, double open, double high, double low, double close)
        {
            Times.Add(time);
            Opens.Add(open);
            Highs.Add(high);
            Lows.Add(low);
            Closes.Add(close);
        }
    }
}
