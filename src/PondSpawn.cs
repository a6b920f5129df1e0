using UnityEngine;

/// <summary>
/// Where pond creatures appear: Create puts a copy of that kind's prefab under the spawn.
/// </summary>
public class PondSpawn : MonoBehaviour
{
    // Indexed by EnumPondType.
    [SerializeField]
    private GameObject[] _prefabs;

    public GameObject Create(EnumPondType type)
    {
        return Instantiate(_prefabs[(int)type], transform);
    }
}
