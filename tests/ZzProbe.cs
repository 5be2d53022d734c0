using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
namespace Tests {
public class ZzProbe {
    readonly ITestOutputHelper o; public ZzProbe(ITestOutputHelper o) { this.o = o; }
    string Pos(string part) { var s = Engine.SceneObjects().Where(g => g.name == "Stag" && g.GetComponent<AnimalBehaviour>() != null).Select(g => Camera.main.WorldToScreenPoint(g.transform.Find(part).GetComponent<Collider>().bounds.center)).Select(v => $"{v.x:F0} {800 - v.y:F0}"); return string.Join(" | ", s); }
    [Fact] public void Probe() {
        Host.Start("Level1", "/tmp/h7/probe/p.json");
        foreach (var c in System.IO.File.ReadAllLines("/tmp/h7/probe/cmds.txt")) { var r = Host.Do(c); o.WriteLine("> " + c + (r.Length > 0 ? "\n" + r : "")); }
        o.WriteLine("Body: " + Pos("Body"));
    }
}}
