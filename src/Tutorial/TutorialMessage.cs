using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

namespace Tutorial
{
    /// <summary>
    /// The tutorial's message panel. Actions queued with AddAction run one after another, each
    /// frame as many as can until one calls Wait.
    /// </summary>
    public class TutorialMessage : MonoBehaviour
    {
        public GameObject panel;
        public Image icon;
        public Text text;

        private Queue<Action> actions;
        private float wait_timer;

        public void Init()
        {
            actions = new Queue<Action>();
            panel.SetActive(false);
        }

        public void AddAction(Action action)
        {
            actions.Enqueue(action);
        }

        /// <summary>
        /// Holds the queue for that many seconds.
        /// </summary>
        public void Wait(float seconds)
        {
            wait_timer = seconds;
        }

        public void Show(Sprite sprite, string message)
        {
            icon.sprite = sprite;
            icon.enabled = sprite != null;
            text.text = Translator.Translate(message);
            panel.SetActive(true);
        }

        public void SwapText(string message)
        {
            text.text = Translator.Translate(message);
        }

        public void Hide()
        {
            panel.SetActive(false);
        }

        void Update()
        {
            // Nothing is queued before Init, which runs only while the tutorial is on.
            if (actions == null)
                return;
            if (wait_timer > 0)
            {
                wait_timer -= Time.deltaTime;
                return;
            }
            while (wait_timer <= 0 && actions.Count > 0)
                actions.Dequeue()();
        }
    }
}
