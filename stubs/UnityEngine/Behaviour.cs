// Stand-in for UnityEngine.Behaviour: enabled with OnEnable/OnDisable.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Behaviour, this stub has no isActiveAndEnabled property.
    /// </summary>
    public class Behaviour : Component
    {
        [NonSerialized] internal bool enabled_ = true;

        public bool enabled
        {
            get { return enabled_; }
            set
            {
                if (enabled_ == value) return;
                enabled_ = value;
                if (!awoken || destroyed) return;
                if (value && !enabledSent && gameObject.activeInHierarchy) { enabledSent = true; Engine.Send(this, "OnEnable"); }
                else if (!value && enabledSent) { enabledSent = false; Engine.Send(this, "OnDisable"); }
            }
        }
        internal override bool Enabled { get { return enabled_; } }
    }
}
