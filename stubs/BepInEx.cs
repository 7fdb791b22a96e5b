// Stand-in for BepInEx: plugin attributes, base class, settings and log.
using System;
using System.IO;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin(string GUID, string Name, string Version) : Attribute
    {
        public string GUID = GUID, Name = Name, Version = Version;
    }

    public class BepInDependency : Attribute
    {
        public enum DependencyFlags { HardDependency }

        public BepInDependency(string guid, DependencyFlags flags) { }
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected ManualLogSource Logger { get; }
        protected ConfigFile Config { get; }

        protected BaseUnityPlugin()
        {
            var info = GetType().GetCustomAttribute<BepInPlugin>()!;
            Logger = new ManualLogSource(info.Name);
            Config = new ConfigFile(Path.Combine("BepInEx", "config", info.GUID + ".cfg"));
        }
    }
}

namespace BepInEx.Configuration
{
    public class ConfigFile(string path)
    {
        private readonly string[] lines = File.Exists(path) ? File.ReadAllLines(path) : [];

        // The value of the file's `Key = value` line for the key, else the default.
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            // The section and description are never read and nothing is saved, unlike BepInEx,
            // which matches keys within their section and writes defaults to the file.
            foreach (var line in lines)
                if (line.Split('=', 2) is [var name, var value] && name.Trim() == key)
                    return new((T)Convert.ChangeType(value.Trim(), typeof(T)));
            return new(defaultValue);
        }
    }

    public class ConfigEntry<T>(T value)
    {
        public T Value { get; set; } = value;
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource(string sourceName)
    {
        public void LogInfo(object data) => Console.WriteLine($"[Info: {sourceName}] {data}");
    }
}
