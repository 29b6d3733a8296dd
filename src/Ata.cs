/*
 * Page that hides its navigation bar and asks for confirmation before a back press discards
 * unsaved changes.
 */
using System;
using GarriNix.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Multilingual;
using System.Runtime.CompilerServices;

namespace GarriNix
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Ata : ContentPage
	{
        #region | Construtor |
        public Ata ()
		{
			InitializeComponent ();
            NavigationPage.SetHasNavigationBar(this, false);
        }
        protected override bool OnBackButtonPressed()
        {
            // The dialog runs on the main thread so this override can return at once.
            Device.BeginInvokeOnMainThread(async () =>
            {
                var service = DependencyService.Get<IDialogService>();
                await service.ShowMessage("Este procedimento cancelará as alterações feitas na Ata. Deseja prosseguir?", "Aviso", "OK", "Cancelar", async (l) =>
               {
                   // Only confirming navigates back; cancelling keeps the page open.
                   if (l)
                   {
                       await App.Navigation.GoBack();
                   }
               });
            });

            // True suppresses the default back navigation.
            return true;
        }
        #endregion
    }
}
