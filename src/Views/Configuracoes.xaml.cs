/*
 * Code-behind for a ContentDialog whose XAML layout is compiled at build time.
 */
using GarriNix.Controles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarriNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Configuracoes : ContentDialog
    {
        public Configuracoes()
        {
            // Builds the XAML-declared controls before anything can use them.
            InitializeComponent();
        }
    }
}
