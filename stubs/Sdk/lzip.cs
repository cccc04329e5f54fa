// Stand-in for the lzip zip plugin (global lzip class): extraction handed on to System.IO.Compression.
using System;
using System.IO;
using System.IO.Compression;

public static class lzip
{
    // extracts every entry under outPath (overwriting), counting extracted files in progress; 1 on success, negative on failure
    public static int decompress_File(string zipArchive, string outPath, ref int progress)
    {
        ZipArchive archive;
        try
        {
            archive = ZipFile.OpenRead(zipArchive);
        }
        catch (Exception)
        {
            return -1;
        }
        using (archive)
        {
            string root = Path.GetFullPath(outPath);
            foreach (ZipArchiveEntry entry in archive.Entries)
            {
                string target = Path.GetFullPath(Path.Combine(root, entry.FullName));
                if (!target.StartsWith(root, StringComparison.Ordinal)) return -2;
                try
                {
                    if (entry.FullName.EndsWith("/")) { Directory.CreateDirectory(target); continue; }
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                }
                catch (Exception)
                {
                    return -3;
                }
                progress++;
            }
        }
        return 1;
    }
}
