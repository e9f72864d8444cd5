// Stand-in for SpriteStudio's Library_SpriteStudio (the SpriteStudio player for Unity, an outside asset): the callback types
// and the user data that Script_SpriteStudio_Root hands to the game.
using UnityEngine;

public static class Library_SpriteStudio
{
	// called at the end of an animation; true keeps the object, false destroys it
	public delegate bool FunctionCallBackPlayEnd(Script_SpriteStudio_Root InstanceRoot, GameObject ObjectControl);
	// called when the animation passes a user data key
	public delegate void FunctionCallBackUserData(Script_SpriteStudio_Root InstanceRoot, string PartsName, int PartsID, int AnimationNo, int FrameNoDecode, int FrameNoKeyData, Data.AttributeUserData Data, bool FlagWayBack);

	public static class Data
	{
		// a user data value: a text and/or a number
		[System.Serializable]
		public class AttributeUserData
		{
			public string Text = null;
			public bool IsNumber;
			public int Number;

			public bool IsText { get { return Text != null; } }
		}

		// a user data key: the animation and frame it sits on, the part that holds it and its value
		[System.Serializable]
		public class KeyUserData
		{
			public int IndexAnimation;
			public int Frame;
			public string PartsName = string.Empty;
			public AttributeUserData Data = new AttributeUserData();
		}
	}
}
