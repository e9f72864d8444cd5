// The remaining parts as the game joins them: the hard-key groups and the button flash on the title's views, the sound of AudioManager
// (made by InitScene with Settings/AudioObject, the lists in LogoScene), the capture on Canvas_Capture, the canvas fitters of the views;
// then the rules they rest on: mutes and loops, touch states, frame-rate modes, the scene hold.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UserScene;
using Xunit;

/// <summary>
/// The shared "Engine" collection makes xunit run these tests one at a time, which they need
/// because each one boots the game again and changes global state such as Debug.Output and
/// QualitySettings.
/// </summary>
[Collection("Engine")]
public class PartsTests
{
	/// <summary>
	/// Log lines from the current boot. Tests look for sound and share events by matching strings
	/// such as "[sound] se_cursor". The list is static and shared, so BootToTitle clears it on
	/// every boot.
	/// </summary>
	static readonly List<string> Heard = new List<string>();
	/// <summary>
	/// Fetched through Game.Get on every access rather than kept in a field.
	/// </summary>
	static AudioManager Audio { get { return Game.Get<AudioManager>(); } }

	/// <summary>
	/// Boots the game, then clears Heard and sends Debug.Output both into Heard and to the console.
	/// It returns the save folder that Game.Boot gave back; the capture test looks for its
	/// screenshot under that folder.
	/// </summary>
	static string BootToTitle()
	{
		string save = Game.Boot();
		Heard.Clear();
		Debug.Output = s => { Heard.Add(s); Console.WriteLine(s); };
		// WaitFor inside Assert.True fails the test if the title never appears with its BGM
		// playing. The ?. stops a SceneManager that is still null early in the boot from throwing.
		Assert.True(Game.WaitFor(() => Game.Get<SceneManager>()?.GetScene<TitleScene>(eSceneKind.Title) != null && Audio.BgmSource.isPlaying));
		return save;
	}

	/// <summary>
	/// Reads only the x scale. The button tests treat 1.2 as the selected button and 1 as an
	/// unselected one.
	/// </summary>
	static float Scale(string path) { return Player.Find(path).transform.localScale.x; }

	// what FieldScene.Update does for the capture each frame
	class CaptureDriver : MonoBehaviour { void Update() { SingletonMonoBehaviour<CaptureManager>.Instance.ProcCapture(); } }

	[Fact]
	public void HardKeysMoveTheSelectionAndPressAButtonThatFlashes()
	{
		BootToTitle();
		// After the wait, "key A" presses the hard A key on the current selection, which must be
		// NewGame since it holds the 1.2 highlight.
		Game.Run("wait 30", "key A", "wait 20");
		Assert.Equal(1.2f, Scale("CanvasTitle/ButtonSpace/NewGame"), 2);
		// Samples the image colour twice, 10 frames apart. The flash must change the colour while
		// its red channel stays between 0.6 and 1.
		Color before = Player.Find("CanvasTitle/ButtonSpace/NewGame").GetComponent<Image>().color;
		Game.Run("wait 10");
		Color after = Player.Find("CanvasTitle/ButtonSpace/NewGame").GetComponent<Image>().color;
		Assert.NotEqual(before, after);
		Assert.InRange(after.r, 0.6f, 1f);

		const string Check = "CanvasTitle_NameInput/Check/Window/ButtonSpace/";
		Game.Run("click CanvasTitle/ButtonSpace/NewGame", "wait 10", "text CanvasTitle_NameInput/Window/InputField Mia",
			"click CanvasTitle_NameInput/Window/ButtonSpace/Confirm", "wait 20");
		// The confirm dialog opens with Yes selected. Pressing Right hands the 1.2 highlight to
		// No, drops Yes back to 1, and logs the cursor sound.
		Assert.Equal(1.2f, Scale(Check + "Yes"), 2);
		Game.Run("key Right", "wait 20");
		Assert.Equal(1f, Scale(Check + "Yes"), 2);
		Assert.Equal(1.2f, Scale(Check + "No"), 2);
		Assert.Contains("[sound] se_cursor", Heard);
		// A on No closes only the check dialog and leaves the name window open.
		Game.Run("key A", "wait 5");
		Assert.False(Player.Find("CanvasTitle_NameInput/Check").activeInHierarchy);
		Assert.True(Player.Find("CanvasTitle_NameInput/Window").activeInHierarchy);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void TheBgmFadesInThenFadesOutForTheNextOne()
	{
		BootToTitle();
		Assert.Equal("bgm_title", Audio.BgmSource.clip.name);
		// Volume at the start of the fade-in. It must rise within 30 frames and equal BgmVolume
		// exactly once IsFadeInNow turns false.
		float start = Audio.BgmSource.volume;
		Game.Run("wait 30");
		Assert.True(Audio.BgmSource.volume > start);
		Assert.True(Game.WaitFor(() => !Audio.IsFadeInNow));
		Assert.Equal(Audio.BgmVolume, Audio.BgmSource.volume);

		// The switch is not immediate. Twenty frames later the title clip still plays at reduced
		// volume, the field clip takes over only after it, the stop is logged before the play, and
		// the new clip starts its own fade-in.
		Audio.PlayBgm(AUDIO.eBgmName.bgm_field.GetName());   // as a map's EV_PLAY_BGM does
		Game.Run("wait 20");
		Assert.Equal("bgm_title", Audio.BgmSource.clip.name);
		Assert.True(Audio.BgmSource.volume < Audio.BgmVolume);
		Assert.True(Game.WaitFor(() => Audio.BgmSource.clip.name == "bgm_field"));
		Assert.True(Heard.IndexOf("[sound] stop bgm_title") < Heard.IndexOf("[sound] play bgm_field"));
		Assert.True(Audio.IsFadeInNow);
	}

	[Fact]
	public void TheCaptureAsksForThePermissionThenSavesAndSharesTheScreenshot()
	{
		string save = BootToTitle();
		Game.Get<CaptureManager>().SetActive(true);   // as FieldScene does when it starts
		// ProcCapture runs only from this object's Update, so the capture needs both
		// SetActive(true) and the driver.
		new GameObject("Field").AddComponent<CaptureDriver>();
		Game.Run("wait 5", "click Managers/Canvas_Capture/CaptureNotPermit", "wait 5");
		Assert.StartsWith("By using the Camera Button", Player.Find("Managers/Canvas_Capture/PermissionCheck/Text").GetComponent<Text>().text);
		Game.Run("click Managers/Canvas_Capture/PermissionCheck/Yes", "wait 5");
		Assert.True(Player.Find("Managers/Canvas_Capture/CameraArea").activeInHierarchy);

		// A slide across CameraArea takes the shot. The 90-frame wait lets the save message and
		// the camera sound appear.
		Game.Run("slide Managers/Canvas_Capture/CameraArea 120 0 20", "wait 90");
		Assert.Equal("Screenshot saved.", Player.Find("Managers/Canvas_Capture/CaptureSpace/Window/Text").GetComponent<Text>().text);
		Assert.Contains("[sound] se_camera", Heard);
		Game.Run("click Managers/Canvas_Capture/CaptureSpace/Window/ButtonSpace/SNS", "wait 5");
		Assert.Contains(Heard, s => s.StartsWith("[share] "));
		Game.Run("click Managers/Canvas_Capture/CaptureSpace/Window/ButtonSpace/OK", "wait 30");
		// Exactly one PNG must sit under the save folder's sdcard/Pictures/Screenshots. The 2x2
		// texture is only a target for LoadImage, which resizes it, so its width can then be
		// compared with the screen's.
		string[] shots = Directory.GetFiles(Path.Combine(save, "sdcard", "Pictures", "Screenshots"), "*.png");
		var png = new Texture2D(2, 2);
		Assert.True(png.LoadImage(File.ReadAllBytes(Assert.Single(shots))));
		Assert.Equal(Screen.width, png.width);
		Assert.False(Player.Find("Managers/Canvas_Capture/CaptureSpace").activeInHierarchy);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void TheViewsCanvasFittersStretchTheirPanelsOverTheScreen()
	{
		BootToTitle();
		foreach (string path in new[] { "CanvasTitle/BG", "CanvasTitle/ButtonSpace", "CanvasTitle_NameInput/Window" })
		{
			// Anchors from (0,0) to (1,1) with scale 1 mean each panel stretches over its whole
			// canvas.
			var rt = (RectTransform)Player.Find(path).transform;
			Assert.Equal(Vector2.zero, rt.anchorMin);
			Assert.Equal(new Vector2(1, 1), rt.anchorMax);
			Assert.Equal(Vector3.one, rt.localScale);
		}
	}

	[Fact]
	public void MutedAndNoneSoundsAreNotHeardAndOnlyBgmLoops()
	{
		BootToTitle();
		// With IsSeMute set, PlaySe still logs the effect but marks it "(muted)". The name "none"
		// logs nothing at all.
		Audio.IsSeMute = true;
		Audio.PlaySe("se_decide");
		Audio.PlaySe("none");
		Game.Run("wait 1");
		Assert.Contains("[sound] se_decide (muted)", Heard);
		Assert.DoesNotContain(Heard, s => s.Contains("none"));
		// IsBgmMute shows up as the source's mute flag, while the title BGM keeps looping.
		Audio.IsBgmMute = true;
		Assert.True(Audio.BgmSource.mute);
		Assert.True(Audio.BgmSource.loop);

		Audio.StopBgm();
		// Played with a fade time of 0, "jingle_result" must not loop, unlike the title BGM, and
		// still becomes NowBgmName.
		Audio.PlayBgm("jingle_result", 0f);
		Assert.False(Audio.BgmSource.loop);
		Assert.Equal("jingle_result", Audio.NowBgmName);
	}

	[Fact]
	public void ATapClicksAndADragDoesNot()
	{
		BootToTitle();
		TouchManager touch = Game.Get<TouchManager>();
		Game.Run("tap 600 300");
		// A tap in place registers as Clicked. A drag ends the touch with Ended but never reports
		// Clicked.
		Assert.True(touch.GetTouch(TouchManager.eTouchState.Clicked));
		Game.Run("wait 5", "drag 600 300 800 300 10");
		Assert.True(touch.GetTouch(TouchManager.eTouchState.Ended));
		Assert.False(touch.GetTouch(TouchManager.eTouchState.Clicked));
	}

	[Fact]
	public void TheLowFrameRateHalvesTheSyncOrTheTargetRate()
	{
		BootToTitle();
		OriginalGameData dt = Game.Get<OriginalGameData>();
		FPSManager fps = Game.Get<FPSManager>();
		// Under the default sync type, the low setting sets vSyncCount to 2 and turning it off
		// sets it back to 1.
		dt.SysFpsLow = true;
		dt.UpdateFpsLow();
		Assert.Equal(2, QualitySettings.vSyncCount);
		dt.SysFpsLow = false;
		dt.UpdateFpsLow();
		Assert.Equal(1, QualitySettings.vSyncCount);

		fps.FrameRateSyncType = FPSManager.eSyncType.NonSync;
		dt.SysFpsLow = true;
		dt.UpdateFpsLow();
		// Under NonSync the low setting halves the target rate with integer division instead, so
		// 60 gives 30 and 45 gives 22.
		Assert.Equal(fps.TargetFrameRate / 2, Application.targetFrameRate);
	}

	[Fact]
	public void TheSceneHoldKeepsTheFieldsObjectsThroughASceneChange()
	{
		BootToTitle();
		SceneChangeDataHold hold = Game.Get<SceneChangeDataHold>();
		var player = new GameObject("MainPlayer");
		player.transform.localPosition = new Vector3(3, 4, 0);
		var subs = new GameObject("SubPlayerParent");
		new GameObject("Bess").transform.SetParent(subs.transform, false);
		// Objects passed to DataHold must outlive LoadScene. GetChild finds the held object from
		// the original transform, with its position kept.
		hold.DataHold(player.transform);
		hold.DataHold(subs.transform);
		hold.MapID = 1;

		UnityEngine.SceneManagement.SceneManager.LoadScene("TitleScene");
		Game.Run("wait 5");
		Assert.Equal(new Vector3(3, 4, 0), hold.GetChild(player.transform).localPosition);
		var newSubs = new GameObject("SubPlayerParent");
		// ChangeChildParent moves the held children under the new parent. The held MapID also
		// survives the load.
		hold.ChangeChildParent<Transform>(newSubs.transform);
		Assert.Equal("Bess", newSubs.transform.GetChild(0).name);
		Assert.Equal(1, hold.MapID);
		// After AllDataClear and one frame, GetChild returns null for objects held before.
		hold.AllDataClear();
		Game.Run("wait 1");
		Assert.Null(hold.GetChild(player.transform));
	}
}
