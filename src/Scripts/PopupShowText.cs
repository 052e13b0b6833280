using UnityEngine;

public class PopupShowText : MonoBehaviour
{
	public tk2dTextMesh textContent;
	public tk2dUIItem closeBtn;
	// Use this for initialization
	void Awake()
	{

	}

	void Start()
	{
	}

	void Hide()
	{
		Destroy(gameObject);
	}

	public void Show(string content, bool isBtnClose)
	{
		if (isBtnClose)
		{
			// Every call adds another handler, and Hide destroys the whole popup object.
			closeBtn.OnClick += Hide;
		}
		gameObject.SetActive(true);
		textContent.text = content;
	}

	// Update is called once per frame
	void Update()
	{

	}
}
