using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GarriNix.Services
{
    /// <summary>
    /// Asks the question in an alert of the current page and hands the answer to the callback.
    /// </summary>
    public class DialogService : IDialogService
    {
        public async Task ShowMessage(string message, string title, string confirm, string cancel, Action<bool> callback)
        {
            bool resposta = await Application.Current.MainPage.DisplayAlert(title, message, confirm, cancel);
            callback?.Invoke(resposta);
        }
    }
}
