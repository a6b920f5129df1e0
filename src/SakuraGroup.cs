/*
 * A sakura tree that stores its own plant energy. SakuraManager adds crops through AddEnergy, and
 * the PlantEnergy setter caps, saves and shows the ready particle. A click moves everything into
 * EnergyManager and plays the fly animation. It is shown only once unlocked, and Grow reveals it
 * with a scale-up animation.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class SakuraGroup : MonoBehaviour
{
    [SerializeField]
    private GameObject _EnergySoundEffect;

    [SerializeField]
    private int _id;

    [SerializeField]
    private ParticleSystem _plantEnergyParticle;


    [SerializeField]
    private Animator _flySakuraAni;

    private int _plantEnergy = 0;

    public int ID => _id;

    public bool CanCrop => _plantEnergy > 0;

    public int PlantEnergy
    {
        get => _plantEnergy;
        private set
        {
            // Capped at SakuraManager's current limit, which is 0 at level 0.
            _plantEnergy = Mathf.Min(value, Singleton<SakuraManager>.Instance.PlantEnergyLimit);
            CheckPlantEnergyParticle();

            // Saved under _id - 1, so ID 1 uses slot 0.
            DataManager.SetSakuraPlantEnergy(_id - 1, _plantEnergy);
        }
    }

    public void Setup()
    {
        bool isUnlock = DataManager.SakuraIsUnlock(_id);
        gameObject.SetActive(isUnlock);

        // Going through the property reapplies the current cap to the saved value.
        PlantEnergy = DataManager.GetSakuraPlantEnergy(_id - 1);

        CheckPlantEnergyParticle();
    }

    public void CheckPlantEnergyParticle()
    {
        SetPlantEnergy(CanCrop);
    }

    private void SetPlantEnergy(bool active)
    {
        if (active) _plantEnergyParticle.Play();
        else _plantEnergyParticle.Stop();
    }

    public void AddEnergy(int energy)
    {
        // Locked trees gain nothing.
        if (!DataManager.SakuraIsUnlock(_id)) return;
        PlantEnergy += energy;
    }

    public void Crop()
    {
        if (!CanCrop) return;

        // Slot 4 in EnergyManager's arrays belongs to sakura; the amount is recorded and added
        // before it is cleared.
        Singleton<EnergyManager>.Instance.plantEnergyCrop[4] = true;
        Singleton<EnergyManager>.Instance.plantEnergyIncreased[4] = PlantEnergy;
        Singleton<EnergyManager>.Instance.PlantEnergy += PlantEnergy;
        // Clearing also stops the particle and saves 0.
        PlantEnergy = 0;


        StartCoroutine(playFlySakuraAni());
    }

    IEnumerator playFlySakuraAni()
    {
        _flySakuraAni.gameObject.SetActive(true);
        _flySakuraAni.Play("flyTree");
        yield return new WaitForSeconds(6f);
        _flySakuraAni.gameObject.SetActive(false);

        StopCoroutine(playFlySakuraAni());
    }

    public void Grow(Action callback = null)
    {
        gameObject.SetActive(true);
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

        // The sound plays on every click that reaches the tree, even with nothing to crop.
        AudioManager.Instance.RandomPlay();
    }
}
