/*
 * A Xamarin.Forms View whose only member is a bindable ad unit ID string, empty by default and
 * two-way by default, which bindings can set from a view model.
 */
using Xamarin.Forms;

namespace GarriNix.Controles
{
    public class AdMobView : View
    {
        public string AdUnitId
        {
            get { return (string)GetValue(AdUnitIdProperty); }
            set { SetValue(AdUnitIdProperty, value); }
        }

        public static readonly BindableProperty AdUnitIdProperty =
            BindableProperty.Create(
                propertyName: "AdUnitId",
                returnType: typeof(string),
                declaringType: typeof(AdMobView),
                defaultValue: string.Empty,
                defaultBindingMode: BindingMode.TwoWay);
    }
}
