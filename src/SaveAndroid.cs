using Android.Content;
using GarriNix.Interfaces;
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;

[assembly: Dependency(typeof(GarriNix.SaveAndroid))]
namespace GarriNix
{
    /// <summary>
    /// Android's ISave: reads the logo shipped with the app, writes an exported file to the
    /// documents folder and hands it to a viewer.
    /// </summary>
    public class SaveAndroid : ISave
    {
        public byte[] GetFileFromDrawable()
        {
            return HomeVM.GetBytesFromImage(Path.Combine(AppContext.BaseDirectory, "logo.png"));
        }

        public async Task Save(string fileName, string contentType, MemoryStream stream)
        {
            string caminho = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), fileName);
            await File.WriteAllBytesAsync(caminho, stream.ToArray());

            Intent intent = new Intent(Intent.ActionView);
            intent.SetDataAndType(Android.Net.Uri.Parse("file://" + caminho), contentType);
            Android.App.Application.Context.StartActivity(intent);
        }
    }
}
