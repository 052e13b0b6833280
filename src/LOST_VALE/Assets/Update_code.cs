using System;
using System.Collections;
using System.Collections.Generic;
using ApplicationCore.Singletons;
using GlobalData;
using Guns;
using PlayerData;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShopPopup : MonoBehaviour
{
	[SerializeField] private tk2dUIToggleButtonGroup     toggleGroup;
	[SerializeField] private ShopTabView[]             shopTabViews;


	private void Start()
	{
		var shopType = ShopHelper.ProductType;
		toggleGroup.SelectedIndex = (int)shopType - 1;
		toggleGroup.gameObject.SetActive(true);
        try
        {
            DuumEventManager.Instance.SendMessage(new DuumMessage(DuumMessageType.OnTutorialEventFire, new int[] { (int)TutEvent.ShopPanel }));
        }
        catch (System.Exception)
        {}
        switch (shopType)
		{
			case ShopProductType.Pack:
				OpenPackTab();
				break;
			case ShopProductType.Gun:
				OpenGunTab();
				break;
			case ShopProductType.Item:
				OpenItemTab();
				break;
			case ShopProductType.Gold:
				OpenGoldTab();
				break;
		}
	}

	public void OpenPackTab()
	{
		DisplayTab(ShopProductType.Pack);
	}

	public void OpenGunTab()
	{
		DisplayTab(ShopProductType.Gun);
	}

	public void OpenItemTab()
	{
		DisplayTab(ShopProductType.Item);
	}

	public void OpenGoldTab()
	{
		DisplayTab(ShopProductType.Gold);
	}

	public void Back()
	{
		SceneTools.LoadPreviouScene();
	}

	private void DisplayTab(ShopProductType type)
	{
		for (var i = 0; i < shopTabViews.Length; ++i)
		{
			if (i == (int)type - 1)
			{
				shopTabViews[i].Show();
			}
			else
			{
				shopTabViews[i].Hide();
			}
		}
	}
}

public class ShopProductView : BaseInventoryItemView
{
	[SerializeField] private tk2dSprite[]     productIcons;
	[SerializeField] private tk2dTextMesh    textDescription;
	[SerializeField] private tk2dTextMesh            textCash;
	[SerializeField] private tk2dTextMesh            textGold;
	[SerializeField] private tk2dTextMesh            textSale;

	[SerializeField] private GameObject          baseContainer;
	[SerializeField] private GameObject          infoContainer;
	[SerializeField] private GameObject           saleContainer;

    [SerializeField] private GameObject goldContainer;
    [SerializeField] private GameObject cashContainer;

    private ShopProductData productData;

	private const string SALE_FORMAT = "{0}%\nValue";
	private const string CASH_FORMAT = "${0}";

	public override void Show(BaseCollectedData collectedData)
	{
		gameObject.SetActive(true);
		this.collectedData = collectedData;
		productData = SingletonMonoBehaviour<ShopDataHandler>.Instance.Config.GetProduct(collectedData.CollectId);
		DisplayProduct();

        AdsCtr.FindGameObject(AdsCtr.FindGameObject(gameObject, "btn-buy-gold"), "Text").GetComponent<tk2dTextMesh>().text = "购买";
    }

	protected override string GetName()
	{
		return LanguageManager.GetText(productData.name);
	}

	protected override void SetIcon()
	{
		var type = (int)productData.type - 1;

		switch (productData.type)
		{
			case ShopProductType.Gun:
				productIcons[type].SetSprite(productData.productID.ToString());
				break;
			case ShopProductType.Item:
				ItemHelper.SetItemIcon(productIcons[type], (ItemType)productData.productID);
				break;
			default:
				productIcons[type].SetSprite(productData.icon);
				break;
		}

		for (var i = 0; i < productIcons.Length; ++i)
		{
			productIcons[i].gameObject.SetActive(i == type);
		}
	}

	public override void SetSelected(bool isSelected)
	{
	}

	private void DisplayProduct()
	{
		SetIcon();
		lbName.text = GetName();

		textDescription.text = LanguageManager.GetText(productData.description);
		textCash.text = InAppPurchaseMain.Instance.GetPriceStr(productData.sku);
		textGold.text = TextUtilities.NumberStandardization(productData.goldPrice);
		textSale.text = string.Format(SALE_FORMAT, productData.saleValue);

		saleContainer.SetActive(productData.saleValue > 0);

        goldContainer.SetActive(productData.goldPrice > 0);

        cashContainer.SetActive(productData.realPrice > 0);

        CloseDescription();
	}

	public void OpenDescription()
	{
		baseContainer.SetActive(false);
		infoContainer.SetActive(true);
	}

	public void CloseDescription()
	{
		baseContainer.SetActive(true);
		infoContainer.SetActive(false);
	}

	public void BuyByCash()
	{
		ShopHelper.BuyProductByCash(productData.id);
	}

	public void BuyByGold()
	{
		if (productData.type == ShopProductType.Item)
		{
			SignalManager.Instance.showShopMultipleBuyPanelSignal.Dispatch(productData.id);
		}
		else
		{
			ShopHelper.BuyProductByGold(productData.id, 1);
		}
	}
}

public class ShopRowView : BaseInventoryRowView
{
}

public class ShopTabView : ScrollableInventoryView
{
	public ShopProductType productType;

	protected override string GetRowPrefabPath()
	{
		return "UiGame/Shop/ShopRow";
	}

	protected override void OnSelectItem(tk2dUIItem target)
	{
	}

	public void Show()
	{
		var products = GetProducts();
		ShowInventory(products);
	}

	private BaseCollectedData[] GetProducts()
	{
		var products = SingletonMonoBehaviour<ShopDataHandler>.Instance.Config.GetProductsByType(productType);
		var baseCollectedData = new List<BaseCollectedData>();

		for (var i = 0; i < products.Length; ++i)
		{
			if (IsValidProduct(products[i]))
			{
				baseCollectedData.Add(new BaseCollectedData(products[i].id));
			}
		}

		return baseCollectedData.ToArray();
	}

	protected virtual bool IsValidProduct(ShopProductData productData)
	{
		return true;
	}
}

public class FlagButton : MonoBehaviour
{
	[SerializeField] private Language language;
	[SerializeField] private tk2dSprite       highlight;
	[SerializeField] private LanguageButtonController languageButton;

	private void OnEnable()
	{
		if (language == SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage)
			highlight.transform.position = transform.position;
	}

	public void OnClickFlag()
	{
		languageButton.OnChangeFlag(language);
		highlight.transform.position = transform.position;
	}
}

public class LanguageButtonController : MonoBehaviour
{
	int currentLanguage;
	[SerializeField] tk2dSprite flagSprite;
	[SerializeField] tk2dTextMesh[] tkTexts;
	[SerializeField] GameObject flagCollectionPanel;
	LanguageControl languageControl;

	private void Start()
	{
		languageControl = FindObjectOfType<LanguageControl>();
		languageControl.ChangeLanguage(SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage);
		flagSprite.SetSprite(SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage.ToString());

        foreach (var item in tkTexts)
		{
            item.ChangeLanguage();
		}

		GameObject.Find("BtnLanguage/ButtonGraphic").SetActive(false);
		GameObject.Find("BtnLanguage/AnimatedSprite").SetActive(false);
		GameObject.Find("BtnLanguage/IconText").SetActive(false);
	}

	public void OnClickOk()
	{
		flagCollectionPanel.SetActive(false);
		QuanLyScene.Instance.removeInfoAction(this.gameObject);
		SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage = (Language)currentLanguage;
		flagSprite.SetSprite(((Language)currentLanguage).ToString());
		languageControl.ChangeLanguage((Language)currentLanguage);

		foreach (var item in tkTexts)
		{
            item.ChangeLanguage();
        }
	}

	public void OnChangeFlag(Language language)
	{
		currentLanguage = (int)language;
	}

	public void OnClickFlag()
	{
		flagCollectionPanel.SetActive(true);
		currentLanguage = (int)SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage;

        QuanLyScene.Instance.addInfoAction(this.gameObject, "ClickBackAndroid");
    }

    private void ClickBackAndroid()
    {
        flagCollectionPanel.SetActive(false);

        QuanLyScene.Instance.removeInfoAction(this.gameObject);
    }
}

public class SplashScreen : MonoBehaviour
{
	[SerializeField] private Story.StoryPopup     storyPopup;

    private float backBtnTimeCount = 0f;
    void Start()
    {
        AdsCtr.loadAd(0);
    }

    void Update()
    {
        
    }

    public static void ShowToast(string message)
    {
        AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
            AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", message);
            AndroidJavaClass toast = new AndroidJavaClass("android.widget.Toast");
            toast.CallStatic<AndroidJavaObject>("makeText",
            currentActivity.Call<AndroidJavaObject>("getApplicationContext"),
                            javaString,
                            0).Call("show");
        }));
    }

	private void clickTapToPlay()
	{
        if (SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.PlayerProgress.FinishedTutorialLevel == true)
        {
            GoToMenuScreen();
        }
        else
        {
            var OnComplete = new System.Action(GoToTutorialLevel);
            storyPopup.Play(OnComplete);
        }
    }

	private void GoToMenuScreen()
	{
		LoadingScene.nameNextScene = "MenuScreen";
		SceneManager.LoadScene("LoadingScene");
	}

	private void GoToTutorialLevel()
	{
		SingletonMonoBehaviour<LevelDataHandler>.Instance.CurrentLevel = LevelDataHandler.LoadLevelDataFromFirebase(0, 1);
		LoadingScene.nameNextScene = SingletonMonoBehaviour<LevelDataHandler>.Instance.CurrentLevel.UsedUnityScene;
		LoadingScene.isGameplayScene = true;
		SceneManager.LoadScene("LoadingScene");
	}
}

namespace Story
{
	public class StoryPopup : MonoBehaviour
	{
		[SerializeField] private GameObject    storyContainer;
		[SerializeField] private float                duration;

		public void Play(Action callback)
		{
			storyContainer.SetActive(true);
			StartCoroutine(DelayCallback(callback));
		}

		private IEnumerator DelayCallback(Action callback)
		{
			yield return new WaitForSeconds(duration);

			if (callback != null)
			{
				callback();
			}
		}
	}
}

public class SpeechText : MonoBehaviour
{
	[SerializeField] private Text    textComponent;
	[SerializeField] private float            speechAnimTime;

	public void ShowSpeech(string speech)
	{
		StartCoroutine(ShowSpeechLetterByLetter(speech));
	}

	public void ShowFullSpeechAtOnce(string speech)
	{
		textComponent.text = speech;
	}

	private IEnumerator ShowSpeechLetterByLetter(string speech)
	{
		// clear previous speech
		textComponent.text = string.Empty;

		// calc delay time per each letter
		var delayForEachLetter = speechAnimTime / speech.Length;

		// display speech by increase string one character each time
		for (var i = 0; i < speech.Length; ++i)
		{
			if (speech[i] == '\\' && speech[i + 1] == 'n')
			{
				textComponent.text += '\n';
				i++;
			}
			else
			{
				textComponent.text += speech[i];
			}

			yield return new WaitForSecondsRealtime(delayForEachLetter);
		}
	}
}

public class TutorialController : MonoBehaviour
{
	public List<Tutorial> registerTutorials;
	public List<Tutorial> activeTutorials = new List<Tutorial>();

	private ShowOpenBoxParameters openBoxParam;

	IEnumerator Start()
	{
		if(PlayerPrefs.GetInt("FirstTimeRunTutorial",0) == 0)
		{
			for (int i = 0; i < registerTutorials.Count; i++)
			{
				registerTutorials[i].isCompleted = false;
			}
			SaveToJson();
			PlayerPrefs.SetInt("FirstTimeRunTutorial", 1);
		}

		yield return null;
		StartCoroutine(RegisterAllTutorials());
	}

	private void OnApplicationQuit()
	{
		SaveToJson();
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus == true)
		{
			SaveToJson();
		}
	}

	public IEnumerator RegisterAllTutorials()
	{
		LoadFromJson();
		yield return new WaitForSeconds(0.1f);
		activeTutorials.Clear();

		foreach (var tut in registerTutorials)
		{
			if (tut.isCompleted == false)
				tut.Register();
		}
	}

	public void SaveToJson()
	{
		var filePath = Application.persistentDataPath + "/TUTORIALS/";

		if (System.IO.File.Exists(Application.persistentDataPath + "/TUTORIALS/") == false)
			System.IO.Directory.CreateDirectory(filePath);

		for (int i = 0; i < registerTutorials.Count; ++i)
		{
			registerTutorials[i].SaveToJson();
		}
	}

	void LoadFromJson()
	{
		for (int i = 0; i < registerTutorials.Count; ++i)
		{
			registerTutorials[i].LoadFromJson();
		}
	}
}

public class TutorialPanel : MonoBehaviour
{
	[HideInInspector] public UnityEvent e_OnClickMaskBtn;

	[SerializeField] private GameObject          tutorialPanel;
	[SerializeField] private ItemType                  itemType;

	public void OnClickMaskBtn()
	{
		e_OnClickMaskBtn.Invoke();
	}

	public void DelayOpen(int delay, bool itemTut = true)
	{
		StartCoroutine(Delay(delay, itemTut));
	}

	private IEnumerator Delay(int delay, bool itemTut)
	{
		yield return new WaitForSecondsRealtime(delay - 1);
		if (itemTut == true)
		{
			SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.ItemInventory.AddItem(itemType, 1);
			FindObjectOfType<ItemButtonsInitializer>().InitItemButtons();
			yield return new WaitForSeconds(1f);
			Time.timeScale = 0;
		}
		else if (FindObjectOfType<LevelView>() != null)
		{
			FindObjectOfType<ChapterViewController>().OnClickBackToGalaxy();
		}
		tutorialPanel.SetActive(true);
	}
}

public class TutorialPopupController : MonoBehaviour
{
	[SerializeField] private LevelSpecificTutorial[]                  levelSpecificTutorials;
	[SerializeField] private SpeechText                                               speechText;
	[SerializeField] private UiGameplayController                        mainUI;

	private string speech;

	private void Awake()
	{
		speechText.gameObject.SetActive(false);
	}

	public void ShowTutorial()
	{
        var levelID = SingletonMonoBehaviour<LevelDataHandler>.Instance.CurrentLevel.ID;
        var state = SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.PlayerProgress
            .GetNewestLevel(levelID / 100).State;
        if(levelID != 0 && state != 1)
        {
            gameObject.SetActive(false);
            return;
        }

        QuanLyScene.Instance.addInfoAction(this.gameObject, "Continue");

        QuanLyScene.Instance.isTutActive = true;
        
        gameObject.SetActive(true);
		mainUI.gameObject.SetActive(false);

		var id = levelID.ToString();

		for (var i = 0; i < levelSpecificTutorials.Length; i++)
		{
			if (levelSpecificTutorials[i].gameObject.name == id)
			{
				levelSpecificTutorials[i].gameObject.SetActive(true);
				speech = LanguageManager.GetText(levelSpecificTutorials[i].Key);
				speechText.gameObject.SetActive(true);
				speechText.ShowSpeech(speech);
			}
			else
			{
				levelSpecificTutorials[i].gameObject.SetActive(false);
			}
		}

		Time.timeScale = 0;

        GameObject BtnContinue = GameObject.Find("UIGroup/Canvas/TutorialPopup/Background/Continue/Text");
        GameObject TextJoystick = GameObject.Find("UIGroup/Canvas/TutorialPopup/Background/Tutorials/0/HandText");
        GameObject TextFire = GameObject.Find("UIGroup/Canvas/TutorialPopup/Background/Tutorials/0/FireText");

        if (BtnContinue != null)
        {
            BtnContinue.GetComponent<Text>().text = "继续";
        }
        if (TextJoystick != null)
        {
            TextJoystick.GetComponent<Text>().text = "拖动以瞄准";
        }
        if (TextFire != null)
        {
            TextFire.GetComponent<Text>().text = "射击";
        }
    }

	public void Continue()
	{
        QuanLyScene.Instance.removeInfoAction(this.gameObject);

        QuanLyScene.Instance.isTutActive = false;

        Time.timeScale = 1;
		speechText.ShowFullSpeechAtOnce(speech);
		gameObject.SetActive(false);
		mainUI.gameObject.SetActive(true);
	}
}

[Serializable]
internal class LevelSpecificTutorial
{
	[SerializeField] private GameObject    uiObject;
	[SerializeField, Tooltip("Use '\\n' character to represent an Enter.")]
	private string key;

	public GameObject gameObject
	{
		get { return uiObject; }
	}

	public string Key
	{
		get { return key; }
	}
}

public class EnableByTutorial : MonoBehaviour
{
	public StateInTutorial stateInTutorial;

	void OnEnable()
	{
		var levelID = SingletonMonoBehaviour<GlobalData.LevelDataHandler>.Instance.CurrentLevel.ID;
		var levelIDType = LevelIDTypeChecker.GetType(levelID);
		if (levelIDType == PlayerData.LevelIDType.Tutorial)
		{
			if (stateInTutorial == StateInTutorial.Disable)
				gameObject.SetActive(false);
		}
		else
		{
			if (stateInTutorial == StateInTutorial.Enable)
				gameObject.SetActive(false);
		}
	}
}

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
