// The title's jobs as the Player plays them (play/title.txt): the top's buttons, the name input, the journey's end with the review
// prompt and New Game+, a saved game continued or started anew after two checks.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UserScene;
using Xunit;
using static Game;

[Collection("Engine")]
public class TitleTests
{

	/// <summary>
	/// Passes _save straight to Game.Boot and waits for the title scene. The 120-frame wait and the
	/// tap then get past the opening screen to the top buttons.
	/// </summary>
	static void ToTheTop(string _save = null)
	{
		Game.Boot(_save);
		Assert.True(Game.WaitFor(() => Scenes?.GetScene<TitleScene>(eSceneKind.Title) != null));
		Game.Run("wait 120", "tap 600 300", "wait 30");
	}

	[Fact]
	public void TheTopOpensThePageAndAsksBeforeQuitting()
	{
		var m_log = new List<string>();
		ToTheTop();
		// Debug.Output goes into the list only while the clicks run. The finally restores console
		// output even if a step throws.
		Debug.Output = m_log.Add;
		// B opens the exit check, and Left followed by A dismisses it without quitting. B followed
		// by Yes then quits.
		try { Game.Run("click CanvasTitle/FaceBook", "wait 5", "key B", "wait 5", "key Left", "wait 5", "key A", "wait 5"); }
		finally { Debug.Output = System.Console.WriteLine; }
		Assert.Contains("OpenURL: https://www.facebook.com/priritec.global", m_log);
		Assert.False(Active("Canvas_Title_ExitCheck"));
		Assert.False(Application.QuitRequested);
		Game.Run("key B", "wait 5", "click Canvas_Title_ExitCheck/Window/Yes", "wait 5");
		Assert.True(Application.QuitRequested);
	}

	[Fact]
	public void TheNameInputRefusesAnEmptyOrFilteredNameAndKeepsAGoodOne()
	{
		ToTheTop();
		// A "text" step with no value leaves the field empty, and Confirm must then be disabled. A
		// name the filter rejects shows FilterText instead of the Check dialog.
		Game.Run("click CanvasTitle/ButtonSpace/NewGame", "wait 10", "text CanvasTitle_NameInput/Window/InputField", "wait 2");
		Assert.False(Player.Find("CanvasTitle_NameInput/Window/ButtonSpace/Confirm").GetComponent<Button>().interactable);
		Game.Run("text CanvasTitle_NameInput/Window/InputField Ad min", "wait 2", "click CanvasTitle_NameInput/Window/ButtonSpace/Confirm", "wait 2");
		Assert.True(Active("CanvasTitle_NameInput/FilterText"));
		Assert.False(Active("CanvasTitle_NameInput/Check"));
		// "No" to the storage permission closes the name input; New Game opens it afresh
		string[] m_confirm = { "wait 2", "click CanvasTitle_NameInput/Window/ButtonSpace/Confirm", "wait 2", "click CanvasTitle_NameInput/Check/Window/ButtonSpace/Yes", "wait 5" };
		// The filter message is clicked away before a name that passes is typed.
		Game.Run("click CanvasTitle_NameInput/FilterText", "text CanvasTitle_NameInput/Window/InputField Mia");
		Game.Run(m_confirm);
		Game.Run("click Managers/Canvas_Capture/PermissionCheck/No", "wait 5");
		Assert.False(Active("CanvasTitle_NameInput"));
		Game.Run("click CanvasTitle/ButtonSpace/NewGame", "wait 10");
		Assert.False(Active("CanvasTitle_NameInput/Check"));
		Game.Run(m_confirm);
		Game.Run("click Managers/Canvas_Capture/PermissionCheck/Yes");
		// WaitFor is needed because the name reaches charStr[0,0] and dataName[0] only some frames
		// after the permission's Yes.
		Assert.True(Game.WaitFor(() => Dt.charStr[0, 0] == "Mia"));
		Assert.Equal("Mia", Dt.dataName[0]);
	}

	[Fact]
	public void TheJourneysEndAsksForAReviewAndTheTitleThenOffersNewGamePlus()
	{
		Game.NewGame();
		Assert.False(Dt.NewGamePlus);
		// Starting without New Game+, these steps play the game to its ending, where the review
		// prompt must appear.
		Game.Run("key Right 36", "key Up 126", "key A", "wait 10", "tap 600 300", "wait 10", "tap 600 300", "wait 10",
			"click Managers/Canvas_Select/Sel0", "wait 10", "tap 600 300", "wait 10");
		Assert.True(Active("Canvas_Review/Window"));
		// No followed by No in the check window returns to the review window. No followed by Yes
		// leaves for the title, which then has the New Game+ flag set and shows its button.
		Game.Run("click Canvas_Review/Window/No", "wait 5", "click Canvas_Review/CheckWindow/No", "wait 5");
		Assert.True(Active("Canvas_Review/Window"));
		Game.Run("click Canvas_Review/Window/No", "wait 5", "click Canvas_Review/CheckWindow/Yes");
		Assert.True(Game.WaitFor(() => Scenes.GetScene<TitleScene>(eSceneKind.Title) != null));
		Game.Run("wait 120", "tap 600 300", "wait 30");
		Assert.True(Dt.NewGamePlus);
		Assert.True(Active("CanvasTitle/ButtonSpace/NewGamePlus"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void ASavedGameContinuesOrStartsAnewOnTheVillageAfterTwoChecks()
	{
		// A fresh temporary folder keeps this save apart from other boots. The moves open treasure
		// 0 before SaveGameData writes the game.
		string m_save = System.IO.Directory.CreateTempSubdirectory("game").FullName;
		Game.NewGame(true, m_save);
		Game.Run("key Right 54", "key Up 72", "key Right 36", "key Up 18", "key A", "wait 10");
		Assert.True(Dt.GetTreasure(0));
		Dt.SaveGameData(true, 1, 11);

		ToTheTop(m_save);
		Game.Run("click CanvasTitle/ButtonSpace/Continue");
		// Continue must load the field scene with its map data and restore both the opened
		// treasure and the party slot.
		Assert.True(Game.WaitFor(() => Scenes.GetScene<FieldScene>(eSceneKind.Field)?.MapData.MapData != null));
		Assert.True(Dt.GetTreasure(0));
		Assert.Equal(1, Dt.dataParty[1]);

		ToTheTop(m_save);
		// On an existing save, New Game asks twice. No closes the check, while the first Yes keeps
		// it open for the second question.
		Game.Run("click CanvasTitle/ButtonSpace/NewGame", "wait 5", "click CanvasTitle_NewGame_Check/Window/No", "wait 5");
		Assert.False(Active("CanvasTitle_NewGame_Check"));
		Game.Run("click CanvasTitle/ButtonSpace/NewGame", "wait 5", "click CanvasTitle_NewGame_Check/Window/Yes", "wait 5");
		Assert.True(Active("CanvasTitle_NewGame_Check"));
		// the second "Yes" asks for the name again: the one typed leads the new party
		Game.Run("click CanvasTitle_NewGame_Check/Window/Yes", "wait 10", "text CanvasTitle_NameInput/Window/InputField Kenji", "wait 2",
			"click CanvasTitle_NameInput/Window/ButtonSpace/Confirm", "wait 2", "click CanvasTitle_NameInput/Check/Window/ButtonSpace/Yes", "wait 5",
			"click Managers/Canvas_Capture/PermissionCheck/Yes");
		// The new game starts on UserMapID 1 with the typed name and treasure 0 closed again.
		Assert.True(Game.WaitFor(() => Game.Get<UserLibrary.GMessage>().IsActive));
		Assert.Equal("Kenji", Dt.charStr[0, 0]);
		Assert.Equal(1, Dt.UserMapID);
		Assert.False(Dt.GetTreasure(0));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}
}
