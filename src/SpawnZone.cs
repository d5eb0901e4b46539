/*
 * Init turns the child BoxColliders into spawn areas and must run before anything else. Spawn
 * picks a random enemy type and point, creates the enemy through enemy_controller, and gives it
 * GetRndPointInZone as its wander source. Each death schedules another Spawn after respawn_time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnZone : MonoBehaviour {
    public List<Enemy> source;
    public int max_count;
    public float respawn_time;

    Bounds[] spawn_zone;
    List<Enemy> spawned;
    List<Vector3> used_rnd_points;

    public LayerMask spawn_allow_layers;

    public void Init() {
        spawned = new List<Enemy>();
        used_rnd_points = new List<Vector3>();

        BoxCollider[] colliders = GetComponentsInChildren<BoxCollider>();
        spawn_zone = new Bounds[colliders.Length];
        for (int i = 0; i < spawn_zone.Length; i++) {
            // Bounds are read before disabling, because a disabled collider reports empty bounds.
            spawn_zone[i] = colliders[i].bounds;
            colliders[i].enabled = false;
        }
    }

    public Enemy Spawn() {

        if (!gameObject.activeSelf)
            return null;

        int rndEnmID = source[UnityEngine.Random.Range(0, source.Count)].ID;
        Vector3 rndPnt = GetRndPointInZone();

        Enemy e = MainController.Instance.enemy_controller.CreateEnemy(rndEnmID, rndPnt);

        e.OnDeath += Respawn;
        e.TargetPointRequest = GetRndPointInZone;
        // Dead enemies stay in spawned, so SpawnAllowed counts every enemy spawned here.
        spawned.Add(e);

        return e;
    }

    void Respawn(Enemy sender) {
        // Each death starts its own delayed respawn. That Spawn returns null if the zone is
        // inactive by then.
        StartCoroutine(crt_DelayedRespawn());
    }

    IEnumerator crt_DelayedRespawn() {
        yield return new WaitForSeconds(respawn_time);
        Spawn();
    }

    public bool SpawnAllowed {
        get { return spawned.Count < max_count && gameObject.activeSelf; }
    }

    public Vector3 GetRndPointInZone() {
        float heigth = transform.position.y;
        RaycastHit hit;
        // One height is used for the whole zone: the ground hit from 100 units above the zone's
        // origin, or the origin's own y if nothing is hit.
        if (Physics.Raycast(transform.position + Vector3.up * 100, Vector3.down, out hit, Mathf.Infinity, spawn_allow_layers)) {
            heigth = hit.point.y;
        }

        Bounds rndZone = spawn_zone[UnityEngine.Random.Range(0, spawn_zone.Length)];

        // x and z are uniform within one randomly chosen box.
        return new Vector3(UnityEngine.Random.Range(rndZone.min.x, rndZone.max.x), heigth, UnityEngine.Random.Range(rndZone.min.z, rndZone.max.z));
    }
}
