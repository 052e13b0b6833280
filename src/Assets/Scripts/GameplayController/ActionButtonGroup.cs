/*
 * Turns the colliders, tk2d UI items and renderers of every active child on or off together, so
 * the buttons both stop taking input and disappear.
 */
using UnityEngine;

public class ActionButtonGroup : MonoBehaviour
{
	public void	DisableActionButtons()
	{
		EnableFunctionalities(false);
	}

	public void	EnableActionButtons()
	{
		EnableFunctionalities(true);
	}

	void	EnableFunctionalities(bool enabled)
	{
		// GetComponentsInChildren without true skips inactive objects and includes this object's
		// own components.
		foreach (BoxCollider boxCollider in GetComponentsInChildren<BoxCollider>())
		{
			boxCollider.enabled = enabled;
		}

		foreach (tk2dUIItem uiItem in GetComponentsInChildren<tk2dUIItem>())
		{
			uiItem.enabled = enabled;
		}

		foreach (Renderer itemRenderer in GetComponentsInChildren<Renderer>())
		{
			itemRenderer.enabled = enabled;
		}
	}
}
