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
	private void DisableComponents(bool trueValue)
	{
		GetComponent<AI.DecisionMakingComponent>().enabled = !trueValue;

		Rigidbody rb = GetComponent<Rigidbody>();
		rb.useGravity = trueValue;
		rb.isKinematic = !trueValue;
		if (trueValue)
		{
			rb.velocity = Vector3.down;
		}

		GetComponent<GravitySimulator>().enabled = trueValue;
		GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = !trueValue;

		if (trueValue)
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
