// Stand-in for the Microcharts library, which is not served here. It holds a chart's data and
// settings as the app sets them and draws nothing: drawing is the renderer's work.
using System;
using System.Collections.Generic;
using SkiaSharp;

namespace Microcharts
{
    public enum Orientation
    {
        Horizontal,
        Vertical
    }

    public class ChartEntry
    {
        public ChartEntry(float value)
        {
            Value = value;
        }

        public float Value { get; }
        public string Label { get; set; }
        public string ValueLabel { get; set; }
        public SKColor Color { get; set; }
    }

    public abstract class Chart
    {
        public IEnumerable<ChartEntry> Entries { get; set; }
        public float LabelTextSize { get; set; }
        public SKColor LabelColor { get; set; }
        public Orientation LabelOrientation { get; set; }
        public Orientation ValueLabelOrientation { get; set; }
        public bool IsAnimated { get; set; }
        public TimeSpan AnimationDuration { get; set; }
        public float AnimationProgress { get; set; }
    }

    public class BarChart : Chart
    {
    }
}
