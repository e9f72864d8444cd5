/*
 * Draws a scrolling minimap made of a field image scaled from a sprite, a player marker, and icons
 * for unopened treasure chests and gates. Set must run first: it sizes the field image to cover
 * its parent mask, rebuilds the icons, and caches the MoveCamera plus the camera and player
 * transforms that LateUpdate watches. Each LateUpdate calls UpdateCamera or UpdatePlayer only when
 * a watched local position changed or CharacterManager raised IsMinimapUpdate. UpdateCamera slides
 * the field image to match the camera's place in the tracking rectangle and clamps it against the
 * mask. UpdatePlayer then places the marker relative to the image's left and top edges.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
public class MinimapController : MonoBehaviour
{
    /// <summary>
    /// セットされているかどうか
    /// </summary>
    bool IsSet = false;

    /// <summary>
    /// カメラスクリプト
    /// </summary>
    MoveCamera CameraCtrl;

    /// <summary>
    /// プレイヤーオブジェクト位置同期カメラ
    /// </summary>
    Transform TargetCamera;

    /// <summary>
    /// プレイヤーオブジェクト
    /// </summary>
    Transform TargetPlayer;

    /// <summary>
    /// プレイヤーのUIイメージ
    /// </summary>
    [SerializeField]
    Image PlayerImage;

    /// <summary>
    /// フィールドセルフのUIイメージ
    /// </summary>
    [SerializeField]
    Image SelfImage;

    /// <summary>
    /// その他アイコンのUIイメージ
    /// </summary>
    [SerializeField]
    Image OtherIcon;

    /// <summary>
    /// マスク情報取得用
    /// </summary>
    RectTransform SelfMask;

    /// <summary>
    /// 画面外補正用
    /// </summary>
    float CorrectX;

    /// <summary>
    /// 画面外補正用
    /// </summary>
    float CorrectY;

    /// <summary>
    /// ミニマップ拡大率
    /// </summary>
    [SerializeField]
    public float MinimapScale = 10.0f;

    /// <summary>
    /// 前回カメラ位置
    /// </summary>
    Vector3 PrevCameraPos = new Vector3();

    /// <summary>
    /// 前回プレイヤー位置
    /// </summary>
    Vector3 PrevPlayerPos = new Vector3();

    /// <summary>
    /// ミニマップ上に描画しているリスト
    /// </summary>
    List<Transform> IconList = new List<Transform>();

    /// <summary>
    /// ミニマップ上に描画しているオブジェクトのリスト
    /// </summary>
    List<Transform> IconObjList = new List<Transform>();

    /// <summary>
    /// ミニマップスプライトを設定
    /// </summary>
    /// <param name="_sprite">設定するスプライト</param>
    /// <param name="_camera">プレイヤーオブジェクト位置同期カメラ</param>
    /// <param name="_player">プレイヤーオブジェクト</param>
	public void Set(Sprite _sprite, Transform _camera, Transform _player)
    {
        // LateUpdate does nothing until this is set, because the transforms and CameraCtrl it
        // reads are only assigned below.
        IsSet = true;

        // セルフフィールドの設定
        SelfImage.sprite = _sprite;
        SelfImage.SetNativeSize();
        // The field image becomes the sprite's pixel size times MinimapScale, e.g. a 40×30 sprite
        // at scale 10 becomes 400×300.
        SelfImage.rectTransform.sizeDelta = new Vector2(SelfImage.sprite.rect.width * MinimapScale, SelfImage.sprite.rect.height * MinimapScale);

        // The field image's parent is treated as the mask rectangle, and UpdateCamera clamps the
        // image against it.
        SelfMask = (RectTransform)SelfImage.transform.parent;
        // If the mask is larger on either axis, the image grows uniformly by the larger ratio so
        // it covers the mask without distortion. A 200×100 mask against a 150×300 image gives
        // ratios 1.33 and 0.33, so the image becomes 200×400.
        if (SelfMask.sizeDelta.x > SelfImage.rectTransform.sizeDelta.x || SelfMask.sizeDelta.y > SelfImage.rectTransform.sizeDelta.y)
        {
            float rateX = SelfMask.sizeDelta.x / SelfImage.rectTransform.sizeDelta.x;
            float rateY = SelfMask.sizeDelta.y / SelfImage.rectTransform.sizeDelta.y;
            float rate = (rateX > rateY) ? rateX : rateY;
            SelfImage.rectTransform.sizeDelta = new Vector2(SelfImage.rectTransform.sizeDelta.x * rate, SelfImage.rectTransform.sizeDelta.y * rate);
        }

        CameraCtrl = _camera.gameObject.GetComponent<MoveCamera>();

        TargetCamera = _camera;
        PrevCameraPos = TargetCamera.localPosition;
        TargetPlayer = _player;
        PrevPlayerPos = TargetPlayer.localPosition;

        // 以前作ってたアイコンがあれば削除
        foreach (Transform icon in IconList)
        {
            // Icons from an earlier Set are destroyed before the lists are cleared, so repeated
            // calls do not pile up icons.
            Destroy(icon.gameObject);
        }

        // リストをクリアする
        IconList.Clear();
        // The two lists are parallel: entry i of IconList is the icon for the object at entry i of
        // IconObjList, and DestroyMinimapIcon relies on this.
        IconObjList.Clear();

        // 未開封の宝箱、扉を表示させる
        FieldScene fieldScene = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field);
        OriginalTexture original = SingletonMonoBehaviour<OriginalTexture>.Instance;
        // Map size in the same units as local positions, used below to turn an object's position
        // into a fraction of the field image.
        float width = fieldScene.MapData.MapTileWidth * fieldScene.MapData.CellSize.x;
        float height = fieldScene.MapData.MapTileHeight * fieldScene.MapData.CellSize.y;
        for (int i = 0; i < (int)eOtherIcon.Max; ++i)
        {
            switch (i)
            {
                case (int)eOtherIcon.Treasure:
                    // This continue sits inside a switch, so it advances the outer for loop and
                    // skips the whole icon kind.
                    if (!CharacterManager.Instance.IsTreasureAlive) continue; // 宝箱置き場所がない場合はスルー
                    break;

                case (int)eOtherIcon.Gate:
                    if (!CharacterManager.Instance.IsGateAlive) continue; // 扉置き場所がない場合はスルー
                    break;
            }

            // 宝箱、扉を取得する
            NonPlayerController[] np = null;
            switch (i)
            {
                case (int)eOtherIcon.Treasure:
                    np = fieldScene.NpcParent.GetComponentsInChildren<TreasureController>();
                    break;

                case (int)eOtherIcon.Gate:
                    np = fieldScene.NpcParent.GetComponentsInChildren<GateController>();
                    break;
            }
            if (np == null) continue;

            // 開封済み以外を表示していく
            for (int j = 0, max = np.Length; j < max; ++j)
            {
                // 開封済みのものは無視
                switch (i)
                {
                    case (int)eOtherIcon.Treasure:
                        if (np[j].IsCheckOpenTreasure()) continue;
                        break;

                    case (int)eOtherIcon.Gate:
                        if (np[j].IsCheckOpenGate()) continue;
                        break;
                }

                // OtherIcon acts as a template: each copy is created under the same parent and
                // activated, and the template itself is left unchanged.
                GameObject obj = Instantiate(OtherIcon.gameObject, OtherIcon.transform.parent) as GameObject;
                obj.gameObject.SetActive(true);
                IconList.Add(obj.transform);
                IconObjList.Add(np[j].transform);

                ((RectTransform)obj.transform).anchoredPosition = new Vector2(np[j].transform.localPosition.x / width * SelfImage.rectTransform.sizeDelta.x, np[j].transform.localPosition.y / height * SelfImage.rectTransform.sizeDelta.y);
                switch (i)
                {
                    case (int)eOtherIcon.Treasure:
                        // Treasure gets one of two sprites depending on IsCheckTreasureHero, while
                        // gates always get the closed-gate sprite.
                        if (np[j].IsCheckTreasureHero())
                        {
                            obj.GetComponent<Image>().sprite = original.MapIconSprite[(int)OriginalTexture.ICON.Treasure_Fire];
                        }
                        else
                        {
                            obj.GetComponent<Image>().sprite = original.MapIconSprite[(int)OriginalTexture.ICON.Treasure_Close];
                        }
                        break;

                    case (int)eOtherIcon.Gate:
                        obj.GetComponent<Image>().sprite = original.MapIconSprite[(int)OriginalTexture.ICON.Gate_Close];
                        break;
                }
            }
        }

        UpdateCamera();
        UpdatePlayer();
	}

	/// <summary>
	/// 後更新
	/// </summary>
	void LateUpdate()
	{
        if (!IsSet) return;

        bool isUpdate = false;
        // The flag is consumed here, so one request forces a single refresh of both camera and
        // player.
        if (CharacterManager.Instance.IsMinimapUpdate)
        {
            CharacterManager.Instance.IsMinimapUpdate = false;
            isUpdate = true;
        }

        // プレイヤー同期カメラに変動があった時だけ処理する
        if (isUpdate || PrevCameraPos != TargetCamera.localPosition)
        {
            // UpdateCamera also refreshes PrevPlayerPos, so in a frame where it runs, the player
            // check below passes only through isUpdate.
            UpdateCamera();
        }

        // プレイヤーの位置に変動があった時だけ処理する
        if (isUpdate || PrevPlayerPos != TargetPlayer.localPosition)
        {
            UpdatePlayer();
        }
    }

    /// <summary>
    /// カメラ更新処理
    /// </summary>
    void UpdateCamera()
    {
        // 補正する
        SelfImage.rectTransform.anchoredPosition = new Vector2(SelfImage.rectTransform.anchoredPosition.x - CorrectX, SelfImage.rectTransform.anchoredPosition.y - CorrectY);
        // Together with the line above, this removes the previous clamp offset from both images,
        // so the new placement starts unclamped. The offset is recomputed further down.
        PlayerImage.rectTransform.anchoredPosition = new Vector2(PlayerImage.rectTransform.anchoredPosition.x - CorrectX, PlayerImage.rectTransform.anchoredPosition.y - CorrectY);

        // カメラの移動制限を取得
        Rect trakingRect = CameraCtrl.TrakingRect;
        Rect moveRect = CameraCtrl.GetCameraRect();

        // カメラ矩形のセンターを移動制限矩形に対して何割の位置にあるか取得する
        float rateX = moveRect.center.x / (trakingRect.x + trakingRect.width);
        float rateY = moveRect.center.y / (trakingRect.y + trakingRect.height);

        // イメージ用なので反転させる
        rateX *= -1;
        rateY *= -1;

        // セルフフィールドのUI座標取得
        float x = SelfImage.rectTransform.sizeDelta.x * rateX;
        float y = SelfImage.rectTransform.sizeDelta.y * rateY;

        // Left and top edges of the image, treating anchoredPosition as its centre.
        float setX = SelfImage.rectTransform.anchoredPosition.x - (SelfImage.rectTransform.sizeDelta.x / 2.0f);
        float setY = SelfImage.rectTransform.anchoredPosition.y + (SelfImage.rectTransform.sizeDelta.y / 2.0f);

        // The image moves by the difference so its left edge lands on x and its top edge on y,
        // which puts the left edge at -200 in the example.
        SelfImage.rectTransform.anchoredPosition = new Vector2(SelfImage.rectTransform.anchoredPosition.x + (x - setX), SelfImage.rectTransform.anchoredPosition.y + (y - setY));

        CorrectX = 0.0f;
        CorrectY = 0.0f;

        // X軸の補正を行う
        setX = SelfImage.rectTransform.anchoredPosition.x - (SelfImage.rectTransform.sizeDelta.x / 2.0f);
        // Left edge of the mask. If the image's left edge lies to the right of it, a negative
        // CorrectX closes the gap. Otherwise the right edges are compared, and a positive CorrectX
        // pulls the image right.
        float correctX = SelfMask.anchoredPosition.x - (SelfMask.sizeDelta.x / 2.0f);

        if (setX > correctX)
        {   // 左外側に到達
            CorrectX = (correctX - setX);
        }
        else
        {
            setX = SelfImage.rectTransform.anchoredPosition.x + (SelfImage.rectTransform.sizeDelta.x / 2.0f);
            correctX = SelfMask.anchoredPosition.x + (SelfMask.sizeDelta.x / 2.0f);
            if (setX < correctX)
            {   // 右外側に到達
                CorrectX = (correctX - setX);
            }
        }

        // Y軸の補正を行う
        setY = SelfImage.rectTransform.anchoredPosition.y - (SelfImage.rectTransform.sizeDelta.y / 2.0f);
        // Same clamping on the vertical axis, checking the bottom edges and then the top edges. At
        // most one side per axis is corrected.
        float correctY = SelfMask.anchoredPosition.y - (SelfMask.sizeDelta.y / 2.0f);

        if (setY > correctY)
        {   // 下外側に到達
            CorrectY = (correctY - setY);
        }
        else
        {
            setY = SelfImage.rectTransform.anchoredPosition.y + (SelfImage.rectTransform.sizeDelta.y / 2.0f);
            correctY = SelfMask.anchoredPosition.y + (SelfMask.sizeDelta.y / 2.0f);
            if (setY < correctY)
            {   // 上外側に到達
                CorrectY = (correctY - setY);
            }
        }

        if (CorrectX != 0.0f || CorrectY != 0.0f)
        {
            // The marker gets the same shift so it stays aligned with the field, and the shift
            // stays in CorrectX and CorrectY for the next call to undo.
            SelfImage.rectTransform.anchoredPosition = new Vector2(SelfImage.rectTransform.anchoredPosition.x + CorrectX, SelfImage.rectTransform.anchoredPosition.y + CorrectY);
            PlayerImage.rectTransform.anchoredPosition = new Vector2(PlayerImage.rectTransform.anchoredPosition.x + CorrectX, PlayerImage.rectTransform.anchoredPosition.y + CorrectY);
        }

        PrevCameraPos = TargetCamera.localPosition;
        PrevPlayerPos = TargetPlayer.localPosition;
    }

    /// <summary>
    /// プレイヤー更新処理
    /// </summary>
    void UpdatePlayer()
    {
        // カメラの移動制限を取得
        Rect trakingRect = CameraCtrl.TrakingRect;
        Rect moveRect = CameraCtrl.GetCameraRect();
        // Only the centre is used, and it is replaced by the player's position, so the ratio below
        // is the player's place in the tracking rectangle.
        moveRect.center = TargetPlayer.localPosition;

        // キャラ位置矩形のセンターを移動制限矩形に対して何割の位置にあるか取得する
        float rateX = moveRect.center.x / (trakingRect.x + trakingRect.width);
        float rateY = moveRect.center.y / (trakingRect.y + trakingRect.height);

        // イメージ用なので反転させる
        rateX *= -1;
        rateY *= -1;

        // セルフフィールドのUI座標取得
        float mapXPos = SelfImage.rectTransform.sizeDelta.x * rateX;
        float mapYPos = SelfImage.rectTransform.sizeDelta.y * rateY;

        // セルフフィールドの左上座標を取得
        float playerX = SelfImage.rectTransform.anchoredPosition.x - (SelfImage.rectTransform.sizeDelta.x / 2.0f);
        float playerY = SelfImage.rectTransform.anchoredPosition.y + (SelfImage.rectTransform.sizeDelta.y / 2.0f);

        // After the two negations, x is the image's left edge plus width times the player's ratio,
        // and y is the top edge plus height times the ratio. A left edge of -400, width 800 and
        // ratio 0.5 give x 0.
        PlayerImage.rectTransform.anchoredPosition = new Vector2( -(mapXPos - playerX), -(mapYPos - playerY));

        PrevPlayerPos = TargetPlayer.localPosition;
    }

    /// <summary>
    /// マップ上からアイコンを破棄する
    /// </summary>
    /// <param name="_obj">破棄したいオブジェクト</param>
    public void DestroyMinimapIcon(Transform _obj)
    {
        // An object without an icon is ignored. Otherwise the same index is removed from both
        // parallel lists, and IconList is read before its entry is removed.
        int index = IconObjList.IndexOf(_obj);
        if (index < 0) return;

        IconObjList.RemoveAt(index);
        Destroy(IconList[index].gameObject);
        IconList.RemoveAt(index);
    }
}
