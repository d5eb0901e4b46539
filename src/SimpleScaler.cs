/*
 * Scales the object to max_scale over time seconds and back, looping forever.
 */
using UnityEngine;
using DG.Tweening;

public class SimpleScaler : MonoBehaviour
{
    public float max_scale = 1.25f;
    public float time = 2f;

    private void Start()
    {
        transform.DOScale(max_scale, time).SetLoops(-1, LoopType.Yoyo);
    }
}
