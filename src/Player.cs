/*
 * Holds the player's money and upgrade levels, loading them from PlayerPrefs on construction and
 * writing them back with Save.
 */
using System.Collections;
using UnityEngine;

public class Player {
	public int moneys;
	public int upgradeControlLevel;
	public int upgradeSpinningLevel;
	public Hashtable stats;
	
	public Nationality currentNation;
	
	public Player() {
		this.Load();
	}

	/// <summary>
	/// Deducts only in memory, so the caller must call Save to persist; when money is short nothing
	/// changes.
	/// </summary>
	public bool Pay(int amount) {
		if(this.moneys >= amount) {
			this.moneys -= amount;
			return true;
		} else {
			Debug.LogWarning("Not enough moneys (" + amount + "/" + this.moneys + ")");
			return false;
		}
	}

	public bool CanPay(int amount) {
		return this.moneys >= amount;
	}
	
	/// <summary>
	/// Only money and the two upgrade levels are stored; stats and currentNation are not.
	/// </summary>
	public void Save() {
		PlayerPrefs.SetInt("PlayerMoney", this.moneys);
		PlayerPrefs.SetInt("PlayerControl", this.upgradeControlLevel);
		PlayerPrefs.SetInt("PlayerSpin", this.upgradeSpinningLevel);
		PlayerPrefs.Save();
	}
	
	public void Load() {
		// Defaults for a first run: 1000 money and level 0 upgrades.
		this.moneys = PlayerPrefs.GetInt("PlayerMoney", 1000);
		this.upgradeControlLevel = PlayerPrefs.GetInt("PlayerControl", 0);
		this.upgradeSpinningLevel = PlayerPrefs.GetInt("PlayerSpin", 0);
	}
}
