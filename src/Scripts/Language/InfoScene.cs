/*
 * Serializable pair of a target GameObject and a method name, both set through the constructor.
 */
using UnityEngine;

[System.Serializable]
public class InfoScene
{
	public GameObject objTarget;
	public string MethodBack;

	public InfoScene(GameObject objTarget, string MethodBack)
	{
		this.objTarget = objTarget;
		this.MethodBack = MethodBack;
	}
}
