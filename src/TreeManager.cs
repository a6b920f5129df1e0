/*
 * Runs tree energy production. A per-frame timer adds one crop to every tree group each
 * _cropSeconds, and offline time is turned into whole crops added at once. Unlike the other plant
 * managers, the crop size comes straight from the _cropEnergy table by level. Unlocking raises and
 * saves the level and grows the tree with the matching ID, holding Watch state until the animation
 * ends.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class TreeManager : Singleton<TreeManager>
{
    [SerializeField]
    private TreeGroup[] _trees;

    [Header("樹收成")]
    [SerializeField]
    private float _cropSeconds = 60;
    /// <summary>
    /// One entry per level, in order; every level reached needs an entry here.
    /// </summary>
    [SerializeField]
    private int[] _cropEnergy = { 20, 90, 180 };

    private float _cropTime;

    public int TreeLevel { get; private set; }

    private int CurAddEnergy
    {
        get
        {
            if (TreeLevel <= 0) return 0;
            // Level n reads entry n - 1; with the defaults, level 2 gives 90 per crop.
            return _cropEnergy[TreeLevel - 1];
        }
    }

    /// <summary>
    /// With the defaults, level 3 caps each tree at 180 * 240 = 43200.
    /// </summary>
    public int PlantEnergyLimit => CurAddEnergy * 240;

    protected override void OnInit()
    {
        OfflineSystem.TimeSpanChanged += OnOfflineSystemTimeSpanChanged;

        // Read before the trees are set up, since their setter clamps to a limit that depends on
        // it.
        TreeLevel = DataManager.TreeLevel;
        for (int i = 0, length = _trees.Length; i < length; i++)
        {
            TreeGroup tree = _trees[i];
            tree.Setup();
        }
    }

    public void UnlockTree()
    {
        TreeLevel++;
        DataManager.TreeLevel = TreeLevel;

        int idx = TreeLevel - 1;
        TreeGroup tree = GetTree(TreeLevel);
        if (tree != null)
        {
            Singleton<CameraManager>.Instance.SetWatch(CameraDefine.POS_TREE[0], CameraDefine.ROT_TREE[0]);
            Singleton<GameManager>.Instance.State = EnumGameState.Watch;
            tree.Grow(() =>
            {
                Singleton<GameManager>.Instance.State = EnumGameState.Garden;
            });
        }
    }

    private TreeGroup GetTree(int id)
    {
        for (int i = 0, length = _trees.Length; i < length; i++)
        {
            TreeGroup tree = _trees[i];
            if (tree.ID == id)
            {
                return tree;
            }
        }
        return null;
    }

    private void Update()
    {
        EnergyCounDown(Time.deltaTime);
    }

    private void EnergyCounDown(float deltaTime)
    {
        if (TreeLevel <= 0) return;

        _cropTime += deltaTime;
        if (_cropTime >= _cropSeconds)
        {
            // Reset to zero, so overshoot past _cropSeconds in that frame is dropped.
            _cropTime = 0f;
            AddEnergy();
        }
    }

    private void AddEnergy()
    {
        for (int i = 0, length = _trees.Length; i < length; i++)
        {
            _trees[i].AddEnergy(CurAddEnergy);
        }
    }

    private void OnOfflineSystemTimeSpanChanged(TimeSpan timeSpan)
    {
        float overSeonds = Mathf.Min((float)timeSpan.TotalSeconds, Singleton<OfflineSystem>.Instance.PlantOfflineSecondsLimit);
        // With the default 60 seconds, 3600 capped seconds give 60 crops, or 60 * 90 = 5400 energy
        // at level 2.
        int cropCount = (int)(overSeonds / _cropSeconds);
        int overEnergy = CurAddEnergy * cropCount;
        for (int i = 0, length = _trees.Length; i < length; i++)
        {
            _trees[i].AddEnergy(overEnergy);
        }
    }
}
