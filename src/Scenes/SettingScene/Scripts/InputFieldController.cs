/*
 * Keeps a name-entry InputField within allowed content. Start fills it with a localised default
 * and records that text. CheckWord strips the listed characters and blanks surrogate characters
 * whenever the text differs from the last recorded value. EditEnd trims the text to the configured
 * length, restores the default when empty, then runs CheckWord.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class InputFieldController : MonoBehaviour {

	// キャッシュ用
	InputField ___selfInput;
	InputField SelfInput
	{
		get{
			if( ___selfInput == null )	___selfInput = this.gameObject.GetComponent<InputField>();
			return ___selfInput;
		}
	}

	//----- インスペクター
	// 限界数
	[SerializeField]
	private int LimitWordCount = -1;
	//------ 

	// 消去ワードリスト
	private string[] DeleteWord = {
		"\n",
		"\t",
		"%",
	};

	//------------------------------------------------------------
	/// <summary>
	/// 初期化
	/// </summary>
	void Start () {
		SetDefaultName();

		PrevWord = SelfInput.text;
	}
	//------------------------------------------------------------
	/// <summary>
	/// 名前を初期化
	/// </summary>
	private void SetDefaultName()
	{
		SelfInput.text = LocaleTextNames.GetLocaleText(131);
	}
	//------------------------------------------------------------
	/// <summary>
	/// 1文字ずつ文字をチェックする処理
	/// </summary>
	[System.NonSerialized]
	public string PrevWord = string.Empty;
	public void CheckWord()
	{
		// PrevWord makes repeat calls return at once when nothing changed since the last check.
		if( PrevWord == SelfInput.text )	return;
				
		string m_now_sentence = SelfInput.text;

		// 要らない文字を消去
		foreach( string it_word in DeleteWord )
		{
			m_now_sentence = m_now_sentence.Replace( it_word, string.Empty );
		}
			
		// パス外文字を消去
		char it_word_unicode_check;
		for(int i=0;i<m_now_sentence.Length;i++)
		{
			it_word_unicode_check = m_now_sentence[i];
			if( char.IsSurrogate( it_word_unicode_check ) )
			{
				// Surrogates become '\0' rather than being removed, so the length and loop index
				// stay valid; Replace also swaps every later copy of that char.
				m_now_sentence = m_now_sentence.Replace( it_word_unicode_check, '\0' );
			}
		}
		SelfInput.text = m_now_sentence;




		// 最後にここで入れておく
		PrevWord = SelfInput.text;
	}
	//------------------------------------------------------------
	/// <summary>
	/// 入力を終了した時の処理
	/// </summary>
	public void EditEnd()
	{
		// A negative limit, such as the default -1, disables trimming; the length counts UTF-16
		// units.
		if(LimitWordCount >= 0) {
			string sentence = SelfInput.text;
			if(sentence.Length > LimitWordCount) {
				SelfInput.text = sentence.Substring(0, LimitWordCount);
			}
		}

		//　入力が無かったら初期化
		if(SelfInput.text.Length == 0) {
			SetDefaultName();
		}
		CheckWord();
	}
	//------------------------------------------------------------

}
