// Stand-in for Unity's UnityEngine.Resources and its assets (Texture, Texture2D, Sprite, TextAsset): loads placeholder files from the folder Resources next to the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Video;

namespace UnityEngine
{
    /// <summary>
    /// Assets found by path under Resources (without extension); null when no file has that name.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        private static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string directory = Path.GetDirectoryName(Path.Combine(Root, path));
            string file = Directory.Exists(directory)
                ? Directory.EnumerateFiles(directory).OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
                : null;
            return file == null ? null : Asset(file, systemTypeInstance);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string directory = Path.Combine(Root, path);
            return !Directory.Exists(directory)
                ? new T[0]
                : Directory.EnumerateFiles(directory, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal).Select(f => (T)Asset(f, typeof(T))).ToArray();
        }

        private static Object Asset(string file, Type type)
        {
            // Unlike Unity, which gives null or leaves out assets that are not of the requested
            // type, this stub makes any file loaded as a concrete type an instance of that type,
            // whatever the file holds. LoadAll<T> likewise returns one T for every file.
            if (type.IsAbstract || type == typeof(Object) || type == typeof(Texture))
            {
                switch (Path.GetExtension(file).ToLowerInvariant())
                {
                    case ".wav":
                    case ".mp3":
                    case ".ogg":
                        type = typeof(AudioClip);
                        break;
                    case ".mp4":
                    case ".webm":
                    case ".mov":
                        type = typeof(VideoClip);
                        break;
                    case ".png":
                    case ".jpg":
                    case ".jpeg":
                        type = typeof(Texture2D);
                        break;
                    default:
                        type = typeof(TextAsset);
                        break;
                }
            }
            string key = file + "|" + type.FullName;
            if (!loaded.TryGetValue(key, out Object asset) || !asset)
            {
                // A Texture2D made here keeps width and height at 0, unlike Unity, where a loaded
                // image reports its real size.
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = Path.GetFileNameWithoutExtension(file);
                if (asset is TextAsset text)
                {
                    text.text = File.ReadAllText(file);
                }
                loaded[key] = asset;
            }
            return asset;
        }
    }

    /// <summary>
    /// An image asset.
    /// </summary>
    public class Texture : Object
    {
        public int width { get; internal set; }

        public int height { get; internal set; }
    }

    /// <summary>
    /// A 2D image asset.
    /// </summary>
    public class Texture2D : Texture
    {
        public Texture2D()
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>
    /// An image used by UI Images.
    /// </summary>
    public class Sprite : Object
    {
    }

    /// <summary>
    /// A text file asset.
    /// </summary>
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }
}
