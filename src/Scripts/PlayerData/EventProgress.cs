using System;
using UnityEngine;
/// <summary>
/// Class save status of event on device
/// </summary>
[Serializable]
public class EventProgress {
	[SerializeField]
	private RechargeEventProgress rechargeEvent;

	[SerializeField]
	private SubcriptionProgress subcriptionProgress;


	/// <summary>
	/// Both parts are created up front, so a new instance never returns null from its getters.
	/// </summary>
	public EventProgress() {
		this.rechargeEvent = new RechargeEventProgress ();
        this.subcriptionProgress = new SubcriptionProgress();
    }

	/// <summary>
	/// Gets the recharge event.
	/// </summary>
	/// <value>The recharge event.</value>
	public RechargeEventProgress RechargeEvent { get { return rechargeEvent; } }
    public SubcriptionProgress Subcription { get { return subcriptionProgress; } }

}
