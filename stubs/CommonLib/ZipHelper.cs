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

        /// <summary>Extracts the entry fileName of the archive into targetDir, replacing a file there.</summary>
        public static void UnZipSingleFile(string zipFile, string targetDir, string fileName)
        {
            using (ZipArchive zip = System.IO.Compression.ZipFile.OpenRead(zipFile))
            {
                ZipArchiveEntry entry = zip.GetEntry(fileName);
                if (entry == null)
                    throw new FileNotFoundException(fileName + " is not in " + zipFile);
                entry.ExtractToFile(Path.Combine(targetDir, fileName), true);
            }
        }
    }
}
