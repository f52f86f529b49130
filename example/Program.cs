// The host's part of a run: builds the main-menu scene, runs frames, then clicks each button named
// on the command line and prints what the screen shows.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Engine.Reset();
        string permission = new Uri(Path.Combine(AppContext.BaseDirectory, "CBPermission.json")).AbsoluteUri;
        MenuScene scene = MenuScene.Build(permission);
        Engine.Run(0.1f);
        Show(scene, "start");
        foreach (string button in args)
        {
            scene.menu.BtnClick(button);
            Engine.Frame();
            Show(scene, button);
        }
    }

    static void Show(MenuScene scene, string step)
    {
        Console.WriteLine("[" + step + "]");
        Console.WriteLine("  coins: " + scene.menu.moneyText.text);
        Console.WriteLine("  active panels: " + string.Join(", ", scene.panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
        Console.WriteLine("  quality level: " + QualitySettings.GetQualityLevel());
        Console.WriteLine("  scene asked for: " + (Engine.LoadedScene ?? "none"));
    }
}
