/*
 * Fades this view in or out whenever its two-way bindable Aparecimento flag changes, so a view
 * model can show or hide a dialog by binding a bool. Aparecer, the property-changed callback,
 * passes the control to Aparecendo, which reads the already-updated flag and runs a 250 ms linear
 * fade.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using System.Threading.Tasks;

namespace GarriNix.Controles
{
    public class ContentDialog : ContentView
    {
        public static readonly BindableProperty AparecimentoProperty =
            BindableProperty.Create(
                propertyName: "Aparecimento",
                returnType: typeof(bool),
                declaringType: typeof(ContentDialog),
                defaultBindingMode: BindingMode.TwoWay,
                defaultValue: false,
                validateValue: null,
                propertyChanged: Aparecer);

        public bool Aparecimento
        {
            get { return (bool)GetValue(AparecimentoProperty); }
            set { SetValue(AparecimentoProperty, value); }
        }

        public static async void Aparecer(BindableObject bindable, object oldvalue, object newvalue)
        {
            ContentDialog content = (ContentDialog)bindable;
            await content.Aparecendo(content);
        }
        private async Task Aparecendo(ContentDialog controle)
        {
            if (Aparecimento)
            {
                // The view is made visible before fading to 1 and hidden only after fading to 0,
                // so both fades can be seen.
                controle.IsVisible = true;
                await controle.FadeTo(1, 250, Easing.Linear);
            }
            else
            {
                await controle.FadeTo(0, 250, Easing.Linear);
                controle.IsVisible = false;
            }
        }

        public ContentDialog()
        {

        }
    }
}
