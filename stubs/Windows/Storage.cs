// Stand-in for the Windows Runtime's Windows.Storage, which exists only on Windows: a file on disk,
// opened through a FileStream.
using System.IO;
using System.Threading.Tasks;
using Windows.Storage.Streams;

namespace Windows.Storage
{
    public enum FileAccessMode { Read }

    public sealed class StorageFile
    {
        private readonly string _path;

        private StorageFile(string path)
        {
            _path = path;
        }

        /// <summary>How callers get a file; throws FileNotFoundException when there is none.</summary>
        public static Task<StorageFile> GetFileFromPathAsync(string path)
        {
            if (!File.Exists(path)) throw new FileNotFoundException("The file was not found.", path);
            return Task.FromResult(new StorageFile(Path.GetFullPath(path)));
        }

        public Task<IRandomAccessStream> OpenAsync(FileAccessMode accessMode)
        {
            return Task.FromResult<IRandomAccessStream>(new FileRandomAccessStream(new FileStream(_path, FileMode.Open, FileAccess.Read)));
        }
    }
}
