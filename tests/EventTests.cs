// The event interpreter (AdventureEvent / AdventureMessage) through GEvent, as the scenes call it: a script from a pack
// run to its end, and a data list loaded into OriginalGameData as InitScene loads it. The pack is tests/Data/Resources/Bin/
// ev_data.evt, made into ev_data.bytes by src/Resources/Bin/evpack.py; the objects are the view tests/Data/Scenes/EventTest.txt.
using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UserLibrary;
using UserScene;
using Xunit;

[Collection("Engine")]
public class EventTests
{
	// a scene's frame: BaseScene.UpdateBefore (FlashProc, MainProc), then IsPlayAllEvent (PlayAll)
	class SceneDriver : MonoBehaviour
	{
		public bool IsMain;
		void Update()
		{
			GEvent evt = SingletonMonoBehaviour<GEvent>.Instance;
			evt.FlashProc();
			IsMain = evt.MainProc();
			// t[3] holds what PlayAll returns; it must be 0 once the script has ended.
			evt.t[3] = evt.PlayAll(eSceneKind.Field);
		}
	}

	static GEvent StartEngine()
	{
		// Registers the code-page encodings that .NET Core leaves out, so the data can use them
		// when it is read.
		Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		EngineHost.Reset();
		string dir = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, "tests", "Data"))) dir = Path.GetDirectoryName(dir);
		EngineHost.DataPath = Path.Combine(dir, "tests", "Data");
		EngineHost.LoadFirstScene("EventTest");
		EngineHost.RunFrames(1);   // the canvases enter UIManager at Start
		// The texts checked below are the JP ones.
		SingletonMonoBehaviour<LocaleManager>.Instance.m_now_language = eLocaleLanguage.JP;
		return SingletonMonoBehaviour<GEvent>.Instance;
	}

	static void Tap()
	{
		// Pressed for one frame and released on the next, so the release counts as the tap.
		Input.HostFinger(true, 600, 300);
		EngineHost.RunFrames(1);
		Input.HostFinger(false, 600, 300);
		EngineHost.RunFrames(1);
	}

	static string TalkText(string path)
	{
		return GameObject.Find("Canvas_Talk").transform.Find(path).GetComponent<Text>().text;
	}

	[Fact]
	public void ScriptSetsFlagJumpsWaitsTalksAndEnds()
	{
		GEvent evt = StartEngine();
		SceneDriver scene = new GameObject("Scene").AddComponent<SceneDriver>();
		evt.SetEventer("ev_data", "TEST_EVENT", eSceneKind.Field);
		// One frame runs the script through the flags and the jump, up to its WAIT_TIME.
		EngineHost.RunFrames(1);

		// EF_ON 5, JUMP over EF_ON 6, then WAIT_TIME 0.5 s holds the scene
		Assert.True(evt.CheckFlag(5));
		Assert.False(evt.CheckFlag(6));
		// 21 frames in, the wait still holds the scene.
		EngineHost.RunFrames(20);
		Assert.False(scene.IsMain);
		Assert.False(SingletonMonoBehaviour<GMessage>.Instance.IsActive);

		// TALK: the first page, held until a tap
		EngineHost.RunFrames(20);
		Assert.True(SingletonMonoBehaviour<GMessage>.Instance.IsActive);
		Assert.True(SingletonMonoBehaviour<UIManager>.Instance.IsUIActive(UserUI.eUIKind.Canvas_Talk));
		Assert.Equal("村人", TalkText("TalkWindow/Title"));
		Assert.Equal("こんにちは。", TalkText("TalkWindow/Message"));
		// Without a tap, the first page stays.
		EngineHost.RunFrames(30);
		Assert.Equal("こんにちは。", TalkText("TalkWindow/Message"));
		Assert.False(scene.IsMain);

		Tap();
		Assert.Equal("旅の人ですね。", TalkText("TalkWindow/Message"));
		Tap();
		Assert.False(SingletonMonoBehaviour<GMessage>.Instance.IsActive);
		Assert.False(SingletonMonoBehaviour<UIManager>.Instance.IsUIActive(UserUI.eUIKind.Canvas_Talk));

		// WAIT: held until the A key, then EF_ON 7 and FINISH
		EngineHost.RunFrames(10);
		Assert.False(evt.CheckFlag(7));
		Assert.True(evt.IsPlayingEventer("ev_data", "TEST_EVENT"));
		// A is held for one frame, then let go.
		Input.HostHold("A", true);
		EngineHost.RunFrames(1);
		Input.HostHold("A", false);
		EngineHost.RunFrames(1);
		Assert.True(evt.CheckFlag(7));
		Assert.False(evt.IsPlayingEventer("ev_data", "TEST_EVENT"));
		Assert.Equal(0, evt.t[3]);
		Assert.True(scene.IsMain);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void ItemDataLoadsIntoOriginalGameData()
	{
		GEvent evt = StartEngine();

		// InitScene.LoadDataList: SetEventer("ev_data", name), then IsPlayAllEvent runs it to its end at once
		evt.SetEventer("ev_data", "ITEM_DATA", eSceneKind.Init);
		// In the Init scene the whole list runs in this one call, and 0 means it has ended.
		Assert.Equal(0, evt.PlayAll(eSceneKind.Init));

		OriginalGameData dt = SingletonMonoBehaviour<OriginalGameData>.Instance;
		Assert.Equal(3, dt.itemStr.GetLength(0));
		Assert.Equal("やくそう", dt.itemStr[0, 0]);
		Assert.Equal("HPを回復する", dt.itemStr[0, 1]);
		// A field the list leaves unset stays null.
		Assert.Null(dt.itemStr[0, 2]);
		Assert.Equal(10, dt.itemData[0, 1]);
		Assert.Equal(30, dt.itemData[0, 6]);
		Assert.True(dt.isItem[0, 0]);
		Assert.Equal("Key", dt.itemStr[2, 0]);
		Assert.Equal(2, dt.itemData[2, 0]);
		Assert.True(dt.isItem[2, 1]);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}
}
