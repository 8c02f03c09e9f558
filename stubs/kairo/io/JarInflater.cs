// Stand-in for the framework's JarInflater (kairo.unity.io): reads the entries of a zip archive
// held in memory.
using System.IO;
using System.IO.Compression;

namespace kairo.unity.io
{
    public class JarInflater
    {
        private readonly ZipArchive zip_;

        public JarInflater(byte[] data)
        {
            zip_ = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read);
        }

        /// <summary>The entry's bytes, or null when the archive has no such entry.</summary>
        public byte[] GetData(string name)
        {
            ZipArchiveEntry entry = zip_.GetEntry(name);
            if (entry == null)
            {
                return null;
            }
            using (Stream s = entry.Open())
            {
                MemoryStream ms = new MemoryStream();
                s.CopyTo(ms);
                return ms.ToArray();
            }
        }

        public void Close()
        {
            zip_.Dispose();
        }
    }
}
