/*
 * Fills a scrolling list with held items that are allowed in the current mode, battle or not.
 * SetNodeCreateLength counts the qualifying items to pick a fixed list or a recycled longer one.
 * SetNodeUnique finds a node's item by counting qualifying entries in that same order, so both
 * rely on IsCheckItemKind's filter.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollItemList : ScrollController {

	private const string ICON_PATH = "TopImage";

	public bool IsBattle = false;

	protected override void SetNodeUnique( int _index , GameObject _obj ){
		OriginalGameData _data = SingletonMonoBehaviour<OriginalGameData>.Instance;
		int _len = _data.GetItemArrayLength();
		int _per = 0;
		for( int i = 0 ; i < _len ; ++i ){
			if( !IsCheckItemKind( i ) ){ continue; }
			// Walks to the _index-th qualifying item. For example, if items 2, 5 and 7 qualify,
			// _index 1 lands on item 5.
			if( _index != _per ){
				_per++;
			}else{
				ButtonAnimation _tmpButton = _obj.GetComponent<ButtonAnimation>();
				_tmpButton.SelectNumber = _data.itemData[i,0];
				_tmpButton.HardKeyGroupIndex = _index;
				// -1 means nothing is selected, so flashing is left untouched.
				if( NowSelectID != -1 ){
					if( NowSelectID == _tmpButton.SelectNumber ){
						_tmpButton.EntryFlashManager();
					}else{
						_tmpButton.RemoveFlashManager( false );
					}
				}
				SetDragEvent( _tmpButton );
				Image _img = _obj.transform.Find( ICON_PATH ).gameObject.GetComponent<Image>();

				//sprite singleton
				_img.sprite = SingletonMonoBehaviour<OriginalTexture>.Instance.ItemSprite[ _data.itemData[i,9] ][ _data.itemData[i,10] ];
				break;
			}
		}
	}

	protected override void SetNodeCreateLength( int _id ){
		OriginalGameData _data = SingletonMonoBehaviour<OriginalGameData>.Instance;
		int _len = _data.GetItemArrayLength();
		int _getItems = 0;
		for( int i = 0 ; i < _len ; ++i ){
			if( IsCheckItemKind( i ) ){
				_getItems++;
			}
		}			

		// If NodeLength is smaller than the count, only NodeLength nodes are created and reused
		// across all _getItems entries.
		if( _getItems <= NodeLength ){				
			CreateLength = _getItems;	
			ListType = eListType.Limit;
		}else{
			CreateLength = NodeLength;
			LimitInfiniteNodeLength = _getItems;
			ListType = eListType.LimitInfinite;
		}
	}

	public bool IsCheckItemKind( int _id ){
		OriginalGameData _data = SingletonMonoBehaviour<OriginalGameData>.Instance;
		// Items with a count of zero or less are skipped. Column 2 of isItem gates battle use and
		// column 3 gates other use.
		if( _data.GetItem( _id ) <= 0 ){ return false; }
		if( IsBattle ){
			if( !_data.isItem[ _id , 2 ] ){ return false; }
		}else{
			if( !_data.isItem[ _id , 3 ] ){ return false; }
		}
		return true;
	}
}
