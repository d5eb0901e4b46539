using UnityEngine;
using System;

namespace Tutorial
{
    /// <summary>
    /// One tutorial step: counts one kind of the game's events, only for target_id unless it is 0,
    /// and completes at max_count.
    /// </summary>
    [Serializable]
    public class TutorialState
    {
        public enum Kind { Gather, Sleep, Craft, Equip, Consume, Kill, Build }

        public Kind kind;
        // An item id, or an enemy id for Kill; 0 counts any.
        public int target_id;
        public int max_count = 1;
        // Should hold max_count as a number: the progress text shows count in its place.
        public string message;
        public Sprite icon;
        public int count;

        public event Action OnProgress;
        public event Action OnStateCompleted;

        public void StartState()
        {
            count = 0;
            // Translated once here, so the progress text is built from the translation.
            message = Translator.Translate(message);
            MainController main = MainController.Instance;
            switch (kind)
            {
                case Kind.Gather: main.OnGather += (ior) => Count(ior.id); break;
                case Kind.Sleep: main.OnSleep += () => Count(0); break;
                case Kind.Craft: main.craft_menu.OnCraft += (recipe) => Count(recipe.result_item_id); break;
                case Kind.Equip: main.player.OnEquip += (ior) => Count(ior.id); break;
                case Kind.Consume: main.player.OnConsume += (ior) => Count(ior.id); break;
                case Kind.Kill: main.player.OnKill += Count; break;
                case Kind.Build: main.io_collection.OnBuild += (io) => Count(io.ID); break;
            }
        }

        /// <summary>
        /// Sets the count (a saved one when resuming) and queues the message, with the count in
        /// place of max_count once there is progress.
        /// </summary>
        public void ShowMessage(int count)
        {
            this.count = count;
            string text = count > 0 ? message.Replace(max_count.ToString(), count.ToString()) : message;
            TutorialMessage messager = MainController.Instance.tutor.messager;
            messager.AddAction(() => messager.Show(icon, text));
        }

        void Count(int id)
        {
            if (count >= max_count || (target_id != 0 && id != target_id))
                return;
            count++;
            if (OnProgress != null)
                OnProgress();
            if (count >= max_count && OnStateCompleted != null)
                OnStateCompleted();
        }
    }
}
