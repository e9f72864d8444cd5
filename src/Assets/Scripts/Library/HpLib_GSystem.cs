/*
 * Provides shared game services as a singleton component: big-endian integer and length-prefixed
 * Shift_JIS string packing in byte buffers, save files under the persistent data path, resource
 * archives from Resources/Bin split into 30 numbered slots, texture and sprite creation from
 * archive entries, a five-slot touch tracker, and a Back-key state. Touch input flows in two
 * stages: touchesBegan/Moved/Ended/Cancelled record raw positions and set pending click, flick and
 * release flags, and setClicked then moves these into the public pp*ed arrays that the check*
 * methods read, each successful check storing its slot in ctPP. allInit must run before the touch
 * methods and drSet, since it marks all slots free and allocates the debug-rectangle rows.
 * Android-only helpers use HpLibrary and work only after SetJixtuki has created it.
 */
using System;
using System.IO;
using UnityEngine;
using System.Text;

namespace UserLibrary {
	
	public class HpLib_GSystem: SingletonMonoBehaviour<HpLib_GSystem> {
		
		private const string BIN_PATH = "Bin/";
		
		private const int RESDEV_MAX = 30;
		
		/// <summary>
		/// Per slot, the data area of a loaded archive; entries are addressed through resourcePos.
		/// </summary>
		private byte[][] resourceData = new byte[30][];
		
		private int[] resourceNumber = new int[30];
		
		/// <summary>
		/// Per slot, one {offset, size} pair per entry, with the offset counted from the start of
		/// resourceData for that slot.
		/// </summary>
		private int[][][] resourcePos = new int[30][][];
		
		/// <summary>
		/// Entry names per slot, filled only by SetResourceData_2 and searched by
		/// GetResouceDataNumber.
		/// </summary>
		private string[][] resourceName = new string[30][];
		
		private int[] resourceFileSize = new int[30];
		
		private FilterMode loadFilterMode = FilterMode.Point;
		
		/// <summary>
		/// Bit values combined in button and pressing and returned by getKeyPadState; keyPressed
		/// sets only pushBack.
		/// </summary>
		public const int pushLeft = 0x10000;
		
		public const int pushUp = 0x20000;
		
		public const int pushRight = 0x40000;
		
		public const int pushDown = 0x80000;
		
		public const int pushStart = 0x100000;
		
		public const int pushBack = 0x1000000;
		
		public const int pushMenu = 0x2000000;
		
		/// <summary>
		/// Set by SetJixtuki; while false, the Java-backed branches are skipped and local fallbacks
		/// or empty results are used.
		/// </summary>
		private bool EMYURETAFLAG;
		
		private AndroidJavaObject HpLibrary;
		
		public const int TOUCH_MAX = 5;
		
		/// <summary>
		/// Touch slot index that satisfied the most recent successful check* call.
		/// </summary>
		public int ctPP;
		
		public int ppNowNumber;
		
		public float fps;
		
		protected int libVersion;
		
		public int clickTime;
		
		public int clickPremissible;
		
		public int tapTime;
		
		public bool isEnableTouch;
		
		private bool drCheck;
		
		private int drRectNumber;
		
		private bool isGrayScale;
		
		private int button;
		
		private int pressing;
		
		private bool FPScheckFlag;
		
		/// <summary>
		/// Debug outline colours indexed by the drSet colour argument: 0 touch, 1 click, 2 push, 3
		/// start.
		/// </summary>
		private int[][] drCol = new int[][] {
			new int[] { 0, 120, 255 },
			new int[] { 255, 60, 60 },
			new int[] { 200, 180, 0 },
			new int[] { 0, 255, 90 }
		};
		
		/// <summary>
		/// Pointer id held by each touch slot, or -1 when the slot is free.
		/// </summary>
		protected int[] mTouch = new int[TOUCH_MAX];
		
		/// <summary>
		/// Pending gesture flags set by touchesEnded; setClicked copies them into the public
		/// ppClicked/ppFlicked/ppReleased and clears them.
		/// </summary>
		private bool[] ppClick = new bool[TOUCH_MAX];
		
		private bool[] ppFlick = new bool[TOUCH_MAX];
		
		private bool[] ppRelease = new bool[TOUCH_MAX];
		
		public bool[] ppClicked = new bool[TOUCH_MAX];
		
		public bool[] ppFlicked = new bool[TOUCH_MAX];
		
		public bool[] ppReleased = new bool[TOUCH_MAX];
		
		/// <summary>
		/// Environment.TickCount when the touch began, or 0 when no touch is held; the check
		/// methods treat nonzero as held.
		/// </summary>
		public long[] ppTimer = new long[TOUCH_MAX];
		
		/// <summary>
		/// Start point of the touch; ppEx/ppEy hold the latest point, ppOldX/ppOldY the point
		/// before it, and ppMx/ppMy the summed movement.
		/// </summary>
		public int[] ppSx = new int[TOUCH_MAX];
		
		public int[] ppSy = new int[TOUCH_MAX];
		
		public int[] ppEx = new int[TOUCH_MAX];
		
		public int[] ppEy = new int[TOUCH_MAX];
		
		public int[] ppOldX = new int[TOUCH_MAX];
		
		public int[] ppOldY = new int[TOUCH_MAX];
		
		public int[] ppClickX = new int[TOUCH_MAX];
		
		public int[] ppClickY = new int[TOUCH_MAX];
		
		/// <summary>
		/// Slot indices gathered by checkStartRectMulti, earliest start first; ppNowNumber is their
		/// count.
		/// </summary>
		public int[] ppNow = new int[TOUCH_MAX];
		
		public int[] ppMx = new int[TOUCH_MAX];
		
		public int[] ppMy = new int[TOUCH_MAX];
		
		private float[] checkInteger = new float[TOUCH_MAX];
		
		/// <summary>
		/// Up to 256 debug rectangles as {colour, x, y, w, h}; rows are allocated in allInit.
		/// </summary>
		private int[][] drRect = new int[256][];
		
		/// <summary>
		/// Scratch buffer, slot 0 of which receives the image spliced by createPalPatImage.
		/// </summary>
		private byte[][] exBuffer = new byte[3][];

		public static string GetEncodingString( byte[] _byte ) {
			string _s = Encoding.GetEncoding("shift_jis").GetString(_byte) + "";
			return _s;
		}
	
		public static byte[] GetEncodingBytes( string _str ) {
			byte[] _s = Encoding.GetEncoding("shift_jis").GetBytes(_str);
			return _s;
		}

		void Awake() {
			// The base singleton check runs before Init.
			CheckInstance();
			Init();
		}
		
		void Init() {
		}
		
		public string ByteShiftJis( byte[] _buffer, int _pos, int _readCount ) {
			string _s = string.Empty;
			// Copies exactly _readCount bytes from _pos before decoding; Array.Copy throws if the
			// range runs past the buffer.
			byte[] _buf = new byte[_readCount];
			Array.Copy( _buffer, _pos, _buf, 0, _readCount );
			_s = GetEncodingString(_buf);
			return _s;
		}
		
		public string Pri_ByteShiftJis( byte[] _buf ) {
			return ByteShiftJis( _buf, 0, _buf.Length );
		}
		
		public byte[] GetShiftJisBytes( string _str ) {
			byte[] _b = null;
			_b = GetEncodingBytes(_str);
			return _b;
		}
		
		public byte[] GetLoadResourceBuffer( string _fileName ) {
			try {
				byte[] _ret;
				string _path = BIN_PATH + _fileName;
				// The path is relative to a Resources folder, e.g. "map" loads Resources/Bin/map.
				// A missing asset makes the cast null, so reading bytes throws and the catch
				// returns null.
				TextAsset _text = Resources.Load(_path) as TextAsset;
				_ret = _text.bytes;
				return _ret;
			} catch {
			}
			return null;
		}
		
		//buffer pos readByte  引数数分だけ上位から順番に読み込む
		public int ConnectRead( byte[] _buffer, int _pos, int _readByte ) {
			// Big-endian: each byte is shifted in below the previous ones, so 01 02 read with
			// _readByte 2 gives 0x0102 = 258. With 4 bytes and a high first byte the int turns
			// negative; with more than 4, the leading bytes are shifted out.
			int _ret = 0;
			for ( int _ii = 0; _ii < _readByte; _ii++ ) {
				_ret <<= 8;
				_ret |= (_buffer[_pos + _ii] & 0xff);
			}
			return _ret;
		}
		
		//buffer pos readByte
		public long ConnectReadL( byte[] _buffer, int _pos, int _readByte ) {
			// Same big-endian accumulation into a long, so up to 8 bytes fit.
			long _ret = 0;
			for ( int _ii = 0; _ii < _readByte; _ii++ ) {
				_ret <<= 8;
				_ret |= (_buffer[_pos + _ii] & 0xff);
			}
			return _ret;
		}
		
		public string ConnectReadString( byte[] _buffer, int _pos ) {
			string _ret = null;
			// Layout is a 2-byte big-endian byte count followed by Shift_JIS bytes: 00 03 41 42 43
			// gives "ABC". A zero count yields null, so an empty string written by
			// ConnectWriteString reads back as null.
			int _len = ConnectRead( _buffer, _pos, 2 );
			if (_len == 0) {
				return null;
			}
			
			byte[] _buf = new byte[_len];
			
			Array.Copy( _buffer, _pos + 2, _buf, 0, _len);
			
			_ret = Pri_ByteShiftJis(_buf);
			
			return _ret;
		}
		
		//_src buffer pos writeByte  引数数分だけ上位から順番に書き込む
		public void ConnectWrite( int _src, byte[] _buffer, int _pos, int _writeByte ) {
			// Writes the low _writeByte bytes of _src, most significant first: 258 with _writeByte
			// 2 gives 01 02. Higher bytes are dropped.
			int _dat = 0;
			for ( int _ii = 0; _ii < _writeByte; _ii++ ) {
				_dat = (_src >> ((_writeByte - (_ii + 1)) * 8)) & 0xff;
				_buffer[_pos + _ii] = (byte)_dat;
			}
		}

		//_src buffer pos writeByte  引数数分だけ上位から順番に書き込む
		public void ConnectWriteL( long _src, byte[] _buffer, int _pos, int _writeByte ) {
			int _dat = 0;
			for ( int _ii = 0; _ii < _writeByte; _ii++ ) {
				_dat = (int)((_src >> ((_writeByte - (_ii + 1)) * 8)) & 0xff);
				_buffer[_pos + _ii] = (byte)_dat;
			}
		}
		
		public int ConnectWriteString( string _str, byte[] _buffer, int _pos ) {
			// Null and empty both write a zero count and consume 2 bytes, the same form
			// ConnectReadString turns into null.
			if ((_str == null) ||
			    (_str.Equals( string.Empty ) == true)) {
				ConnectWrite( 0, _buffer, _pos, 2 );
				return 2; //2byteは書き込む
			}
			
			byte[] _b = GetEncodingBytes( _str );
			ConnectWrite( _b.Length, _buffer, _pos, 2 );
			
			Array.Copy( _b, 0, _buffer, _pos + 2, _b.Length );
			// Returns the bytes consumed, so a caller can advance its write position by this
			// amount.
			return _b.Length + 2;
		}
		
		/// <summary>
		/// Gives the same count ConnectWriteString would return for the same string, so a buffer
		/// can be sized before writing.
		/// </summary>
		public int GetStringLength( string _str ) {
			if ((_str == null) ||
			    (_str.Equals( string.Empty ) == true)) {
				return 2; //2byteは書き込む
			}
			
			byte[] _b = GetEncodingBytes( _str );
			return _b.Length + 2;
		}
		
		//セーブファイルのフルパスを返す
		public string GetDataFileName( string _fileName ) {
			// e.g. "save1" becomes <persistentDataPath>/save1.sav; every save helper builds its
			// path through here.
			return Application.persistentDataPath + "/" + _fileName + ".sav";
		}
		
		//データをファイルから削除する
		public bool DeleteDataFile( string _fileName ) {
			// Returns true when the file is absent too; false only when the check or delete
			// throws.
			try {
				if (File.Exists( GetDataFileName( _fileName))) {
					File.Delete( GetDataFileName( _fileName) );
				}
			} catch {
				return false;
			}
			return true;
		}

		//データをファイルにセーブする
		public bool SaveDataFile( string _fileName, byte[] _buffer ) {
			bool _ret = false;
			FileStream _fs = null ;
			try {
				// FileMode.Create truncates an existing file, so the file ends up holding exactly
				// the buffer contents.
				_fs = new FileStream( GetDataFileName(_fileName), FileMode.Create, FileAccess.Write );
				_fs.Seek( 0, SeekOrigin.Begin);
				_fs.Write( _buffer, 0, _buffer.Length);
				_ret = true;
			} catch {
			} finally {
				if (_fs != null) {
					try {
						_fs.Close();
					} catch {
					}
					_fs = null;
				}
			}
			return _ret;
		}
		
		//データをファイルからロードする
		public bool LoadDataFile( string _fileName, byte[] _buffer, bool _doCreate ) {
			bool _ret = false;
			FileStream _fs = null;
			try {
				// Reads into the caller's buffer, whose length sets how many bytes are requested.
				_fs = new FileStream( GetDataFileName(_fileName), FileMode.Open, FileAccess.Read );
				_fs.Seek( 0, SeekOrigin.Begin );
				_fs.Read( _buffer, 0, _buffer.Length );
				_ret = true;
			} catch {
				// The stream is closed before SaveDataFile reopens the same path with
				// FileMode.Create; the finally block then sees null and does nothing.
				try {
					if (_fs != null) {
						_fs.Close();
					}
					_fs = null;
				} catch {
				}
				// When opening or reading fails and _doCreate is set, the buffer is zeroed and
				// written as a new file, and the save result becomes the return value.
				if (_doCreate == true) {
					for ( int _ii = 0; _ii < _buffer.Length; _ii++ ) {
						_buffer[_ii] = 0;
					}
					_ret = SaveDataFile( _fileName, _buffer );
				}
			} finally {
				if (_fs != null) {
					try {
						_fs.Close();
					} catch {
					}
					_fs = null;
				}
			}
			return _ret;
		}
		
		/// <summary>
		/// True when the save file can be opened for reading; the stream is closed immediately.
		/// </summary>
		public bool IsCheckDataFile( string _fileName ) {
			FileStream _fs = null;
			try {
				_fs = new FileStream( GetDataFileName(_fileName), FileMode.Open, FileAccess.Read );
			} catch {
				try {
					if (_fs != null) {
						_fs.Close();
					}
					_fs = null;
				} catch {
				}
				return false;
			} finally {
				if (_fs != null) {
					try {
						_fs.Close();
					} catch {
					}
					_fs = null;
				}
			}
			return true;
		}
		
		//リソースをロードする
		public bool LoadResourceData( int _resdevNumber, string _fileName) {
			// Archive in the first layout; see SetResourceData.
			byte[] _buffer = GetLoadResourceBuffer( _fileName );
			
			if (_buffer == null) {
				return false;
			}
			
			return SetResourceData( _resdevNumber, _buffer);
		}
		
		//リソースをロードする
		public bool LoadResourceData_2( int _resdevNumber, string _fileName) {
			// Archive in the name-table layout; see SetResourceData_2.
			byte[] _buffer = GetLoadResourceBuffer( _fileName );
			
			if (_buffer == null) {
				return false;
			}
			
			return SetResourceData_2( _resdevNumber, _buffer);
		}
		
		/// <summary>
		/// Layout: 4-byte data size, 2-byte entry count N, N entries of 4-byte offset and 4-byte
		/// size, then the data. With N 2 the header is 6 + 16 = 22 bytes, so data is copied from
		/// byte 22 to the buffer end, and that tail must fit within the declared size or Array.Copy
		/// throws.
		/// </summary>
		public bool SetResourceData( int _resdevNumber, byte[] _buffer ) {
			//既に確保済のファイルは解放
			ResFree(_resdevNumber);
			
			//バイナリを使用する
			resourceFileSize[_resdevNumber] = ConnectRead( _buffer, 0, 4 );
			
			resourceData[_resdevNumber] = new byte[resourceFileSize[_resdevNumber]];
			
			resourceNumber[_resdevNumber] = ConnectRead( _buffer, 4, 2 ) & 0xffff;
			
			resourcePos[_resdevNumber] = new int[resourceNumber[_resdevNumber]][];
			
			for ( int _ii = 0; _ii < resourceNumber[_resdevNumber]; _ii++ ) {
				resourcePos[_resdevNumber][_ii] = new int[2];
				
				resourcePos[_resdevNumber][_ii][0] = ConnectRead( _buffer, _ii * 8 + 6, 4 );
				resourcePos[_resdevNumber][_ii][1] = ConnectRead( _buffer, _ii * 8 + 6 + 4, 4 );
			}
			
			Array.Copy( _buffer, 6 + (8 * resourceNumber[_resdevNumber]), resourceData[_resdevNumber],
			           0, _buffer.Length - (6 + (8 * resourceNumber[_resdevNumber])));
			
			//解放
			_buffer = null;
			//GC実行
			GC.Collect();
			
			return true;
		}
		
		/// <summary>
		/// Layout: 2-byte count N, N names each stored as a 1-byte length and Shift_JIS bytes, a
		/// 4-byte data size, N 8-byte offset/size entries, then data. Unlike SetResourceData,
		/// exactly the declared size is copied.
		/// </summary>
		public bool SetResourceData_2( int _resdevNumber, byte[] _buffer ) {
			int _nameLength;
			int _pos = 0;
			//既に確保済のファイルは解放
			ResFree(_resdevNumber);
			
			resourceNumber[_resdevNumber] = ConnectRead( _buffer, _pos, 2 ) & 0xffff;
			_pos += 2;
			
			resourcePos[_resdevNumber] = new int[resourceNumber[_resdevNumber]][];
			
			resourceName[_resdevNumber] = new string[resourceNumber[_resdevNumber]];
			
			//ファイル名をまず読み込む
			for ( int _ii = 0; _ii < resourceNumber[_resdevNumber]; _ii++ ) {
				// _pos advances past each length byte and name byte, so the following size field
				// is found only after all names are read.
				_nameLength = ConnectRead( _buffer, _pos++, 1 );
				byte[] _name = new byte[_nameLength];
				for ( int _jj = 0; _jj < _nameLength; _jj++ ) {
					_name[_jj] = (byte)(ConnectRead( _buffer, _pos++, 1 ));
				}
				resourceName[_resdevNumber][_ii] = Pri_ByteShiftJis(_name);
			}
			
			//バイナリを使用する
			resourceFileSize[_resdevNumber] = ConnectRead( _buffer, _pos, 4 );
			_pos += 4;
			
			resourceData[_resdevNumber] = new byte[resourceFileSize[_resdevNumber]];
			
			for ( int _ii = 0; _ii < resourceNumber[_resdevNumber]; _ii++ ) {
				resourcePos[_resdevNumber][_ii] = new int[2];
				resourcePos[_resdevNumber][_ii][0] = ConnectRead( _buffer, _pos, 4 );
				resourcePos[_resdevNumber][_ii][1] = ConnectRead( _buffer, _pos + 4, 4 );
				_pos += 8;
			}
			
			Array.Copy( _buffer, _pos,
			           resourceData[_resdevNumber], 0, resourceFileSize[_resdevNumber]);
			
			//解放
			_buffer = null;
			//GC実行
			GC.Collect();
			
			return true;
		}
		
		/// <summary>
		/// resourceName is left in place, but with resourceNumber 0 GetResouceDataNumber finds no
		/// match.
		/// </summary>
		public void ResFree( int _fileNumber ) {
			resourceData[_fileNumber] = null;
			resourceNumber[_fileNumber] = 0;
			resourcePos[_fileNumber] = null;
			resourceFileSize[_fileNumber] = 0;
		}
		
		/// <summary>
		/// Linear, case-sensitive search returning the first matching entry index, or -1 when the
		/// slot has no name table or no name matches.
		/// </summary>
		public int GetResouceDataNumber( int _resdevNumber, string _resDataName ) {
			if (resourceName[_resdevNumber] == null ) {
				return -1;
			}
			
			for ( int _ii = 0; _ii < resourceNumber[_resdevNumber]; _ii++ ) {
				if (resourceName[_resdevNumber][_ii].Equals( _resDataName) == true) {
					return _ii;
				}
			}
			
			return -1;
		}
		
		/// <summary>
		/// Returns a new copy of the entry, so the caller may change it without touching the slot's
		/// data.
		/// </summary>
		public byte[] GetResourceDataBuffer( int _resdevNumber, int _dataNumber ) {
			byte[] _dataBuffer;
			
			if (resourceData[_resdevNumber] == null) {
				return null;
			}
			if (_dataNumber >= resourceNumber[_resdevNumber]) {
				return null;
			}
			
			_dataBuffer = new byte[resourcePos[_resdevNumber][_dataNumber][1]];
			
			Array.Copy( resourceData[_resdevNumber], resourcePos[_resdevNumber][_dataNumber][0],
			           _dataBuffer, 0, resourcePos[_resdevNumber][_dataNumber][1]);
			
			return _dataBuffer;
		}
		
		public TextureFormat GetTextureFormat() {
			return TextureFormat.ETC2_RGBA8;
		}
		
		public static TextureFormat GetTextureFormat_2() {
			return TextureFormat.RGBA32;
		}
		
		public void TextureLoadSetting( FilterMode _mode ) {
			loadFilterMode = _mode;
		}
		
		/// <summary>
		/// Copies the entry out of the slot's data and decodes it as a centre-pivot sprite.
		/// </summary>
		public Sprite CreateResSprite( int _res, int _data ) {
			return CreateSprite( resourceData[_res],
			                    resourcePos[_res][_data][0],
			                    resourcePos[_res][_data][1]);
		}
		
		public Sprite CreateSprite( byte[] _buffer, int _index, int _size ) {
			byte[] _tmpBuffer = new byte[_size];
			
			Array.Copy( _buffer, _index, _tmpBuffer, 0, _size);
			return CreateSprite( _tmpBuffer, 0 );
		}
		
		public Sprite CreateSprite( byte[] _buffer, int _type ) {
			// The 2x2 size is only a placeholder; LoadImage resizes the texture to the decoded
			// image.
			Texture2D _tex = new Texture2D(2, 2, GetTextureFormat(), false );
			_tex.filterMode = loadFilterMode;
			_tex.LoadImage( _buffer );
			
			Sprite _spr;
			
			// Type 0 puts the pivot at the centre; any other value puts it at the bottom-left
			// corner.
			if (_type == 0) {
				_spr = Sprite.Create( _tex,
				                     new Rect( 0, 0, _tex.width, _tex.height ),
				                     new Vector2( 0.5f, 0.5f ));
			} else {
				_spr = Sprite.Create( _tex,
				                     new Rect( 0, 0, _tex.width, _tex.height ),
				                     Vector2.zero );
			}
			
			// Apply(true, true) uploads with mipmaps and drops the CPU-side copy, so the texture
			// cannot be read or changed from script afterwards.
			_tex.Apply( true, true);
			return _spr;
		}
		
		public void CreateResSpriteSlice( int _res, int _data, Sprite[] _dst,
		                                 int _pos, int _width, int _height ) {
			// Slices one archive entry into grid sprites, written into _dst starting at _pos.
			CreateSpriteSlice( resourceData[_res],
			                  resourcePos[_res][_data][0],
			                  resourcePos[_res][_data][1], _dst, _pos, _width, _height);
		}
		
		public void CreateSpriteSlice( byte[] _buffer, int _index, int _size, Sprite[] _dst,
		                              int _pos, int _width, int _height ) {
			
			byte[] _tmpBuffer = new byte[_size];
			
			Array.Copy( _buffer, _index, _tmpBuffer, 0, _size);
			CreateSpriteSlice( _tmpBuffer, 0, _dst, _pos, _width, _height);
		}
		
		/// <summary>
		/// Cells are cut from the top-left, since Unity texture y runs upward, moving right then
		/// down a row, and all sprites share one texture. Example: a 64x64 image, 32x32 cells, _dst
		/// length 4, _pos 0 gives rects at (0,32), (32,32), (0,0), (32,0), then stops when _dst is
		/// full.
		/// </summary>
		public void CreateSpriteSlice( byte[] _buffer, int _type, Sprite[] _dst,
		                              int _pos, int _width, int _height ) {
			
			Texture2D _tex = new Texture2D( 2, 2, GetTextureFormat(), false );
			_tex.filterMode = loadFilterMode;
			_tex.LoadImage( _buffer );
			
			Vector2 _vec = Vector2.zero;
			
			if (_type == 0) {
				_vec.Set( 0.5f, 0.5f );
			}
			int _count = 0;
			int _tw =  _tex.width;
			int _th =  _tex.height;
			int _x = 0;
			int _y = 0;
			int _size = _dst.Length;
			
			//横方向に存在するテクスチャ格子数
			int _3xMax = _tw / _width;
			_y = _th - _height;
			
			for (; ;) {
				_dst[_pos + _count] = Sprite.Create( _tex,
				                                    new Rect( _x, _y, _width, _height ),
				                                    _vec );
				
				if (++_count + _pos >= _size) {
					break;
				}
				
				_x += _width;
				// A cell that would pass the right edge starts a new row; the loop also ends when
				// the rows run out, leaving the rest of _dst untouched.
				if ((_x + _width) > _tw) {
					_x = 0;
					_y -= _height;
					if (_y < 0) {
						break;
					}
				}
			}
			
			_tex.Apply( true, true );
		}
		
		void Start() {
		}
		
#region 文字列操作系
		/// <summary>
		/// Thresholds are in milliseconds and pixels: a click must end within 500 ms and move under
		/// 20 px, and a release must end within 750 ms. All slots start free.
		/// </summary>
		public void allInit(int _fps) {
			ctPP = 0;
			ppNowNumber = 0;
			drCheck = false;
			for ( int _ii = 0; _ii < drRect.Length; _ii++ ) {
				drRect[_ii] = new int[5];
			}
			
			fps = 20.0f;
			// The fps field takes the argument; the 20 assigned above is always replaced.
			fps = _fps;
			clickTime = 500;
			clickPremissible = 20;
			tapTime = 750;
			isEnableTouch = true;
			
			for ( int _ii = 0; _ii < TOUCH_MAX; _ii++) {
				mTouch[_ii] = -1;
			}
			
			isGrayScale = false;
			FPScheckFlag = false;
		}
		
		public int getMTouch(int idnum) {
			return mTouch[idnum];
		}
		
		public void setLibVersion(int version) {
			libVersion = version;
		}
		
		public byte[] getLoadMountBuffer(string fileName) {
			byte[] buf;
			buf = null;
			return buf;
		}
		
		public bool loadMountData(int resdevNumber, string mountPath, string fileName) {
			byte[] _buffer = getLoadMountBuffer(mountPath + "/" + fileName);
			
			if (_buffer == null) {
				return false;
			}
			
			return SetResourceData(resdevNumber, _buffer);
		}
		
		public string strSwap(string baseString, string swapString, string setString) {
			int position;
			while(0 <= (position = baseString.IndexOf(swapString))) {
				baseString = baseString.Substring( 0, position ) + setString + baseString.Substring( position + swapString.Length );
			}
			return baseString;
		}
		
		/// <summary>
		/// Pads with spaces to num bytes as measured in Shift_JIS, so a double-byte character
		/// counts twice: "あ" with num 4 is 2 bytes and gains 2 spaces. With EMYURETAFLAG set, the
		/// byte count comes from the Java side.
		/// </summary>
		public string addSpace(string mozi, int num) {
			byte[] _moziBuf;
			if (EMYURETAFLAG) {
				_moziBuf = HpLibrary.Call<byte[]>("returnShiftJisBytes", new object[]{mozi});
			} else {
				_moziBuf = GetEncodingBytes(mozi);
			}
			for (int jj = num - _moziBuf.Length; jj > 0; jj--) {
				mozi += " ";
			}
			return mozi;
		}
		
		/// <summary>
		/// Right-aligns the number with leading spaces: (7, 3) gives "  7". Text already num
		/// characters or longer is returned unchanged.
		/// </summary>
		public string addSSpace(int mozis, int num) {
			int len;
			string tmp = mozis + "";
			for (len = num - tmp.Length; len > 0; len--) {
				tmp = " " + tmp;
			}
			return tmp;
		}
		
		/// <summary>
		/// Zero-pads on the left: (42, 5) gives "00042".
		/// </summary>
		public string addZero(int mozis, int num) {
			int len;
			string tmp = mozis + "";
			for (len = num - tmp.Length; len > 0; len--) {
				tmp = "0" + tmp;
			}
			return tmp;
		}
		
		/// <summary>
		/// Clamps to an upper bound; minSave below clamps to a lower bound.
		/// </summary>
		public int maxSave(int valume, int max) {
			if (valume > max) {
				return max;
			}
			return valume;
		}
		
		public int minSave(int valume, int min) {
			if (valume < min) {
				return min;
			}
			return valume;
		}
#endregion
		
		//バッファからUnityロード
		public HpLib_Image createResImage(int _res, int _data) {
			return createImage( resourceData[_res],
			                   resourcePos[_res][_data][0],
			                   resourcePos[_res][_data][1]);
		}
		
		//バッファからUnityロード
		public HpLib_Image createImage(byte[] buffer, int index, int size) {
			return createImage(buffer, index, size, 0);
		}
		
		public HpLib_Image createImage(byte[] _buffer, int _index, int _size, int _kind) {
			Texture2D tmpTex = new Texture2D(2, 2);
			tmpTex.LoadImage(_buffer);
			tmpTex.filterMode = FilterMode.Bilinear;
			
			
			HpLib_Image image = new HpLib_Image();
			
			try {
				//背景は無条件で作成
				image.bg = new Texture2D(0, 0, TextureFormat.RGBA32, false);
				byte[] bgBuf = new byte[_size];
				Array.Copy(_buffer, _index, bgBuf, 0, _size);
				image.bg.LoadImage(bgBuf);
				return image;
			} catch {
			}
			return null;
		}
		
		public HpLib_Image createResIDImage(string fileName) {
			HpLib_Image image = new HpLib_Image();
			
			try {
				string filePath = "texture/" + fileName;
				// A missing asset makes Resources.Load return null without throwing, so the image
				// is still returned with bg null.
				Texture2D tmp = Resources.Load(filePath) as Texture2D;
				image.bg = tmp;
				return image;
			} catch {
			}
			return null;
		}
		
		public Texture2D createRes2DIDImage(string fileName) {
			try{
				string filePath = "texture/" + fileName;
				return Resources.Load(filePath) as Texture2D;
			} catch {
			}
			return null;
		}
		
		private void makeResourceImage(HpLib_Image image, int id, bool saveID) {
		}
		
		public void freeImage(HpLib_Image image) {
			if (image == null) {
				return;
			}
			image.release();
			// Clears only this method's parameter; the caller keeps its own reference to the
			// released image.
			image = null;
		}
		
		protected void remakeImage() {
		}

		protected void freeAllImage() {
		}
		
		protected void releaseAllImage() {
		}
		
		public void setGrayScale(bool grayScale) {
			isGrayScale = grayScale;
		}
		
		protected void initImageList() {
		}
		
		private int entryImageList(HpLib_Image image) {
			return -1;
		}
		
		protected void deleteImageList(HpLib_Image image) {
		}
		
		/// <summary>
		/// Drops latched clicks and releases, for example after a screen change; flicks are left as
		/// they are.
		/// </summary>
		public void ppClr() {
			for ( int _ii = 0; _ii < TOUCH_MAX; _ii++ ) {
				ppClicked[_ii] = false;
				ppReleased[_ii] = false;
			}
		}
		/// <summary>
		/// pos is the slot index 0 to 4 and id the pointer id. Start, end and previous points all
		/// begin at the touch point and the movement sums at zero, and a nonzero ppTimer marks the
		/// slot as held.
		/// </summary>
		public void touchesBegan(int pos, int id, int x, int y) {
			mTouch[pos] = id;
			ppSx[pos] = x;
			ppSy[pos] = y;
			ppOldX[pos] = x;
			ppOldY[pos] = y;
			ppEx[pos] = x;
			ppEy[pos] = y;
			ppMx[pos] = 0;
			ppMy[pos] = 0;
			ppTimer[pos] = Environment.TickCount;
		}
		
		public void clickCancel() {
			for ( int _ii = 0; _ii < TOUCH_MAX; _ii++ ) {
				ppTimer[_ii] = 0;
			}
		}
		
		public void touchesEnded(int pos, int id, int x, int y) {
			// An end arriving for a free slot is ignored, so no gesture is raised without a
			// matching begin.
			if (mTouch[pos] < 0) {
				return;
			}
			
			// The distance test uses the last moved position, before this event's point is stored.
			// Start (100,100), last move (110,105), end after 300 ms: 10 and 5 are both under 20,
			// so a click is recorded at the end coordinates.
			if ((Environment.TickCount - ppTimer[pos] < clickTime)
			    && (Math.Abs(ppEx[pos] - ppSx[pos]) < clickPremissible)
			    && (Math.Abs(ppEy[pos] - ppSy[pos]) < clickPremissible)) {
				ppClick[pos] = true;
				ppClickX[pos] = x;
				ppClickY[pos] = y;
			}
			
			ppOldX[pos] = ppEx[pos];
			ppOldY[pos] = ppEy[pos];
			ppEx[pos] = x;
			ppEy[pos] = y;
			
			ppMx[pos] += (ppEx[pos] - ppOldX[pos]);
			ppMy[pos] += (ppEy[pos] - ppOldY[pos]);
			
			// Any touch shorter than tapTime counts as a release whatever its distance;
			// checkPushRect applies the position test.
			if (Environment.TickCount - ppTimer[pos] < tapTime) {
				ppRelease[pos] = true;
				checkInteger[0] = ppTimer[pos];
				checkInteger[1] = Time.time;
			}
			// A flick needs the same time limit as a click plus a final point that differs from
			// the start point.
			if (Environment.TickCount - ppTimer[pos] < clickTime) {
				if ((ppEx[pos] != ppSx[pos]) || (ppEy[pos] != ppSy[pos])) {
					ppFlick[pos] = true;
				}
			}
			
			// Freeing the slot here ends checkTouch and checkTouchRect for this touch in the same
			// frame.
			ppTimer[pos] = 0;
			mTouch[pos] = -1;
		}
		
		/// <summary>
		/// Updates the latest point and adds this step to the summed movement; the slot's free
		/// state is not checked.
		/// </summary>
		public void touchesMoved(int pos, int x, int y) {
			ppOldX[pos] = ppEx[pos];
			ppOldY[pos] = ppEy[pos];
			ppEx[pos] = x;
			ppEy[pos] = y;
			
			ppMx[pos] += (ppEx[pos] - ppOldX[pos]);
			ppMy[pos] += (ppEy[pos] - ppOldY[pos]);
		}
		
		/// <summary>
		/// Frees the slot without raising any click, flick or release.
		/// </summary>
		public void touchesCancelled(int pos) {
			if (mTouch[pos] < 0) {
				return;
			}
			
			mTouch[pos] = -1;
			ppTimer[pos] = 0;
		}
		
		/// <summary>
		/// Call once per frame before the check methods: gestures from the last frame become
		/// visible and stay visible until the next call.
		/// </summary>
		public void setClicked() {
			for ( int _ii = 0; _ii < TOUCH_MAX; _ii++ ) {
				ppFlicked[_ii] = false;
				if (ppFlick[_ii]) {
					ppFlicked[_ii] = true;
				}
				ppFlick[_ii] = false;
				
				ppClicked[_ii] = false;
				if (ppClick[_ii]) {
					ppClicked[_ii] = true;
				}
				ppClick[_ii] = false;
				
				ppReleased[_ii] = false;
				if (ppRelease[_ii]) {
					ppReleased[_ii] = true;
				}
				ppRelease[_ii] = false;
			}
		}
		
		public void enableTouch() {
			isEnableTouch = true;
		}
		
		public void disableTouch() {
			isEnableTouch = false;
		}
		
		/// <summary>
		/// Hit test is inclusive on all edges, [x, x+w] by [y, y+h], against the latched click
		/// point. The debug rectangle is recorded even when touch is disabled.
		/// </summary>
		public bool checkClickRect(int x, int y, int w, int h) {
			if (drCheck) {
				drSet(1, x, y, w, h);
			}
			for ( int _ii = 0; _ii < TOUCH_MAX; _ii++ ) {
				if (checkClickRectOne(_ii, x, y, w, h)) {
					return true;
				}
			}
			return false;
		}
		
		public bool checkClickRectOne(int i, int x, int y, int w, int h) {
			if (!isEnableTouch) {
				return false;
			}
			
			if (i < 0 || i >= TOUCH_MAX) {
				return false;
			}
			if (!ppClicked[i]) {
				return false;
			}
			if (ppClickX[i] < x) {
				return false;
			}
			if (ppClickX[i] > x + w) {
				return false;
			}
			if (ppClickY[i] < y) {
				return false;
			}
			if (ppClickY[i] > y + h) {
				return false;
			}
			ctPP = i;
			return true;
		}
		
		public bool checkClick() {
			if (!isEnableTouch) {
				return false;
			}
			for ( int _ii = 0; _ii < TOUCH_MAX; _ii++ ) {
				if (!ppClicked[_ii]) {
					continue;
				}
				ctPP = _ii;
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// True while any slot holds a touch, regardless of position.
		/// </summary>
		public bool checkTouch() {
			if (!isEnableTouch) {
				return false;
			}
			for ( int _ii = 0; _ii < TOUCH_MAX; _ii++ ) {
				if (ppTimer[_ii] != 0) {
					return true;
				}
			}
			return false;
		}
		
		public bool checkPushRect(int x, int y, int w, int h, bool bigCheck) {
			// Grows the rectangle before the test: with w 100, x moves 5 left (100/10 - 5) and w
			// grows by 30, so the hit range becomes x-5 to x+125.
			if (bigCheck) {
				x -= w / 10 - 5;
				y -= h / 10 - 5;
				w += w * 2 / 10 + 10;
				h += h * 2 / 10 + 10;
			}
			return checkPushRect(x, y, w, h);
		}
		
		public bool checkPushRect(int x, int y, int w, int h) {
			if (drCheck) {
				drSet(2, x, y, w, h);
			}
			
			for ( int _ii = 0; _ii < TOUCH_MAX; _ii++ ) {
				if (checkPushRectOne(_ii, x, y, w, h)) {
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// A push needs a latched release whose start point and end point both lie inside the
		/// rectangle.
		/// </summary>
		public bool checkPushRectOne(int j, int x, int y, int w, int h) {
			if (!isEnableTouch) {
				return false;
			}
			
			if (j < 0 || j >= TOUCH_MAX) {
				return false;
			}
			if (!ppReleased[j]) {
				return false;
			}
			if (ppSx[j] < x) {
				return false;
			}
			if (ppSx[j] > x + w) {
				return false;
			}
			if (ppSy[j] < y) {
				return false;
			}
			if (ppSy[j] > y + h) {
				return false;
			}
			
			if (ppEx[j] < x) {
				return false;
			}
			if (ppEx[j] > x + w) {
				return false;
			}
			if (ppEy[j] < y) {
				return false;
			}
			if (ppEy[j] > y + h) {
				return false;
			}
			ctPP = j;
			return true;
		}
		
		public bool checkStartRect(int x, int y, int w, int h) {
			if (drCheck) {
				drSet(3, x, y, w, h);
			}
			
			if (!isEnableTouch) {
				return false;
			}
			
			for ( int _ii = 0; _ii < TOUCH_MAX; _ii++ ) {
				if (checkStartRectOne(_ii, x, y, w, h)) {
					ctPP = _ii;
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// True while a held touch that began inside the rectangle continues, wherever it has moved
		/// since.
		/// </summary>
		public bool checkStartRectOne(int num, int x, int y, int w, int h) {
			if (!isEnableTouch) {
				return false;
			}
			
			if (num < 0 || num >= TOUCH_MAX) {
				return false;
			}
			if (ppTimer[num] == 0) {
				return false;
			}
			if (ppSx[num] < x) {
				return false;
			}
			if (ppSx[num] > x + w) {
				return false;
			}
			if (ppSy[num] < y) {
				return false;
			}
			if (ppSy[num] > y + h) {
				return false;
			}
			ctPP = num;
			return true;
		}
		
		public bool checkTouchRect(int x, int y, int w, int h) {
			if (drCheck) {
				drSet(0, x, y, w, h);
			}
			for ( int _ii = 0; _ii < TOUCH_MAX; _ii++ ) {
				if (checkTouchRectOne(_ii, x, y, w, h)) {
					ctPP = _ii;
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// True while a held touch is currently inside the rectangle, wherever it began.
		/// </summary>
		public bool checkTouchRectOne(int num, int x, int y, int w, int h) {
			if (!isEnableTouch) {
				return false;
			}
			if (num < 0 || num >= TOUCH_MAX) {
				return false;
			}
			if (ppTimer[num] == 0) {
				return false;
			}
			if (ppEx[num] < x) {
				return false;
			}
			if (ppEx[num] > x + w) {
				return false;
			}
			if (ppEy[num] < y) {
				return false;
			}
			if (ppEy[num] > y + h) {
				return false;
			}
			ctPP = num;
			return true;
		}
		
		/// <summary>
		/// Returns 2 for a click inside, 1 for a held touch currently inside, 0 otherwise. With
		/// debug on it records the rectangle twice, colour 0 here and colour 1 through
		/// checkClickRect.
		/// </summary>
		public int checkTouchTapRect(int x, int y, int w, int h) {
			if (drCheck) {
				drSet(0, x, y, w, h);
			}
			if (!isEnableTouch) {
				return 0;
			}
			if (checkClickRect(x, y, w, h)) {
				return 2;
			}
			for ( int _ii = 0; _ii < TOUCH_MAX; _ii++ ) {
				if (ppTimer[_ii] == 0) {
					continue;
				}
				if (ppEx[_ii] < x) {
					continue;
				}
				if (ppEx[_ii] > x + w) {
					continue;
				}
				if (ppEy[_ii] < y) {
					continue;
				}
				if (ppEy[_ii] > y + h) {
					continue;
				}
				ctPP = _ii;
				return 1;
			}
			return 0;
		}
		
		/// <summary>
		/// Collects every held touch that began inside into ppNow, ordered by start time, and
		/// returns the count.
		/// </summary>
		public int checkStartRectMulti(int x, int y, int w, int h) {
			if (!isEnableTouch) {
				return 0;
			}
			ppNowNumber = 0;
			for ( int _ii = 0; _ii < TOUCH_MAX; _ii++ ) {
				if (ppTimer[_ii] == 0) {
					continue;
				}
				if (ppSx[_ii] < x) {
					continue;
				}
				if (ppSx[_ii] > x + w) {
					continue;
				}
				if (ppSy[_ii] < y) {
					continue;
				}
				if (ppSy[_ii] > y + h) {
					continue;
				}
				int n;
				int num = _ii;
				// Insertion step: whenever a stored slot started later than the carried one they
				// swap, and the later one is carried onward to the tail. Stored [slot 2 at t=300]
				// plus slot 0 at t=100 gives [0, 2].
				for ( n = 0; n < ppNowNumber; n++ ) {
					if (ppTimer[ppNow[n]] > ppTimer[num]) {
						int wk = ppNow[n];
						ppNow[n] = num;
						num = wk;
					}
				}
				ppNow[n] = num;
				ppNowNumber++;
			}
			return ppNowNumber;
		}
		
		/// <summary>
		/// Rows accumulate across calls until drReset sets the count back to zero.
		/// </summary>
		private void drSet(int color, int x, int y, int w, int h) {
			drRect[drRectNumber][0] = color;
			drRect[drRectNumber][1] = x;
			drRect[drRectNumber][2] = y;
			drRect[drRectNumber][3] = w;
			drRect[drRectNumber][4] = h;
			drRectNumber++;
		}
		
		public void drReset() {
			drRectNumber = 0;
		}
		
		public void drDraw(HpLib_Graphics g) {
			for ( int _ii = 0; _ii < drRectNumber; _ii++ ) {
				// Outlines are drawn at alpha 196, and full alpha is restored after the loop.
				g.setColor(drCol[drRect[_ii][0]][0], drCol[drRect[_ii][0]][1], drCol[drRect[_ii][0]][2], 196);
				g.drawRect(drRect[_ii][1], drRect[_ii][2], drRect[_ii][3], drRect[_ii][4]);
			}
			g.setAlpha(255);
		}
		
		public void setDebugRect(bool onoff) {
			drCheck = onoff;
		}
		
#region keyPad
		bool fPBtn = false;
		
		
		/// <summary>
		/// button is a one-shot press returned once and then cleared; pressing stays set until
		/// keyReleased clears its bit.
		/// </summary>
		public int getKeyPadState() {
			int key = 0;
			if (fPBtn) {
				key |= button;
				button = 0;
			}
			key |= pressing;
			return key;
		}
		
		
		public void flushKeyState() {
			button = 0;
			pressing = 0;
		}
		
		
		/// <summary>
		/// Only Escape is handled; other keys return before fPBtn is set.
		/// </summary>
		public void keyPressed(KeyCode keyCode) {
			switch (keyCode) {
				/* BackKey */
			case KeyCode.Escape:
				Debug.Log( "keyPressed -----------------Escape");
				button = pushBack;
				pressing |= pushBack;
				break;
				
			default:
				return;
			}
			
			fPBtn = true;
		}
		
		
		public void keyReleased(KeyCode keyCode) {
			switch (keyCode) {
				/* BackKey */
			case KeyCode.Escape:
				pressing &= (~pushBack);
				break;
				
			default:
				return;
			}
		}
#endregion
		
		/// <summary>
		/// Ping-pong index: timer counts 0 to max-1 and back. With max 4, timers 0 to 7 give
		/// 0,1,2,3,3,2,1,0; timer 5 gives (5/4)%2 = 1, so 4-1-1 = 2.
		/// </summary>
		public int getReturnPos(int timer, int max) {
			return (timer % max) * (1 - ((timer / max) % 2)) + (max - 1 - (timer % max)) * ((timer / max) % 2);
		}
		
		public bool WWSaveDataFile(string fileName, byte[] buffer, string key) {
			bool ret = false;
			return ret;
		}
		
		public bool WWLoadDataFile(string fileName, byte[] buffer, string key) {
			bool ret = false;
			return ret;
		}
		
		/// <summary>
		/// Returns 0 unless SetJixtuki has run; otherwise returns the result of the Java call.
		/// </summary>
		public int reachable(AndroidJavaObject context) {
			int ret = 0;
			if (EMYURETAFLAG) {
				ret = HpLibrary.Call<int>("reachable", new object[]{context});
			}
			return ret;
		}
		
		/// <summary>
		/// Splices a palette entry into a pattern entry. The palette entry's first byte, read as
		/// 0-255, gives palSize, the number of leading pattern bytes kept in front. Pattern of 1000
		/// bytes, palSize 40, palette entry of 97 bytes: output is pattern[0..40), palette[1..97),
		/// pattern[40..1000), 1096 bytes, decoded by createImage.
		/// </summary>
		public HpLib_Image createPalPatImage(int palFile, int palNum, int patFile,
		                                     int patNum) {
			int hedLen = 0;
			int datLen = 0;
			int palSize = 0;
			int imageSize = 0;
			
			//palette 先頭１byte
			hedLen = resourcePos[palFile][palNum][1] - 1;
			//pattern image Size
			datLen = resourcePos[patFile][patNum][1];
			palSize = resourceData[palFile][resourcePos[palFile][palNum][0]];
			
			exBuffer[0] = null;
			exBuffer[0] = new byte[datLen + hedLen];
			
			Array.Copy(resourceData[patFile], resourcePos[patFile][patNum][0],
			           exBuffer[0], 0, palSize);
			Array.Copy(resourceData[patFile], resourcePos[patFile][patNum][0]+ palSize ,
			           exBuffer[0], palSize + hedLen, resourcePos[patFile][patNum][1] - palSize );
			Array.Copy(resourceData[palFile], resourcePos[palFile][palNum][0]+ 1,
			           exBuffer[0], palSize, resourcePos[palFile][palNum][1] - 1);
			return createImage( exBuffer[0], 0, datLen + hedLen );
		}
		
		/// <summary>
		/// Builds a tagged string rather than padding: ("abc", 5) gives "abc＠5".
		/// </summary>
		public string addSpaceList(string mozi, int num) {
			mozi = mozi + "＠" + num;
			return mozi;
		}
		
		/// <summary>
		/// Tagged form with the width first: (7, 3) gives "＠-3 7".
		/// </summary>
		public string addSSpaceList(int mozis, int num) {
			string text = string.Empty;
			text = "＠-" + num + " " + mozis;
			return text;
		}
		
		/// <summary>
		/// Enables the Java-backed paths; InitService, startSetup and unbind call through HpLibrary
		/// and so need this to run first.
		/// </summary>
		public void SetJixtuki() {
			EMYURETAFLAG = true;
			HpLibrary = new AndroidJavaObject("jp.co.melretor.ranmaru.Android_HpLibSystem");
		}
		
		public bool returnJixtuki() {
			return EMYURETAFLAG;
		}
		
		public void ReleaseResouce() {
			// Starts an asynchronous unload of assets nothing references; the operation is not
			// awaited here.
			Resources.UnloadUnusedAssets();
		}
		
		/// <summary>
		/// Returns an empty string unless SetJixtuki has run, otherwise the text returned by the
		/// Java side.
		/// </summary>
		public string httpGetData(string sUrl) {
			string _retString = string.Empty;
			if (EMYURETAFLAG) {
				string _st = HpLibrary.Call<string>( "httpGetData", new object[]{sUrl} );
				_retString = _st;
			}
			return _retString;
		}
		
		public void MeshChange(GameObject obj, Mesh meshsh) {
			if (obj == null) {
				return;
			}
			// obj must carry a SkinnedMeshRenderer; sharedMesh swaps the mesh used by that
			// renderer.
			SkinnedMeshRenderer skin = obj.GetComponent<SkinnedMeshRenderer>();
			skin.sharedMesh = meshsh;
		}
		
		public long retuCurTimeMill() {
			// Milliseconds since system start, the same clock used for ppTimer.
			return Environment.TickCount;
		}
		
		public void InitService(AndroidJavaObject context) {
			HpLibrary.CallStatic( "InitService", new object[]{context} );
		}
		
		public void startSetup() {
			HpLibrary.CallStatic("startSetup" );
		}
		
		public void unbind() {
			HpLibrary.CallStatic("unbind" );
		}
		
#region FPS Check
		
		public float updateInterval;
		private float accum = 0.0f;
		private float frames = 0;
		private float timeleft;
		private float fps_debug;
		
		private float lastCollect = 0;
		private float lastCollectNum = 0;
		private float delta = 0;
		private float lastDeltaTime = 0;
		private int allocRate = 0;
		private int lastAllocMemory = 0;
		private float lastAllocSet;
		private int allocMem = 0;
		private int collectAlloc = 0;
		private int peakAlloc = 0;
		
		/// <summary>
		/// When flag is false the stats are left as they are and DebugProc does nothing.
		/// lastAllocSet starts at -9999 so the first DebugProc call samples memory at once.
		/// </summary>
		public void DebugInit( bool flag ) {
			FPScheckFlag = flag;
			if (FPScheckFlag == false) {
				return;
			}
			updateInterval = 0.5f;
			accum = 0.0f;
			frames = 0;
			fps_debug = 0;
			
			lastCollect = 0;
			lastCollectNum = 0;
			delta = 0;
			lastDeltaTime = 0;
			allocRate = 0;
			lastAllocMemory = 0;
			lastAllocSet = -9999;
			allocMem = 0;
			collectAlloc = 0;
			peakAlloc = 0;
			timeleft = updateInterval;
		}
		
		public void DebugProc() {
			if (FPScheckFlag == false) {
				return;
			}
			timeleft -= Time.deltaTime;
			// Sums per-frame rates; over 0.5 s at 60 fps, 30 frames each add 60, and 1800 / 30
			// gives 60.
			accum += Time.timeScale / Time.deltaTime;
			++frames;
			
			// Update interval
			if (timeleft <= 0.0) {
				fps_debug = accum / frames;
				timeleft = updateInterval;
				accum = 0.0f;
				frames = 0;
			}
			
			// A change in the gen-0 collection count records the time since the previous
			// collection and the memory in use just before it.
			int collNum = GC.CollectionCount(0);
			
			if (lastCollectNum != collNum) {
				lastCollectNum = collNum;
				delta = Time.realtimeSinceStartup - lastCollect;
				lastCollect = Time.realtimeSinceStartup;
				lastDeltaTime = Time.deltaTime;
				collectAlloc = allocMem;
			}
			
			allocMem = (int)GC.GetTotalMemory(false);
			
			peakAlloc = allocMem > peakAlloc ? allocMem : peakAlloc;
			
			// Every 0.3 s, stores memory growth since the last sample; a negative difference, as
			// after a collection, leaves allocRate unchanged.
			if (Time.realtimeSinceStartup - lastAllocSet > 0.3f) {
				int diff = allocMem - lastAllocMemory;
				lastAllocMemory = allocMem;
				lastAllocSet = Time.realtimeSinceStartup;
				if (diff >= 0) {
					allocRate = diff;
				}
			}
		}
#endregion
	}
}
