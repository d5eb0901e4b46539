// Stand-in for UnityEngine.EventSystems' EventSystem: current is the last enabled one; the host sets
// pointer_over_ui, which IsPointerOverGameObject reports.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static List<EventSystem> enabled_systems = new List<EventSystem>();

        public bool pointer_over_ui;

        public static EventSystem current
        {
            get
            {
                enabled_systems.RemoveAll(e => e == null);
                return enabled_systems.Count > 0 ? enabled_systems[enabled_systems.Count - 1] : null;
            }
        }

        /// <summary>
        /// Returns the flag the host sets; Unity asks the current input module instead.
        /// </summary>
        public bool IsPointerOverGameObject()
        {
            return pointer_over_ui;
        }

        void OnEnable()
        {
            enabled_systems.Remove(this);
            enabled_systems.Add(this);
        }

        void OnDisable()
        {
            enabled_systems.Remove(this);
        }
    }
}
