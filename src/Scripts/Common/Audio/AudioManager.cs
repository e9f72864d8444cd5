/*
 * Loads audio clips from Resources on demand, caches them by name, and plays them: one looping BGM
 * source plus a pool of SE sources, all created on this object in Awake. Volume, mute, fade and
 * cache-limit settings live in a shared settings object fetched in Awake, so Awake must run before
 * any other member is used. BGM changes work in stages: PlayBgm either starts a track directly or
 * records it in NextBgmName and calls FadeOutBgm. Update then ramps the volume down per frame and
 * starts the recorded track once it reaches zero. SE playback is deferred through a coroutine and
 * goes to the first SE source that is not playing.
 */
using UnityEngine;
using System.Collections.Generic;

[DisallowMultipleComponent]
/// <summary>
/// オーディオマネージャー.
/// リソース上からオーディオの全般管理を行います。<br />
/// BGM、SEのフェードイン・フェードアウト機能のほか、<br />
/// 再生中の曲の再生位置の取得、シーク位置への移動機能も<br />
/// 追加していますので、演出面も大幅に引き上げることができます。<br />
/// 
/// </summary>
public class AudioManager : SingletonMonoBehaviour<AudioManager> 
{

#region ScriptableObject
	//-- ScriptableObject構造体 -------------------------
	private AudioObjectSC _audioSetting;
	/// <summary>
	/// 
	/// </summary>
	public AudioObjectSC AudioSetting {
		// The properties below that wrap AudioSetting write into this object, so anything else
		// holding the same settings object sees the change.
		get { return _audioSetting; }
		set { _audioSetting = value; }
	}
#endregion
#region Member Value

	//-- // メンバ値 -------------------------
	public const string OBJECT_NAME = "AudioManager"; // 本マネージャーオブジェクトの名前

	/// <summary>
	/// Cache entries load from this prefix plus "/" plus the name, e.g. PlayBgm("title") loads
	/// "Audio/BGM/title".
	/// </summary>
	private const string BGM_FILE_PATH		= "Audio/BGM"; // ResourcesフォルダでBGMが入っているフォルダのパス
	private const string SE_FILE_PATH		= "Audio/SE";  // ResourcesフォルダでSEが入っているフォルダのパス


	//-- // メンバ値にて間接的にUnity側で設定したい箇所はプロパティから-------------------------

	//{{ BGM

	/// <summary>再生中の曲の名前</summary>
	public string		NowBgmName			{ get; set; }	

	/// <summary>次に再生する曲の名前（フェードアウトしてから再生する場合使用）</summary>
	private string		NextBgmName			{ get; set; }		

	// SE
	/// <summary>SEの再生予定曲の名前（再生ディレイを指定して再生する場合に使用）</summary>
	private string				NextSeName	{ get; set; }			

	/// <summary>フェードイン処理中かどうか</summary>
	private bool 		isFadeInNow;		
	/// <summary>
	/// フェードイン処理中かを指定・取得
	/// </summary>
	public bool IsFadeInNow {
		// Update polls this every frame, so setting it by hand starts or stops the ramp without
		// resetting the volume.
		get { return isFadeInNow; }
		set { isFadeInNow = value; }
	}

	/// <summary>フェードアウト処理中かどうか</summary>
	private bool 		isFadeOutNow;		
	/// <summary>
	/// フェードアウト処理中かを指定・取得
	/// </summary>
	public bool IsFadeOutNow {
		get { return isFadeOutNow; }
		set { isFadeOutNow = value; }
	}
	
	/// <summary>現在設定されているフェードイン速度</summary>
	public float FadeInSpeedUse		{ get; set; }		// フェードイン速度
	
	/// <summary>現在設定されているフェードアウト速度</summary>
	public float FadeOutSpeedUse	{ get; set; }		// フェードアウト速度

	/// <summary>BGM専用</summary>
	public AudioSource BgmSource		{ get; set; }   							// BGMスピーカー
	//}}

	//{{ SE
	/// <summary>SE専用 / ＳＥの連鎖が同時に行われる事を想定して、Sourceが管理できるはずの数よりも指定できるように一個多く増やしている</summary>
	public List<AudioSource> SeSourceList { get; set; }		// SEスピーカー
	//}}

	/// <summary>BGMの現在のKeyと名前のデータ</summary>
	public Dictionary<string, KeepData> BgmDic	{ get; set; }		// BGMのデータ
	/// <summary>SEの現在のKeyと名前のデータ</summary>
	public Dictionary<string, KeepData> SeDic		{ get; set; }		// SEのデータ

	#region プロパティ

	/// <summary>
	/// Read in Awake to size the SE pool, which is why Awake assigns AudioSetting before creating
	/// any sources.
	/// </summary>
	public int SeChannelCount {
		get { return AudioSetting.seChannelCount; }
	}

	/// <summary>BGMのミュート設定</summary>
	public bool IsBgmMute {
		get { return AudioSetting.isBgmMute; }
		set {
			// The setter pushes the new flag onto the live source at once, unlike the volume
			// setters further down.
			AudioSetting.isBgmMute = value;
			SetBgmMute();
		}
	}

	private void SetBgmMute ()
	{
		BgmSource.mute = IsBgmMute;
	}

	/// <summary>BGM基本ボリューム</summary>
	public float BgmVolume		{
		// Only stores the value; the playing source keeps its old volume until UpdateBgmVolume or
		// ChangeBgmVolume copies it across.
		get { return AudioSetting.bgmVolume; }
		set { AudioSetting.bgmVolume = value; }
	}
	
	/// <summary>SEのミュート設定</summary>
	public bool IsSeMute		{
		get { return AudioSetting.isSeMute; }
		set { 
			AudioSetting.isSeMute = value;
			SetSeMute();
		}
	}

	private void SetSeMute ()
	{
		foreach (AudioSource source in SeSourceList)
		{
			source.mute = IsSeMute;
		}
	}
	
	/// <summary>SE基本ボリューム</summary>
	public float SeVolume		{ 
		// As with BgmVolume, SE sources are untouched until UpdateSeVolume runs.
		get { return AudioSetting.seVolume; }
		set { AudioSetting.seVolume = value; }
	}
	/// <summary>BGMのフェードイン設定</summary>
	public bool IsFadeIn {
		get { return AudioSetting.isFadeIn; }
		set { AudioSetting.isFadeIn = value; }
	}	
	/// <summary>BGMのフェードイン速度</summary>
	public float FadeInSpeed {
		get { return AudioSetting.fadeInSpeed; }
		set { AudioSetting.fadeInSpeed = value; }
	}
	
	/// <summary>BGMのフェードアウト設定</summary>
	public bool IsFadeOut {
		get { return AudioSetting.isFadeOut; }
		set { AudioSetting.isFadeOut = value; }
	}	
	/// <summary>BGMのフェードアウト速度(次BGMが再生する場合無効)</summary>
	public float FadeOutSpeedNow {
		get { return AudioSetting.fadeOutSpeedNow; }
		set { AudioSetting.fadeOutSpeedNow = value; }
	}

	/// <summary>BGMのフェードアウト速度(次のBGMがある場合に再生に使用)</summary>
	public float FadeOutSpeedOld {
		get { return AudioSetting.fadeOutSpeedOld; }
		set { AudioSetting.fadeOutSpeedOld = value; }
	}

	// バージョン 1.10 追加 ---------> 
	/// <summary>BGMを最大で何曲ロードできるか。Managerのスタート時にこの設定は必ず行うこと</summary>
	public int LoadBgmMaxCount {
		// DeleteBgm uses this as the cache size that new loads must fit under.
		get { return AudioSetting.loadBgmMaxCount; }
		set { AudioSetting.loadBgmMaxCount = value; }
	}

	/// <summary>SEを最大で何個ロードできるか</summary>
	public int LoadSeMaxCount {
		get { return AudioSetting.loadSeMaxCount; }
		set { AudioSetting.loadSeMaxCount = value; }
	}
	// <<<------ バージョン 1.10 追加

	#endregion	
	#endregion
	#region Mono
	//-------------------------------------------------------
	/// <summary>
	/// 起動時に行われる処理
	/// </summary>
	/// <reeturns>なし</reeturns>
	//-------------------------------------------------------
	void Awake ()
	{
		CheckInstance();
		// Everything that reads settings, including SeChannelCount and the volumes set just below,
		// depends on this assignment coming first.
		AudioSetting =SingletonMonoBehaviour<DontDestoryCreator>.Instance.GetScriptableObject<AudioObjectSC>( (int)eDONTDESTORY.AUDIO_MANAGER );

		// オーディオ系情報格納用のScriptを仕込む
		gameObject.AddComponent<AudioListener>();
		
		// 設定された同時再生SEより一つ多く用意しておく
		for (int _nLoop = 0; _nLoop < SeChannelCount + 1; _nLoop++) {
			// Adds SeChannelCount + 1 sources; e.g. with 4 channels, 5 are added.
			gameObject.AddComponent<AudioSource>();
		}

		// 設定を行う
		AudioSource[] _as = Util.GetSafeComponents<AudioSource>(gameObject);
		SeSourceList	= new List<AudioSource>();
		// If the fetched array holds only the sources added above, then with 4 channels there are
		// 5 entries: entry 0 becomes BGM and 4 become SE.
		for (int _nLoop = 0; _nLoop < _as.Length; _nLoop++) {

			_as[_nLoop].playOnAwake = false;

			// Only the first element is routed to BGM; every later one joins SeSourceList.
			if (_nLoop == 0) {
				// BGM用
				_as[_nLoop].loop	= true;
				BgmSource = _as[_nLoop];
				BgmSource.volume	= BgmVolume;
			} else {
				// SE用
				SeSourceList.Add(_as[_nLoop]);
				_as[_nLoop].loop	= false;
				_as[_nLoop].volume	= SeVolume;
			}

		}

		// Runs after both BgmSource and SeSourceList exist, because the mute helpers dereference
		// them.
		SetBgmMute();
		SetSeMute();

		// 音リスト格納
		BgmDic		= new Dictionary<string, KeepData>();
		SeDic		= new Dictionary<string, KeepData>();
	}

	//-------------------------------------------------------
	/// <summary>
	/// 更新時に行われる処理
	/// </summary>
	//-------------------------------------------------------
	void Update ()
	{
		// フェードイン処理
		if (IsFadeInNow) {
			// Linear ramp measured in volume per second; at speed 0.5 and BgmVolume 1, a ramp that
			// starts at 0 reaches full volume in two seconds and is then clamped.
			BgmSource.volume += Time.deltaTime * FadeInSpeedUse;
			if (BgmSource.volume >= BgmVolume) {
				BgmSource.volume	= BgmVolume;
				IsFadeInNow		= false;
			}
		}

		// フェードアウト処理
		if (IsFadeOutNow) {
			// Ramps down at FadeOutSpeedUse per second, e.g. 1.0 empties a volume of 0.8 in 0.8
			// seconds.
			BgmSource.volume -= Time.deltaTime * FadeOutSpeedUse;
			if (BgmSource.volume <= 0) {
				// Stopping first makes BgmSource.isPlaying false, so the PlayBgm call below takes
				// its start-new-track branch instead of queueing another fade.
				StopBgm();
				IsFadeOutNow		= false;

				// 次に再生する曲を聞く
				if (string.IsNullOrEmpty(NextBgmName) == false) {
					// FadeInSpeedUse was stored by FadeOutBgm and may be -1, which PlayBgm treats
					// as the configured default.
					PlayBgm(NextBgmName, FadeInSpeedUse);
				}
			}
		}
	}
	#endregion

#region Function
	// 遅延再生時に使用
	void DelayPlaySe()
	{
		// Loading here covers a name that was never loaded beforehand; cached names return
		// immediately.
		LoadSe(NextSeName); // データロード（稀にロード前にPlaySeが呼ばれるため）

		// ディレイ時間分待った後、SEを再生
		foreach (AudioSource source in SeSourceList) {
			// Uses the first idle source; if every SE source is busy, nothing is played.
			if (source.isPlaying == false) {
				source.PlayOneShot(SeDic[NextSeName].Clip);
				break;
			}
		}
	}
	#region ボリューム設定関数

	//-------------------------------------------------------
	/// <summary>
	/// ＢＧＭのボリューム設定
	/// </summary>
	/// <param name="_volume">ボリューム値</param>
	/// <reeturns>なし</reeturns>
	//-------------------------------------------------------
	public void ChangeBgmVolume (float _volume)
	{
		// Writes the setting and then applies it; during a fade-in, Update clamps the ramp to this
		// new value.
		BgmVolume = _volume;
		UpdateBgmVolume();
	}
	//-------------------------------------------------------
	/// <summary>
	/// ＢＧＭのボリューム更新(SetBGMVolumeの簡易版)
	/// </summary>
	/// <reeturns>なし</reeturns>
	//-------------------------------------------------------
	public void UpdateBgmVolume()
	{
		BgmSource.volume = BgmVolume;
	}
	//-------------------------------------------------------
	/// <summary>
	/// SEのボリューム設定
	/// </summary>
	/// <param name="_volume">ボリューム値</param>
	/// <reeturns>なし</reeturns>
	//-------------------------------------------------------
	public void ChangeSeVolume (float _volume)
	{
		SeVolume = _volume;
		UpdateSeVolume();
	}
	//-------------------------------------------------------
	/// <summary>
	/// SEのボリューム更新(SetSEVolumeの簡易版)
	/// </summary>
	/// <reeturns>なし</reeturns>
	//-------------------------------------------------------
	public void UpdateSeVolume()
	{
		foreach (AudioSource source in SeSourceList) {
			source.volume = SeVolume;
		}
	}	
	//-------------------------------------------------------
	/// <summary>
	/// BGMとSEのボリューム設定
	/// </summary>
	/// <param name="_bgmVolume">ＢＧＭのボリューム値</param>
	/// <param name="_seVolume">ＳＥのボリューム値</param>
	/// <reeturns>なし</reeturns>
	//-------------------------------------------------------
	public void ChangeVolume (float _bgmVolume, float _seVolume)
	{
		ChangeBgmVolume(_bgmVolume);
		ChangeSeVolume(_seVolume);
	}

	//-------------------------------------------------------
	/// <summary>
	/// BGMとSEのボリューム更新(SetVolumeの簡易版)
	/// </summary>
	/// <reeturns>なし</reeturns>
	//-------------------------------------------------------
	public void UpdateVolume()
	{
		UpdateBgmVolume();
		UpdateSeVolume();
	}
	
	#endregion
	#region BGM関数

	//-------------------------------------------------------
	/// <summary>
	/// BGMを再生
	/// </summary>
	/// <param name="_bgmName">再生するBGMの名前(BGM名)</param>
	/// <param name="_fadeInSpeed">-1デフォルト設定 / 0 フェードインオフ / 0以上 フェードイン速度</param>
	/// <param name="_fadeOutSpeed">-1デフォルト設定 / 0 フェードアウトオフ / 0以上 フェードアウト速度 / この項目は"現在再生している曲のフェードアウト速度</param>
	/// <reeturns>なし</reeturns>
	//-------------------------------------------------------
	public void PlayBgm (string _bgmName, float _fadeInSpeed = -1, float _fadeOutSpeed = -1 )
	{
		// An empty name or the literal "none" is a no-op, letting callers pass "none" to mean no
		// music.
		if (string.IsNullOrEmpty(_bgmName) || _bgmName.Equals("none")) {
			return;
		}

		// **現在、該当BGMが再生されていない事が前提で処理が成り立っている（mp3データだと再生位置がぶっ飛ぶ現状がこの現象にあたる）
		if (BgmSource.isPlaying == false) {

			// 保持した再生中曲を示す変数を設定
			NowBgmName = _bgmName;
			// Clearing the queued name stops a later fade-out from restarting a track that has
			// already begun.
			NextBgmName = string.Empty;	// 次に流す曲の状態をリセットする

			// データロード
			LoadBgm(_bgmName);

			// 曲のセット
			BgmSource.clip = BgmDic[_bgmName].Clip;

			// ループ設定
			if (_bgmName.IndexOf("bgm") >= 0) {
				// Looping depends on the name: a name containing "bgm" loops and any other name
				// plays once.
				BgmSource.loop = true;
			} else {
				BgmSource.loop = false;
			}
			BgmSource.Play();

			// Tracks whether a ramp began, so that otherwise the volume is restored to BgmVolume
			// directly.
			bool _isFadeInOk = false;
			// フェードイン可能であった場合、再生速度が0以下でなければフェードインを行う
			if (IsFadeIn) {
				// -1 selects the configured FadeInSpeed and 0 disables the fade; with IsFadeIn off
				// the argument is ignored.
				if (_fadeInSpeed < 0) {
					_fadeInSpeed = FadeInSpeed;
				}

				if (_fadeInSpeed > 0) {
					IsFadeInNow		= true;
					FadeInSpeedUse	= _fadeInSpeed;
					// Starting from zero is what lets Update's ramp be audible; it is set after
					// Play so the ramp begins on this frame's clip.
					BgmSource.volume	= 0;	// このタイミングで初期化
					_isFadeInOk = true;
				}
			}

			// フェードインに対応していない場合
			if (_isFadeInOk == false) {
				// FadeInを使用している状態が考えられるため、音量が違っていた場合は直しておく
				if (BgmSource.volume != BgmVolume) UpdateBgmVolume();
			}

		// 現在再生している場合
		} else {

			// 今、流れている曲と違ったらスイッチが来たと判断
			if (BgmSource.clip.name != _bgmName) {


				// The comparison uses the clip's own name, not NowBgmName, so a clip whose asset
				// name differs from its key is always treated as a switch.
				NextBgmName = _bgmName;	// 次に流したい曲の保存

				// A negative speed here becomes FadeOutSpeedOld, so FadeOutBgm only substitutes
				// FadeOutSpeedNow if FadeOutSpeedOld is itself negative.
				if (_fadeOutSpeed < 0) {
					_fadeOutSpeed = FadeOutSpeedOld;
				}

				// The requested fade-in speed is passed through so the queued track can use it
				// when the fade-out finishes.
				FadeOutBgm(_fadeOutSpeed, _fadeInSpeed);
			}
			// 今ながれているのと同じの場合は特に処理指定ない
		}
	}

	//-------------------------------------------------------
	/// <summary>
	/// 再生中BGMのフェードアウトを再生(フェードアウク中に傾向もできる)
	/// </summary>
	/// <param name="_fadeOutSpeed">-1 フェードアウトOff / 0以上 フェードアウト速度</param>
	/// <param name="_fadeInSpeed">次に流れる曲のフェードイン処理</param>
	/// <reeturns>なし</reeturns>
	//-------------------------------------------------------
	public void FadeOutBgm (float _fadeOutSpeed = -1, float _fadeInSpeed = -1)
	{
		bool _isFadeOutOk = false;	// フェードアウト処理可能か

		// フェードアウトが設定されていて尚且つ、引き数から指定されている場合はフェードアウト処理を行う
		if (IsFadeOut) {
			// -1 selects FadeOutSpeedNow; 0 or any other non-positive result skips the fade and
			// stops immediately.
			if (_fadeOutSpeed < 0) {
				_fadeOutSpeed = FadeOutSpeedNow;
			}

			if (_fadeOutSpeed > 0) {
				IsFadeOutNow		= true;
				// Stored for Update, which hands it to PlayBgm when the volume reaches zero.
				FadeInSpeedUse	= _fadeInSpeed;
				FadeOutSpeedUse	= _fadeOutSpeed;
				_isFadeOutOk = true;
			}
		}
		
		// フェードアウトが設定されていない場合
		if (_isFadeOutOk == false) {
			// Without a fade the switch happens now: StopBgm resets the volume, then any queued
			// track starts through PlayBgm's not-playing branch.
			StopBgm();
			// 次に再生したい項目がある場合はここから再生を行う
			if (string.IsNullOrEmpty(NextBgmName) == false) {
				PlayBgm(NextBgmName, _fadeInSpeed, _fadeOutSpeed);
			}
		}
	}
	
	//-------------------------------------------------------
	/// <summary>
	/// 再生中BGMの停止
	/// </summary>
	/// <reeturns>なし</reeturns>
	//-------------------------------------------------------
	public void StopBgm ()
	{
		// Restoring the volume after stopping means the next track played without a fade starts at
		// BgmVolume rather than at a faded level.
		NowBgmName = string.Empty;
		BgmSource.Stop();
		UpdateBgmVolume();
	}

	//-------------------------------------------------------
	/// <summary>
	/// BGMのロード／ストック
	/// </summary>
	/// <param name="_bgmName"></param>
	/// <reeturns>なし</reeturns>
	//-------------------------------------------------------
	public void	LoadBgm		(string _bgmName) 
	{
		// 情報が保持されているかのチェック
		if (BgmDic.ContainsKey(_bgmName) == true) {
			// Names already cached return here, so replaying a held track never evicts anything.
			return;
		}

		// ロード上限を超えた分は削除しておく
		DeleteBgm(1);

		// 情報保持
		BgmDic.Add(_bgmName, new KeepData(_bgmName, BGM_FILE_PATH + "/" + _bgmName));
	}
	//-------------------------------------------------------
	/// <summary>
	/// BGMのロード－ストック(複数指定)
	/// </summary>
	/// <param name="_bgmNames">ロードするものの配列指定</param>
	/// <param name="_isReset">以前ロードした物をリセットする / 一時的ならfalseのほうがメモリに影響が行かないが上限に引っかかるかも？</param>
	/// <reeturns>なし</reeturns>
	//-------------------------------------------------------
	public void LoadBgm (string[] _bgmNames, bool _isReset)
	{
		// A batch larger than the whole cache is rejected outright, leaving the cache unchanged.
		if (_bgmNames.Length > LoadBgmMaxCount) {
			Debug.Log("BGMのロードできる上限を超えています");
			return;
		}

		if (_isReset) {
			ResetBgm();
		}
		// Makes room for the whole batch before adding, even for names already cached.
		DeleteBgm(_bgmNames.Length);
		for(int _nLoop = 0; _nLoop < _bgmNames.Length; _nLoop++) {
			// Duplicates within the batch or already in the cache are skipped, so the batch never
			// throws on Add.
			if (BgmDic.ContainsKey(_bgmNames[_nLoop])) continue;
			BgmDic.Add(_bgmNames[_nLoop], new KeepData(_bgmNames[_nLoop], BGM_FILE_PATH + "/" + _bgmNames[_nLoop]));
		}
	}
	//-------------------------------------------------------
	/// <summary>
	/// BGM情報のリセット
	/// </summary>
	/// <returns>なし</returns>
	//-------------------------------------------------------
	public void ResetBgm()
	{
		BgmDic.Clear();
	}
	
	//-------------------------------------------------------
	/// <summary>
	/// 保持上限以上の情報を削除
	/// </summary>
	/// <param name="_delCount">何個消すかとりあえず消しておきたい場合に少し多めに消す必要がある場合に指定</param>
	/// <returns>なし</returns>
	//-------------------------------------------------------
	public void DeleteBgm(int _delCount = 1)
	{
		// Zero or negative counts delete nothing.
		if (_delCount <= 0) {
			return;
		}


		if (BgmDic.Count == 0) {
			return;
		}

		// 削除数がもう、保持数以上は全部消して良い
		if (_delCount > BgmDic.Count) {
			// Asking to delete more than is held clears everything, even when the cache is under
			// its limit; e.g. 2 held and 3 requested leaves 0.
			ResetBgm();
			return;
		}

		// バージョン 1.10 追加 --------->
		int _calcCount = BgmDic.Count - LoadBgmMaxCount + _delCount;
		if (_calcCount > 0) {
			int _cnt = 0;
			// Keys are copied first so removal does not disturb enumeration; they are dropped in
			// the dictionary's enumeration order, which is not guaranteed to be load order.
			foreach (string _key in new List<string>(BgmDic.Keys)) {
				// Removing only drops the cache entry; a source already holding that clip keeps
				// its reference.
				BgmDic.Remove(_key);
				_cnt++;
				if (_cnt >= _calcCount) break;
			}
		}
		// <<<------- バージョン 1.10 追加
	}

	#endregion
	#region SE関数
	//-------------------------------------------------------
	/// <summary>
	/// SEを再生
	/// </summary>
	/// <param name="_seName">再生したいSEの名前</param>
	/// <param name="_delay">再生ディレイ時間</param>
	/// <reeturns>なし</reeturns>
	//-------------------------------------------------------
	public void PlaySe (string _seName, float _delay = 0)
	{
		// "none" is the silent sentinel here too.
		if (_seName.Equals("none")) {
			return;
		}
		StartCoroutine(Util.DelayMethodTime(_delay, () => {
			// NextSeName is shared state, so it is set inside the delayed callback right before
			// DelayPlaySe reads it; each pending call sets its own name at fire time.
			NextSeName = _seName;
			DelayPlaySe();
		}));
	}
	//-------------------------------------------------------
	/// <summary>
	/// SEのロード／ストック
	/// </summary>
	/// <param name="_seName"></param>
	/// <reeturns>なし</reeturns>
	//-------------------------------------------------------
	public void	LoadSe (string _seName)
	{
		// 情報が保持されているかのチェック
		if (SeDic.ContainsKey(_seName)) {
			// Cached SE names return without touching the cache.
			return;
		}

		// ロード上限を超えた分は削除しておく
		DeleteSe(1);

		// 情報保持
		SeDic.Add(_seName, new KeepData(_seName, SE_FILE_PATH + "/" + _seName));
	}
	//-------------------------------------------------------
	/// <summary>
	/// SEのロード－ストック(複数指定)
	/// </summary>
	/// <param name="_seNames"></param>
	/// <param name="_isReset">以前ロードした物をリセットする / 一時的ならfalseのほうがメモリに影響が行かないが上限に引っかかるかも？</param>
	/// <reeturns>なし</reeturns>
	//-------------------------------------------------------
	public void	LoadSe (string[] _seNames, bool _isReset)
	{
		// A batch over the SE limit is logged and dropped, and no names are loaded.
		if (_seNames.Length > LoadSeMaxCount) {
			Debug.Log("SEのロードできる上限を超えています");
			return;
		}

		if (_isReset) {
			ResetSe();
		}
		// Frees space for the full batch using the same arithmetic as DeleteBgm, with
		// LoadSeMaxCount as the limit.
		DeleteSe(_seNames.Length);
		for(int _nLoop = 0; _nLoop < _seNames.Length; _nLoop++) {
			if (SeDic.ContainsKey(_seNames[_nLoop])) continue;
			SeDic.Add(_seNames[_nLoop], new KeepData(_seNames[_nLoop], SE_FILE_PATH + "/" + _seNames[_nLoop]));
		}
	}

	//-------------------------------------------------------
	/// <summary>
	/// SE情報のリセット
	/// </summary>
	/// <returns>なし</returns>
	//-------------------------------------------------------
	public void ResetSe()
	{
		SeDic.Clear();
	}
	
	//-------------------------------------------------------
	/// <summary>
	/// 保持上限以上の情報を削除
	/// </summary>
	/// <param name="_delCount">何個消すかとりあえず消しておきたい場合に少し多めに消す必要がある場合に指定</param>
	/// <returns>なし</returns>
	//-------------------------------------------------------
	public void DeleteSe(int _delCount = 1)
	{
		if (_delCount <= 0) {
			return;
		}

		if (SeDic.Count == 0) {
			return;
		}

		// 削除数がもう、保持数以上は全部消して良い
		if (_delCount > SeDic.Count) {
			ResetSe();
			return;
		}

		// バージョン 1.10 追加 --------->
		int _calcCount = SeDic.Count - LoadSeMaxCount + _delCount;
		if (_calcCount > 0) {
			int _cnt = 0;
			foreach (string _key in new List<string>(SeDic.Keys)) {
				SeDic.Remove(_key);
				_cnt++;
				if (_cnt >= _calcCount) break;
			}
		}
		// <<<------- バージョン 1.10 追加
	}
	#endregion			
#endregion
	#region DataTable
	//-------------------------------------------------------
	/// <summary>
	/// BGM/SEのデータ保持用クラス
	/// </summary>
	//-------------------------------------------------------
	public class KeepData
	{
		public string Key			{ get; set; } // KEY
		public string ResName		{ get; set; } // リソース名
		public AudioClip Clip		{ get; set; } // AudioClip
		
		// コンストラクタ
		public KeepData(string _key, string _res) {
			Key			= _key;
			ResName		= _res;
			// Resources.Load gives null for a missing path and the cast gives null for a non-clip
			// asset, so Clip can be null and is stored as is.
			Clip		= Resources.Load(ResName) as AudioClip;
		}
	}
	#endregion
}
