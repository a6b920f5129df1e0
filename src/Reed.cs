/*
 * A single reed in a ReedGroup: it shows itself only once unlocked, mirrors its group's
 * ready-to-crop state with a particle effect, and on click crops the whole group.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class Reed : MonoBehaviour
{
    [SerializeField]
    private GameObject _EnergySoundEffect;
    [SerializeField]
    private int _id;

    [SerializeField]
    private ParticleSystem _plantEnergyParticle;

    [SerializeField]
    private ReedGroup _group;

    [SerializeField]
    private Animator flyReedPE;

    public int ID => _id;

    public void Setup()
    {
        bool isUnlock = DataManager.ReedIsUnlock(_id);
        gameObject.SetActive(isUnlock);
        CheckPlantEnergyParticle();
    }

    public void CheckPlantEnergyParticle()
    {
        // The particle follows the group's stored energy, not anything held by this reed.
        SetPlantEnergy(_group.CanCrop);
    }

    private void SetPlantEnergy(bool active)
    {
        if (active) _plantEnergyParticle.Play();
        else _plantEnergyParticle.Stop();
    }

    public void Grow(Action callback = null)
    {
        gameObject.SetActive(true);
        transform.localScale = Vector3.zero;
        Singleton<SimpleAnimtor>.Instance.PlayGrowAnim(transform, 0f, () =>
        {
            // The particle is refreshed once the grow animation ends, then the caller's callback
            // runs.
            CheckPlantEnergyParticle();
            callback?.Invoke();
        });
    }
    private void OnMouseDown()
    {
        // Clicks that land on UI are ignored.
        if (EventSystem.current.IsPointerOverGameObject()) return;

        _group.Crop();

        // The sound plays on every click that reaches the reed, whether or not energy was
        // collected.
        AudioManager.Instance.RandomPlay();
    }
}
