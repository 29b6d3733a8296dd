using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GarriNix.Services
{
    /// <summary>
    /// Pushes the page that a key stands for on the app's NavigationPage, and pops it.
    /// </summary>
    public class NavigationService
    {
        readonly Dictionary<string, Type> _paginas = new Dictionary<string, Type>
        {
            { "PAGEAta", typeof(Ata) }
        };

        public Task GoTo(string key, bool animated)
        {
            return Application.Current.MainPage.Navigation.PushAsync((Page)Activator.CreateInstance(_paginas[key]), animated);
        }

        public Task GoBack()
        {
            return Application.Current.MainPage.Navigation.PopAsync();
        }
    }
}
