/*
 * Runs the game's own numbered script commands on top of the AdventureEvent interpreter, and
 * reflows English dialogue before it reaches GMessage. GameOriEvent sorts a command code into the
 * 5000, 6000 or 7000 family. The family handler then switches on PrevEventNumber and reads its
 * operands from the event stream in the order the script stores them. A command that has to wait
 * moves readPosition[playingNumber] back to its own start, so the interpreter reads it and tries
 * it again on a later pass. The scratch arrays TestExData, isex, exdataf and exmoji are shared by
 * every command and overwritten each time. IsPlayerStopEvent is raised and lowered by the talk UI,
 * the result screen and commands 5028 and 5029.
 */
using UnityEngine;
using System;

namespace UserLibrary
{
    public class GEvent : AdventureEvent<GEvent>
    {

        /// <summary>
        /// Effect handles kept by slot number. Commands 6028 and 6035 store a created effect under
        /// a slot read from the script, and 6034, 6029 and 6030 later play it, destroy it or wait
        /// on it through the same slot. The array holds 30 slots, numbered 0 to 29.
        /// </summary>
        int[] EventEffectIndex = new int[30];

        /// <summary>
        /// Returns false, which holds the event, when the base interpreter does or while the
        /// consume dialog is busy. A dialog opened by an event (IsEvent) is only polled through
        /// IsProc here. Any other dialog is advanced by calling Proc on each pass, and the event
        /// holds while Proc returns true.
        /// </summary>
        public override bool MainProc()
        {
            //イベント中の処理などは、親の処理に任せる
            if (!base.MainProc()) return false;
            if (ConsumeUI.IsEvent)
            {
                if (ConsumeUI.IsProc)
                {
                    return false;
                }
            }
            else
            {
                if (ConsumeUI.Proc(this))
                {
                    return false;
                }
            }

            return true;
        }

        public bool IsPlayerStopEvent { get; set; }
        /// <summary>
        /// Runs the base Awake first, then starts with the player not held by an event.
        /// </summary>
        protected void Awake()
        {
			base.Awake();
            IsPlayerStopEvent = false;
        }

        //-----------------------------------------------
        //　標準イベントの独自再定義処理群
        //-----------------------------------------------
        //独自の標準イベント
        public override bool GameOriEvent( int _nowEvent )
        {
            // Collapses a code to its family: any value from 5000 to 5999 becomes 5000, 6000 to
            // 6999 becomes 6000, and 7000 to 7999 becomes 7000. The collapsed value only picks the
            // handler, and each handler switches on PrevEventNumber for the exact command.
            // Example: 5012 becomes 5000, PlayEventChara runs, and its switch still sees 5012.
            while (true)
            {
                //範囲イベント
                if(5000 <= _nowEvent && _nowEvent < 6000) { _nowEvent = 5000; }
                else if (6000 <= _nowEvent && _nowEvent < 7000) { _nowEvent = 6000; }
                else if (7000 <= _nowEvent && _nowEvent < 8000) { _nowEvent = 7000; }

                // A handler that returned false would reach continue and run the same family
                // handler again. Every shown handler returns true, so the loop makes one pass and
                // the break after the switch ends it. Codes outside 5000 to 7999 match no case and
                // also leave through that break.
                switch (_nowEvent)
                {
                    //---------------------------------------------
                    //任意イベントの呼び出しと戻し
                    //---------------------------------------------
                    //キャラ系
                    case 5000: if (!PlayEventChara()) continue; else break;
                    //ゲーム系
                    case 6000: if (!PlayEventGameData()) continue; else break;
                    //データ読み込み系
                    case 7000: if (!PlayEventDataList()) continue; else break;
                }
                break;
            } 
            // Reports success whether or not any family matched.
            return true;
        }

        //3000:　文字モードで改ページする
        public override bool ms_EV_TALK()
        {
            return base.ms_EV_TALK();
        }

        /// <summary>
        /// English text goes through the converter with type 0. It gets width-based wrapping, page
        /// breaks that follow sentences, and the split into three lines per page. Every other
        /// language reaches GMessage unchanged.
        /// </summary>
        public override void EntryMessage(string _title, string _mes)
        {
            LocaleManager localeManager = SingletonMonoBehaviour<LocaleManager>.Instance;
            switch (localeManager.m_now_language) {
                case eLocaleLanguage.EN:
                    _mes = EnglishLineFeedConverter_2(0, _mes);
                    break;
                default:
                    break;
            }
            SingletonMonoBehaviour<GMessage>.Instance.SetMessage(_title, _mes);
        }

        //イベント中の表示の切り替え関数のオーバーライド
        public override void OnTalkUI(bool _isMesWin)
        {
            // Hides the field, pad, item list and select canvases. The talk canvas is shown only
            // when _isMesWin is true, but IsPlayerStopEvent is set either way, so an event without
            // a message window still holds the player.
            UIManager uiManager = SingletonMonoBehaviour<UIManager>.Instance;
            uiManager.SetUIActive(UserUI.eUIKind.Canvas_Field  , false );   //マップを非表示
            uiManager.SetUIActive(UserUI.eUIKind.Canvas_Pad    , false );   //パッドを非表示
            uiManager.SetUIActive(UserUI.eUIKind.Canvas_List_Item   , false );   //アイテムリストを非表示
            uiManager.SetUIActive(UserUI.eUIKind.Canvas_Select , false);   //セレクトを非表示
            if (_isMesWin) {
                uiManager.SetUIActive(UserUI.eUIKind.Canvas_Talk, true);    //会話画面を表示
            }
            IsPlayerStopEvent = true;                                                   //イベント中
        }
        public override void OffTalkUI()
        {
            // Restores the field and pad, and hides the select and talk canvases. The item list
            // canvas that OnTalkUI hid is not shown again by this method.
            UIManager uiManager = SingletonMonoBehaviour<UIManager>.Instance;
            uiManager.SetUIActive( UserUI.eUIKind.Canvas_Field  , true );   //マップを表示
            uiManager.SetUIActive( UserUI.eUIKind.Canvas_Pad    , true );   //パッドを表示
            uiManager.SetUIActive(UserUI.eUIKind.Canvas_Select , false);   //セレクトを非表示
            uiManager.SetUIActive(UserUI.eUIKind.Canvas_Talk, false);   //会話操作を非表示
            IsPlayerStopEvent = false;                                                  //イベントは終了
        }

        //独自の標準イベント　キャラ系
        public bool PlayEventChara()
        {
            //キャラクターの移動（移動式指定）
            switch (PrevEventNumber)
            {
                //自動位置情報
                case 5000:
                    // Operands are read inside the argument list, and C# evaluates arguments left
                    // to right, so the shorts are consumed in stored order. 5000 passes -1 as the
                    // last argument, while 5001 reads a fifth operand for it. 5002 and 5003 follow
                    // the same pattern for SetCharacterMovePos.
                    CharacterManager.Instance.SetCharacterMove( (short)ReadEvent(2) , (short)ReadEvent(2) , (short)ReadEvent(2), (short)ReadEvent(2), -1 );
                    break;
                case 5001:
                    CharacterManager.Instance.SetCharacterMove( (short)ReadEvent(2) , (short)ReadEvent(2) , (short)ReadEvent(2), (short)ReadEvent(2), (short)ReadEvent(2) );
                    break;
                //指定位置座標
                case 5002:
                    CharacterManager.Instance.SetCharacterMovePos( (short)ReadEvent(2) , (short)ReadEvent(2) , (short)ReadEvent(2), (short)ReadEvent(2), -1 );
                    break;
                case 5003:
                    CharacterManager.Instance.SetCharacterMovePos( (short)ReadEvent(2) , (short)ReadEvent(2) , (short)ReadEvent(2), (short)ReadEvent(2), (short)ReadEvent(2) );
                    break;
                //キャラクターの位置修正
                case 5004:
                    //設定できなかった場合は読み込み位置を戻して再実行する
                    if ( CharacterManager.Instance.SetCharacterPosition( (short)ReadEvent(2) , (short)ReadEvent(2) , (short)ReadEvent(2) , (short)ReadEvent(2) ) == false )
                    {
                        // Rewinds to the command code so the command runs again until
                        // SetCharacterPosition succeeds: four 2-byte operands (8) plus the 2-byte
                        // code make 10. Every rewind amount in this class counts 2 bytes per
                        // ReadEvent(2) operand, 1 per GetReadEventBool and 2 for the code.
                        readPosition[playingNumber] = readPosition[playingNumber] - 10;
                    }
                    break;
                //キャラクターの向き変更1
                case 5005: CharacterManager.Instance.ChangeDir( (short)ReadEvent(2) , (short)ReadEvent(2) , (short)ReadEvent(2) ); break;
                //キャラクターの向き変更2　メインプレイヤー基準
                case 5006: CharacterManager.Instance.ChangeDirWayMainPlayer( (short)ReadEvent(2) , (short)ReadEvent(2) ); break;
                
                //キャラクターの存在非表示　単体
                case 5007:
                    //設定できなかった場合は読み込み位置を戻して再実行する
                    if ( CharacterManager.Instance.SetActive((short)ReadEvent(2), (short)ReadEvent(2), GetReadEventBool() ) == false )
                    {
                        // Two shorts and one bool (5 bytes) plus the 2-byte code make 7, so the
                        // command repeats until SetActive returns true.
                        readPosition[playingNumber] = readPosition[playingNumber] - 7;
                    }
                    break;
                //複数指定
                case 5008:
                    // 5008 layout is a count, then two shorts and a bool for each entry. Entry i
                    // keeps its shorts at TestExData[2 + 2i] and [3 + 2i] and its flag in isex[i];
                    // for example, entry 1 uses indices 4 and 5.
                    TestExData[0] = (short)ReadEvent(2);
                    // TestExData[1] is a running byte count of what this command has read: 2 for
                    // the code and 2 for the count, then 5 more for each entry, added just below.
                    TestExData[1] = 4;
                    for (int i = 0; i < TestExData[0]; i++)
                    {
                        TestExData[2 + (i << 1)] = (short)ReadEvent(2);
                        TestExData[3 + (i << 1)] = (short)ReadEvent(2);  //対象タグ取得
                        isex[i] = GetReadEventBool();   //表示するか否か
                        TestExData[1] = TestExData[1] + 5;
                        //設定できなかった場合は読み込み位置を戻し、設定済みのものを元に戻す
                        if ( CharacterManager.Instance.SetActive((short)TestExData[2 + (i << 1)] , (short)TestExData[3 + (i << 1)] , isex[i] ) == false )
                        {
                            // On a failure at entry i, rewinds every byte read so far, including
                            // the failing entry; entries after it were never read. Example:
                            // failing at i = 1 gives 4 + 5 + 5 = 14. Earlier entries that were
                            // made visible are hidden again, entries that were hidden stay hidden,
                            // and the whole command repeats on a later pass.
                            readPosition[playingNumber] = readPosition[playingNumber] - TestExData[1];
                            for ( int j = 0; j < i; j++ )
                            {
                                if ( isex[j] )
                                {
                                    CharacterManager.Instance.SetActive((short)TestExData[2 + (j << 1)], (short)TestExData[3 + (j << 1)], false );
                                }
                            }
                            // Leaves only the entry loop; the break after it then ends case 5008.
                            break;
                        }

                    }
                    break;
                //遅延表示機能
                case 5009:
                    TestExData[0] = (short)ReadEvent(2);
                    TestExData[1] = (short)ReadEvent(2);
                    isex[0] = GetReadEventBool();
                    TestExData[2] = (short)ReadEvent(2);
                    // Copies the operands into locals before building the lambda, so the delayed
                    // call uses this command's values. TestExData and isex are shared fields that
                    // later commands can overwrite before the delay runs out.
                    var delayFrameKind = TestExData[0];
                    var delayFrameTag = TestExData[1];
                    bool delayFrameActive = isex[0];
                    // Nothing is rewound, so the script carries on at once. The visibility change
                    // waits for the number of frames given by the fourth operand.
                    StartCoroutine(Util.DelayMethodFrame((int)TestExData[2], () => {
                        CharacterManager.Instance.SetActive((short)delayFrameKind, (short)delayFrameTag, delayFrameActive);
                    }));
                    break;
                //遅延表示機能・秒数指定型
                case 5010:
                    TestExData[0] = (short)ReadEvent(2);
                    TestExData[1] = (short)ReadEvent(2);
                    isex[0] = GetReadEventBool();
                    // Works as 5009 does, except that the delay is read with
                    // GetReadEventFloatShort(1) and handed to DelayMethodTime. The locals below
                    // are copied for the same capture reason.
                    exdataf[0] = GetReadEventFloatShort(1);
                    var delayTimeKind = TestExData[0];
                    var delayTimeTag = TestExData[1];
                    bool delayTimeActive = isex[0];
                    StartCoroutine(Util.DelayMethodTime(exdataf[0], () => {
                        CharacterManager.Instance.SetActive(delayTimeKind, delayTimeTag, delayTimeActive);
                    }, true));
                    break;

                    
                //キャラクターの移動速度変更
                case 5011:
                    // Speed is the only float operand, read with GetReadEventFloatShort(2) after
                    // the two shorts.
                    CharacterManager.Instance.SetCharacterMoveSpeed( (short)ReadEvent(2) , (short)ReadEvent(2) , GetReadEventFloatShort(2) );
                    break;
                //キャラクターの移動確認
                //動いていた場合は読み込み位置を戻して待機する
                case 5012:
                    // Waits while the character is moving: two shorts (4 bytes) plus the code (2)
                    // give the rewind of 6.
                    if ( CharacterManager.Instance.IsCharacterMoving( (short)ReadEvent(2) , (short)ReadEvent(2) ) )
                    {
                        readPosition[playingNumber] = readPosition[playingNumber] - 6;
                    }
                    break;

                //パーティイベントの確認
                case 5013:
                    // 5013 and 5039 carry no operands, so a rewind of 2 re-reads just the code.
                    // The script holds until IsPartyCall returns true for the fixed flag, which is
                    // true for 5013 and false for 5039.
                    if (!CharacterManager.Instance.IsPartyCall(true))
                    {
                        readPosition[playingNumber] = readPosition[playingNumber] - 2;
                    }
                    break;
                case 5039:
                    if (!CharacterManager.Instance.IsPartyCall(false))
                    {
                        readPosition[playingNumber] = readPosition[playingNumber] - 2;
                    }
                    break;

                //キャラクターの移動停止
                case 5014:
                    CharacterManager.Instance.SetCharacterMoveStop( (short)ReadEvent(2) , (short)ReadEvent(2));
                    break;
                //エンカウント
                case 5015:
                    CharacterManager.Instance.OnEncount( (short)ReadEvent(2) );
                    break;

                //キャラクターの絵柄指定
                //データのみ
                case 5016:
                    // 5016 passes string.Empty as the animation name; 5017 reads the name from the
                    // stream after the same three shorts.
                    CharacterManager.Instance.ChangeCharacterAnimation( (short)ReadEvent(2) , (short)ReadEvent(2) , (short)ReadEvent(2) , string.Empty ); break;
                //データ＆アニメ名
                case 5017:
                    CharacterManager.Instance.ChangeCharacterAnimation( (short)ReadEvent(2) , (short)ReadEvent(2) , (short)ReadEvent(2) , ReadEventString() ); break;

                //キャラクターの大きさ指定
                //座標とスケール縮小比を指定
                case 5018: CharacterManager.Instance.SetCharacterScale( (short)ReadEvent(2) , (short)ReadEvent(2) , GetReadEventFloatShort(2) , GetReadEventFloatShort(2) ); break;
                //スケールを戻す
                case 5019: CharacterManager.Instance.SetCharacterScale( (short)ReadEvent(2) , (short)ReadEvent(2) , 1f , 1f ); break;

                //キャラクターの回転
                case 5020: CharacterManager.Instance.SetCharacterRotate( (short)ReadEvent(2) , (short)ReadEvent(2) , GetReadEventFloatShort(1) ); break;
                //もどす
                case 5021: CharacterManager.Instance.SetCharacterRotate( (short)ReadEvent(2) , (short)ReadEvent(2) , 0f ); break;



                //NPCパーティに追加する
                case 5022: CharacterManager.Instance.AddNpcParty( (short)ReadEvent(2) ); break;
                //NPCパーティを削除する
                case 5023: CharacterManager.Instance.DelNpcParty( (short)ReadEvent(2) ); break;

                //パーティの入れ替え
                case 5024: CharacterManager.Instance.ChangePartyNumber( (short)ReadEvent(2) , (short)ReadEvent(2) , (short)ReadEvent(2) ); break;

                //◆スプライトクラスの相対座標移動
                case 5025: CharacterManager.Instance.SetCharacterSpritePos( (short)ReadEvent(2) , (short)ReadEvent(2) , GetReadEventFloatShort(2) , GetReadEventFloatShort(2) ); break;
                // Takes the same operands as 5025 but calls AddCharacterSpritePos, where 5025
                // calls SetCharacterSpritePos.
                case 5026: CharacterManager.Instance.AddCharacterSpritePos( (short)ReadEvent(2) , (short)ReadEvent(2) , GetReadEventFloatShort(2) , GetReadEventFloatShort(2) ); break;


                //プレイヤ停止命令の切り替え
                case 5028:
                    // 5028 and 5029 set IsPlayerStopEvent directly, with no operands, without
                    // touching any canvas.
                    IsPlayerStopEvent = true;
                    break;
                case 5029:
                    IsPlayerStopEvent = false;
                    break;
                //パッドを操作
                case 5030:
                   // 5030 calls SetPadZero(true) and 5031 calls SetPadZero(false) on the field
                   // scene; neither reads an operand.
                   SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).SetPadZero(true);
                    break;
                case 5031:
                    SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).SetPadZero(false);
                    break;

                //◆追尾キャラの表示非表示
                case 5032:CharacterManager.Instance.AllSubPlayerActive( true , GetReadEventBool() );break;
	            // 5033 passes false for both arguments and reads nothing; 5032 passes true and
	            // reads the second argument as a bool.
	            case 5033:CharacterManager.Instance.AllSubPlayerActive( false , false );break;	

                //◆キャラの当たり判定操作
                case 5034:CharacterManager.Instance.SetCharacterCollision((short)ReadEvent(2), (short)ReadEvent(2), true); break;
	            // 5034 and 5035 read the same two shorts and differ only in the fixed collision
	            // flag.
	            case 5035:CharacterManager.Instance.SetCharacterCollision((short)ReadEvent(2), (short)ReadEvent(2), false); break;

                //◆キャラの位置を別のキャラの位置に合わせる
                case 5036: CharacterManager.Instance.SetCharaPosToChara(
                    (short)ReadEvent(2), (short)ReadEvent(2),
                    (short)ReadEvent(2), (short)ReadEvent(2));break;

                //パーティAを固定させ、向きだけターゲットを見るようにさせる
                case 5037:CharacterManager.Instance.SetPartyDirHold( true , (short)ReadEvent(2) );break;
                // Releases the hold with a tag of -1; 5037 turns the hold on and reads the tag
                // from the stream.
                case 5038:CharacterManager.Instance.SetPartyDirHold( false , -1 );break;
            }
            // Always true, so GameOriEvent never runs this handler twice for one command.
            return true;
        }

        //独自の標準イベント　ゲーム系
        public bool PlayEventGameData()
        {
            // Each case reads exactly its own operands; the result of a data check is acted on
            // here with ms_EV_JUMP rather than returned.
            switch ( PrevEventNumber )
            {
                //変数情報操作
                //データセット型
                case 6000:
                    // 6000 reads six shorts: target kind, address kind, position, value kind and
                    // two value candidates.
                    TestExData[0] = (short)ReadEvent(2);    //代入したいデータ種別
                    TestExData[1] = (short)ReadEvent(2);    //代入する対象アドレスが属するデータ種別
                    TestExData[2] = (short)ReadEvent(2);    //代入位置
                    TestExData[3] = (short)ReadEvent(2);    //代入する値の種別
                    TestExData[4] = (short)ReadEvent(2);    //代入する変数値
                    TestExData[5] = (short)ReadEvent(2);
                    // With value kind 3, the sixth operand replaces the fifth as the value.
                    // Example: operands ...,3,7,12 pass 12 to GameDataSet. With kind 1 they pass
                    // 7, and the sixth is read only to keep the stream aligned.
                    if (TestExData[3] == 3) TestExData[4] = TestExData[5];
                    GameDataSet
                    (
                        TestExData[0],
                        TestExData[1],
                        TestExData[2],
                        TestExData[3],
                        TestExData[4]
                    );
                    break;
                //データチェック型
                case 6001:
                    // 6001 reads a one-byte jump target first, then the same six shorts as 6000,
                    // then a condition kind. ms_EV_JUMP(target, 0) runs only when GameDataCheck
                    // returns true; otherwise the script goes on to the next command.
                    TestExData[7] = (byte)ReadEvent(1);     //ジャンプ先
                    TestExData[0] = (short)ReadEvent(2);    //代入したいデータ種別
                    TestExData[1] = (short)ReadEvent(2);    //代入する対象アドレスが属するデータ種別
                    TestExData[2] = (short)ReadEvent(2);    //代入位置
                    TestExData[3] = (short)ReadEvent(2);    //代入する値の種別
                    TestExData[4] = (short)ReadEvent(2);    //代入する変数値
                    TestExData[5] = (short)ReadEvent(2);
                    if (TestExData[3] == 3) TestExData[4] = TestExData[5];
                    TestExData[6] = (short)ReadEvent(2);    //チェック条件種別
                    if (GameDataCheck
                    (
                        TestExData[0] ,     //代入したいデータ種別
                        TestExData[1] ,     //代入する対象アドレスが属するデータ種別
                        TestExData[2] ,     //代入位置
                        TestExData[3] ,     //代入する値の種別
                        TestExData[4] ,     //代入する変数値
                        TestExData[6]       //チェック条件
                    )) ms_EV_JUMP( TestExData[7] , 0 );
                    break;

                //データ加算
                case 6002:
                    // The assignments inside the argument list keep each operand in TestExData as
                    // it is passed, in stream order. 6003 reads the same four shorts for
                    // GameDataSub.
                    GameDataAdd
                    (
                        TestExData[0] = (short)ReadEvent(2),    //代入したいデータ種別
                        TestExData[1] = (short)ReadEvent(2),    //代入する対象アドレスが属するデータ種別
                        TestExData[2] = (short)ReadEvent(2),    //代入位置
                        TestExData[3] = (short)ReadEvent(2)     //代入する変数値
                    );
                    break;
                //データ減算
                case 6003:
                    GameDataSub
                    (
                        TestExData[0] = (short)ReadEvent(2),    //代入したいデータ種別
                        TestExData[1] = (short)ReadEvent(2),    //代入する対象アドレスが属するデータ種別
                        TestExData[2] = (short)ReadEvent(2),    //代入位置
                        TestExData[3] = (short)ReadEvent(2)     //代入する変数値
                    );
                    break;

                //データ乗算
                case 6004:
                    // Multiply reads its factor as a float with GetReadEventFloatShort(2), so
                    // factors need not be whole numbers. 6005 uses the same layout for division.
                    GameDataMul
                    (
                        TestExData[0] = (short)ReadEvent(2),    //代入したいデータ種別
                        TestExData[1] = (short)ReadEvent(2),    //代入する対象アドレスが属するデータ種別
                        TestExData[2] = (short)ReadEvent(2),    //代入位置
            exdataf[0] = GetReadEventFloatShort(2)      //代入する変数値
                    );
                    break;
                //データ除算
                case 6005:
                    GameDataDiv
                    (
                        TestExData[0] = (short)ReadEvent(2),    //代入したいデータ種別
                        TestExData[1] = (short)ReadEvent(2),    //代入する対象アドレスが属するデータ種別
                        TestExData[2] = (short)ReadEvent(2),    //代入位置
            exdataf[0] = GetReadEventFloatShort(2)      //代入する変数値
                    );
                    break;
                //データ削除
                case 6006:
                    GameDataDel
                    (
                        TestExData[0] = (short)ReadEvent(2),    //代入したいデータ種別
                        TestExData[1] = (short)ReadEvent(2),    //代入する対象アドレスが属するデータ種別
                        TestExData[2] = (short)ReadEvent(2)     //代入位置
                    );
                    break;

                //戦闘イベントオブジェクト形成命令
                case 6007:
                    // Hands this event to BattleEventerManager.ListCreate.
                    SingletonMonoBehaviour<BattleEventerManager>.Instance.ListCreate( this );
                    break;

                //技のバトルイベントへの選択命令
                case 6010:
                    // A false leading bool skips the whole command without reading more operands.
                    // The inner switch maps 0 to 0 and 1 to 1 and leaves other values as they are,
                    // so the kind reaches BattleEventDataSetSkill unchanged.
                    if ( GetReadEventBool() )
                    {
                        TestExData[0] = (short)ReadEvent(2);
                        TestExData[1] = (short)ReadEvent(2);
                        TestExData[2] = (short)ReadEvent(2);
                        switch ( TestExData[0] )
                        {
                            case 0: TestExData[0] = 0; break;
                            case 1: TestExData[0] = 1; break;
                        }

                        SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>( UserScene.eSceneKind.Battle ).BattleEventDataSetSkill( TestExData[0] , TestExData[1] , TestExData[2] );
                    }
                    break;

                //攻撃台詞の選択パラメータ
                case 6023:
                    if ( GetReadEventBool() )
                    {
                        BattleScene battleScene = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle);
                        // Reads (kind, id, text) entries until a kind of -1. Example: 0, 5, "A",
                        // 1, 2, "B", -1 makes two BattleEventDataSetATTalk calls. Only the -1
                        // terminator ends the loop.
                        while (true)
                        {
                            TestExData[0] = (short)ReadEvent(2);
                            if (TestExData[0] == (short)-1) break;  //終端

                            switch (TestExData[0])
                            {
                                case 0: TestExData[0] = 0; break;
                                case 1: TestExData[0] = 1; break;
                            }

                            TestExData[1] = (short)ReadEvent(2);
                            exmoji[0] = ReadEventString();

                            battleScene.BattleEventDataSetATTalk(TestExData[0], TestExData[1], exmoji[0]);
                        }
                    }
                    break;
                //被攻撃台詞の選択パラメータ
                case 6024:
                    if ( GetReadEventBool() )
                    {
                        BattleScene battleScene = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle);
                        // Uses the same list format as 6023, but each entry goes to
                        // BattleEventDataSetDFTalk.
                        while (true)
                        {
                            TestExData[0] = (short)ReadEvent(2);
                            if (TestExData[0] == (short)-1) break;  //終端

                            switch (TestExData[0])
                            {
                                case 0: TestExData[0] = 0; break;
                                case 1: TestExData[0] = 1; break;
                            }

                            TestExData[1] = (short)ReadEvent(2);
                            exmoji[0] = ReadEventString();

                            battleScene.BattleEventDataSetDFTalk(TestExData[0], TestExData[1], exmoji[0]);
                        }
                    }
                    break;

                // 6011 and 6012 call SetTalkData with slot 0 and slot 1 and hand over this event.
                case 6011: SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>( UserScene.eSceneKind.Battle ).SetTalkData( (int)0 , this ); break;
                case 6012: SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>( UserScene.eSceneKind.Battle ).SetTalkData( (int)1 , this ); break;

                //マップ切り替え移動
                case 6013:
                    // Reads four shorts in order and passes them to SetMapChange, keeping copies
                    // in TestExData[0..3].
                    SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).SetMapChange( TestExData[0] = (short)ReadEvent(2) , TestExData[1] = (short)ReadEvent(2) , TestExData[2] = (short)ReadEvent(2) , TestExData[3] = (short)ReadEvent(2) );
                    break;

                //◆一時的にパーティを変更させる
                //追加型
                case 6015: SingletonMonoBehaviour<OriginalGameData>.Instance.AddParty( TestExData[0] = (short)ReadEvent(2) ); break;
                //削除型
                case 6016: SingletonMonoBehaviour<OriginalGameData>.Instance.DelParty( TestExData[0] =  (short)ReadEvent(2) ); break;

                //◆天候操作系
                case 6017: SingletonMonoBehaviour<UIManager>.Instance.GetUI<WeatherController>(UserUI.eUIKind.Canvas_Weather).SetWeather( (eWeather)(short)ReadEvent(2) ); break;
                // 6017 and 6018 read the same weather operand; 6017 calls SetWeather and 6018
                // calls ChangeWeather.
                case 6018: SingletonMonoBehaviour<UIManager>.Instance.GetUI<WeatherController>(UserUI.eUIKind.Canvas_Weather).ChangeWeather( (eWeather)(short)ReadEvent(2) ); break;
                case 6019:
                    // 6019 reads the weather kind as a short and the jump target as one byte. It
                    // jumps only when that weather is the current one.
                    TestExData[0] = (short)ReadEvent(2);
                    TestExData[1] = (byte)ReadEvent(1);
                    if (SingletonMonoBehaviour<UIManager>.Instance.GetUI<WeatherController>(UserUI.eUIKind.Canvas_Weather).IsCheckNowWeather((eWeather)TestExData[0])) ms_EV_JUMP(TestExData[1], 0);
                    break;



                //ショップデータの作製
                case 6020:
                    // Reads a count and that many shop kinds into TestExData[1..count], then
                    // passes the whole array with the count at index 0. Example: 2, 10, 11 gives
                    // [2, 10, 11, ...]. Slots past the count keep values from earlier commands.
                    TestExData[0] = (short)ReadEvent(2);
                    for ( int i = 0; i < TestExData[0]; i++ )
                    {
                        TestExData[1 + i] = (short)ReadEvent(2);
                    }
                    SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).SetShopKind( TestExData );
                    break;
                // Builds the list as 6020 does, then opens the shop with OnShop(0). 6022 calls
                // OnShop(1) without reading a list.
                case 6021:
                    TestExData[0] = (short)ReadEvent(2);
                    for ( int i = 0; i < TestExData[0]; i++ )
                    {
                        TestExData[1 + i] = (short)ReadEvent(2);
                    }
                    SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).SetShopKind( TestExData );
                    SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).OnShop( (int)0);
                    break;
                case 6022: SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).OnShop( (int)1 ); break;

                //章を強制更新する。
                case 6025:SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).ChapterUpdate( true );break;
	            // 6025 calls ChapterUpdate(true) and 6044 calls ChapterUpdate(false); neither
	            // reads operands.
	            case 6044:SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).ChapterUpdate( false );break;
	    

    
                //コンシュームの設定
                //action     テキストデータ
                //Value      消費量
                case 6026:
                    // Opens the consume dialog in event mode, so MainProc holds while IsProc is
                    // true. The action kind and amount come from the stream, the value kind is
                    // fixed to HeroPoint, and no callbacks are passed.
                    SetConsumeUI
                    (
                        true,
                    	(short)ReadEvent(2) ,
                        (short)ReadEvent(2) ,
                        ( int )eGameData.HeroPoint ,
                        null ,
                        null

                    );
                    break;
                //制御
                case 6027:ConsumeUI.Proc( this );break;

    

                //◆エフェクトの発動
                case 6014:
                    // Operands are, in order: animation, grid X, grid Y, auto-adjust bool and loop
                    // bool.
                    TestExData[0] = (short)ReadEvent(2);//アニメーション指定データ
                    TestExData[1] = (short)ReadEvent(2);//Xポジション
                    TestExData[2] = (short)ReadEvent(2);//Yポジション
                    isex[0] = GetReadEventBool();       //ペアキャラが存在する場合は自動変調
                    isex[1] = GetReadEventBool();       //ループで再生するか否か
                    // Converts grid coordinates to a world position: X * 0.24 + 0.12, and the same
                    // for Y with the sign flipped. Example: (2, 3) gives (0.60, -0.84). The handle
                    // is kept only in TestExData[3] and played at once, so it cannot be reached
                    // later through a slot.
                    TestExData[3] = SingletonMonoBehaviour<EffectManager>.Instance.CreateEffectDataList( TestExData[0] , 
                        new Vector2( TestExData[1] * 0.24f + 0.12f , ( TestExData[2] * 0.24f + 0.12f ) * -1f ), isex[0] , 0 , 0 , false , isex[1] );
                    SingletonMonoBehaviour<EffectManager>.Instance.PlayWaitingAnimetion(TestExData[3]);
                    break;

                //◆エフェクトの指定位置生成
                case 6028:
                    TestExData[0] = (short)ReadEvent(2);//アニメーション指定データ
                    TestExData[1] = (short)ReadEvent(2);//Xポジション
                    TestExData[2] = (short)ReadEvent(2);//Yポジション
                    isex[0] = GetReadEventBool();       //ペアキャラが存在する場合は自動変調
                    isex[1] = GetReadEventBool();       //ループで再生するか否か
                    TestExData[4] = (short)ReadEvent(2);
                    // Places the effect as 6014 does, but the operand after the two bools picks an
                    // EventEffectIndex slot for the handle. The effect is not played here; 6034
                    // starts it later.
                    EventEffectIndex[TestExData[4]] = SingletonMonoBehaviour<EffectManager>.Instance.CreateEffectDataList( TestExData[0] , 
                        new Vector2( TestExData[1] * 0.24f + 0.12f , ( TestExData[2] * 0.24f + 0.12f ) * -1f ), isex[0] , 0 , 0 , false , isex[1] );
                    break;

                    
                //◆エフェクトのキャラ付属型生成
                case 6035:
                    TestExData[0] = (short)ReadEvent(2);//アニメーション指定データ
                    TestExData[1] = (short)ReadEvent(2);//座標の基礎にしたいキャラタグ
                    TestExData[2] = (short)ReadEvent(2);//座標の基礎にしたい向き指定
                    isex[0] = GetReadEventBool();       //ペアキャラが存在する場合は自動変調
                    isex[1] = GetReadEventBool();       //ループで再生するか否か
                    TestExData[4] = (short)ReadEvent(2);
                    // Places the effect at the position GetCharacterPosition returns for the given
                    // tag and direction, cast to Vector2, and stores it in a slot as 6028 does.
                    EventEffectIndex[TestExData[4]] = SingletonMonoBehaviour<EffectManager>.Instance.CreateEffectDataList( TestExData[0] , 
                        (Vector2)CharacterManager.Instance.GetCharacterPosition( TestExData[1] , TestExData[2] ) , isex[0] , 0 , 0 , false , isex[1] );
                    break;

                //◆エフェクトを再生させるイベント
                case 6034:
                    TestExData[0] = (short)ReadEvent(2);//エフェクト番号
                    // Plays the effect saved in the given slot.
                    SingletonMonoBehaviour<EffectManager>.Instance.PlayWaitingAnimetion(EventEffectIndex[TestExData[0]]);
                    break;

                //◆エフェクトを破棄する
                case 6029:
                    TestExData[0] = (short)ReadEvent(2);//エフェクト番号
                    // Requests destruction of the effect saved in the given slot.
                    SingletonMonoBehaviour<EffectManager>.Instance.RequestDestory(EventEffectIndex[TestExData[0]]);
                    break;


                //◆エフェクトの生存チェック　再生中のエフェクトが終わるまで待機する
                case 6030:
                    TestExData[0] = (short)ReadEvent(2);//エフェクト番号
    	            // Holds while the slot's effect reports IsEventWait: the code (2) plus the
    	            // slot operand (2) give the rewind of 4.
    	            if(SingletonMonoBehaviour<EffectManager>.Instance.ViewList[EventEffectIndex[TestExData[0]]].IsEventWait)readPosition[playingNumber] = readPosition[playingNumber] - 4;
                    break;


                //戦闘後のリザルト表示を一連の流れにする
                //戦闘結果の報酬データの獲得と処理
                case 6031:
                    // Experience and gold are 4-byte reads, followed by an item count and that
                    // many (id, amount) short pairs. Example: a count of 2 reads four shorts into
                    // two-element arrays.
                    TestExData[0] = ReadEvent(4);//獲得経験値
                    TestExData[1] = ReadEvent(4);//獲得G
                    TestExData[2] = (short)ReadEvent(2);//獲得アイテム数
                    int[] dataTempIDPrize = new int[TestExData[2]];
                    int[] dataTempNumPrize = new int[TestExData[2]];
                    for ( int i = 0; i < TestExData[2]; i++ )
                    {
                        dataTempIDPrize[i] = (short)ReadEvent(2);
                        dataTempNumPrize[i] = (short)ReadEvent(2);
                    }

                    ///初期化
                    exmoji[0] = "";
                    // Both reward strings are reset before GetResultItemEvent fills them by ref.
                    exmoji[1] = "";

                    //アイテムを決定する
                    SingletonMonoBehaviour<OriginalGameData>.Instance.GetResultItemEvent( TestExData[2] , dataTempIDPrize , dataTempNumPrize , ref exmoji[0] , ref exmoji[1] );

                    // Opens the result screen with the rewards and raises IsPlayerStopEvent.
                    // Command 6032 plays the screen out and lowers the flag.
                    SingletonMonoBehaviour<UIManager>.Instance.GetUI<ResultUIController>(UserUI.eUIKind.Canvas_Battle_Result).InitSetting( false , TestExData[0] , TestExData[1] , exmoji[0] , exmoji[1] , false);
                    IsPlayerStopEvent = true;
                    break;
                //経験値演出イベントの処理
                case 6032:
                    // 6032 has no operands, so each rewind of 2 re-reads the code. Each pass runs
                    // one stage: it waits while ProcExpUI returns false, then waits while
                    // ProcTapWait returns false. Once both pass, it ends the screen, hides the
                    // canvas and releases the player.
                    ResultUIController resultUIController = SingletonMonoBehaviour<UIManager>.Instance.GetUI<ResultUIController>(UserUI.eUIKind.Canvas_Battle_Result);

                    //経験値UIの処理中は待機
                    if ( !resultUIController.ProcExpUI() )readPosition[playingNumber] = readPosition[playingNumber] - 2;
                    //タップ待ち
                    else if ( !resultUIController.ProcTapWait() ) readPosition[playingNumber] = readPosition[playingNumber] - 2;
            
                    else{
                        resultUIController.EndSetting();
                        SingletonMonoBehaviour<UIManager>.Instance.SetUIActive( UserUI.eUIKind.Canvas_Battle_Result , false );
                        IsPlayerStopEvent = false;
                    }
                    break;
                //タイトルへ戻る
                case 6033:SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).SceneChangeTitle();break;
                

                //アイテム入れ替えイベント
                case 6036:SingletonMonoBehaviour<OriginalGameData>.Instance.ItemReplace( (short)ReadEvent(2) , (short)ReadEvent(2) );break;

                //◆イベント終了時にセーブチェックしないように変更する
                case 6037:SingletonMonoBehaviour<OriginalGameData>.Instance.AutoSaveEventSkipOn();break;
                // 6037 sets the skip through AutoSaveEventSkipOn; 6038 clears the
                // IsEventAutoSaveSkip property directly.
                case 6038:SingletonMonoBehaviour<OriginalGameData>.Instance.IsEventAutoSaveSkip = false;break;
                
                //手動オートセーブ
                case 6039:SingletonMonoBehaviour<OriginalGameData>.Instance.ProcAutoSave( 4 , 1 , 11 , true );break;


                //◆NewGamePlus移行時の初期値リセット
                case 6040:
                    OriginalGameData originalGameData = SingletonMonoBehaviour<OriginalGameData>.Instance;
                    if (originalGameData.NewGamePlus)
                    {
                    }
                    break;
                //◆ミニマップ切り替え
                case 6041:
                    // The field scene lookup is checked for null before SetMiniMap is called.
                    FieldScene fieldS = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field);
                    if(fieldS != null)
                    {
                        fieldS.SetMiniMap();
                    }
                    break;

                //タッチ可能にする
                case 6047:SingletonMonoBehaviour<UIManager>.Instance.GetUI<FadeController>(UserUI.eUIKind.Canvas_Fade).IsTouchEnable = true;break;

                //広告削除済みかどうかを確認する
                case 6048:
                    if ( !SingletonMonoBehaviour<OriginalGameData>.Instance.SysAdsDel )
                    {
                    }
                    break;

                case 6049:
                {
                    break;
                }

            }
            return true;
        }

        //データ代入
        public void GameDataSet( int _aTa , int _a , int _aNum , int _bType , int _b )
        {
            //代入したいデータとアドレスを指定する
            OriginalGameData originalGameData = SingletonMonoBehaviour<OriginalGameData>.Instance;
            // _a picks the game data kind, _aNum the item number and _b the value. Kinds without a
            // case are only logged.
            switch ( _a )
            {
                //アイテム個数セット
                case ( int )eGameData.Item:
                    originalGameData.SetItem( _aNum , _b );
                    break;
                //選択アイテムセット
                case ( int )eGameData.ItemSubSelect:
                    // Setting the selected item also refreshes the field scene's item button.
                    originalGameData.UserSelectItem = _b;
                    SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).SetItemButton();
                    break;
                //通貨
                case ( int )eGameData.GoldN:
                    originalGameData.UserGold = _b;
                    break;
                //パーティ
                case ( int )eGameData.PartyHp:
                    // Value kind 1 sets HP to _b. Kind 2 treats _b as a percentage of max HP,
                    // multiplying before the integer division. Example: max 250 and _b 40 give 250
                    // * 40 / 100 = 100. Any other kind changes nothing.
                    switch ( _bType )
                    {
                        //値指定
                        case ( int )1:
                            originalGameData.SetPartyHp( _b );
                            break;
                        case ( int )2://最大HPに対する割合
                            originalGameData.SetPartyHp( originalGameData.GetPartyMaxHP() * _b / 100 );
                            break;
                    }
                    break;
                //ヒーローポイント
                case ( int )eGameData.HeroPoint:
                    // Hero points are capped at 30; the value is not bounded from below.
                    originalGameData.HeroPoint = _b;
                    if ( originalGameData.HeroPoint > 30 )originalGameData.HeroPoint = 30;
                break;

                // Unlisted kinds, Exp among them, only write a debug log.
                default: Debug.Log( "未設定のデータです。" );break;
            }


        }

        //戻り値true:条件成立
        //戻り値false:条件不成立
        public bool GameDataCheck( int _aTa , int _a , int _aNum , int _bType , int _b , int _c )
        {
            OriginalGameData originalGameData = SingletonMonoBehaviour<OriginalGameData>.Instance;
            switch ( _a )
            {
                case ( int )eGameData.ItemSubSelect:
                case ( int )eGameData.Item:
                case ( int )eGameData.GoldN:
                case ( int )eGameData.HeroPoint:
                case ( int )eGameData.PartyHp:
                    bool isBattleEnemy = true;
                    // isBattleEnemy is false only when PartyHp is checked while the field scene
                    // lookup finds a scene. Every other listed kind, and PartyHp when that lookup
                    // returns null, passes true. The first IsCheckGameData argument is fixed at 0.
                    if ( _a == ( int )eGameData.PartyHp && SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>( UserScene.eSceneKind.Field ) != null ) isBattleEnemy = false;
                    return originalGameData.IsCheckGameData( ( int )0 , _aTa , _a , _aNum , _bType , _b , _c ,isBattleEnemy);
                // Unlisted kinds log and return false, so command 6001 does not jump.
                default: Debug.Log( "未設定のデータです。" );return false;
            }

        }

        //データ加算
        public void GameDataAdd( int _aTa , int _a , int _aNum , int _value )
        {
            //代入したいデータとアドレスを指定する
            OriginalGameData originalGameData = SingletonMonoBehaviour<OriginalGameData>.Instance;
            switch ( _a )
            {
                //アイテム個数
                case ( int )eGameData.Item:
                    originalGameData.AddItem( _aNum , _value );
                    break;
                //通貨
                case ( int )eGameData.GoldN:
                    originalGameData.UserGold += _value;
                    break;
                //パーティ
                case ( int )eGameData.PartyHp:
                    // HP is raised by reading GetPartyHP and writing the sum through SetPartyHp.
                    originalGameData.SetPartyHp( originalGameData.GetPartyHP() + _value ); 
                    break;
                //経験値データ
                case ( int )eGameData.Exp:
                    // An _aNum of -1 gives the experience to each of the four party slots,
                    // skipping slots that hold -1. Example: dataParty [3, -1, 5, -1] calls AddExp
                    // for 3 and 5.
                    if ( _aNum != ( int )-1 ) originalGameData.AddExp( _aNum , _value );
                    else
                    {
                        for ( int i = 0; i < 4; i++ )
                        {
                            if ( originalGameData.dataParty[i] == ( int )-1 ) continue;
                            originalGameData.AddExp( originalGameData.dataParty[i] , _value ); 
                        }
                    }
                    break;
                //ヒーローポイント
                case ( int )eGameData.HeroPoint:
                    originalGameData.HeroPoint += _value;
                    // Added hero points are capped at 30, as in GameDataSet.
                    if ( originalGameData.HeroPoint > 30 )originalGameData.HeroPoint = 30;
                break;
                
                default: Debug.Log( "未設定のデータです。" );break;
            }


        }

        //データ減算
        public void GameDataSub( int _aTa , int _a , int _aNum , int _value )
        {
            //代入したいデータとアドレスを指定する
            OriginalGameData originalGameData = SingletonMonoBehaviour<OriginalGameData>.Instance;
            switch ( _a )
            {
                //アイテム個数
                case ( int )eGameData.Item:
                    // Items are reduced by calling AddItem with the negated value.
                    originalGameData.AddItem( _aNum , -_value );
                    break;
                //通貨
                case ( int )eGameData.GoldN:
                    originalGameData.UserGold -= _value;
                    break;
                //パーティ
                case ( int )eGameData.PartyHp:
                    originalGameData.SetPartyHp( originalGameData.GetPartyHP() - _value );
                    break;

                //ヒーローポイント
                case ( int )eGameData.HeroPoint:
                    // Hero points are lowered with no floor and no cap here.
                    originalGameData.HeroPoint -= _value;
                break;

                default: Debug.Log( "未設定のデータです。" );break;
            }


        }



        //データ乗算
        public void GameDataMul( int _aTa , int _a , int _aNum , float _value )
        {
            //代入したいデータとアドレスを指定する
            OriginalGameData originalGameData = SingletonMonoBehaviour<OriginalGameData>.Instance;
            // Each product is cast to int, dropping the fraction. Example: 105 gold * 1.5 = 157.5
            // becomes 157.
            switch ( _a )
            {
                //アイテム個数
                case ( int )eGameData.Item:originalGameData.SetItem( _aNum , ( int )( originalGameData.GetItem( _aNum , false ) * _value ) ); break;
                //通貨
                case ( int )eGameData.GoldN:originalGameData.UserGold = ( int )( originalGameData.UserGold * _value ); break;
                //パーティ
                case ( int )eGameData.PartyHp:originalGameData.SetPartyHp( ( int )( originalGameData.GetPartyHP() * _value ) ); break;

                //ヒーローポイント
                case ( int )eGameData.HeroPoint:
                    // The product is capped at 30 after truncation.
                    originalGameData.HeroPoint = ( int )( originalGameData.HeroPoint * _value );
                    if ( originalGameData.HeroPoint > 30 )originalGameData.HeroPoint = 30;
                break;

                default: Debug.Log( "未設定のデータです。" );break;
            }


        }

        //データ除算
        public void GameDataDiv( int _aTa , int _a , int _aNum , float _value )
        {
            //代入したいデータとアドレスを指定する
            OriginalGameData originalGameData = SingletonMonoBehaviour<OriginalGameData>.Instance;
            // Uses float division, then truncates with the cast: 100 items / 3 gives 33.
            switch ( _a )
            {
                //アイテム個数
                case ( int )eGameData.Item:originalGameData.SetItem( _aNum , ( int )( originalGameData.GetItem( _aNum , false ) / _value ) ); break;
                //通貨
                case ( int )eGameData.GoldN:originalGameData.UserGold = ( int )( originalGameData.UserGold / _value ); break;
                //パーティ
                case ( int )eGameData.PartyHp:originalGameData.SetPartyHp( ( int )( originalGameData.GetPartyHP() / _value ) ); break;
                //ヒーローポイント
                case ( int )eGameData.HeroPoint:
                    // Divided hero points are not capped.
                    originalGameData.HeroPoint = ( int )( originalGameData.HeroPoint / _value );
                break;
                
                default: Debug.Log( "未設定のデータです。" );break;
            }


        }

        //データ削除
        public void GameDataDel( int _aTa , int _a , int _aNum )
        {
            OriginalGameData originalGameData = SingletonMonoBehaviour<OriginalGameData>.Instance;
            //代入したいデータとアドレスを指定する
            switch ( _a )
            {
                //アイテム個数
                case ( int )eGameData.Item:
                    // Deleting items sets the count to 0, and deleting the selection sets it to -1
                    // and refreshes the item button.
                    originalGameData.SetItem( _aNum , 0 );
                    break;
                //選択アイテム
                case ( int )eGameData.ItemSubSelect:
                    originalGameData.UserSelectItem = ( int )-1;
                    SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).SetItemButton();
                    break;
                //通貨
                case ( int )eGameData.GoldN:
                    originalGameData.UserGold = ( int )0;
                    break;
                //ヒーローポイント
                case ( int )eGameData.HeroPoint:
                    originalGameData.HeroPoint = ( int )0;
                    break;

                // PartyHp and Exp have no case here and only log.
                default: Debug.Log( "未設定のデータです。" );break;
            }


        }
        //独自の標準イベント　データ読み込み系
        public bool PlayEventDataList()
        {
            // Each code loads one data table. Several loaders receive this event, and the field
            // scene loaders need the field scene to be present.
            switch (PrevEventNumber)
            {
                //全技能情報
                case 7000:
                    SingletonMonoBehaviour<OriginalGameData>.Instance.LoadSkillData();
                    break;
                //	全技能演出情報
                case 7001:
                    SingletonMonoBehaviour<OriginalGameData>.Instance.LoadSkillEfData();
                    break;
                //	全アイテム情報
                case 7002:
                    SingletonMonoBehaviour<OriginalGameData>.Instance.LoadItemData();
                    break;
                //全技能習得情報
                case 7003:
                    SingletonMonoBehaviour<OriginalGameData>.Instance.LoadSkillFlagData();
                    break;
                //全武器情報
                case 7004:
                    SingletonMonoBehaviour<OriginalGameData>.Instance.LoadWeaponData();
                    break;
                //キャラ情報
                case 7005:
                    SingletonMonoBehaviour<OriginalGameData>.Instance.LoadCharaData();
                    break;
                //エフェクト情報
                case 7006:
                    SingletonMonoBehaviour<OriginalGameData>.instance.LoadEffectData();
                    break;
                //エネミー情報
                case 7007:
                    SingletonMonoBehaviour<OriginalGameData>.instance.LoadEnemyData();
                    break;
                //エンカウントデータ
                case 7008:
                    CharacterManager.Instance.CreateEncountData( this );
                    break;
                //エンカウントテーブルデータ
                case 7009:
                    CharacterManager.Instance.CreateEncountTable( this );
                    break;
                 //経験値情報
                case 7010:
                    SingletonMonoBehaviour<OriginalGameData>.Instance.LoadEXPData();
                    break;
                //	技セリフ情報
                case 7011:
                    SingletonMonoBehaviour<OriginalGameData>.Instance.LoadSkillExTalkData();
                    break;
                //マップデータ情報
                case 7012:
                    SingletonMonoBehaviour<OriginalGameData>.Instance.LoadMapData();
                    break;
                //フィールドのキャラデータ情報
                case 7013:
                    SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).LoadingCharaData( this );
                    break;
                //フィールドのイベントデータ情報
                case 7014:
                    SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).LoadingEventData( this );
                    break;
                //大章情報
                case 7015:
                    SingletonMonoBehaviour<OriginalGameData>.Instance.LoadChapterBigData();
                    break;
                //小章情報
                case 7016:
                    SingletonMonoBehaviour<OriginalGameData>.Instance.LoadChapterSmallData();
                    break;
                //成長情報
                case 7017:
                    SingletonMonoBehaviour<OriginalGameData>.Instance.LoadGrowData();
                    break;
                //フィールド宝箱情報
                case 7018:
                    SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).LoadTreasureData( this );
                    break;
                //フィールドアイテム情報
                case 7019:
                    SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).LoadFieldItemData( this );
                    break;
                //ゲートマップ移動情報
                case 7020:
                    SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>( UserScene.eSceneKind.Field ).LoadGateData( this );
                    break;

                //会話相手立ち絵情報
                case 7021:
                    SingletonMonoBehaviour<OriginalGameData>.Instance.LoadTalkCharaImageData();
                    break;

				//いまのところ未定義
				case 7022:break;

				case 7023:break;

            }
            return true;
        }


        //イベント中にコンシュームを出現させるための関数
        public void SetConsumeUI( bool _isEvent , int _actionKind , int _value , int _valueKind , Action _yes = null , Action _no = null )
        {
            // Forwards all arguments to ConsumeUI.Set; MainProc then reacts to the dialog's state
            // on each pass.
            ConsumeUI.Set( _isEvent , _actionKind , _value , _valueKind , _yes , _no );
        }


        ConsumeCheckUI ___consumeUI;
        /// <summary>
        /// Looks up the consume dialog under Canvas_HeroPoint on first use and reuses it
        /// afterwards. A null result is looked up again on the next access.
        /// </summary>
        public ConsumeCheckUI ConsumeUI
        {
            get
            {
                if ( ___consumeUI == null )
                {
                    ___consumeUI = SingletonMonoBehaviour<UIManager>.Instance.GetUI<ConsumeCheckUI>(UserUI.eUIKind.Canvas_HeroPoint);
                }
                return ___consumeUI;
            }
        }

        /// <summary>
        /// Only ENGLISH_MES_CONV_TYPE_1 changes the converter's behaviour; any other type value
        /// takes the full path.
        /// </summary>
        const int ENGLISH_MES_CONV_TYPE_0 = 0; 
        const int ENGLISH_MES_CONV_TYPE_1 = 1; 
        const int ENGLISH_MES_CONV_TYPE_2 = 2; 
        const int ENGLISH_MES_CONV_TYPE_3 = 3;
        /// <summary>
        /// Line width limit in GetTextWidth units. A line whose width reaches 578 wraps before the
        /// word that reached it.
        /// </summary>
        const int ENGLISH_LINE_WIDTH_LIMIT = 578;
        /// <summary>
        /// When a sentence ends with the line already past 478 units, the page layout breaks at
        /// that sentence.
        /// </summary>
        const int ENGLISH_SENTENCE_BREAK_WIDTH = 478;
        /// <summary>
        /// Reflows one English message into the game's tag markup. It first marks sentence ends as
        /// %M and joins some spaces to the next word with %s. It then walks the text one character
        /// at a time, measuring each word with GMessage.GetTextWidth and inserting %R wraps and %c
        /// page breaks. Two layouts are kept at once: popText continues on the current page, and
        /// popTextHalf restarts its width at each sentence and is used when a sentence overflows.
        /// Afterwards it cuts a page every three lines and tidies tags, including image tags split
        /// by a page break.
        /// </summary>
        private string EnglishLineFeedConverter_2( int _type , string _mes )
        {
            //英語用改行変換処理

            if(_mes.IndexOf("drive out the Serpent.%w%cWhen that happens") >= 0)
            {
                // Only a message containing that exact passage has its name placeholder replaced
                // by dataName[0]; other messages keep it.
                _mes = _mes.Replace("■しゅじんこう■", SingletonMonoBehaviour<OriginalGameData>.Instance.dataName[0]);
            }

            GMessage gMessage = SingletonMonoBehaviour<GMessage>.Instance;

            // Holds the current character, or a whole tag once the tag branch has extended it.
            FastString oneHankakuText = new FastString(16);//一文字分
            string SubstringTemp = string.Empty;
            //===============================================================================
            //処理用データの生成
            //===============================================================================
            FastString tickMessage = new FastString(256);//単語単位の一時格納
            // The Half buffers repeat the word layout, but their width restarts at each sentence
            // end. A sentence that overflows can then be placed after a page break with its wraps
            // already computed.
            FastString tickMessageHalf = new FastString(256);//単語単位の一時格納（ページ送り用）
            FastString popText = new FastString(2048);//段落単位の変換結果
            FastString popTextHalf = new FastString(2048);//段落単位の変換結果（ページ送り用）
            FastString resultText = new FastString(2048);//変換結果全文
            FastString currentTextBox = new FastString(2048);//走査対象の文字列

            //===============================================================================
            //計算事前処理
            //===============================================================================
            int charWidth;
            int currentWidthTemp = 0;
            int currentWidthHalf = 0;
            int tickWidth = 0;
            int tickWidthHalf = 0;
            // processedLine counts wraps and %r since its last reset, and pageLine counts lines
            // already on the page. prevPageLine keeps the pageLine value from before the latest
            // sentence.
            int processedLine = 0;
            int pageLine = 0;
            int prevWidth = 0;
            int prevPageLine = 0;
            // The width of a space is measured once and reused throughout.
            int spaceWidth = (int)gMessage.GetTextWidth(" ");
            //字下げ中かどうか
            bool isIndent = false;
            //文の区切りで改ページしたかどうか
            bool isSentenceBreak = false;

            oneHankakuText.Clear();
            tickMessage.Clear();
            tickMessageHalf.Clear();
            popText.Clear();
            popTextHalf.Clear();
            resultText.Clear();
            currentTextBox.Set( _mes ); //文字列を参照して走査します。

            //処理上の不具合除去
            currentTextBox.Replace( "%S%w%c　%F" , "%S%w%c%F" );
            // Drops the full-width space between these tag runs so it does not count as text.
            currentTextBox.Replace( "%w%c%S　" , "%w%c%S" );
            // Line breaks (%r) in the source become spaces so the text reflows. %L is turned into
            // %r only at the end of this block, so it survives as a hard break.
            currentTextBox.Replace( "%r" , " " );
            currentTextBox.Replace( " %w " , " %w" );
            // %s adds a space's width to the current word instead of ending it. A comma and the
            // next word, or "Mr."/"Ms." and the name, therefore never split across lines, and the
            // abbreviations are not taken as sentence ends.
            currentTextBox.Replace( ", " , ",%s" );
            currentTextBox.Replace( "Mr. " , "Mr.%s" );
            currentTextBox.Replace( "Ms. " , "Ms.%s" );
            // Sentence ends become %M. "... " is rewritten before ". ", so an ellipsis is handled
            // as one mark.
            currentTextBox.Replace( "... " , "...%M" );
            currentTextBox.Replace( ". " , ".%M" );
            currentTextBox.Replace( "! " , "!%M" );
            currentTextBox.Replace( "? " , "?%M" );
            // Punctuation directly before %w%c also gets an %M.
            currentTextBox.Replace( "...%w%c" , "...%M%w%c" );
            currentTextBox.Replace( ".%w%c" , ".%M%w%c" );
            currentTextBox.Replace( "!%w%c" , "!%M%w%c" );
            currentTextBox.Replace( "?%w%c" , "?%M%w%c" );
            //処理上の文末
            currentTextBox.Append( "%M" );
            currentTextBox.Replace( "%F%M" , "%F" );
            currentTextBox.Replace( "%w%M" , "%w" );
            currentTextBox.Replace( "  " , " " );
            currentTextBox.Replace( "%L" , "%r" );

            //-----------------------------------------------------
            //メインループ
            //-----------------------------------------------------
            for ( int x = 0 ; x < currentTextBox.Length() ; x ++ )
            {
                //■１文字取得
                oneHankakuText.Set( currentTextBox.Substring( x , 1 ) );
                //■区切り文字の処理
                if ( oneHankakuText.Equals( "%" ) || oneHankakuText.Equals( " " ) )
                {
                    // Saved so that a sentence break can undo this word's width.
                    prevWidth = currentWidthTemp;
                    // Looks one character ahead to identify the tag.
                    SubstringTemp = currentTextBox.Substring( x + 1 , 1 );

                    //%s：単語内の空白
                    if ( oneHankakuText.Equals( "%" ) && SubstringTemp.Equals( "s" ) )
                    {
                        // %s adds the width of a space to the current word, and both tag
                        // characters stay in the word.
                        x++;
                        charWidth = spaceWidth;
                        tickWidth += charWidth;
                        tickWidthHalf += charWidth;
                        tickMessage.Append( oneHankakuText );
                        tickMessage.Append( SubstringTemp );
                        tickMessageHalf.Append( oneHankakuText );
                        tickMessageHalf.Append( SubstringTemp );
                    }
                    //%j：幅のリセット
                    else if ( oneHankakuText.Equals( "%" ) && SubstringTemp.Equals( "j" ) )
                    {
                        // %j restarts both line widths without ending the word.
                        x++;
                        currentWidthTemp = 0;
                        currentWidthHalf = 0;
                        tickMessage.Append( oneHankakuText );
                        tickMessage.Append( SubstringTemp );
                        tickMessageHalf.Append( oneHankakuText );
                        tickMessageHalf.Append( SubstringTemp );
                    }
                    //文の区切りで改ページした直後の文末は空白として扱う
                    else if ( isSentenceBreak && oneHankakuText.Equals( "%" ) && SubstringTemp.Equals( "M" ) )
                    {
                        // While a sentence break is pending, a further %M acts as a space inside
                        // the current word.
                        x++;
                        charWidth = spaceWidth;
                        tickWidth += charWidth;
                        tickWidthHalf += charWidth;
                        tickMessage.Append( " " );
                        tickMessageHalf.Append( " " );
                    }
                    else
                    {
                        //空白の幅
                        if ( oneHankakuText.Equals( " " ) )
                        {
                            // A space adds its own width to the line ahead of the word it ends.
                            currentWidthTemp += spaceWidth;
                            currentWidthHalf += spaceWidth;
                        }
                        // A word's width joins the line only when the delimiter after it arrives.
                        currentWidthTemp += tickWidth;
                        currentWidthHalf += tickWidthHalf;

                        //行幅を超えたら改行する
                        if ( currentWidthTemp >= ENGLISH_LINE_WIDTH_LIMIT )
                        {
                            // Wrap example: a line at 540, a space of 10 and a word of 40 give 590
                            // ≥ 578. %R goes before the word, the new line starts at 40, and %h
                            // follows when indenting.
                            processedLine++;
                            popText.Append( "%R" );
                            currentWidthTemp = tickWidth;
                            if ( isIndent ) popText.Append( "%h" );
                            isSentenceBreak = false;
                        }
                        if ( currentWidthHalf >= ENGLISH_LINE_WIDTH_LIMIT )
                        {
                            // The Half layout wraps on its own width count.
                            popTextHalf.Append( "%R" );
                            currentWidthHalf = tickWidthHalf;
                            if ( isIndent ) popTextHalf.Append( "%h" );
                        }

                        //タグの処理
                        if ( oneHankakuText.Equals( "%" ) )
                        {
                            if ( SubstringTemp.Equals( "R" ) )
                            {
                                // A %R in the source becomes the internal %C, and both widths
                                // restart.
                                oneHankakuText.Append( "C" );
                                x++;
                                currentWidthTemp = 0;
                                currentWidthHalf = 0;
                                isSentenceBreak = false;
                                if ( isIndent ) oneHankakuText.Append( "%h" );
                            }
                            //字下げ開始
                            else if ( SubstringTemp.Equals( "h" ) )
                            {
                                // %h turns indenting on; %h is then repeated after every later
                                // wrap until a %c.
                                isIndent = true;
                                oneHankakuText.Append( SubstringTemp );
                                x++;
                            }
                            //文末
                            else if ( SubstringTemp.Equals( "M" ) )
                            {
                                // %M closes a sentence and decides whether the sentence still fits
                                // the page.
                                isSentenceBreak = false;
                                oneHankakuText.Clear();
                                x++;
                                prevPageLine = pageLine;
                                pageLine += processedLine;
                                //ページに収まらない場合は改ページする
                                if ( pageLine >= 2 && ( prevPageLine != 0 || processedLine > 2 ) && ( prevPageLine != 1 || processedLine > 1 ) )
                                {
                                    // Overflow: the sentence is taken from the Half layout and
                                    // written after %c, which is left out while resultText is
                                    // empty; the popText layout is discarded. The line width
                                    // continues from the Half layout, and pageLine becomes this
                                    // sentence's wrap count.
                                    popTextHalf.Append( tickMessageHalf );
                                    tickMessage.Clear();
                                    tickWidth = 0;
                                    tickMessageHalf.Clear();
                                    tickWidthHalf = 0;
                                    if ( !resultText.Equals( string.Empty ) ) resultText.Append( "%c" );
                                    resultText.Append( popTextHalf );
                                    currentWidthTemp = currentWidthHalf;
                                    currentWidthHalf = 0;
                                    pageLine = processedLine;
                                    processedLine = 0;
                                    if ( isIndent ) oneHankakuText.Append( "%h" );
                                }
                                else
                                {
                                    //行末近くで文が終わった場合は文の区切りで改ページする
                                    if ( ( tickMessage.IndexOf( "." ) >= 0 || tickMessage.IndexOf( "," ) >= 0 || tickMessage.IndexOf( "!" ) >= 0 || tickMessage.IndexOf( "?" ) >= 0 )
                                        && currentWidthTemp > ENGLISH_SENTENCE_BREAK_WIDTH )
                                    {
                                        // Sentence break example: a line at 440 plus a 50-unit
                                        // word ending in "." gives 490 > 478. The width goes back
                                        // to prevWidth, the word keeps a trailing space and is
                                        // carried into the next sentence. The Half layout, when it
                                        // already holds text, gets the word and %w%c, then its
                                        // width and word restart.
                                        isSentenceBreak = true;
                                        currentWidthTemp = prevWidth;
                                        charWidth = spaceWidth;
                                        tickMessage.Append( " " );
                                        tickWidth += charWidth;
                                        if ( !popTextHalf.Equals( string.Empty ) )
                                        {
                                            popTextHalf.Append( tickMessageHalf );
                                            popTextHalf.Append( "%w%c" );
                                        }
                                        currentWidthHalf = 0;
                                        tickMessageHalf.Clear();
                                        tickWidthHalf = 0;
                                        // Skips writing to resultText; the carried word and both
                                        // layouts stay pending.
                                        continue;
                                    }
                                    // The sentence fits, so it is written to resultText followed
                                    // by a single space.
                                    popText.Append( tickMessage );
                                    tickMessage.Clear();
                                    tickWidth = 0;
                                    tickMessageHalf.Clear();
                                    tickWidthHalf = 0;
                                    resultText.Append( popText );
                                    currentWidthHalf = 0;
                                    oneHankakuText.Set( " " );
                                }
                                // At this point oneHankakuText is empty, a space, or %h after an
                                // overflow while indenting.
                                resultText.Append( oneHankakuText );
                                oneHankakuText.Clear();
                                popText.Clear();
                                popTextHalf.Clear();
                            }
                            //挿絵タグ
                            else if ( SubstringTemp.Equals( "i" ) )
                            {
                                // %ie is taken as a two-letter tag. %is runs until a ":" followed
                                // by "f", so the whole image start tag becomes one token with no
                                // width.
                                oneHankakuText.Append( SubstringTemp );
                                x++;
                                SubstringTemp = currentTextBox.Substring( x + 1 , 1 );
                                if ( SubstringTemp.Equals( "e" ) )
                                {
                                    oneHankakuText.Append( SubstringTemp );
                                    x++;
                                }
                                else if ( SubstringTemp.Equals( "s" ) )
                                {
                                    oneHankakuText.Append( SubstringTemp );
                                    // Scans forward one character at a time; a ":" followed by
                                    // anything but "f" does not end the scan.
                                    while ( true )
                                    {
                                        x++;
                                        SubstringTemp = currentTextBox.Substring( x + 1 , 1 );
                                        oneHankakuText.Append( SubstringTemp );
                                        if ( SubstringTemp.Equals( ":" ) )
                                        {
                                            x++;
                                            SubstringTemp = currentTextBox.Substring( x + 1 , 1 );
                                            oneHankakuText.Append( SubstringTemp );
                                            if ( SubstringTemp.Equals( "f" ) )
                                            {
                                                x++;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            //その他のタグ
                            else
                            {
                                oneHankakuText.Append( SubstringTemp );
                                x++;
                                // %r counts a line and restarts the widths. %c starts a new page,
                                // clearing the indent and the line counters.
                                if ( SubstringTemp.Equals( "r" ) )
                                {
                                    currentWidthTemp = 0;
                                    currentWidthHalf = 0;
                                    processedLine++;
                                    isSentenceBreak = false;
                                }
                                else if ( SubstringTemp.Equals( "c" ) )
                                {
                                    currentWidthTemp = 0;
                                    currentWidthHalf = 0;
                                    isIndent = false;
                                    pageLine = 0;
                                    processedLine = 0;
                                    isSentenceBreak = false;
                                }
                            }
                        }

                        // Flushes the finished word, then the delimiter or tag, to both layouts.
                        popText.Append( tickMessage );
                        popText.Append( oneHankakuText );
                        popTextHalf.Append( tickMessageHalf );
                        popTextHalf.Append( oneHankakuText );
                        tickMessage.Clear();
                        tickWidth = 0;
                        tickMessageHalf.Clear();
                        tickWidthHalf = 0;
                    }
                }
                //通常の文字は単語として一時保存
                else
                {
                    // Ordinary characters are measured one by one and joined to the current word
                    // in both layouts.
                    charWidth = (int)gMessage.GetTextWidth( oneHankakuText.ToString() );
                    tickMessage.Append( oneHankakuText );
                    tickWidth += charWidth;
                    tickMessageHalf.Append( oneHankakuText );
                    tickWidthHalf += charWidth;
                }
            }

            //最後に残った分を格納する
            currentWidthTemp += tickWidth;
            // Handles the word left over after the loop: when it would pass the limit and
            // something is already laid out, a %r wrap goes before it.
            if ( !tickMessage.Equals( " " ) && currentWidthTemp >= ENGLISH_LINE_WIDTH_LIMIT && !popText.Equals( string.Empty ) )
            {
                popText.Append( "%r" );
                processedLine++;
            }
            if ( !tickMessage.Equals( string.Empty ) ) popText.Append( tickMessage );
            if ( !tickMessageHalf.Equals( string.Empty ) ) popTextHalf.Append( tickMessageHalf );

            prevPageLine = pageLine;
            pageLine += processedLine;
            // Uses the same page test as %M to choose how the last part is written: after %c from
            // the Half layout, or after a space from the normal layout.
            if ( pageLine >= 2 && ( prevPageLine != 0 || processedLine > 2 ) && ( prevPageLine != 1 || processedLine > 1 ) )
            {
                if ( !resultText.Equals( string.Empty ) ) resultText.Append( "%c" );
                if ( !popTextHalf.Equals( string.Empty ) ) resultText.Append( popTextHalf );
            }
            else if ( !popText.Equals( string.Empty ) )
            {
                if ( !resultText.Equals( string.Empty ) ) resultText.Append( " " );
                resultText.Append( popText );
            }

            currentTextBox.Set( resultText );
            // A wrap right after ., ! or ? becomes a page break %w%c, so pages turn at sentence
            // ends. All remaining %R wraps become %r.
            currentTextBox.Replace( ". %R" , ".%w%c" );
            currentTextBox.Replace( ".%R" , ".%w%c" );
            currentTextBox.Replace( "! %R" , "!%w%c" );
            currentTextBox.Replace( "!%R" , "!%w%c" );
            currentTextBox.Replace( "? %R" , "?%w%c" );
            currentTextBox.Replace( "?%R" , "?%w%c" );
            currentTextBox.Replace( "%R" , "%r" );

            // Type 1 turns page breaks into line breaks, ends with %r, and returns without the
            // page split or the tidy-up.
            if ( _type == ENGLISH_MES_CONV_TYPE_1 ) 
            {
                currentTextBox.Replace( "%C" , "%r" );
                currentTextBox.Append( "%r" );
                return currentTextBox.ToString();
            }

            // End marker that gives the last page a break to find.
            currentTextBox.Append( "%C" );

            //3行ごとに改ページを挿入する
            int startPos = 0;
            int searchPos = 0;
            int nearestPos = 0;
            int rPos = 0;
            int cPos = 0;
            int upperCPos = -1;
            int lowerCPos = -1;
            int checkCount = 0;
            string headText = string.Empty;
            string middleText = string.Empty;
            string tailText = string.Empty;

            // Any exception inside the split ends it and keeps the text as built so far.
            try
            {
                // Counts %r and %C breaks from startPos, and puts a %C before each third break so
                // a page holds three lines. Example: "a%rb%rc%rd%C" becomes "a%rb%rc%C%rd%C".
                for ( int x = 0; x < currentTextBox.Length(); x++ )
                {
                    if ( searchPos >= currentTextBox.Length() ) break;
                    rPos = currentTextBox.IndexOf( "%r" , searchPos );
                    cPos = currentTextBox.IndexOf( "%C" , searchPos );
                    if ( rPos > currentTextBox.Length() ) rPos = -1;
                    if ( cPos > currentTextBox.Length() ) cPos = -1;
                    if ( rPos < 0 )
                    {
                        if ( cPos >= 0 ) nearestPos = cPos;
                    }
                    else if ( cPos < 0 ) nearestPos = rPos;
                    else nearestPos = Mathf.Min( rPos , cPos );

                    checkCount++;
                    if ( checkCount >= 3 )
                    {
                        checkCount = 0;
                        upperCPos = currentTextBox.IndexOf( "%C" , startPos );
                        lowerCPos = currentTextBox.IndexOf( "%c" , startPos );
                        if ( upperCPos > currentTextBox.Length() ) upperCPos = -1;
                        if ( lowerCPos > currentTextBox.Length() ) lowerCPos = -1;
                        //すでに改ページがある場合はそこから数え直す
                        if ( upperCPos >= 0 && upperCPos < nearestPos && nearestPos == rPos )
                        {
                            startPos = upperCPos + 2;
                            searchPos = startPos;
                            continue;
                        }
                        if ( lowerCPos >= 0 && lowerCPos < nearestPos && nearestPos == rPos )
                        {
                            startPos = lowerCPos + 2;
                            searchPos = startPos;
                            continue;
                        }
                        //改ページを挿入
                        headText = currentTextBox.Substring( 0 , startPos );
                        middleText = currentTextBox.Substring( startPos , nearestPos - startPos );
                        tailText = currentTextBox.Substring( nearestPos , currentTextBox.Length() - nearestPos );
                        currentTextBox.Set( headText );
                        currentTextBox.Append( middleText );
                        currentTextBox.Append( "%C" );
                        currentTextBox.Append( tailText );
                        // startPos lands on the original break, which remains after the new %C;
                        // the "%c%r" rule below removes it.
                        startPos = nearestPos + 2;
                        searchPos = startPos;
                        if ( rPos < 0 && cPos < 0 ) break;
                    }
                    else
                    {
                        searchPos = nearestPos + 2;
                    }
                }
            }
            catch
            {
            }

            //タグの後始末
            currentTextBox.Replace( ".%s" , ". " );
            // Each %s turns back into a space, leaving one space after the punctuation.
            currentTextBox.Replace( ",%s" , ", " );
            currentTextBox.Replace( "!%s" , "! " );
            currentTextBox.Replace( "?%s" , "? " );
            currentTextBox.Replace( "...%s" , "... " );
            currentTextBox.Replace( "%s" , " " );
            currentTextBox.Replace( "%j" , " " );
            currentTextBox.Replace( ".  " , ". " );
            currentTextBox.Replace( ",  " , ", " );
            currentTextBox.Replace( "!  " , "! " );
            currentTextBox.Replace( "?  " , "? " );
            currentTextBox.Replace( "...  " , "... " );
            // Collapses "%%" to a single "%".
            currentTextBox.Replace( "%%" , "%" );
            currentTextBox.Replace( "%F%C" , "%F" );
            currentTextBox.Replace( "%FC" , "%F" );
            // Both page break forms become %w%c; the rules that follow collapse the repeats this
            // creates.
            currentTextBox.Replace( "%c" , "%w%c" );
            currentTextBox.Replace( "%C" , "%w%c" );
            currentTextBox.Replace( "%w%c%w%c" , "%w%c" );
            currentTextBox.Replace( "%w%w%c" , "%w%c" );
            currentTextBox.Replace( "%w%F%w%c" , "%w%F" );
            currentTextBox.Replace( "%w%c%w%F" , "%w%F" );
            currentTextBox.Replace( "%w%c%F" , "%w%F" );
            currentTextBox.Replace( "%w%w" , "%w" );
            currentTextBox.Replace( "%w%c%w%c" , "%w%c" );
            currentTextBox.Replace( "%w%r%w%c" , "%w%c" );
            currentTextBox.Replace( "%w%w" , "%w" );
            currentTextBox.Replace( "%w%c%w" , "%w%c" );
            // Drops spaces after line and page breaks, and a line break that comes straight after
            // a page break.
            currentTextBox.Replace( "%r " , "%r" );
            currentTextBox.Replace( "%c " , "%c" );
            currentTextBox.Replace( "%c%r" , "%c" );

            //末尾の不要なタグを削除
            int lenTemp = currentTextBox.Length();
            if ( lenTemp > 2 )
            {
                // Removes a trailing %c and then a trailing %w, only when the text is longer than
                // two characters.
                if ( currentTextBox.EndsWith( "%c" ) ) currentTextBox.Set( currentTextBox.Substring( 0 , currentTextBox.Length() - 2 ) );
                if ( currentTextBox.EndsWith( "%w" ) ) currentTextBox.Set( currentTextBox.Substring( 0 , currentTextBox.Length() - 2 ) );
            }
            lenTemp = currentTextBox.Length();
            // Puts %w before a final %F: "text%F" becomes "text%F%w%F", then "text%w%F".
            if ( lenTemp > 4 && currentTextBox.EndsWith( "%F" ) && !currentTextBox.EndsWith( "%w%F" ) )
            {
                currentTextBox.Append( "%w%F" );
                currentTextBox.Replace( "%F%w%F" , "%w%F" );
            }
            // Removes %N together with the %w that follows it, including the variants with %c, a
            // space or %h.
            currentTextBox.Replace( "%N%w%c" , string.Empty );
            currentTextBox.Replace( "%N%w" , string.Empty );
            currentTextBox.Replace( "%N %w" , string.Empty );
            currentTextBox.Replace( "%N%h%w" , string.Empty );

            //挿絵タグの調整
            currentTextBox.Replace( "%cisc:" , "%c%isc:" );
            // When a page break (%c or %F) falls between %is and %ie, the start tag is copied
            // after the break. An %ie is also placed at the first % after the last space, ellipsis
            // or punctuation before the break.
            int imgStart = currentTextBox.IndexOf( "%is" );
            int colorPos = -1;
            int fontPos = -1;
            int imgEnd;
            int insertPos = 0;
            while ( imgStart != -1 )
            {
                colorPos = currentTextBox.IndexOf( "%c" , imgStart );
                fontPos = currentTextBox.IndexOf( "%F" , imgStart );
                imgEnd = currentTextBox.IndexOf( "%ie" , imgStart );
                if ( colorPos == -1 && fontPos == -1 ) break;
                if ( imgEnd == -1 ) break;

                //挿絵の終了前に改ページがある場合は、次のページにも挿絵タグを入れる
                if ( colorPos < imgEnd || fontPos < imgEnd )
                {
                    // Copies the start tag, character by character, up to its first "f".
                    tickMessage.Clear();
                    int k = 0;
                    while ( true )
                    {
                        SubstringTemp = currentTextBox.Substring( imgStart + k , 1 );
                        tickMessage.Append( SubstringTemp );
                        if ( SubstringTemp.Equals( "f" ) ) break;
                        k++;
                    }

                    // Chooses the break. If only one kind is found it is used; if both lie within
                    // 2 characters, as in %c%F, the later one is used; otherwise the earlier.
                    if ( colorPos == -1 )
                    {
                        insertPos = fontPos;
                    }
                    else if ( fontPos == -1 )
                    {
                        insertPos = colorPos;
                    }
                    else if ( Mathf.Abs( colorPos - fontPos ) <= 2 )
                    {
                        insertPos = Mathf.Max( colorPos , fontPos );
                    }
                    else
                    {
                        insertPos = Mathf.Min( colorPos , fontPos );
                    }

                    // Inserts the copied start tag right after the chosen break tag.
                    headText = currentTextBox.Substring( 0 , insertPos + 2 );
                    tailText = currentTextBox.Substring( insertPos + 2 , currentTextBox.Length() - ( insertPos + 2 ) );
                    currentTextBox.Set( headText );
                    currentTextBox.Append( tickMessage );
                    currentTextBox.Append( tailText );

                    //直前の区切りの後ろに挿絵終了タグを入れる
                    int spacePos = currentTextBox.LastIndexOf( " " , insertPos );
                    int ellipsisPos = currentTextBox.LastIndexOf( "..." , insertPos );
                    int periodPos = currentTextBox.LastIndexOf( "." , insertPos );
                    int exclamationPos = currentTextBox.LastIndexOf( "!" , insertPos );
                    int questionPos = currentTextBox.LastIndexOf( "?" , insertPos );
                    insertPos = Mathf.Max( new int[] { spacePos , ellipsisPos , periodPos , exclamationPos , questionPos } );
                    if ( insertPos != -1 )
                    {
                        insertPos = currentTextBox.IndexOf( "%" , insertPos );
                        if ( insertPos != -1 )
                        {
                            headText = currentTextBox.Substring( 0 , insertPos );
                            tailText = currentTextBox.Substring( insertPos , currentTextBox.Length() - insertPos );
                            currentTextBox.Set( headText );
                            currentTextBox.Append( "%ie" );
                            currentTextBox.Append( tailText );
                        }
                    }
                    // Finds the copied start tag, then moves past it to the next image tag.
                    imgStart = currentTextBox.IndexOf( "%is" , insertPos );
                    imgStart = currentTextBox.IndexOf( "%is" , imgStart + 1 );
                }
                else
                {
                    imgStart = currentTextBox.IndexOf( "%is" , imgStart + 1 );
                }
            }
            // Returns the reflowed text with its line, page and image tags.
            return currentTextBox.ToString();
        }

    }
}
