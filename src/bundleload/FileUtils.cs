using System;
using System.IO;

namespace bundleload
{
    /// <summary>
    /// File helpers for the download and unzip threads; missing files and folders are not errors.
    /// </summary>
    public static class FileUtils
    {
        /// <summary>
        /// Copies every file under from into to, keeping sub folders and overwriting; false if any
        /// copy failed.
        /// </summary>
        public static bool CopyDirectory(string from, string to)
        {
            try
            {
                Directory.CreateDirectory(to);
                foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
                {
                    Directory.CreateDirectory(Path.Combine(to, dir.Substring(from.Length).TrimStart('/', '\\')));
                }
                foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                {
                    File.Copy(file, Path.Combine(to, file.Substring(from.Length).TrimStart('/', '\\')), true);
                }
                return true;
            }
            catch (Exception e)
            {
                LogUtils.E(e);
                return false;
            }
        }

        public static void DeleteFolder(string path)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }

        public static void DeleteFile(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
    }
}
