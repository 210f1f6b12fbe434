/*
 * Returns the bytes of the file at a full path.
 */
namespace CyviMex.Sample.Interface
{
    public interface IFileService
    {
        byte[] GetByte(string fileFullPath);
    }
}
