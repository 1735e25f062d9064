/*
 * Plays rounds through the same Play harness. StartRound enters a room and FinishRound ends the
 * round, while commands such as "find NAME", "wait SECONDS", "drag X Y" and "pinch N" act on the
 * 3D scene. Assertions read the board names, the count of objects still to find (Left), the
 * seconds left and the scene objects Play exposes. Where timing matters, the tests step frames
 * directly with EngineStandIn.Frame or CommandRunner.Frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// A round in a room and what follows it: hints, the end screens, the time-up screen and the 3D view.
public class RoundTests
{
	[Fact]
	public void ARoundCountsDownDealsTheBoardsAndCountsOnlyNamedUnfoundObjects()
	{
		using (Play play = new Play())
		{
			// The Ready sign shows first, Go replaces it after about a second, and the instruction
			// screen follows.
			play.Do("tap Play", "tap GardenRoom", "wait 0.1");
			Assert.True(play.Scene.Ready.activeSelf);
			play.Do("wait 1.1");
			Assert.True(play.Scene.Go.activeSelf);
			Assert.False(play.Scene.Ready.activeSelf);
			play.Do("wait 0.5");
			Assert.Equal("GuiInstruction", play.ScreenName);
			play.Do("tap Start");
			Assert.Equal("GuiGamePlay", play.ScreenName);
			Assert.Equal(90, play.Scene.Timer._CountTimeDelay);
			Assert.InRange(play.TimeLeft, 89, 90);

			listOfNames table = play.Scene.GamePlay.GetComponent<listOfNames>();
			string[] boards = play.Boards;
			// Finds the one row of level1 whose first five entries, used as indexes into ObjNam,
			// name the five boards in order. Single throws if no row or several rows match.
			int row = Enumerable.Range(0, 15).Single(r => Enumerable.Range(0, 5).All(c => table.ObjNam[table.level1[r, c]] == boards[c]));
			Assert.Equal(8, play.Left);
			// Finding an object that is not on any board leaves the count at 8.
			play.Do("find " + table.ObjNam.Take(40).First(n => !boards.Contains(n)));
			// A press on one board's object released over another's counts as no find.
			Vector3 press = play.Point(boards[0]), release = play.Point(boards[1]);
			EngineStandIn.PressMouse(press.x, press.y);
			EngineStandIn.Frame();
			EngineStandIn.ReleaseMouse(release.x, release.y);
			EngineStandIn.Frame();
			Assert.Equal(8, play.Left);

			play.Do("find " + boards[1]);
			Assert.Equal(7, play.Left);
			// The found name's board moves on to that row's column 5, the next name.
			Assert.Equal(table.ObjNam[table.level1[row, 5]], play.Boards[1]);
			// boards still holds the old names, so finding the same object again does not count
			// twice.
			play.Do("find " + boards[1]);
			Assert.Equal(7, play.Left);
			play.FinishRound();
			Assert.Equal("GuiLevelComplete", play.ScreenName);
			Assert.Equal("3 stars", play.Item("Stars").GetComponent<GUITexture>().texture.name);
		}
	}

	/// <summary>
	/// Turns the board's local up axis into world space. y = 1 means upright, y = -1 upside down,
	/// and z = 1 a quarter turn between them.
	/// </summary>
	static Vector3 Up(label board)
	{
		return board.transform.rotation * new Vector3(0, 1, 0);
	}

	[Fact]
	public void EachNameFlipsTheBoardHalfATurnInHalfASecondOntoTheFaceThatShowsIt()
	{
		using (Play play = new Play())
		{
			play.StartRound("GardenRoom");
			label board = play.Scene.Boards[0];
			play.Do("wait 0.5");
			// The first name is shown on childs[1] with the board upside down.
			Assert.Equal(-1, Up(board).y, 3);
			Assert.Equal(play.Boards[0], board.childs[1].GetComponent<TextMesh>().text);
			board.SetText("SPANNER");
			// After 15 frames the board is a quarter turn along, and after 30 it is upright with
			// the new text on childs[0]. The two faces alternate.
			CommandRunner.Frames(15);
			Assert.Equal(1, Up(board).z, 2);
			CommandRunner.Frames(15);
			Assert.Equal(1, Up(board).y, 3);
			Assert.Equal("SPANNER", board.childs[0].GetComponent<TextMesh>().text);
		}
	}

	[Fact]
	public void StarsNeedMoreThanFiftyThirtyOrFifteenSecondsLeft()
	{
		using (Play play = new Play())
		{
			play.StartRound("GardenRoom");
			int[] lefts = new int[40];
			for (int seconds = 14; seconds < 54; seconds++)
			{
				// Each pass restarts the timer at 14 to 53 seconds, runs one frame and reads what
				// is left. For example, 31 left gives 2 stars and 30 gives 1.
				play.Scene.Timer.startCount(seconds);
				EngineStandIn.Frame();
				int left = lefts[seconds - 14] = play.Scene.Timer.countTime();
				Assert.Equal(left > 50 ? 3 : left > 30 ? 2 : left > 15 ? 1 : 0, play.Scene.Manager.calculateStars(true));
			}
			// This checks that 15, 16, 30, 31, 50 and 51 were all read, so both sides of every
			// threshold were tested.
			Assert.Subset(lefts.ToHashSet(), new System.Collections.Generic.HashSet<int> { 15, 16, 30, 31, 50, 51 });
		}
	}

	static Id UnderArrow(Play play)
	{
		Vector3 arrow = play.Scene.HintArrow.transform.position;
		// Picks the single Id child of the level prefab within 0.01 of the arrow in x and z, lying
		// 1 to 1.31 below it. Single throws if no object or several objects fit.
		return play.Scene.Manager.CurrentlevelPrefab.transform.Cast<Transform>().Select(t => t.GetComponent<Id>())
			.Single(i => Math.Abs(i.transform.position.x - arrow.x) < 0.01f && Math.Abs(i.transform.position.z - arrow.z) < 0.01f
				&& arrow.y - i.transform.position.y >= 1 && arrow.y - i.transform.position.y <= 1.31f);
	}

	[Fact]
	public void HintBlocksTapsWhileTheBarFillsThenPointsAtANamedObject()
	{
		using (Play play = new Play())
		{
			play.StartRound("GardenRoom");
			play.Do("tap Hint");
			Assert.True(play.Scene.GamePlay.transform.Cast<Transform>().First(t => t.name == "HintProgress").gameObject.activeSelf);
			play.Do("find " + play.Boards[0]);
			// While the hint bar fills, finds are ignored. The arrow appears between 14.5 and 15
			// seconds.
			Assert.Equal(8, play.Left);
			play.Do("wait 14.5");
			Assert.False(play.Scene.HintArrow.GetComponent<Renderer>().enabled);
			play.Do("wait 0.5");
			Assert.True(play.Scene.HintArrow.GetComponent<Renderer>().enabled);
			Id target = UnderArrow(play);
			Assert.False(target.isClicked());
			Assert.Contains(target.getID(), play.Boards);
			Assert.Equal(35, play.Scene.MainCamera.fieldOfView);
			Vector3 onScreen = play.Scene.MainCamera.WorldToScreenPoint(play.Scene.HintArrow.transform.position);
			// At field of view 35 the arrow lands within 10 pixels of x = 512.
			Assert.InRange(onScreen.x, 502, 522);
			play.Do("find " + target.getID());
			Assert.Equal(7, play.Left);
			Assert.False(play.Scene.HintArrow.GetComponent<Renderer>().enabled);
		}
	}

	[Fact]
	public void QuickHintPointsAtOnceAndTheLastOneLeadsToTheStoreWithTheTimerStopped()
	{
		using (Play play = new Play())
		{
			PlayerPrefs.SetInt("quickHint", 1);
			play.StartRound("GardenRoom");
			// The last quick hint drops the count to 0 and swaps the button for its disabled twin,
			// which opens the store.
			play.Do("tap QuickHint");
			Assert.True(play.Scene.HintArrow.GetComponent<Renderer>().enabled);
			Assert.Equal(0, PlayerPrefs.GetInt("quickHint"));
			Assert.Equal("0", play.Item("HintCount").GetComponent<GUIText>().text);
			Assert.False(play.Item("QuickHint").activeSelf);
			Assert.True(play.Item("QuickHintDisable").activeSelf);

			play.Do("find " + UnderArrow(play).getID(), "tap QuickHintDisable");
			Assert.Equal("GuiStore", play.ScreenName);
			Assert.Equal("gameplay store background", play.Item("BG").GetComponent<GUITexture>().texture.name);
			int stopped = play.TimeLeft;
			play.Do("wait 3");
			// The timer stands still while the store is open. After Back, 3 seconds cost 2 to 4.
			Assert.Equal(stopped, play.TimeLeft);
			play.Do("tap Back", "wait 3");
			Assert.Equal("GuiGamePlay", play.ScreenName);
			Assert.InRange(play.TimeLeft, stopped - 4, stopped - 2);
		}
	}

	[Fact]
	public void LevelCompleteNextRaisesTheLevelRetryReplaysItAndHomeLeaves()
	{
		using (Play play = new Play())
		{
			play.StartRound("GardenRoom");
			play.FinishRound();
			// The wait of 1.6 seconds covers the change of level. Level 2 has 13 objects, and
			// Retry keeps level 2.
			play.Do("tap Next", "wait 1.6");
			Assert.Equal(2, PlayerPrefs.GetInt("hallCompledLvl"));
			Assert.Equal("GuiGamePlay", play.ScreenName);
			Assert.Equal(13, play.Left);
			play.FinishRound();
			play.Do("tap Retry", "wait 1.6");
			Assert.Equal(2, PlayerPrefs.GetInt("hallCompledLvl"));
			Assert.Equal(13, play.Left);
			play.FinishRound();
			play.Do("tap Home");
			Assert.Equal("GuiMainMenu", play.ScreenName);
			Assert.False(play.Scene.GamePlay.activeSelf);
			Assert.True(play.Scene.MenuPage.activeSelf);
		}
	}

	[Fact]
	public void LevelTenOfEachRoomUnlocksTheNextAndTheOfficeShowsTheFinalTitle()
	{
		string[] rooms = { "GardenRoom", "BedRoom", "StoreRoom", "OfficeRoom" };
		string[] levels = { "hallCompledLvl", "bedCompledLvl", "storeCompledLvl", "officeCompledLvl" };
		string[] unlocks = { "isBedRoomUnlock", "isStoreRoomUnlock", "isOfficeRoomUnlock" };
		string[] images = { "bedroom unlocked", "store room unlocked", "office unlocked" };
		using (Play play = new Play())
		{
			for (int i = 0; i < 4; i++)
			{
				PlayerPrefs.SetInt(levels[i], 10);
				play.StartRound(rooms[i]);
				// Level 10 of every room has 30 objects, and finishing it opens the room-complete
				// screen.
				Assert.Equal(30, play.Left);
				play.FinishRound();
				Assert.Equal("GuiRoomComplete", play.ScreenName);
				// Only the office shows FinalTitle. The first three rooms set the next room's flag
				// and show its unlock image.
				Assert.Equal(i == 3, play.Item("FinalTitle").activeSelf);
				Assert.Equal(i != 3, play.Item("Title").activeSelf);
				if (i < 3)
				{
					Assert.Equal(1, PlayerPrefs.GetInt(unlocks[i]));
					Assert.Equal(images[i], play.Item("RoomUnlock").GetComponent<GUITexture>().texture.name);
				}
				if (i == 0)
				{
					play.Do("tap Retry", "wait 1.6");
					Assert.Equal(30, play.Left);
					play.FinishRound();
					play.Do("tap LevelSelection");
					Assert.Equal("GuiLevelSelection", play.ScreenName);
					Assert.True(play.Scene.LevelPage.activeSelf);
				}
				play.Do("tap Home");
				Assert.Equal("GuiMainMenu", play.ScreenName);
			}
		}
	}

	[Fact]
	public void TimeUpTicksTheLastTenSecondsAndOnlyAPaidExtensionRecovers()
	{
		using (Play play = new Play())
		{
			play.StartRound("GardenRoom");
			play.Do("wait 78");
			// No ticks sound before the last ten seconds. By 90 seconds there are 10 ticks and one
			// time-out sound.
			Assert.Equal(0, play.Count("Sound: timer tick"));
			play.Do("wait 12");
			Assert.Equal(10, play.Count("Sound: timer tick"));
			Assert.Equal(1, play.Count("Sound: time out"));
			Assert.Equal("GuiTimeUp", play.ScreenName);
			play.Do("tap TimeExtension");
			// Unpaid, the extension leaves RecoverNow disabled, and Retry goes back to the
			// instruction screen.
			Assert.True(play.Item("RecoverNow").GetComponent<GUIItemButton>().mbDisabled);
			play.Do("tap Retry", "wait 1.6");
			Assert.Equal("GuiInstruction", play.ScreenName);

			play.Do("tap Start", "wait 90", "tap levelSelection");
			Assert.Equal("GuiLevelSelection", play.ScreenName);

			play.StartRound("GardenRoom");
			play.Do("wait 90");
			NativeBridge.Store.AnswerPaidForTest(true);
			play.Do("tap TimeExtension");
			// Paid, the extension enables RecoverNow and disables the other buttons, so the Retry
			// tap below changes nothing.
			Assert.False(play.Item("RecoverNow").GetComponent<GUIItemButton>().mbDisabled);
			Assert.True(play.Item("Retry").GetComponent<GUIItemButton>().mbDisabled);
			Assert.True(play.Item("levelSelection").GetComponent<GUIItemButton>().mbDisabled);
			Assert.False(play.Item("TimeExtension").activeSelf);
			play.Do("tap Retry");
			Assert.Equal("GuiTimeUp", play.ScreenName);
			play.Do("tap RecoverNow", "wait 1.6");
			Assert.Equal("GuiGamePlay", play.ScreenName);
			// Recovering restarts the count near 90.
			Assert.InRange(play.TimeLeft, 87, 89);

			// On a later time-up, back after the extension also resumes play with a fresh count.
			play.Do("wait 90", "tap TimeExtension", "back", "wait 1.6");
			Assert.Equal("GuiGamePlay", play.ScreenName);
			Assert.InRange(play.TimeLeft, 87, 89);
			play.Do("wait 90", "tap Home");
			Assert.Equal("GuiMainMenu", play.ScreenName);
		}
	}

	[Fact]
	public void DragTurnsAndPinchZoomsTheViewWithinClampsUnlessTapsAreBlocked()
	{
		using (Play play = new Play())
		{
			play.StartRound("GardenRoom");
			Camera camera = play.Scene.MainCamera;
			play.Do("drag 30 0");
			// Yaw stays between 130 and 225: a drag of 200 stops at 130 and a drag of -400 at 225.
			// A drag of -200 stops pitch at 60.
			Assert.InRange(camera.transform.eulerAngles.y, 130, 179.5f);
			play.Do("drag 200 0");
			Assert.InRange(camera.transform.eulerAngles.y, 129.9f, 130.1f);
			play.Do("drag -400 0");
			Assert.InRange(camera.transform.eulerAngles.y, 224.9f, 225.1f);
			play.Do("drag 0 -200");
			Assert.InRange(camera.transform.eulerAngles.x, 59.9f, 60.1f);
			play.Do("pinch 40");
			// A pinch sets the field of view of both cameras, held between 30 and 75.
			Assert.Equal(63, camera.fieldOfView, 3);
			Assert.Equal(63, play.Scene.HintCamera.fieldOfView, 3);
			play.Do("pinch 1000");
			Assert.Equal(30, camera.fieldOfView);
			play.Do("pinch -190");
			Assert.Equal(75, camera.fieldOfView);

			play.Do("tap Hint");
			Vector3 turned = camera.transform.eulerAngles;
			// While the hint bar fills, drags and pinches are ignored.
			play.Do("drag 50 50", "pinch 100");
			Assert.Equal(turned.y, camera.transform.eulerAngles.y);
			Assert.Equal(75, camera.fieldOfView);
		}
	}

	[Fact]
	public void PostEntryAnimationsScaleOnceWithAnAdMoveInALoopAndCountUpWithPause()
	{
		using (Play play = new Play())
		{
			play.StartRound("GardenRoom");
			play.FinishRound();
			Transform stars = play.Item("Stars").transform;
			// The stars grow from near 0 to 1 in about 60 frames. The full-screen ad is counted
			// once, by the time they finish.
			Assert.InRange(stars.localScale.x, 0.01f, 0.1f);
			Assert.Equal(0, play.Count("Ads: full-screen ad"));
			CommandRunner.Frames(60);
			Assert.Equal(1, stars.localScale.x, 3);
			Assert.Equal(1, play.Count("Ads: full-screen ad"));

			play.Do("tap Retry", "wait 1.6");
			Transform start = play.Item("Start").transform;
			float[] heights = Enumerable.Range(0, 200).Select(i => { EngineStandIn.Frame(); return start.localPosition.y; }).ToArray();
			// The move is stretched by the screen's aspect against 0.75.
			Assert.Equal(0.01f / (0.75f / (1024f / 768f)), heights.Max() - heights.Min(), 4);
			// Heights 100 frames apart match and 50 apart differ, so the motion loops.
			Assert.Equal(heights[20], heights[120], 4);
			Assert.NotEqual(heights[20], heights[70], 4);

			play.Do("tap Start");
			play.FinishRound();
			PlayerPrefs.SetInt("hallCompledLvl", 9);
			play.Do("tap Next", "wait 1.6");
			play.FinishRound();
			PostEntryCountUp counter = play.Item("LevelsDone").GetComponent<PostEntryCountUp>();
			GUIText count = counter.GetComponent<GUIText>();
			int calls = 0;
			counter._CallBack = () => calls++;
			counter.PauseCount();
			string paused = count.text;
			// While paused, the text stays fixed for 20 frames. After resuming it reaches "10" and
			// the callback runs once.
			CommandRunner.Frames(20);
			Assert.Equal(paused, count.text);
			counter.ResumeCount();
			CommandRunner.Frames(20);
			Assert.Equal("10", count.text);
			Assert.Equal(1, calls);
		}
	}

	[Fact]
	public void ScreenAdjustFitsCamerasAndAnchoredObjectsToAWideScreen()
	{
		using (Play play = new Play(width: 1280, height: 720))
		{
			GameScene scene = play.Scene;
			// At 1280x720, 1.333 equals (1280 / 720) / (4 / 3), and the background's 0.75 is its
			// inverse.
			Assert.Equal(5.25f, scene.GuiCamera.orthographicSize, 3);
			Assert.Equal(4.25f, scene.LevelText.transform.localPosition.y, 3);
			Assert.Equal(-3.25f, scene.Boards[0].transform.localPosition.y, 3);
			Assert.Equal(-9.111f, scene.Adjust._GameObjectArrayLeft[0].transform.position.x, 3);
			Assert.Equal(9.111f, scene.CountText.transform.position.x, 3);
			Assert.Equal(0.75f, scene.Ready.transform.localPosition.y, 3);
			Assert.Equal(1.333f, scene.Adjust._GameObjectScaleCenter[0].transform.localScale.x, 3);
			Assert.Equal(0.75f, scene.Background.transform.localScale.y, 3);
			Assert.Equal(0.75f, scene.Background.GetComponent<Renderer>().material.mainTextureScale.y, 3);
		}
	}

	[Fact]
	public void CommonDatasKeepsTheLoadingFlagAndIdPutsBackItsStartingMaterial()
	{
		using (Play play = new Play())
		{
			commonDatas data = new GameObject("CommonDatas").AddComponent<commonDatas>();
			data.setLoadingFlag(true);
			EngineStandIn.Frame();
			// The loading flag is cleared after one frame but reads true right after being set.
			Assert.False(data.getLoadingFlag());
			data.setLoadingFlag(true);
			Assert.True(data.getLoadingFlag());

			play.StartRound("GardenRoom");
			// These five names are skipped when choosing the object.
			string name = play.Boards.First(n => !new[] { "FAN", "BOOKS", "BULLET", "COINS", "BUTTERFLY" }.Contains(n));
			play.Do("find " + name);
			Id thing = play.Thing(name);
			// A found object shows the frozen material until getRespectiveMaterial puts back the
			// one named after it.
			Assert.Equal("frozen", thing.renderer.material.name);
			thing.getRespectiveMaterial();
			Assert.Equal(name, thing.renderer.material.name);
		}
	}

	[Fact]
	public void GenerateRandomDocWritesFifteenRowsOfFifteenDistinctObjectNumbers()
	{
		const string folder = "/Users/galrirel/Desktop/ITH_levels";
		string made = folder;
		// made climbs until its parent exists, so it ends as the highest folder the test creates.
		// It is removed afterwards only if the target folder did not exist before.
		while (!Directory.Exists(Path.GetDirectoryName(made)))
			made = Path.GetDirectoryName(made);
		bool existed = Directory.Exists(folder);
		Directory.CreateDirectory(folder);
		try
		{
			using (new Play())
			{
				new GameObject("Generator").AddComponent<generateRandomDoc>();
				EngineStandIn.Frame();
			}
			// The file holds rows like "{a,b,...}," and is split into rows and stripped of braces.
			// Each row must hold 15 distinct numbers from 0 to 39.
			string[] rows = File.ReadAllText(folder + "/level10.odt").Split("},").Select(r => r.Trim().TrimStart('{')).Where(r => r != "").ToArray();
			Assert.Equal(15, rows.Length);
			foreach (string row in rows)
			{
				int[] numbers = row.Split(',').Select(int.Parse).ToArray();
				Assert.Equal(15, numbers.Distinct().Count());
				Assert.All(numbers, n => Assert.InRange(n, 0, 39));
			}
		}
		finally
		{
			File.Delete(folder + "/level10.odt");
			if (!existed) Directory.Delete(made, true);
		}
	}
}
