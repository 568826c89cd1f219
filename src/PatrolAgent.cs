using UnityEngine;

/// <summary>
/// Walks a NavMeshAgent around patrolPoint in order, looping forever.
/// </summary>
public class PatrolAgent : MonoBehaviour {
	public  Transform[] patrolPoint;
	private NavMeshAgent navAgent;
	public int navSpeed;
	
	/// <summary>
	/// Index of the next point to send the agent to; always kept below patrolPoint.Length.
	/// </summary>
	private int destiPoint = 0;
	
	// Use this for initialization
	void Start () {	
		navAgent = GetComponent<NavMeshAgent>();
		navAgent.autoBraking = true;
		
		GoNextDestination();
		animation.Play("Walking");
		animation["Walking"].speed = 0.8f;
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
		animation.Play ("Walking");
		// Copied every frame, so inspector changes to navSpeed apply at once.
		navAgent.speed = navSpeed;
		navAgent.autoRepath = true;
				// Choose the next destination point when the agent gets to the current one.
		if (!navAgent.pathPending && navAgent.remainingDistance == 0)
		{
				// Only an exact zero counts as arrival.
				GoNextDestination();
			 }
		
		
	}
	
	void GoNextDestination()
	{
		// With no points the agent keeps its current destination.
		if(patrolPoint.Length == 0)
		{
			return;
		}
		navAgent.destination = patrolPoint[destiPoint].position;
		// With 3 points the order is 0, 1, 2, 0, 1, ...
		destiPoint = (destiPoint + 1) % patrolPoint.Length;
		
	}
}
