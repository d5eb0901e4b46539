/*
 * Ties the Enemy's Visible flag to whether this renderer is on screen, and destroys dead enemies
 * once they leave view.
 */
using UnityEngine;

public class NPCDestructor : MonoBehaviour {

	Enemy enemy_script;
    public bool block_invisible = true;

    void Start() {
        enemy_script = GetComponentInParent<Enemy>();
        if (block_invisible)
            enemy_script.Visible = GetComponent<Renderer>().isVisible;
    }

    void OnBecameInvisible() {
        if (block_invisible)
            enemy_script.Visible = false;

        // Dead creatures are destroyed on leaving view whatever block_invisible is.
        if (enemy_script.Dead)
            Destroy(enemy_script.gameObject);
    }

    void OnBecameVisible() {
        // Becoming visible always turns the creature back on, even with block_invisible off.
        enemy_script.Visible = true;
    }
}
