// The host's part of the mod loader: it finds the plugins in the mod DLLs beside it and adds each
// one to a single manager GameObject, so that its Awake runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        List<BaseUnityPlugin> plugins = LoadPlugins(AppContext.BaseDirectory);
        Console.WriteLine($"{plugins.Count} plugins loaded: {string.Join(", ", plugins.Select(plugin => plugin.Info.Metadata.Name))}");
    }

    public static List<BaseUnityPlugin> LoadPlugins(string folder)
    {
        var plugins = new List<BaseUnityPlugin>();
        var manager = new GameObject("BepInEx_Manager");
        foreach (string dll in Directory.GetFiles(folder, "*.dll").OrderBy(path => path))
        {
            Assembly assembly = Assembly.LoadFrom(dll);
            if (!assembly.GetReferencedAssemblies().Any(reference => reference.Name == typeof(BaseUnityPlugin).Assembly.GetName().Name))
                continue;
            foreach (Type type in assembly.GetTypes().Where(type => type.IsSubclassOf(typeof(BaseUnityPlugin)) && type.IsDefined(typeof(BepInPlugin))))
                plugins.Add((BaseUnityPlugin)manager.AddComponent(type));
        }
        return plugins;
    }
}
