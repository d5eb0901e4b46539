/*
 * On start, asks the enemy controller to create enemy CreateID at (0, 0, 15).
 */
using UnityEngine;

public class TNavNPC : MonoBehaviour {
  public EnemyController ec;
  public int CreateID;

  void Start() {
    ec.CreateEnemy(CreateID, new Vector3(0, 0, 15));
  }
}
