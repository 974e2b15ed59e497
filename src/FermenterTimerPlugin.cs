/*
 * Adds a countdown to a fermenter's hover text showing how long until its contents finish. On
 * startup the plugin moves a config file saved under another identifier, binds a ShowSeconds
 * option and applies a Harmony postfix to the fermenter's hover-text method. The postfix reads
 * private fermenter state through cached reflection accessors and passes the remaining time to
 * Format, whose output depends on that option.
 */
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using System;
using System.IO;
using UnityEngine;

namespace FermenterTimer
{
    [BepInPlugin(Guid, "FermenterTimer", Version)]
    public sealed class FermenterTimerPlugin : BaseUnityPlugin
    {
        public const string Guid = "Wanderer.FermenterTimer";
        private const string OldGuid = "local.fermentertimer";
        public const string Version = "1.1.2";
        private static ConfigEntry<bool> _showSeconds;
        private static readonly AccessTools.FieldRef<Fermenter, ZNetView> NView =
            AccessTools.FieldRefAccess<Fermenter, ZNetView>("m_nview");
        private static readonly Func<Fermenter, double> FermentationTime =
            AccessTools.MethodDelegate<Func<Fermenter, double>>(AccessTools.Method(typeof(Fermenter), "GetFermentationTime"));
        private void Awake()
        {
            string oldPath = Path.Combine(Paths.ConfigPath, OldGuid + ".cfg");
            // The move happens only when no config exists under the current path, so an existing
            // file is never overwritten.
            if (File.Exists(oldPath) && !File.Exists(Config.ConfigFilePath))
            {
                // Reload makes Config read the moved file before Bind runs, so its saved values
                // are kept; a failed move is ignored and defaults apply.
                try { File.Move(oldPath, Config.ConfigFilePath); Config.Reload(); }
                catch (IOException) { }
            }
            _showSeconds = Config.Bind("General", "ShowSeconds", true, "Show seconds in the remaining time.");
            new Harmony(Guid).PatchAll(typeof(FermenterTimerPlugin));
        }
        [HarmonyPatch(typeof(Fermenter), "GetHoverText"), HarmonyPostfix]
        private static void GetHoverText(Fermenter __instance, ref string __result)
        {
            ZNetView view = NView(__instance);
            // Nothing is added when the view is missing or invalid, the stored content value is 0,
            // or private-area access is denied.
            if (view == null || !view.IsValid() || view.GetZDO().GetInt(ZDOVars.s_content, 0) == 0 ||
                !PrivateArea.CheckAccess(__instance.transform.position, 0f, false, false)) return;
            double elapsed = FermentationTime(__instance);
            // A negative elapsed time or a finished fermentation leaves the text unchanged.
            if (elapsed < 0 || elapsed >= __instance.m_fermentationDuration) return;
            // Rounding up means 59.2 seconds left shows as 60 seconds, that is "1m 00s".
            TimeSpan rem = TimeSpan.FromSeconds(Math.Ceiling(__instance.m_fermentationDuration - elapsed));
            __result = __result + "\n<color=orange>Ready in " + Format(rem) + "</color>";
        }
        private static string Format(TimeSpan t)
        {
            if (t.TotalHours >= 1)
                return string.Format("{0}h {1:00}m", (int)t.TotalHours, t.Minutes);
            if (!_showSeconds.Value)
                return string.Format("{0}m", Math.Max(1, (int)Math.Ceiling(t.TotalMinutes)));
            return string.Format("{0}m {1:00}s", t.Minutes, t.Seconds);
        }
    }
}
