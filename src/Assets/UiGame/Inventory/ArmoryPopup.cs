/*
 * Hosts the armory screen and shows either the inventory panel or the character panel, never both.
 * It opens on the inventory and fires a tutorial event. Back loads the menu scene and reports how
 * long the screen stayed open.
 */
using UnityEngine;

public class ArmoryPopup : MonoBehaviour
{
    [SerializeField] private tk2dUIItem btnBack;
    [SerializeField] private InventoryPopup inventory;
    [SerializeField] private CharacterPopup character;

    private float timeEnterInventory;

    private void Awake()
    {
        btnBack.OnClick += Back;
        // The time is taken in Awake, so the analytics value in Back is the seconds since the
        // popup was created.
        timeEnterInventory = Time.time;
    }

    private void Start()
    {
        OpenInventory();
        DuumEventManager.Instance.SendMessage( new DuumMessage(DuumMessageType.OnTutorialEventFire, new int[]{3}));
    }

    public void OpenInventory()
    {
        inventory.Show();
        character.Hide();
    }

    public void OpenCharacter()
    {
        inventory.Hide();
        character.Show();
    }

    public void OpenUpgrade()
    {

    }

    private void Back()
    {
        SceneTools.LoadScene("MenuScreen");
        AnalyticsClient.Instance.setAnalyticValue("inventory", "time_in_inventory", Time.time - timeEnterInventory);
    }
}
