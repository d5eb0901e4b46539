/*
 * Init places, aims and activates the projectile. Update then moves it toward the target at speed
 * units per second, turning to face it, and once it is within one frame's step it runs the
 * callback and destroys itself.
 */
using UnityEngine;
using System;
public class Projective : MonoBehaviour
{
    Transform target;
    float speed;
    Action collision_action;
    bool inited;    

    public void Init(Vector3 start, Transform target, float speed, Action collision_action)
    {
        transform.position = start;
        this.target = target;
        this.speed = speed;
        this.collision_action = collision_action;
        transform.LookAt(target);
        gameObject.SetActive(true);
        inited = true;
    }

    private void Update()
    {
        if (!inited)
            return;

        transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);

        transform.LookAt(target);

        // At speed 10 and a 0.02 s frame, the hit distance is 0.2.
        if (Vector3.Distance(transform.position, target.position) > speed * Time.deltaTime)
            return;

        collision_action();

        Destroy(gameObject);
    }
}
