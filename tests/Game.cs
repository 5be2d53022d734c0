using System;
using System.IO;
using System.Net;
using System.Text;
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

        /// <summary>Answers the first request to http://127.0.0.1:port/ with body, as the level file's host would.</summary>
        public static HttpListener Serve(int port, string body)
        {
            var server = new HttpListener();
            server.Prefixes.Add($"http://127.0.0.1:{port}/");
            server.Start();
            server.BeginGetContext(r => { var c = server.EndGetContext(r); c.Response.OutputStream.Write(Encoding.UTF8.GetBytes(body)); c.Response.Close(); }, null);
            return server;
        }
    }
}
