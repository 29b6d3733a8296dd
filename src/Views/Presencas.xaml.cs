/*
 * XAML-compiled view deriving from Controles.ContentDialog, with no logic beyond loading its
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarriNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Presencas : Controles.ContentDialog
    {
        public Presencas()
        {
            // Must run first so elements declared in XAML exist.
            InitializeComponent();
        }
    }
}
