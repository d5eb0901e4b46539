/*
 * Pulses an object's uniform scale every frame between 1.0 and 1.1, following a sine or cosine
 * wave whose rate is set by speed.
 */
using UnityEngine;
using DG.Tweening;

public class ConversionButton : MonoBehaviour
{
    public bool IsSinus;
    public float speed;
    private Transform mytransform;
    public void Awake()
    {
        mytransform = transform;
    }
    void Update()
    {
        var scaleVal = 1.05f+ (IsSinus ? Mathf.Sin (Time.time * speed) : Mathf.Cos (Time.time * speed)) * 0.05f;
        mytransform.localScale = new Vector3(scaleVal, scaleVal,scaleVal);
    }
}
