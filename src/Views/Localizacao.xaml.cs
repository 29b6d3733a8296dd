/*
 * Code-behind for a XAML-defined dialog deriving from Controles.ContentDialog that only loads its
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarriNix.Views
{
    /// <summary>
    /// Classes de localizaçao do usuario
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Localizacao : Controles.ContentDialog
    {

        #region 📦 Construtor

        public Localizacao()
        {
            // Builds the XAML-declared content; without this call the dialog shows nothing.
            InitializeComponent();
        }

        #endregion

    }
}
