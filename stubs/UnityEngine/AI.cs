// Stand-in for UnityEngine.AI: the agent walks straight to its destination at its speed and turns toward where it
// walks; the nav mesh is everywhere, so a sampled position is the point itself.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour, IFrameTick
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public bool isStopped;
        private Vector3? _destination;

        public Vector3 destination
        {
            get { return _destination ?? transform.position; }
            set { SetDestination(value); }
        }

        /// <summary>
        /// Gives the straight-line distance on the horizontal plane to the destination, unlike
        /// Unity, which measures along the agent's path.
        /// </summary>
        public float remainingDistance
        {
            get
            {
                Vector3 d = destination - transform.position;
                d.y = 0;
                return d.magnitude;
            }
        }

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled)
            {
                return false;
            }
            _destination = target;
            return true;
        }

        public void ResetPath()
        {
            _destination = null;
        }

        void IFrameTick.FrameTick(float dt)
        {
            if (isStopped || !_destination.HasValue || remainingDistance <= 0f)
            {
                return;
            }
            Vector3 target = _destination.Value;
            target.y = transform.position.y;
            Vector3 step = target - transform.position;
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(step), angularSpeed * dt);
            transform.position = Vector3.MoveTowards(transform.position, target, speed * dt);
        }
    }

    public class NavMeshObstacle : Behaviour
    {
        public bool carving;
    }

    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        /// <summary>
        /// Every sample succeeds at the given point, ignoring maxDistance and areaMask; Unity
        /// returns false when no nav mesh lies within maxDistance.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }
}
