// Stand-in for Unity's NavMeshAgent: with no navmesh, it walks straight toward its destination.
namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		const float speed = 3.5f;

		Vector3 destination;

		bool hasPath;

		public float stoppingDistance;

		public bool isStopped;

		/// <summary>Turning the agent off drops its path, as Unity does.</summary>
		public override bool enabled
		{
			get { return base.enabled; }
			set
			{
				base.enabled = value;
				hasPath = hasPath && value;
			}
		}

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasPath = true;
			return true;
		}

		void Update()
		{
			if (!hasPath || isStopped)
			{
				return;
			}
			Vector3 offset = destination - transform.position;
			float left = offset.magnitude - stoppingDistance;
			if (left <= 0)
			{
				hasPath = false;
				return;
			}
			transform.position = transform.position + offset.normalized * System.Math.Min(speed * Time.deltaTime, left);
		}
	}
}
