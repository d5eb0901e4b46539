/*
 * Counts seconds until time_to_grow, then spawns the product at the bed and stops counting. When
 * that spawned object is destroyed, the timer restarts from zero for the next crop.
 */
using UnityEngine;

public class GardenBed : MonoBehaviour
{
    public float time_to_grow = 240;
    public InteractableObject product;
    private bool grown;
    private float timer;

    private void Update()
    {
        if (grown)
            return;

        timer += Time.deltaTime;      

        if (timer < time_to_grow)
            return;

        var io = IOCollection.Create(product.ID);
        io.OnDestroyed += OnHarvest;
        io.transform.position = transform.position;
        grown = true;                
    }

    void OnHarvest(InteractableObject io)
    {
        timer = 0;
        grown = false;
    }
}
