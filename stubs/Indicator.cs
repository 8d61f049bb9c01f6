// Stand-in for NinjaTrader 8, the host program that loads these indicators; not its code. It holds
// only the members that src/ and example/ call, written from those callers.
using System;
using System.Collections.Generic;
using System.Windows.Media;
using NinjaTrader.Data;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using NinjaTrader.NinjaScript.DrawingTools;

namespace NinjaTrader.NinjaScript.Indicators
{
    /// <summary>
    /// The base of every indicator. An indicator reads as a series: [barsAgo] is Value[barsAgo].
    /// Plot values, brushes and the background are kept per bar.
    /// </summary>
    public class Indicator : ISeries<double>
    {
        private readonly Dictionary<int, EMA> emas = new Dictionary<int, EMA>();
        private readonly Series<Brush> backBrushes;

        public Indicator()
        {
            CurrentBar = -1;
            BarBrushes = new Series<Brush>(this);
            CandleOutlineBrushes = new Series<Brush>(this);
            backBrushes = new Series<Brush>(this);
        }

        public State State { get; private set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Calculate Calculate { get; set; }
        public bool IsOverlay { get; set; }
        public bool DisplayInDataBox { get; set; }
        public bool DrawOnPricePanel { get; set; }
        public bool PaintPriceMarkers { get; set; }
        public ScaleJustification ScaleJustification { get; set; }
        public bool IsSuspendedWhileInactive { get; set; }
        public bool ArePlotsConfigurable { get; set; }
        public bool AreLinesConfigurable { get; set; }
        public bool IsAutoScale { get; set; }

        public List<Plot> Plots { get; } = new List<Plot>();
        public List<Line> Lines { get; } = new List<Line>();
        public List<Series<double>> Values { get; } = new List<Series<double>>();
        public Series<double> Value { get { return Values[0]; } }
        public List<Series<Brush>> PlotBrushes { get; } = new List<Series<Brush>>();
        public Series<Brush> BarBrushes { get; }
        public Series<Brush> CandleOutlineBrushes { get; }

        /// <summary>The background brush of the current bar.</summary>
        public Brush BackBrushAll
        {
            get { return backBrushes[0]; }
            set { backBrushes[0] = value; }
        }

        public Bars Bars { get; private set; }
        public ISeries<DateTime> Time { get; private set; }
        public ISeries<double> Open { get; private set; }
        public ISeries<double> High { get; private set; }
        public ISeries<double> Low { get; private set; }
        public ISeries<double> Close { get; private set; }
        public int CurrentBar { get; protected set; }
        public bool IsFirstTickOfBar { get; private set; }
        /// <summary>The chart has one series, so every update is for series 0.</summary>
        public int BarsInProgress { get { return 0; } }
        public double TickSize { get { return Bars.Instrument.TickSize; } }

        /// <summary>What the indicator drew, one drawing a tag, in the order the tags came.</summary>
        public List<DrawingTool> Drawings { get; } = new List<DrawingTool>();
        /// <summary>The sound files it asked to play: there is no sound device here.</summary>
        public List<string> Sounds { get; } = new List<string>();
        /// <summary>Why the licence check terminated the script.</summary>
        public string Refusal { get; private set; }

        public double this[int barsAgo] { get { return Value[barsAgo]; } }

        protected virtual void OnStateChange() { }

        protected virtual void OnBarUpdate() { }

        protected void AddPlot(Stroke stroke, PlotStyle plotStyle, string name)
        {
            Plots.Add(new Plot(stroke, plotStyle, name));
            Values.Add(new Series<double>(this));
            PlotBrushes.Add(new Series<Brush>(this));
        }

        protected void AddLine(Stroke stroke, double value, string name)
        {
            Lines.Add(new Line(stroke, value, name));
        }

        /// <summary>The EMA of Close over the period, current to this indicator's bar.</summary>
        public EMA EMA(int period)
        {
            EMA ema;
            if (!emas.TryGetValue(period, out ema))
                emas[period] = ema = new EMA(period, Bars);
            return ema.UpTo(CurrentBar);
        }

        /// <summary>Rise per bar from startBarsAgo to endBarsAgo; 0 where start lies before the
        /// first bar or not before the end.</summary>
        protected double Slope(ISeries<double> series, int startBarsAgo, int endBarsAgo)
        {
            if (startBarsAgo > CurrentBar || startBarsAgo <= endBarsAgo) return 0;
            return (series[endBarsAgo] - series[startBarsAgo]) / (startBarsAgo - endBarsAgo);
        }

        protected void PlaySound(string fileName)
        {
            Sounds.Add(fileName);
        }

        /// <summary>
        /// Asks the platform's licence server for the product. Its stand-in refuses every request,
        /// whatever the key, setting or date, and the script is terminated. The last argument is
        /// null from every caller and nothing here reads it.
        /// </summary>
        protected void VendorLicense(string vendor, string product, string url, string email, object unused)
        {
            Refusal = "the licence server refused " + product + " by " + vendor;
            State = State.Terminated;
        }

        // The host's side. A terminated script goes no further.

        public void SetState(State state)
        {
            if (State == State.Terminated) return;
            State = state;
            OnStateChange();
        }

        public void LoadBars(Bars bars)
        {
            Bars = bars;
            Time = new Series<DateTime>(this, bars.Times);
            Open = new Series<double>(this, bars.Opens);
            High = new Series<double>(this, bars.Highs);
            Low = new Series<double>(this, bars.Lows);
            Close = new Series<double>(this, bars.Closes);
            CurrentBar = -1;
        }

        /// <summary>The next loaded bar comes whole and closed: one update.</summary>
        public void CloseBar()
        {
            CurrentBar++;
            Update(true);
        }

        /// <summary>A tick of the forming bar: the first opens the next loaded bar at its price,
        /// later ones move its High, Low and Close.</summary>
        public void AddTick(double price, bool opensBar)
        {
            if (opensBar)
            {
                CurrentBar++;
                Bars.Opens[CurrentBar] = Bars.Highs[CurrentBar] = Bars.Lows[CurrentBar] = price;
            }
            Bars.Highs[CurrentBar] = Math.Max(Bars.Highs[CurrentBar], price);
            Bars.Lows[CurrentBar] = Math.Min(Bars.Lows[CurrentBar], price);
            Bars.Closes[CurrentBar] = price;
            Update(opensBar);
        }

        private void Update(bool firstTick)
        {
            if (State == State.Terminated) return;
            IsFirstTickOfBar = firstTick;
            OnBarUpdate();
        }
    }

    /// <summary>Exponential moving average of Close: the first bar is Close, then
    /// Close * k + previous * (1 - k) with k = 2 / (period + 1).</summary>
    public class EMA : Indicator
    {
        private readonly double k;

        public EMA(int period, Bars bars)
        {
            k = 2.0 / (period + 1);
            AddPlot(new Stroke(Brushes.Goldenrod, DashStyleHelper.Solid, 1), PlotStyle.Line, "EMA");
            LoadBars(bars);
        }

        protected override void OnBarUpdate()
        {
            Value[0] = CurrentBar == 0 ? Close[0] : Close[0] * k + Value[1] * (1 - k);
        }

        /// <summary>Brings the EMA to the owner's bar. The last bar it computed may have been
        /// forming then, so that one is computed again.</summary>
        internal EMA UpTo(int bar)
        {
            CurrentBar = Math.Max(-1, Math.Min(CurrentBar, bar) - 1);
            while (CurrentBar < bar) CloseBar();
            return this;
        }
    }
}
