// Jobs 29-33 of DESIGN §5: map, messages, garden bed, camera, and the scene helpers.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the island and menu scenes through host commands and checks the objects placed, the UI's
/// transforms and the text on screen.
/// </summary>
public class SceneJobs
{
	/// <summary>
	/// Searches the scene roots, so it also finds objects that are inactive, which GameObject.Find
	/// skips.
	/// </summary>
	static GameObject Named(string name)
	{
		return Engine.Roots().Find(g => g.name == name);
	}

	/// <summary>
	/// Finds only active objects, and throws when none has the name.
	/// </summary>
	static Transform Ui(string name)
	{
		return GameObject.Find(name).transform;
	}

	[Fact]
	public void Job29_MapButtonWhenCarriedShowsTheMap()
	{
		var p = new Play().Island(1);
		// The map's button only shows while the map is carried.
		Assert.DoesNotContain("Open Map", p.Screen());
		// A built workbench is one of the objects the map marks.
		MainController.Instance.player.backpack.Add(new IORef(8));
		p.Do("press Backpack", "drag Slot 1 6 6", "wait 6");
		p.Do("press Map", "wait 3", "press Option 1", "wait 2", "press Open Map", "wait 1");
		string s = p.Screen();
		Assert.Contains("Map Image: image Map1", s);
		Assert.Contains("Map Icon(Clone): image ITEM8\n  Map Icon(Clone): image player", s);
		// Dropped, the map takes its button with it.
		p.Do("press Close Map", "wait 1", "press Slot 1", "press Drop", "wait 1");
		Assert.DoesNotContain("Open Map", p.Screen());
		// Picked up again while its button is still shrinking, the map keeps the button.
		p.Do("press ITEM20", "wait 2", "press Option 1", "wait 2", "press Slot 1", "press Drop", "press ITEM20", "press Option 1", "wait 2");
		Assert.Contains("Open Map", p.Screen());
	}

	[Fact]
	public void Job30_MessagesQueueWithIconAndXp()
	{
		var p = new Play().Island(1);
		p.Do("press Wood", "wait 2", "press Option 1", "wait 1", "press Stone", "wait 1", "press Option 1", "wait 1");
		p.Do("press Craft", "wait 0.5", "press Recipe 4");
		// The first message is the item added; the crafting message waits its turn.
		Assert.Contains("Message: \"added\"", p.Screen());
		p.Do("wait 8");
		string s = p.Screen();
		Assert.Contains("Message: \"Crafted\"", s);
		Assert.Contains("Message XP: \"+ 5 XP\"", s);
		Assert.Contains("Message Icon: image ITEM19", s);
	}

	[Fact]
	public void Job31_GardenBedGrowsAndRegrowsAfterHarvest()
	{
		var p = new Play().Island(1);
		// After 121 seconds the tomato has grown, and harvesting it puts ITEM17 in the backpack.
		p.Do("wait 121", "press Tomato", "wait 3", "press Option 1", "wait 3", "press Backpack");
		Assert.Contains("Slot 1 Icon: image ITEM17", p.Screen());
		// The harvested plant is inactive, so the host cannot find it to press.
		Assert.Contains("no active object named 'Tomato'", p.Do("press Tomato"));
		// Another 121 seconds later it has grown again and can be pressed without an error.
		Assert.DoesNotContain("error", p.Do("wait 121", "press Tomato"));
	}

	[Fact]
	public void Job32_CameraFollowsZoomsAndShakes()
	{
		var p = new Play().Island(1);
		Transform cam = Camera.main.transform, player = MainController.Instance.player.transform;
		p.Do("click 10 0", "wait 3");
		// After the walk the camera stands over the player, within one decimal place.
		Assert.Equal(player.position.x, cam.position.x, 1);
		float height = cam.position.y;
		// A 250-pixel pinch adds 0.1 to the zoom (1.5 in height), and no more while held.
		p.Do("pinch -250");
		Assert.Equal(height + 1.5f, cam.position.y, 2);
		float shake = 0;
		// Checked each frame, the largest distance from the camera's resting place measures the
		// shake.
		Action look = () => shake = Mathf.Max(shake, Vector3.Distance(cam.position, CameraZoom.RecomendedPosition));
		Engine.OnFrameEnd += look;
		// Felling a tree shakes the camera.
		p.Do("press Tree 4", "wait 3", "press Option 1", "wait 30");
		Engine.OnFrameEnd -= look;
		Assert.True(shake > .1f, "shake " + shake);
	}

	[Fact]
	public void Job33_MenuBackgroundsAnchorsAndDecorations()
	{
		var p = new Play();
		Camera cam = Camera.main;
		// Half is the orthographic size, so the view is 2 × half high and 2 × half × aspect wide.
		float half = cam.orthographicSize, width = 2 * half * cam.aspect;
		Assert.Equal(2 * half, GameObject.Find("Sky").GetComponent<Renderer>().bounds.size.y, 2);
		Assert.Equal(width, GameObject.Find("Sea").GetComponent<Renderer>().bounds.size.x, 2);
		// Filled in width only, the sea keeps its height.
		Transform sea = GameObject.Find("Sea").transform;
		sea.localScale = new Vector3(1, .5f, 1);
		sea.GetComponent<Scaler>().Fill();
		// Filling the width left the y scale of 0.5 as it was.
		Assert.Equal(.5f, sea.localScale.y);
		// The sun sits 1.5 units below the top of the view.
		Assert.Equal(half - 1.5f, GameObject.Find("Sun").transform.position.y, 2);
		float x = cam.transform.position.x;
		// A swipe of -300 pixels moves the camera to greater x.
		p.Do("swipe -300");
		Assert.True(cam.transform.position.x > x);
		p.Do("press Settings", "wait 1");
		Assert.DoesNotContain("Music bar", p.Screen());
		// After a second of animation, these buttons and the bubble are no longer at their rest
		// scale and angle.
		Assert.True(Ui("Play").localScale.x > 1);
		Assert.NotEqual(1, Ui("No ads").localScale.x);
		Assert.NotEqual(0, Ui("Bubble").localEulerAngles.z);
		p.Do("press Play", "wait 1");
		Assert.True(Ui("Lock 3").localScale.x < 1);
		var shell = GameObject.Find("Shell").GetComponent<WorldButton>();
		int up = 0, locked = 0;
		shell.OnUp += b => up++;
		shell.OnUpWhenLocked += b => locked++;
		// The unlocked press counts in OnUp; after Lock the same press counts only in
		// OnUpWhenLocked.
		p.Do("press Shell");
		shell.Lock();
		p.Do("press Shell");
		Assert.Equal((1, 1), (up, locked));
	}

	[Fact]
	public void Job33_LevelHelpers()
	{
		var p = new Play().Island(1);
		var label = GameObject.Find("Cave Label");
		// Laid out from the start, as the saved scene is.
		Assert.Equal(-1.6f, label.transform.Find("_left").localPosition.x, 2);
		label.GetComponent<Indicator>().SetText("Cave 2");
		// Setting a longer text widens the middle part to 2.8.
		Assert.Equal(2.8f, label.transform.Find("_mid").localScale.x, 2);
		Assert.False(GameObject.Find("Torch").GetComponentInChildren<Light>().enabled);
		p.Do("press Torch", "wait 2", "press Option 1", "wait 2", "press Backpack", "press Slot 1", "press Use");
		Assert.True(MainController.Instance.player.weapon_handler.GetComponentInChildren<Light>().enabled);
		// The Use button press leaves UIClick set until a click in the world clears it.
		Assert.True(UIInfo.UIClick);
		p.Do("click 3 3");
		Assert.False(UIInfo.UIClick);
		var rock = GameObject.Find("Rock").transform;
		float y = rock.position.y;
		// Lifted 5 units, the rock is back at its height after a tenth of a second.
		rock.position += Vector3.up * 5;
		p.Do("wait 0.1");
		Assert.Equal(y, rock.position.y, 2);
		int enemies = UnityEngine.Object.FindObjectsOfType<Enemy>().Length;
		// The spawner adds one enemy and the start items put an axe on screen.
		Named("Enemy Spawner").SetActive(true);
		Named("Start Items").SetActive(true);
		p.Do("wait 0.1");
		Assert.Equal(enemies + 1, UnityEngine.Object.FindObjectsOfType<Enemy>().Length);
		Assert.Contains("Icon: image ITEM3", p.Screen());
		Assert.Equal(6, Resources.Load<ItemsInfo>("Data/ItemsInfo").GetInfo("Fish").ID);
		Named("Interface Null Test").SetActive(true);
		// The test object prints False when it runs.
		Assert.Contains("False", p.Do("wait 0.1"));
	}
}
