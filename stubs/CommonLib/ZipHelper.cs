// Stand-in for the maker's CommonLib.ZipHelper, over System.IO.Compression.
using System.IO;
using System.IO.Compression;

namespace CommonLib
{
    public static class ZipHelper
    {
        /// <summary>Packs one file into a new zip archive.</summary>
        public static void ZipFile(string fileToZip, string zipFile)
        {
            using (ZipArchive zip = System.IO.Compression.ZipFile.Open(zipFile, ZipArchiveMode.Create))
            {
                zip.CreateEntryFromFile(fileToZip, Path.GetFileName(fileToZip), CompressionLevel.Optimal);
            }
        }
    }
}
