using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows "+N" for each harvest that the crop code notes in EnergyManager. Each text carries
/// increaseNumberUI, which hides it again.
/// </summary>
public class IncreaseNumberDisplay : MonoBehaviour
{
    // Indexed by plant slot.
    [SerializeField]
    private Text[] _plantTexts;

    // Indexed by EnumPondType.
    [SerializeField]
    private Text[] _fishTexts;

    private void Update()
    {
        EnergyManager energy = Singleton<EnergyManager>.Instance;
        for (int i = 0; i < _plantTexts.Length; i++)
        {
            if (!energy.plantEnergyCrop[i]) continue;
            energy.plantEnergyCrop[i] = false;
            Show(_plantTexts[i], energy.plantEnergyIncreased[i]);
        }
        for (int i = 0; i < _fishTexts.Length; i++)
        {
            if (energy.fishEnergyIncreased[i] == 0) continue;
            Show(_fishTexts[i], energy.fishEnergyIncreased[i]);
            energy.fishEnergyIncreased[i] = 0;
        }
    }

    private void Show(Text text, int amount)
    {
        text.text = "+" + amount;
        text.gameObject.SetActive(true);
    }
}
