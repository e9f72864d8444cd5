/*
 * Five scene kinds, one registry slot per kind.
 */
namespace UserScene {
    // BaseScene.sceneKind: 各シーンの識別子（SceneManager への登録キー）
    public enum eSceneKind {
        Init,
        Title,
        Field,
        Battle,
        Menu
    }
}
