// Stand-in for Xamarin.Essentials: the served package throws off a phone. Preferences and secure
// storage keep their values in JSON files (folder ESELF_DATA, else ~/.eself), so a restart of the
// app still knows them; the launcher prints what would open; the display is a phone's.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    internal sealed class FileStore
    {
        private readonly string _path;
        private Dictionary<string, string> _values;

        public FileStore(string name)
        {
            var folder = Environment.GetEnvironmentVariable("ESELF_DATA");
            if (string.IsNullOrEmpty(folder))
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".eself");
            _path = Path.Combine(folder, name);
        }

        private Dictionary<string, string> Values =>
            _values ??= File.Exists(_path)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(_path))
                : new Dictionary<string, string>();

        public string Get(string key)
        {
            lock (this)
                return Values.TryGetValue(key, out var value) ? value : null;
        }

        public void Set(string key, string value)
        {
            lock (this)
            {
                if (value == null)
                    Values.Remove(key);
                else
                    Values[key] = value;
                Save();
            }
        }

        public void Clear()
        {
            lock (this)
            {
                Values.Clear();
                Save();
            }
        }

        private void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllText(_path, JsonSerializer.Serialize(Values));
        }
    }

    public static class Preferences
    {
        private static readonly FileStore Store = new FileStore("preferences.json");

        public static bool Get(string key, bool defaultValue) => Store.Get(key) is string value ? bool.Parse(value) : defaultValue;
        public static int Get(string key, int defaultValue) => Store.Get(key) is string value ? int.Parse(value) : defaultValue;
        public static string Get(string key, string defaultValue) => Store.Get(key) ?? defaultValue;
        public static void Set(string key, bool value) => Store.Set(key, value.ToString());
        public static void Set(string key, int value) => Store.Set(key, value.ToString());
        public static void Set(string key, string value) => Store.Set(key, value);
        public static void Remove(string key) => Store.Set(key, null);
        public static void Clear() => Store.Clear();
    }

    public static class SecureStorage
    {
        /// <summary>
        /// Secure values are kept as plain JSON text in a file next to the preferences, unlike
        /// Xamarin.Essentials, which encrypts them with the platform's key store.
        /// </summary>
        private static readonly FileStore Store = new FileStore("securestorage.json");

        public static Task<string> GetAsync(string key) => Task.FromResult(Store.Get(key));

        public static Task SetAsync(string key, string value)
        {
            // A null value removes the key here, whereas Xamarin.Essentials throws
            // ArgumentNullException for a null value.
            Store.Set(key, value);
            return Task.CompletedTask;
        }

        public static void RemoveAll() => Store.Clear();
    }

    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            Console.WriteLine("OPEN " + uri);
            return Task.CompletedTask;
        }
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; }
        public double Height { get; }
    }

    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo { get; } = new DisplayInfo(1080, 2280);
    }
}
