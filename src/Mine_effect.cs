/*
 * Makes the object a reusable resource. Each hit plays a pick sound, and on death it refills its
 * HP instead of dying, closes the interaction UI, stops the current process and adds every drop to
 * the backpack.
 */
using UnityEngine;

public class Mine_effect : MonoBehaviour
{
    public InteractableObject io;

    private void Start()
    {
        io = GetComponent<InteractableObject>();

        io.OnDamageTaken += (InteractableObject obj) => Sounder.Instance.Play("PickStone");

        io.OnDeath += (InteractableObject obj) =>
        {
            MainController.Instance.inter_controller.Hide();
            io.HP = io.MaxHP;
            MainController.Instance.BreackProcess();
            foreach (var drop in io.gather_info.drop)
            {
                if (MainController.Instance.player.backpack.Add(new IORef(drop)))
                    MessageQueue.Add(new Message("added", IOCollection.GetInfo(drop).icon));
            }            
        };
    }
}
