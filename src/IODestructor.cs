/*
 * Replaces a dying InteractableObject with destroyed_prefab, copying its parent, position, scale
 * and rotation. The copy is marked destroyed and removes itself after time_to_destroy seconds.
 */
using System;
using System.Collections;
using UnityEngine;

public class IODestructor : MonoBehaviour {

    public GameObject destroyed_prefab;
    protected InteractableObject io;
    public bool destroyed;
    public Action destroy_action;
    public float time_to_destroy = 5;

    protected virtual void Start() {
        // A destroyed copy has destroyed and destroy_action set by its creator before its Start
        // runs, so it only waits and never subscribes to an object.
        if (destroyed) {
            StartCoroutine(crt_Wait(time_to_destroy));
            return;
        }
        io = GetComponent<InteractableObject>();
        io.OnDeath += Destruction;
    }

    protected virtual void Destruction(InteractableObject sender) {
        GameObject inst = Instantiate<GameObject>(destroyed_prefab);
        inst.transform.SetParent(transform.parent);
        inst.transform.position = io.transform.position;
        inst.transform.localScale = io.transform.localScale;
        inst.transform.eulerAngles = io.transform.eulerAngles;

        destroy_action = () => Destroy(inst);
        // The prefab must carry an IODestructor. The closure handed to it destroys that same
        // instance.
        IODestructor iod = inst.gameObject.GetComponent<IODestructor>();
        iod.destroyed = true;
        iod.destroy_action = destroy_action;

        Destroy(io.gameObject);

        
    }

    protected virtual IEnumerator crt_Wait(float seconds) {
        yield return new WaitForSeconds(seconds);
        destroy_action();
    }
}
