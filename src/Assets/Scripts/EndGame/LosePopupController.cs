/*
 * Uses the base end-game popup unchanged, with no extra rewards or progress display.
 */
using UnityEngine;

public class LosePopupController : EndGamePopupController
{
	
}
