/*
 * Shows a text in the child Text component for viewTime seconds, then deactivates the object; a
 * new text restarts the countdown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// フィールドに重ねて出す一時的なテキスト（入手した物の表示など）。
/// SetText で表示し、表示時間が過ぎたら非表示に戻す。
/// </summary>
public class WorldSpaceUI : MonoBehaviour
{
    [SerializeField]
    [Tooltip("テキストを表示しておく時間(秒)です。")]
    private float viewTime = 1.0f;

    private Coroutine viewCoroutine;

    public void SetText(string _text)
    {
        // The object is activated first, because a coroutine cannot be started on an inactive
        // object.
        gameObject.SetActive(true);
        gameObject.GetComponentInChildren<Text>().text = _text;

        // 表示中に次のテキストが来たら、そこから表示時間を数え直す
        if (viewCoroutine != null)
        {
            StopCoroutine(viewCoroutine);
        }
        viewCoroutine = StartCoroutine(HideAfterViewTime());
    }

    private IEnumerator HideAfterViewTime()
    {
        yield return new WaitForSeconds(viewTime);

        viewCoroutine = null;
        gameObject.SetActive(false);
    }
}
