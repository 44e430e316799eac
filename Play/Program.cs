// Starts the host: dotnet run --project Play [--platform Android|IPhonePlayer] [--scene ComposerScene <wall path>...]
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the start options, starts the host and then plays one command per input line until input
/// ends or the game quits.
/// </summary>
static class Program
{
    static void Main(string[] args)
    {
        string scene = "GameplayScene";
        List<string> wallPaths = new List<string>();
        for (int i = 0; i < args.Length; i++)
        {
            // --platform and --scene each take the next argument as their value, and every other
            // argument becomes a wall path.
            if (args[i] == "--platform") Application.platform = Enum.Parse<RuntimePlatform>(args[++i]);
            else if (args[i] == "--scene") scene = args[++i];
            else wallPaths.Add(args[i]);
        }
        Host.Start(scene, wallPaths.ToArray());
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null) Host.Do(line);
    }
}
