/*
 * Builds in code the object tree a scene would load: managers, four kinds of plant groups, a water
 * wheel with its UI, a pond with spawn points and paths, and number displays. Build runs five
 * build steps on a fresh instance. Each step creates objects through Make, which records them by
 * name for Find, and fills their fields with chained Set calls. The public lists and dictionaries
 * keep the pieces that Program reads back to describe what a player sees; energy particles and fly
 * effects are keyed by the component that owns them. Dragonflies are not recorded by name; Find
 * numbers them from Engine.Objects on each call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// What the game's scene file would hold: its objects, components and serialized fields. Awake runs on
/// the first frame, after all of it is set.
/// </summary>
public sealed class GameScene
{
    /// <summary>
    /// Objects made with named set to true, by name; a later Make with the same name replaces the
    /// earlier entry.
    /// </summary>
    private readonly Dictionary<string, GameObject> _named = new Dictionary<string, GameObject>();

    public Transform Camera;
    public AudioSource Audio;
    public Transform CollectPoint;
    /// <summary>
    /// Filled in build order, so index i holds the group or reed with id i + 1.
    /// </summary>
    public readonly List<MushroomGroup> Mushrooms = new List<MushroomGroup>();
    public readonly List<ReedGroup> ReedGroups = new List<ReedGroup>();
    public readonly List<Reed> Reeds = new List<Reed>();
    public readonly List<SakuraGroup> Sakuras = new List<SakuraGroup>();
    public readonly List<TreeGroup> Trees = new List<TreeGroup>();
    /// <summary>
    /// Keyed by the owning group or reed component, so Program can find the particle for whatever
    /// it is describing.
    /// </summary>
    public readonly Dictionary<Object, ParticleSystem> EnergyParticles = new Dictionary<Object, ParticleSystem>();
    /// <summary>
    /// Only reed groups, sakura groups and tree groups get an entry; mushrooms and single reeds
    /// have none.
    /// </summary>
    public readonly Dictionary<Object, Animator> FlyEffects = new Dictionary<Object, Animator>();
    /// <summary>
    /// Each reed group's two particles, in group order and then particle order; Program measures
    /// their distance to CollectPoint.
    /// </summary>
    public readonly List<Transform> ReedFlyParticles = new List<Transform>();
    public Slider PowerSlider;
    public Text CapacityText, SpeedText;
    public ParticleSystem Spray;
    public MeshFilter Quad;
    /// <summary>
    /// Five of each, one per slot of EnergyManager's five-entry arrays, which IncreaseNumberDisplay
    /// reads at the same positions.
    /// </summary>
    public readonly List<Text> PlantTexts = new List<Text>();
    public readonly List<Text> FishTexts = new List<Text>();

    /// <summary>The dragonflies in the scene, in the order they were made.</summary>
    public List<DragonFly> DragonFlies
    {
        get
        {
            // A new list on every read, so callers see dragonflies made since the last call.
            List<DragonFly> flies = new List<DragonFly>();
            foreach (GameObject gameObject in Engine.Objects)
            {
                DragonFly fly = gameObject.GetComponent<DragonFly>();
                if (fly != null) flies.Add(fly);
            }
            return flies;
        }
    }

    /// <summary>An object by its scene name; dragonfly1, dragonfly2, ... are the dragonflies in order.</summary>
    public GameObject Find(string name)
    {
        // Recorded names are checked first; the dragonfly numbering is used only on a miss.
        if (_named.TryGetValue(name, out GameObject gameObject)) return gameObject;
        List<DragonFly> flies = DragonFlies;
        for (int i = 0; i < flies.Count; i++)
        {
            // Numbering is one-based, so dragonfly2 matches flies[1].
            if (name == "dragonfly" + (i + 1)) return flies[i].gameObject;
        }
        // An unknown name, or a number past the current count of dragonflies, ends here.
        return null;
    }

    /// <summary>
    /// Creates an empty object, parents it if a parent is given, and records it for Find unless
    /// named is false; the dragonfly prefab and its child pass false.
    /// </summary>
    private GameObject Make(string name, Transform parent = null, bool named = true)
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null) gameObject.transform.parent = parent;
        if (named) _named[name] = gameObject;
        return gameObject;
    }

    private ParticleSystem Particle(Object owner, Transform parent)
    {
        // The particle gets its own child object named after the parent, for example
        // mushroom1/energy, so Find can reach it.
        ParticleSystem particle = Make(parent.name + "/energy", parent).AddComponent<ParticleSystem>();
        EnergyParticles[owner] = particle;
        return particle;
    }

    private Animator FlyEffect(Object owner, Transform parent)
    {
        GameObject fly = Make(parent.name + "/fly", parent);
        // Starts inactive; Program reports the effect only once something activates it.
        fly.SetActive(false);
        FlyEffects[owner] = fly.AddComponent<Animator>();
        return FlyEffects[owner];
    }

    /// <summary>
    /// Packs the values a plant manager's crop settings take: seconds, default energy and the
    /// energy added per stage.
    /// </summary>
    private static PlantCropInfo Crop(float seconds, int energy, float perStage) =>
        new PlantCropInfo { CropSeconds = seconds, CropDefaultEnergy = energy, CropUpEnergyPerStage = perStage };

    /// <summary>
    /// One band of the water wheel: a Min to Max range and the Percent that goes with it.
    /// </summary>
    private static WaterWheelStatus Status(float min, float max, float percent) =>
        new WaterWheelStatus { Min = min, Max = max, Percent = percent };

    private Text UIText(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    /// <summary>
    /// Awake waits for the first frame, which Program runs with Engine.Frame(0f) straight after
    /// this returns.
    /// </summary>
    public static GameScene Build()
    {
        GameScene scene = new GameScene();
        scene.BuildManagers();
        scene.BuildGarden();
        scene.BuildWaterWheel();
        scene.BuildPond();
        scene.BuildVisuals();
        return scene;
    }

    private void BuildManagers()
    {
        Make("GameManager").AddComponent<GameManager>();
        Make("EnergyManager").AddComponent<EnergyManager>();
        Camera = Make("Camera").transform;
        // A start position; Look prints it together with the forward direction, so any later move
        // shows up as a change.
        Camera.position = new Vector3(0f, 300f, -500f);
        Make("CameraManager").AddComponent<CameraManager>().Set("_camera", Camera);
        GameObject audio = Make("AudioManager");
        Audio = audio.AddComponent<AudioSource>();
        // Clips that carry only names; the sound line Look prints is the name of the playing clip.
        AudioClip[] clips = { new AudioClip { name = "harvest1" }, new AudioClip { name = "harvest2" }, new AudioClip { name = "harvest3" } };
        audio.AddComponent<AudioManager>().Set("_source", Audio).Set("_clips", clips);
        Make("SimpleAnimtor").AddComponent<SimpleAnimtor>();
        Make("OfflineSystem").AddComponent<OfflineSystem>();
        Make("EventSystem").AddComponent<EventSystem>();
        // Handed to every reed fly particle as collectPowerPoint, and the point Look measures
        // their distances from.
        CollectPoint = Make("collect").transform;
        CollectPoint.position = new Vector3(0f, 100f, 0f);
    }

    private void BuildGarden()
    {
        GameObject mushrooms = Make("MushroomManager");
        // Ids 1 to 3; with MushroomLevel 1, only mushroom1 counts as unlocked.
        for (int id = 1; id <= 3; id++)
        {
            MushroomGroup group = Make("mushroom" + id, mushrooms.transform).AddComponent<MushroomGroup>();
            group.Set("_id", id).Set("_plantEnergyParticle", Particle(group, group.transform));
            Mushrooms.Add(group);
        }
        // CropSeconds 10, CropDefaultEnergy 10, CropUpEnergyPerStage 1.5.
        mushrooms.AddComponent<MushroomManager>().Set("_mushrooms", Mushrooms.ToArray()).Set("_cropInfo", Crop(10f, 10, 1.5f));

        GameObject reeds = Make("ReedManager");
        for (int g = 1; g <= 2; g++)
        {
            GameObject groupObject = Make("reedgroup" + g, reeds.transform);
            ReedGroup group = groupObject.AddComponent<ReedGroup>();
            // The fly effect is made first because the particles are parented under it, so they go
            // inactive and active along with it.
            Animator fly = FlyEffect(group, groupObject.transform);
            for (int p = 1; p <= 2; p++)
            {
                GameObject particle = Make(groupObject.name + "/particle" + p, fly.transform);
                // Set as a world position after parenting; group 2 particle 1 sits at (200, 0,
                // 10).
                particle.transform.position = new Vector3(g * 100f, 0f, p * 10f);
                particle.AddComponent<flyReedParticle>().Set("collectPowerPoint", CollectPoint);
                ReedFlyParticles.Add(particle.transform);
            }
            List<Reed> members = new List<Reed>();
            for (int r = 1; r <= 2; r++)
            {
                // Reed ids run on across groups: group 1 holds reeds 1 and 2, and group 2 holds
                // reeds 3 and 4.
                int id = (g - 1) * 2 + r;
                Reed reed = Make("reed" + id, groupObject.transform).AddComponent<Reed>();
                reed.Set("_id", id).Set("_group", group).Set("_plantEnergyParticle", Particle(reed, reed.transform));
                // Look reads the resulting lean of each reed as its tilt.
                ReedIdleAni sway = reed.gameObject.AddComponent<ReedIdleAni>();
                sway.speed = 2f;
                sway.moveRange = 10f;
                members.Add(reed);
            }
            // The group gets ids 1 and 2, separate from the reed ids its members carry.
            group.Set("_id", g).Set("_reeds", members.ToArray()).Set("_flyPE", fly);
            ReedGroups.Add(group);
            Reeds.AddRange(members);
        }
        // Same time and default energy as mushrooms, but 2 per stage instead of 1.5.
        reeds.AddComponent<ReedManager>().Set("_reedGroups", ReedGroups.ToArray()).Set("_cropInfo", Crop(10f, 10, 2f));

        GameObject sakuras = Make("SakuraManager");
        for (int id = 1; id <= 3; id++)
        {
            SakuraGroup group = Make("sakura" + id, sakuras.transform).AddComponent<SakuraGroup>();
            // Both the energy particle and the fly animation are keyed by the group.
            group.Set("_id", id).Set("_plantEnergyParticle", Particle(group, group.transform)).Set("_flySakuraAni", FlyEffect(group, group.transform));
            Sakuras.Add(group);
        }
        // Default energy 15, against 10 for mushrooms and reeds.
        sakuras.AddComponent<SakuraManager>().Set("_sakuras", Sakuras.ToArray()).Set("_cropInfo", Crop(10f, 15, 1.5f));

        GameObject trees = Make("TreeManager");
        for (int id = 1; id <= 3; id++)
        {
            TreeGroup group = Make("tree" + id, trees.transform).AddComponent<TreeGroup>();
            group.Set("_id", id).Set("_plantEnergyParticle", Particle(group, group.transform)).Set("_flyTreeAni", FlyEffect(group, group.transform));
            Trees.Add(group);
        }
        // TreeManager takes only a crop time, not a PlantCropInfo.
        trees.AddComponent<TreeManager>().Set("_trees", Trees.ToArray()).Set("_cropSeconds", 10f);
    }

    private void BuildWaterWheel()
    {
        GameObject ui = Make("UI");
        // The slider and both texts are handed to the wheel, and Look reads them back next to the
        // wheel's values.
        PowerSlider = Make("powerSlider", ui.transform).AddComponent<Slider>();
        CapacityText = UIText("capacityText", ui.transform);
        SpeedText = UIText("speedText", ui.transform);
        // Two tables of three bands each, whose Min and Max join end to end from 0 to 1.01; power
        // Percent falls from 0.2 to 0.05 while energy Percent rises from 0 to 1.
        Make("wheel").AddComponent<WaterWheel>()
            .Set("_powerStatus", new[] { Status(0f, 0.3f, 0.2f), Status(0.3f, 0.7f, 0.1f), Status(0.7f, 1.01f, 0.05f) })
            .Set("_energyStatus", new[] { Status(0f, 0.3f, 0f), Status(0.3f, 0.7f, 0.5f), Status(0.7f, 1.01f, 1f) })
            .Set("_powerSlider", PowerSlider).Set("_capacityText", CapacityText).Set("_curPowerText", SpeedText);
        GameObject spray = Make("spray");
        Spray = spray.AddComponent<ParticleSystem>();
        // SprayManager gets no fields here; Look reports the spray's size, lifetime and rate.
        spray.AddComponent<SprayManager>();
    }

    private void BuildPond()
    {
        // The dragonfly template stays out of the recorded names.
        GameObject prefab = Make("DragonFly", null, false);
        SpriteRenderer body = prefab.AddComponent<SpriteRenderer>();
        // The prefab's only child, inactive at first; Look reads child 0 of each dragonfly to
        // report this energy particle.
        GameObject energy = Make("DragonFly/energy", prefab.transform, false);
        energy.SetActive(false);
        prefab.AddComponent<DragonFly>().Set("_body", body).Set("_DragonFlyEnergyParticle", energy).Set("_moveSpeed", 100f);
        Engine.MarkAsset(prefab);

        GameObject pond = Make("Pond");
        // Indexed by EnumPondType with room for five kinds; only the dragonfly slot is filled, and
        // the others stay null.
        GameObject[] prefabs = new GameObject[5];
        prefabs[(int)EnumPondType.DragonFly] = prefab;
        List<PondSpawn> spawns = new List<PondSpawn>();
        for (int i = 1; i <= 2; i++)
        {
            GameObject spawn = Make("spawn" + i, pond.transform);
            // Spawn 1 sits at x -100 and spawn 2 at x 100, both at y 10 and z 600.
            spawn.transform.position = new Vector3(i * 200f - 300f, 10f, 600f);
            // The pond's pieces lie flat: their local Z is the world's up.
            spawn.transform.rotation = Quaternion.Euler(-90f, 0f, 0f);
            // Both spawns share the same prefab array.
            spawns.Add(spawn.AddComponent<PondSpawn>().Set("_prefabs", prefabs));
        }
        List<PondPointGroup> paths = new List<PondPointGroup>();
        for (int i = 1; i <= 2; i++)
        {
            GameObject path = Make("path" + i, pond.transform);
            List<Transform> points = new List<Transform>();
            for (int p = 0; p < 3; p++)
            {
                Transform point = Make(path.name + "/point" + p, path.transform).transform;
                // x spreads by 250 times the path number around 0, and z alternates 800, 400, 800;
                // path 2's points are (-500, 0, 800), (0, 0, 400) and (500, 0, 800).
                point.position = new Vector3((p - 1) * 250f * i, 0f, 600f + (p % 2 == 0 ? 200f : -200f));
                points.Add(point);
            }
            paths.Add(path.AddComponent<PondPointGroup>().Set("_points", points.ToArray()));
        }
        // Only the dragonfly gets crop info: 10 seconds and the four energy values 10, 25, 50 and
        // 100.
        PondCropInfo dragonFly = new PondCropInfo { PondType = EnumPondType.DragonFly, CropSeconds = 10f, CropEnergys = new[] { 10, 25, 50, 100 } };
        pond.AddComponent<Pond>().Set("_spawns", spawns.ToArray()).Set("_pointGroups", paths.ToArray()).Set("_cropInfos", new[] { dragonFly });
    }

    private void BuildVisuals()
    {
        GameObject quad = Make("quad");
        Quad = quad.AddComponent<MeshFilter>();
        QuadMesh mesh = quad.AddComponent<QuadMesh>();
        // Look reports the mesh by its vertex, triangle and normal counts rather than by these
        // sizes.
        mesh.width = 2f;
        mesh.height = 1f;

        GameObject display = Make("IncreaseNumbers");
        // One plant text and one fish text per pass, so both lists share indices 0 to 4.
        for (int i = 0; i < 5; i++)
        {
            PlantTexts.Add(UIText("plantPlus" + i, display.transform));
            FishTexts.Add(UIText("fishPlus" + i, display.transform));
        }
        List<Text> texts = new List<Text>(PlantTexts);
        texts.AddRange(FishTexts);
        foreach (Text text in texts)
        {
            text.gameObject.AddComponent<increaseNumberUI>();
            // All texts start inactive, so the numbers line stays empty until a harvest shows one.
            text.gameObject.SetActive(false);
        }
        display.AddComponent<IncreaseNumberDisplay>().Set("_plantTexts", PlantTexts.ToArray()).Set("_fishTexts", FishTexts.ToArray());
    }
}
