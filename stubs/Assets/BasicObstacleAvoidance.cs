// Stand-in for the MLSpace agent mover: each frame it moves its object toward target at moveSpeed
// and faces it.
using UnityEngine;

namespace MLSpace
{
    public class BasicObstacleAvoidance : MonoBehaviour
    {
        public Transform target;
        public float moveSpeed = 3;

        void Update()
        {
            if (target == null) return;
            Vector3 goal = target.position;
            transform.position = Vector3.MoveTowards(transform.position, goal, moveSpeed * Time.deltaTime);
            Vector3 look = new Vector3(goal.x, transform.position.y, goal.z);
            if ((look - transform.position).sqrMagnitude > 1e-4f) transform.LookAt(look);
        }
    }
}
