/*
 * Draws an EMA-based trend study on a NinjaTrader chart. On the first tick of each bar it plots a
 * scaled EMA(10) minus EMA(50) histogram, an optional EMA(120) line and a crossover price dot, and
 * tints the chart background by trend side. When that histogram changes sign, it draws vertical
 * lines, plays a sound, moves a support/resistance line to the crossing bar's low or high, and
 * labels the ticks travelled in the leg that just ended. Later ticks of a bar feed a live profit
 * meter measured from the crossover entry price. The fields bIsDowntrend, dEntryPrice, dStartPrice
 * and dHighLowPrice carry state from the crossover branch into the tracking and meter code, so
 * those outputs only mean something once a first crossing has happened.
 */
#region Using declarations
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Custom;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using NinjaTrader.Gui.Tools;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.DrawingTools;
#endregion

//This namespace holds Indicators in this folder and is required. Do not change it. 
namespace NinjaTrader.NinjaScript.Indicators.OBVIVAN
{
    [Gui.CategoryOrder("Transition Trend", 3)]
    [Gui.CategoryOrder("Trade Logic", 4)]
    [Gui.CategoryOrder("Trend Background", 5)]
    [Gui.CategoryOrder("Template", -1)]
    [Gui.CategoryOrder("Major Trend", 2)]
    public class TalvaLix : Indicator
    {
        /// <summary>
        /// Bar index where the last range label was placed. The next label is centred halfway back
        /// to it. Starts at 1 so the first label measures from near the start of the data.
        /// </summary>
        private int nLastCurrentBarLocation = 1;
        /// <summary>
        /// Suffix for vertical-line tags. It rises by two on every crossing, because one line goes
        /// on each panel, so no tag is reused and earlier lines stay drawn.
        /// </summary>
        private int nCrossCount;

        /// <summary>
        /// Which side of zero the histogram was left on by the last crossing. It starts false, so
        /// the first bar with a positive MajorTrend counts as an up crossing.
        /// </summary>
        private bool bSuperTrendCrossedUp;

        /// <summary>
        /// EMA(20) on the current and previous bar, compared by the candle reversal test to tell
        /// whether the 20-period average is falling.
        /// </summary>
        private double dEMA20;
        private double dEMA20Old;
        /// <summary>
        /// nTicksProfit is the close's distance from dEntryPrice in whole ticks, signed so that
        /// favourable moves are positive. nTotalTicksProfit is the best excursion seen since the
        /// last crossing.
        /// </summary>
        private int nTicksProfit;
        private int nTotalTicksProfit;
        /// <summary>
        /// Price the profit meter measures from: the low of an up-crossing bar or the high of a
        /// down-crossing bar.
        /// </summary>
        private double dEntryPrice;
        /// <summary>
        /// Price marked by the CrossOverPrice dot and the range label. It is set from the crossing
        /// bar's low or high.
        /// </summary>
        private double dSuperTrendCrossoverPrice;
        /// <summary>
        /// Becomes true on the first crossing and is never cleared. Until then no dot is plotted
        /// and no range label is drawn.
        /// </summary>
        private bool bSuperTrendCrossoverPriceActivated;
        /// <summary>
        /// Reference price for the range label. It holds the crossing bar's opposite extreme, or
        /// the previous crossover price when UseStartPrice is false.
        /// </summary>
        private double dStartPrice;
        /// <summary>
        /// Running extreme of the current leg: the highest high while rising or the lowest low
        /// while falling, compared with dStartPrice for the range label.
        /// </summary>
        private double dHighLowPrice;
        /// <summary>
        /// Current trend side. It starts false, so the uptrend background and the up profit meter
        /// apply before any crossing.
        /// </summary>
        private bool bIsDowntrend;
        /// <summary>
        /// Replaced in SetDefaults with a 12-point bold font, which is the size actually used for
        /// the labels.
        /// </summary>
        private SimpleFont fTextFont = new SimpleFont("Arial", 10) { Size = 10, Bold = true };

        //=====================
        //Background
        private bool bShowTrendBackground = true;
        /// <summary>
        /// Background tint strength as a percentage. It is divided by 100 into a WPF opacity, so 10
        /// gives 0.1.
        /// </summary>
        private int nBackGroundOpacity = 10;
        private Brush pUptrendBackgroundColor = Brushes.Green;
        private Brush pDowntrendBackgroundColor = Brushes.Red;
        //=====================
        //OBVIVAN Transition

        //major trend color trade conditions
        private bool bDataLoaded;

        /// <summary>
        /// Settings for the shaded region between the MajorTrend histogram and zero.
        /// </summary>
        private bool bShowBackGroundColor = true;
        private Brush pMajorTrendReversalColor = Brushes.Indigo;
        private int nHistogramOpacity = 15;
        /// <summary>
        /// Histogram bar colours for six angle bands, from rising to falling; see the threshold
        /// chain in OnBarUpdate.
        /// </summary>
        private Brush pFallingTrendColor = Brushes.Red;
        private Brush pRisingTrendlColor = Brushes.Green;
        private Brush pMidTrendColor = Brushes.Yellow;
        private Brush pFallingDownTrendColor = Brushes.Pink;
        private Brush pRisingDownTrendlColor = Brushes.Olive;
        private Brush pMidDownTrendColor = Brushes.Orange;
        //=====================
        //OBVIVAN Super Trend Crossover
        private Brush pCrossoverColor = Brushes.Tan;
        /// <summary>
        /// Width of the vertical crossover lines. The property keeps it at 1 or more.
        /// </summary>
        private int nCrossoverLineWidth = 1;
        //=====================
        //OBVIVAN Candle Reversal Conditions
        private bool bShowCandleReversal;
        /// <summary>
        /// Colours for the candle reversal bars, used only when ShowCandleReversal is on.
        /// </summary>
        private Brush pUptrendCandleColor = Brushes.Lavender;
        private Brush pDowntrendCandleColor = Brushes.SkyBlue;
        //======================
        //OBVIVAN Support and Resistance line
        private bool bUseStartPrice = true;
        private Brush pPriceLineUpColor = Brushes.Lavender;
        private Brush pPriceLineDownColor = Brushes.SkyBlue;
        /// <summary>
        /// Width, dash and plot style copied onto the TrendLine plot in State.Configure.
        /// </summary>
        private int nPriceLineWidth = 2;
        private DashStyleHelper ePriceLineStyle = DashStyleHelper.Solid;
        private PlotStyle ePriceLinePlotStyle = PlotStyle.Line;
        /// <summary>
        /// Toggles for the range label at crossings, its pixel offset, the live profit text and the
        /// EMA(120) trend line.
        /// </summary>
        private bool bDisplayText = true;
        private int nTickOffset = 3;
        private bool bDisplayLiveText = true;
        private bool bDisplayTrendLine = true;

        /// <summary>
        /// NinjaTrader calls this on each lifecycle change. SetDefaults fixes plots, display flags
        /// and defaults, and Configure copies user settings onto the TrendLine plot.
        /// </summary>
        protected override void OnStateChange()
        {
            if (State == State.SetDefaults)
            {
                Description = @"Enter the description for your new custom Indicator here.";
                Name = "TalvaLix";
                // With OnBarClose, IsFirstTickOfBar is true on every call, so the per-tick profit
                // meter only runs if Calculate is switched to OnEachTick or OnPriceChange.
                Calculate = Calculate.OnBarClose;
                IsOverlay = true;
                DisplayInDataBox = false;
                DrawOnPricePanel = false;
                PaintPriceMarkers = false;
                // Plots are added in the order MajorTrend, CrossOverPrice, TrendLine, which gives
                // the indexes 0, 1 and 2 used by Values and PlotBrushes below.
                ScaleJustification = ScaleJustification.Left;
                IsSuspendedWhileInactive = true;
                //1
                AddPlot(new Stroke(Brushes.LimeGreen, DashStyleHelper.Solid, 3), PlotStyle.Bar, "MajorTrend");
                //2
                AddPlot(new Stroke(Brushes.LimeGreen, DashStyleHelper.Solid, 5), PlotStyle.Dot, "CrossOverPrice");
                //3
                AddPlot(new Stroke(Brushes.LimeGreen, DashStyleHelper.Solid, 2), PlotStyle.Bar, "TrendLine");

                //=========================================
                //telling NT my preferences

                ArePlotsConfigurable = false;
                AreLinesConfigurable = true; // Plots on the WPF price panel may be configured to users liking
                IsAutoScale = false;
                fTextFont = new SimpleFont("Arial", 12) { Size = 12, Bold = true };
                //=========
                //OBVIVAN Licensing
                string product = "ABC123SingleIndicator";
                string vendor = "ABC123Trader";
                string email = "register@vendor.example";
                string website = "https://vendor.example";
                VendorLicense(vendor, product, website, email, null);
                //===========
            }
            else if (State == State.Configure)
            {
                Name = "";
                //This resets the name of the plot. Otherwise NT will add the number 2 to the indicator name because it has more than one line parameter
                Plots[2].Width = nPriceLineWidth;
                Plots[2].DashStyleHelper = ePriceLineStyle;
                Plots[2].PlotStyle = ePriceLinePlotStyle;
            }
        }

        /// <summary>
        /// Runs on every bar update. The first tick of a bar does all the trend work, crossing
        /// detection and drawing; every other tick only refreshes the profit meter.
        /// </summary>
        protected override void OnBarUpdate()
        {
            if (CurrentBar == Bars.Count - 2 && !bDataLoaded) bDataLoaded = true;

            if (IsFirstTickOfBar)
            {
                // The candle test reads EMA values one bar back, so it waits until a few bars
                // exist.
                if (CurrentBar > 2)
                {
                    if (BarsInProgress == 0)
                    {
                        dEMA20 = EMA(20)[0];
                        dEMA20Old = EMA(20)[1];
                        // Open and close positions as fractions of the bar's range. For example,
                        // High 10, Low 0, Open 6, Close 8 gives bodyPercOpen 0.6 and bodyPercClose
                        // 0.8, with wick fractions 0.4 and 0.2.
                        var range = High[0] - Low[0];
                        var bodyPercOpen = (Open[0] - Low[0]) / range;
                        var bodyPercClose = (Close[0] - Low[0]) / range;
                        var wickPercOpen = (High[0] - Open[0]) / range;
                        var wickPercClose = (High[0] - Close[0]) / range;
                        // A candle qualifies only when both open and close lie at least 45% of the
                        // range away from the relevant end of the bar.
                        var wickPercMin = .45;
                        //Use the EMAs to calculate Slope, once ten bars back exist
                        if (CurrentBar >= 10)
                        {
                            Slope(EMA(200), 10, 0);
                            Slope(EMA(200), 10, 1);
                            Slope(EMA(50), 10, 0);
                            Slope(EMA(50), 10, 1);
                            Slope(EMA(20), 10, 0);
                            Slope(EMA(20), 10, 1);
                        }


                        if (bShowCandleReversal)
                        {
                            // While EMA(20) is falling, a bar whose open and close both sit in the
                            // upper part of its range, measured from the low, is painted with the
                            // uptrend candle colour. Otherwise, a bar with both in the lower part,
                            // measured from the high, gets the downtrend colour.
                            if (dEMA20 < dEMA20Old)
                            {
                                if (bodyPercOpen >= wickPercMin && bodyPercClose >= wickPercMin)
                                {
                                    if (BarsInProgress == 0)
                                    {
                                        DrawOnPricePanel = true;
                                        BarBrushes[0] = pUptrendCandleColor;
                                        CandleOutlineBrushes[0] = pUptrendCandleColor;
                                        DrawOnPricePanel = false;
                                    }
                                }
                            }
                            else
                            {
                                if (wickPercOpen >= wickPercMin && wickPercClose >= wickPercMin)
                                {
                                    if (BarsInProgress == 0)
                                    {
                                        DrawOnPricePanel = true;
                                        BarBrushes[0] = pDowntrendCandleColor;
                                        CandleOutlineBrushes[0] = pDowntrendCandleColor;
                                        DrawOnPricePanel = false;
                                    }
                                }
                            }
                        }

                    }
                }

                //OBVIVAN Super Trend indicator
                if (BarsInProgress == 0)
                {
                    // The sign of MajorTrendValue follows EMA(10) minus EMA(50), because the
                    // multiplier is positive. A crossing of the histogram through zero is
                    // therefore the fast average crossing the slow one.
                    var dSuperTrendValue = EMA(10)[0] - EMA(50)[0];
                    var MajorTrendValue = dSuperTrendValue * 6.901217861975643;

                    MajorTrend[0] = MajorTrendValue;

                    // The EMA(120) line is plotted only when enabled. Each bar is coloured up when
                    // the EMA rose against the previous bar and down otherwise, so a flat EMA
                    // counts as down.
                    if (bDisplayTrendLine)
                    {
                        TrendLine[0] = EMA(120).Value[0];
                        if (CurrentBar > 1)
                        {
                            if (EMA(120)[0] > EMA(120)[1])
                                PlotBrushes[2][0] = pPriceLineUpColor;
                            else
                                PlotBrushes[2][0] = pPriceLineDownColor;
                        }
                    }


                    // The two branches form an else-if, so at most one crossing is handled per
                    // bar. The bSuperTrendCrossedUp flag stops the same side from firing again
                    // until the histogram crosses back.
                    if (bSuperTrendCrossedUp == false && MajorTrend[0] > 0)
                    {
                        bSuperTrendCrossedUp = true;
                        // The first line is drawn with DrawOnPricePanel off and the second with it
                        // on, so the crossing is marked on both panels under two consecutive tags.
                        Draw.VerticalLine(this, "Cross" + nCrossCount.ToString(), Time[0], pCrossoverColor, DashStyleHelper.Solid,
                            nCrossoverLineWidth);
                        nCrossCount += 1;
                        DrawOnPricePanel = true;
                        Draw.VerticalLine(this, "Cross" + nCrossCount.ToString(), Time[0], pCrossoverColor, DashStyleHelper.Solid,
                            nCrossoverLineWidth);
                        nCrossCount += 1;
                        DrawOnPricePanel = false;

                        // CrossoverUpFile is the path chosen in the Crossover Up Sound property.
                        PlaySound(CrossoverUpFile);


                        // The range label covers the down leg that just ended. It spans from
                        // dStartPrice to the lowest low tracked since the last down crossing,
                        // which is why it uses the down colour.
                        if (bSuperTrendCrossoverPriceActivated)
                        {
                            if (bUseStartPrice == false)
                            {
                                dStartPrice = dSuperTrendCrossoverPrice;
                            }

                            if (bDisplayText)
                            {
                                // The label is placed halfway back to the previous label's bar
                                // using integer division. For example, CurrentBar 120 and a last
                                // location of 100 gives 10 bars ago, and a gap of 21 also gives
                                // 10.
                                var locationx = (CurrentBar - nLastCurrentBarLocation) / 2;

                                // The range is rounded to whole ticks. For example, a start of
                                // 105.00, an extreme of 102.50 and a 0.25 tick give 10. The tag
                                // includes the bar number, so every label stays. nTickOffset goes
                                // into Draw.Text's y-pixel-offset argument.
                                Draw.Text(this, "Range" + CurrentBar, false,
                                    Math.Round(Math.Abs(dHighLowPrice - dStartPrice) / TickSize, 0) + ": Ticks", locationx,
                                    dSuperTrendCrossoverPrice + (3 * TickSize), nTickOffset,
                                    pPriceLineDownColor, fTextFont, TextAlignment.Center, Brushes.Transparent, Brushes.Transparent, 0);
                                nLastCurrentBarLocation = CurrentBar;
                            }
                        }

                        // The new crossover price is this bar's low. The single
                        // "SupportResistanceLine" tag means the line replaces the previous one,
                        // running flat for twelve months ahead.
                        dSuperTrendCrossoverPrice = Low[0];
                        CrossOverPrice[0] = dSuperTrendCrossoverPrice;
                        PlotBrushes[1][0] = pPriceLineUpColor;
                        Draw.Line(this, "SupportResistanceLine", false, Time[0], Low[0],
                        Time[0].AddMonths(12), Low[0], pPriceLineUpColor, ePriceLineStyle, nPriceLineWidth);

                        // The profit meter restarts from the up-crossing bar's low, with no best
                        // excursion yet.
                        nTicksProfit = 0;
                        nTotalTicksProfit = 0;
                        dEntryPrice = Low[0];



                        bSuperTrendCrossoverPriceActivated = true;
                        // After an up-cross, bIsDowntrend is false: the rising side, with the
                        // uptrend background, tracking new highs and measuring profit from a low
                        // entry.
                        dStartPrice = High[0];
                        // The leg extreme starts at the low and is raised by the tracking block
                        // whenever a later high exceeds it.
                        dHighLowPrice = Low[0];
                        bIsDowntrend = false;
                    }

                    else if (bSuperTrendCrossedUp && MajorTrend[0] < 0)

                    {
                        // A down crossing mirrors the up crossing: lines on both panels, a sound,
                        // a label for the finished up leg, then a new price line at this bar's
                        // high.
                        bSuperTrendCrossedUp = false;

                        Draw.VerticalLine(this, "Cross" + nCrossCount.ToString(), Time[0], pCrossoverColor, DashStyleHelper.Solid,
                            nCrossoverLineWidth);
                        nCrossCount += 1;
                        DrawOnPricePanel = true;
                        Draw.VerticalLine(this, "Cross" + nCrossCount.ToString(), Time[0], pCrossoverColor, DashStyleHelper.Solid,
                            nCrossoverLineWidth);
                        nCrossCount += 1;
                        DrawOnPricePanel = false;
                        PlaySound(CrossoverDownFile);
                        // This branch needs bSuperTrendCrossedUp to be true, which only the up
                        // branch sets, and that branch also sets this flag. So this block runs on
                        // every down crossing.
                        if (bSuperTrendCrossoverPriceActivated)
                        {
                            if (bUseStartPrice == false)
                            {
                                dStartPrice = dSuperTrendCrossoverPrice;
                            }

                            if (bDisplayText)
                            {
                                var locationx = (CurrentBar - nLastCurrentBarLocation) / 2;


                                // The label for the finished up leg sits three ticks below the
                                // crossover price, with the pixel offset negated so it shifts
                                // downward.
                                Draw.Text(this, "Range" + CurrentBar, false,
                                    Math.Round(Math.Abs(dHighLowPrice - dStartPrice) / TickSize, 0) + ": Ticks", locationx,
                                    dSuperTrendCrossoverPrice - (3 * TickSize), -1 * nTickOffset,
                                    pPriceLineUpColor, fTextFont, TextAlignment.Center, Brushes.Transparent, Brushes.Transparent, 0);
                                nLastCurrentBarLocation = CurrentBar;
                            }

                            // The crossover price, the support/resistance line and the profit
                            // entry all move to this bar's high.
                            dSuperTrendCrossoverPrice = High[0];
                            CrossOverPrice[0] = dSuperTrendCrossoverPrice;
                            Draw.Line(this, "SupportResistanceLine", false, Time[0], High[0],
                                Time[0].AddMonths(12), High[0], pPriceLineDownColor, ePriceLineStyle, nPriceLineWidth);
                            nTicksProfit = 0;
                            nTotalTicksProfit = 0;
                            dEntryPrice = High[0];
                        }




                        bSuperTrendCrossoverPriceActivated = true;
                        // For the new down leg, the start is this bar's low and the extreme starts
                        // at its high. Tracking then lowers the extreme with each lower low.
                        dStartPrice = Low[0];
                        dHighLowPrice = High[0];
                        bIsDowntrend = true;
                        PlotBrushes[1][0] = pPriceLineDownColor;
                    }

                    // On every bar after the first crossing, the dot is re-plotted at the current
                    // crossover price in the colour for the trend side, and the leg extreme is
                    // extended.
                    if (bSuperTrendCrossoverPriceActivated)
                    {
                        CrossOverPrice[0] = dSuperTrendCrossoverPrice;
                        if (bIsDowntrend)
                        {
                            PlotBrushes[1][0] = pPriceLineDownColor;

                        }
                        else
                        {
                            PlotBrushes[1][0] = pPriceLineUpColor;

                        }

                        if (bIsDowntrend == false && High[0] > dHighLowPrice)
                        {
                            dHighLowPrice = High[0];
                        }
                        else if (bIsDowntrend == true && Low[0] < dHighLowPrice)
                        {
                            dHighLowPrice = Low[0];
                        }
                    }


                    //Sets the Background to the uptrend color
                    if (bIsDowntrend == false)
                    {
                        // The background brush is cloned, given the opacity percentage and frozen.
                        // Frozen WPF brushes are read-only and can be shared with the chart's
                        // rendering thread.
                        if (bShowTrendBackground)
                        {
                            BackBrushAll = pUptrendBackgroundColor;
                            var opacBrush = BackBrushAll.Clone();
                            opacBrush.Opacity = nBackGroundOpacity / 100.0;
                            opacBrush.Freeze();
                            BackBrushAll = opacBrush;
                        }
                    }
                    else if (bIsDowntrend && bShowTrendBackground)
                    {
                        BackBrushAll = pDowntrendBackgroundColor;
                        var opacBrush = BackBrushAll.Clone();
                        opacBrush.Opacity = nBackGroundOpacity / 100.0;
                        opacBrush.Freeze();
                        BackBrushAll = opacBrush;
                    }


                    // The histogram bar is coloured by the angle of its one-bar change. The checks
                    // run in sequence and later ones overwrite earlier ones. For example, 15
                    // degrees sets the falling colour, then the mid colour, and stops. Exactly 0
                    // leaves the plot's default brush.
                    if (CurrentBar > 11)
                    {
                        double dRiseTrendAngle = GetAngle(MajorTrendValue, MajorTrend[1], TickSize);
                        if (dRiseTrendAngle > 0)
                        {
                            PlotBrushes[0][0] = pFallingTrendColor;
                        }
                        if (dRiseTrendAngle > 10)
                        {
                            PlotBrushes[0][0] = pMidTrendColor;
                        }
                        if (dRiseTrendAngle > 20)
                        {
                            PlotBrushes[0][0] = pRisingTrendlColor;
                        }
                        if (dRiseTrendAngle < 0)
                        {
                            PlotBrushes[0][0] = pFallingDownTrendColor;
                        }
                        if (dRiseTrendAngle < -10)
                        {
                            PlotBrushes[0][0] = pMidDownTrendColor;
                        }
                        if (dRiseTrendAngle < -20)
                        {
                            PlotBrushes[0][0] = pRisingDownTrendlColor;
                        }
                    }



                    if (CurrentBar > 2)
                    {
                        if (bShowBackGroundColor)
                        {
                            // One "Histogram" region tag is redrawn each bar, shading between
                            // MajorTrend and zero across all bars so far.
                            Draw.Region(this, "Histogram", 0, CurrentBar, MajorTrend, 0, pMajorTrendReversalColor, nHistogramOpacity, 0);
                        }

                    }



                }
            }
            else //on the tick
            {

                //OBVIVAN Profit Meter
                if (bIsDowntrend == false)
                {
                    // While rising, the best excursion is the highest high above entry in whole
                    // ticks, with the fraction cut off. For example, entry 100.00, high 101.30 and
                    // a 0.25 tick give 5.2, which becomes 5.
                    if (dEntryPrice < High[0])
                        if ((int)(Math.Abs(High[0] - dEntryPrice) / TickSize) > nTotalTicksProfit)
                        {

                            nTotalTicksProfit = (int)(Math.Abs(High[0] - dEntryPrice) / TickSize);
                        }

                    // A close on the losing side of the entry counts as negative ticks.
                    nTicksProfit = (int)((Close[0] - dEntryPrice) / TickSize);
                    // The share of the best excursion that has been given back. For example, 3
                    // current ticks against 12 best ticks gives 75.0. It reads 0 until there is
                    // a best excursion.
                    var dPercentProfit = nTotalTicksProfit == 0 ? 0 : Math.Round((1 - (double)nTicksProfit / nTotalTicksProfit) * 100, 1);
                    // The fixed "Profit" text is replaced on each tick. It shows current/best
                    // ticks and, below that, the percentage given back.
                    if (bDisplayLiveText)
                    {
                        Draw.TextFixed(this, "Profit", nTicksProfit.ToString() + "/" + nTotalTicksProfit.ToString() + "\n" + dPercentProfit.ToString() + " %", TextPosition.TopRight, pPriceLineUpColor, fTextFont, Brushes.Transparent, Brushes.Transparent, 0);
                    }
                }
                if (bIsDowntrend)
                {
                    // While falling, the same meter runs mirrored: the best excursion is the
                    // lowest low below entry, and current ticks are entry minus close.
                    if (dEntryPrice > Low[0])
                        if ((int)(Math.Abs(Low[0] - dEntryPrice) / TickSize) > nTotalTicksProfit)
                        {

                            nTotalTicksProfit = (int)(Math.Abs(Low[0] - dEntryPrice) / TickSize);
                        }

                    nTicksProfit = (int)((dEntryPrice - Close[0]) / TickSize);
                    var dPercentProfit = nTotalTicksProfit == 0 ? 0 : Math.Round((1 - (double)nTicksProfit / nTotalTicksProfit) * 100, 1);
                    if (bDisplayLiveText)
                    {
                        Draw.TextFixed(this, "Profit", nTicksProfit.ToString() + "/" + nTotalTicksProfit.ToString() + "\n" + dPercentProfit.ToString() + " %", TextPosition.TopRight, pPriceLineDownColor, fTextFont, Brushes.Transparent, Brushes.Transparent, 0);
                    }
                }
            }


        }

        //MY METHODS

        //This gets the slope (angle) in degrees
        private static double GetAngle(double dY0, double dY1, double dTickSize)
        {
            // Converts a one-bar change into degrees over a fixed run of 10. The rise is measured
            // in ticks. For example, a change of 0.5 with a 0.25 tick is 2 ticks, and atan2(2, 10)
            // is about 11.3 degrees, which is the mid band. The 10 and 20 degree bands begin near
            // 1.76 and 3.64 ticks.
            var dRange = 10;
            var dRiseRun = (dY0 - dY1) / dTickSize;
            return Math.Atan2(dRiseRun, dRange) * 180.0 / Math.PI;
        }

        #region Properties

        [Display(ResourceType = typeof(Custom.Resource), Name = "Show Trend Background", GroupName = "Trend Background", Order = 1)]
        public bool ShowTrendBackground
        {
            get
            {
                return bShowTrendBackground;
            }
            set
            {
                bShowTrendBackground = value;
            }
        }

        [Display(ResourceType = typeof(Custom.Resource), Name = "Opacity (0-100)", GroupName = "Trend Background", Order = 2)]
        public int BackGroundOpacity
        {
            get
            {
                return nBackGroundOpacity;
            }
            set
            {
                // Only negative values are clamped, to 0; values above 100 are stored as given.
                nBackGroundOpacity = Math.Max(0, value);
            }
        }

        /// <summary>
        /// Brushes are excluded from XML, and the hidden string property next to each one saves and
        /// restores it through BrushToString and StringToBrush.
        /// </summary>
        [XmlIgnore()]
        [Display(ResourceType = typeof(Custom.Resource), Name = "Uptrend Background Color", GroupName = "Trend Background", Order = 3)]
        public Brush UptrendBackgroundColor
        {
            get
            {
                return pUptrendBackgroundColor;
            }
            set
            {
                pUptrendBackgroundColor = value;
            }
        }

        /// <summary>
        /// Hidden from the property grid, this string form is what workspaces and templates store
        /// for the uptrend background brush.
        /// </summary>
        [Browsable(false)]
        public string pUptrendBackgroundColorSerialize
        {
            get
            {
                return Gui.Serialize.BrushToString(pUptrendBackgroundColor);
            }
            set
            {
                pUptrendBackgroundColor = Gui.Serialize.StringToBrush(value);
            }
        }
        [XmlIgnore()]
        [Display(ResourceType = typeof(Custom.Resource), Name = "Downtrend Background Color", GroupName = "Trend Background", Order = 4)]
        public Brush DowntrendBackgroundColor
        {
            get
            {
                return pDowntrendBackgroundColor;
            }
            set
            {
                pDowntrendBackgroundColor = value;
            }
        }

        [Browsable(false)]
        public string pDowntrendBackgroundColorSerialize
        {
            get
            {
                return Gui.Serialize.BrushToString(pDowntrendBackgroundColor);
            }
            set
            {
                pDowntrendBackgroundColor = Gui.Serialize.StringToBrush(value);
            }
        }

        /// <summary>
        /// Browsable(false) keeps this and the other hidden settings out of the property grid, so
        /// their defaults stay in force unless they are set in code.
        /// </summary>
        [Display(ResourceType = typeof(Custom.Resource), Name = "Show Region Background Color", GroupName = "Major Trend", Order = 1)]
        [Browsable(false)]
        public bool ShowBackGroundColor
        {
            get
            {
                return bShowBackGroundColor;
            }
            set
            {
                bShowBackGroundColor = value;
            }
        }

        [XmlIgnore()]
        [Browsable(false)]
        [Display(ResourceType = typeof(Custom.Resource), Name = "Histogram Background Color", GroupName = "Major Trend", Order = 3)]
        public Brush MajorTrendReversalColor
        {
            get
            {
                return pMajorTrendReversalColor;
            }
            set
            {
                pMajorTrendReversalColor = value;
            }
        }

        [Browsable(false)]
        public string MajorTrendReversalColorSerialize
        {
            get
            {
                return Gui.Serialize.BrushToString(pMajorTrendReversalColor);
            }
            set
            {
                pMajorTrendReversalColor = Gui.Serialize.StringToBrush(value);
            }
        }

        [Display(ResourceType = typeof(Custom.Resource), Name = "Histogram Opacity (0-100)", GroupName = "Major Trend", Order = 4)]
        [Browsable(false)]
        public int HistogramOpacity
        {
            get
            {
                return nHistogramOpacity;
            }
            set
            {
                // Negative opacities are raised to 0 before reaching Draw.Region.
                nHistogramOpacity = Math.Max(0, value);
            }
        }

        /// <summary>
        /// Colour for angles above 0 up to 10 degrees.
        /// </summary>
        [XmlIgnore()]
        [Display(ResourceType = typeof(Custom.Resource), Name = "Weak Up Trend Color", GroupName = "Trend", Order = 1)]
        [Browsable(false)]
        public Brush FallingTrendColor
        {
            get { return pFallingTrendColor; }
            set { pFallingTrendColor = value; }
        }

        [Browsable(false)]
        public string FallingTrendColorSerialize
        {
            get { return Serialize.BrushToString(pFallingTrendColor); }
            set { pFallingTrendColor = Serialize.StringToBrush(value); }
        }

        /// <summary>
        /// Colour for angles above 20 degrees.
        /// </summary>
        [XmlIgnore()]
        [Display(ResourceType = typeof(Custom.Resource), Name = "Strong  up Trend Color", GroupName = "Trend", Order = 3)]
        [Browsable(false)]
        public Brush RisingTrendlColor
        {
            get { return pRisingTrendlColor; }
            set { pRisingTrendlColor = value; }
        }
        /// <summary>
        /// Colour for angles above 10 up to 20 degrees.
        /// </summary>
        [XmlIgnore()]
        [Display(ResourceType = typeof(Custom.Resource), Name = "Intermediate up Trend Color", GroupName = "Trend", Order = 2)]
        [Browsable(false)]
        public Brush MidTrendColor
        {
            get { return pMidTrendColor; }
            set { pMidTrendColor = value; }
        }

        [Browsable(false)]
        public string pMidTrendColorSerialize
        {
            get { return Serialize.BrushToString(pMidTrendColor); }
            set { pMidTrendColor = Serialize.StringToBrush(value); }
        }
        /// <summary>
        /// Colour for angles below 0 down to -10 degrees.
        /// </summary>
        [XmlIgnore()]
        [Display(ResourceType = typeof(Custom.Resource), Name = "Weak Down Trend Color", GroupName = "Trend", Order = 4)]
        [Browsable(false)]
        public Brush FallingDownTrendColor
        {
            get { return pFallingDownTrendColor; }
            set { pFallingDownTrendColor = value; }
        }

        [Browsable(false)]
        public string pFallingDownTrendColorSerialize
        {
            get { return Serialize.BrushToString(pFallingDownTrendColor); }
            set { pFallingDownTrendColor = Serialize.StringToBrush(value); }
        }
        /// <summary>
        /// Colour for angles below -20 degrees.
        /// </summary>
        [XmlIgnore()]
        [Display(ResourceType = typeof(Custom.Resource), Name = "Strong  Down Trend Color", GroupName = "Trend", Order = 6)]
        [Browsable(false)]
        public Brush RisingDownTrendlColor
        {
            get { return pRisingDownTrendlColor; }
            set { pRisingDownTrendlColor = value; }
        }

        [Browsable(false)]
        public string pRisingDownTrendlColorSerialize
        {
            get { return Serialize.BrushToString(pRisingDownTrendlColor); }
            set { pRisingDownTrendlColor = Serialize.StringToBrush(value); }
        }

        /// <summary>
        /// Colour for angles below -10 down to -20 degrees.
        /// </summary>
        [XmlIgnore()]
        [Display(ResourceType = typeof(Custom.Resource), Name = "Intermediate Down Trend Color", GroupName = "Trend", Order = 5)]
        [Browsable(false)]
        public Brush MidDownTrendColor
        {
            get { return pMidDownTrendColor; }
            set { pMidDownTrendColor = value; }
        }

        [Browsable(false)]
        public string pMidDownTrendColorSerialize
        {
            get { return Serialize.BrushToString(pMidDownTrendColor); }
            set { pMidDownTrendColor = Serialize.StringToBrush(value); }
        }

        /// <summary>
        /// String form of the strong up trend colour for saving, as with the other Serialize
        /// properties.
        /// </summary>
        [Browsable(false)]
        public string RisingTrendlColorSerialize
        {
            get { return Serialize.BrushToString(pRisingTrendlColor); }
            set { pRisingTrendlColor = Serialize.StringToBrush(value); }
        }

        /// <summary>
        /// NinjaScriptProperty makes this colour one of the indicator's parameters, alongside
        /// PriceLineStyle.
        /// </summary>
        [XmlIgnore()]
        [Display(ResourceType = typeof(Custom.Resource), Name = "Super Trend Crossover Color", GroupName = "Crossover", Order = 1)]
        [NinjaScriptProperty]
        public Brush CrossoverColor
        {
            get
            {
                return pCrossoverColor;
            }
            set
            {
                pCrossoverColor = value;
            }
        }
        [Browsable(false)]
        public string pCrossoverColorSerialize
        {
            get
            {
                return Gui.Serialize.BrushToString(pCrossoverColor);
            }
            set
            {
                pCrossoverColor = Gui.Serialize.StringToBrush(value);
            }
        }

        [Display(ResourceType = typeof(Custom.Resource), Name = "Crossover Line Width", GroupName = "Crossover", Order = 2)]
        public int CrossoverLineWidth
        {
            get
            {
                return nCrossoverLineWidth;
            }
            set
            {
                // Values below 1 are raised to 1.
                nCrossoverLineWidth = Math.Max(1, value);
            }
        }

        [XmlIgnore()]
        [Display(ResourceType = typeof(Custom.Resource), Name = "Uptrend Candle Color", GroupName = "Candle Reversal", Order = 1)]
        [Browsable(false)]
        public Brush UptrendCandleColor
        {
            get { return pUptrendCandleColor; }
            set { pUptrendCandleColor = value; }
        }

        [Browsable(false)]
        public string pUptrendCandleColorSerialize
        {
            get { return Serialize.BrushToString(pUptrendCandleColor); }
            set { pUptrendCandleColor = Serialize.StringToBrush(value); }
        }

        [XmlIgnore()]
        [Display(ResourceType = typeof(Custom.Resource), Name = "Downtrend Candle Color", GroupName = "Candle Reversal", Order = 2)]
        [Browsable(false)]
        public Brush DowntrendCandleColor
        {
            get { return pDowntrendCandleColor; }
            set { pDowntrendCandleColor = value; }
        }

        [Browsable(false)]
        public string pDowntrendCandleColorSerialize
        {
            get { return Serialize.BrushToString(pDowntrendCandleColor); }
            set { pDowntrendCandleColor = Serialize.StringToBrush(value); }
        }

        [Display(ResourceType = typeof(Custom.Resource), Name = "Show Candle Reversal", GroupName = "Candle Reversal", Order = 0)]
        [Browsable(false)]
        public bool ShowCandleReversal
        {
            get
            {
                return bShowCandleReversal;
            }
            set
            {
                bShowCandleReversal = value;
            }
        }

        /// <summary>
        /// Chooses the start price for the range label: the crossing bar's opposite extreme when
        /// true, or the previous crossover price when false.
        /// </summary>
        [Display(ResourceType = typeof(Custom.Resource), Name = "Use Start Price", GroupName = "Price Line", Order = 0)]
        public bool UseStartPrice
        {
            get
            {
                return bUseStartPrice;
            }
            set
            {
                bUseStartPrice = value;
            }
        }

        [XmlIgnore()]
        [Display(ResourceType = typeof(Custom.Resource), Name = "Price Line Up Color", GroupName = "Price Line", Order = 1)]
        public Brush PriceLineUpColor
        {
            get { return pPriceLineUpColor; }
            set { pPriceLineUpColor = value; }
        }

        [Browsable(false)]
        public string pPriceLineUpColorSerialize
        {
            get { return Serialize.BrushToString(pPriceLineUpColor); }
            set { pPriceLineUpColor = Serialize.StringToBrush(value); }
        }

        [Display(ResourceType = typeof(Custom.Resource), Name = "Price Line Down Color", GroupName = "Price Line", Order = 2)]
        [XmlIgnore()]
        public Brush PriceLineDownColor
        {
            get { return pPriceLineDownColor; }
            set { pPriceLineDownColor = value; }
        }

        [Browsable(false)]
        public string pPriceLineDownColorSerialize
        {
            get { return Serialize.BrushToString(pPriceLineDownColor); }
            set { pPriceLineDownColor = Serialize.StringToBrush(value); }
        }

        [Display(ResourceType = typeof(Custom.Resource), Name = "Price Line Width", GroupName = "Price Line", Order = 3)]
        public int PriceLineWidth
        {
            get
            {
                return nPriceLineWidth;
            }
            set
            {
                // Negative widths are raised to 0.
                nPriceLineWidth = Math.Max(0, value);
            }
        }

        [NinjaScriptProperty]
        [Display(ResourceType = typeof(Custom.Resource), Name = "Price Line Style", GroupName = "Price Line", Order = 4)]
        public DashStyleHelper PriceLineStyle
        {
            get
            {
                return ePriceLineStyle;
            }
            set
            {
                ePriceLineStyle = value;
            }
        }
        /// <summary>
        /// Applied to the TrendLine plot in State.Configure.
        /// </summary>
        [Display(Name = "Price Line Plot Style", Description = "", GroupName = "Price Line", Order = 5)]
        public PlotStyle PriceLinePlotStyle
        {
            get { return ePriceLinePlotStyle; }
            set { ePriceLinePlotStyle = value; }
        }

        [Display(ResourceType = typeof(Custom.Resource), Name = "Show Price Line Differential", GroupName = "Price Line Differential", Order = 0)]
        public bool DisplayText
        {
            get
            {
                return bDisplayText;
            }
            set
            {
                bDisplayText = value;
            }
        }

        /// <summary>
        /// Despite its name, it is used as a pixel offset for the range label, added above for up
        /// crossings and below for down crossings.
        /// </summary>
        [Display(ResourceType = typeof(Custom.Resource), Name = "Tick Offset", GroupName = "Price Line Differential", Order = 1)]
        public int TickOffset
        {
            get
            {
                return nTickOffset;
            }
            set
            {
                nTickOffset = Math.Max(0, value);
            }
        }

        /// <summary>
        /// Controls only the live profit text; the meter values are computed either way.
        /// </summary>
        [Display(ResourceType = typeof(Custom.Resource), Name = "Show Live Stats", GroupName = "Price Line Differential", Order = 2)]
        public bool DisplayLiveText
        {
            get
            {
                return bDisplayLiveText;
            }
            set
            {
                bDisplayLiveText = value;
            }
        }

        /// <summary>
        /// Wave file paths played on up and down crossings.
        /// </summary>
        [Display(Name = "Crossover Up Sound", Order = 3, GroupName = "Crossover")]
        [PropertyEditor("NinjaTrader.Gui.Tools.FilePathPicker", Filter = "Wav Files (*.wav)|*.wav")]
        public string CrossoverUpFile { get; set; }
        [Display(Name = "Crossover Down Sound", Order = 4, GroupName = "Crossover")]
        [PropertyEditor("NinjaTrader.Gui.Tools.FilePathPicker", Filter = "Wav Files (*.wav)|*.wav")]
        public string CrossoverDownFile { get; set; }

        /// <summary>
        /// Turns the EMA(120) TrendLine plot on or off.
        /// </summary>
        [Display(ResourceType = typeof(Custom.Resource), Name = "Display Trend Line", GroupName = "Trend", Order = 2)]
        public bool DisplayTrendLine
        {
            get
            {
                return bDisplayTrendLine;
            }
            set
            {
                bDisplayTrendLine = value;
            }
        }

        #endregion

        #region Plot Properties

        /// <summary>
        /// Values[0], Values[1] and Values[2] follow the order of the AddPlot calls in SetDefaults.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]// Needed to not break template save on certain chart types
        public Series<double> MajorTrend
        {
            get { return Values[0]; }
        }

        [Browsable(false)]
        [XmlIgnore]// Needed to not break template save on certain chart types
        public Series<double> CrossOverPrice
        {
            get { return Values[1]; }
        }

        [Browsable(false)]
        [XmlIgnore]// Needed to not break template save on certain chart types
        public Series<double> TrendLine
        {
            get { return Values[2]; }
        }

        #endregion
    }
}
