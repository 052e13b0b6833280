/*
 * Counts kills in a combo. Each OnKillEnemy message adds to the count and restarts the window, and
 * a coroutine shows the text and a bar draining over comboTime seconds. When no kill arrives in
 * time, the count resets.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ComboCounter : MonoBehaviour,IMessageHandler
{
	private int					enemyKilledInCombo = 0;
    /// <summary>
    /// Negative infinity makes the first kill always count as past any earlier combo, so it starts
    /// the coroutine.
    /// </summary>
    private float               lastTimeKill = float.NegativeInfinity;

    [SerializeField] int        comboTime;
    [SerializeField] Image      comboBar;
    private Image               fillBar;
    [SerializeField] Text       comboText;

    // Use this for initialization
    void Start ()
    {
        DuumEventManager.Instance.AddSubcriber(DuumMessageType.OnKillEnemy,this);
        // fillBar is the first child of comboBar and must carry an Image.
        fillBar = comboBar.transform.GetChild(0).GetComponent<Image>();
    }

    void OnDestroy()
    {
        DuumEventManager.Instance.RemoveSubcriber(DuumMessageType.OnKillEnemy, this);
    }

    IEnumerator UpdateCombo(){
        comboText.gameObject.SetActive(true);
        comboBar.gameObject.SetActive(true);
        float timeSinceLastKill;
        do{
            yield return null;
            timeSinceLastKill = Time.time - lastTimeKill;            
            // Example: with comboTime 3, a last kill at 10 s and the time now 11.5 s, the fill is
            // 0.5.
            fillBar.fillAmount = 1-(timeSinceLastKill/comboTime);
        }
        while(timeSinceLastKill < comboTime);
        enemyKilledInCombo = 0;
        comboText.gameObject.SetActive(false);
        comboBar.gameObject.SetActive(false);
    }

    public void Handler(DuumMessage message)
    {
        enemyKilledInCombo ++;
        // A gap longer than comboTime means no combo coroutine is running, so a new one starts.
        // Otherwise, updating lastTimeKill extends the running one.
        if(Time.time - lastTimeKill > comboTime){
            StartCoroutine(UpdateCombo());
        }
        lastTimeKill = Time.time;
        comboText.text = enemyKilledInCombo + " Kills";
    }
}
