///	DontDestoryCreator.CreateObject で生成するオブジェクトの種類
public enum eDontDestoryCreator
{
	Manager,
}

///	DontDestoryCreator.GetScriptableObject で取得する ScriptableObject の番号
public enum eDONTDESTORY
{
	AUDIO_MANAGER,
}
