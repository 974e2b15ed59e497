// The host's part: starts the plugin as Unity would, then hovers over one barrel.
using FermenterTimer;
using System;
using System.Reflection;

FermenterTimerPlugin plugin = new();
plugin.GetType().GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(plugin, null);
PrivateArea.PlayerHasAccess = args[3] == "yes";
Fermenter fermenter = new()
{
    m_elapsed = double.Parse(args[0]),
    m_fermentationDuration = float.Parse(args[1]),
    m_nview = new ZNetView { Zdo = new ZDO { Content = int.Parse(args[2]) } }
};
Console.WriteLine(fermenter.GetHoverText());
