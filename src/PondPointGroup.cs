using UnityEngine;

/// <summary>
/// A path: its points are handed out in turn, looping.
/// </summary>
public class PondPointGroup : MonoBehaviour
{
    [SerializeField]
    private Transform[] _points;

    private int _index;

    public Vector3 GetNextPoint()
    {
        Vector3 point = _points[_index].position;
        _index = (_index + 1) % _points.Length;
        return point;
    }
}
