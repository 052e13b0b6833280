/*
 * Puts an enemy into a falling state on Awake and on each enable: the AI, NavMeshAgent and enemy
 * logic are switched off, and a non-kinematic Rigidbody with gravity plus GravitySimulator take
 * over. The first trigger contact with a collider tagged "Terrain" reverses this and activates the
 * enemy. stopFalling blocks further contacts until the next enable.
 */
using UnityEngine;

public class DisableLogicComponentsOfFallingEnemies : MonoBehaviour 
{
	private bool stopFalling;

	private void Awake()
	{
		stopFalling = false;
		DisableComponents(true);
	}
	
	private void OnEnable()
	{
		stopFalling = false;
		DisableComponents(true);
	}

	private void OnDisable()
	{
		stopFalling = false;
	}

	// Disable or enable logic components
	private void DisableComponents(bool disable)
	{
		GetComponent<AI.DecisionMakingComponent>().enabled = !disable;

		Rigidbody rb = GetComponent<Rigidbody>();
		rb.useGravity = disable;
		rb.isKinematic = !disable;
		if (disable)
		{
			// The fall starts at 1 unit per second downward.
			rb.velocity = Vector3.down;
		}

		GetComponent<GravitySimulator>().enabled = disable;
		GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = !disable;

		if (disable)
		{
			GetComponent<Enemies.BaseEnemy>().Deactivate();
		}
		else
		{
			GetComponent<Enemies.BaseEnemy>().Activate();
		}
	}

	private void OnTriggerEnter(Collider col)
	{
		if (stopFalling) return;

		if(col.gameObject.tag == "Terrain")
		{
			stopFalling = true;
			DisableComponents(false);
		}
	}
}
