using UnityEngine;
using System;
using UserLibrary;

public abstract class SaveDataManager<T> : SingletonMonoBehaviour<T>
where T : SingletonMonoBehaviour<T>
{

	///----------------------------------------------
	/// @brief	Awake
	///----------------------------------------------
	private void Awake()
	{
		//	重複したインスタンスならコンポーネントを削除する
		CheckInstance();
		Init();
	}


	///----------------------------------------------
	/// @brief	初期化
	///----------------------------------------------
	abstract protected void Init();


	///----------------------------------------------
	/// @brief	セーブデータの一括読み書きがあるかどうか
	/// @param[in]	_isSave		読み書きを行うかどうか
	/// @param[in]	_fileNumber	ファイル番号
	/// @param[in]	_dataKind	保存する情報の種類(SDH参照)
	/// @return		一括処理があるかどうか
	///----------------------------------------------
	abstract protected bool AllSaveLoad(bool _isSave ,int _fileNumber ,int _dataKind);


	///----------------------------------------------
	/// @brief	指定したファイル番号のデータサイズを取得する
	/// @param[in]	_fileNumber	ファイル番号
	/// @param[in]	_dataKind	セーブする情報の末尾のID(SDH参照)
	/// @return		指定したファイル番号のデータサイズ
	///----------------------------------------------
	abstract protected int GetSaveDataSize(int _fileNumber, int _dataKind);


	///----------------------------------------------
	/// @brief	データの読み込み及び書き込み
	/// @param[in]	_isSave		読み書きを行うかどうか
	/// @param[in]	_fileNumber	ファイル番号
	/// @param[in]	_dataKind	保存する情報の種類(SDH参照)
	/// @param[in]	_buffer		バッファ
	///----------------------------------------------
	abstract protected void DataReadWrite(bool _isSave, int _fileNumber, int _dataKind, byte[] _buffer);

	//	セーブデータのファイル名を作成
	protected string CreateSaveDataFileName(int _fileNumber, int _dataKind)
	{
		//	共通情報の場合
		if (_fileNumber == SaveDataHeader.SDH.FILE_KIND_COMMON)
		{
			return SaveDataHeader.SDH.FILE_NAME_COMMON + _dataKind;
		}

		//	オリジナル情報の場合
		return SaveDataHeader.SDH.FILE_NAME_ORIGINAL + _fileNumber + "_" + _dataKind;
	}

	//-------------------------------------------
	/// セーブデータを読み込むか書き込むか判断する関数
	#region -------- ChangeGameData

	///----------------------------------------------
	/// @brief	セーブデータのデータの読み書き - int
	/// @param[in]	_isSave		読み書きを行うかどうか
	/// @param[in,out]	_data	読み書きを行うデータ
	/// @param[in]	_dataSize	保存する情報の数
	/// @param[in]	_buffer		バッファ
	/// @param[in]	_dataCount	保存先のバッファの場所
	/// @return		保存するバッファの終了位置
	///----------------------------------------------
	protected int SaveDataWriteReadInt(bool _isSave, int[] _data, int _dataSize ,byte[] _buffer ,int _dataCount = 0)
	{
		int m_dataCount = _dataCount;
		HpLib_GSystem m_hpLibGameSys = SingletonMonoBehaviour<HpLib_GSystem>.Instance;

		if (_isSave)
		{
			for (int i = 0; i < _dataSize; i++, m_dataCount += SaveDataHeader.SDH.SIZE_INT)
			{
				m_hpLibGameSys.ConnectWrite(_data[i], _buffer, m_dataCount, SaveDataHeader.SDH.SIZE_INT);
			}
		}
		else
		{
			for (int i = 0; i < _dataSize; i++, m_dataCount += SaveDataHeader.SDH.SIZE_INT)
			{
				_data[i] = m_hpLibGameSys.ConnectRead(_buffer, m_dataCount, SaveDataHeader.SDH.SIZE_INT);
			}
		}

		return m_dataCount;
	}


	///----------------------------------------------
	/// @brief	セーブデータのデータの読み書き - short
	/// @param[in]	_isSave		読み書きを行うかどうか
	/// @param[in,out]	_data	読み書きを行うデータ
	/// @param[in]	_dataSize	保存する情報の数
	/// @param[in]	_buffer		バッファ
	/// @param[in]	_dataCount	保存先のバッファの場所
	/// @return		保存するバッファの終了位置
	///----------------------------------------------
	protected int SaveDataWriteReadShort(bool _isSave, short[] _data, int _dataSize, byte[] _buffer, int _dataCount = 0)
	{
		int m_dataCount = _dataCount;
		HpLib_GSystem m_hpLibGameSys = SingletonMonoBehaviour<HpLib_GSystem>.Instance;

		if (_isSave)
		{
			for (int i = 0; i < _dataSize; i++, m_dataCount += SaveDataHeader.SDH.SIZE_SHORT)
			{
				m_hpLibGameSys.ConnectWrite(_data[i], _buffer, m_dataCount, SaveDataHeader.SDH.SIZE_SHORT);
			}
		}
		else
		{
			for (int i = 0; i < _dataSize; i++, m_dataCount += SaveDataHeader.SDH.SIZE_SHORT)
			{
				_data[i] = (short)m_hpLibGameSys.ConnectRead(_buffer, m_dataCount, SaveDataHeader.SDH.SIZE_SHORT);
			}
		}

		return m_dataCount;
	}


	///----------------------------------------------
	/// @brief	セーブデータのデータの読み書き - byte
	/// @param[in]	_isSave		読み書きを行うかどうか
	/// @param[in,out]	_data	読み書きを行うデータ
	/// @param[in]	_dataSize	保存する情報の数
	/// @param[in]	_buffer		バッファ
	/// @param[in]	_dataCount	保存先のバッファの場所
	/// @return		保存するバッファの終了位置
	///----------------------------------------------
	protected int SaveDataWriteReadByte(bool _isSave, byte[] _data, int _dataSize, byte[] _buffer, int _dataCount = 0)
	{
		int m_dataCount = _dataCount;
		HpLib_GSystem m_hpLibGameSys = SingletonMonoBehaviour<HpLib_GSystem>.Instance;

		if (_isSave)
		{
			for (int i = 0; i < _dataSize; i++, m_dataCount += SaveDataHeader.SDH.SIZE_BYTE)
			{
				m_hpLibGameSys.ConnectWrite(_data[i], _buffer, m_dataCount, SaveDataHeader.SDH.SIZE_BYTE);
			}
		}
		else
		{
			for (int i = 0; i < _dataSize; i++, m_dataCount += SaveDataHeader.SDH.SIZE_BYTE)
			{
				_data[i] = (byte)m_hpLibGameSys.ConnectRead(_buffer, m_dataCount, SaveDataHeader.SDH.SIZE_BYTE);
			}
		}

		return m_dataCount;
	}


	///----------------------------------------------
	/// @brief	セーブデータのデータの読み書き - string
	/// @param[in]	_isSave		読み書きを行うかどうか
	/// @param[in,out]	_data	読み書きを行うデータ
	/// @param[in]	_dataSize	保存する情報の数
	/// @param[in]	_buffer		バッファ
	/// @param[in]	_dataCount	保存先のバッファの場所
	/// @return		保存するバッファの終了位置
	///----------------------------------------------
	protected int SaveDataWriteReadString(bool _isSave, string[] _data, int _dataSize, byte[] _buffer, int _dataCount = 0)
	{
		int m_dataCount = _dataCount;
		HpLib_GSystem m_hpLibGameSys = SingletonMonoBehaviour<HpLib_GSystem>.Instance;

		if (_isSave)
		{
			for (int i = 0; i < _dataSize; ++i)
			{
				m_dataCount += m_hpLibGameSys.ConnectWriteString(_data[i], _buffer, m_dataCount);
			}
		}
		else
		{
			for (int i = 0; i < _dataSize; ++i)
			{
				_data[i] = m_hpLibGameSys.ConnectReadString(_buffer, m_dataCount);
				m_dataCount += m_hpLibGameSys.GetStringLength(_data[i]);
			}
		}

		return m_dataCount;
	}

	#endregion

	//-------------------------------------------

	///----------------------------------------------
	/// @brief	非同期でセーブ
	/// @param[in]	_isSave		読み書きを行うかどうか
	/// @param[in]	_fileNumber	ファイル番号
	/// @param[in]	_dataKind	保存する情報の種類(SDH参照)
	/// @param[in]	_action		セーブし終わった後に行いたい処理
	///----------------------------------------------
	public System.Collections.IEnumerator AsyncSaveGameData(bool _isSave, int _fileNumber, int _dataKind, Action _action)
	{
		//	１フレーム後に処理を行う。
		//	このたった１フレームが処理落ちしている場合においての救い。
		yield return null;

		//	データをセーブする。
		SaveGameData(_isSave, _fileNumber, _dataKind);
		_action?.Invoke();
	}


	///----------------------------------------------
	/// @brief	指定したセーブデータがあるかどうか
	/// @param[in]	_fileNumber	ファイル番号
	/// @param[in]	_dataKind	保存する情報の種類(SDH参照)
	/// @return		指定したセーブデータの有無
	///----------------------------------------------
	public bool IsCheckSaveData(int _fileNumber, int _dataKind)
	{
		return SingletonMonoBehaviour<HpLib_GSystem>.Instance.IsCheckDataFile(
			CreateSaveDataFileName(_fileNumber, _dataKind));
	}


	///----------------------------------------------
	/// @brief	セーブデータの削除
	/// @param[in]	_fileNumber	ファイル番号
	/// @param[in]	_dataKind	保存する情報の種類(SDH参照)
	/// @param[in]	_isAll		すべて削除するかどうか
	///----------------------------------------------
	public void DeleteSaveData(int _fileNumber, int _dataKind, bool _isAll = true)
	{
		///	すべて削除を行う場合
		if (_isAll)
		{
			for (int i = 0; i < SaveDataHeader.SDH.SD_KIND_ORIGINAL_ALL; ++i)
			{
				SingletonMonoBehaviour<HpLib_GSystem>.Instance.DeleteDataFile(
				CreateSaveDataFileName(_fileNumber, i));
			}
		}
		///	個別ファイル削除を行う場合
		else
		{
			SingletonMonoBehaviour<HpLib_GSystem>.Instance.DeleteDataFile(
			CreateSaveDataFileName(_fileNumber, _dataKind));
		}
	}


	///----------------------------------------------
	/// @brief	データのセーブ
	///	@param[in]	_isSave		読み書きを行うかどうか
	/// @param[in]	_fileNumber	ファイル番号
	/// @param[in]	_dataKind	保存する情報の種類(SDH参照)
	/// @return		処理が成功したかどうか
	///----------------------------------------------
	public virtual bool SaveGameData(bool _isSave ,int _fileNumber, int _dataKind)
	{
		// 一括で読み書きする情報がある場合は処理終了
		if(AllSaveLoad(_isSave ,_fileNumber ,_dataKind)) { return true; }

		int m_dataUseSize = GetSaveDataSize(_fileNumber ,_dataKind);  // バッファ数を決める

		if(m_dataUseSize <= 0) {
			return(false);
		}

		// データを取得
		byte[] m_buffer = new byte[m_dataUseSize];

		// データを読み込む
		if(_isSave == false) {
			if (SingletonMonoBehaviour<HpLib_GSystem>.Instance.LoadDataFile(CreateSaveDataFileName(_fileNumber, _dataKind), m_buffer, false) == false)
			{
				return false;
			}
		}

		//	セーブデータが異なった際の例外処理
		try
		{
			//	データを読み込む
			DataReadWrite(_isSave, _fileNumber, _dataKind, m_buffer);
		}
		catch
		{
			Util.ColorLogConsole(Util.eColorList.Red, "セーブデータが変更されているため、正常にロードが行われなかった可能性があります。");
		}

		// データを書き込む
		if (_isSave)
		{
			SingletonMonoBehaviour<HpLib_GSystem>.Instance.SaveDataFile(CreateSaveDataFileName(_fileNumber, _dataKind), m_buffer);
		}

		m_buffer = null;
		return true;
	}//SaveGameData()
}
