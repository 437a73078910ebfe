using DG.Tweening;
using UnityEngine;

public static class GameObjectExtension
{
    /// <summary>
    /// Fades the object's own copy of its renderer's material out over time seconds.
    /// </summary>
    public static Tween DoFadeEffect(this GameObject go, float time)
    {
        return go.GetComponent<Renderer>().material.DOFade(0, time);
    }
}
