/*
 * Makes the object bob up and down and pulse in scale forever, each half-cycle taking two seconds.
 */
using DG.Tweening;
using UnityEngine;

namespace AnimationScript
{
    public class LockFly : MonoBehaviour
    {
        private void Start()
        {
            transform.DOLocalMoveY(35f, 2f).SetLoops(-1, LoopType.Yoyo);
            transform.DOScale(0.85f, 2f).SetLoops(-1, LoopType.Yoyo);
        }
    }
}
