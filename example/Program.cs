// The start: registers the scenes, loads the intro (scene 0) and plays the input, one line at a time:
//   N [KEY ...]       hold these keys and buttons for N frames (W A S D Q E Escape Fire1 Fire2; none: wait)
//   click NAME [ARG]  press the open menu's button: Continue, QuitGame, LoadLevel SCENE
//   # comment
// After each line it prints what a player would see. Input comes from the file named as the argument,
// else from standard input; the run ends at its end or when the game quits.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

var keys = new[] { "W", "A", "S", "D", "Q", "E", "Escape", "Fire1", "Fire2" };
Scenes.Register();
SceneManager.LoadScene(0);
foreach (var line in args.Length > 0 ? File.ReadLines(args[0]) : Lines(Console.In))
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0 || words[0].StartsWith('#')) continue;
    if (words[0] == "click" && words.Length > 1)
    {
        var menu = UnityEngine.Object.FindObjectOfType<ButtonManager>();
        if (menu == null) { Console.WriteLine($"no menu is open: {line}"); continue; }
        Action press = words[1] switch
        {
            "Continue" when words.Length == 2 => menu.Continue,
            "QuitGame" when words.Length == 2 => menu.QuitGame,
            "LoadLevel" when words.Length == 3 => () => menu.LoadLevel(words[2]),
            _ => null,
        };
        if (press == null) { Console.WriteLine($"can't read: {line}"); continue; }
        Input.Hold();
        Engine.Frame(press);
    }
    else if (int.TryParse(words[0], out var frames) && frames >= 0 && words.Skip(1).All(keys.Contains))
    {
        Input.Hold(words.Skip(1).ToArray());
        for (var i = 0; i < frames && !Application.hasQuit; i++) Engine.Frame();
    }
    else { Console.WriteLine($"can't read: {line}"); continue; }
    Console.WriteLine(Status());
    if (Application.hasQuit) break;
}

static IEnumerable<string> Lines(TextReader reader)
{
    for (var line = reader.ReadLine(); line != null; line = reader.ReadLine()) yield return line;
}

static string Status()
{
    var s = $"frame {Time.frameCount} | {string.Join("+", Engine.LoadedScenes)}";
    var player = Find<PlayerCharacter>();
    if (player == null) return s;
    var p = player.transform.position;
    var control = player.playerController;
    s += $" | player x {p.x:0.0} z {p.z:0.0} {(player.transform.localScale.x > 0 ? "right" : "left")} health {player.health}"
        + $"{(control.Attack ? " attacking" : "")}{(control.Death ? " DEAD" : "")}{(player.holdingCorpse ? " carrying" : "")}";
    var enemies = All<Enemy>().Select(e => $"({e.transform.position.x:0.0},{e.transform.position.z:0.0} health {e.health} HP {e.HP})");
    s += $" | enemies {string.Join(" ", enemies)}";
    var corpses = All<Corpse>().Count(c => c.transform.parent == null);
    var blood = All<BoxCollider>().Count(c => c.gameObject.name == "BloodSplatter");
    var bin = Find<GarbageBinManager>();
    var flower = Find<Flower>();
    var camera = Find<CameraController>();
    s += $" | corpses {corpses} collected {bin.corpsesCollected} blood {blood} | flower {flower.Stage} {flower.Surface1.material?.name}";
    s += $" | {(camera.MenuOpen ? "MENU" : "menu closed")} timeScale {Time.timeScale} | camera x {camera.transform.position.x:0.0}";
    var bubble = Find<SpeechBubbleManager>();
    if (bubble != null) s += $" | says \"{bubble.TextComponent.text}\"";
    if (player.GetComponent<WaterScript>().Watering) s += " | water particles";
    return s;
}

static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

static T[] All<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>();
