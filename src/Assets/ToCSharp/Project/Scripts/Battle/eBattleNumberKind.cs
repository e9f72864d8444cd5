//	BattleNumberCreator.CreateNumber に渡す数値のうち、数字以外を表示する特殊値
//	（負の値だけが特殊扱いされる。BattleScene は Miss 表示に -999 を渡している）
public enum eBattleNumberKind
{
	Default	= 0,
	Miss	= -999,
}
