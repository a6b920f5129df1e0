/*
 * Camera positions and Euler rotations in parallel arrays per plant kind; entry i of a POS array
 * pairs with entry i of the matching ROT array.
 */
using UnityEngine;

/// <summary>
/// Where the camera watches each group grow, one entry per group in the scene. Placeholder values.
/// </summary>
public static class CameraDefine
{
    /// <summary>
    /// Three entries, one per mushroom group the scene builds, all pitched 45 degrees about X.
    /// </summary>
    public static readonly Vector3[] POS_MUSHROOM = { new Vector3(-300f, 200f, -200f), new Vector3(-200f, 200f, -200f), new Vector3(-100f, 200f, -200f) };
    public static readonly Vector3[] ROT_MUSHROOM = { new Vector3(45f, 0f, 0f), new Vector3(45f, 0f, 0f), new Vector3(45f, 0f, 0f) };
    /// <summary>
    /// Two entries, matching the two reed groups rather than the four reeds.
    /// </summary>
    public static readonly Vector3[] POS_REED = { new Vector3(0f, 200f, -200f), new Vector3(100f, 200f, -200f) };
    public static readonly Vector3[] ROT_REED = { new Vector3(45f, 10f, 0f), new Vector3(45f, 10f, 0f) };
    public static readonly Vector3[] POS_SAKURA = { new Vector3(200f, 200f, -200f), new Vector3(300f, 200f, -200f), new Vector3(400f, 200f, -200f) };
    public static readonly Vector3[] ROT_SAKURA = { new Vector3(45f, 20f, 0f), new Vector3(45f, 20f, 0f), new Vector3(45f, 20f, 0f) };
    /// <summary>
    /// Trees are watched from higher and further back, at a shallower 30-degree pitch.
    /// </summary>
    public static readonly Vector3[] POS_TREE = { new Vector3(0f, 300f, -400f), new Vector3(100f, 300f, -400f), new Vector3(200f, 300f, -400f) };
    public static readonly Vector3[] ROT_TREE = { new Vector3(30f, 0f, 0f), new Vector3(30f, 0f, 0f), new Vector3(30f, 0f, 0f) };
}
