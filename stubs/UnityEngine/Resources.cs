// Stand-in for the Unity engine's Resources and its assets: TextAsset, AudioClip and Texture read from the files under Resources/
// beside the program, and a view (prefab) built by the static Build() of the project's class named after its path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
    }

    public class Texture : Object
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public static class Resources
    {
        static Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        public static T Load<T>(string _path) where T : Object
        {
            string key = typeof(T).Name + ":" + _path;
            if (!s_loaded.TryGetValue(key, out Object asset))
            {
                asset = LoadAsset(typeof(T), _path);
                s_loaded[key] = asset;
            }
            return asset as T;
        }

        static Object LoadAsset(Type _type, string _path)
        {
            string name = Path.GetFileName(_path);
            if (_type == typeof(GameObject))
            {
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    MethodInfo build = a.GetType(_path.Replace('/', '.'))?.GetMethod("Build", BindingFlags.Static | BindingFlags.Public);
                    if (build != null)
                        return Engine.BuildAsset(build);
                }
                return null;
            }
            string file = Find(_path, _type == typeof(TextAsset) ? new[] { ".txt", ".bytes" } : _type == typeof(AudioClip) ? new[] { ".wav" } : new[] { ".png", ".jpg" });
            if (file == null)
                return null;
            if (_type == typeof(TextAsset))
                return new TextAsset { name = name, text = File.ReadAllText(file) };
            if (_type == typeof(AudioClip))
            {
                // A PCM wave file: its byte rate at offset 28, its data size at 40.
                byte[] wav = File.ReadAllBytes(file);
                return new AudioClip { name = name, length = (float)BitConverter.ToInt32(wav, 40) / BitConverter.ToInt32(wav, 28) };
            }
            return new Texture { name = name };
        }

        static string Find(string _path, string[] _extensions)
        {
            foreach (string ext in _extensions)
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", _path + ext);
                if (File.Exists(file))
                    return file;
            }
            return null;
        }
    }
}
