/*
 * Makes registered buttons flash by tinting their images each frame with the current color of a
 * flash controller chosen per button. Three parallel lists share one index per button: the button,
 * its FlashCtrl index and an enable flag. A multi-dictionary maps each button to one or more
 * images. Update advances the inherited flash state, then paints each enabled button's images.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// ボタンをパッカパッカ光らせる
/// </summary>
/// <remarks>
/// 1シーンに1個を想定
/// そのために、複数のSpriteFlash制御可能にしてあるが、
/// 色をコントロールするため、同じシーンに重複して生成しない
/// </remarks>
public class ButtonFlashManager : SpriteFlashManager<ButtonFlashManager> {

	/// <summary>
	/// Index i here, in FlashKindButtonlist and in IsFlashEnableButtonList all describe the same
	/// button, so every add and remove must touch all three.
	/// </summary>
	protected List<Button> ButtonList = new List<Button>();						// ボタンのリスト（FlashCtrlのindexとも連携）
	protected List<int> FlashKindButtonlist = new List<int>();				// ※ボタンリストとIndexは同じ。FlashCtrlのIndexを入れておく。
	protected List<bool> IsFlashEnableButtonList = new List<bool>();			// フラッシュ可能可能かフラグ
	protected MultiDictionary<Button, UnityEngine.UI.Image> ButtonDic = new MultiDictionary<Button, UnityEngine.UI.Image>();		// ボタン、イメージのセットKeyValue


	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Start()
	{
		base.Start();
	}
	
	/// <summary>
	/// ボタン追加
	/// </summary>
	/// <param name="_obj">ゲームオブジェクト</param>
	/// <param name="_kind">色指定</param>
	public void AddButton(GameObject _obj, int _kind)
	{
		// The GameObject overloads append without checking whether the button is already listed,
		// so registering the same object twice gives it two slots.
		Button _button = _obj.GetComponent<Button>();
		ButtonList.Add(_button);
		FlashKindButtonlist.Add(_kind);
		IsFlashEnableButtonList.Add(true);

		// 念のため、ボタンに付随するイメージを探す
		ButtonDic.Add(_button, _obj.GetComponent<UnityEngine.UI.Image>());
	}
	
	/// <summary>
	/// ボタン追加（複数Image登録用）
	/// </summary>
	public void AddButton(GameObject _obj, UnityEngine.UI.Image[] _images, int _kind)
	{
		Button _button = _obj.GetComponent<Button>();
		ButtonList.Add(_button);
		FlashKindButtonlist.Add(_kind);
		IsFlashEnableButtonList.Add(true);
		
		// 念のため、引数に与えられたイメージとボタンをペア化する
		ButtonDic.AddRange(_button, _images);
	}
	
	/// <summary>
	/// ボタン追加
	/// </summary>
	/// <param name="_button">ゲームオブジェクトからGetでとったボタン</param>
	/// <param name="_image">ゲームオブジェクトからGetでとったイメージ画像</param>
	/// <param name="_kind">色指定</param>
	public void AddButton(Button _button, UnityEngine.UI.Image _image, int _kind)
	{
		// ボタンが登録されていなければList登録
		if (ButtonList.Contains(_button) == false) {
			// Only a first registration fills the lists; a later call for a listed button skips
			// this, keeping its original kind and flag, and only adds the image below.
			ButtonList.Add(_button);
			FlashKindButtonlist.Add(_kind);
			IsFlashEnableButtonList.Add(true);
		}
		// ボタンは当初上手く登録できなかっため、再度登録しなおすことが可能な形に変更
		ButtonDic.Add(_button, _image);
	}
	
	/// <summary>
	/// ボタン追加（複数Image登録用）
	/// </summary>
	public void AddButton(Button _button, UnityEngine.UI.Image[] _images, int _kind)
	{
		// ボタンが登録されていなければList登録
		if (ButtonList.Contains(_button) == false) {
			ButtonList.Add(_button);
			FlashKindButtonlist.Add(_kind);
			IsFlashEnableButtonList.Add(true);
		}
		
		// ボタンは当初上手く登録できなかっため、再度登録しなおすことが可能な形に変更
		ButtonDic.AddRange(_button, _images);
	}
	
	/// <summary>
	/// リストから外す
	/// </summary>
	/// <param name="_obj">ゲームオブジェクト</param>
	/// <param name="_isDestroy">削除するものかどうか</param>
	public void RemoveButton(GameObject _obj, bool _isDestroy)
	{
		Button _button = _obj.GetComponent<Button>();
		// IndexOf gives -1 for an unregistered button, and the indexing and RemoveAt calls below
		// then throw ArgumentOutOfRangeException.
		int _ind = ButtonList.IndexOf(_button);
		// A button that stays alive has its images reset to its kind's DefaultColor before
		// removal, so it is not left in a mid-flash tint.
		if (_isDestroy == false) {
			// 色を元に戻しておく
			for (int _nLoopCount = ButtonDic.GetValuesCount(_button), _nLoop = 0; _nLoop < _nLoopCount; _nLoop++) {
				ButtonDic[_button][_nLoop].color = FlashCtrl[FlashKindButtonlist[_ind]].DefaultColor;
			}
		}
		ButtonList.RemoveAt(_ind);
		FlashKindButtonlist.RemoveAt(_ind);
		IsFlashEnableButtonList.RemoveAt(_ind);
		ButtonDic.RemoveKey(_obj.GetComponent<Button>());
	}
	
	/// <summary>
	/// 全リスト破棄
	/// </summary>
	public override void ListClear()
	{
		base.ListClear();
		ButtonList.Clear();
		FlashKindButtonlist.Clear();
		IsFlashEnableButtonList.Clear();
		ButtonDic.Clear();
	}
	
	/// <summary>
	/// フラッシュ更新
	/// </summary>
	protected override void Update()
	{
		int _listCount = ButtonList.Count;// ボタン数
		if (_listCount == 0) {
			return;
		}
		
		// フラッシュ部分を更新する
		UpdateFlash();
		
		// -- ボタン・画像
		SetImageColor();
		for (int _nLoopCount = _listCount, _nLoop = 0; _nLoop < _nLoopCount; _nLoop++) {
			// A disabled button keeps whatever color it last had; the flag only stops repainting.
			if (IsFlashEnableButtonList[_nLoop] == false) continue;

			int _imgCnt = ButtonDic.GetValuesCount(ButtonList[_nLoop]);
			// Example: a button of kind 1 that is interactable gets FlashCtrl[1].NowColor on all
			// its images this frame; once non-interactable, it gets FlashCtrl[1].DefaultColor
			// instead.
			if (ButtonList[_nLoop].interactable) {
				for (int _nImgLoop = 0; _nImgLoop < _imgCnt; _nImgLoop++) {
					ButtonDic[ButtonList[_nLoop]][_nImgLoop].color = FlashCtrl[FlashKindButtonlist[_nLoop]].NowColor;
				}
			} else {
				for (int _nImgLoop = 0; _nImgLoop < _imgCnt; _nImgLoop++) {
					// ボタンが行使起動できない場合はデフォルトカラーに戻しておく
					ButtonDic[ButtonList[_nLoop]][_nImgLoop].color = FlashCtrl[FlashKindButtonlist[_nLoop]].DefaultColor;
				}
			}
		}

	}
	/// <summary>
	/// ボタンフラッシュを実行するか設定
	/// </summary>
	/// <param name="_button"></param>
	/// <param name="_isActive"></param>
	public void SetFlashEnable(Button _button, bool _isActive)
	{
		// An unregistered button gives index -1 and this assignment throws
		// ArgumentOutOfRangeException.
		IsFlashEnableButtonList[ButtonList.IndexOf(_button)] = _isActive;
	}
}
