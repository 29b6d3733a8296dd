/*
 * Code-behind for a ContentDialog whose layout comes from compiled XAML markup.
 */
namespace GarriNix.Views
{
    using GarriNix.Controles;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SobreMim : ContentDialog
    {
        public SobreMim()
        {
            // Builds the XAML-declared controls; named elements stay unset before this call.
            InitializeComponent();
        }
    }
}
