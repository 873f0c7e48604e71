// Stand-in for Microcharts: the chart models the app fills. Nothing is drawn here; a chart is
// its entries, which the text screen writes out.
using System.Collections.Generic;
using SkiaSharp;

namespace Microcharts
{
    public enum Orientation { Horizontal, Vertical }

    public class ChartEntry
    {
        public ChartEntry(float value) { Value = value; }
        public float Value { get; }
        public string Label { get; set; }
        public string ValueLabel { get; set; }
        public SKColor Color { get; set; }
    }

    public abstract class Chart
    {
        public IEnumerable<ChartEntry> Entries { get; set; } = new List<ChartEntry>();
        public float Margin { get; set; }
        public float LabelTextSize { get; set; }
    }

    public class BarChart : Chart
    {
        public Orientation LabelOrientation { get; set; }
    }
}
