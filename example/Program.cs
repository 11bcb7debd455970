// The start: does the engine's part for the game's first scene. It builds what that scene holds (an object with
// setUp, an object with PluginInit), steps frames until the game has loaded MainMenu, and prints what came back.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static int Main()
    {
        Engine.Reset("Start");
        Engine.Build(() =>
        {
            new GameObject("setUp").AddComponent<setUp>();
            new GameObject("PluginInit").AddComponent<PluginInit>();
        });

        for (int frame = 0; frame < 600 && SceneManager.GetActiveScene().name != "MainMenu"; frame++) Engine.Step();

        Console.WriteLine();
        Console.WriteLine("Graphic platform: " + SRDebug.Instance.GetSystemInfo("Custom", "Graphic Platform"));
        Console.WriteLine("Full version: " + SRDebug.Instance.GetSystemInfo("Custom", "Is Full Version") + ", trial: " + TrialManager.IsTrial());
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>()) Console.WriteLine("Object: " + go.name);
        Console.WriteLine("Unity Ads initialised: " + SRDebug.Instance.GetSystemInfo("Ads", "Unity Ads Init"));
        Console.WriteLine("Active scene: " + SceneManager.GetActiveScene().name);
        return SceneManager.GetActiveScene().name == "MainMenu" ? 0 : 1;
    }
}
