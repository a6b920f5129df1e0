/*
 * Each property and method maps to one PlayerPrefs key and reads or writes it on every access,
 * with no cache in between. Plant energies use one key per slot, formed by appending the slot
 * number to a prefix. The offline time is stored as round-trip text, so its UTC kind survives a
 * reload.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Everything the game saves, kept in PlayerPrefs. Levels are 0 until the first unlock or upgrade, and a
/// piece is unlocked when its ID is at most its kind's level.
/// </summary>
public static class DataManager
{
    /// <summary>
    /// Each key is the property's own name; renaming one leaves any value saved under the old key
    /// unread.
    /// </summary>
    public static int DragonFlyLevel { get => PlayerPrefs.GetInt("DragonFlyLevel"); set => PlayerPrefs.SetInt("DragonFlyLevel", value); }
    public static int MushroomLevel { get => PlayerPrefs.GetInt("MushroomLevel"); set => PlayerPrefs.SetInt("MushroomLevel", value); }
    public static int ReedLevel { get => PlayerPrefs.GetInt("ReedLevel"); set => PlayerPrefs.SetInt("ReedLevel", value); }
    public static int SakuraLevel { get => PlayerPrefs.GetInt("SakuraLevel"); set => PlayerPrefs.SetInt("SakuraLevel", value); }
    public static int TreeLevel { get => PlayerPrefs.GetInt("TreeLevel"); set => PlayerPrefs.SetInt("TreeLevel", value); }
    public static int WaterWheelCapacityLevel { get => PlayerPrefs.GetInt("WaterWheelCapacityLevel"); set => PlayerPrefs.SetInt("WaterWheelCapacityLevel", value); }
    public static int WaterWheelEnergyLevel { get => PlayerPrefs.GetInt("WaterWheelEnergyLevel"); set => PlayerPrefs.SetInt("WaterWheelEnergyLevel", value); }
    /// <summary>
    /// Stored as a float, unlike the integer levels above it.
    /// </summary>
    public static float WaterWheelPower { get => PlayerPrefs.GetFloat("WaterWheelPower"); set => PlayerPrefs.SetFloat("WaterWheelPower", value); }

    public static int PlantEnergy { get => PlayerPrefs.GetInt("PlantEnergy"); set => PlayerPrefs.SetInt("PlantEnergy", value); }
    public static int FishEnergy { get => PlayerPrefs.GetInt("FishEnergy"); set => PlayerPrefs.SetInt("FishEnergy", value); }
    public static float WaterEnergy { get => PlayerPrefs.GetFloat("WaterEnergy"); set => PlayerPrefs.SetFloat("WaterEnergy", value); }

    /// <summary>
    /// When the game last went away, in UTC; null until it first has.
    /// </summary>
    public static DateTime? OfflineTime
    {
        get
        {
            // Checked first, so a time that was never saved gives null instead of being parsed.
            if (!PlayerPrefs.HasKey("OfflineTime")) return null;
            // RoundtripKind keeps the Utc kind that the o format writes, so subtracting the result
            // from DateTime.UtcNow compares like with like.
            return DateTime.Parse(PlayerPrefs.GetString("OfflineTime"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }
        // Reads value.Value, so assigning null throws; callers must pass a time.
        set => PlayerPrefs.SetString("OfflineTime", value.Value.ToString("o", CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// At level 2, ids 1 and 2 are unlocked and id 3 is not; at level 0 none are.
    /// </summary>
    public static bool MushroomIsUnlock(int id) => id <= MushroomLevel;
    public static bool ReedIsUnlock(int id) => id <= ReedLevel;
    public static bool SakuraIsUnlock(int id) => id <= SakuraLevel;
    public static bool TreeIsUnlock(int id) => id <= TreeLevel;

    /// <summary>
    /// Slot 0 reads the key MushroomPlantEnergy0; MushroomGroup passes its id minus one.
    /// </summary>
    public static int GetMushroomPlantEnergy(int slot) => PlayerPrefs.GetInt("MushroomPlantEnergy" + slot);
    public static void SetMushroomPlantEnergy(int slot, int energy) => PlayerPrefs.SetInt("MushroomPlantEnergy" + slot, energy);
    /// <summary>
    /// Reed, sakura and tree slots follow the same pattern with their own prefixes, so the kinds
    /// never share a key.
    /// </summary>
    public static int GetReedPlantEnergy(int slot) => PlayerPrefs.GetInt("ReedPlantEnergy" + slot);
    public static void SetReedPlantEnergy(int slot, int energy) => PlayerPrefs.SetInt("ReedPlantEnergy" + slot, energy);
    public static int GetSakuraPlantEnergy(int slot) => PlayerPrefs.GetInt("SakuraPlantEnergy" + slot);
    public static void SetSakuraPlantEnergy(int slot, int energy) => PlayerPrefs.SetInt("SakuraPlantEnergy" + slot, energy);
    public static int GetTreePlantEnergy(int slot) => PlayerPrefs.GetInt("TreePlantEnergy" + slot);
    public static void SetTreePlantEnergy(int slot, int energy) => PlayerPrefs.SetInt("TreePlantEnergy" + slot, energy);
}
