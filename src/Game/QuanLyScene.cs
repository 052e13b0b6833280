using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Android back key ("quản lý scene"): panels and popups register the method that closes them, and the
/// back key calls it on the one registered last that is still open. While a tutorial step shows
/// (isTutActive), the back key does nothing.
/// </summary>
public class QuanLyScene : MonoBehaviour
{
    private static QuanLyScene instance;

    public bool isTutActive;

    private readonly List<InfoScene> infoScenes = new List<InfoScene>();

    public static QuanLyScene Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<QuanLyScene>();
                if (instance == null)
                {
                    instance = new GameObject("QuanLyScene").AddComponent<QuanLyScene>();
                }
            }
            return instance;
        }
    }

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void addInfoAction(GameObject objTarget, string methodBack)
    {
        infoScenes.Add(new InfoScene(objTarget, methodBack));
    }

    public void removeInfoAction(GameObject objTarget)
    {
        infoScenes.RemoveAll(info => info.objTarget == objTarget);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !isTutActive)
        {
            Back();
        }
    }

    private void Back()
    {
        while (infoScenes.Count > 0)
        {
            InfoScene top = infoScenes[infoScenes.Count - 1];
            if (top.objTarget != null && top.objTarget.activeInHierarchy)
            {
                top.objTarget.SendMessage(top.MethodBack, SendMessageOptions.DontRequireReceiver);
                return;
            }
            infoScenes.RemoveAt(infoScenes.Count - 1);
        }
    }
}
