// Stand-in for NinjaTrader 8, the host program that loads these indicators; not its code. It holds
// only the members that src/ and example/ call, written from those callers.
using System;
using System.Windows;
using System.Windows.Media;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Tools;
using NinjaTrader.NinjaScript.Indicators;

namespace NinjaTrader.NinjaScript.DrawingTools
{
    public enum TextPosition { TopRight }

    /// <summary>One drawing kept on its owner: at a time or a bar, a price, and a text.</summary>
    public class DrawingTool
    {
        public string Tag { get; set; }
        public string Kind { get; set; }
        public bool IsOnPricePanel { get; set; }
        public DateTime? Time { get; set; }
        public int? Bar { get; set; }
        public double Price { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// Each call keeps one drawing on its owner under its tag: the same tag replaces the earlier
    /// drawing, a new tag adds one. It goes on the price panel when DrawOnPricePanel or IsOverlay
    /// is on, else on the indicator's panel.
    /// </summary>
    public static class Draw
    {
        public static void VerticalLine(Indicator owner, string tag, DateTime time, Brush brush, DashStyleHelper dashStyle, int width)
        {
            Keep(owner, new DrawingTool { Tag = tag, Kind = "VerticalLine", Time = time });
        }

        public static void Text(Indicator owner, string tag, bool isAutoScale, string text, int barsAgo, double y, int yPixelOffset,
            Brush textBrush, SimpleFont font, TextAlignment alignment, Brush outlineBrush, Brush areaBrush, int areaOpacity)
        {
            Keep(owner, new DrawingTool { Tag = tag, Kind = "Text", Bar = owner.CurrentBar - barsAgo, Price = y, Text = text });
        }

        public static void Text(Indicator owner, string tag, bool isAutoScale, string text, DateTime time, double y, int yPixelOffset,
            Brush textBrush, SimpleFont font, TextAlignment alignment, Brush outlineBrush, Brush areaBrush, int areaOpacity)
        {
            Keep(owner, new DrawingTool { Tag = tag, Kind = "Text", Time = time, Price = y, Text = text });
        }

        public static void TextFixed(Indicator owner, string tag, string text, TextPosition textPosition, Brush textBrush,
            SimpleFont font, Brush outlineBrush, Brush areaBrush, int areaOpacity)
        {
            Keep(owner, new DrawingTool { Tag = tag, Kind = "TextFixed", Text = text });
        }

        public static void Line(Indicator owner, string tag, bool isAutoScale, DateTime startTime, double startY, DateTime endTime,
            double endY, Brush brush, DashStyleHelper dashStyle, int width)
        {
            Keep(owner, new DrawingTool { Tag = tag, Kind = "Line", Time = startTime, Price = startY });
        }

        /// <summary>The area between the series and the price, from startBarsAgo to endBarsAgo.</summary>
        public static void Region(Indicator owner, string tag, int startBarsAgo, int endBarsAgo, ISeries<double> series, double price,
            Brush areaBrush, int areaOpacity, int displacement)
        {
            Keep(owner, new DrawingTool { Tag = tag, Kind = "Region", Bar = owner.CurrentBar - startBarsAgo, Price = price });
        }

        private static void Keep(Indicator owner, DrawingTool drawing)
        {
            drawing.IsOnPricePanel = owner.DrawOnPricePanel || owner.IsOverlay;
            int i = owner.Drawings.FindIndex(d => d.Tag == drawing.Tag);
            if (i < 0) owner.Drawings.Add(drawing);
            else owner.Drawings[i] = drawing;
        }
    }
}
