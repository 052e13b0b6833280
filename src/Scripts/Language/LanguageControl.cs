/*
 * Picks and loads the game's display language and supplies a matching tk2d font. Awake keeps the
 * first instance and destroys later duplicates. Only on the first run does it map the device's
 * system language to a Language value, save it in the player data and set a PlayerPrefs flag so
 * that mapping does not run again. It then loads the language file for the stored choice.
 * ChangeLanguage switches the stored language and reloads the text, and getFontData returns the
 * font for LanguageManager.CurrentLanguage, loading it from Resources the first time it is needed.
 */
using UnityEngine;
using PlayerData;
using ApplicationCore.Singletons;

public class LanguageControl : MonoBehaviour
{
	/// <summary>
	/// Khi game chưa từng dùng tiếng Việt thì nếu user vào máy đang hiển thị tiếng Việt, sẽ hiển thị tiếng Việt cho user
	/// Nếu user không dùng tiếng Việt thì mặc định hiển thị theo ý muốn của designer
	/// </summary>
	public static Language defaultLanguage = Language.English;




	/// <summary>
	/// Fonts may be assigned in the Inspector; any left null is loaded from Resources by
	/// getFontData on first use.
	/// </summary>
	public tk2dFontData fontTQ, fontTA, fontThai, fontTQPhonThe, fontHindi, fontJapan, fontKorea;
	private static LanguageControl instance;

	public static LanguageControl Instance
	{
		get
		{
			return instance;
		}
	}

	void Awake()
	{
		if (instance != null)
		{
			Destroy(gameObject);
		}
		else
		{
			instance = this;
		}

		// The device-language mapping runs only while this flag is 0, so later starts keep
		// whatever language is stored in the player data instead of re-reading the device setting.
		if (PlayerPrefs.GetInt("firstLanguage_3", 0) == 0)
		{
			if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage = Language.Vietnamese;
			}
			else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
			{
				SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage = Language.TQ_GianThe;
			}
			else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
			{
				SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage = Language.TQ_PhonThe;
			}
			else if (Application.systemLanguage == SystemLanguage.Thai)
			{
				SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage = Language.Thai;
			}
			else if (Application.systemLanguage == SystemLanguage.Indonesian)
			{
				SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage = Language.Indo;
			}
			else if (Application.systemLanguage == SystemLanguage.Japanese)
			{
				SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage = Language.Japanese;
			}
			else if (Application.systemLanguage == SystemLanguage.Korean)
			{
				SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage = Language.Korea;
			}
			else
			{
				// Any other system language, for example French, falls back to defaultLanguage.
				// Hindi is never picked here and can only be reached through ChangeLanguage.
				SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage = defaultLanguage;
			}
			// SaveData runs before the flag is set, so the chosen language is stored before the
			// mapping is marked done.
			SingletonMonoBehaviour<PlayerDataHandler>.Instance.SaveData();
			PlayerPrefs.SetInt("firstLanguage_3", 1);
		}

		// This runs on every Awake and loads the text for the stored language, whether it was just
		// chosen or saved earlier.
		LanguageManager.LoadLanguageFile(SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage);




	}

	void Start()
	{

	}

	/// <summary>
	/// Logs the "accept" text in the current language, then loads Vietnamese and logs it again.
	/// Vietnamese stays loaded, but the stored language is not changed.
	/// </summary>
	public void setChangeLanguage()
	{
		string str = LanguageManager.GetText("accept");
		Debug.Log("en----" + str);
		LanguageManager.LoadLanguageFile(Language.Vietnamese);
		str = LanguageManager.GetText("accept");
		Debug.Log("vi----" + str);
	}

	public void ChangeLanguage(Language language)
	{
		// Sets the config value and reloads the text, but does not call SaveData.
		SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage = language;
		LanguageManager.LoadLanguageFile(language);
	}

	public tk2dFontData getFontData()
	{
		// Each case loads its font from Resources only while the field is null and then caches it
		// in that field, so later calls return the same object.
		switch (LanguageManager.CurrentLanguage)
		{
			// English, Vietnamese and Indonesian share fontTA.
			case Language.English:
			case Language.Vietnamese:
			case Language.Indo:
				if (fontTA == null)
				{
					// If the asset is missing, Resources.Load returns null and the GetComponent
					// call throws.
					fontTA =((GameObject)Resources.Load("UTM Eremitagedata")).GetComponent<tk2dFontData>();
				}
				return fontTA;
			case Language.TQ_GianThe:
				if (fontTQ == null)
				{
					fontTQ = ((GameObject)Resources.Load("FontTQdata")).GetComponent<tk2dFontData>();
				}
				return fontTQ;
			case Language.Thai:
				if (fontThai == null)
				{
					fontThai = ((GameObject)Resources.Load("ThaiFontdata")).GetComponent<tk2dFontData>();
				}
				return fontThai;
			case Language.TQ_PhonThe:
				if (fontTQPhonThe == null)
				{
					fontTQPhonThe = ((GameObject)Resources.Load("FontPhonThedata")).GetComponent<tk2dFontData>();
				}
				return fontTQPhonThe;
			case Language.Hindi:
				if (fontHindi == null)
				{
					fontHindi = ((GameObject)Resources.Load("FontHindidata")).GetComponent<tk2dFontData>();
				}
				return fontHindi;
			case Language.Japanese:
				if (fontJapan == null)
				{
					fontJapan = ((GameObject)Resources.Load("FontJapandata")).GetComponent<tk2dFontData>();
				}
				return fontJapan;
			case Language.Korea:
				if (fontKorea == null)
				{
					fontKorea = ((GameObject)Resources.Load("FontKoreadata")).GetComponent<tk2dFontData>();
				}
				return fontKorea;
			// A language without a case here, such as Hindi, gets no font back.
			default:
				return null;
		}
	}
}
