// Stand-in for the game server: the config documents of data/ (config.json and config_<locale>.json),
// gzip-compressed once at start, with the MD5 the client sends back as configHash / configI18nHash.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
    public class ConfigDocs
    {
        public class Doc
        {
            public byte[] Gzip;
            public string Md5;
        }

        public readonly string Dir;
        public readonly LitJson.JsonData Main;
        public readonly Doc MainDoc;
        private readonly Dictionary<string, Doc> i18n = new Dictionary<string, Doc>();

        public ConfigDocs(string dir)
        {
            Dir = dir;
            string json = File.ReadAllText(Path.Combine(dir, "config.json"));
            Main = LitJson.JsonMapper.ToObject(json);
            MainDoc = Pack(json);
        }

        /// <summary>The i18n document of a locale; a locale without its own file gets the English one.</summary>
        public Doc I18n(string locale)
        {
            lock (i18n)
            {
                Doc doc;
                if (!i18n.TryGetValue(locale ?? "", out doc))
                {
                    string path = Path.Combine(Dir, "config_" + locale + ".json");
                    doc = Pack(File.ReadAllText(File.Exists(path) ? path : Path.Combine(Dir, "config_en.json")));
                    i18n[locale ?? ""] = doc;
                }
                return doc;
            }
        }

        static Doc Pack(string json)
        {
            MemoryStream ms = new MemoryStream();
            using (GZipStream gz = new GZipStream(ms, CompressionLevel.Optimal, true))
            {
                byte[] raw = Encoding.UTF8.GetBytes(json);
                gz.Write(raw, 0, raw.Length);
            }
            byte[] bytes = ms.ToArray();
            return new Doc { Gzip = bytes, Md5 = Convert.ToHexString(MD5.HashData(bytes)).ToLowerInvariant() };
        }

        /// <summary>GAME_CONFIG_DIR, else the first folder up from the program that holds data/ next to src/.</summary>
        public static string FindDir()
        {
            string env = Environment.GetEnvironmentVariable("GAME_CONFIG_DIR");
            if (!string.IsNullOrEmpty(env))
            {
                return env;
            }
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            {
                if (Directory.Exists(Path.Combine(d.FullName, "data")) && Directory.Exists(Path.Combine(d.FullName, "src")))
                {
                    return Path.Combine(d.FullName, "data");
                }
            }
            throw new DirectoryNotFoundException("data/ not found; set GAME_CONFIG_DIR");
        }
    }
}
