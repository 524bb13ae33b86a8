/*
 * Extracts a zip archive into a folder, throwing if an extracted file already exists.
 */
using System.IO.Compression;

namespace App.Helpers
{
    public static class ZipHelper
    {
        public static void UnzipPackages(string zipPath, string folderPath)
        {
            ZipFile.ExtractToDirectory(zipPath, folderPath);
        }
    }
}
