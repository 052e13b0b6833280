/*
 * Groups the player's saved sections (progress, configuration, gun and item inventories, and event
 * progress) into one serializable object; the constructor creates each section new, so a fresh
 * save has all five set.
 */
using System;
using UnityEngine;

namespace PlayerData
{
	[Serializable]
	public class PlayerData
	{
		[SerializeField]
		private Progress progress;
		
		[SerializeField]
		private Configuration config;

		[SerializeField]
		private GunInventory gunInventory;

		[SerializeField]
		private ItemInventory itemInventory;

		[SerializeField]
		private EventProgress eventProgress;

		public PlayerData ()
		{
			progress = new Progress ();
			config = new Configuration ();
			this.gunInventory = new GunInventory ();
			this.itemInventory = new ItemInventory ();
			this.eventProgress = new EventProgress ();
		}

		public override string ToString ()
		{
			// Printing the player data prints only the progress summary.
			return this.PlayerProgress.ToString ();
		}

		public Progress PlayerProgress { get { return progress; } }
		public Configuration Config { get { return config; } }
		public GunInventory GunInventory { get { return gunInventory; } }
		public ItemInventory ItemInventory { get { return itemInventory; } }
		public EventProgress EventProgress { get { return eventProgress; } }
	}
}
