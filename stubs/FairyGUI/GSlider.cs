// Stand-in for FairyGUI.GSlider (FairyGUI UI library): value/max; onChanged fires on a (simulated) drag,
// not when the code sets the value.
namespace FairyGUI
{
    public class GSlider : GComponent
    {
        double _value, _max = 100;
        EventListener _onChanged;

        public double value { get { return _value; } set { _value = value; } }
        public double max { get { return _max; } set { _max = value; } }
        public EventListener onChanged { get { return _onChanged ?? (_onChanged = new EventListener(this)); } }
    }
}
