/*
 * Fires three events when a trigger or collision touches an object whose tag is in targetTags: a
 * plain one, one with that object and one with the hit position. Hits are ignored for sleepTime
 * after each enable, and after a hit until resetTime passes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Collider))]
public class ColliderHitController : MonoBehaviour
{
	[SerializeField] float sleepTime;
	[SerializeField] float resetTime;
	[SerializeField, ApplicationCore.HelperComponent.TagsDropDown]
	private List<string> targetTags;
	public UnityEvent ontHit;
	public GameObjectEvent onHitTarget;
	public Vector3UnityEvent onCollide;
	bool isWorking;
	bool isHit;

	private void Awake()
	{
		Init();
	}

	void Init()
	{
		isWorking = true;
		if (sleepTime > 0)
		{
			isWorking = false;
			Invoke("Enable", sleepTime);
		}
		isHit = false;
	}

	void Enable()
	{
		isWorking = true;
	}

	private void OnTriggerEnter(Collider other)
	{
		CheckHit(other, other.gameObject.transform.position);
		
	}

	private void OnCollisionEnter(Collision collision)
	{
		// Collisions report their first contact point; triggers report the other object's
		// position.
		CheckHit(collision.collider, collision.contacts[0].point);
	}

	void CheckHit(Collider col, Vector3 pos)
	{
		if (isWorking == false)
			return;

		
		if (isHit == false && targetTags.Contains(col.gameObject.tag))
		{
			ontHit.Invoke();
			onHitTarget.Invoke(col.gameObject);
			onCollide.Invoke(pos);
			isHit = true;

			// With resetTime zero or below, no further hit counts until the object is enabled
			// again.
			if (resetTime > 0)
			{
				Invoke("ResetValue", resetTime);
			}
		}
	}

	void OnEnable()
	{
		Init();
	}

	void ResetValue()
	{
		isWorking = true;
		isHit = false;
	}
}
