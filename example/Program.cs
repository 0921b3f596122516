// The host program. It does the engine's part and no more: it registers the game's scenes, loads
// the first one and reads typed commands (see Commands) until quit, the end of input or
// Application.Quit.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    public static class Program
    {
        /// <summary>The app's package name, which the store pages the game opens are built from.</summary>
        public const string Identifier = "com.example.openworld";

        public static void Main()
        {
            Application.identifier = Identifier;
            Scenes.Register();
            SceneManager.LoadScene(0);
            EngineLoop.Run(0f);
            string line;
            while (!Application.quitRequested && (line = Console.ReadLine()) != null && Commands.Execute(line)) { }
            EngineLoop.Shutdown();
        }
    }
}
