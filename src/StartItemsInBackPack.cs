/*
 * On start, adds one item per id in start_items_ids to the player's backpack in a single Add call,
 * keeping array order. A repeated id adds its own separate entry.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class StartItemsInBackPack : MonoBehaviour {

  public int[] start_items_ids;

  void Start() {
    PlayerContainer backpack = MainController.Instance.player.backpack;
    backpack.Add(start_items_ids.Select(x=>new IORef(IOCollection.GetInfo(x))).ToArray());
  }
}
