// Stand-in for Syncfusion's circular gauge: it draws nothing.
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Syncfusion.SfGauge.XForms;

public class SfCircularGauge : View
{
    static bool _noticeShown;

    public SfCircularGauge()
    {
        if (!_noticeShown) Console.WriteLine("Syncfusion: no valid licence key is registered for the gauge.");
        _noticeShown = true;
    }

    public List<Scale> Scales { get; } = new List<Scale>();

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        foreach (var scale in Scales)
        {
            SetInheritedBindingContext(scale, BindingContext);
            foreach (var pointer in scale.Pointers) SetInheritedBindingContext(pointer, BindingContext);
        }
    }
}

public class Scale : BindableObject
{
    public static readonly BindableProperty EndValueProperty = BindableProperty.Create(nameof(EndValue), typeof(double), typeof(Scale), 100.0);
    public double EndValue { get => (double)GetValue(EndValueProperty); set => SetValue(EndValueProperty, value); }
    /// <summary>
    /// Plain properties, so only EndValue and a pointer's Value can take bindings, while Syncfusion
    /// makes these bindable too.
    /// </summary>
    public double StartValue { get; set; }
    public double RimThickness { get; set; }
    public double RadiusFactor { get; set; }
    public double LabelOffset { get; set; }
    public Color RimColor { get; set; }
    public TickSettings MajorTickSettings { get; set; }
    public TickSettings MinorTickSettings { get; set; }
    public List<RangePointer> Pointers { get; } = new List<RangePointer>();
}

public class TickSettings
{
    public double StartOffset { get; set; }
    public double EndOffset { get; set; }
}

public class RangePointer : BindableObject
{
    public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(double), typeof(RangePointer), 0.0);
    public double Value { get => (double)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
    public Color Color { get; set; }
    public double Thickness { get; set; }
    public double Offset { get; set; }
}
