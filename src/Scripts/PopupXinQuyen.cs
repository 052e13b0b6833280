/*
 * Runs the assigned allow or deny callback on click; only allow destroys the popup.
 */
using System;
using UnityEngine;

public class PopupXinQuyen : MonoBehaviour
{
	public Action actionAllow, actionDeny;
	void Start()
	{

	}

	void Update()
	{

	}

	public void clickAllow()
	{
		actionAllow();
		Destroy(gameObject);
	}

	public void clickDeny()
	{
		actionDeny();
	}
}
