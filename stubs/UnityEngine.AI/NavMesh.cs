// Stand-in for UnityEngine.AI: straight paths, agents that walk straight to their destination in the XZ plane
// (keeping their height), and obstacles that only carry an enabled flag.
using System.Collections.Generic;

namespace UnityEngine.AI
{
    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
    }

    public static class NavMesh
    {
        // The whole ground is walkable: the path is the straight line.
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.corners = new[] { sourcePosition, targetPosition };
            return true;
        }
    }

    public class NavMeshObstacle : Behaviour
    {
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public Vector3 velocity;

        [System.NonSerialized] Vector3 target;
        [System.NonSerialized] bool has_path;

        // Distance left on the flat path; 0 without a path.
        public float remainingDistance { get { return has_path ? Flat(target - transform.position).magnitude : 0f; } }

        static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0, v.z); }

        public bool SetDestination(Vector3 target)
        {
            if (!enabled || !gameObject.activeInHierarchy)
                return false;
            this.target = target;
            has_path = true;
            return true;
        }

        public void ResetPath()
        {
            has_path = false;
            velocity = Vector3.zero;
        }

        void OnDisable() { ResetPath(); }

        // Moves speed * deltaTime toward the destination, stopping stoppingDistance short, facing the way it walks.
        void Update()
        {
            velocity = Vector3.zero;
            if (!has_path || Time.deltaTime <= 0)
                return;
            Vector3 d = Flat(target - transform.position);
            float left = d.magnitude - stoppingDistance;
            if (left <= 0)
                return;
            float step = speed * Time.deltaTime;
            Vector3 move = d * ((step < left ? step : left) / d.magnitude);
            transform.position = transform.position + move;
            velocity = move / Time.deltaTime;
            transform.rotation = Quaternion.LookRotation(move);
        }
    }
}
