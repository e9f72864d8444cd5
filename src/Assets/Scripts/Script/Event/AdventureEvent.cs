/*
 * Runs byte-coded event scripts in up to 16 slots. Each slot has a buffer loaded from a resource
 * pack, a label table, a read position, a call stack and a wait state. MainProc closes system
 * messages, telops and talk on input or timeout, clears finished waits, and reports whether
 * anything is holding the scene. PlayAll steps every slot of a scene, decoding 2-byte command
 * numbers until a command sets a wait, returns false, finishes, or leaves the read position
 * unchanged. The shared playingNumber decides which slot ReadEvent, SetWait and the jump helpers
 * act on, so those helpers only make sense while a slot is being played.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UserLibraryEvent;

namespace UserLibrary
{
    //-----------------------------------------------
    //　イベントスクリプトの実行
    //　イベントはリソースパック（HpLib_GSystem.LoadResourceData_2）の名前付きデータ１つ。
    //　先頭にラベル表（ラベル数1byte＋各ラベルの位置2byte）、続いてコマンド（番号2byte＋オペランド）が並ぶ。
    //　標準コマンド（HpLib_EventHeader）はここで処理し、それ以外の番号は GameOriEvent に渡す。
    //-----------------------------------------------
    public abstract class AdventureEvent<T> : SingletonMonoBehaviour<T> where T : AdventureEvent<T>
    {
        /// <summary>
        /// Sizes every per-slot array below, so valid slot indexes run from 0 to 15.
        /// </summary>
        const int EVENTER_MAX = 16;             //同時に登録できるイベント数
        const int CALL_BLOCK_MAX = 8;           //サブブロックの入れ子の深さ
        const int EVENT_RES_START = 10;         //イベントパックに使うリソース番号（0は画像の読み込みが使う）
        /// <summary>
        /// Pack resource numbers are handed out in turn from 10 to 29, and after 29 the next load
        /// wraps back to 10.
        /// </summary>
        const int EVENT_RES_END = 30;
        /// <summary>
        /// Length of each of the four scratch arrays that derived-class commands may use.
        /// </summary>
        const int EX_DATA_LENGTH = 64;

        //待機の種類
        const int WAIT_NONE = 0;
        const int WAIT_INPUT = 1;
        const int WAIT_TIME = 2;
        const int WAIT_TALK = 3;
        const int WAIT_FADE = 4;
        const int WAIT_SYS_MES = 5;
        const int WAIT_TELOP = 6;
        /// <summary>
        /// WAIT_EVENT is the one wait kind that MainProc does not count as holding the scene.
        /// </summary>
        const int WAIT_EVENT = 7;
        const int WAIT_SELECT = 8;

        //ms_EV_JUMP の種類
        const int JUMP_TYPE_JUMP = 0;
        const int JUMP_TYPE_CALL = 1;

        //レジスタとフラグ
        public int[] t = new int[HpLib_EventHeader.T_LENGTH];
        /// <summary>
        /// Flag bits, 32 per int: flag n is bit n &amp; 31 of ef[n &gt;&gt; 5].
        /// </summary>
        public int[] ef = new int[HpLib_EventHeader.EF_LENGTH];

        //実行中のイベントと読み込み位置
        public int[] readPosition = new int[EVENTER_MAX];
        /// <summary>
        /// Slot that the read and wait helpers work on. PlayAll sets it for each slot and restores
        /// the previous value afterwards.
        /// </summary>
        public int playingNumber;
        /// <summary>
        /// Command number most recently read by Play, including numbers passed on to GameOriEvent.
        /// </summary>
        public int PrevEventNumber { get; private set; }

        //独自イベント用の作業領域
        protected int[] TestExData = new int[EX_DATA_LENGTH];
        protected bool[] isex = new bool[EX_DATA_LENGTH];
        protected float[] exdataf = new float[EX_DATA_LENGTH];
        protected string[] exmoji = new string[EX_DATA_LENGTH];

        /// <summary>
        /// A null buffer marks a free slot. DeleteEventer frees a slot by nulling it, and every
        /// slot loop skips null entries.
        /// </summary>
        private byte[][] eventerBuffer = new byte[EVENTER_MAX][];
        /// <summary>
        /// Per-slot table that maps a label index to an absolute byte offset in that slot's buffer.
        /// </summary>
        private int[][] eventerLabel = new int[EVENTER_MAX][];
        private string[] eventerBinName = new string[EVENTER_MAX];
        private string[] eventerName = new string[EVENTER_MAX];
        private UserScene.eSceneKind[] eventerScene = new UserScene.eSceneKind[EVENTER_MAX];
        /// <summary>
        /// Set while a slot's Play is running, so a nested PlayAll skips that slot instead of
        /// re-entering it.
        /// </summary>
        private bool[] isEventerRun = new bool[EVENTER_MAX];
        private int[] eventerWait = new int[EVENTER_MAX];
        /// <summary>
        /// Frame the wait started. Input waits ignore a tap from that same frame, so the tap that
        /// reached the command cannot end it at once.
        /// </summary>
        private int[] eventerWaitFrame = new int[EVENTER_MAX];
        /// <summary>
        /// Absolute Time.time deadline for WAIT_TIME.
        /// </summary>
        private float[] eventerWaitTime = new float[EVENTER_MAX];
        /// <summary>
        /// Child slot index whose freeing ends WAIT_EVENT.
        /// </summary>
        private int[] eventerWaitChild = new int[EVENTER_MAX];
        /// <summary>
        /// Return offsets pushed by CALL_BLOCK, at most CALL_BLOCK_MAX deep; callBlockDepth is the
        /// current stack height.
        /// </summary>
        private int[][] callBlock = new int[EVENTER_MAX][];
        private int[] callBlockDepth = new int[EVENTER_MAX];
        /// <summary>
        /// Per-slot select table: option index to label index, filled by EV_SELECT and read when
        /// WAIT_SELECT ends.
        /// </summary>
        private int[][] selectLabel = new int[EVENTER_MAX][];      //選択肢ごとのジャンプ先ラベル

        //読み込み済みのイベントパック名（リソース番号ごと）
        private string[] resPackName = new string[EVENT_RES_END];
        /// <summary>
        /// Resource number the next uncached pack will be loaded into.
        /// </summary>
        private int resPackNext = EVENT_RES_START;

        //会話
        private bool isTalk;
        /// <summary>
        /// Frame the talk opened; page input from that frame is ignored.
        /// </summary>
        private int talkFrame;

        //システムメッセージ
        public bool IsSysMes { get; private set; }
        private int sysMesFrame;
        /// <summary>
        /// Time.time at which the message closes by itself; 0 means it closes only on a tap.
        /// </summary>
        private float sysMesCloseTime;
        /// <summary>
        /// The SYS_MES commands use these values until EV_SYS_MES_SET_OPTION replaces them; a sound
        /// value of -1 plays no sound.
        /// </summary>
        private float sysMesFadeTime = 0.3f;
        private int sysMesCloseSecond = 0;
        private int sysMesSe = -1;

        //テロップ
        public bool IsTelop { get; private set; }
        private int telopFrame;
        private float telopCloseTime;
        /// <summary>
        /// Telop layout and colour used by SetTelop; EV_TELOP_SET_OPTION overwrites all of them.
        /// </summary>
        private int telopX = 0, telopY = 40, telopW = 100, telopH = 60, telopA = 70;
        private Color telopColor = Color.black;
        /// <summary>
        /// Seconds before a telop closes by itself; 0 means it closes only on a tap.
        /// </summary>
        private int telopCloseSecond = 0;

        //画面フラッシュ
        private bool isFlash;
        /// <summary>
        /// Whether FlashProc deactivates Canvas_Flash when the colour change finishes.
        /// </summary>
        private bool isFlashOff;
        private Image flashImage;
        private Color flashStart, flashEnd;
        /// <summary>
        /// flashTime is the duration in seconds; flashStartTime is the Time.time when FlashSet ran.
        /// </summary>
        private float flashTime, flashStartTime;

        //入力キー無効化中
        public bool IsInputDisable { get; set; }

        /// <summary>
        /// Registers this instance with the singleton base through CheckInstance.
        /// </summary>
        protected new void Awake()
        {
            CheckInstance();
        }

        //-----------------------------------------------
        //　派生先で定義する処理
        //-----------------------------------------------
        //標準以外のコマンド　false を返すとそのフレームの実行を止める
        public abstract bool GameOriEvent(int _nowEvent);
        //会話の表示
        public abstract void EntryMessage(string _title, string _mes);
        //会話中の表示の切り替え
        public abstract void OnTalkUI(bool _isMesWin);
        /// <summary>
        /// MainProc calls this once the talk message reports it is no longer active.
        /// </summary>
        public abstract void OffTalkUI();

        //-----------------------------------------------
        //　毎フレームの処理（シーンの UpdateBefore から）
        //　会話・待機・フェードでイベントがシーンを止めている間は false
        //-----------------------------------------------
        public virtual bool MainProc()
        {
            // Input is sampled once per frame and consumed by the first open overlay, so one tap
            // cannot close a message and also end an input wait.
            bool isInput = IsInputNext();
            bool isHold = false;

            //システムメッセージ：タップか指定時間で閉じる
            if (IsSysMes)
            {
                // The frame check ignores the tap from the frame the message opened. A positive
                // close time closes it without input once Time.time reaches it.
                if ((isInput && sysMesFrame < Time.frameCount) || (sysMesCloseTime > 0f && sysMesCloseTime <= Time.time))
                {
                    SingletonMonoBehaviour<UIManager>.Instance.OffSystemmessage();
                    IsSysMes = false;
                }
                // Input is consumed even when the message stays open, so nothing later in this
                // frame sees it.
                isInput = false;
                isHold = true;
            }
            //テロップ：タップか指定時間で閉じる
            if (IsTelop)
            {
                if ((isInput && telopFrame < Time.frameCount) || (telopCloseTime > 0f && telopCloseTime <= Time.time))
                {
                    SingletonMonoBehaviour<UIManager>.Instance.OffTelop();
                    IsTelop = false;
                }
                isInput = false;
                isHold = true;
            }
            //会話：タップでページ送りし、最後のページで閉じる
            if (isTalk)
            {
                // Page advance is requested only for a tap after the talk's opening frame.
                TalkMessage.MessageProc(isInput && talkFrame < Time.frameCount);
                // An inactive message means the last page was passed, so the talk UI is closed and
                // WAIT_TALK can end.
                if (!TalkMessage.IsActive)
                {
                    isTalk = false;
                    OffTalkUI();
                }
                isInput = false;
                isHold = true;
            }
            //待機中のイベント（別イベントの終了待ちはシーンを止めない）
            for (int i = 0; i < EVENTER_MAX; i++)
            {
                if (eventerBuffer[i] == null || eventerWait[i] == WAIT_NONE) continue;
                // Waits that end here are cleared, so the slot continues on its next Play. The
                // input passed is what is left after the overlays, so an input wait cannot end on
                // the tap that closed a message.
                if (IsWaitEnd(i, isInput))
                {
                    eventerWait[i] = WAIT_NONE;
                    continue;
                }
                if (eventerWait[i] != WAIT_EVENT) isHold = true;
            }
            // True means no overlay or blocking wait is holding the scene this frame.
            return !isHold;
        }

        //タップかAキー
        private bool IsInputNext()
        {
            // The third argument of GetInputKey is passed as false.
            return SingletonMonoBehaviour<TouchManager>.Instance.GetTouch(TouchManager.eTouchState.Clicked)
                || SingletonMonoBehaviour<HardKeyManager>.Instance.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down, false);
        }

        //-----------------------------------------------
        //　イベントの登録と実行
        //-----------------------------------------------
        public void SetEventer(string _binName, string _evName, UserScene.eSceneKind _sceneKind)
        {
            // Wraps EntryEventer and drops the slot index; a failure is only logged.
            EntryEventer(_binName, _evName, _sceneKind);
        }

        /// <summary>
        /// The label table, call stack and read position are left as they are; SetEventerBuffer
        /// resets them when the slot is reused.
        /// </summary>
        public void DeleteEventer(int _index)
        {
            eventerBuffer[_index] = null;
            eventerBinName[_index] = null;
            eventerName[_index] = null;
            eventerWait[_index] = WAIT_NONE;
        }

        public void DeleteAllEventer()
        {
            for (int i = 0; i < EVENTER_MAX; i++) DeleteEventer(i);
        }

        /// <summary>
        /// Frees only the live slots registered for the given scene.
        /// </summary>
        public void DeleteAllEventer(UserScene.eSceneKind _sceneKind)
        {
            for (int i = 0; i < EVENTER_MAX; i++)
            {
                if (eventerBuffer[i] != null && eventerScene[i] == _sceneKind) DeleteEventer(i);
            }
        }

        /// <summary>
        /// True when any live slot has the same pack name and event name.
        /// </summary>
        public bool IsPlayingEventer(string _binName, string _evName)
        {
            for (int i = 0; i < EVENTER_MAX; i++)
            {
                if (eventerBuffer[i] != null && eventerBinName[i] == _binName && eventerName[i] == _evName) return true;
            }
            return false;
        }

        //シーンのイベントを進める　戻り値は実行中のイベント数
        public int PlayAll(UserScene.eSceneKind _sceneKind)
        {
            // Saved so that a nested PlayAll leaves playingNumber on the caller's slot when it
            // returns.
            int prevNumber = playingNumber;
            int count = 0;
            for (int i = 0; i < EVENTER_MAX; i++)
            {
                if (eventerBuffer[i] == null || eventerScene[i] != _sceneKind) continue;
                //実行中のイベントの中から呼ばれた場合、そのイベントは進めない
                if (!isEventerRun[i])
                {
                    playingNumber = i;
                    isEventerRun[i] = true;
                    try
                    {
                        // Play reads and writes only the slot in playingNumber.
                        Play();
                    }
                    finally
                    {
                        // Clearing the guard in finally means an exception in Play does not leave
                        // the slot skipped for good.
                        isEventerRun[i] = false;
                    }
                }
                // Counted after Play, so slots that finished this frame are excluded. Slots
                // skipped by the run guard still count.
                if (eventerBuffer[i] != null) count++;
            }
            playingNumber = prevNumber;
            return count;
        }

        private void Play()
        {
            int number = playingNumber;
            if (eventerWait[number] != WAIT_NONE)
            {
                // A pending wait is re-checked here, with input sampled only for WAIT_INPUT. If
                // the wait has not ended, the slot does nothing this frame.
                if (!IsWaitEnd(number, eventerWait[number] == WAIT_INPUT && IsInputNext())) return;
                eventerWait[number] = WAIT_NONE;
            }
            // Keeps decoding until the slot is freed or a command sets a wait.
            while (eventerBuffer[number] != null && eventerWait[number] == WAIT_NONE)
            {
                // Reaching the end of the buffer frees the slot, just as EV_FINISH does.
                if (readPosition[number] >= eventerBuffer[number].Length)
                {
                    DeleteEventer(number);
                    break;
                }
                int startPosition = readPosition[number];
                PrevEventNumber = ReadEvent(2);
                // False stops this slot for the frame; the next Play resumes from the current read
                // position.
                if (!PlayEvent(PrevEventNumber)) break;
                //読み込み位置が戻された場合は、次のフレームで同じコマンドをやり直す
                if (readPosition[number] == startPosition) break;
            }
        }

        private int EntryEventer(string _binName, string _evName, UserScene.eSceneKind _sceneKind)
        {
            // Null covers both a pack that failed to load and an event name missing from the pack.
            byte[] buffer = LoadEventBuffer(_binName, _evName);
            if (buffer == null)
            {
                Debug.LogError("イベントがありません : " + _binName + " " + _evName);
                return -1;
            }
            // The first free slot is used. For example, with slots 0 and 1 busy and slot 2 free,
            // the event goes into slot 2 and 2 is returned.
            for (int i = 0; i < EVENTER_MAX; i++)
            {
                if (eventerBuffer[i] != null) continue;
                SetEventerBuffer(i, _binName, _evName, buffer);
                eventerScene[i] = _sceneKind;
                return i;
            }
            Debug.LogError("イベントの登録数を超えています : " + _binName + " " + _evName);
            // -1 tells EV_START_EVENT not to set a child wait.
            return -1;
        }

        private void SetEventerBuffer(int _index, string _binName, string _evName, byte[] _buffer)
        {
            HpLib_GSystem gSystem = SingletonMonoBehaviour<HpLib_GSystem>.Instance;
            // The first byte is the label count, and each label offset takes 2 bytes after it.
            int labelLength = gSystem.ConnectRead(_buffer, 0, 1);
            eventerLabel[_index] = new int[labelLength];
            for (int i = 0; i < labelLength; i++)
            {
                // Offset of label i is stored at byte 1 + i * 2.
                eventerLabel[_index][i] = gSystem.ConnectRead(_buffer, 1 + i * 2, 2);
            }
            // The stack array is allocated once per slot and reused.
            if (callBlock[_index] == null) callBlock[_index] = new int[CALL_BLOCK_MAX];
            // Resetting the depth drops any pending returns, including when EV_CHANGE_EVENT
            // replaces the running script in its own slot.
            callBlockDepth[_index] = 0;
            eventerBuffer[_index] = _buffer;
            eventerBinName[_index] = _binName;
            eventerName[_index] = _evName;
            eventerWait[_index] = WAIT_NONE;
            // Commands start right after the label table. With 3 labels the table is 1 + 3 * 2 = 7
            // bytes, so reading starts at offset 7.
            readPosition[_index] = 1 + labelLength * 2;
        }

        //イベントパックを読み込み（読み込み済みならそのまま）、名前のデータを取り出す
        private byte[] LoadEventBuffer(string _binName, string _evName)
        {
            HpLib_GSystem gSystem = SingletonMonoBehaviour<HpLib_GSystem>.Instance;
            // Packs are cached by name, so an event from a loaded pack needs no new load.
            int res = Array.IndexOf(resPackName, _binName);
            if (res < 0)
            {
                res = resPackNext;
                // On a failed load, null is returned and neither the cache nor resPackNext
                // changes.
                if (!gSystem.LoadResourceData_2(res, _binName)) return null;
                resPackName[res] = _binName;
                // Example: after loading into 29 the next pack goes to 10, and that entry's old
                // name is overwritten, so the old pack is loaded again the next time it is asked
                // for.
                resPackNext = res + 1 < EVENT_RES_END ? res + 1 : EVENT_RES_START;
            }
            int number = gSystem.GetResouceDataNumber(res, _evName);
            // A negative number means the pack has no event with that name.
            if (number < 0) return null;
            return gSystem.GetResourceDataBuffer(res, number);
        }

        private void SetWait(int _wait)
        {
            // The wait always belongs to the slot currently being played.
            eventerWait[playingNumber] = _wait;
            eventerWaitFrame[playingNumber] = Time.frameCount;
        }

        private bool IsWaitEnd(int _index, bool _isInput)
        {
            switch (eventerWait[_index])
            {
                // The input must arrive in a later frame than the one the wait started in.
                case WAIT_INPUT: return _isInput && eventerWaitFrame[_index] < Time.frameCount;
                case WAIT_TIME: return eventerWaitTime[_index] <= Time.time;
                case WAIT_TALK: return !isTalk;
                case WAIT_FADE: return !FadeCtrl.IsFade;
                case WAIT_SYS_MES: return !IsSysMes;
                case WAIT_TELOP: return !IsTelop;
                // The wait ends once the child slot has been freed.
                case WAIT_EVENT: return eventerBuffer[eventerWaitChild[_index]] == null;
                case WAIT_SELECT:
                    {
                        //選んだ選択肢のラベルへジャンプする
                        int jump = -1;
                        // While SelectProc returns true the choice is still open. When it returns
                        // false, jump holds the chosen index, or stays negative and the script
                        // simply continues.
                        if (SelCtrl.SelectProc(ref jump)) return false;
                        // Two lookups turn the choice into an offset. For example, jump 1 with
                        // selectLabel [3, 5] reads label 5 and moves to eventerLabel[5].
                        if (jump >= 0) readPosition[_index] = eventerLabel[_index][selectLabel[_index][jump]];
                    }
                    return true;
            }
            // Unknown wait values end at once.
            return true;
        }

        //-----------------------------------------------
        //　イベントデータの読み込み（実行中のイベントの読み込み位置から）
        //-----------------------------------------------
        public int ReadEvent(int _readByte)
        {
            // The position advances by exactly the bytes requested, so commands must read their
            // operands in stored order.
            int ret = SingletonMonoBehaviour<HpLib_GSystem>.Instance.ConnectRead(eventerBuffer[playingNumber], readPosition[playingNumber], _readByte);
            readPosition[playingNumber] += _readByte;
            return ret;
        }

        //2byteの長さ＋Shift-JIS　長さ0は null
        public string ReadEventString()
        {
            HpLib_GSystem gSystem = SingletonMonoBehaviour<HpLib_GSystem>.Instance;
            string ret = gSystem.ConnectReadString(eventerBuffer[playingNumber], readPosition[playingNumber]);
            // Skips the 2-byte length plus that many bytes; a zero length skips only the length
            // itself.
            readPosition[playingNumber] += 2 + gSystem.ConnectRead(eventerBuffer[playingNumber], readPosition[playingNumber], 2);
            return ret;
        }

        public bool GetReadEventBool()
        {
            // One byte; any non-zero value is true.
            return ReadEvent(1) != 0;
        }

        //2byteの値を小数点以下 _digit 桁として読む（例：_digit = 2 で 150 → 1.5）
        public float GetReadEventFloatShort(int _digit)
        {
            // The short cast makes the value signed. For example, a raw 65436 becomes -100, which
            // gives -1.0 with _digit 2.
            return (short)ReadEvent(2) / Mathf.Pow(10f, _digit);
        }

        private string ReadEventBgm()
        {
            // Signed 2-byte enum value turned into its BGM name.
            return eBgmNameExtension.GetName((AUDIO.eBgmName)(short)ReadEvent(2));
        }

        private string ReadEventSe()
        {
            return eSeNameExtension.GetName((AUDIO.eSeName)(short)ReadEvent(2));
        }

        //R,G,B（,A）各1byte
        private Color ReadEventColor(bool _isAlpha)
        {
            // Each byte is scaled from 0–255 to 0–1; for example 255, 128, 0 gives about (1,
            // 0.502, 0). Alpha defaults to 1 when it is not stored.
            float r = ReadEvent(1) / 255f;
            float g = ReadEvent(1) / 255f;
            float b = ReadEvent(1) / 255f;
            return new Color(r, g, b, _isAlpha ? ReadEvent(1) / 255f : 1f);
        }

        //-----------------------------------------------
        //　フラグ（ef の1bitが1つのフラグ）
        //-----------------------------------------------
        public bool CheckFlag(int _flag)
        {
            // Example: flag 37 checks bit 5 of ef[1].
            return (ef[_flag >> 5] & (1 << (_flag & 31))) != 0;
        }

        public void ms_EV_EF_ON(int _flag)
        {
            // Sets the same bit that CheckFlag tests.
            ef[_flag >> 5] |= 1 << (_flag & 31);
        }

        public void ms_EV_EF_OFF(int _flag)
        {
            // Clears only that bit.
            ef[_flag >> 5] &= ~(1 << (_flag & 31));
        }

        //ラベルへジャンプ　_type が JUMP_TYPE_CALL なら戻り位置を積む（BACK_BLOCK で戻る）
        public void ms_EV_JUMP(int _label, int _type)
        {
            if (_type == JUMP_TYPE_CALL)
            {
                // readPosition is already past the label operand here, so BACK_BLOCK resumes at
                // the following command. The depth grows by one per call.
                callBlock[playingNumber][callBlockDepth[playingNumber]++] = readPosition[playingNumber];
            }
            // Label index to absolute offset in the current slot.
            readPosition[playingNumber] = eventerLabel[playingNumber][_label];
        }

        //会話：タイトルと本文を表示し、最後のページが送られるまで待つ
        public virtual bool ms_EV_TALK()
        {
            string title = ReadEventString();
            string mes = ReadEventString();
            // The message window is switched on before the text is entered.
            OnTalkUI(true);
            EntryMessage(title, mes);
            isTalk = true;
            talkFrame = Time.frameCount;
            SetWait(WAIT_TALK);
            // False stops this slot's loop for the frame. WAIT_TALK ends once MainProc sees the
            // talk message go inactive.
            return false;
        }

        //-----------------------------------------------
        //　標準コマンド（オペランドの並びは HpLib_EventHeader のコメント）
        //-----------------------------------------------
        private bool PlayEvent(int _event)
        {
            string binName, evName;
            switch (_event)
            {
                //基本イベント
                case HpLib_EventHeader.EV_NULL: break;
                // Returning false stops Play's loop right after the slot is freed.
                case HpLib_EventHeader.EV_FINISH: DeleteEventer(playingNumber); return false;
                // The label operand is one byte, so at most 256 labels can be reached.
                case HpLib_EventHeader.EV_JUMP: ms_EV_JUMP(ReadEvent(1), JUMP_TYPE_JUMP); break;
                case HpLib_EventHeader.EV_CALL_BLOCK: ms_EV_JUMP(ReadEvent(1), JUMP_TYPE_CALL); break;
                case HpLib_EventHeader.EV_BACK_BLOCK:
                    // Pops the return offset pushed by CALL_BLOCK.
                    readPosition[playingNumber] = callBlock[playingNumber][--callBlockDepth[playingNumber]];
                    break;
                case HpLib_EventHeader.EV_CHECK_NUMBER:
                    {
                        // Operands are a signed 2-byte flag number, then a 1-byte label; the jump
                        // happens only when the flag is set.
                        int flag = (short)ReadEvent(2);
                        int label = ReadEvent(1);
                        if (CheckFlag(flag)) ms_EV_JUMP(label, JUMP_TYPE_JUMP);
                    }
                    break;
                case HpLib_EventHeader.EV_START_EVENT:
                    binName = ReadEventString();
                    evName = ReadEventString();
                    // The child runs in the parent's scene, and the parent waits until the child's
                    // slot is freed; if registration fails, no wait is set.
                    eventerWaitChild[playingNumber] = EntryEventer(binName, evName, eventerScene[playingNumber]);
                    if (eventerWaitChild[playingNumber] >= 0) SetWait(WAIT_EVENT);
                    break;
                case HpLib_EventHeader.EV_CHANGE_EVENT:
                    {
                        binName = ReadEventString();
                        evName = ReadEventString();
                        // The new script replaces this slot's contents in place; if it cannot be
                        // found, the slot is freed and stops.
                        byte[] buffer = LoadEventBuffer(binName, evName);
                        if (buffer == null)
                        {
                            Debug.LogError("イベントがありません : " + binName + " " + evName);
                            DeleteEventer(playingNumber);
                            return false;
                        }
                        // The read position is reset past the new label table, so Play's loop goes
                        // straight on into the new script.
                        SetEventerBuffer(playingNumber, binName, evName, buffer);
                    }
                    break;
                case HpLib_EventHeader.EV_START_SUB_EVENT:
                    binName = ReadEventString();
                    evName = ReadEventString();
                    // The sub event runs alongside this one, with no wait.
                    EntryEventer(binName, evName, eventerScene[playingNumber]);
                    break;
                case HpLib_EventHeader.EV_WAIT: SetWait(WAIT_INPUT); break;
                case HpLib_EventHeader.EV_WAIT_TIME:
                    // The operand holds hundredths of a second; for example, 150 waits 1.5
                    // seconds.
                    eventerWaitTime[playingNumber] = Time.time + GetReadEventFloatShort(2);
                    SetWait(WAIT_TIME);
                    break;
                case HpLib_EventHeader.EV_EF_ON: ms_EV_EF_ON((short)ReadEvent(2)); break;
                case HpLib_EventHeader.EV_EF_OFF: ms_EV_EF_OFF((short)ReadEvent(2)); break;
                case HpLib_EventHeader.EV_TALK: return ms_EV_TALK();
                // Sets the public IsInputDisable flag; nothing in this class reads it.
                case HpLib_EventHeader.EV_NON_INPUT_ON: IsInputDisable = true; break;
                case HpLib_EventHeader.EV_NON_INPUT_OFF: IsInputDisable = false; break;

                //ＢＧＭ
                case HpLib_EventHeader.EV_PLAY_BGM: Audio.PlayBgm(ReadEventBgm()); break;
                // Operands are the BGM name followed by two 2-decimal values, passed in that
                // order.
                case HpLib_EventHeader.EV_PLAY_BGM_FADE: Audio.PlayBgm(ReadEventBgm(), GetReadEventFloatShort(2), GetReadEventFloatShort(2)); break;
                case HpLib_EventHeader.EV_VOLUME_BGM: Audio.ChangeBgmVolume(GetReadEventFloatShort(2)); break;
                case HpLib_EventHeader.EV_MUTE_ON_BGM: Audio.IsBgmMute = true; break;
                case HpLib_EventHeader.EV_MUTE_OFF_BGM: Audio.IsBgmMute = false; break;
                case HpLib_EventHeader.EV_STOP_BGM: Audio.StopBgm(); break;
                case HpLib_EventHeader.EV_STOP_BGM_FADE: Audio.FadeOutBgm(GetReadEventFloatShort(2)); break;
                case HpLib_EventHeader.EV_LOAD_BGM: Audio.LoadBgm(ReadEventBgm()); break;
                case HpLib_EventHeader.EV_LOAD_BGM_MULTI:
                    {
                        // Operands are a count, that many BGM names, then a 1-byte bool.
                        string[] names = new string[(short)ReadEvent(2)];
                        for (int i = 0; i < names.Length; i++) names[i] = ReadEventBgm();
                        Audio.LoadBgm(names, GetReadEventBool());
                    }
                    break;
                case HpLib_EventHeader.EV_SET_LOAD_BGM_COUNT: Audio.LoadBgmMaxCount = (short)ReadEvent(2); break;
                case HpLib_EventHeader.EV_DELETE_BGM: Audio.DeleteBgm((short)ReadEvent(2)); break;
                case HpLib_EventHeader.EV_ALL_DELETE_BGM: Audio.ResetBgm(); break;

                //ＳＥ
                case HpLib_EventHeader.EV_PLAY_SE: Audio.PlaySe(ReadEventSe()); break;
                case HpLib_EventHeader.EV_PLAU_SE_DELAY: Audio.PlaySe(ReadEventSe(), GetReadEventFloatShort(2)); break;
                case HpLib_EventHeader.EV_VOLUME_SE: Audio.ChangeSeVolume(GetReadEventFloatShort(2)); break;
                case HpLib_EventHeader.EV_MUTE_ON_SE: Audio.IsSeMute = true; break;
                case HpLib_EventHeader.EV_MUTE_OFF_SE: Audio.IsSeMute = false; break;
                case HpLib_EventHeader.EV_LOAD_SE: Audio.LoadSe(ReadEventSe()); break;
                case HpLib_EventHeader.EV_LOAD_SE_MULTI:
                    {
                        string[] names = new string[(short)ReadEvent(2)];
                        for (int i = 0; i < names.Length; i++) names[i] = ReadEventSe();
                        Audio.LoadSe(names, GetReadEventBool());
                    }
                    break;
                case HpLib_EventHeader.EV_SE_LOAD_SE_COUNT: Audio.LoadSeMaxCount = (short)ReadEvent(2); break;
                case HpLib_EventHeader.EV_DELETE_SE: Audio.DeleteSe((short)ReadEvent(2)); break;
                case HpLib_EventHeader.EV_ALL_DELETE_SE: Audio.ResetSe(); break;

                //システムメッセージ
                case HpLib_EventHeader.EV_SYS_MES_SET: SetSystemMessage(false, ReadEventString(), true, sysMesFadeTime, sysMesCloseSecond, sysMesSe); break;
                case HpLib_EventHeader.EV_SYS_MES_WAIT: SetSystemMessage(true, ReadEventString(), true, sysMesFadeTime, sysMesCloseSecond, sysMesSe); break;
                case HpLib_EventHeader.EV_SYS_MES_SET_OPTION:
                    // Operands in order: fade time, close seconds, sound number.
                    sysMesFadeTime = GetReadEventFloatShort(2);
                    sysMesCloseSecond = (short)ReadEvent(2);
                    sysMesSe = (short)ReadEvent(2);
                    break;

                //フェード
                case HpLib_EventHeader.EV_FAD_IN: FadeIn(GetReadEventFloatShort(2)); SetWait(WAIT_FADE); break;
                case HpLib_EventHeader.EV_FAD_OUT: FadeOut(GetReadEventFloatShort(2)); SetWait(WAIT_FADE); break;
                case HpLib_EventHeader.EV_FAD_SET_COLOR: SetFadeColor(ReadEventColor(false)); break;
                case HpLib_EventHeader.EV_FAD_SET_MASK:
                    {
                        string mask = ReadEventString();
                        // An empty string is read as null, which clears the mask.
                        FadeCtrl.SetMask(mask == null ? null : Resources.Load<Sprite>(mask));
                    }
                    break;
                case HpLib_EventHeader.EV_FAD_SET_ALPHA: FadeCtrl.SetAlpha(GetReadEventFloatShort(2)); break;

                //カメラ
                case HpLib_EventHeader.EV_CAM_SET_ZOOM: CameraCtrl.SetZoom(GetReadEventFloatShort(2)); break;
                case HpLib_EventHeader.EV_CAM_ZOOM_FAD:
                    {
                        float zoom = GetReadEventFloatShort(2);
                        float time = GetReadEventFloatShort(2);
                        MoveCamera camera = CameraCtrl;
                        // The zoom coroutine runs on the camera's component, so this command does
                        // not wait for it.
                        camera.StartCoroutine(camera.SetZoomFade(zoom, time, null));
                    }
                    break;
                case HpLib_EventHeader.EV_CAM_ROTATION:
                    {
                        int count = (short)ReadEvent(2);
                        float time = GetReadEventFloatShort(2);
                        MoveCamera camera = CameraCtrl;
                        camera.StartCoroutine(camera.SetRotation(count, time));
                    }
                    break;
                // The operand is a GameObject name looked up with GameObject.Find.
                case HpLib_EventHeader.EV_CAM_SET_TRAKING: CameraCtrl.TrakingSetting.TargetObject = GameObject.Find(ReadEventString()).transform; break;
                case HpLib_EventHeader.EV_CAM_TRAKING_ON: CameraCtrl.TrakingSetting.IsMove = true; break;
                case HpLib_EventHeader.EV_CAM_TRAKING_OFF: CameraCtrl.TrakingSetting.IsMove = false; break;
                case HpLib_EventHeader.EV_CAM_TRAKING_LATE: CameraCtrl.TrakingSetting.LateSpeed = GetReadEventFloatShort(2); break;

                //テロップ
                case HpLib_EventHeader.EV_TELOP_SET: SetTelop(ReadEventString()); break;
                case HpLib_EventHeader.EV_TELOP_WAIT: SetTelop(ReadEventString()); SetWait(WAIT_TELOP); break;
                case HpLib_EventHeader.EV_TELOP_SET_OPTION:
                    // Operands in order: x, y, width, height, alpha, RGB colour, close seconds.
                    telopX = (short)ReadEvent(2);
                    telopY = (short)ReadEvent(2);
                    telopW = (short)ReadEvent(2);
                    telopH = (short)ReadEvent(2);
                    telopA = (short)ReadEvent(2);
                    telopColor = ReadEventColor(false);
                    telopCloseSecond = (short)ReadEvent(2);
                    break;

                //画面フラッシュ
                case HpLib_EventHeader.EV_FLASH:
                    {
                        // Operands: start RGBA, end RGBA, duration, and a flag to close the canvas
                        // at the end.
                        Color start = ReadEventColor(true);
                        Color end = ReadEventColor(true);
                        float time = GetReadEventFloatShort(2);
                        FlashSet(start, end, time, GetReadEventBool());
                    }
                    break;

                //選択肢
                case HpLib_EventHeader.EV_SELECT:
                    {
                        // Operands: option count, the option texts, default index, timeout, then
                        // one label byte per option.
                        string[] texts = new string[(short)ReadEvent(2)];
                        bool[] interactables = new bool[texts.Length];
                        for (int i = 0; i < texts.Length; i++)
                        {
                            texts[i] = ReadEventString();
                            interactables[i] = true;
                        }
                        int def = (short)ReadEvent(2);
                        float time = GetReadEventFloatShort(2);
                        selectLabel[playingNumber] = new int[texts.Length];
                        for (int i = 0; i < texts.Length; i++) selectLabel[playingNumber][i] = ReadEvent(1);
                        // Every option is offered as interactable.
                        SelCtrl.SelectSet(texts.Length, texts, interactables, def, true);
                        // Only a positive timeout enables the select timer.
                        if (time > 0f) SelCtrl.TimeWaitOn(time);
                        SetWait(WAIT_SELECT);
                    }
                    break;

                //それ以外はゲーム独自のイベント
                default: return GameOriEvent(_event);
            }
            // True lets Play read the next command in the same frame.
            return true;
        }

        //-----------------------------------------------
        //　システムメッセージ（Canvas_SystemMessage）
        //　_isWait：実行中のイベントを閉じるまで待たせる　_closeTime：自動で閉じるまでの秒数（0はタップのみ）
        //-----------------------------------------------
        public void SetSystemMessage(bool _isWait, string _mes, bool _isActive = true, float _fadeTime = 0.3f, int _closeTime = 0, int _se = -1)
        {
            UIManager uiManager = SingletonMonoBehaviour<UIManager>.Instance;
            // With _isActive false the message is still set, and IsSysMes ends up false, so
            // MainProc does not treat it as open.
            if (_isActive) uiManager.OnSystemMessage();
            // The window image's sprite and the font size of its Text are passed back to
            // UIManager.
            Image window = uiManager.GetUI<UIController>(UserUI.eUIKind.Canvas_SystemMessage).GetComponentInChildren<Image>(true);
            uiManager.SetSystemMessage(_mes, _isActive, window.sprite, window.GetComponentInChildren<Text>(true).fontSize);
            if (_isActive && _fadeTime > 0f)
            {
                // The canvas starts fully transparent and fades to 1 over _fadeTime.
                uiManager.SetUIAlpha(UserUI.eUIKind.Canvas_SystemMessage, 0f);
                uiManager.SetUIFade(UserUI.eUIKind.Canvas_SystemMessage, _fadeTime, 1f);
            }
            // A negative value plays no sound.
            if (_se >= 0)
            {
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName((AUDIO.eSeName)_se));
            }
            IsSysMes = _isActive;
            sysMesFrame = Time.frameCount;
            // Example: _closeTime 3 at Time.time 10 closes the message at 13; 0 leaves it open
            // until a tap.
            sysMesCloseTime = _closeTime > 0 ? Time.time + _closeTime : 0f;
            // The wait is attached to the slot that is currently playing.
            if (_isWait) SetWait(WAIT_SYS_MES);
        }

        //テロップ（Canvas_Telop）　位置・色などは EV_TELOP_SET_OPTION の設定
        private void SetTelop(string _mes)
        {
            UIManager uiManager = SingletonMonoBehaviour<UIManager>.Instance;
            uiManager.OnTelop();
            uiManager.SetTelop(_mes, true, telopX, telopY, telopW, telopH, telopA, telopColor);
            IsTelop = true;
            telopFrame = Time.frameCount;
            // Uses the close seconds from EV_TELOP_SET_OPTION; 0 means the telop closes only on a
            // tap.
            telopCloseTime = telopCloseSecond > 0 ? Time.time + telopCloseSecond : 0f;
        }

        //-----------------------------------------------
        //　フェード（Canvas_Fade）
        //-----------------------------------------------
        public void FadeIn(float _time)
        {
            FadeCtrl.FadeIn(_time);
        }

        public void FadeOut(float _time)
        {
            FadeCtrl.FadeOut(_time);
        }

        public void SetFadeColor(Color _color)
        {
            FadeCtrl.SetColor(_color);
        }

        //-----------------------------------------------
        //　画面フラッシュ（Canvas_Flash）　_start から _end の色へ _time 秒で変える
        //　_isOff：終わったら Canvas_Flash を閉じる
        //-----------------------------------------------
        public void FlashSet(Color _start, Color _end, float _time, bool _isOff)
        {
            UIManager uiManager = SingletonMonoBehaviour<UIManager>.Instance;
            uiManager.SetUIActive(UserUI.eUIKind.Canvas_Flash, true);
            // The image is cached for FlashProc, which updates it each call.
            flashImage = uiManager.GetUIChild<Image>(UserUI.eUIKind.Canvas_Flash);
            flashImage.color = _start;
            flashStart = _start;
            flashEnd = _end;
            flashTime = _time;
            flashStartTime = Time.time;
            isFlashOff = _isOff;
            isFlash = true;
        }

        public void FlashProc()
        {
            if (!isFlash) return;
            //シーンの切り替えで消えていたら終わり
            if (flashImage == null)
            {
                isFlash = false;
                return;
            }
            // Example: a 0.5 s flash checked 0.25 s after it started gives a rate of 0.5. A zero
            // duration jumps straight to the end colour.
            float rate = flashTime > 0f ? (Time.time - flashStartTime) / flashTime : 1f;
            flashImage.color = Color.Lerp(flashStart, flashEnd, rate);
            // Color.Lerp clamps the rate, so values past 1 give the end colour; the flash keeps
            // running until the rate reaches 1.
            if (rate < 1f) return;
            isFlash = false;
            // The canvas is deactivated only when FlashSet asked for it.
            if (isFlashOff) SingletonMonoBehaviour<UIManager>.Instance.SetUIActive(UserUI.eUIKind.Canvas_Flash, false);
        }

        //-----------------------------------------------
        //　参照
        //-----------------------------------------------
        SelectController ___selCtrl;
        public SelectController SelCtrl
        {
            get
            {
                // Looked up lazily on first use and cached after that.
                if (___selCtrl == null)
                {
                    ___selCtrl = SingletonMonoBehaviour<UIManager>.Instance.GetUI<SelectController>(UserUI.eUIKind.Canvas_Select);
                }
                return ___selCtrl;
            }
        }

        FadeController ___fadeCtrl;
        private FadeController FadeCtrl
        {
            get
            {
                if (___fadeCtrl == null)
                {
                    ___fadeCtrl = SingletonMonoBehaviour<UIManager>.Instance.GetUI<FadeController>(UserUI.eUIKind.Canvas_Fade);
                }
                return ___fadeCtrl;
            }
        }

        IAdventureMessage ___talkMessage;
        private IAdventureMessage TalkMessage
        {
            get
            {
                // The second test catches a destroyed Unity object that still looks non-null as a
                // plain interface reference.
                if (___talkMessage == null || (___talkMessage as UnityEngine.Object) == null)
                {
                    // Scans the scene and takes the first MonoBehaviour that implements
                    // IAdventureMessage.
                    foreach (MonoBehaviour behaviour in FindObjectsOfType<MonoBehaviour>())
                    {
                        if (behaviour is IAdventureMessage)
                        {
                            ___talkMessage = (IAdventureMessage)behaviour;
                            break;
                        }
                    }
                }
                return ___talkMessage;
            }
        }

        private AudioManager Audio
        {
            // Not cached; the singleton is fetched on every access.
            get { return SingletonMonoBehaviour<AudioManager>.Instance; }
        }

        private MoveCamera CameraCtrl
        {
            // Not cached; Camera.main is looked up on every access, so a camera change takes
            // effect at once.
            get { return Camera.main.GetComponent<MoveCamera>(); }
        }
    }
}
