/*
 * Holds one mushroom group's stored plant energy, restored by Setup from saved data and shown by a
 * particle that plays while any is stored. AddEnergy adds to it only while the group is unlocked.
 * A tap that is not over UI crops the energy into EnergyManager's total and flags slot 1 for the
 * "+N" display. Grow reveals the group by scaling it up.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// One mushroom group with its own energy. The energy is clamped to MushroomManager's limit and saved
/// on every change.
/// </summary>
public class MushroomGroup : MonoBehaviour
{
    [SerializeField]
    private int _id;

    [SerializeField]
    private ParticleSystem _plantEnergyParticle;

    private int _plantEnergy = 0;

    public int ID => _id;

    public bool CanCrop => _plantEnergy > 0;

    public int PlantEnergy
    {
        get => _plantEnergy;
        private set
        {
            // Capped at MushroomManager's limit: with a limit of 100, 80 stored plus 30 gives 100.
            // The save slot is _id - 1, so ids start at 1.
            _plantEnergy = Mathf.Min(value, Singleton<MushroomManager>.Instance.PlantEnergyLimit);
            CheckPlantEnergyParticle();

            DataManager.SetMushroomPlantEnergy(_id - 1, _plantEnergy);
        }
    }

    public void Setup()
    {
        bool isUnlock = DataManager.MushroomIsUnlock(_id);
        gameObject.SetActive(isUnlock);

        PlantEnergy = DataManager.GetMushroomPlantEnergy(_id - 1);
    }

    public void CheckPlantEnergyParticle()
    {
        if (CanCrop) _plantEnergyParticle.Play();
        else _plantEnergyParticle.Stop();
    }

    public void AddEnergy(int energy)
    {
        if (!DataManager.MushroomIsUnlock(_id)) return;
        PlantEnergy += energy;
    }

    public void Crop()
    {
        if (!CanCrop) return;

        // Mushrooms use slot 1 of these arrays.
        Singleton<EnergyManager>.Instance.plantEnergyCrop[1] = true;
        // Set before PlantEnergy is reset to zero, so the display shows the amount just cropped.
        Singleton<EnergyManager>.Instance.plantEnergyIncreased[1] = PlantEnergy;
        Singleton<EnergyManager>.Instance.PlantEnergy += PlantEnergy;
        PlantEnergy = 0;
    }

    public void Grow(Action callback = null)
    {
        gameObject.SetActive(true);
        // Starts at zero scale so that, after the 0.1 second delay, the animation scales it up
        // from nothing.
        transform.localScale = Vector3.zero;
        Singleton<SimpleAnimtor>.Instance.PlayGrowAnim(transform, 0.1f, () =>
        {
            CheckPlantEnergyParticle();
            callback?.Invoke();
        });
    }

    private void OnMouseDown()
    {
        if (EventSystem.current.IsPointerOverGameObject()) return;

        Crop();

        AudioManager.Instance.RandomPlay();
    }
}
