/*
 * Reads a CSV file of two-dimensional grids, one grid per time, into a list of CSVDim2Recorde
 * blocks. The caller opens the file and passes it in. ReadCSVFile reads four header lines (class
 * name, a keyword line, the two sizes, a blank line) and then creates a new CSVDim2Recorde for
 * each block until the file ends or a block fails. Each block reads its time line and then hands
 * one line to each of its m_lDim2 CSVRowData rows, each of which fills m_lDim1 values. All three
 * classes stamp their version at construction and check it again after deserialization.
 */
using System;
using System.Runtime.Serialization;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
    /// <summary>
    ///		実装：CSV ２次元データファイルフォーマットの実装クラス。
    /// </summary>
    [Serializable]
    public class HySCSVFileDim2Data : HySDataRoot, 
                                      HySVersionManagement,
                                      IDeserializationCallback
    {
        /// <summary>
        ///		Ｘ座標でいう０の座標の次元数
        /// </summary>
        protected long m_lDim1;

        /// <summary>
        ///		Ｙ座標でいう０の座標の次元数
        /// </summary>
        protected long m_lDim2;

        /// <summary>
        ///		データリスト
        /// </summary>
        protected HySDataLinkedList m_csDataList = new HySDataLinkedList();

        /// <summary>
        ///		時刻を表すキーワード
        /// </summary>
        public readonly string TIME_SERIAL = "時系列";

        /// <summary>
        ///		逆シリアル化したバージョン
        /// </summary>
        private string m_sDecodedVersion;

        /// <summary>
        ///		コンストラクタ
        /// </summary>
        public HySCSVFileDim2Data()
        {
			// New objects start at the current version so PostDeserialize finds nothing to
			// upgrade.
			SetNowVersion();
		}

        /// <summary>
        ///		CSV ファイルから、２次元データを読み込む
        /// </summary>
        /// <param name="csFile">ファイル</param>
        /// <returns>-1 : エラー　0以上 : 読み込んだブロック数</returns>
        public virtual long ReadCSVFile(HySFile csFile)
        {
			// Starts at -1 and later becomes the count of blocks read; the list is cleared first,
			// so after a failure it holds only blocks from this call.
			long lError = -1;

			// データリストをクリアする。
			m_csDataList.Clear();

			HySString sLine = new HySString();
			string[] sValue;

			// 一行目(クラス名読み込み)
			if (csFile.ReadText(ref sLine) > 0)
			{
				try
				{
					sValue = sLine.ToString().
						Split(new char[] {','});
					if (!sValue[0].Equals(GetClassName().ToString()))
					{
						return lError;
					}
				}
				catch
				{
					lError = -1;
				}
			}

			// 二行目(次元を表す言葉の読み込み)
			if (csFile.ReadText(ref sLine) > 0)
			{
				try
				{
					sValue = sLine.ToString().
						Split(new char[] {','});

					// A second line with fewer than two fields throws here, and the read returns
					// -1.
					TIME_SERIAL.Equals(sValue[1]);
				}
				catch
				{
					return lError;
				}
			}
			
			// 三行目(次元数読み込み)
			if (csFile.ReadText(ref sLine) > 0)
			{
				try
				{
					sValue = sLine.ToString().
						Split(new char[] {','});
					m_lDim1 = System.Convert.ToInt32(
								sValue[1]);
					m_lDim2 = System.Convert.ToInt32(
								sValue[3]);
				}
				catch
				{
					return lError;
				}
			}

			// 四行目(空行読み込み)
			csFile.ReadText(ref sLine);

			CSVDim2Recorde csRecorde = null;
			long lRet = 0;

			// From here lError counts accepted blocks, starting at 0.
			lError = 0;
			// Each pass builds a new block sized from the header and lets it read from the file's
			// current position.
			while(true)
			{
				// CSVDim2Recorde インスタンス作成
				csRecorde = new CSVDim2Recorde(m_lDim1, m_lDim2);

				// 読み込み
				lRet = csRecorde.ReadCSVFile(csFile);

				// 読み込めたらリストに追加
				if (lRet > 0)
				{
					// A block returning 1 has read its time line and all of its rows, so it is
					// kept.
					m_csDataList.AddLast(csRecorde);
					++lError;
				}
				// エラーならば終了
				else if (lRet < 0)
				{
					// A parse failure in any block makes the whole call return -1, though earlier
					// blocks stay in m_csDataList.
					lError = -1;
					break;
				}
				// 文字列が戻ってこなかったら、ループを抜ける。
				else if (lRet == 0)
				{
					// 0 means the file ended, either before a time line or partway through a
					// block's rows; a partial block is dropped and the blocks read so far are
					// returned as the count.
					break;
				}
			}

			return lError;
        }

        /// <summary>
        ///		読み込んだ座標次元の取得
        /// </summary>
        /// <param name="lDim1">ｘ座標
        ///				<para>０の値のときの要素番号</para></param>
        /// <param name="lDim2">y座標
        ///				<para>０の値のときの要素番号</para></param>
        public virtual void GetDimention(ref long lDim1, ref long lDim2)
        {
			lDim1 = m_lDim1;
			lDim2 = m_lDim2;
		}

        /// <summary>
        ///		読み込んだデータリストの取得
        /// </summary>
        /// <returns>データリスト
        ///			<para>HySCSVFileDim2Data.CSVDim2Recorde が格納されている。</para></returns>
        public virtual HySDataLinkedList GetDataList()
        {
			// Returns the list itself, so changes by the caller affect this object, and a later
			// ReadCSVFile clears it.
			return m_csDataList;
		}

        /// <summary>
        ///		クラス名
        /// </summary>
        /// <returns>HySCSVFileDim2Data</returns>
		protected virtual HySString GetClassName()
		{ 
			return new HySString("HySCSVFileDim2Data");
		}
		
        /// <summary>
        ///		逆シリアル化したバージョンを取得する
        /// </summary>
        /// <returns>逆シリアル化したバージョン</returns>
		public string GetDecodedVersion()
		{
			return m_sDecodedVersion;
		}

        /// <summary>
        ///		現バージョンを取得する
        /// </summary>
        /// <returns>現バージョン</returns>
		public string GetNowVersion()
		{
			return "1.00";
		}

        /// <summary>
        ///		逆シリアル化したバージョンに現バージョンをセットする
        /// </summary>
		public void SetNowVersion()
		{
			m_sDecodedVersion = GetNowVersion();
		}

        /// <summary>
        ///		バージョンアップを行う
        /// </summary>
		public virtual void PostDeserialize()
		{
			// Only 1.00 exists and needs no conversion; any other stored value is restamped as
			// current.
			if (GetDecodedVersion() != GetNowVersion())
			{
				switch(GetDecodedVersion())
				{
					case "1.00":
						break;
				}

				SetNowVersion();
			}
		}

        /// <summary>
        ///		OnDeserialization オーバーライド（逆シリアル化直後にコール）
        /// </summary>
        /// <param name="csObj">オブジェクト</param>
        void IDeserializationCallback.OnDeserialization(System.Object csObj)
	    {
	        PostDeserialize();
	    }

        /// <summary>
        ///		Csv ファイルから一ブロックのデータを保持するクラス
        /// </summary>
        [Serializable]
        public class CSVDim2Recorde : HySDataRoot, 
                                        HySVersionManagement,
										IDeserializationCallback
        {
            /// <summary>
            ///		時刻
            /// </summary>
            protected HySTime m_csTime;

            /// <summary>
            ///		保持するデータ
            ///		<para>長さはＹ軸の長さ</para>
            /// </summary>
            protected CSVDim2Recorde.CSVRowData[] m_dRowData;

			/// <summary>
			///		逆シリアル化したバージョン
			/// </summary>
			private string m_sDecodedVersion;

            /// <summary>
            ///		コンストラクタ隠し
            /// </summary>
            protected CSVDim2Recorde()
            {
				SetNowVersion();
			}

            /// <summary>
            ///		コンストラクタ
            /// </summary>
            /// <param name="lDim1">Ｘ軸の次元数</param>
            /// <param name="lDim2">Ｙ軸の次元数</param>
            public CSVDim2Recorde(long lDim1, long lDim2)
            {
				SetNowVersion();

				// m_dRowData holds lDim2 rows, each sized for lDim1 values, so sizes 10 and 5 give
				// five rows of ten doubles.
				m_dRowData = new CSVDim2Recorde.CSVRowData[lDim2];

				for (long i = 0; i < lDim2; ++i)
				{
					m_dRowData[i] = new CSVDim2Recorde.CSVRowData(lDim1);
				}
			}

            /// <summary>
            ///		CSV ファイルの読み込み
            /// </summary>
            /// <param name="csFile">ファイル</param>
            /// <returns>-1 : エラー　0 : データなし　1 : 成功</returns>
            public virtual long ReadCSVFile(HySFile csFile)
            {
				// Stays 0 if no line is left to read, which tells the caller the file has ended.
				long lError = 0;
				long lRet = 0;

				HySString sLine = new HySString();
				string[] sValue;

				if (csFile.ReadText(ref sLine) > 0)
				{
					// A line was read, so the result is success unless a later step fails.
					lError = 1;

					try
					{
						sValue = sLine.ToString().
										Split(new char[] {','});

                    	// 時刻をセットする
						m_csTime = HySCalendar.CreateTime(sValue[0]);
						// Only field 0 of the time line is used, as the block's time; a null
						// result from CreateTime counts as an error.
						if (m_csTime == null)
						{
							lError = -1;
							return lError;
						}

                    	// 値を CSVRowData クラスに読み込む
						for (int i = 0; i < m_dRowData.Length; ++i)
                    	{
                        	// Each row reads the next line of the file, so a block spans one time
                        	// line plus m_dRowData.Length value lines. The first row returning 0
                        	// or -1 ends the block with that code.
                        	lRet = m_dRowData[i].ReadCSVFile(csFile);
							if (lRet < 1)
							{
								lError = lRet;
                            	break;
                        	}
                    	}
                	}
					// 例外キャッチ
					catch
					{
						// Any exception while reading the block gives -1.
						lError = -1;
					}
            	}

				return lError;
			}

            /// <summary>
            ///		読み込んだ時刻の取得
            /// </summary>
            /// <returns>時刻</returns>
            public virtual HySTime GetTime()
            {
				// Null until ReadCSVFile has read a time line.
				return m_csTime;
			}

            /// <summary>
            ///		読み込んだ値の取得
            /// </summary>
            /// <returns>値</returns>
            public virtual HySCSVFileDim2Data.CSVDim2Recorde.CSVRowData[] GetData()
            {
				// Returns the row array itself, not a copy.
				return m_dRowData;
			}

            /// <summary>
            ///		逆シリアル化したバージョンを取得する
            /// </summary>
            /// <returns>逆シリアル化したバージョン</returns>
			public string GetDecodedVersion()
			{
				return m_sDecodedVersion;
			}

            /// <summary>
            ///		現バージョンを取得する
            /// </summary>
            /// <returns>現バージョン</returns>
			public string GetNowVersion()
			{
				return "1.00";
			}

            /// <summary>
            ///		逆シリアル化したバージョンに現バージョンをセットする
            /// </summary>
			public void SetNowVersion()
			{
				m_sDecodedVersion = GetNowVersion();
			}

            /// <summary>
            ///		バージョンアップを行う
            /// </summary>
			public virtual void PostDeserialize()
			{
				// Same handling as the outer class: 1.00 needs no conversion, and any differing
				// value is restamped.
				if (GetDecodedVersion() != GetNowVersion())
				{
					switch(GetDecodedVersion())
					{
						case "1.00":
							break;
					}

					SetNowVersion();
				}
			}

            /// <summary>
            ///		OnDeserialization オーバーライド（逆シリアル化直後にコール）
            /// </summary>
            /// <param name="csObj">オブジェクト</param>
            void IDeserializationCallback.OnDeserialization(System.Object csObj)
			{
				PostDeserialize();
			}

            /// <summary>
            ///     2 次元データの値を格納する
            /// </summary>
            [Serializable]
            public class CSVRowData : HySDataRoot, 
										HySVersionManagement,
										IDeserializationCallback
            {
                /// <summary>
                ///		データが格納
                ///		<para>長さはＸ軸の長さ</para> 
                /// </summary>
                protected double[] m_dData;

				/// <summary>
				///		逆シリアル化したバージョン
				/// </summary>
				private string m_sDecodedVersion;

                /// <summary>
                ///		コンストラクタ隠し
                /// </summary>
                protected CSVRowData()
                {
					SetNowVersion();
				}

                /// <summary>
                ///		コンストラクタ
                /// </summary>
                /// <param name="lDim">Ｘ軸の次元数</param>
                public CSVRowData(long lDim)
                {
					SetNowVersion();

					// One double per column, each starting at 0.0.
					m_dData = new double[lDim];
                }

                /// <summary>
                ///		CSV ファイルの読み込み
                /// </summary>
                /// <param name="csFile">ファイル</param>
                /// <returns>-1 : エラー　0 : データなし　1 : 成功</returns>
                public virtual long ReadCSVFile(HySFile csFile)
                {
					// 0 means no line was left; a read line turns it into 1, or -1 on a parse
					// error.
					long lError = 0;

					HySString sLine = new HySString();
					if (csFile.ReadText(ref sLine) > 0)
					{
						lError = 1;

						try
						{
							// カンマ区切りで数値を設定していく。
							string[] sValue = sLine.ToString().
												Split(new char[] {','});

							// Field 0 is skipped and value i comes from field i + 1. Missing
							// fields become 0.0 and extra ones are ignored, so with 3 columns
							// r,1.5,2 gives {1.5, 2, 0.0}.
							for (int i = 0; i < m_dData.Length; ++i)
							{
								// Doubleの長さが足りなかったら、足りなかった分は
								// 初期化していく。
								if (i + 1 < sValue.Length)
								{
									m_dData[i] = Double.Parse(sValue[i + 1]);
								}
								else
								{
									m_dData[i] = 0.0;
								}
							}
						}
						catch
						{
							// An unparsable field gives -1, leaving the values already parsed in
							// m_dData.
							lError = -1;
						}
                	}

					return lError;
				}

                /// <summary>
                ///		読み込んだ値を取得する
                /// </summary>
                /// <returns>お読み込んだ値</returns>
                public virtual double[] GetData()
                {
					// Returns the array itself, so callers see and can change the stored values.
					return m_dData;
				}

                /// <summary>
                ///		逆シリアル化したバージョンを取得する
                /// </summary>
                /// <returns>逆シリアル化したバージョン</returns>
				public string GetDecodedVersion()
				{
					return m_sDecodedVersion;
				}

                /// <summary>
                ///		現バージョンを取得する
                /// </summary>
                /// <returns>現バージョン</returns>
				public string GetNowVersion()
				{
					return "1.00";
				}

                /// <summary>
                ///		逆シリアル化したバージョンに現バージョンをセットする
                /// </summary>
				public void SetNowVersion()
				{
					m_sDecodedVersion = GetNowVersion();
				}

                /// <summary>
                ///		バージョンアップを行う
                /// </summary>
				public virtual void PostDeserialize()
				{
					// Only 1.00 exists and needs no conversion; any differing value is restamped
					// as current.
					if (GetDecodedVersion() != GetNowVersion())
					{
						switch(GetDecodedVersion())
						{
							case "1.00":
								break;
						}

						SetNowVersion();
					}
				}

                /// <summary>
                ///		OnDeserialization オーバーライド（逆シリアル化直後にコール）
                /// </summary>
                /// <param name="csObj">オブジェクト</param>
                void IDeserializationCallback.OnDeserialization(System.Object csObj)
				{
					PostDeserialize();
				}
			}
		}
	}
}
