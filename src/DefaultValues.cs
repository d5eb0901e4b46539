/*
 * Holds game-wide constants, plus the sprite and audio lookups that LoadSprites and LoadAudio fill
 * by asset name from Resources.
 */
using System.Collections.Generic;
using UnityEngine;

public class DefaultValues
{
	public const int SaveDataCodeVersion = 2;

	public static Dictionary<string, Sprite> Sprites;
	public static Dictionary<string, AudioClip> Audio;


	public const int DefaultHP = 200; // HP by default
	public const int LowHp = 50; // LOW when character is ready to die

	public const int DefaultHunger = 125;
	public const int LowFood = 30;

	public static readonly KeyValuePair<int, int> SleepTime = new KeyValuePair<int, int>(8, 0); // hours, minutes



	public static float TimeToCatchFish
	{
		// Each read gives a new random wait from 5 to 10; a Random.value of 0.4 gives 7.
		get { return 5 + Random.value * 5; }
	}


	public const float BaseDamage = 2; // Player  Base Damage

	public const float MeleeRange = 2; // Player base melee range

	/// <summary>
	/// Nineteen ascending XP values, from 100 up to 5000.
	/// </summary>
	public static readonly int[] XPValues = new int[] { 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1200, 1400, 1600, 1800, 2000, 2500, 3000, 4000, 5000 };

	/// <summary>
	/// Default stats that use the melee range, an infinite maximum durability and no durability
	/// tracking.
	/// </summary>
	public static readonly EquipableItemInfo default_equiped_item_info = new EquipableItemInfo() { max_durability = float.PositiveInfinity, effective_range = MeleeRange, attack_cd = 1f, has_durability = false };


	public static void LoadSprites()
	{
		// Each call builds a new dictionary, and Dictionary.Add throws if two assets share a name.
		Sprites = new Dictionary<string, Sprite>();
		Sprite[] sprites_array = Resources.LoadAll<Sprite>("Image");

		foreach(Sprite spr in sprites_array)
			Sprites.Add(spr.name, spr);
	}

	public static void LoadAudio()
	{
		Audio = new Dictionary<string, AudioClip>();
		AudioClip[] clips = Resources.LoadAll<AudioClip>("Sounds");

		foreach (AudioClip cl in clips)
			Audio.Add(cl.name, cl);
	}
}
