/*
 * Splits a talk message into pages at page tags and strips the remaining control tags. It shows
 * the title and the first page in the talk canvas and plays a start sound. Each MessageProc call
 * moves to the next page when asked, unless CheckCustomScript blocks it. After the last page
 * IsActive becomes false.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;


namespace UserLibrary
{
    //---------------------------------------------------------------------
    // イベント側（AdventureEvent）から会話メッセージを扱うための窓口
    //---------------------------------------------------------------------
    public interface IAdventureMessage
    {
        bool IsActive { get; }
        void MessageProc(bool _isGoNext);
    }

    //---------------------------------------------------------------------
    // 会話メッセージ
    // Canvas_Talk の TalkWindow/Title と TalkWindow/Message に表示し、
    // %w（入力待ち）と %c（改ページ）で区切ってページ送りする
    //---------------------------------------------------------------------
    public class AdventureMessage<T> : SingletonMonoBehaviour<T>, IAdventureMessage where T : AdventureMessage<T>
    {
        //タグの分解用
        static readonly Regex PAGE_TAG = new Regex("(%w|%c|%C|%F)");
        /// <summary>
        /// The lazy ".*?" removes text from %is up to the nearest ":f", or a lone %ie.
        /// </summary>
        static readonly Regex IMAGE_TAG = new Regex("%is.*?:f|%ie");
        /// <summary>
        /// Runs after the image tag, so it removes any leftover % followed by a single letter.
        /// </summary>
        static readonly Regex OTHER_TAG = new Regex("%[A-Za-z]");

        private List<string> pageList = new List<string>();
        private int pageNumber;

        //メッセージ表示中か
        public bool IsActive { get; private set; }

        /// <summary>
        /// IsActive stays false until SetMessage is called.
        /// </summary>
        protected new void Awake()
        {
            CheckInstance();
            IsActive = false;
        }

        //---------------------------------------------------------------------
        // カスタムスクリプト前に
        // 毎フレーム呼ばれ、false を返すとページ送りを止める
        //---------------------------------------------------------------------
        public virtual bool CheckCustomScript(bool _isGoNext)
        {
            // The base version always allows paging; derived classes can return false to hold the
            // page.
            return (true);
        }

        //メッセージの登録　最初のページを表示する
        public void SetMessage(string _title, string _mes)
        {
            // A null message counts as empty; CreatePageList always leaves at least one page, so
            // pageList[0] exists.
            CreatePageList(_mes == null ? string.Empty : _mes);
            pageNumber = 0;
            IsActive = true;

            UIManager uiManager = SingletonMonoBehaviour<UIManager>.Instance;
            uiManager.GetCanvasTalkText(0).text = _title == null ? string.Empty : ConvertTag(_title);
            uiManager.GetCanvasTalkText(1).text = pageList[pageNumber];

            SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName(SingletonMonoBehaviour<SeList>.Instance.TalkStart));
        }

        //ページ送り　最後のページを送ると終了する
        public void MessageProc(bool _isGoNext)
        {
            if (!IsActive) return;
            // The custom check runs even when _isGoNext is false, so it can act on every call.
            if (!CheckCustomScript(_isGoNext)) return;
            if (!_isGoNext) return;

            pageNumber++;
            // Going past the last page only clears IsActive; the last text stays on screen.
            if (pageNumber >= pageList.Count)
            {
                IsActive = false;
                return;
            }
            SingletonMonoBehaviour<UIManager>.Instance.GetCanvasTalkText(1).text = pageList[pageNumber];
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName(SingletonMonoBehaviour<SeList>.Instance.TalkNow));
        }

        //メッセージ欄に表示したときの文字列の幅
        public float GetTextWidth(string _str)
        {
            Text message = SingletonMonoBehaviour<UIManager>.Instance.GetCanvasTalkText(1);
            // The message text is swapped in only to measure preferredWidth and is restored before
            // returning.
            string save = message.text;
            message.text = _str;
            float width = message.preferredWidth;
            message.text = save;
            return width;
        }

        //%w で止まるたびに、その時点のページの内容を１つ登録する
        private void CreatePageList(string _mes)
        {
            pageList.Clear();
            StringBuilder page = new StringBuilder();
            bool isStop = false;
            // Because the pattern has a capture group, Regex.Split keeps the tags in the result.
            // For "A%wB%cC" the pieces are "A", "%w", "B", "%c", "C", which give the pages "A",
            // "AB" and "C".
            foreach (string tag in PAGE_TAG.Split(_mes))
            {
                switch (tag)
                {
                    case "%w":
                        // The buffer is not cleared at %w, so the next page repeats this text and
                        // continues after it.
                        pageList.Add(page.ToString());
                        isStop = true;
                        break;
                    case "%c":
                    case "%C":
                    case "%F":
                        // Right after a %w the same text was already added, so it is not added
                        // twice; an empty buffer also adds nothing.
                        if (!isStop && page.Length > 0) pageList.Add(page.ToString());
                        isStop = true;
                        page.Length = 0;
                        break;
                    default:
                        if (tag.Length == 0) break;
                        page.Append(ConvertTag(tag));
                        isStop = false;
                        break;
                }
            }
            // Adds the trailing text, or a single page when the message held no text at all.
            if (!isStop || pageList.Count == 0) pageList.Add(page.ToString());
        }

        //改行以外の制御タグは表示しない
        private string ConvertTag(string _str)
        {
            // "%%" is stored as a placeholder character first, so that OTHER_TAG does not remove
            // it; it is turned back into a single "%" at the end.
            _str = _str.Replace("%%", "\u0001").Replace("%r", "\n").Replace("%R", "\n").Replace("%L", "\n");
            _str = IMAGE_TAG.Replace(_str, string.Empty);
            _str = OTHER_TAG.Replace(_str, string.Empty);
            return _str.Replace("\u0001", "%");
        }
    }
}
