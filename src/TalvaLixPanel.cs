/*
 * Plots one oscillator in its own panel: the 10-period EMA minus the 50-period EMA, scaled by a
 * fixed factor, around a zero line. Each primary-series bar goes through OnBarUpdate. There it may
 * recolor price candles by where the open and close sit in the bar's range. It marks each sign
 * change of the oscillator with vertical lines, a time label, an optional sound and a trend
 * background. GetAngle turns the change from the previous value into an angle, which picks one of
 * six plot colors. Fields carry the crossing state from bar to bar, and each brush property has a
 * string twin so the brush can be saved.
 */
#region Using declarations
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Custom;
using NinjaTrader.Data;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using NinjaTrader.Gui.Tools;
using NinjaTrader.NinjaScript.DrawingTools;
#endregion

namespace NinjaTrader.NinjaScript.Indicators.OBVIVAN
{
	[CategoryOrder("Template", -1)]
	public class TalvaLixPanel : Indicator
	{
		int nLastCurrentBarLocation = 1;

		/// <summary>
		/// Suffix for drawing tags. It rises after each line so every crossing's drawings get their
		/// own tags and stay on the chart.
		/// </summary>
		private int							nCrossCount = 0;
		/// <summary>
		/// Direction of the last crossing seen. It starts false, so the first bar with a positive
		/// oscillator counts as an up crossing even without an earlier negative value.
		/// </summary>
		private bool						bSuperTrendCrossedUp = false;
		/// <summary>
		/// Current and previous EMA(20) values; a falling EMA(20) marks a downtrend for candle
		/// recoloring.
		/// </summary>
		private double						dEMA20 = 0;
		private double						dEMA20Old = 0;
		private double						dSuperTrendCrossoverPrice = 0;
		private bool						bSuperTrendCrossoverPriceActivated = false;
		private double						dStartPrice = 0;
		private double						dHighLowPrice = 0;
		/// <summary>
		/// Set by each crossing and held until the next one, so every bar in between gets the same
		/// background.
		/// </summary>
		private bool						bIsDowntrend = false;
		private double						dMomentumPrice = 0;
		/// <summary>
		/// Latch for strong moves: set by the first angle above 20 and cleared by the first angle
		/// below -20.
		/// </summary>
		private bool						bStrongUp = false;

		/// <summary>
		/// Font for the crossing-time labels drawn in the panel.
		/// </summary>
		SimpleFont fTextFont		= new SimpleFont("Arial", 16) { Size = 16, Bold = true };

		/// <summary>
		/// Percent opacity for the trend background; 10 becomes a brush opacity of 0.1.
		/// </summary>
		int									nBackGroundOpacity = 10;
		private System.Windows.Media.Brush	pUptrendBackgroundColor = System.Windows.Media.Brushes.Green;
		private System.Windows.Media.Brush	pDowntrendBackgroundColor = System.Windows.Media.Brushes.Red;
		private bool						bShowTrendBackground			= false;

		private bool						bShowBackGroundColor = true;
		private System.Windows.Media.Brush	pMajorTrendReversalColor = System.Windows.Media.Brushes.Indigo;
		private int							nHistogramOpacity				= 15;

		private System.Windows.Media.Brush	pFallingTrendColor = System.Windows.Media.Brushes.Red;
		private System.Windows.Media.Brush	pRisingTrendlColor = System.Windows.Media.Brushes.Green;

		private System.Windows.Media.Brush	pMidTrendColor = System.Windows.Media.Brushes.Yellow;
		private System.Windows.Media.Brush	pFallingDownTrendColor = System.Windows.Media.Brushes.Pink;
		private System.Windows.Media.Brush	pRisingDownTrendlColor = System.Windows.Media.Brushes.Olive;
		private System.Windows.Media.Brush	pMidDownTrendColor = System.Windows.Media.Brushes.Orange;

		private System.Windows.Media.Brush   pCrossoverColor          = System.Windows.Media.Brushes.Tan;
		private int							 nCrossoverLineWidth				= 1;
		private bool						bShowCandleReversal = false;
		private System.Windows.Media.Brush	pUptrendCandleColor = System.Windows.Media.Brushes.Lavender;
		private System.Windows.Media.Brush	pDowntrendCandleColor = System.Windows.Media.Brushes.Blue;

		private bool						bUseStartPrice				 = true;
		private System.Windows.Media.Brush   pPriceLineUpColor          = System.Windows.Media.Brushes.Lavender;
		private System.Windows.Media.Brush   pPriceLineDownColor          = System.Windows.Media.Brushes.Blue;
		private int						 nPriceLineWidth				= 1;
		private DashStyleHelper				ePriceLineStyle = DashStyleHelper.Solid;
		private NinjaTrader.NinjaScript.PlotStyle	ePriceLinePlotStyle = NinjaTrader.NinjaScript.PlotStyle.Line;

		private bool						bDisplayText = false;

		private bool						bDisplayTimeCrossover = true;
		private System.Windows.Media.Brush	pTimeLineDownColor = System.Windows.Media.Brushes.PeachPuff;
		private System.Windows.Media.Brush	pTimeLineUpColor = System.Windows.Media.Brushes.Honeydew;
		private int							 nTimeLineWidth					= 1;
		private DashStyleHelper				eTimeLineStyle = DashStyleHelper.Dot;

		private System.Windows.Media.Brush	pUptrendMomentumColor = System.Windows.Media.Brushes.Green;
		private System.Windows.Media.Brush	pDowntrendMomentumColor = System.Windows.Media.Brushes.Red;

		private bool						bPlaySound = false;

		#region OnStateChange()
		/// <summary>
		/// SetDefaults fills in defaults, the plot and the zero line. Configure then runs once
		/// settings are applied.
		/// </summary>
		protected override void OnStateChange()
		{
			if (State == NinjaTrader.NinjaScript.State.SetDefaults)
			{
				Description									= @"Enter the description for your new custom Indicator here.";
				Name										= "TalvaLixPanel";
				// OnBarUpdate runs once per completed bar, so crossings, colors and backgrounds
				// are decided on closed-bar values.
				Calculate									= Calculate.OnBarClose;
				IsOverlay									= false;
				DisplayInDataBox							= true;
				DrawOnPricePanel							= false;
				PaintPriceMarkers							= false;
				ScaleJustification							= NinjaTrader.Gui.Chart.ScaleJustification.Right;
				//Disable this property if your indicator requires custom values that cumulate with each new market data event. 
				//See Help Guide for additional information.
				IsSuspendedWhileInactive					= true;
				// Plot index 0, read and written through the MajorTrend property. Per-bar colors
				// come from PlotBrushes, so this stroke shows only where no angle band applies.
				AddPlot(new Stroke(System.Windows.Media.Brushes.LimeGreen, DashStyleHelper.Solid, 3), PlotStyle.Line, "MajorTrend");
				// Zero line that the crossing checks measure the oscillator against.
				AddLine(new Stroke(System.Windows.Media.Brushes.Gold, DashStyleHelper.Solid, 2), 0, "MiddleLine");
				ArePlotsConfigurable					= false;
				AreLinesConfigurable					= true;
				IsAutoScale								= true;

				string	 strApp	 =	"ABC123SingleIndicator";
			string	 strName =	"ExampleVendor";
			string	 strEmail =	"register@vendor.example";
			string	 strURL   =	"https://vendor.example";

			VendorLicense(strName, strApp, strURL, strEmail, null);	



				// Default sound paths under the platform's install folder. They are set in
				// SetDefaults, so paths the user saves later replace them.
				CrossoverUpFile			 = NinjaTrader.Core.Globals.InstallDir + @"\sounds\ABC123Tradersounds\SuperTrendBuyOpportunity.wav";
				CrossoverDownFile		 = NinjaTrader.Core.Globals.InstallDir + @"\sounds\ABC123Tradersounds\SuperTrendSellOpportunity.wav";


			}
			else if (State == NinjaTrader.NinjaScript.State.Configure)
			{
				Name		= "";
			}
		}
		#endregion

		#region OnBarUpdate()
		/// <summary>
		/// Runs two passes for the primary series. Candle recoloring waits for a few bars of
		/// history. The oscillator, crossing, color and region pass runs on every bar.
		/// </summary>
		protected override void OnBarUpdate()
		{
			// EMA(20)[1] needs an earlier bar. BarsInProgress 0 keeps this work on the chart's own
			// series.
			if (CurrentBar > 2 && BarsInProgress == 0)
			{
				dEMA20						= EMA(20)[0];
				dEMA20Old					= EMA(20)[1];

				#region Candle calculations

				// If High equals Low, dRange is zero and every ratio below is 0/0 = NaN. Any
				// comparison with NaN is false, so such a bar is never recolored.
				double dRange		= High[0] - Low[0];

				// Each ratio gives a price's height above the low as a share of the range. With
				// Low 100, High 110, Open 106 and Close 108, the ratios are 0.6 and 0.8.
				double dOpenRatio	= (Open[0] - Low[0]) / dRange;
				double dCloseRatio	= (Close[0] - Low[0]) / dRange;

				// Distance below the high as a share of the range. With High 110, Low 100, Open
				// 104 and Close 102, the ratios are 0.6 and 0.8.
				double dOpenWickRatio	= (High[0] - Open[0]) / dRange;
				double dCloseWickRatio	= (High[0] - Close[0]) / dRange;
				// Threshold for both tests: a price must sit at least 45% of the range away from
				// the relevant end of the bar.
				double dRatio		= 45.0 / 100.0;

				// Slope reads ten bars back, so it waits until they exist.
				if (CurrentBar >= 10)
				{
					Slope(EMA(200), 10, 0);
					Slope(EMA(200), 10, 1);

					Slope(EMA(50), 10, 0);
					Slope(EMA(50), 10, 1);

					Slope(EMA(20), 10, 0);
					Slope(EMA(20), 10, 1);
				}


				#endregion;



				#region Candle reversal

				if (bShowCandleReversal)
				{
					// In a downtrend, a bar whose open and close both sit at least 45% of the
					// range above the low gets the uptrend candle color. The 106/108 bar with a
					// 100 to 110 range qualifies.
					if (dEMA20 < dEMA20Old)	// Downtrend
					{
						if (dOpenRatio >= dRatio && dCloseRatio >= dRatio)
						{
							DrawOnPricePanel	= true;
							BarBrushes[0]		= pUptrendCandleColor;
							CandleOutlineBrushes[0] = pUptrendCandleColor;
							DrawOnPricePanel	= false;
						}
					}
					else	// Uptrend
					{
						// In an uptrend or flat EMA(20), a bar whose open and close both sit at
						// least 45% below the high gets the downtrend candle color. The 104/102
						// bar with a 100 to 110 range qualifies.
						if (dOpenWickRatio >= dRatio && dCloseWickRatio >= dRatio)
						{
							DrawOnPricePanel	= true;
							BarBrushes[0]		= pDowntrendCandleColor;
							CandleOutlineBrushes[0] = pDowntrendCandleColor;
							DrawOnPricePanel	= false;
						}
						}
				}
				#endregion
			}


			if (BarsInProgress == 0)
			{
				double	dEMA10			= EMA(10)[0];
				double	dEMA50			= EMA(50)[0];
				double	dDiffEMA		= 0;
				// A positive multiplier, so MajorTrend always has the sign of EMA10 minus EMA50.
				// For example, EMA10 4012.5 and EMA50 4010 give 2.5 × 6.9012 ≈ 17.25.
				double	dDiffEMAConst	= 6.901217861975643;

				dDiffEMA										= dEMA10 - dEMA50;
				dDiffEMA										= dDiffEMA * dDiffEMAConst;
				MajorTrend[0]									= dDiffEMA;


				#region Super trend indicator crossover

				// Check if crossover up condition matched
				if (false == bSuperTrendCrossedUp && 0 < MajorTrend[0])
				{
					// Flipping the flag makes this block run once per crossing. The down check
					// below needs a negative value before the up check can fire again. A value of
					// exactly zero triggers neither.
					bSuperTrendCrossedUp = true;

					// Draw cross line
					Draw.VerticalLine(this, "Cross" + nCrossCount.ToString(), Time[0], pCrossoverColor, DashStyleHelper.Solid, nCrossoverLineWidth);
					nCrossCount++;

					// Draw cross chart line
					DrawOnPricePanel = true;
					// Same line, drawn on the price panel because DrawOnPricePanel is true at this
					// point.
					Draw.VerticalLine(this, "Cross" + nCrossCount.ToString(), Time[0], pCrossoverColor, DashStyleHelper.Solid, nCrossoverLineWidth);
					nCrossCount++;
					DrawOnPricePanel = false;

					// Draw time line
					if (bDisplayTimeCrossover)
					{
						// Placed seven calendar days after the crossing bar. The text shows the
						// crossing bar's time as H:mm, for example 14:05, at value 0 in the
						// indicator panel.
						Draw.VerticalLine(this, "CrossLine" + nCrossCount.ToString(), Time[0].AddDays(7), pTimeLineUpColor, eTimeLineStyle, nTimeLineWidth);
						Draw.Text(this, "CrossTime" + nCrossCount.ToString(), false, String.Format("{0:H:mm}", Time[0]), Time[0].AddDays(7), 0, 0, pTimeLineUpColor, fTextFont, System.Windows.TextAlignment.Center, System.Windows.Media.Brushes.Transparent, System.Windows.Media.Brushes.Transparent, 0);

						DrawOnPricePanel = true;
						Draw.VerticalLine(this, "CrossLineChart" + nCrossCount.ToString(), Time[0].AddDays(7), pTimeLineUpColor, eTimeLineStyle, nTimeLineWidth);
						DrawOnPricePanel = false;
					}

					// The PlaySound property hides the inherited method of the same name, so the
					// call must go through base.
					if (bPlaySound)
						base.PlaySound(CrossoverUpFile);

					dStartPrice					= High[0];
					dHighLowPrice				= Low[0];

					// After an up-crossing bIsDowntrend is false. That selects the uptrend
					// background below. A down-crossing sets it true, which selects the downtrend
					// background.
					bIsDowntrend					 = false;
				}

				// Check if crossover down condition matched
				if (true == bSuperTrendCrossedUp && 0 > MajorTrend[0])
				{
					// Mirror of the up crossing: same tag scheme and line color, with the down
					// time-line color and the down sound.
					bSuperTrendCrossedUp = false;

					// Draw cross line
					Draw.VerticalLine(this, "Cross" + nCrossCount.ToString(), Time[0], pCrossoverColor, DashStyleHelper.Solid, nCrossoverLineWidth);
					nCrossCount++;

					// Draw cross chart line
					DrawOnPricePanel = true;
					Draw.VerticalLine(this, "Cross" + nCrossCount.ToString(), Time[0], pCrossoverColor, DashStyleHelper.Solid, nCrossoverLineWidth);
					nCrossCount++;
					DrawOnPricePanel = false;

					// Draw time line
					if (bDisplayTimeCrossover)
					{
						DrawOnPricePanel = false;
						Draw.VerticalLine(this, "CrossLine" + nCrossCount.ToString(), Time[0].AddDays(7), pTimeLineDownColor, eTimeLineStyle, nTimeLineWidth);
						Draw.Text(this, "CrossTime" + nCrossCount.ToString(), false, String.Format("{0:H:mm}", Time[0]), Time[0].AddDays(7), 0, 0, pTimeLineDownColor, fTextFont, System.Windows.TextAlignment.Center, System.Windows.Media.Brushes.Transparent, System.Windows.Media.Brushes.Transparent, 0);

						DrawOnPricePanel = true;
						Draw.VerticalLine(this, "CrossLineChart" + nCrossCount.ToString(), Time[0].AddDays(7), pTimeLineDownColor, eTimeLineStyle, nTimeLineWidth);
						DrawOnPricePanel = false;
					}

					if (bPlaySound)
						base.PlaySound(CrossoverDownFile);

					// Picks the downtrend background for this bar and every bar until the next up
					// crossing.
					bIsDowntrend = true;
				}



				// Repaints the background on every bar, not just at crossings, so it keeps
				// covering each new bar of the current trend.
				if (!bIsDowntrend)
				{
					if (bShowTrendBackground)
					{
						// The standard Brushes are frozen and can't take a new opacity. The code
						// assigns the chosen brush, clones it, sets the opacity and freezes the
						// clone so rendering can use it.
						BackBrushAll = pUptrendBackgroundColor;
						System.Windows.Media.Brush brush = BackBrushAll.Clone();
						brush.Opacity = nBackGroundOpacity / 100d;
						brush.Freeze();
						BackBrushAll = brush;
					}
				}
				else if (bIsDowntrend)
				{
					if (bShowTrendBackground)
					{
						BackBrushAll = pDowntrendBackgroundColor;
						System.Windows.Media.Brush brush = BackBrushAll.Clone();
						brush.Opacity = nBackGroundOpacity / 100d;
						brush.Freeze();
						BackBrushAll = brush;
					}
				}
				#endregion


				#region Main Indicator Color Change

				// Angle of the oscillator's change from the previous bar, in degrees.
				double dAngle;
				if (CurrentBar > 11)
				{
					// dDiffEMA is the value just stored in MajorTrend[0]. For example, a change of
					// 0.5 with a 0.25 tick is 2 ticks, and atan2(2, 10) ≈ 11.3°.
					dAngle = GetAngle(dDiffEMA, MajorTrend[1], TickSize);
					// The checks are not exclusive and each later match overwrites the color, so
					// the highest band reached wins. At 11.3° the first two match and the
					// mid-trend color stays; at 25° the strong color wins. At exactly 0°, no
					// branch runs.
					if (dAngle > 0)
					{
						// Weak Up trend
						PlotBrushes[0][0] = pFallingTrendColor;
					}
					if (dAngle > 10)
					{
						// Up trend
						PlotBrushes[0][0] = pMidTrendColor;
					}
					if (dAngle > 20)
					{
						// Strong up trend
						PlotBrushes[0][0] = pRisingTrendlColor;
						// Only the latch changes here; it records the first strong up move since
						// the last strong down move.
						if (!bStrongUp)
						{
							DrawOnPricePanel = true;
							bStrongUp = true;
							DrawOnPricePanel = false;
						}
					}
					if (dAngle < 0)
					{
						// Weak Down trend
						PlotBrushes[0][0] = pFallingDownTrendColor;
					}
					if (dAngle < -10)
					{
						// Down trend
						PlotBrushes[0][0] = pMidDownTrendColor;
					}
					// A strong fall needs an angle below -20°, which is a drop of more than about
					// 3.64 ticks, since tan(20°) × 10 ≈ 3.64.
					if (dAngle < -20)
					{
						// Strong Down trend
						PlotBrushes[0][0] = pRisingDownTrendlColor;
						if (bStrongUp)
						{
							DrawOnPricePanel = true;
							bStrongUp = false;
							DrawOnPricePanel = false;
						}
					}
				}
				#endregion


				#region Background Color Change

				// The fixed tag "Histogram" means each call replaces the previous region. It spans
				// from the first bar, CurrentBar bars ago, to the current bar and fills between
				// MajorTrend and zero.
				if (CurrentBar > 2 && bShowBackGroundColor)
				{
					Draw.Region(this, "Histogram",
					0, CurrentBar,
					MajorTrend,	0, pMajorTrendReversalColor,
					nHistogramOpacity, 0);
				}
				#endregion
			}
		}
		#endregion;

		#region Additional functions & properties
		/// <summary>
		/// Treats the change in ticks as the rise over a fixed run of 10 and converts atan2 to
		/// degrees. Because the run is positive, the result stays between -90 and 90.
		/// </summary>
		private static double GetAngle(double dY0, double dY1, double dTickSize)
		{
			int	 iLookBackBars								 = 10;

			double dYAxis								= (dY0 - dY1) / dTickSize;

			return Math.Atan2(dYAxis, iLookBackBars) * (180.0 / Math.PI);
		}
		#endregion

		#region Properties


		#region Trend Background Properties

		[Display(ResourceType = typeof(Custom.Resource), Name = "Show Trend Background", GroupName = "Trend Background", Order = 1)]
		public bool ShowTrendBackground
		{
			get { return bShowTrendBackground; }
			set { bShowTrendBackground = value;}
		}

		[Display(ResourceType = typeof(Custom.Resource), Name = "Opacity (0-100)", GroupName = "Trend Background", Order = 2)]
		public int BackGroundOpacity
		{
			get { return nBackGroundOpacity; }
			// Negative input becomes 0; the value is divided by 100 when the background brush is
			// built.
			set { nBackGroundOpacity = Math.Max(0, value); }
		}

		/// <summary>
		/// WPF brushes are left out of XML saving. The hidden string twin below stores and restores
		/// the brush through Serialize.
		/// </summary>
		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Uptrend Background Color", GroupName = "Trend Background", Order = 3)]
		public System.Windows.Media.Brush UptrendBackgroundColor
		{
			get { return pUptrendBackgroundColor; }
			set { pUptrendBackgroundColor = value;}
		}
		
		/// <summary>
		/// Hidden from the property grid. It turns the brush into a string and back so the
		/// workspace can persist it.
		/// </summary>
		[Browsable(false)]
		public string pUptrendBackgroundColorSerialize
		{
			get { return Serialize.BrushToString(pUptrendBackgroundColor); }
			set { pUptrendBackgroundColor = Serialize.StringToBrush(value); }
		}
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Downtrend Background Color", GroupName = "Trend Background", Order = 4)]
		[XmlIgnore]
		public System.Windows.Media.Brush DowntrendBackgroundColor
		{
			get { return pDowntrendBackgroundColor; }
			set { pDowntrendBackgroundColor = value;}
		}

		[Browsable(false)]
		public string pDowntrendBackgroundColorSerialize
		{
			get { return Serialize.BrushToString(pDowntrendBackgroundColor); }
			set { pDowntrendBackgroundColor = Serialize.StringToBrush(value); }
		}

		#endregion
		
		#region Main Trend Region Properties
		/// <summary>
		/// Turns the region that Draw.Region fills between the oscillator and zero on or off.
		/// </summary>
		[Display(ResourceType = typeof(Custom.Resource), Name = "Show Region Background Color", GroupName = "Major Trend", Order = 1)]
		public bool ShowBackGroundColor
		{
			get { return bShowBackGroundColor; }
			set { bShowBackGroundColor = value;}
		}
		
		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Histogram Background Color", GroupName = "Major Trend", Order = 3)]
		public System.Windows.Media.Brush MajorTrendReversalColor
		{
			get { return pMajorTrendReversalColor;	}
			set { pMajorTrendReversalColor = value;	}
		}
		
		[Browsable(false)]
		public string MajorTrendReversalColorSerialize
		{
			get { return Serialize.BrushToString(pMajorTrendReversalColor);	}
			set { pMajorTrendReversalColor = Serialize.StringToBrush(value); }
		}
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Histogram Opacity (0-100)", GroupName = "Major Trend", Order = 4)]
		public int HistogramOpacity
		{
			get { return nHistogramOpacity;	}
			// Negative input becomes 0; the value is passed straight to Draw.Region as the area
			// opacity.
			set { nHistogramOpacity = Math.Max(0, value); }
		}
		#endregion Main Trend Region Properties


		#region Main Trend color

		/// <summary>
		/// Applied when the angle is above 0° and at most 10°.
		/// </summary>
		[Display(ResourceType = typeof(Custom.Resource), Name = "Weak Up Trend Color", GroupName = "Trend", Order = 1)]
		[XmlIgnore]
		public System.Windows.Media.Brush FallingTrendColor
		{
			get { return pFallingTrendColor; }
			set { pFallingTrendColor	= value; }
		}

		[Browsable(false)]
		public string FallingTrendColorSerialize
		{
			get { return Serialize.BrushToString(pFallingTrendColor); }
			set { pFallingTrendColor = Serialize.StringToBrush(value); }
		}

		/// <summary>
		/// Applied when the angle is above 20°.
		/// </summary>
		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Strong  up Trend Color", GroupName = "Trend", Order = 3)]
		public System.Windows.Media.Brush RisingTrendlColor
		{
			get { return pRisingTrendlColor; }
			set { pRisingTrendlColor	= value; }
		}

		/// <summary>
		/// Applied when the angle is above 10° and at most 20°.
		/// </summary>
		[Display(ResourceType = typeof(Custom.Resource), Name = "Intermediate up Trend Color", GroupName = "Trend", Order = 2)]
		[XmlIgnore]
		public System.Windows.Media.Brush MidTrendColor
		{
			get { return pMidTrendColor; }
			set { pMidTrendColor	= value; }
		}

		[Browsable(false)]
		public string pMidTrendColorSerialize
		{
			get { return Serialize.BrushToString(pMidTrendColor); }
			set { pMidTrendColor = Serialize.StringToBrush(value); }
		}

		/// <summary>
		/// Applied when the angle is below 0° and at least -10°.
		/// </summary>
		[Display(ResourceType = typeof(Custom.Resource), Name = "Weak Down Trend Color", GroupName = "Trend", Order = 4)]
		[XmlIgnore]
		public System.Windows.Media.Brush FallingDownTrendColor
		{
			get { return pFallingDownTrendColor; }
			set { pFallingDownTrendColor	= value; }
		}

		[Browsable(false)]
		public string pFallingDownTrendColorSerialize
		{
			get { return Serialize.BrushToString(pFallingDownTrendColor); }
			set { pFallingDownTrendColor = Serialize.StringToBrush(value); }
		}

		/// <summary>
		/// Applied when the angle is below -20°.
		/// </summary>
		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Strong  Down Trend Color", GroupName = "Trend", Order = 6)]
		public System.Windows.Media.Brush RisingDownTrendlColor
		{
			get { return pRisingDownTrendlColor; }
			set { pRisingDownTrendlColor	= value; }
		}

		[Browsable(false)]
		public string pRisingDownTrendlColorSerialize
		{
			get { return Serialize.BrushToString(pRisingDownTrendlColor); }
			set { pRisingDownTrendlColor = Serialize.StringToBrush(value); }
		}

		/// <summary>
		/// Applied when the angle is below -10° and at least -20°.
		/// </summary>
		[Display(ResourceType = typeof(Custom.Resource), Name = "Intermediate Down Trend Color", GroupName = "Trend", Order = 5)]
		[XmlIgnore]
		public System.Windows.Media.Brush MidDownTrendColor
		{
			get { return pMidDownTrendColor; }
			set { pMidDownTrendColor	= value; }
		}

		[Browsable(false)]
		public string pMidDownTrendColorSerialize
		{
			get { return Serialize.BrushToString(pMidDownTrendColor); }
			set { pMidDownTrendColor = Serialize.StringToBrush(value); }
		}

		[Browsable(false)]
		public string RisingTrendlColorSerialize
		{
			get { return Serialize.BrushToString(pRisingTrendlColor); }
			set { pRisingTrendlColor = Serialize.StringToBrush(value); }
		}

		#endregion


		#region Crossover properties
		
		/// <summary>
		/// NinjaScriptProperty makes this color one of the indicator's parameters, in addition to
		/// its grid entry.
		/// </summary>
		[NinjaScriptProperty]
		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Super Trend Crossover Color", GroupName = "Crossover", Order = 1)]
		public System.Windows.Media.Brush CrossoverColor
		{
			get { return pCrossoverColor; }
			set { pCrossoverColor	= value; }
		}

		[Browsable(false)]
		public string pCrossoverColorSerialize
		{
			get { return Serialize.BrushToString(pCrossoverColor); }
			set { pCrossoverColor = Serialize.StringToBrush(value); }
		}
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Crossover Line Width", GroupName = "Crossover", Order = 2)]
		public int CrossoverLineWidth
		{
			get { return nCrossoverLineWidth;	}
			// Inputs below 1 become 1. The width applies to both crossing lines of every crossing.
			set { nCrossoverLineWidth = Math.Max(1, value); }
		}


		#endregion;


		#region Candle Reversal properties
		/// <summary>
		/// Hidden from the grid, yet OnBarUpdate still uses it for candles recolored while EMA(20)
		/// is falling.
		/// </summary>
		[Display(ResourceType = typeof(Custom.Resource), Name = "Uptrend Candle Color", GroupName = "Candle Reversal", Order = 1)]
		[Browsable(false)]
		[XmlIgnore]
		public System.Windows.Media.Brush UptrendCandleColor
		{
			get { return pUptrendCandleColor; }
			set { pUptrendCandleColor	= value; }
		}

		[Browsable(false)]
		public string pUptrendCandleColorSerialize
		{
			get { return Serialize.BrushToString(pUptrendCandleColor); }
			set { pUptrendCandleColor = Serialize.StringToBrush(value); }
		}
		
		/// <summary>
		/// Hidden from the grid, yet OnBarUpdate still uses it for candles recolored while EMA(20)
		/// is not falling.
		/// </summary>
		[Display(ResourceType = typeof(Custom.Resource), Name = "Downtrend Candle Color", GroupName = "Candle Reversal", Order = 2)]
		[XmlIgnore]
		[Browsable(false)]
		public System.Windows.Media.Brush DowntrendCandleColor
		{
			get { return pDowntrendCandleColor; }
			set { pDowntrendCandleColor	= value; }
		}

		[Browsable(false)]
		public string pDowntrendCandleColorSerialize
		{
			get { return Serialize.BrushToString(pDowntrendCandleColor); }
			set { pDowntrendCandleColor = Serialize.StringToBrush(value); }
		}

		/// <summary>
		/// Hidden from the grid; when true, OnBarUpdate recolors candles that pass the 45% range
		/// tests.
		/// </summary>
		[Display(ResourceType = typeof(Custom.Resource), Name = "Show Candle Reversal", GroupName = "Candle Reversal", Order = 0)]
		[Browsable(false)]
		public bool ShowCandleReversal
		{
			get { return bShowCandleReversal; }
			set { bShowCandleReversal = value;}
		}

		#endregion

		#region Price line properties
		[Display(ResourceType = typeof(Custom.Resource), Name = "Use Start Price", GroupName = "Price Line", Order = 0)]
		[Browsable(false)]
		public bool UseStartPrice
		{
			get { return bUseStartPrice; }
			set { bUseStartPrice = value;}
		}

		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Price Line Up Color", GroupName = "Price Line", Order = 1)]
		[XmlIgnore]
		[Browsable(false)]
		public System.Windows.Media.Brush PriceLineUpColor
		{
			get { return pPriceLineUpColor; }
			set { pPriceLineUpColor	= value; }
		}

		[Browsable(false)]
		public string pPriceLineUpColorSerialize
		{
			get { return Serialize.BrushToString(pPriceLineUpColor); }
			set { pPriceLineUpColor = Serialize.StringToBrush(value); }
		}

		[Display(ResourceType = typeof(Custom.Resource), Name = "Price Line Down Color", GroupName = "Price Line", Order = 2)]
		[XmlIgnore]
		[Browsable(false)]
		public System.Windows.Media.Brush PriceLineDownColor
		{
			get { return pPriceLineDownColor; }
			set { pPriceLineDownColor	= value; }
		}

		[Browsable(false)]
		public string pPriceLineDownColorSerialize
		{
			get { return Serialize.BrushToString(pPriceLineDownColor); }
			set { pPriceLineDownColor = Serialize.StringToBrush(value); }
		}


		[Display(ResourceType = typeof(Custom.Resource), Name = "Line Width", GroupName = "Momentum", Order = 3)]
		[Browsable(false)]
		public int PriceLineWidth
		{
			get { return nPriceLineWidth;	}
			set { nPriceLineWidth = Math.Max(0, value); }
		}
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Line Style", GroupName = "Momentum", Order = 4)]
		[Browsable(false)]
		public DashStyleHelper PriceLineStyle
		{
			get { return ePriceLineStyle;	}
			set { ePriceLineStyle = value;	}
		}

		[Display(Name = "Price Line Plot Style", Description = "", GroupName = "Price Line", Order = 5)]
		[Browsable(false)]
		public NinjaTrader.NinjaScript.PlotStyle PriceLinePlotStyle
		{
			get { return ePriceLinePlotStyle; }
			set { ePriceLinePlotStyle = value; }
		}
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Show Price Line Differential", GroupName = "Price Line Differential", Order = 0)]
		[Browsable(false)]
		public bool DisplayText
		{
			get { return bDisplayText; }
			set { bDisplayText = value;}
		}
		#endregion

		#region Time Line properties

		/// <summary>
		/// Gates the dated vertical lines and the time label drawn seven days after each crossing.
		/// </summary>
		[Display(ResourceType = typeof(Custom.Resource), Name = "Show Time Crossovers", GroupName = "Time Line", Order = 0)]
		public bool DisplayTimeCrossover
		{
			get { return bDisplayTimeCrossover; }
			set { bDisplayTimeCrossover = value;}
		}

		/// <summary>
		/// Color of the time line and label drawn for a down crossing.
		/// </summary>
		[Display(ResourceType = typeof(Custom.Resource), Name = "Price Line Down Color", GroupName = "Time Line", Order = 2)]
		[XmlIgnore]
		public System.Windows.Media.Brush TimeLineDownColor
		{
			get { return pTimeLineDownColor; }
			set { pTimeLineDownColor	= value; }
		}

		[Browsable(false)]
		public string pTimeLineDownColorSerialize
		{
			get { return Serialize.BrushToString(pTimeLineDownColor); }
			set { pTimeLineDownColor = Serialize.StringToBrush(value); }
		}

		/// <summary>
		/// Color of the time line and label drawn for an up crossing.
		/// </summary>
		[Display(ResourceType = typeof(Custom.Resource), Name = "Price Line Down Color", GroupName = "Time Line", Order = 1)]
		[XmlIgnore]
		public System.Windows.Media.Brush TimeLineUpColor
		{
			get { return pTimeLineUpColor; }
			set { pTimeLineUpColor	= value; }
		}

		[Browsable(false)]
		public string pTimeLineUpColorSerialize
		{
			get { return Serialize.BrushToString(pTimeLineUpColor); }
			set { pTimeLineUpColor = Serialize.StringToBrush(value); }
		}

		[Display(ResourceType = typeof(Custom.Resource), Name = "Time Line Width", GroupName = "Time Line", Order = 3)]
		public int TimeLineWidth
		{
			get { return nTimeLineWidth;	}
			// Negative input becomes 0; the width is used for the time lines on both panels.
			set { nTimeLineWidth = Math.Max(0, value); }
		}
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Time Line Style", GroupName = "Time Line", Order = 4)]
		public DashStyleHelper TimeLineStyle
		{
			get { return eTimeLineStyle;	}
			set { eTimeLineStyle = value;	}
		}
		#endregion

		#region Momentum Line properties
		[Display(ResourceType = typeof(Custom.Resource), Name = "Uptrend Momentum Color", GroupName = "Momentum", Order = 3)]
		[XmlIgnore]
		[Browsable(false)]
		public System.Windows.Media.Brush UptrendMomentumColor
		{
			get { return pUptrendMomentumColor; }
			set { pUptrendMomentumColor	= value; }
		}

		[Browsable(false)]
		public string pUptrendMomentumColorSerialize
		{
			get { return Serialize.BrushToString(pUptrendMomentumColor); }
			set { pUptrendMomentumColor = Serialize.StringToBrush(value); }
		}
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Downtrend Momentum Color", GroupName = "Momentum", Order = 4)]
		[XmlIgnore]
		[Browsable(false)]
		public System.Windows.Media.Brush DowntrendMomentumColor
		{
			get { return pDowntrendMomentumColor; }
			set { pDowntrendMomentumColor	= value; }
		}

		[Browsable(false)]
		public string pDowntrendMomentumColorSerialize
		{
			get { return Serialize.BrushToString(pDowntrendMomentumColor); }
			set { pDowntrendMomentumColor = Serialize.StringToBrush(value); }
		}
		#endregion

		#region Sound related properties
		
		
		/// <summary>
		/// Gates both crossing sounds; the line drawings are made either way.
		/// </summary>
		[Display(ResourceType = typeof(Custom.Resource), Name = "Play Sound", GroupName = "Crossover", Order = 0)]
		public bool PlaySound
		{
			get { return bPlaySound; }
			set { bPlaySound = value;}
		}

		/// <summary>
		/// The picker limits the choice to .wav files; the path goes to base.PlaySound on each up
		/// crossing.
		/// </summary>
		[Gui.PropertyEditor("NinjaTrader.Gui.Tools.FilePathPicker", Filter="Wav Files (*.wav)|*.wav")]
		[Display(Name = "Crossover Up Sound", Order = 3, GroupName = "Crossover")]
		public string CrossoverUpFile
		{ get; set; }
		
		[Display(Name = "Crossover Down Sound", Order = 4, GroupName = "Crossover")]
		[Gui.PropertyEditor("NinjaTrader.Gui.Tools.FilePathPicker", Filter="Wav Files (*.wav)|*.wav")]
		public string CrossoverDownFile
		{ get; set; }
		#endregion

		#region Plots
		/// <summary>
		/// The only plot, backed by Values[0]. OnBarUpdate writes it and reads its previous value
		/// for the angle.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public Series<double> MajorTrend
		{
			get { return Values[0]; }
		}
		#endregion
		#endregion
	}
}
