/*
 * Creates enemies from prefab templates and fills the spawn zones found in the scene. Init must
 * run first: it resets the enemy list, keeps the player, and initialises every SpawnZone;
 * MassSpawn then calls Spawn on each zone until it stops allowing it.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyController : MonoBehaviour {

    public List<Enemy> list_of_enemies;

    public Enemy[] source;

    public Transform parent;

    [HideInInspector]
    public SpawnZone[] spawn_zones;

    private Transform player;

    public void Init(Transform player)
    {
        list_of_enemies = new List<Enemy>();
        this.player = player;

        spawn_zones = FindObjectsOfType<SpawnZone>();

        foreach (SpawnZone sz in spawn_zones)
        {
            sz.Init();
        }
    }

    public void MassSpawn()
    {
        foreach (SpawnZone sz in spawn_zones)
        {
            while (sz.SpawnAllowed)
                sz.Spawn();
        }
    }

    static int _created = 0;

    public Enemy CreateEnemy(int id, Vector3 position)
    {

        // Ids are 1-based, so id 1 uses source[0]; the static counter numbers names across all
        // controllers, e.g. the third enemy made is "<Name>-3".
        GameObject created = Instantiate(source[id - 1].gameObject);

        created.name = source[id - 1].Name + "-" + (++_created);

        created.transform.SetParent(parent);
        created.transform.position = position;

        Enemy e = created.GetComponent<Enemy>();

        e.Init(player);

        list_of_enemies.Add(e);

        return e;
    }
}
