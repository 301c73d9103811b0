// Stand-in for the Unity engine (not the engine itself): there is no navigation mesh, so an agent
// moves straight toward its destination.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        const float speed = 3.5f;
        Vector3? destination;

        public void SetDestination(Vector3 target)
        {
            destination = target;
        }

        void Update()
        {
            if (destination == null)
                return;
            Vector3 toward = destination.Value - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = toward.magnitude <= step ? destination.Value : transform.position + toward.normalized * step;
        }
    }
}
