/*
 * Moves a tappable pond dragonfly between the points of a PondPointGroup. A tap in pond state
 * calls NextDestination, which takes the next point, works out a Z angle and starts RotateToAngle.
 * When that quarter-second turn ends it sets _inMoving, and Update then calls Move each frame
 * until the dragonfly is within 20 units of the point on the X-Z plane. _inMoving and _inRotating
 * are shared by these steps and keep new taps out until a trip ends. Grow and the energy particle
 * are called from DragonFlyManager.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;


public class DragonFly : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer _body;

    [SerializeField]
    private GameObject _DragonFlyEnergyParticle;

    /// <summary>
    /// Set only through SetPath; while it is null, taps and movement do nothing.
    /// </summary>
    private PondPointGroup _path;
    private Vector3 _destination;
    private bool _inMoving;
    private bool _inRotating;

    [SerializeField]
    private float _moveSpeed = 1f; // 移動速度/ 秒
    [SerializeField]
    private float _rotateAngle = 5f; // 旋轉角度 / 秒


    private void Start()
    {
        // Starting at the current position keeps _destination valid before the first tap.
        _destination = transform.position;
    }

    public void SetPath(PondPointGroup path)
    {
        _path = path;
    }

    private void NextDestination()
    {
        // There is no path until the grow animation ends.
        if (_path == null) return;
        _destination = _path.GetNextPoint();

        Vector3 a = transform.position;
        Vector3 b = _destination;
        // b becomes the offset to the destination, with Z flipped so that Atan2 and the -90 below
        // give a Z turn; for a point 10 units further in X at equal Z, b is (10, 0), Atan2 gives 0
        // degrees and the angle is -90.
        b.x = b.x - a.x;
        b.z = a.z - b.z;

        // tan = y / x (*弧度*)
        // 弧度 -> 角度
        float angle = Mathf.Atan2(b.z, b.x) * Mathf.Rad2Deg - 90;

        StartCoroutine(RotateToAngle(angle));
    }

    private IEnumerator RotateToAngle(float angle)
    {
        // 旋转
        float t = 0;
        // The turn lasts 0.25 seconds whatever the angle; t / duration can pass 1 on the last
        // frame, so endRot is set exactly after the loop.
        float duration = 0.25f;
        _inRotating = true;

        Quaternion startRot = transform.localRotation;
        Quaternion endRot = Quaternion.Euler(0f, 0f, angle); // Z 轴向上
        while (t < duration)
        {
            // time 计数
            t += Time.deltaTime;
            transform.localRotation = Quaternion.Slerp(startRot, endRot, t / duration);
            yield return null;
        }

        transform.localRotation = endRot;
        _inRotating = false;

        // Movement starts only after the turn ends, so the flight follows the final heading.
        _inMoving = true;
    }


    private void Update()
    {
        if (!_inMoving) return;

        Move(Time.deltaTime);
    }

    private void Move(float deltaTime)
    {
        if (_path == null) return;

        // It moves in world space along its up axis, which its Z turn points at the destination, at
        // _moveSpeed units per second.
        transform.Translate(transform.up * deltaTime * _moveSpeed, Space.World);

        // 接近目標

        Vector2 crtPos = new Vector2(transform.position.x, transform.position.z);
        Vector2 dstPos = new Vector2(_destination.x, _destination.z);

        // Both positions are X-Z Vector2 values, widened to Vector3 with z 0, so height is
        // ignored; 20 units is the stop radius.
        if (Vector3.Distance(crtPos, dstPos) <= 20f)
        {
            _inMoving = false;
        }
    }

    private void Rotate()
    {
        transform.Rotate(0, 0, _rotateAngle * Time.deltaTime);
    }

    private void OnCollisionStay(Collision other)
    {
    }

    public void Grow(Action callback = null)
    {
        // Scale starts at zero so the grow animation scales it up from nothing; the callback runs
        // when SimpleAnimtor finishes.
        transform.localScale = Vector3.zero;
        Singleton<SimpleAnimtor>.Instance.PlayPondGrowAnim(transform, _body, 0f, () =>
        {
            callback?.Invoke();
        });
    }

    public void playDragonFlyEnergyParticle()
    {
        StartCoroutine(_playDragonFlyEnergyParticle());
    }

    private IEnumerator _playDragonFlyEnergyParticle()
    {
        // The effect stays on for 6 seconds per call.
        _DragonFlyEnergyParticle.SetActive(true);
        yield return new WaitForSeconds(6f);
        _DragonFlyEnergyParticle.SetActive(false);
    }

    private void OnMouseDown()
    {
        // 如果不是處在 Pond 状态则进入池塘
        if (Singleton<GameManager>.Instance.State != EnumGameState.Pond)
        {
            // The first tap outside pond state only switches state and starts no flight.
            Singleton<GameManager>.Instance.State = EnumGameState.Pond;
            return;
        }

        // Taps made while it turns or flies are ignored.
        if (_inMoving || _inRotating) return;

        NextDestination();
    }

}
