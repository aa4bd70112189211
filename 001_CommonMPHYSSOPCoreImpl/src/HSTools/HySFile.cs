/*
 * Wraps one FileStream for a path set at construction and uses it to open files, read and write
 * text lines, read and write raw binary blocks, seek, and serialize whole objects with
 * BinaryFormatter. Open must succeed first, because every read and write goes through the stream
 * it stores. The text methods wrap that same stream in a StreamReader or StreamWriter on first
 * use, and the wrapper stays until Close. Close releases the writer, then the reader, then the
 * stream; Delete, Term and a CREATE_NEW Open call it when needed. Most methods return 0 for
 * success and -1 for failure instead of throwing, and deserialization is limited by a nested
 * binder.
 */
using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.Interface.HSTools;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.CoreImpl.HSData;


using System;									// .NETの基本クラス
using System.Collections.Generic;				// 汎用コレクション
using System.Text;

using System.IO;								// ファイルシステム
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

namespace CommonMP.HYSSOP.CoreImpl.HSTools
{
	//##################################################################################################
	/// <summary>
    /// データファイルの読み書きを行うクラス
	/// </summary>
	//##################################################################################################
    public class HySFile : HySIOStream, HySRoot
    {

		#region ●●● モード識別情報 enum ●●●

		//================================================================
		/// <summary>
		/// ファイルオープン時の動作の指定
		/// </summary>
		//================================================================
        public enum OPEN_MODE
        {
			/// <summary>「FileMode.CreateNew」に相当。</summary>
            CREATE_NEW = 1,		
		
			/// <summary>「FileMode.Create」に相当。</summary>
            CREATE,				
			
			/// <summary>「FileMode.Open」に相当。</summary>
            OPEN,			
			
			/// <summary>「FileMode.OpenOrCreate」に相当。</summary>
            OPEN_OR_CREAT,	
			
			/// <summary>「FileMode.Truncate」に相当。</summary>
            TRANCATE,		
			
			/// <summary>「FileMode.Append」に相当。</summary>
            APPEND,

			/// <summary>読み込み（「FileMode.Open」）。</summary>
            READ,

			/// <summary>書き込み（「FileMode.Create」）。</summary>
            WRITE,

			/// <summary>末尾への追記（「FileMode.Append」）。</summary>
            RW_RANDOM,

			/// <summary>新規作成、既存なら失敗（「FileMode.CreateNew」）。</summary>
            NEW
        };


		//================================================================
		/// <summary>
		/// ファイルの読み書きモードの指定
		/// </summary>
		//================================================================
        public enum READ_WRITE_MODE
        {
			/// <summary>「FileAccess.Read」に相当。</summary>
            READ = 1,		

			/// <summary>「FileAccess.Write」に相当。</summary>
            WRITE,			

			/// <summary>「FileAccess.ReadWrite」に相当。</summary>
            READ_WRITE,

			/// <summary>テキスト（読み書きはオープンモードに従う）。</summary>
            UNICODE,

			/// <summary>テキスト（読み書きはオープンモードに従う）。</summary>
            TEXT_MODE
        };


		//================================================================
		/// <summary>
		/// ディレクトリ作成の有無
		/// </summary>
		//================================================================
        public enum DIRECTORY_MODE
        {
			/// <summary>ディレクトリ作成しない＜デフォルト＞</summary>
			NOT_MK_DIR = 0,

			/// <summary>ディレクトリを作成する</summary>
            MK_DIR,

			/// <summary>ディレクトリを作成する</summary>
            MAKE,

			/// <summary>ホームからの相対パス（作成しない）</summary>
            RELATIVE_GYM,

			/// <summary>フルパス（作成しない）</summary>
            FULL_PATH,

			/// <summary>相対パス（作成しない）</summary>
            RELATIVE_PATH
        };
		#endregion


		//================================================================
		/// <summary>
		/// 初期化
		/// </summary>
		//================================================================
		public HySFile()
		{
			// The default constructor leaves the file name null, so Open returns -1 unless Init
			// with a name is called later.
			Init();
		}


		//================================================================
		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="csFileName">
		/// <para>[in] ファイル名</para>
		/// </param>
		//================================================================
		public HySFile( HySString csFileName )
		{
			Init(csFileName);
		}


		//================================================================
		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="csFileName">
		/// <para>[in] ファイル名</para>
		/// </param>
		//================================================================
		public HySFile( string csFileName )
		{
			// The plain string is wrapped in a HySString and passed to Init, which turns it back
			// into a string.
			Init( new HySString(csFileName) );
		}


		//================================================================
		/// <summary>
		/// 初期化処理
		/// </summary>
		//================================================================
		protected void Init()
		{
			// Only the stream is cleared; the file name keeps whatever value it already has.
			m_csFile = null;
		}


		//================================================================
		/// <summary>
		/// 初期化処理
		/// </summary>
		/// <param name="csFileName">
		/// <para>[in] ファイル名</para>
		/// </param>
		//================================================================
		protected void Init( HySString csFileName )
		{
			m_csFile = null ;
			// The name is stored as a plain string; a null csFileName throws here because ToString
			// is called on it.
			m_csFileName = csFileName.ToString();
		}


		//================================================================
		/// <summary>
		/// 終了処理
		/// </summary>
		//================================================================
		public void Term()
		{
			// Term only closes an open stream, so calling it when nothing is open, or after Close,
			// does nothing.
			if( m_csFile != null )
			{
				Close() ;
			}
		}


		//================================================================
		/// <summary>
		/// ファイルストリームを開く
		/// </summary>
		/// <param name="lFiMode">
		/// <para>[in] ファイルオープンモード</para>
		/// </param>
		/// <param name="lAcMode">
		/// <para>[in] 読み書きモード</para>
		/// </param>
		/// <param name="lDirMode">
		/// <para>[in] ディレクトリ作成有無</para>
        /// <para>       HySFile.NOT_MK_DIR  : ディレクトリを作成しない</para>
        /// <para>       HySFile.MK_DIR      : ディレクトリを作成する</para>
		/// </param>
		//================================================================
		public long Open( OPEN_MODE lFiMode, READ_WRITE_MODE lAcMode, DIRECTORY_MODE lDirMode)
		{
			// Returns 0 when the stream is open, and -1 for a missing name, an undefined directory
			// mode, a failed delete or any exception, which is logged. Open modes below READ are
			// cast straight to FileMode, whose values 1 to 6 match CREATE_NEW to APPEND. READ,
			// WRITE, RW_RANDOM and NEW index FILE_MODE instead; for example WRITE (8) minus READ
			// (7) gives index 1, which is FileMode.Create. Access READ, WRITE and READ_WRITE cast
			// to FileAccess 1 to 3, while UNICODE and TEXT_MODE become Read with OPEN_MODE.READ
			// and Write otherwise. While the file is open, other openers may only read it.
			long lRes = 0L;

			//==========================================================
			// ファイルパスの確認
			//==========================================================
			if( m_csFileName == null )
			{
				//[ファイルパス指定なし]
				return -1L;
			}
			// An empty name is rejected before any file system call, because FileStream would
			// throw on it.
			if( m_csFileName.Length == 0 )
			{
				//[有効なファイルパスなし]
				return -1L;
			}


			// Everything that touches the file system runs inside this try, so failures become -1
			// instead of exceptions.
			try
			{
				//==========================================================
				// ディレクトリ作成
				//==========================================================
				if( lDirMode == DIRECTORY_MODE.MK_DIR || lDirMode == DIRECTORY_MODE.MAKE )
				{
                    if (!File.Exists(System.IO.Path.GetDirectoryName(m_csFileName)))
					{
						// Splitting on both separators counts the path parts. A bare name such as
						// "a.csv" gives one part and no directory is created, while "out/a.csv"
						// gives two parts and creates "out".
						string[] matches = m_csFileName.Split('\\', '/');
						
						if( matches.LongLength > 1 ){
                            // CreateDirectory also creates every missing parent, and does nothing
                            // if the directory already exists.
                            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(m_csFileName));
						}
					}
				}
				else if( !Enum.IsDefined(typeof(DIRECTORY_MODE), lDirMode) )
				{
					//==========================================================
					// 無効なディレクトリ指定子
					//==========================================================
					return -1L;
				}


				//==========================================================
				// 作成モードの場合、ファイルが存在する場合は削除する
				//==========================================================
				if( lFiMode == OPEN_MODE.CREATE_NEW && Exist() == true )
				{
					// With CREATE_NEW an existing file is removed first, so the FileMode.CreateNew
					// open below does not fail on it; Delete also closes this instance's stream.
					lRes = Delete();

					if( lRes == -1L )
					{
						return -1L;
					}
				}


				//==========================================================
				//ﾌｧｲﾙｽﾄﾘｰﾑ
				//==========================================================
				m_csFile = new FileStream( m_csFileName,
										   lFiMode < OPEN_MODE.READ ? (System.IO.FileMode)lFiMode : FILE_MODE[lFiMode - OPEN_MODE.READ],
										   lAcMode < READ_WRITE_MODE.UNICODE ? (System.IO.FileAccess)lAcMode : lFiMode == OPEN_MODE.READ ? FileAccess.Read : FileAccess.Write,
										   System.IO.FileShare.Read);

				if( m_csFile == null ) 
				{
					return -1L;
				}
			}
			catch( Exception ex )
			{
                // The log line carries the path and the full exception text.
                HySLog.LogOut(HySLog.TRIAL_RUN, m_csFileName + "==>" + ex.ToString());
				return -1L;
			}

			return lRes;
		}


		//================================================================
		// Closes the current stream and releases any resources (such as
		// sockets and file handles) associated with the current stream.
		// Instead of calling this method, ensure that the stream is 
		// properly disposed.
		//================================================================
		//－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－
		// 戻り値：　0L … 正常終了
		// 　　　：　-1L .... 異常終了
		//================================================================
		public long Close()
		{
			// Starts at -1, so closing when no stream is open reports failure.
			long lRes = -1L;

            if (m_csFile != null)
			{
				lRes = 0L;

                //============================
                // バッファの解放
                //============================
                // 書き込みを先に閉じる（読み込みを閉じるとファイルストリームも閉じるため）
                if (m_csStreamWriter != null)
                {
                    // Both wrappers are set to null so that the next text call builds a fresh one
                    // on whatever stream Open creates next.
                    m_csStreamWriter.Close();
                    m_csStreamWriter = null;
                }
                if (m_csStreamReader != null)
                {
                    m_csStreamReader.Close();
                    m_csStreamReader = null;
                }

                //============================
                // Fileストリームの解放
                //============================
                m_csFile.Close();
                // Clearing the field marks the instance as closed, which Term, WriteText,
                // SeekBinary and the serialization methods check.
                m_csFile = null;
			}

			return lRes;
		}


		//================================================================
		// Closes the stream and deletes the file.
		//================================================================
		//－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－
		// 戻り値：　0L … 正常終了
		// 　　　：　-1L .... 異常終了
		//================================================================
		public long Delete()
		{
			// Returns -1 when the file does not exist or is in use. Only IOException is caught, so
			// other exceptions from File.Delete reach the caller.
			long lRes = -1L;


			if( Exist() == true )
			{
				// The stream is closed first so that this instance's own handle does not block the
				// delete.
				Close();

			    try
			    {
			        System.IO.File.Delete( m_csFileName );
			        lRes = 0L;
			        
			    }
			    catch(System.IO.IOException ex)
			    {
			        Console.WriteLine("{0}:ファイル使用中", ex.GetType().Name);
			    }

			}

			return lRes;
		}


		//================================================================
		// Check exist file.
		//================================================================
		//－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－
		// 戻り値：　true  .... ファイルが存在している
		// 　　　：　false .... ファイルが存在していない
		//================================================================
		public bool Exist()
		{
			// A null or empty name simply yields false here.
			return System.IO.File.Exists( m_csFileName );
		}


		//================================================================
		// Get file size
		//================================================================
		//－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－－
		// 戻り値：　-1L .... 異常終了
		// 　　　：　正常時;ファイルサイズ
		//================================================================
		public long GetFileSize()
		{
			// Returns -1 rather than 0 for a missing file, so an existing empty file can be told
			// apart from no file.
			long lRes = -1L;
			
			if( Exist() )
			{
				System.IO.FileInfo csFi = new System.IO.FileInfo( m_csFileName );

				lRes = csFi.Length;
			}

			return lRes;
		}


		//================================================================
		/// <summary>
		/// ファイルにデータ（Serialize）を書き込む
		/// </summary>
		/// <param name="csData">
		/// <para>[in] データインターフェース</para>
		/// </param>
		//================================================================
		public bool DataWrite(HySDataRoot csData)
		{
			// Returns false only when SerializeAndSave reports -1 because no stream is open;
			// serializer exceptions are not caught and reach the caller.
			bool bRes = true;

			long lRes = SerializeAndSave(csData);

			if (lRes < 0)
			{
				bRes = false;
			}
			return bRes;
		}


		//================================================================
		/// <summary>
		/// ファイルのデータ（Serialize）を読み込む
		/// </summary>
		//================================================================
		public HySDataRoot DataRead()
		{
			// The as cast yields null when nothing is open or when the stored object is not a
			// HySDataRoot.
			HySDataRoot csData = LoadAndDeserialize() as HySDataRoot;

			HySVersionManagement csVersion = csData as HySVersionManagement ;

			if( csVersion != null )
			{
				// Objects that manage their own version get PostDeserialize called after the whole
				// graph has been read, before the caller sees them.
				csVersion.PostDeserialize() ;
			}

			return csData;
		}


		//================================================================
		/// <summary>
		/// テキストの書き込み
		/// </summary>
		/// <param name="csString">
		/// <para>[in] 文字列データ</para>
		/// </param>
		//================================================================
		public long WriteText(HySString csString)
		{
			//==========================================================
			// 文字列の存在チェック			
			//==========================================================
			if( ( csString == null ) || ( m_csFile == null ) )
			{
				// Writing needs both a string and an open stream; neither is created here.
				return -1L;
			}

			try
			{
				if( m_csStreamWriter == null ) 
				{
					// The writer is built once on the open stream with Encoding.Default and is
					// reused by later calls until Close.
					m_csStreamWriter = new StreamWriter( m_csFile, Encoding.Default);
				}
				
				m_csStreamWriter.WriteLine(csString.ToString());
				// Flushing after each line pushes the text into the FileStream at once, so if a
				// later line fails, the earlier lines are already written.
				m_csStreamWriter.Flush();
			}
			catch( Exception ex )
			{
				HySLog.LogOut(HySLog.TRIAL_RUN, ex.Message.ToString());
				return -1L;
			}

			return 0L;
		}


		//================================================================
		/// <summary>
		/// テキストの読み込み
		/// </summary>
		/// <param name="csString">
		/// <para>[out] 文字列データ</para>
		/// </param>
		/// <returns>
		/// <para>正常:1L[1行読み込み]</para>
		/// <para>正常:0L[null（読み込み終了）]</para>
		/// <para>エラー:-1L</para>
		/// </returns>
		//================================================================
		public long ReadText(ref HySString csString)
		{
			// Starts at 1, meaning one line was read; it becomes 0 at end of input.
			long lRes = 1L;

		    // csString must not be null, because SetChar is called on it before the try block.
		    csString.SetChar("");
		    string sbuf = null;

			try
			{
				if( m_csStreamReader == null ) 
				{
					// The existence check runs only when the reader is first created, and it tests
					// the path, not whether the stream is open.
					if( !System.IO.File.Exists(m_csFileName) )
					{
						return -1L;
					}

					//文字コード：文字セットの既定
					m_csStreamReader = new StreamReader(m_csFile, Encoding.Default);
				}
				
				string sTmpbuf = m_csStreamReader.ReadLine();
				
				if( sTmpbuf != null )
				{
					sbuf = sTmpbuf;
				}
				else
				{
					// At end of input csString is set to null, not to an empty string, and 0 is
					// returned.
					lRes = 0L;
				}
				
				csString.SetChar(sbuf);
			}
			catch( Exception ex )
			{
                HySLog.LogOut(HySLog.TRIAL_RUN, m_csFileName + "==>" + ex.Message.ToString());
				return -1L;
			}

			return lRes;
		}


		//================================================================
		/// <summary>
		/// テキストの書き込み
		/// </summary>
		/// <param name="csString">
		/// <para>[in] 文字列</para>
		/// </param>
		/// <returns>
		/// <para>正常:0L</para>
		/// <para>エラー:-1L</para>
		/// </returns>
		//================================================================
		public long WriteText(string csString)
		{
			try
			{
				if( m_csStreamWriter == null ) 
				{
					if( m_csFile != null )
					{
						m_csStreamWriter = new StreamWriter( m_csFile, Encoding.Default);
					}
					else
					{
						// Returns -1 without creating anything when no stream is open.
						return -1L;
					}
				}

				// Unlike the HySString overload, this one accepts a null string and writes an
				// empty line for it.
				m_csStreamWriter.WriteLine(csString);
				m_csStreamWriter.Flush();
			}
			catch( Exception ex )
			{
				HySLog.LogOut(HySLog.TRIAL_RUN, ex.Message.ToString());
				return -1L;
			}

			return 0L;
		}


		//================================================================
		/// <summary>
		/// テキストの読み込み
		/// </summary>
		/// <param name="csString">
		/// <para>[out] 文字列</para>
		/// </param>
		/// <returns>
		/// <para>正常:1L[1行読み込み]</para>
		/// <para>正常:0L[null（読み込み終了）]</para>
		/// <para>エラー:-1L</para>
		/// </returns>
		//================================================================
		public long ReadText(ref string csString)
		{
			long lRes = 1L;

		    // The ref string is reset first. After the last line it ends as null with 0 returned;
		    // otherwise it holds the line without its line break.
		    csString = "";
		    string sbuf = null;

			try
			{
				if( m_csStreamReader == null ) 
				{
					if( !System.IO.File.Exists(m_csFileName) )
					{
						return -1L;
					}

					m_csStreamReader = new StreamReader(m_csFile, Encoding.Default);
				}
				
				string sTmpbuf = m_csStreamReader.ReadLine();
				if( sTmpbuf != null )
				{
					sbuf = sTmpbuf;
				}
				else
				{
					lRes = 0L;
				}
				
				csString = sbuf;
			}
			catch( Exception ex )
			{
				HySLog.LogOut(HySLog.TRIAL_RUN, m_csFileName + "==>" + ex.Message.ToString());
				return -1L;
			}

			return lRes;
		}


		//================================================================
		/// <summary>
		/// エンドの終端をチェックを行う（テキスト）
		/// </summary>
		/// <returns>
		/// <para>正常:0,エンド終端</para>
		/// <para>正常:-1L,エンド行未</para>
		/// </returns>
		//================================================================
		public long FEof()
		{
			long lRes = -1L;

			// FEof shares the reader with ReadText, so a reader created here is the one later
			// ReadText calls use; the stream must already be open.
			if (m_csStreamReader == null) m_csStreamReader = new StreamReader(m_csFile, Encoding.Default);

			//End Of File.（行を読み捨てないよう先読みのみ）
			if (m_csStreamReader.Peek() < 0)
			{
				// Peek returns -1 at end without consuming a character, so the next ReadText still
				// gets the pending line. Note that this method returns 0 for end and -1 for more
				// data.
				lRes = 0L;
			}
			return lRes;
		}


		//================================================================
		/// <summary>
		/// バイナリファイルの書き込み
		/// </summary>
		/// <param name="pvWrite">
		/// <para>[in] 書き込みバッファ</para>
		/// </param>
		/// <param name="lSize">
		/// <para>[in] 書き込み単位サイズ</para>
		/// </param>
		/// <param name="lCount">
		/// <para>[in] 書き込みを行う個数</para>
		/// </param>
		//================================================================
		public long WriteBinary( byte[] pvWrite, long lSize, long lCount )
		{
			try
			{
				// Writes lSize * lCount bytes from the start of pvWrite; for example 8 and 3 write
				// 24 bytes. The product is cast to int, and with no stream open the call throws
				// into the catch and returns -1.
				m_csFile.Write( pvWrite, 0, (int)( lCount * lSize ) );
				m_csFile.Flush();
			}
			catch( Exception ex )
			{
				HySLog.LogOut(HySLog.TRIAL_RUN, m_csFileName + "==>" + ex.Message.ToString());
				return -1L;
			}

			return 0L;
		}


		//================================================================
		/// <summary>
		/// バイナリファイルの読み込み
		/// </summary>
		/// <param name="pvRead">
		/// <para>[out] 読み出しブファー</para>
		/// </param>
		/// <param name="lSize">
		/// <para>[in]読み出し単位サイズ</para>
		/// </param>
		/// <param name="lCount">
		/// <para>[in] 読み出しを行う個数</para>
		/// </param>
		//================================================================
		public long ReadBinary( ref byte[] pvRead, long lSize, long lCount )
		{
			//==========================================================
			// ファイルストリームからの読み込み
			//==========================================================
			try
			{
				// Success needs a single Read call to return every requested byte. For example,
				// asking for 4 * 10 = 40 bytes when only 25 remain returns -1. The buffer must
				// hold at least that many bytes.
				if( m_csFile.Read( pvRead, 0, (int)( lSize * lCount ) ) < (int)( lSize * lCount ) )
				{
					//[指定サイズを読み込めない（ファイル終端）]
					return -1L;
				}
			}
			catch( Exception ex )
			{
				HySLog.LogOut(HySLog.TRIAL_RUN, ex.Message.ToString());
				return -1L;
			}

			return 0L;
		}


		//================================================================
		/// <summary>
		/// ファイルポインタの移動（バイナリ）
		/// </summary>
		/// <param name="lOrigin">
		/// <para>[in] FILE_Seek_SET(0)</para>
		/// <para>[in] FILE_Seek_CUR(1)</para>
		/// <para>[in] FILE_Seek_END(2)</para>
		/// </param>
		/// <param name="lOffset">
		/// <para>[in] オフセット</para>
		/// </param>
		/// <returns>
		/// <para>正常:0L</para>
		/// <para>エラー:-1L</para>
		/// </returns>
		//================================================================
		public long SeekBinary( long lOrigin, long lOffset )
		{

			//==========================================================
			// ファイルカーソルの移動
			//==========================================================
			if( m_csFile != null )
			{
				// Origins 0, 1 and 2 map to Begin, Current and End. Any other origin moves nothing
				// but still returns 0, and exceptions from Seek are not caught.
				if( lOrigin == 0L )
				{
					//[ファイルの先頭を基準にシークする]
					m_csFile.Seek(lOffset, System.IO.SeekOrigin.Begin);
				}
				if( lOrigin == 1L )
				{
					//[シークする開始位置として、現在の位置を使用]
					m_csFile.Seek(lOffset, System.IO.SeekOrigin.Current);
				}
				if( lOrigin == 2L )
				{
					//[ファイルの末尾を基準にシークする]
					m_csFile.Seek(lOffset, System.IO.SeekOrigin.End);
				}
				return 0L;
			}

			return -1L;
		}


		//================================================================
		/// <summary>
		/// Serialize関数
		/// </summary>
		/// <param name="csObj">
		/// <para>[in] 出力するオブジェクト</para>
		/// </param>
		//================================================================
		public long SerializeAndSave(object csObj)
		{
			// Returns -1 when no stream is open. The object is written at the stream's current
			// position, so several objects can follow one another in one file.
			if (m_csFile != null)
			{
				//==========================================================
				// 出力しているオブジェクトが、継承したクラスでもシリアライズを
				// 行う場合は、ベースとなったクラスに[Serializable]属性を付加するだけで
				// 継承したクラスにも[Serializable]属性を適応させる事が出来る
				//==========================================================
				BinaryFormatter bf;
				// A fresh formatter with default settings is used, and any serialization exception
				// reaches the caller.
				bf = new BinaryFormatter();
	
				//==========================================================
				// Do Serialize.
				//==========================================================
				bf.Serialize(m_csFile, csObj);
				return 0L;
			}

			return -1L;
		}


		//================================================================
		/// <summary>
		/// Deserialize関数
		/// </summary>
		//================================================================
		public object LoadAndDeserialize()
		{
			object csObj = null;
			if (m_csFile != null)
			{
				BinaryFormatter bf;
				bf = new BinaryFormatter();
				// The binder is attached before Deserialize, so every type named in the stream
				// must pass HySFileBinder before an object of it is created.
				bf.Binder = new HySFileBinder();

				//==========================================================
				// Do Deserialize.
				//==========================================================
				csObj = bf.Deserialize(m_csFile);
			}

			// Null when no stream is open. Otherwise one object is read from the current position,
			// so repeated calls return objects in the order SerializeAndSave wrote them.
			return csObj;
		}


		//================================================================
		/// <summary>
		/// ディレクトリ内の全てのファイル削除を行う
		/// </summary>
		//================================================================
		public void AllFileDelleteInDirectory()
		{
			// Here the stored name is treated as a directory. If it is not an existing directory
			// nothing happens; otherwise only files directly inside it are deleted, not those in
			// subdirectories.
			if( System.IO.Directory.Exists(m_csFileName) == true )
			{
				string[] matches = System.IO.Directory.GetFiles( m_csFileName );

				foreach( string s in matches )
				{
					System.IO.File.Delete( s );
				}
			}
		}


		//================================================================
		/// <summary>
		/// ディレクトリ内の指定した文字全てのファイル削除を行う
		/// </summary>
		/// <param name="SeachPattern">
		/// <para>[in] 検索する文字列</para>
		/// </param>
		//================================================================
		public void AllFileDelleteInDirectory( HySString SeachPattern )
		{
			if( System.IO.Directory.Exists(m_csFileName) == true )
			{
				// SeachPattern is a GetFiles wildcard such as "*.csv"; a null pattern throws from
				// ToString.
				string[] matches = System.IO.Directory.GetFiles( m_csFileName, SeachPattern.ToString() );

				foreach( string s in matches )
				{
					System.IO.File.Delete( s );
				}
			}
		}


		//================================================================
		/// <summary>
		/// Deserialize で読む型の制限：プログラム自身とモデルライブラリの型、
		/// およびそれらが持つ基本型・コレクションのみを読み、その他の型は例外とする
		/// </summary>
		//================================================================
		private class HySFileBinder : SerializationBinder
		{
			public override Type BindToType(string csAssemblyName, string csTypeName)
			{
				// The type is resolved from its assembly-qualified name with throwOnError set, so
				// a type that cannot be found throws instead of returning null.
				Type csType = Type.GetType(csTypeName + ", " + csAssemblyName, true);
				if( !IsAllowed(csType) )
				{
					// Throwing here stops Deserialize before any object of a rejected type is
					// built.
					throw new SerializationException("読み込めない型です: " + csType.FullName);
				}
				return csType;
			}

			private static bool IsAllowed(Type csType)
			{
				// Arrays, pointers and by-ref types are judged by their element type; for example
				// MyData[] is allowed exactly when MyData is.
				if( csType.HasElementType )
				{
					return IsAllowed(csType.GetElementType());
				}
				// Every generic argument must pass as well, so a List of int passes while a List
				// of FileInfo fails on its argument.
				foreach( Type csArg in csType.GetGenericArguments() )
				{
					if( !IsAllowed(csArg) )
					{
						return false;
					}
				}
				// Types from assemblies that are neither in the global assembly cache nor the core
				// library are allowed as a whole.
				if( !csType.Assembly.GlobalAssemblyCache && csType.Assembly != typeof(object).Assembly )
				{
					//[標準ライブラリ以外（プログラム自身とモデルライブラリ）]
					return true;
				}
				// From standard libraries, only the two collection namespaces, primitives, enums
				// and the listed string, object, decimal, DateTime and TimeSpan types are
				// accepted.
				return csType.Namespace == "System.Collections" || csType.Namespace == "System.Collections.Generic"
					|| csType.IsPrimitive || csType.IsEnum || csType == typeof(string) || csType == typeof(object)
					|| csType == typeof(decimal) || csType == typeof(DateTime) || csType == typeof(TimeSpan);
			}
		}

		/// <summary>
		/// READ, WRITE, RW_RANDOM, NEW に対応する FileMode
		/// </summary>
		private static readonly FileMode[] FILE_MODE = { FileMode.Open, FileMode.Create, FileMode.Append, FileMode.CreateNew };

		/// <summary>
		/// テキスト読み込みストリーム
		/// </summary>
		private StreamReader m_csStreamReader;

		/// <summary>
		/// テキスト書き込みストリーム
		/// </summary>
		private StreamWriter m_csStreamWriter;

		/// <summary>
		/// ファイルストリーム
		/// </summary>
		protected FileStream m_csFile;

		/// <summary>
		/// ファイル名
		/// </summary>
		private string m_csFileName;

    }

}
