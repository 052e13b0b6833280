/*
 * Grants lucky tickets over time while the object is enabled. Once per day it adds three tickets,
 * and each time a countdown stored in player progress reaches zero it adds one and restarts the
 * countdown at 3600 seconds. A coroutine started in OnEnable ticks the countdown each second,
 * restarts itself after each grant, and keeps unlockTicketTime as the local time when the next
 * ticket arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ApplicationCore.Singletons;
using PlayerData;
using UnityEngine;

public class LuckyDrawTimeHandler : MonoBehaviour
{
    public DateTime unlockTicketTime;

    private void OnEnable()
    {
        this.StartCoroutine(this.UpdateTicketData());
    }

    public int GetTotalSecondsToUnlockTicket()
    {
        return (this.unlockTicketTime - DateTime.Now).Seconds;
    }

    public int GetTotalMinutesToUnlockTicket()
    {
        return (this.unlockTicketTime - DateTime.Now).Minutes;
    }

    private IEnumerator UpdateTicketData()
    {
        // Wait for data loaded
        yield return null;

        // Compares only the day of the year, 1 to 366, against the saved value. The default of 0
        // never matches, so the first run always grants.
        if(DateTime.Now.DayOfYear != PlayerPrefs.GetInt("LastDayRecieveFreeTicket", 0))
        {
            PlayerDataHandler.Instance.Data.PlayerProgress.LuckyTicket += 3;
            PlayerPrefs.SetInt("LastDayRecieveFreeTicket", DateTime.Now.DayOfYear);
        }
        this.unlockTicketTime = DateTime.Now + TimeSpan.FromSeconds(PlayerDataHandler.Instance.Data.PlayerProgress.TimeUntilNextTicket);
        int delay = PlayerDataHandler.Instance.Data.PlayerProgress.TimeUntilNextTicket;
        int count = 0;
        var iDelay = new WaitForSeconds(1);
        // The do-while waits at least one second even when the stored countdown is already zero or
        // negative.
        do
        {
            yield return iDelay;
            count++;
            PlayerDataHandler.Instance.Data.PlayerProgress.TimeUntilNextTicket -= 1;
        } while (count < delay);

        PlayerDataHandler.Instance.Data.PlayerProgress.LuckyTicket++;
        PlayerDataHandler.Instance.Data.PlayerProgress.TimeUntilNextTicket = 3600;
        this.unlockTicketTime = DateTime.Now + TimeSpan.FromSeconds(PlayerDataHandler.Instance.Data.PlayerProgress.TimeUntilNextTicket);

        this.StartCoroutine(this.UpdateTicketData());
    }	
}
