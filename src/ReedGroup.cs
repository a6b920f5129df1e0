/*
 * Holds the stored plant energy for a set of reeds, saved per group ID. Every change goes through
 * PlantEnergy, which caps it at ReedManager's limit, refreshes the particle on each reed and saves
 * it. Crop moves the whole amount into EnergyManager and plays the fly-away animation.
 */
using System.Collections;
using UnityEngine;

public class ReedGroup : MonoBehaviour
{
    [SerializeField]
    private Reed[] _reeds;

    [SerializeField]
    private int _id;

    [SerializeField]
    private Animator _flyPE;

    private int _plantEnergy = 0;

    public int ID => _id;

    public int PlantEnergy
    {
        get => _plantEnergy;
        private set
        {
            // The cap depends on the current reed level: it is 0 at level 0, so any amount set
            // then becomes 0.
            _plantEnergy = Mathf.Min(value, Singleton<ReedManager>.Instance.PlantEnergyLimit);
            for (int i = 0, len = _reeds.Length; i < len; i++)
            {
                Reed reed = _reeds[i];
                reed.CheckPlantEnergyParticle();
            }

            DataManager.SetReedPlantEnergy(_id, _plantEnergy);
        }
    }

    public bool CanCrop => _plantEnergy > 0;

    public void Setup()
    {
        for (int i = 0, len = _reeds.Length; i < len; i++)
        {
            Reed reed = _reeds[i];
            reed.Setup();
        }

        // Loaded after the reeds are set up, so the setter's particle refresh reaches reeds
        // already shown or hidden.
        PlantEnergy = DataManager.GetReedPlantEnergy(_id);
    }

    public Reed GetReed(int id)
    {
        for (int i = 0, len = _reeds.Length; i < len; i++)
        {
            Reed reed = _reeds[i];
            if (reed.ID == id)
            {
                return reed;
            }
        }
        return null;
    }

    public void AddEnergy(int energy)
    {
        // Energy accrues only while at least one reed of the group is unlocked.
        if (!System.Array.Exists(_reeds, reed => DataManager.ReedIsUnlock(reed.ID))) return;
        PlantEnergy += energy;
    }

    public void Crop()
    {
        if (!CanCrop) return;

        // Index 2 in EnergyManager's arrays is this plant's slot; the amount is recorded and added
        // before it is cleared below.
        Singleton<EnergyManager>.Instance.plantEnergyCrop[2] = true;
        Singleton<EnergyManager>.Instance.plantEnergyIncreased[2] = PlantEnergy;
        Singleton<EnergyManager>.Instance.PlantEnergy += PlantEnergy;
        PlantEnergy = 0;

        StartCoroutine(playReedFlyAni());
    }

    IEnumerator playReedFlyAni()
    {
        _flyPE.gameObject.SetActive(true);
        _flyPE.Play("flyReed");
        // The effect object is shown for 6 seconds per crop.
        yield return new WaitForSeconds(6f);
        _flyPE.gameObject.SetActive(false);

        StopCoroutine(playReedFlyAni());
    }
}
