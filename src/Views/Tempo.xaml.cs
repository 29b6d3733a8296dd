/*
 * Code-behind for a compiled XAML dialog deriving from Controles.ContentDialog; it only loads its
 * markup.
 */
using System.Runtime.CompilerServices;
using GarriNix.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarriNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Tempo : Controles.ContentDialog
    {      
        public Tempo()
        {
            // Builds the controls declared in the paired XAML file.
            InitializeComponent();
            
        }

    }
}
