/*
 * Runs the tutorial states in list order. Init subscribes each state, then steps to the starting
 * one. A completed state advances to the next and shows its message, and progress rewrites the
 * shown text. Past the last state it reports an achievement if the user is signed in, queues the
 * closing messages and deactivates itself.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

namespace Tutorial
{
    public class TutorialController : MonoBehaviour
    {
        public TutorialMessage messager;
        public int current_state;
        public List<TutorialState> states;

        public void Init()
        {
            messager.Init();
            
            // The decrement cancels NextState's increment, so a serialized 0 starts at state 0.
            current_state--;

            foreach (var state in states)
            {
                state.OnStateCompleted += NextStateWithMessage;
                var hashed_state = state;
                state.OnProgress += () => messager.AddAction(() => 
                {
                    // The max_count digits in the message are replaced by count, so "Chop 5 trees"
                    // with count 2 becomes "Chop 2 trees"; every occurrence of those digits
                    // changes.
                    if (hashed_state.message.Contains(hashed_state.max_count.ToString()))
                    {
                        messager.SwapText(hashed_state.message.Replace(hashed_state.max_count.ToString(), hashed_state.count.ToString()));
                    }
                });
            }

            NextState();
        }

        [ContextMenu("next")]
        public void NextStateWithMessage()
        {
            NextState();
            // After the last state NextState has already closed the tutorial, so no state message
            // is shown.
            if (current_state >= states.Count)
                return;

            states[current_state].ShowMessage(states[current_state].count);
        }

        void NextState()
        {
            current_state++;

            if (current_state >= states.Count)
            {
                // Получить достижение "Выживший"
                if (Social.localUser.authenticated)
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID", 100f, (success) => { });

                
                messager.AddAction(() => messager.Hide());
                messager.AddAction(() => messager.Show(null, "Tutorial completed!"));
                messager.AddAction(() => messager.Wait(3f));
                messager.AddAction(() => messager.SwapText("Survive at island! Good luck!"));
                messager.AddAction(() => messager.Wait(4f));
                messager.AddAction(() => messager.Hide());
                gameObject.SetActive(false);
                return;
            }
                

            states[current_state].StartState();
        }
    }
}
