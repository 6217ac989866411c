// Stand-in for the Windows Runtime's Windows.Storage.Streams, which exists only on Windows: a
// random-access stream over a FileStream, and a DataReader that loads and reads its bytes.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Windows.Storage.Streams
{
    public interface IInputStream : IDisposable
    {
    }

    public interface IRandomAccessStream : IInputStream
    {
        ulong Size { get; }
        IInputStream GetInputStreamAt(ulong position);
    }

    internal sealed class FileRandomAccessStream : IRandomAccessStream
    {
        internal readonly Stream Stream;

        internal FileRandomAccessStream(Stream stream)
        {
            Stream = stream;
        }

        public ulong Size => (ulong)Stream.Length;

        public IInputStream GetInputStreamAt(ulong position)
        {
            Stream.Position = (long)position;
            return this;
        }

        public void Dispose() => Stream.Dispose();
    }

    public sealed class DataReader : IDisposable
    {
        private readonly Stream _stream;
        // Bytes loaded and not read yet.
        private byte[] _loaded = Array.Empty<byte>();

        public DataReader(IInputStream inputStream)
        {
            _stream = ((FileRandomAccessStream)inputStream).Stream;
        }

        /// <summary>Loads up to count bytes; gives how many it loaded.</summary>
        public async Task<uint> LoadAsync(uint count)
        {
            var bytes = new byte[count];
            int read = await _stream.ReadAtLeastAsync(bytes, bytes.Length, throwOnEndOfStream: false);
            _loaded = _loaded.Concat(bytes.Take(read)).ToArray();
            return (uint)read;
        }

        /// <summary>Fills value from the loaded bytes; throws when fewer are loaded.</summary>
        public void ReadBytes(byte[] value)
        {
            if (value.Length > _loaded.Length) throw new InvalidOperationException("Fewer bytes are loaded than asked for.");
            Array.Copy(_loaded, value, value.Length);
            _loaded = _loaded[value.Length..];
        }

        /// <summary>Closes the stream it reads, as the Windows Runtime's DataReader does.</summary>
        public void Dispose() => _stream.Dispose();
    }
}
