/*
 * Reads a whole file into memory through IFileService, registered with the Xamarin.Forms
 * DependencyService.
 */
using CyviMex.Sample.Interface;
using System.IO;
[assembly: Xamarin.Forms.Dependency(typeof(CyviMex.Droid.Services.FileService))]
namespace CyviMex.Droid.Services
{
    public class FileService : IFileService
    {
        public byte[] GetByte(string fileFullPath)
        {
            return File.ReadAllBytes(fileFullPath);
        }
    }
}
