// Stand-in for NinjaTrader 8, the host program that loads these indicators; not its code. It holds
// only the members that src/ and example/ call, written from those callers.
using System;
using System.Collections.Generic;
using NinjaTrader.NinjaScript.Indicators;

namespace NinjaTrader.NinjaScript
{
    public enum State { SetDefaults, Configure, Terminated }

    public enum Calculate { OnBarClose, OnEachTick }

    public enum PlotStyle { Bar, Dot, Line }

    [AttributeUsage(AttributeTargets.Property)]
    public class NinjaScriptPropertyAttribute : Attribute { }

    /// <summary>A value per bar, read by bars ago.</summary>
    public interface ISeries<T>
    {
        T this[int barsAgo] { get; }
    }

    /// <summary>
    /// A value per bar of its owner, read and set by bars ago from the owner's CurrentBar. A bar
    /// that was never set reads as the default value.
    /// </summary>
    public class Series<T> : ISeries<T>
    {
        private readonly Indicator owner;
        private readonly List<T> values;

        public Series(Indicator owner) : this(owner, new List<T>()) { }

        internal Series(Indicator owner, List<T> values)
        {
            this.owner = owner;
            this.values = values;
        }

        public T this[int barsAgo]
        {
            get
            {
                int bar = owner.CurrentBar - barsAgo;
                return bar < values.Count ? values[bar] : default(T);
            }
            set
            {
                int bar = owner.CurrentBar - barsAgo;
                while (values.Count <= bar) values.Add(default(T));
                values[bar] = value;
            }
        }
    }
}
