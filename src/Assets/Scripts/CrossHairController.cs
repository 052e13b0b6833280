/*
 * Drives a UI crosshair. It shows or hides a hit marker when a target is under it, recolors its
 * images for an attack boost, and reports its on-screen radius scaled from the canvas reference
 * resolution to the real screen width.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrossHairController : MonoBehaviour
{
	[SerializeField, Tooltip("Dear game designers,\nPlease do not touch this.")]
	GameObject	hit;
	[SerializeField, Tooltip("Dear game designers,\nPlease do not touch this.")]
	GameObject	outerRing;

	[SerializeField, Tooltip("Dear game designers,\nPlease do not touch this.")]
	Image[]		crosshairElements;

	float	outerRadius;
	CanvasScaler	mainCanvas;

	[SerializeField, Tooltip("Change the color of crosshair when attack booster item is activated here.")]
	Color	attackBoostColor;

	bool	_foundTarget;
	/// <summary>
	/// Setting this shows or hides the hit marker. Start sets it to false, so the marker begins
	/// hidden.
	/// </summary>
	public bool	FoundTarget
	{
		set
		{
			_foundTarget = value;
			if(_foundTarget)
			{
				hit.SetActive(true);
			}
			else
			{
				hit.SetActive(false);
			}
		}
		get
		{
			return _foundTarget;
		}
	}

	public float	CrosshairRadius
	{
		get
		{
			// Screen width divided by the CanvasScaler reference width. mainCanvas is found in
			// Start, so this getter needs Start to have run. Example: 1920 / 960 = 2, and with
			// outerRadius 50 and scale 1 the radius is 100.
			float percentageSizeXToMainCanvasSizeX = Screen.width / mainCanvas.referenceResolution.x;
			return (outerRadius * transform.localScale.x * percentageSizeXToMainCanvasSizeX);
		}
	}

	void	Start()
	{
		mainCanvas = GetComponentInParent<CanvasScaler>();
		FoundTarget = false;
	}

	/// <summary>
	/// True paints every element with attackBoostColor; false resets them all to white.
	/// </summary>
	public void	SetCrosshairColor(bool useAttackBoostColor)
	{
		if (useAttackBoostColor)
		{
			for(int i = 0; i < crosshairElements.Length; i++)
			{
				crosshairElements[i].color = attackBoostColor;
			}
		}
		else
		{
			for(int i = 0; i < crosshairElements.Length; i++)
			{
				crosshairElements[i].color = Color.white;
			}
		}
	}
}
