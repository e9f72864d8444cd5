//	using で読み込まれているが、読み込み側で型を使っていない名前空間。
//	using を有効にするため名前空間だけを宣言しておく。

//	LogoScene, InitScene
namespace UserExEventData { }

//	LogoScene
namespace Localize { }

//	BattleScene
namespace UserStructDefine { }
