/*
 * Plays DOTween animations on this GameObject by id. The idDen tween starts on the first
 * FixedUpdate, and each end method restarts and plays the tween with the other id.
 */
using UnityEngine;
using DG.Tweening;

public class ScaleTamGun : MonoBehaviour
{
	const string idVe = "scaleVe";
	const string idDen = "scaleDen";
	bool isStarted;
	// Use this for initialization
	void Start()
	{
	}

	/// <summary>
	/// isStarted ensures the tween is started on one FixedUpdate only.
	/// </summary>
	void FixedUpdate()
	{
		if(!isStarted)
		{
			isStarted = true;
			startAction();
		}
	}

	public void startAction()
	{
		DOTween.Play(gameObject, idDen);
    }

	public void endScaleVe()
	{
		DOTween.Restart(gameObject, idDen, true);
		DOTween.Play(gameObject, idDen);
    }
    public void endScaleDen()
	{
		DOTween.Restart(gameObject, idVe, true);
		DOTween.Play(gameObject, idVe);
	}
}
