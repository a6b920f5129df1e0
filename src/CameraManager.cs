using UnityEngine;

/// <summary>
/// Moves the camera to watch a new piece grow.
/// </summary>
public class CameraManager : Singleton<CameraManager>
{
    [SerializeField]
    private Transform _camera;

    /// <summary>
    /// The camera at pos, looking straight down.
    /// </summary>
    public void SetWatch(Vector3 pos)
    {
        SetWatch(pos, new Vector3(90f, 0f, 0f));
    }

    public void SetWatch(Vector3 pos, Vector3 eulerAngles)
    {
        _camera.position = pos;
        _camera.rotation = Quaternion.Euler(eulerAngles);
    }
}
