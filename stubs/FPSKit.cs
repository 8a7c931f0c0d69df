// Stand-in for the first-person player kit the game is built on (input, weapons, player health,
// enemies), with the static events the game added to it. The world is not simulated: hits come from
// the host through ApplyDamage, and the kit's auto-aim (FPSPlayer.OnFirePressed) is not rebuilt.
using UnityEngine;
using UnityEngine.UI;

/// <summary>The player's input, read by the kit each frame.</summary>
public class InputControl : MonoBehaviour {
	public bool fireHold, toggleState, reloadHold, sprintHold, forwardHold, grenadePress;
	public int selectedGun;

	public void FirePressed (bool pressed) {
		fireHold = pressed;
	}

	public void TogglePressed () {
		toggleState = !toggleState;
	}

	public void ReloadPressed (bool pressed) {
		reloadHold = pressed;
	}

	public void SprintButtonPressed (bool pressed) {
		sprintHold = pressed;
	}

	public void ForwardButtonPressed (bool pressed) {
		forwardHold = pressed;
	}

	public void GrendadePressed () {
		grenadePress = true;
	}

	public void SwitchGunsPressed (int gun) {
		selectedGun = gun;
	}
}

public class PlayerWeapons : MonoBehaviour {
	public int firstWeapon;
}

/// <summary>The gun in hand: spends a bullet on each new fire press and fills the clip on a reload.</summary>
public class WeaponBehavior : MonoBehaviour {
	public delegate void UpdateBullets (string bulletsCount);

	public static event UpdateBullets UpdateBulletsCount;

	public int clipSize = 30, bulletsInClip = 30, reserve = 90;
	InputControl input;
	bool wasFiring, wasReloading;

	void Start () {
		input = transform.parent.GetComponent<InputControl> ();
	}

	void Update () {
		bool fired = input.fireHold && !wasFiring && bulletsInClip > 0;
		bool reloaded = input.reloadHold && !wasReloading;
		wasFiring = input.fireHold;
		wasReloading = input.reloadHold;
		if (fired)
			bulletsInClip--;
		if (reloaded) {
			int taken = System.Math.Min (clipSize - bulletsInClip, reserve);
			bulletsInClip += taken;
			reserve -= taken;
		}
		if ((fired || reloaded) && UpdateBulletsCount != null)
			UpdateBulletsCount (bulletsInClip + "/" + reserve);
	}
}

public class FPSPlayer : MonoBehaviour {
	public delegate void UpdateHealth (float normalizedHp);

	public delegate void ShowHp ();

	public delegate void FirePressed (bool pressed);

	public static event UpdateHealth UpdateHealthPoints;
	public static event ShowHp ShowHpButton;
	public static event FirePressed OnFirePressed;

	public float hitPoints = 100, maximumHitPoints = 100;

	public void HealPlayer (float amount, bool unused) {
		hitPoints = Mathf.Clamp (hitPoints + amount, 0, maximumHitPoints);
		ReportHealth ();
	}

	/// <summary>host: a hit from the world.</summary>
	public void ApplyDamage (float damage) {
		hitPoints = Mathf.Clamp (hitPoints - damage, 0, maximumHitPoints);
		if (hitPoints <= 0)
			GameConstants.playerDied = true;
		ReportHealth ();
		if (hitPoints > 0 && PlayerPrefs.GetInt (MyPlayerPrefs.healthPacks, 1) > 0 && ShowHpButton != null)
			ShowHpButton ();
	}

	void ReportHealth () {
		if (UpdateHealthPoints != null)
			UpdateHealthPoints (hitPoints / maximumHitPoints);
	}
}

/// <summary>An enemy: on the minimap while it is enabled, dead at 0 hit points.</summary>
public class CharacterDamage : MonoBehaviour {
	public delegate void UpdateEnemyCount ();

	public static event UpdateEnemyCount EnemyDied;

	public float hitPoints = 100;
	public Image mapIcon;

	void Start () {
		MapManager.RegisterMapObject (gameObject, mapIcon);
	}

	void OnDisable () {
		MapManager.RemoveMapObject (gameObject);
	}

	/// <summary>host: a hit from the world.</summary>
	public void ApplyDamage (float damage) {
		if (hitPoints <= 0)
			return;
		hitPoints -= damage;
		if (hitPoints > 0)
			return;
		if (EnemyDied != null)
			EnemyDied ();
		gameObject.SetActive (false);
	}
}
