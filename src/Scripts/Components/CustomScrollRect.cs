/*
 * Makes this ScrollRect the pointer event's drag target and starts its drag, so that pointer's
 * later drag events scroll the list.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// リストのボタンの上から始めたドラッグでもスクロールする ScrollRect。
/// ボタン(ButtonAnimation)がドラッグの開始を受け取ったら、ChangeDragObject でドラッグ先を自身に切り替える。
/// </summary>
public class CustomScrollRect : ScrollRect
{
	public void ChangeDragObject( PointerEventData _data ){
		_data.pointerDrag = gameObject;
		OnBeginDrag( _data );
	}
}
