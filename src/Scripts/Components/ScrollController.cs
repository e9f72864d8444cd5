/*
 * Runs a recycling list on the content RectTransform of a ScrollRect. Copies of a template node
 * are created as children and placed by a GridLayoutGroup for one frame. After that they are moved
 * by hand as the content scrolls. Awake resets state and Start sets IsStart; CreateList builds the
 * list only after Start, and RemoveList destroys the children so the list can be built again. Each
 * frame Update checks the content size and reads the L_Axis directions from HardKeyManager. For
 * Infinite and LimitInfinite lists it then moves whole lines of nodes between the two ends of
 * NodeList, reporting each node's new item index through OnUpdateItem, which subclasses handle in
 * SetNodeUnique.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;

/// <summary>
/// Expects on this object a RectTransform and a GridLayoutGroup. Its parent must have a
/// RectTransform, and a ScrollRect or CustomScrollRect must sit above it.
/// </summary>
public class ScrollController : UIBehaviour
{

	/// <summary>
	/// Template that CreateList clones. The template itself is set inactive, and each clone is
	/// activated after it is parented.
	/// </summary>
	[SerializeField,Tooltip("リストのNodeを設定してください。\nここで設定されたものを下記の設定に従いリスト化します。")]
	private RectTransform		node = null;		

	/// <summary>
	/// Passed to the GridLayoutGroup, so it only shapes the first layout frame; the group is
	/// disabled after that.
	/// </summary>
	[SerializeField,Tooltip("ChildAlignment の設定です。\nスクリプトを通して生成する際の設定ですので\nScene での確認はできません。\nScene で確認する場合はGridLayoutGroupを使用してください。")]
	private TextAnchor			childAlignment = 0;

	/// <summary>
	/// Caches filled on first access by SelfRect and ParentRect.
	/// </summary>
	private RectTransform		selfRect = null;
	private RectTransform		parentRect = null;
		

	/// <summary>
	/// May be switched between Infinite and Limit at run time by UpdateListData. The inspector
	/// choice is kept in UserSettingListType.
	/// </summary>
	[SerializeField,Tooltip("リストの種類を選択してください。\nInfinite：無限にスクロールを行います。\nLimit：リストの長さ以上のスクロールを行いません。\nLimitInfinite：設定された長さを、設定した数のNodeで表現します。大きな数を扱う場合はこれを使用してくだい。")]
	private eListType	listType     = eListType.Limit;

	/// <summary>
	/// Copied into CreateLength by Init, so it is the number of clones unless SetNodeCreateLength
	/// changes CreateLength.
	/// </summary>
	[SerializeField,Range(0,999),Tooltip("Nodeの生成数を設定してください。\nLimitInfinite を選択した場合は、ここで設定した数分のみ表示されます。")]
	private int			nodeLength   = 10;	

	/// <summary>
	/// Total item count for LimitInfinite. It sets the content length in SetPostNode, and
	/// SetUpdateNode hides nodes whose index falls outside it.
	/// </summary>
	[SerializeField,Range(0,999),Tooltip("LimitInfinite を選択した場合は設定してください。\nここで設定した数分Nodeを生成します。")]
	private int			limitInfiniteNodeLength   = 100;

	/// <summary>
	/// Items across the scroll axis (columns of a vertical list, rows of a horizontal one). Each
	/// recycle step moves this many nodes.
	/// </summary>
	[SerializeField,Range(1,30),Tooltip("行数を設定してください。")]
	private int			rowCount     = 1;

	[SerializeField,Tooltip("スクロール方向を選択してください。")]
	private eScrollDirection scrollDirection = eScrollDirection.Horizontal;

	/// <summary>
	/// Used as ScrollRect.decelerationRate. A value of 0 also turns inertia off.
	/// </summary>
	[SerializeField,Range(0,1),ContextMenuItem("Update","UpdateScrollSpeed"),Tooltip("スクロールの速度を設定してください。\n0 を設定すると即座に停止し、\n1 を設定すると止まりません。\n実行中に変更した場合は、\n右クリックから Update を選択してください。")]
	private float		scrollSpeed      = 0.135f;                                                                         
	
	/// <summary>
	/// Multiplied by NodeScale. Backward recycling in LimitInfinite stops once AnchoredPosition
	/// goes past that much beyond the start.
	/// </summary>
	[SerializeField,Tooltip("端に到達した時の補正値を設定してください\nスクロールの途中でリストが消える場合に調整する値です。\nLimitInfinite のみ使用されます。")]
	private float       limitScrollUpRate     = 0.5f;  
	
	/// <summary>
	/// Multiplied by NodeScale. Forward recycling in LimitInfinite stops this far before the end of
	/// the content.
	/// </summary>
	[SerializeField,Tooltip("端に到達した時の補正値を設定してください\nスクロールの途中でリストが消える場合に調整する値です。\nLimitInfinite のみ使用されます。")]
	private float       limitScrollDownRate   = 0.5f;                                                                  

	/// <summary>
	/// Also added to AnchoredPosition readings and to the content size.
	/// </summary>
	[Header("LayoutSettings"),Space,SerializeField,Tooltip("Padding の設定です。\nスクリプトを通して生成する際の設定ですので\nScene での確認はできません。\nScene で確認する場合はGridLayoutGroupを使用してください。")]
	private RectOffset			padding      = new RectOffset();

	/// <summary>
	/// With spacing, gives NodeScale and NodeScaleReverse, the step between lines.
	/// </summary>
	[SerializeField,Tooltip("CellSize の設定です。\nスクリプトを通して生成する際の設定ですので\nScene での確認はできません。\nScene で確認する場合はGridLayoutGroupを使用してください。")]
	private Vector2				cellSize     = new Vector2();	
	
	[SerializeField,Tooltip("Spacing の設定です。\nスクリプトを通して生成する際の設定ですので\nScene での確認はできません。\nScene で確認する場合はGridLayoutGroupを使用してください。")]
	private Vector2				spacing      = new Vector2();

	[Serializable]
	public class OnItemPositionChange : UnityEvent<int,GameObject>{}
	/// <summary>
	/// Raised with the item index and node whenever a node is assigned an item. SetPostNode adds
	/// SetUpdateNode to it, and RemoveList removes all listeners.
	/// </summary>
	private OnItemPositionChange onUpdateItem = new OnItemPositionChange();

	[NonSerialized]
	public int NowSelectID = -1;

	public eListType ListType {
		get{ return listType; }
		set{ listType = value; }
	}
	public RectTransform Node {
		get{ return node; }
		set{ node = value; }
	}
	public int NodeLength {
		get{ return nodeLength; }
		set{ nodeLength = value; }
	}
	public int LimitInfiniteNodeLength {
		get{ return limitInfiniteNodeLength; }
		set{ limitInfiniteNodeLength = value; }
	}
	public int RowCount	{
		get{ return rowCount; }
		set{ rowCount = value; }
	}
	public eScrollDirection ScrollDirection {
		get{ return scrollDirection; }
		set{ scrollDirection = value; }
	}
	public float ScrollSpeed {
		get{ return scrollSpeed; }
		set{
			// Pushes the new speed to the ScrollRect immediately.
			scrollSpeed = value;
			UpdateScrollSpeed();
		}
	}
	/// <summary>
	/// Applies scrollSpeed to the ScrollRect. Inertia is on only for values above 0, so 0 stops
	/// scrolling as soon as the drag ends.
	/// </summary>
	public void UpdateScrollSpeed(){
		ScrollRect _scrollRect = SelfScrollRect;
		_scrollRect.decelerationRate = scrollSpeed;
		if( 0 < scrollSpeed ){
			_scrollRect.inertia = true;
		}else{
			_scrollRect.inertia = false;
		}
	}
	public float LimitScrollUpRate {
		get{ return limitScrollUpRate; }
	}
	public float LimitScrollDownRate {
		get{ return limitScrollDownRate; }
	}
	public RectOffset Padding {
		get{ return padding; }
		set{ padding = value; }
	}
	public Vector2 CellSize {
		get{ return cellSize; }
		set{ cellSize = value; }
	}
	public Vector2 Spacing {
		get{ return spacing; }
		set{ spacing = value; }
	}	
	public TextAnchor ChildAlignment {
		get{ return childAlignment; }
		set{ childAlignment = value; }
	}	
	public OnItemPositionChange OnUpdateItem {
		get{ return onUpdateItem; }
		set{ onUpdateItem = value; }
	}
	/// <summary>
	/// Nodes in display order. The first entry shows item CurrentItemNo, and recycling rotates
	/// entries between the ends.
	/// </summary>
	public LinkedList<RectTransform> NodeList {
		get;set;
	}	
	/// <summary>
	/// AnchoredPosition at which the last recycle step was accounted for. Update compares the
	/// current position with it to decide how many lines to move.
	/// </summary>
	public float PrevFramePosition {
		get;set;
	}
	/// <summary>
	/// Item index shown by the first node in NodeList. It rises by RowCount for each forward step
	/// and falls by RowCount for each backward step.
	/// </summary>
	public int CurrentItemNo {
		get;set;
	}
	public RectTransform SelfRect {
		get{
			if( selfRect == null ){ selfRect = GetComponent<RectTransform>(); }
			return selfRect;
		}
	}
	public RectTransform ParentRect {
		get{
			// Acts as the viewport. Its size is compared with the content size, and its rect is
			// the mask in HardKeyInput.
			if( parentRect == null ){ parentRect = transform.parent.GetComponent<RectTransform>(); }
			return parentRect;
		}
	}
	public float AnchoredPosition {
		// Offset along the scroll axis, signed so it falls as the list moves forward (down or
		// right). Example: a vertical content at y=300 with top padding 10 reads -310. The setter
		// writes the raw value, without padding.
		get{ return ( ScrollDirection == eScrollDirection.Vertical ) ? -( SelfRect.anchoredPosition.y + Padding.top ) : ( SelfRect.anchoredPosition.x + Padding.left ); }
		set{ SelfRect.anchoredPosition = ( ScrollDirection == eScrollDirection.Vertical ) ? new Vector2( SelfRect.anchoredPosition.x, value ) : new Vector2( value, SelfRect.anchoredPosition.y ); }
	}	
	public float AnchoredPositionReverse {
		// The same reading taken on the cross axis.
		get{ return ( ScrollDirection == eScrollDirection.Horizontal ) ? -( SelfRect.anchoredPosition.y + Padding.top ) : ( SelfRect.anchoredPosition.x + Padding.left ); }
	}
	/// <summary>
	/// -1 means not yet computed. CreateList writes -1 so the next read recomputes from the current
	/// cell size and direction.
	/// </summary>
	private float nodeScale = -1f;
	private float nodeScaleReverse = -1f;
	public float NodeScale {
		// Step from one line to the next along the scroll axis; for example, cell height 100 plus
		// spacing 10 gives 110 for a vertical list. Stays -1 while Node is null.
		get{
			if( ( Node != null ) && ( nodeScale == -1f ) ){
				nodeScale = ( ScrollDirection == eScrollDirection.Vertical ) ? (  CellSize.y + Spacing.y ) : ( CellSize.x + Spacing.x );
			}
			return nodeScale;
		}
		set{ nodeScale = value; }
	}
	public float NodeScaleReverse {
		// Step between neighbouring items across the scroll axis, computed the same way.
		get{
			if( ( Node != null ) && ( nodeScaleReverse == -1f ) ){
				nodeScaleReverse = ( ScrollDirection == eScrollDirection.Horizontal ) ? ( CellSize.y + Spacing.y ) : ( CellSize.x + Spacing.x );
			}
			return nodeScaleReverse;
		}
		set{ nodeScaleReverse = value; }
	}
	public int PrevNodeLength {
		// CreateLength seen by the last UpdateListData check. It starts at -1, so the first check
		// always runs.
		get;set;
	}
	public Vector2 InitAnchoredPosition {
		// Content position recorded by the first CreateList and restored by later ones.
		get;set;
	}
	public eListType UserSettingListType {
		// ListType as chosen before UpdateListData switched it.
		get;set;
	}
	public bool IsStart {
		get;set;
	}
	public bool IsInitCreateLis {
		// True until the first CreateList has recorded InitAnchoredPosition.
		get;set;
	}
	public bool IsCreateList {
		// Guards CreateList and RemoveList against running twice in a row, and gates Update.
		get;set;
	}
	public bool IsDragBegin {
		get;set;
	}
	public bool IsDragEnd {
		get;set;
	}	
	public int CreateLength {
		// Number of clones made by CreateList. It is also the ring size used when recycled nodes
		// are moved.
		get;set;
	}
	private ScrollRect SelfScrollRect{
		// Prefers a CustomScrollRect among the parents and falls back to any ScrollRect, then
		// caches the result.
		get{
			if( ___scrollRect == null ){
				___scrollRect = GetComponentInParent<CustomScrollRect>();
				if( ___scrollRect == null ){ ___scrollRect = GetComponentInParent<ScrollRect>(); }
			}
			return ___scrollRect;
		}
	}
	/// <summary>
	/// Set by HardKeyInput only when it moved the content this frame. It gates the hard-key recycle
	/// loops in Update.
	/// </summary>
	bool IsHardKeyScroll = false;
	/// <summary>
	/// Count of pending line moves. HardKeyInput subtracts one per forward step and adds one per
	/// backward step, and Update's hard-key loops walk it back to 0 while recycling. LimitInfinite
	/// edges reset it to -1 or 1, and CreateList sets it to 1.
	/// </summary>
	int HardKeyScrollSign = 0;
	ScrollRect ___scrollRect = null;

	protected override void Awake() {
		// Init runs here so NodeList and the flags exist before Start and any CreateList call.
		Init();
	}

	/// <summary>
	/// Infinite recycles without bounds using Unrestricted movement. Limit only lays out
	/// CreateLength nodes with clamped movement. LimitInfinite recycles CreateLength nodes over
	/// content sized for LimitInfiniteNodeLength items.
	/// </summary>
	public enum eListType{
		Infinite = 0,
		Limit,
		LimitInfinite,
	};
	public enum eScrollDirection{
		Vertical = 0,
		Horizontal,
	};
	/// <summary>
	/// Pairs a node rect with an id, -1 by default.
	/// </summary>
	public class NodeCtrl{
		public RectTransform rect;
		public int id = -1;
		public NodeCtrl( RectTransform _rect , int _id ){
			rect = _rect;
			id = _id;
		}
	}

	protected void Init(){
		NodeList = new LinkedList<RectTransform>();
		PrevFramePosition = 0;
		InitAnchoredPosition = Vector2.zero;
		CurrentItemNo = 0;
		PrevNodeLength = -1;
		IsStart = false;
		IsInitCreateLis = true;
		IsCreateList = false;
		IsDragBegin = false;
		IsDragEnd = false;
		IsHardKeyScroll = false;
		HardKeyScrollSign = 0;
		// CreateLength starts from the inspector value; SetNodeCreateLength may replace it before
		// the nodes are cloned.
		CreateLength = NodeLength;
	}

	//ScrollRect用 設定
	private void SetScrollRect(){		
		// Makes this object the ScrollRect content and enables only the scroll axis.
		ScrollRect _scrollRect = SelfScrollRect;
		_scrollRect.content = SelfRect;
		_scrollRect.horizontal = ( ScrollDirection == eScrollDirection.Horizontal );
		_scrollRect.vertical = ( ScrollDirection == eScrollDirection.Vertical );

		// Recorded because UpdateListData may change ListType later and needs the original choice.
		UserSettingListType = ListType;
		switch( ListType ){
			case eListType.Limit:
			case eListType.LimitInfinite:
			_scrollRect.movementType = ScrollRect.MovementType.Clamped;
			break;
	     	case eListType.Infinite:
			_scrollRect.movementType = ScrollRect.MovementType.Unrestricted;
			break;
		}

		_scrollRect.decelerationRate = ScrollSpeed;
		if( 0 < ScrollSpeed ){
			_scrollRect.inertia = true;
		}else{
			_scrollRect.inertia = false;
		}
	}
	//GridLayout用 設定
	private void SetGridLayoutGroup(){
		// Fills across the scroll axis first. A vertical list gets RowCount fixed columns filled
		// left to right; a horizontal list gets RowCount fixed rows filled top to bottom.
		var group = GetComponent<GridLayoutGroup>();
		group.padding = Padding;
		group.cellSize = CellSize;
		group.spacing = Spacing;
		group.startCorner = GridLayoutGroup.Corner.UpperLeft;
		group.startAxis = ( ScrollDirection == eScrollDirection.Vertical ) ? GridLayoutGroup.Axis.Horizontal : GridLayoutGroup.Axis.Vertical;
		group.childAlignment = ChildAlignment;
		group.constraint = ( ScrollDirection == eScrollDirection.Vertical ) ? GridLayoutGroup.Constraint.FixedColumnCount : GridLayoutGroup.Constraint.FixedRowCount;
		group.constraintCount = RowCount;
	}

	/// <summary>
	/// For LimitInfinite, indices below 0 or at or beyond LimitInfiniteNodeLength hide the node and
	/// skip SetNodeUnique; in-range nodes are shown again. Other types pass every index through.
	/// </summary>
	private void SetUpdateNode( int _index , GameObject _obj ){
		if( ListType == eListType.LimitInfinite ){
			if( _index < 0 || _index >= LimitInfiniteNodeLength ){
				_obj.gameObject.SetActive( false );
				return;
			}
			_obj.gameObject.SetActive( true );
		}
		SetNodeUnique( _index , _obj );
	}

	/// <summary>
	/// Registers SetUpdateNode for later recycles and sizes the content along the scroll axis.
	/// </summary>
	private void SetPostNode(){
		
		OnUpdateItem.AddListener( SetUpdateNode );

		if( ListType == eListType.LimitInfinite ){
			Vector2 _size = SelfRect.sizeDelta;
			// The remainder is 0 or 1 after clamping, so the line count rounds up. Example: 10
			// items, RowCount 3 gives 3 + 1 = 4 lines; with NodeScale 110 the length is 440 -
			// spacing + padding.
			int _plus = LimitInfiniteNodeLength % RowCount;
			if( 1 < _plus ){ _plus = 1; }
			if( ScrollDirection == eScrollDirection.Vertical ){
				_size.y = NodeScale * ( LimitInfiniteNodeLength / RowCount + ( _plus ) ) - Spacing.y + Padding.top + Padding.bottom;
			}else{
				_size.x = NodeScale * ( LimitInfiniteNodeLength / RowCount + ( _plus ) ) - Spacing.x + Padding.left + Padding.right;
			}
			SelfRect.sizeDelta = _size;
		}else{
			Vector2 _size = SelfRect.sizeDelta;
			int _plus = CreateLength % RowCount;
			if( 1 < _plus ){ _plus = 1; }
			if( ScrollDirection == eScrollDirection.Vertical ){
				_size.y = NodeScale * ( CreateLength / RowCount + ( _plus ) ) - Spacing.y + Padding.top + Padding.bottom;
			}else{
				_size.x = NodeScale * ( CreateLength / RowCount + ( _plus ) ) - Spacing.x + Padding.left + Padding.right;
			}
			SelfRect.sizeDelta = _size;
		}
	}

	public void CreateList(int _id=-1){
		if( !IsStart ){ return; }
		if( IsCreateList ){ return; }
		IsCreateList = true;

		// Runs the subclass hook before the cached scales are cleared and the nodes are cloned.
		SetNodeCreateLength( _id );

		// Cleared so a changed cell size or direction is picked up.
		NodeScale = -1f;
		NodeScaleReverse = -1f;
		NowSelectID = -1;
		SetScrollRect();
		SetGridLayoutGroup();		
		Node.gameObject.SetActive( false );
	
		for( int i = 0 ; i < CreateLength ; ++i ){
			var node = Instantiate( Node );
			node.SetParent( this.transform , false );
			// Clones are named by creation index. GetStartNodeObject finds them by that name, and
			// it is not updated when nodes are recycled.
			node.name = i.ToString();
			node.gameObject.SetActive( true );
			NodeList.AddLast( node );
			// Called directly, because the OnUpdateItem listener is only added afterwards in
			// SetPostNode.
			SetUpdateNode( i , node.gameObject );
		}
		SetPostNode();

		// The first build records the start position, and every rebuild returns the content to it.
		if( IsInitCreateLis ){
			InitAnchoredPosition = SelfRect.anchoredPosition;
			IsInitCreateLis = false;
		}else{
			SelfRect.anchoredPosition = InitAnchoredPosition;
		}

		// Sets the baseline for Update's recycle thresholds, with the first node showing item 0.
		PrevFramePosition = AnchoredPosition;
		CurrentItemNo = 0;
		// The layout group places the clones first, then the delayed callback disables it. Without
		// that, the group would keep overwriting the positions Update sets by hand.
		StartCoroutine( Util.DelayMethodFrame( 1 , () =>
		{
			GridLayOutGroupActive( false );
		}));
		HardKeyScrollSign = 1;
	}

	/// <summary>
	/// Hook for subclasses to set CreateLength from the given id before nodes are cloned.
	/// </summary>
	protected virtual void SetNodeCreateLength( int _id ){}

	/// <summary>
	/// Destroys every child of this object, not only the clones in NodeList. It then re-enables the
	/// layout group for the next build. PrevNodeLength is kept, so a rebuild with the same
	/// CreateLength skips the Infinite/Limit check.
	/// </summary>
	public void RemoveList(){
		if( !IsCreateList ){ return; }
		IsCreateList = false;
		OnUpdateItem.RemoveAllListeners();
		NodeList.Clear();
		for( int i = this.transform.childCount - 1 ; 0 <= i ; --i  ){
			Destroy( transform.GetChild( i ).gameObject );
		}
		GridLayOutGroupActive( true );
	}

	private void GridLayOutGroupActive( bool _isActive ){
		var group = GetComponent<GridLayoutGroup>();
		group.enabled = _isActive;
	}

	/// <summary>
	/// Hook that fills a node for an item index. For Infinite lists the index can be negative or
	/// beyond the item count.
	/// </summary>
	protected virtual void SetNodeUnique( int _index , GameObject _obj ){
	}

	protected override void Start () {
		// CreateList does nothing until this flag is set.
		IsStart = true;
	}
	
	private void Update () {

		if( !IsCreateList ){ return; }
		
		if( NodeList == null ){ return; }

		if( NodeList.Count <= 0 ){ return; }

		// Stops while the content has no size, before any recycling.
		if( !UpdateListData() ){ return; }

		// Runs before the Limit return, so Limit lists still move the selection and may scroll in
		// HardKeyInput.
		bool _IsHardKey = HardKeyInput();

		if( ListType == eListType.Limit ){ return; }

		if( _IsHardKey ){
			// Hard-key path. Forward steps are driven by the HardKeyScrollSign count, not by the
			// distance scrolled.
			while( HardKeyScrollSign < 0 && IsHardKeyScroll ){
				if( ListType == eListType.LimitInfinite ){
					if( ScrollDirection == eScrollDirection.Vertical ){
						// Stops at the far end of LimitInfinite content. Example: content 11000,
						// viewport 1000, NodeScale 110 and rate 0.5 stop below -9945.
						if( AnchoredPosition < ( 0.0f - ( SelfRect.sizeDelta.y - ParentRect.sizeDelta.y - NodeScale * LimitScrollDownRate ) ) ){
							HardKeyScrollSign = -1;
							break;
						}
					}else{
						if( AnchoredPosition < -SelfRect.sizeDelta.x + ( ParentRect.sizeDelta.x + NodeScale * LimitScrollDownRate ) ){
							HardKeyScrollSign = -1;
							break;
						}
					}
				}
				// Moves the baseline one line forward so the next iteration tests the remaining
				// distance.
				PrevFramePosition -= NodeScale;
				HardKeyScrollSign++;
	
				// Takes the first RowCount nodes to the end of the ring and places each one after
				// the last line.
				for( int i = 0 ; i < RowCount ; ++i ){
					var _node = NodeList.First.Value;
					NodeList.RemoveFirst();
					NodeList.AddLast( _node );
						
					int _plus = CreateLength % RowCount;
					// Handles a ring that is not a multiple of RowCount. Example: 10 nodes,
					// RowCount 3: i=0 and 1 move 3 lines and shift one column across; i=2 moves 4
					// lines and shifts back two columns. With no remainder every node moves
					// CreateLength/RowCount lines and does not shift across.
					int _plusNumber = i / ( RowCount - _plus );
					if( 1 < _plusNumber ){ _plusNumber = 1; }
					int _sign = ( ScrollDirection == eScrollDirection.Horizontal ) ? 1 : -1;					
					float x = ( ScrollDirection == eScrollDirection.Horizontal ) ? _node.anchoredPosition.x : _node.anchoredPosition.y;
					x += ( CreateLength / RowCount + _plusNumber ) * NodeScale * _sign;
					float y = ( ScrollDirection == eScrollDirection.Horizontal ) ? _node.anchoredPosition.y : _node.anchoredPosition.x;
					int _signR = ( ScrollDirection == eScrollDirection.Horizontal ) ? -1 : 1;
					y += ( RowCount - ( RowCount - _plus ) - RowCount * _plusNumber ) * NodeScaleReverse * _signR;
					_node.anchoredPosition = ( ScrollDirection == eScrollDirection.Vertical ) ? new Vector2( y , x ) : new Vector2( x , y );		
					// The node now at the end gets the item one ring length ahead of the current
					// first item.
					OnUpdateItem.Invoke( CurrentItemNo + CreateLength, _node.gameObject );
					CurrentItemNo++;
				}
			}
		}else{
			// Drag path. It recycles only after the content has moved more than two lines past the
			// baseline. Example: NodeScale 110 and baseline 0: a position of -230 triggers one
			// step and moves the baseline to -110.
			while(( AnchoredPosition - PrevFramePosition ) < -( NodeScale * 2 ) ){
				if( ListType == eListType.LimitInfinite ){
					if( ScrollDirection == eScrollDirection.Vertical ){
						if( AnchoredPosition < ( 0.0f - ( SelfRect.sizeDelta.y - ParentRect.sizeDelta.y - NodeScale * LimitScrollDownRate ) ) ){
							HardKeyScrollSign = -1;
							break;
						}
					}else{
						if( AnchoredPosition < -SelfRect.sizeDelta.x + ( ParentRect.sizeDelta.x + NodeScale * LimitScrollDownRate ) ){
							HardKeyScrollSign = -1;
							break;
						}
					}
				}
				PrevFramePosition -= NodeScale;
				HardKeyScrollSign++;
	
				for( int i = 0 ; i < RowCount ; ++i ){
					var _node = NodeList.First.Value;
					NodeList.RemoveFirst();
					NodeList.AddLast( _node );
						
					int _plus = CreateLength % RowCount;
					int _plusNumber = i / ( RowCount - _plus );
					if( 1 < _plusNumber ){ _plusNumber = 1; }
					int _sign = ( ScrollDirection == eScrollDirection.Horizontal ) ? 1 : -1;					
					float x = ( ScrollDirection == eScrollDirection.Horizontal ) ? _node.anchoredPosition.x : _node.anchoredPosition.y;
					x += ( CreateLength / RowCount + _plusNumber ) * NodeScale * _sign;
					float y = ( ScrollDirection == eScrollDirection.Horizontal ) ? _node.anchoredPosition.y : _node.anchoredPosition.x;
					int _signR = ( ScrollDirection == eScrollDirection.Horizontal ) ? -1 : 1;
					y += ( RowCount - ( RowCount - _plus ) - RowCount * _plusNumber ) * NodeScaleReverse * _signR;
					_node.anchoredPosition = ( ScrollDirection == eScrollDirection.Vertical ) ? new Vector2( y , x ) : new Vector2( x , y );
					OnUpdateItem.Invoke( CurrentItemNo + CreateLength , _node.gameObject );
					CurrentItemNo++;
				}
			}
		}

		//Up , Right
		if( _IsHardKey ){
			// Backward mirror of the forward hard-key loop. It runs while moves are pending in the
			// other direction.
			while( 0 < HardKeyScrollSign && IsHardKeyScroll ){
				// Stops once LimitInfinite content is more than LimitScrollUpRate lines past its
				// start.
				if( ( ListType == eListType.LimitInfinite ) && ( NodeScale * LimitScrollUpRate < AnchoredPosition ) ){
					HardKeyScrollSign = 1;
					break;
				}
				
				PrevFramePosition += NodeScale;
				HardKeyScrollSign--;
			
				// Walks from the highest row index down, so the moved nodes keep their order at
				// the front.
				for( int i = RowCount - 1 ; 0 <= i ; --i ){
			
					var _node = NodeList.Last.Value;
					NodeList.RemoveLast();
					NodeList.AddFirst( _node );

					int _plus = CreateLength % RowCount;
					int _plusNumber = i / ( RowCount - _plus );
					if( 1 < _plusNumber ){ _plusNumber = 1; }		
					int _sign = ( ScrollDirection == eScrollDirection.Horizontal ) ? 1 : -1;					
					float x = ( ScrollDirection == eScrollDirection.Horizontal ) ? _node.anchoredPosition.x : _node.anchoredPosition.y;
					x -= ( CreateLength / RowCount + _plusNumber ) * NodeScale * _sign;
					float y = ( ScrollDirection == eScrollDirection.Horizontal ) ? _node.anchoredPosition.y : _node.anchoredPosition.x;
					int _signR = ( ScrollDirection == eScrollDirection.Horizontal ) ? 1 : -1;
					y += ( RowCount - ( RowCount - _plus ) - RowCount * _plusNumber ) * NodeScaleReverse * _signR;
					_node.anchoredPosition = ( ScrollDirection == eScrollDirection.Vertical ) ? new Vector2( y , x ) : new Vector2( x , y);		
			
					// Decrements before raising the event, so the node moved to the front gets the
					// new first item index.
					CurrentItemNo--;
					OnUpdateItem.Invoke( CurrentItemNo , _node.gameObject );
				}
			}

		}else{
			// Fires as soon as the content moves back past the baseline. Together with the
			// two-line forward threshold, this keeps a band of extra lines around the view.
			while(( AnchoredPosition - PrevFramePosition ) > 0 ){
				if( ( ListType == eListType.LimitInfinite ) && ( NodeScale * LimitScrollUpRate < AnchoredPosition ) ){
					HardKeyScrollSign = 1;
					break;
				}
				
				PrevFramePosition += NodeScale;
				HardKeyScrollSign--;
			
				for( int i = RowCount - 1 ; 0 <= i ; --i ){
			
					var _node = NodeList.Last.Value;
					NodeList.RemoveLast();
					NodeList.AddFirst( _node );

					int _plus = CreateLength % RowCount;
					int _plusNumber = i / ( RowCount - _plus );
					if( 1 < _plusNumber ){ _plusNumber = 1; }		
					int _sign = ( ScrollDirection == eScrollDirection.Horizontal ) ? 1 : -1;					
					float x = ( ScrollDirection == eScrollDirection.Horizontal ) ? _node.anchoredPosition.x : _node.anchoredPosition.y;
					x -= ( CreateLength / RowCount + _plusNumber ) * NodeScale * _sign;
					float y = ( ScrollDirection == eScrollDirection.Horizontal ) ? _node.anchoredPosition.y : _node.anchoredPosition.x;
					int _signR = ( ScrollDirection == eScrollDirection.Horizontal ) ? 1 : -1;
					y += ( RowCount - ( RowCount - _plus ) - RowCount * _plusNumber ) * NodeScaleReverse * _signR;
					_node.anchoredPosition = ( ScrollDirection == eScrollDirection.Vertical ) ? new Vector2( y , x ) : new Vector2( x , y);		
			
					CurrentItemNo--;
					OnUpdateItem.Invoke( CurrentItemNo , _node.gameObject );
				}
			}
		}
	}

	/// <summary>
	/// Returns false while the content has zero width or height. After CreateLength changes, a list
	/// first set as Infinite switches between Infinite and Limit depending on whether it overflows
	/// the viewport.
	/// </summary>
	private bool UpdateListData(){
		// The first operand goes through the SelfRect property, which fills the selfRect field
		// read by the second.
		if( ( SelfRect.sizeDelta.x <= 0 ) || ( selfRect.sizeDelta.y <= 0 ) ){ return false; }
		
		// The check runs only once per CreateLength value.
		if( PrevNodeLength == CreateLength ){ return true; }
		PrevNodeLength = CreateLength;
		
		switch( UserSettingListType ){
			case eListType.Infinite:
				Vector2 _parentSizeDelta = transform.parent.GetComponent<RectTransform>().sizeDelta;
				if( ListType == eListType.Infinite ){
					if( ScrollDirection == eScrollDirection.Vertical ){
						// Becomes Limit when the viewport holds all but one line of the content.
						// Example: viewport 500, content 430, NodeScale 110: 500 >= 320, so the
						// list becomes Limit and Update stops recycling.
						if( _parentSizeDelta.y >= SelfRect.sizeDelta.y - NodeScale ){
							ListType = eListType.Limit;
							ScrollRect _scrollRect = SelfScrollRect;
							_scrollRect.movementType = ScrollRect.MovementType.Clamped;
						}						
					}else{
						if( _parentSizeDelta.x >= SelfRect.sizeDelta.x - NodeScale ){
							ListType = eListType.Limit;
							ScrollRect _scrollRect = SelfScrollRect;
							_scrollRect.movementType = ScrollRect.MovementType.Clamped;
						}
					}
				}else if( ListType == eListType.Limit ){
					if( ScrollDirection == eScrollDirection.Vertical ){
						if( _parentSizeDelta.y < SelfRect.sizeDelta.y - NodeScale ){
							ListType = eListType.Infinite;
							ScrollRect _scrollRect = SelfScrollRect;
							_scrollRect.movementType = ScrollRect.MovementType.Unrestricted;
						}						
					}else{
						if( _parentSizeDelta.x < SelfRect.sizeDelta.x - NodeScale ){
							ListType = eListType.Infinite;
							ScrollRect _scrollRect = SelfScrollRect;
							_scrollRect.movementType = ScrollRect.MovementType.Unrestricted;
						}
					}
				}
			break;
			case eListType.LimitInfinite:
			break;
		}
		return true;
	}

	/// <summary>
	/// Returns the first clone, by creation name, whose Button is interactable, or null if none
	/// are. It expects every child to be named 0 to childCount-1 and to carry a Button, as
	/// CreateList sets up.
	/// </summary>
	public GameObject GetStartNodeObject(){
		int _childCount = transform.childCount;
		GameObject _node = null;
		for( int i = 0 ; i < _childCount ; ++i ){
			_node = transform.Find( i.ToString() ).gameObject;
			if( _node.GetComponent<Button>().IsInteractable() ){
				return _node;
			}
		}
		return null;
	}

	
	//ドラッグイベント
	protected void SetDragEvent( ButtonAnimation _button ){
		// Only list buttons are wired, and an existing InitializeDragAction is kept. The cast
		// assumes the ScrollRect found is a CustomScrollRect.
		if( !_button.IsList ){ return; }
		if( _button.InitializeDragAction == null ){ 
			_button.InitializeDragAction = ( SelfScrollRect as CustomScrollRect ).ChangeDragObject;
		}
	}

	/// <summary>
	/// Moves the HardKeyManager group selection with the L_Axis directions, then scrolls the
	/// content so the selected button is inside the viewport. Returns false only when the manager
	/// is not enabled, in which case Update uses the drag path.
	/// </summary>
	protected bool HardKeyInput(){

		IsHardKeyScroll = false;
		HardKeyManager _hardKeyManager = SingletonMonoBehaviour< HardKeyManager >.Instance;
		if( !_hardKeyManager.IsCheckEnable() ){ return false; }
		// While the group is being set up, the hard-key path is chosen, but IsHardKeyScroll stays
		// false, so nothing recycles.
		if( _hardKeyManager.IsGroupSetWaiting() ){ return true; }

		bool _isVertical = false;
		bool _isHorizontal = false;
		int _sign = 1;
		int _prevSelectNumber = -1;

		// Only one direction is read per frame, in the order up, down, right, left. Up and left
		// are negative.
		if( _hardKeyManager.GetInputAxis( eHardKeyKind.L_AxisU ) ){
			_isVertical = true;
			_sign = -1;
		}else if( _hardKeyManager.GetInputAxis( eHardKeyKind.L_AxisD ) ){
			_isVertical = true;
		}else if( _hardKeyManager.GetInputAxis( eHardKeyKind.L_AxisR ) ){
			_isHorizontal = true;
		}else if( _hardKeyManager.GetInputAxis( eHardKeyKind.L_AxisL ) ){
			_isHorizontal = true;
			_sign = -1;
		}
		if( !_isVertical && !_isHorizontal ){ return true; }

		// Moving along the scroll axis steps RowCount selections, one whole line; moving across it
		// steps one selection.
		if( _isVertical ){
			_hardKeyManager.SetButtonFastChange( true );
			_prevSelectNumber = _hardKeyManager.GetGroupButtonSelNumber();
			if( ScrollDirection == eScrollDirection.Horizontal ){
				_hardKeyManager.MoveGroup( _sign , 0 , false , true );
			}else{
				_hardKeyManager.MoveGroup( RowCount * _sign , 0 , false , true );
			}
		}
		if( _isHorizontal ){
			_hardKeyManager.SetButtonFastChange( true );
			_prevSelectNumber = _hardKeyManager.GetGroupButtonSelNumber();
			if( ScrollDirection == eScrollDirection.Horizontal ){
				_hardKeyManager.MoveGroup( RowCount * _sign , 0 , false , true );
			}else{
				_hardKeyManager.MoveGroup( _sign , 0 , false , true );
			}
		}
		_hardKeyManager.SetButtonFastChange( false );

		// Nothing to scroll if the selection did not change or there was no previous selection.
		if( ( _hardKeyManager.GetGroupButtonSelNumber() == _prevSelectNumber ) || ( _prevSelectNumber < 0 ) ){ return true; }

		RectTransform _rect = _hardKeyManager.GetGroupButtonSelRect();
		// Both rects are re-centred on world positions, so the overlap test compares them in the
		// same space.
		Rect _mask = ParentRect.rect;
		_mask.center = ParentRect.position;
		Rect _rectF = _rect.rect;
		_rectF.center = _rect.position;

		Vector2 _orgPos = SelfRect.anchoredPosition;
		float _scrollValue = 0.0f;
		int _prevSign = 0;
		
		// Only horizontal lists scroll here; vertical lists return after the selection moves.
		if( ScrollDirection == eScrollDirection.Horizontal ){
			// Shifts the content one line at a time until the selected button fits. Example: a
			// button 30 past the right edge with NodeScale 110 takes one step of -110.
			while( ( ( _mask.x > ( _rectF.x + _scrollValue ) ) || ( ( _rectF.x + _rectF.width + _scrollValue ) > ( _mask.x + _mask.width ) ) ) ){
				if( NodeScale <= 0 ){ break; }
				int _nextSign = ( _mask.x > ( _rectF.x + _scrollValue ) ) ? 1 : -1;
				// A change of direction means the button cannot fit either way, so the loop stops
				// instead of swinging back and forth.
				if( _prevSign == -_nextSign ){ break; }
				_prevSign = _nextSign;
				IsHardKeyScroll = true;
				if( _mask.x > ( _rectF.x + _scrollValue ) ){ 
					_sign = 1; 
					HardKeyScrollSign++;
				}else{
					_sign = -1; 
					HardKeyScrollSign--;
				}
				SelfRect.anchoredPosition = new Vector2( SelfRect.anchoredPosition.x + NodeScale * _sign , _orgPos.y );	
				_scrollValue += NodeScale * _sign;
			}
		}
		return true;
	}
}
