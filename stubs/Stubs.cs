// Plain stand-ins for Unity, BepInEx and the game: only the members that the plugin calls.
using BepInEx.Configuration;
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
    public struct Vector3
    {
    }
    public class Transform
    {
        public Vector3 position;
    }
    public class MonoBehaviour
    {
        public Transform transform { get; } = new();
    }
}

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string guid, string name, string version) => GUID = guid;
        public string GUID { get; }
    }
    public static class Paths
    {
        public static string ConfigPath => Path.GetFullPath("BepInEx/config");
    }
    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected BaseUnityPlugin()
        {
            Config = new ConfigFile(Path.Combine(Paths.ConfigPath, GetType().GetCustomAttribute<BepInPlugin>().GUID + ".cfg"));
        }
        protected ConfigFile Config { get; }
    }
}

namespace BepInEx.Configuration
{
    public class ConfigEntry<T>
    {
        public T Value { get; set; }
    }
    public class ConfigFile
    {
        private string[] _lines;
        public ConfigFile(string configFilePath)
        {
            ConfigFilePath = configFilePath;
            Reload();
        }
        public string ConfigFilePath { get; }
        public void Reload() => _lines = File.Exists(ConfigFilePath) ? File.ReadAllLines(ConfigFilePath) : [];
        // Section headers and comments hold no "=", so only "Key = Value" lines match.
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            // Section and description are ignored here, so the first line with a matching key in
            // any section sets the value, unlike BepInEx, which binds a section and key pair.
            foreach (string line in _lines)
            {
                string[] parts = line.Split('=', 2);
                if (parts.Length == 2 && parts[0].Trim() == key) return new() { Value = (T)Convert.ChangeType(parts[1].Trim(), typeof(T)) };
            }
            return new() { Value = defaultValue };
        }
    }
}

namespace HarmonyLib
{
    // BepInEx's Harmony has PatchAll(Type); Lib.Harmony does not.
    public static class HarmonyExtensions
    {
        public static void PatchAll(this Harmony harmony, Type type) => harmony.CreateClassProcessor(type).Patch();
    }
}

public static class ZDOVars
{
    public static readonly int s_content = 1;
}
public class ZDO
{
    public int Content;
    public int GetInt(int hash, int defaultValue) => hash == ZDOVars.s_content ? Content : defaultValue;
}
public class ZNetView
{
    public ZDO Zdo;
    public bool IsValid() => Zdo != null;
    public ZDO GetZDO() => Zdo;
}
public static class PrivateArea
{
    public static bool PlayerHasAccess;
    /// <summary>
    /// Every argument is ignored and the flag set by the host is returned, whereas the game checks
    /// the wards that cover the point.
    /// </summary>
    public static bool CheckAccess(Vector3 point, float radius, bool flash, bool wardCheck) => PlayerHasAccess;
}
public class Fermenter : MonoBehaviour
{
    public float m_fermentationDuration;
    public ZNetView m_nview;
    // Set by the host; the game reads the elapsed time off its clock.
    public double m_elapsed;
    private double GetFermentationTime() => m_elapsed;
    public string GetHoverText() => "Fermenter";
}
