/*
 * Saves settings as indented JSON after creating the target folder, and loads them back, returning
 * a new T when the file is absent. Save turns IOException failures into false; Load has no catch,
 * so read or parse errors reach the caller.
 */
using System.IO;
using Newtonsoft.Json;

namespace Torlafen.FileSystem
{
    public static class JsonSettingsFileHelper
    {
        public static bool Save<T>(string path, T settings)
        {
            try
            {
                MyDirectory.EnsureDirectoryExists(Path.GetDirectoryName(path));
                File.WriteAllText(path, JsonConvert.SerializeObject(settings, Formatting.Indented));
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        public static T Load<T>(string path) where T : new() =>
            File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) : new T();
    }
}
