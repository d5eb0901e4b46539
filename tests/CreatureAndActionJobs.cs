// Jobs 17-21 of DESIGN §5: enemies, fishing, object actions, fortune wheel, daily bonus.
using System.Linq;
using UnityEngine;
using Xunit;

public class CreatureAndActionJobs
{
	/// <summary>
	/// Live enemies in the controller's list order, skipping entries that compare equal to null, so
	/// once one dies the indexes of the rest shift down.
	/// </summary>
	static Enemy[] Enemies()
	{
		return MainController.Instance.enemy_controller.list_of_enemies.Where(e => e != null).ToArray();
	}

	[Fact]
	public void Job17_EnemiesSpawnChaseBiteFleeRespawnAndGoOffScreen()
	{
		var p = new Play();
		// The seed is set before the island loads so the spawned enemies, their names and their
		// order, as the next assertion spells them out, repeat on every run.
		UnityEngine.Random.InitState(17);
		p.Island();
		Assert.Equal("Wolf-1 Rabbit-2 Rabbit-3", string.Join(" ", Enemies().Select(e => e.name)));
		// Both are held by reference, because Enemies()[0] stops meaning the wolf once it dies.
		Enemy wolf = Enemies()[0], rabbit = Enemies()[1];
		Vector3 den = wolf.Position;
		// Hit from afar, a coward takes its flight speed.
		Enemies()[2].TakeDamage(1, MainController.Instance.player);
		Assert.Equal(5, Enemies()[2].GetComponent<UnityEngine.AI.NavMeshAgent>().speed);
		p.Do("click 2 1", "wait 3", "press Option 1", "wait 2", "press Backpack", "press Slot 1", "press Use", "press Backpack");
		// Clicking a few units off the den and waiting lets the wolf come at the player; the wolf
		// leaving den and the HP bar dropping below full show the chase and the bite.
		p.Do("click " + (den.x - 4) + " " + (den.z + 3), "wait 8");
		Assert.NotEqual(den, wolf.Position);
		float hp = ItemJobs.Fill(p.Screen(), "HP Bar Fill");
		Assert.True(hp < 1, p.last);
		p.Do("click " + wolf.Position.x + " " + wolf.Position.z, "press Option 1", "wait 6");
		Assert.True(wolf.Dead);
		// It bit on between the axe's blows.
		Assert.True(ItemJobs.Fill(p.Screen(), "HP Bar Fill") < hp - .05f, p.last);
		// The coward runs at its flight speed (5) when the player comes near; roaming is at 1.5.
		float fastest = 0;
		p.Do("click " + (rabbit.Position.x + 3) + " " + (rabbit.Position.z - 3));
		// Each pass measures the distance covered in one second, so the maximum is the top speed:
		// above 3 can only come from the flight speed of 5, not from roaming at 1.5.
		for (int i = 0; i < 12; i++)
		{
			Vector3 r = rabbit.Position;
			p.Do("wait 1");
			fastest = Mathf.Max(fastest, Vector3.Distance(r, rabbit.Position));
		}
		Assert.True(fastest > 3, fastest + "");
		// By now the dead wolf has been destroyed, so the held reference compares equal to null.
		Assert.True(wolf == null);
		p.Do("wait 25");
		// Spawned names carry one running count across kinds (Wolf-1, Rabbit-2, Rabbit-3), so the
		// respawned wolf is Wolf-4.
		Assert.Contains("Wolf-4", Enemies().Select(e => e.name));
	}

	[Fact]
	public void Job18_FishingCatchesAFish()
	{
		var p = new Play().Island();
		p.Do("click 1 -2", "wait 3", "press Option 1", "wait 2", "press Backpack", "press Slot 1", "press Use", "press Backpack");
		p.Do("click 0 -15", "wait 8", "click 0 -22", "press Option 1", "wait 25");
		string s = p.Do("press Backpack", "screen");
		Assert.Contains("Slot 1 Icon: image ITEM6", s);
		Assert.True(ItemJobs.Fill(s, "Equipped Durability") < 1, s);
	}

	[Fact]
	public void Job19_SleepRotateOpenDoorAndEnterCave()
	{
		var p = new Play().Island();
		HourMin t = MainController.Instance.time_controller.GameTime;
		int before = t.H * 60 + t.M;
		p.Do("click -3 -8", "wait 5", "press Option 2", "wait 8");
		t = MainController.Instance.time_controller.GameTime;
		// Minutes of the day before and after; adding 1440 and taking the remainder handles a
		// sleep across midnight, e.g. 1320 before and 365 after gives (365 - 1320 + 1440) % 1440 =
		// 485, inside 480 to 500.
		int slept = (t.H * 60 + t.M - before + 1440) % 1440;
		Assert.InRange(slept, 480, 500);
		GameObject door = GameObject.Find("Door");
		p.Do("click 2 -8", "wait 4", "press Option 2", "wait 1", "click 2 -8", "wait 1", "press Option 3", "wait 1");
		Assert.False(door.GetComponent<Animator>().GetBool("Closed"));
		// The precision argument rounds both values to one decimal, so an angle such as 89.96
		// still matches 90.
		Assert.Equal(90, door.transform.eulerAngles.y, 1);
		string s = p.Do("click 2 1", "wait 5", "press Option 1", "wait 2", "click 14 12", "wait 20", "press Backpack", "screen");
		Assert.StartsWith("scene: Level1A", s);
		Assert.Contains("Slot 1 Icon: image ITEM3", s);
	}

	[Fact]
	public void Job20_FortuneWheelPaysTheRewardUnderItsAngle()
	{
		var p = new Play().Island();
		StaticData.Coins = 1;
		p.Do("click 0 -12", "wait 6");
		var wheel = Object.FindObjectOfType<FortuneWindow>();
		// Rewards: wood, stone, 2 berries, arrows, fish, axe, a 60 degree sector each from the top.
		wheel.min_rotation = wheel.max_rotation = 3 * 360 + 30;
		string s = p.Do("press Spin For Coin", "wait 6", "screen");
		Assert.Contains("Fortune Coins: \"0\"", s);
		// The wheel starts at 90 degrees; six prizes of 60 degrees, counted backwards.
		float degree = (wheel.rotation_wheel.localEulerAngles.z + 90) % 360;
		string prize = System.Text.RegularExpressions.Regex.Match(s, "Prize " + (6 - (int)(degree / 60)) + ": image (\\w+)").Groups[1].Value;
		Assert.Contains("Prize Icon: image " + prize, s);
		Assert.Contains("Prize Count: \"2\"", s);
		// The second spin is pinned 180 degrees further round, so it lands on a different sector.
		wheel.min_rotation = wheel.max_rotation = 3 * 360 + 210;
		Assert.Contains("Ad shown: rewardedVideo", p.Do("press Take Prize", "press Spin For Ad", "wait 4"));
		s = p.Screen();
		Assert.Contains("Prize Popup", s);
		Assert.DoesNotContain("Prize Count", s);
		Assert.Equal(new[] { 3, 4, 4 }, MainController.Instance.player.backpack.GetContainer().Select(x => x.id));
	}

	[Fact]
	public void Job21_DailyBonusOncePerDateFirstChestFree()
	{
		var p = new Play();
		Assert.Contains("Daily Bonus", p.Do("press Play", "press Island 1", "wait 3", "screen"));
		string s = p.Do("press Bonus Chest 1", "wait 1", "screen");
		Assert.DoesNotContain("Ad shown", s);
		Assert.Contains("Bonus Popup", s);
		// Only the chests still closed ask for an ad.
		Assert.DoesNotContain("Bonus Chest 1 For Ad", s);
		Assert.Contains("Bonus Chest 2 For Ad", s);
		// With no ad to be had, the chest stays closed for later.
		var ready = typeof(UnityEngine.Advertisements.Advertisement).GetProperty("isInitialized");
		ready.SetValue(null, false);
		s = p.Do("press Take Bonus", "press Bonus Chest 2", "screen");
		ready.SetValue(null, true);
		Assert.Contains("Bonus Chest 2 Image: image ITEM7", s);
		Assert.Contains("Ad shown: rewardedVideo", p.Do("press Bonus Chest 2"));
		// After the restart the bonus must not be offered again, since it is given once per date.
		p = p.Restart();
		Assert.DoesNotContain("Daily Bonus", p.Do("press Play", "press Island 1", "wait 3", "screen"));
	}
}
