/*
 * Drives the game's menus from outside the game. Each test builds a Play in a using block, sends
 * command strings such as "tap Play" or "back" through Do, and checks the screen name, PlayerPrefs
 * values and counts of output lines. Tests about what lasts between sessions dispose the first
 * Play, then open a second one with keepPlayerPrefs: true. Purchases come back unpaid until
 * NativeBridge.Store.AnswerPaidForTest(true) is called. EngineStandIn.Frame advances one frame
 * where a step needs time to pass.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The main menu, level selection, reset and store screens.
public class MenuTests
{
	/// <summary>
	/// These are the PlayerPrefs flags of the three lockable rooms. Tests set them to 1 to unlock
	/// the rooms and expect 0 after a reset.
	/// </summary>
	static readonly string[] Unlocks = { "isBedRoomUnlock", "isStoreRoomUnlock", "isOfficeRoomUnlock" };

	[Fact]
	public void StartOpensMainMenuWithBannerGrantsThreeQuickHintsOnceAndRoomsStartAtLevelOne()
	{
		using (Play play = new Play())
		{
			Assert.Equal("GuiMainMenu", play.ScreenName);
			Assert.Equal(1, play.Count("Ads: banner shown"));
			// The first start grants 3 quick hints and sets every room's completed level to 1.
			Assert.Equal(3, PlayerPrefs.GetInt("quickHint"));
			foreach (string key in new[] { "hallCompledLvl", "bedCompledLvl", "storeCompledLvl", "officeCompledLvl" })
				Assert.Equal(1, PlayerPrefs.GetInt(key));
			// Dropping the hints to 0 before the restart shows the grant happens only once. A
			// second grant would make the next Play read 3 again.
			PlayerPrefs.SetInt("quickHint", 0);
		}
		using (Play again = new Play(keepPlayerPrefs: true))
			Assert.Equal(0, PlayerPrefs.GetInt("quickHint"));
	}

	[Fact]
	public void FpsCapsTheFrameRateAtSixty()
	{
		using (new Play())
			Assert.Equal(60, Application.targetFrameRate);
	}

	[Fact]
	public void MusicOffStoresOneAndMutesTheSourceAndClipsOnUndoesIt()
	{
		using (Play play = new Play())
		{
			sounds clips = play.Scene.Sounds.GetComponent<sounds>();
			play.Do("tap Off");
			// audioHint is called directly, so the hint sound is counted only while music is on.
			clips.audioHint();
			Assert.Equal(1, PlayerPrefs.GetInt("music"));
			Assert.True(play.Scene.Sounds.GetComponent<AudioSource>().mute);
			Assert.Equal(0, play.Count("Sound: hint"));
			play.Do("tap On");
			clips.audioHint();
			Assert.Equal(0, PlayerPrefs.GetInt("music"));
			Assert.False(play.Scene.Sounds.GetComponent<AudioSource>().mute);
			Assert.Equal(1, play.Count("Sound: hint"));
		}
	}

	[Fact]
	public void RemoveAdsStaysUnpaidAndHidesForGoodOncePaid()
	{
		using (Play play = new Play())
		{
			play.Do("tap RemoveAds");
			// An unpaid purchase only writes this message. The button stays shown.
			Assert.Contains("Purchase_Not_Sucessed", play.Output);
			Assert.True(play.Item("RemoveAds").activeSelf);
			NativeBridge.Store.AnswerPaidForTest(true);
			play.Do("tap RemoveAds");
			Assert.False(play.Item("RemoveAds").activeSelf);
		}
		// The paid state survives a restart, so the button is already hidden on the next start.
		using (Play again = new Play(keepPlayerPrefs: true))
			Assert.False(again.Item("RemoveAds").activeSelf);
	}

	[Fact]
	public void BackOnTheMainMenuAsksToQuit()
	{
		using (Play play = new Play())
		{
			Assert.False(EngineStandIn.QuitRequested);
			play.Do("back");
			Assert.True(EngineStandIn.QuitRequested);
		}
	}

	[Fact]
	public void LockedRoomsIgnoreTapsAndAnUnlockedRoomOpensGamePlayBehindTheLoadingScreen()
	{
		using (Play play = new Play())
		{
			play.Do("tap Play");
			Assert.Equal("GuiLevelSelection", play.ScreenName);
			// Without unlock flags, every room but the first starts with its button disabled, and
			// tapping the office does nothing.
			Assert.All(new[] { "BedRoom", "StoreRoom", "OfficeRoom" }, n => Assert.True(play.Item(n).GetComponent<GUIItemButton>().mbDisabled));
			play.Do("tap OfficeRoom");
			Assert.Equal("GuiLevelSelection", play.ScreenName);
			Assert.False(play.Scene.GamePlay.activeSelf);
			play.Do("tap Home");
			Assert.Equal("GuiMainMenu", play.ScreenName);
			// Back on the level screen returns to the main menu.
			play.Do("tap Play", "back");
			Assert.Equal("GuiMainMenu", play.ScreenName);

			// The flag is set before Play is tapped again, and the level screen is expected to
			// enable the bedroom.
			PlayerPrefs.SetInt("isBedRoomUnlock", 1);
			play.Do("tap Play");
			Assert.False(play.Item("BedRoom").GetComponent<GUIItemButton>().mbDisabled);
			// Instead of a tap command, this presses and releases the mouse one pixel inside the
			// button's screen rectangle, with a frame after each.
			Rect bedRoom = play.Item("BedRoom").GetComponent<GUITexture>().GetScreenRect();
			EngineStandIn.PressMouse(bedRoom.x + 1, bedRoom.y + 1);
			EngineStandIn.Frame();
			EngineStandIn.ReleaseMouse(bedRoom.x + 1, bedRoom.y + 1);
			EngineStandIn.Frame();
			// The bedroom is stored as level 2. The loading screen then covers the page for one
			// frame before the bedroom prefab is in place.
			Assert.Equal(2, PlayerPrefs.GetInt("selectedLevel"));
			Assert.True(play.Scene.Loading.activeSelf);
			Assert.False(play.Scene.LevelPage.activeSelf);
			Assert.Equal("GuiEmpty", play.ScreenName);
			EngineStandIn.Frame();
			Assert.False(play.Scene.Loading.activeSelf);
			Assert.StartsWith("BedRoom", play.Scene.Manager.CurrentlevelPrefab.name);
		}
	}

	[Fact]
	public void ResetYesClearsTheRoomUnlocksAndNoKeepsThem()
	{
		using (Play play = new Play())
		{
			foreach (string key in Unlocks)
				PlayerPrefs.SetInt(key, 1);
			// No closes the reset dialog and leaves the flags alone. Yes clears all three and
			// locks the bedroom button again.
			play.Do("tap Play", "tap Reset", "tap No");
			Assert.Equal("GuiLevelSelection", play.ScreenName);
			Assert.All(Unlocks, key => Assert.Equal(1, PlayerPrefs.GetInt(key)));
			play.Do("tap Reset", "tap Yes");
			Assert.Equal("GuiLevelSelection", play.ScreenName);
			Assert.All(Unlocks, key => Assert.Equal(0, PlayerPrefs.GetInt(key)));
			Assert.True(play.Item("BedRoom").GetComponent<GUIItemButton>().mbDisabled);
		}
	}

	[Fact]
	public void StoreFromTheMenuSellsOnlyWhenPaidAndBackReturnsToTheMenu()
	{
		using (Play play = new Play())
		{
			play.Do("tap Store");
			// Opened from the menu, the store shows the menu background. RoundTests expects a
			// different texture when it is opened during play.
			Assert.Equal("store background", play.Item("BG").GetComponent<GUITexture>().texture.name);
			play.Do("tap Buy1", "tap Buy2", "tap Buy3");
			// Unpaid taps change nothing: the 3 starting hints stay and no room unlocks.
			Assert.Equal(3, PlayerPrefs.GetInt("quickHint"));
			Assert.Equal(0, PlayerPrefs.GetInt("isBedRoomUnlock"));
			Assert.False(play.Item("Buy1").GetComponent<GUIItemButton>().mbDisabled);

			NativeBridge.Store.AnswerPaidForTest(true);
			play.Do("tap Buy2");
			// Once paid, Buy2 adds 10 hints (3 → 13) and Buy3 adds 40 (13 → 53).
			Assert.Equal(13, PlayerPrefs.GetInt("quickHint"));
			play.Do("tap Buy3");
			Assert.Equal(53, PlayerPrefs.GetInt("quickHint"));
			play.Do("tap Buy1");
			Assert.All(Unlocks, key => Assert.Equal(1, PlayerPrefs.GetInt(key)));
			// Buy1 unlocks all rooms and then stays disabled, even after the store is reopened.
			Assert.True(play.Item("Buy1").GetComponent<GUIItemButton>().mbDisabled);
			play.Do("tap Back");
			Assert.Equal("GuiMainMenu", play.ScreenName);
			play.Do("tap Store");
			Assert.True(play.Item("Buy1").GetComponent<GUIItemButton>().mbDisabled);
		}
	}

	[Fact]
	public void MenusUnlocksAllRoomsAddsShopHintsAndRemovesAds()
	{
		using (Play play = new Play())
		{
			menus menu = play.Scene.MenuPage.GetComponent<menus>();
			menu.unlockAllLevels();
			Assert.All(Unlocks, key => Assert.Equal(1, PlayerPrefs.GetInt(key)));
			Assert.Equal(1, PlayerPrefs.GetInt("removeUnlockAllLevels"));
			Assert.All(play.Scene.LevelPage.transform.Cast<Transform>().Where(t => t.name.EndsWith("Icon")), t => Assert.True(t.gameObject.activeSelf));
			menu.assingHintCount(5);
			// The stored count 3 plus the assigned 5 gives 8.
			menu.setQuickHintCount();
			Assert.Equal(8, PlayerPrefs.GetInt("quickHint"));
			menu.setRemoveAds();
			Assert.Equal(1, PlayerPrefs.GetInt("removeAds"));
		}
	}

	[Fact]
	public void InAppReceiverGrantsEachProductOnlyWhenTheStoreSaysTrue()
	{
		using (Play play = new Play())
		{
			InAppHandler handler = InAppHandler.instance;
			// A "false" answer grants nothing for either product type.
			handler.Receiver(eEXTERNAL_REQ_TYPE.InAppConsumable, "1", "false");
			handler.Receiver(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "2", "false");
			Assert.Equal(3, PlayerPrefs.GetInt("quickHint"));
			Assert.Equal(0, PlayerPrefs.GetInt("isBedRoomUnlock"));
			handler.Receiver(eEXTERNAL_REQ_TYPE.InAppConsumable, "1", "true");
			// Consumable "1" adds 10 and "2" adds 40. Non-consumable "1" removes ads and "2"
			// unlocks every room.
			Assert.Equal(13, PlayerPrefs.GetInt("quickHint"));
			handler.Receiver(eEXTERNAL_REQ_TYPE.InAppConsumable, "2", "true");
			Assert.Equal(53, PlayerPrefs.GetInt("quickHint"));
			handler.Receiver(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1", "true");
			Assert.Equal(1, PlayerPrefs.GetInt("removeAds"));
			handler.Receiver(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "2", "true");
			Assert.All(Unlocks, key => Assert.Equal(1, PlayerPrefs.GetInt(key)));
			// The extra 90 seconds is only a flag on labelManager.
			handler.Receiver(eEXTERNAL_REQ_TYPE.InAppConsumable, "3", "true");
			// The private field is read by reflection. If it is renamed, GetField returns null and
			// the test fails with a NullReferenceException.
			Assert.True((bool)typeof(labelManager).GetField("RecoverNowFlag", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(play.Scene.Manager));
		}
	}

	[Fact]
	public void ScreenManagerInputFollowsTheActiveGroupAndTheLastManager()
	{
		using (Play play = new Play())
		{
			ScreenManagerHandler handler = play.Scene.Handler;
			Assert.Equal(1, handler._ScreenManagerCount);
			handler.AddScreenManager(play.Scene.Screens.gameObject);
			// Adding the same screens object again keeps the count at 1.
			Assert.Equal(1, handler._ScreenManagerCount);
			handler.SetActiveScreenManagerGroup(new[] { "Other" });
			play.Do("tap Play");
			// With only group "Other" active, the tap is ignored. Adding "Main" lets the same tap
			// open level selection.
			Assert.Equal("GuiMainMenu", play.ScreenName);
			handler.SetActiveScreenManagerGroup(new[] { "Other", "Main" });
			play.Do("tap Play");
			Assert.Equal("GuiLevelSelection", play.ScreenName);
			handler.SetActiveScreenManagerGroup(new string[0]);
			// Clearing the groups and then activating the last manager restores input.
			handler.SetActiveTheLastScreenManager();
			play.Do("tap Home");
			Assert.Equal("GuiMainMenu", play.ScreenName);
			Object.Destroy(play.Scene.Screens.gameObject);
			// Destroy takes effect only after a frame, and then the handler forgets the manager.
			EngineStandIn.Frame();
			Assert.Equal(0, handler._ScreenManagerCount);
		}
	}
}
