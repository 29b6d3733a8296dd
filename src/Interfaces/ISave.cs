using System.IO;
using System.Threading.Tasks;

namespace GarriNix.Interfaces
{
    /// <summary>
    /// The device's part of the export: the app's logo and saving a file for a viewer.
    /// </summary>
    public interface ISave
    {
        byte[] GetFileFromDrawable();
        Task Save(string fileName, string contentType, MemoryStream stream);
    }
}
