/*
 * Draw adds a non-raycast UI Image child named Bubble, scaled to 1.25 and showing the BubbleLight
 * sprite, and Update spins it about z every frame. Destroy removes the bubble and this component,
 * and OnDestroy removes the bubble when the component is destroyed first.
 */
using UnityEngine;

public class BubbleHighlight : MonoBehaviour
{
    public Transform bubble;
    public bool unscaled_time;
    public float animation_speed = -0.03f;

    [ContextMenu("Draw")]
    public void Draw()
    {
        var obj = new GameObject();
        obj.name = "Bubble";
        var im = obj.AddComponent<UnityEngine.UI.Image>();
        im.raycastTarget = false;
        bubble = obj.transform;
        bubble.SetParent(transform);
        bubble.localPosition = Vector3.zero;
        bubble.localEulerAngles = Vector3.zero;
        bubble.localScale = Vector3.one * 1.25f;        
        // The first sibling is drawn first, so the bubble sits behind the other UI children.
        bubble.SetAsFirstSibling();
        im.sprite = DefaultValues.Sprites["BubbleLight"];    
    }

    void Update()
    {
        if (bubble == null)
            return;

        // With unscaled_time set, the spin continues while Time.timeScale is zero; animation_speed
        // is in degrees per second.
        bubble.Rotate(0, 0, animation_speed * (unscaled_time ? Time.unscaledDeltaTime : Time.deltaTime));
    }

    public void Destroy()
    {
        if (bubble != null)
            Destroy(bubble.gameObject);
        Destroy(this);
    }

    public void OnDestroy()
    {
        if (bubble != null)
            Destroy(bubble.gameObject);
    }


}
