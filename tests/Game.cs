using System;
using System.IO;
using Example;
using UnityEngine;

namespace Tests
{
    /// <summary>Starts the game afresh for a test, with a save file of its own.</summary>
    public static class Game
    {
        public static void Start(string scene, Action<string> prepareSave = null)
        {
            var prefs = Path.Combine(Path.GetTempPath(), "hunter-tests", Guid.NewGuid() + ".json");
            Host.Start(null, prefs);
            prepareSave?.Invoke(prefs);
            if (scene != null) { MenuPage.initNewSave(); Engine.LoadScene(scene); Engine.Step(); }
        }

        public static void Do(params string[] commands)
        {
            foreach (var c in commands) Host.Do(c);
        }

        public static GameObject Find(string name) => GameObject.Find(name);
    }
}
