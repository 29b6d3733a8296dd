/*
 * Shows a yes/no question and passes the chosen answer to the callback.
 */
using System;
using System.Threading.Tasks;

namespace GarriNix.Services
{
    public interface IDialogService
    {
        Task ShowMessage(string message, string title, string confirm, string cancel, Action<bool> callback);
    }
}
