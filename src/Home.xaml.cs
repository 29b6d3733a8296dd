using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarriNix
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Home : ContentPage
    {
        public Home()
        {
            // The binding context is the shared HomeVM resource.
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
