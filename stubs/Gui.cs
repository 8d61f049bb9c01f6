// Stand-in for NinjaTrader 8, the host program that loads these indicators; not its code. It holds
// only the members that src/ and example/ call, written from those callers.
using System;
using System.Windows.Media;
using NinjaTrader.NinjaScript;

namespace NinjaTrader.Gui
{
    public enum DashStyleHelper { Solid, Dot }

    public class Stroke
    {
        public Stroke(Brush brush, DashStyleHelper dashStyleHelper, int width)
        {
            Brush = brush;
            DashStyleHelper = dashStyleHelper;
            Width = width;
        }

        public Brush Brush { get; }
        public DashStyleHelper DashStyleHelper { get; }
        public int Width { get; }
    }

    public class Plot
    {
        public Plot(Stroke stroke, PlotStyle plotStyle, string name)
        {
            Brush = stroke.Brush;
            Width = stroke.Width;
            DashStyleHelper = stroke.DashStyleHelper;
            PlotStyle = plotStyle;
            Name = name;
        }

        /// <summary>The brush of every bar that PlotBrushes leaves unset.</summary>
        public Brush Brush { get; }
        public int Width { get; set; }
        public DashStyleHelper DashStyleHelper { get; set; }
        public PlotStyle PlotStyle { get; set; }
        public string Name { get; }
    }

    /// <summary>A horizontal line at a fixed value on the indicator's panel.</summary>
    public class Line
    {
        public Line(Stroke stroke, double value, string name)
        {
            Stroke = stroke;
            Value = value;
            Name = name;
        }

        public Stroke Stroke { get; }
        public double Value { get; }
        public string Name { get; }
    }

    /// <summary>The order of a property category in the indicator's dialog.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class CategoryOrderAttribute : Attribute
    {
        public CategoryOrderAttribute(string category, int order)
        {
            Category = category;
            Order = order;
        }

        public string Category { get; }
        public int Order { get; }
    }

    /// <summary>The editor that the indicator's dialog uses for a property.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyEditorAttribute : Attribute
    {
        public PropertyEditorAttribute(string editor)
        {
            Editor = editor;
        }

        public string Editor { get; }
        public string Filter { get; set; }
    }

    /// <summary>A brush to text and back, for templates and workspaces.</summary>
    public static class Serialize
    {
        public static string BrushToString(Brush brush)
        {
            return new BrushConverter().ConvertToInvariantString(brush);
        }

        public static Brush StringToBrush(string value)
        {
            return (Brush)new BrushConverter().ConvertFromInvariantString(value);
        }
    }
}

namespace NinjaTrader.Gui.Chart
{
    public enum ScaleJustification { Left, Right }
}

namespace NinjaTrader.Gui.Tools
{
    public class SimpleFont
    {
        public SimpleFont(string family, double size)
        {
            Family = family;
            Size = size;
        }

        public string Family { get; }
        public double Size { get; set; }
        public bool Bold { get; set; }
    }
}
