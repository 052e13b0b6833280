/*
 * Shows the promotion popup for the game that MoreGame.Instance.indexMoreGame points at.
 * loadBgImage reads that game's image from the cached folder under persistentDataPath, makes it
 * the background and shows the popup. clickPlay records the game as shown, opens its link and
 * hides the popup; clickContinue only hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopupMoreGame : MonoBehaviour
{
	public SpriteRenderer spriteBg;

	// Use this for initialization
	void Awake()
	{

	}

	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
	/// <summary>
	/// đóng quảng cáo
	/// </summary>
	public void clickContinue()
	{
		gameObject.SetActive(false);
	}
	/// <summary>
	/// móa liên kết
	/// </summary>
	public void clickPlay()
	{
		DataSaveThem.ShowMoreGame(MoreGame.Instance.allMoreGame.listgame[MoreGame.Instance.indexMoreGame].name);
		Application.OpenURL(MoreGame.Instance.allMoreGame.listgame[MoreGame.Instance.indexMoreGame].link);
		gameObject.SetActive(false);
	}

	public IEnumerator loadBgImage(string _imgName)
	{
		using (WWW www = new WWW("file://" + Application.persistentDataPath + "/" + MoreGame.Instance.bookDir + "/" + System.IO.Path.GetFileName(_imgName)))
		{
			yield return www;
			spriteBg.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f), 1.0f);
		}
		gameObject.SetActive(true);
		// Once this flag is set, CheckOpenMoreGame returns false.
		MoreGame.isFirstOpenMoreGame = true;
	}
}
