using UnityEngine;

public class MultiSpriteColorTweener : MonoBehaviour
{
	public tk2dSprite[] sprites;

	public Color startColor;
	public Color endColor;

	// each waypoint color transition time
	public float timeStep;

	// advanced: art with the curve
	public AnimationCurve curve;

	public bool isUnscaleTime;
	public bool isAutoPlay;

	// internal members
	private int currentStep = 0;
	private float stepDuration;

	void Awake()
	{
		Init();
	}

	// Use this for initialization
	void Start()
	{
		if (isAutoPlay)
		{
			Play();
		}
	}

	public void Init()
	{
		if (sprites == null || sprites.Length == 0)
		{
			sprites = GetComponentsInChildren<tk2dSprite>(true);
		}
	}

	public void Play()
	{
		currentStep = 0;
		stepDuration = timeStep;
		UpdateColor();
	}

	// Update is called once per frame
	void Update()
	{
		// obtain dt
		var dt = isUnscaleTime ? Time.unscaledDeltaTime : Time.deltaTime;

		// update internal timer
		stepDuration -= dt;

		// update step
		if (stepDuration <= 0)
		{
			stepDuration = timeStep;
			++currentStep;

			// lets repeat MiB
			if (currentStep > sprites.Length)
			{
				currentStep = -1;
			}

			UpdateColor();
		}
	}

	void UpdateColor()
	{
		// update progress with the customizable AC
		for (int i = 0; i < sprites.Length; i++)
		{
			sprites[i].color = Color.Lerp(startColor, endColor, Sample(i));
		}
	}

	float Sample(int index)
	{
		// normalized time [0..1] consider backward and forward movements
		var normalizedTime = (currentStep + index) * 1f / sprites.Length;
		if (normalizedTime > 1f)
		{
			--normalizedTime;
		}

		// advanced: transition animation on progress
		var t = curve.Evaluate(normalizedTime);
		return t;
	}
}
