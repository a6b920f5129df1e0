using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Grow animations: after the delay the transform scales from zero to one over _growSeconds, then the
/// callback runs. The pond's version also fades its sprite in.
/// </summary>
public class SimpleAnimtor : Singleton<SimpleAnimtor>
{
    [SerializeField]
    private float _growSeconds = 0.5f;

    public void PlayGrowAnim(Transform target, float delay, Action callback)
    {
        StartCoroutine(Grow(target, null, delay, callback));
    }

    public void PlayPondGrowAnim(Transform target, SpriteRenderer sprite, float delay, Action callback)
    {
        StartCoroutine(Grow(target, sprite, delay, callback));
    }

    private IEnumerator Grow(Transform target, SpriteRenderer sprite, float delay, Action callback)
    {
        if (delay > 0f) yield return new WaitForSeconds(delay);

        float t = 0f;
        while (t < _growSeconds)
        {
            t += Time.deltaTime;
            SetGrow(target, sprite, Mathf.Clamp01(t / _growSeconds));
            yield return null;
        }
        SetGrow(target, sprite, 1f);
        callback?.Invoke();
    }

    private void SetGrow(Transform target, SpriteRenderer sprite, float progress)
    {
        target.localScale = Vector3.one * progress;
        if (sprite == null) return;

        Color color = sprite.color;
        color.a = progress;
        sprite.color = color;
    }
}
