/*
 * Each frame, assigns io to an interface-typed field and prints whether that reference equals
 * null.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class testInterfaceNull : MonoBehaviour {
  public IDamagable obj;
  public InteractableObject io;

  void Update() {
    obj = io;
    print(obj.Equals(null));
  }
  
}
