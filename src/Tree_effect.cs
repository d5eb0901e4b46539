/*
 * After base.Start, a destroyed tree is rotated by add_rotation into its fallen pose. A standing
 * tree instead gets a chop sound and spawns its drops on death. While the tree is destroyed,
 * FixedUpdate watches for ground contact and fires the landing effects once.
 */
using UnityEngine;

public class Tree_effect : IODestructor
{
    public Vector3 add_rotation;
    public LayerMask ground_mask;

    bool clashed = false;

    protected override void Start()
    {
        base.Start();

        if (destroyed)
        {
            transform.Rotate(add_rotation);
        }
        else
        {
            io.OnDamageTaken += (InteractableObject obj) => Sounder.Instance.Play("WoodChop");
            io.OnDeath += (InteractableObject obj) =>
            {
                var drop = obj.gather_info.drop;
                for (int i = 0; i < drop.Count; i ++)
                {
                    IOCollection.Build(drop[i], transform.position + Aux.RndXZCircle(2) + Vector3.up);
                }
            };
        }
    }

    private void FixedUpdate()
    {
        if (!destroyed)
            return;

        if (clashed)
            return;

        var col = GetComponent<Collider>();

        Debug.DrawLine(col.bounds.max, col.bounds.max + Vector3.down * 2);

        // The ray starts at the top corner of the collider bounds and reaches 2 units down through
        // ground_mask; a hit counts as landed.
        if (Physics.Raycast(col.bounds.max, Vector3.down, 2, ground_mask))
        {
            clashed = true;
            MainController.Instance.overlay.ShakeCamera(0.5f, 1);
            Sounder.Instance.Play("TreeFall");
        }
    }
}
