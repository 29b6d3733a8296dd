/*
 * Code-behind for a dialog deriving from Controles.ContentDialog, with its layout in compiled
 * XAML.
 */
using GarriNix.Interfaces;
using GarriNix.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarriNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Informacao : Controles.ContentDialog
    {
        public Informacao()
        {
            // Builds the XAML-declared elements; without this call the dialog has no content.
            InitializeComponent();
        }
    }
}
