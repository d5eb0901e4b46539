/*
 * Builds a text label on a stretchable background made from three child sprites (a left cap, a
 * middle piece and a right cap) plus a TextMesh. OnValidate sizes the middle to the text length,
 * lines the three pieces up around the chosen anchor, and puts the text on the sorting order just
 * above them. SetText changes the text at runtime and reruns that layout.
 */
using UnityEngine;

public class Indicator : MonoBehaviour
{
    public string Text;
    public float BaseScaleX;
    public float WidthMultipler;
    public Vector2 TextOffset;
    public Anchor anchor;

    public int SortingLayer;
    public int SortingOrder;

    Transform left, mid, right;
    TextMesh textM;

    public enum Anchor { left, mid, right }

    void Awake()
    {
        // The children must be named _left, _mid, _right and _textM. Find returns null for a
        // missing one, and later calls on it throw.
        left = transform.Find("_left");
        mid = transform.Find("_mid");
        right = transform.Find("_right");
        textM = transform.Find("_textM").GetComponent<TextMesh>();
    }

    void OnValidate()
    {
        // In the editor this runs before Awake, so the pieces are found here first.
        if (textM == null)
            Awake();
        textM.text = Text;
        // Middle width grows with character count, so BaseScaleX 1 and WidthMultipler 0.5 give 3.5
        // for a five-letter text. Text must not be null, since its length is read.
        mid.localScale = new Vector3(BaseScaleX + WidthMultipler * Text.Length, mid.localScale.y, mid.localScale.z);

        if(anchor == Anchor.mid)
        {
            textM.anchor = TextAnchor.MiddleCenter;
            textM.transform.localPosition = Vector2.zero + TextOffset;
            // The middle piece is centred on the local origin, and each cap sits half its own
            // width plus half the middle's width out to its side.
            mid.localPosition = Vector3.zero;
            left.position = new Vector3(mid.position.x - mid.GetComponent<Renderer>().bounds.size.x/2-left.GetComponent<Renderer>().bounds.size.x / 2,
                left.position.y, left.position.z);
            right.position = new Vector3(mid.position.x + mid.GetComponent<Renderer>().bounds.size.x/2 + right.GetComponent<Renderer>().bounds.size.x / 2,
                right.position.y, right.position.z);
        }
        else if(anchor == Anchor.left)
        {
            textM.anchor = TextAnchor.MiddleLeft;
            textM.transform.localPosition = new Vector2(left.GetComponent<Renderer>().bounds.size.x, 0) + TextOffset;
            // The left cap's left edge sits at the local origin. The middle piece and the right
            // cap then chain rightwards, each placed from the one before, so the order of these
            // steps matters.
            left.localPosition = new Vector3(left.GetComponent<Renderer>().bounds.size.x / 2,
                left.localPosition.y, left.localPosition.z);
            mid.position = new Vector3(mid.GetComponent<Renderer>().bounds.size.x / 2 + left.GetComponent<Renderer>().bounds.size.x / 2 + left.position.x,
                mid.position.y, mid.position.z);
            right.position = new Vector3(mid.GetComponent<Renderer>().bounds.size.x / 2 + mid.position.x + right.GetComponent<Renderer>().bounds.size.x / 2,
                right.position.y, right.position.z);
            
        }
        else if(anchor == Anchor.right)
        {
            textM.anchor = TextAnchor.MiddleRight;
            textM.transform.localPosition = new Vector2(-right.GetComponent<Renderer>().bounds.size.x, 0) + TextOffset;
            // This mirrors the left anchor: the right cap ends at the origin and the pieces chain
            // leftwards.
            right.localPosition = new Vector3(-right.GetComponent<Renderer>().bounds.size.x / 2,
                right.localPosition.y, right.localPosition.z);
            mid.position = new Vector3(right.position.x- mid.GetComponent<Renderer>().bounds.size.x / 2 - right.GetComponent<Renderer>().bounds.size.x / 2,
                mid.position.y, mid.position.z);
            left.position = new Vector3(mid.position.x-mid.GetComponent<Renderer>().bounds.size.x / 2 - left.GetComponent<Renderer>().bounds.size.x / 2,
                left.position.y, left.position.z);
        }


        SetOrderAndLayer(mid.GetComponent<Renderer>(), SortingLayer, SortingOrder);
        SetOrderAndLayer(left.GetComponent<Renderer>(), SortingLayer, SortingOrder);
        SetOrderAndLayer(right.GetComponent<Renderer>(), SortingLayer, SortingOrder);

        // The text goes one sorting order higher so that it draws over the background pieces.
        SetOrderAndLayer(textM.GetComponent<Renderer>(), SortingLayer, SortingOrder + 1);

    }

    public void SetText(string txt)
    {
        Text = txt;
        OnValidate();
    }

    void SetOrderAndLayer(Renderer obj, int layer, int order)
    {
        obj.sortingOrder = order;
        obj.sortingLayerID = layer;
    }
}
