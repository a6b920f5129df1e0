/*
 * Runs the built scene as a text session. It starts with one zero-length frame and a full printout
 * of what a player would see, then loops: it reads a command, runs it, and prints only the lines
 * of that view that differ from before. Commands either advance time through Wait, which splits
 * the span into frames of at most Step seconds, or call the scene and its managers directly. An
 * exception from a command is printed and the loop carries on. At end of input or quit,
 * Engine.Quit runs before the save file is named.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: builds the scene, runs its first frame, then reads one command a line and prints what a
/// player would see change.
/// </summary>
public static class Program
{
    /// <summary>
    /// The longest frame Wait runs, so a long wait becomes many short frames.
    /// </summary>
    private const float Step = 0.1f;

    public static void Main()
    {
        GameScene scene = GameScene.Build();
        // A zero-length first frame, so Awake runs before anything is read.
        Engine.Frame(0f);
        Dictionary<string, string> shown = Look(scene);
        foreach (KeyValuePair<string, string> pair in shown) Console.WriteLine(pair.Key + ": " + pair.Value);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so extra spaces between words make no difference.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // quit ends the loop without being echoed, as end of input does.
            if (words[0] == "quit") break;
            Console.WriteLine("> " + line.Trim());
            try
            {
                Run(scene, words);
            }
            catch (Exception e)
            {
                // The engine logs an exception and goes on.
                Console.WriteLine("exception: " + e.GetType().Name + ": " + e.Message);
            }
            Dictionary<string, string> now = Look(scene);
            bool changed = false;
            foreach (KeyValuePair<string, string> pair in now)
            {
                // A key is printed when it is new, with - as its old value, or when its text
                // differs; keys missing from the new view are not reported.
                if (shown.TryGetValue(pair.Key, out string old) && old == pair.Value) continue;
                Console.WriteLine("  " + pair.Key + ": " + (old ?? "-") + " -> " + pair.Value);
                changed = true;
            }
            if (!changed) Console.WriteLine("  nothing changed");
            // The new view becomes the baseline, so each command shows only its own changes.
            shown = now;
        }
        Engine.Quit();
        Console.WriteLine("quit: saved to " + PlayerPrefs.FileName);
    }

    public static void Wait(float seconds)
    {
        // The 1e-4 stops a quotient that lands a hair above a whole number from adding a frame,
        // and each frame gets an equal share: wait 0.25 gives 3 frames of about 0.083 s, and wait
        // 0 still runs one frame of 0 s.
        int frames = Math.Max(1, (int)Math.Ceiling(seconds / Step - 1e-4));
        for (int i = 0; i < frames; i++) Engine.Frame(seconds / frames);
    }

    private static void Run(GameScene scene, string[] words)
    {
        // A missing second word becomes empty, and words after the second are ignored.
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "wait":
                // The invariant culture makes 1.5 parse the same on every system; a bad number
                // throws, and Main prints it.
                Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "tap":
            case "tapui":
                // Find's null is turned into an exception whose message names the object.
                GameObject target = scene.Find(arg) ?? throw new ArgumentException("no object named " + arg);
                // tapui passes true and tap passes false.
                Engine.Tap(target, words[0] == "tapui");
                break;
            case "state":
                // Case-insensitive; an unknown name throws.
                GameManager.Instance.State = (EnumGameState)Enum.Parse(typeof(EnumGameState), arg, true);
                break;
            case "unlock":
                if (arg == "mushroom") MushroomManager.Instance.UnlockMushroom();
                else if (arg == "reed") ReedManager.Instance.UnlockReed();
                else if (arg == "sakura") SakuraManager.Instance.UnlockSakura();
                else if (arg == "tree") TreeManager.Instance.UnlockTree();
                else if (arg == "dragonfly") Pond.Instance.Unlock(EnumPondType.DragonFly);
                else throw new ArgumentException("unlock mushroom|reed|sakura|tree|dragonfly");
                break;
            case "upgrade":
                if (arg == "capacity") WaterWheel.Instance.UpgradeCapacity();
                else if (arg == "energy") WaterWheel.Instance.UpgradeEnergy();
                else throw new ArgumentException("upgrade capacity|energy");
                break;
            default:
                throw new ArgumentException("commands: wait SECONDS, tap NAME, tapui NAME, state NAME, unlock KIND, upgrade capacity|energy, quit");
        }
    }

    /// <summary>
    /// At most two decimals with no trailing zeros: 2.50 prints as 2.5 and 3 as 3.
    /// </summary>
    private static string F(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);

    private static string Shown(GameObject gameObject) => gameObject.activeSelf ? "shown" : "hidden";

    /// <summary>
    /// Builds text such as "shown, energy 10, particle on, fly effect shown"; the particle and
    /// effect parts appear only for owners found in the scene's dictionaries.
    /// </summary>
    private static string Group(GameScene scene, Component group, int energy)
    {
        string text = Shown(group.gameObject) + ", energy " + energy;
        if (scene.EnergyParticles.TryGetValue(group, out ParticleSystem particle)) text += ", particle " + (particle.isPlaying ? "on" : "off");
        if (scene.FlyEffects.TryGetValue(group, out Animator fly) && fly.gameObject.activeSelf) text += ", fly effect shown";
        return text;
    }

    /// <summary>What a player would see, one line a thing.</summary>
    private static Dictionary<string, string> Look(GameScene scene)
    {
        Dictionary<string, string> look = new Dictionary<string, string>();
        look["state"] = GameManager.Instance.State.ToString();
        // Both position and forward vector, so a change of rotation alone also shows.
        look["camera"] = scene.Camera.position + " looking " + scene.Camera.forward;
        look["energy"] = "plant " + EnergyManager.Instance.PlantEnergy + ", fish " + EnergyManager.Instance.FishEnergy + ", water " + F(EnergyManager.Instance.WaterEnergy);
        look["levels"] = "mushroom " + MushroomManager.Instance.MushroomLevel + ", reed " + ReedManager.Instance.ReedLevel + ", sakura " + SakuraManager.Instance.SakuraLevel
            + ", tree " + TreeManager.Instance.TreeLevel + ", dragonfly " + DataManager.DragonFlyLevel
            + ", wheel capacity " + WaterWheel.Instance.CapacityLevel + ", wheel energy " + WaterWheel.Instance.EnergyLevel;
        foreach (MushroomGroup group in scene.Mushrooms) look[group.name] = Group(scene, group, group.PlantEnergy);
        foreach (ReedGroup group in scene.ReedGroups) look[group.name] = Group(scene, group, group.PlantEnergy);
        foreach (Reed reed in scene.Reeds)
        {
            Vector3 up = reed.transform.up;
            // Tilt is the lean of the reed's up vector within the XY plane, in degrees: upright
            // gives 0, and an up of (-0.5, 0.866) gives 30.
            look[reed.name] = Shown(reed.gameObject) + ", particle " + (scene.EnergyParticles[reed].isPlaying ? "on" : "off")
                + ", tilt " + F(Mathf.Atan2(-up.x, up.y) * Mathf.Rad2Deg);
        }
        // One distance per reed fly particle, in scene order.
        look["reed fly particles from collect point"] = string.Join(", ", scene.ReedFlyParticles.ConvertAll(p => F(Vector3.Distance(p.position, scene.CollectPoint.position))));
        foreach (SakuraGroup group in scene.Sakuras) look[group.name] = Group(scene, group, group.PlantEnergy);
        foreach (TreeGroup group in scene.Trees) look[group.name] = Group(scene, group, group.PlantEnergy);
        look["wheel"] = "power " + F(WaterWheel.Instance.CurPower) + " of " + F(WaterWheel.Instance.Capacity) + ", water per second " + F(WaterWheel.Instance.WaterEnergyPerSecond)
            + ", slider " + F(scene.PowerSlider.value) + ", texts '" + scene.CapacityText.text + "' '" + scene.SpeedText.text + "'";
        ParticleSystem.MainModule spray = scene.Spray.main;
        look["spray"] = (scene.Spray.isPlaying ? "on" : "off") + ", size " + F(spray.startSize.constantMin) + "-" + F(spray.startSize.constantMax)
            + ", lifetime " + F(spray.startLifetime.constantMax) + ", rate " + F(scene.Spray.emission.rateOverTime.constant);
        List<DragonFly> flies = scene.DragonFlies;
        for (int i = 0; i < flies.Count; i++)
        {
            Vector3 pos = flies[i].transform.position;
            // Only x and z are shown; the energy part depends on the energy object being child 0,
            // as BuildPond makes it.
            look["dragonfly" + (i + 1)] = "at (" + F(pos.x) + ", " + F(pos.z) + "), scale " + F(flies[i].transform.localScale.x)
                + (flies[i].transform.GetChild(0).gameObject.activeSelf ? ", energy particle shown" : "");
        }
        Mesh mesh = scene.Quad.mesh;
        // Triangles are counted as the index count divided by three.
        look["quad"] = mesh == null ? "no mesh" : mesh.vertices.Length + " vertices, " + mesh.triangles.Length / 3 + " triangles, " + mesh.normals.Length + " normals";
        look["sound"] = scene.Audio.isPlaying ? scene.Audio.clip.name : "none";
        // Plant texts first, then fish texts, each only while active.
        List<Text> numbers = scene.PlantTexts.FindAll(t => t.gameObject.activeSelf);
        numbers.AddRange(scene.FishTexts.FindAll(t => t.gameObject.activeSelf));
        look["numbers"] = string.Join(", ", numbers.ConvertAll(t => t.name + " " + t.text));
        return look;
    }
}
