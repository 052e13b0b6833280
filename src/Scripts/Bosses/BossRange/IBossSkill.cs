/*
 * Base for boss skills; CastSkill does nothing unless a subclass overrides it.
 */
using UnityEngine;

[System.Serializable]
public class IBossSkill : MonoBehaviour 
{
	public virtual void CastSkill()
	{
	}
}
