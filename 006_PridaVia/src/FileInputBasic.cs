/*
 * Plays back a time series from a text file as output data. Initialize reads the file line by
 * line, skips blank lines and lines starting with '#', and turns each "time value" line into a
 * record. Each record's time is the file time in seconds added to the origin date's total seconds.
 * The records go into a list in file order. On each DataFusion call, records are taken from the
 * head of the list and sent to every output port, each stamped with its own time, until a record
 * is not yet due. SetProperty supplies the path, the margin and the origin date, so it must run
 * before Initialize.
 */
using System;
using CommonMP.BELVOLOR.Interface.Model;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.CoreImpl.Model;
using CommonMP.BELVOLOR.CoreImpl.Tool;
using CommonMP.BELVOLOR.CoreImpl.Data;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using System.Collections.Generic;
using System.Globalization;

namespace PridaVia
{
	public class FileInputBasic : McBasicFileInCtl
	{
		/// <summary>
		/// The info object is created here rather than taken from m_csCalInfo, so its settings live
		/// only in this instance.
		/// </summary>
		private FileInputBasicInfo mInf = new FileInputBasicInfo();

		protected override bool SendConnectionCheck(ref McStructErrorInfo csErrorInf, long lOutputDataNum, McSendCellDataIF[] csOutputCellData)
		{
			//ファイルから読み込んだデータの送出先が何も無いのはおかしいのでWarningを出す

			bool bResult = true;

			// Having no receiver only gives a warning; any port whose pattern is not ANY is an
			// error.
			if (lOutputDataNum == 0)//データの受け手なし
			{
				csErrorInf.AddCheckWarningData(GetID(), ToolDefine.FILE_IN_KIND, "No send port.");
			}

			for (long lCnt = 0; lCnt < lOutputDataNum; lCnt++)
			{
				if( !(csOutputCellData[lCnt].GetSendPatternID().Equals(ToolDefine.IN_OUT_PATTERN_ANY)) )//データの型
				{
					csErrorInf.AddCheckErrorData(GetID(), ToolDefine.FILE_IN_KIND, "Unexpected send data type. (Send to " + csOutputCellData[lCnt].GetLowerElementID() + ")");
					bResult = false;
				}
			}

			return bResult;
		}


		protected override bool Initialize( ref McPropertyInfoRoot csInitialData, long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData )
		{
			McLog.DebugOut(m_csSimTime, GetID(), this.GetType().ToString(), "Initialize", "<<Init>>");

			///////////////////////
			//ファイルの読み込み

			HySTime tmpTime = new HySTime(0.0);
			InputBasicRecord tmpRecord;
			long lResult = 0;
			// The last-sent time is set to zero, so the first DataFusion at a positive simulation
			// time sends at least the head record.
			mInf.m_csLastOutTime = new HySTime(0.0);

			mInf.m_csDataList = new LinkedList<InputBasicRecord>();

			// The origin is midnight of the configured year, month and day; time values in the
			// file are seconds after it.
			mInf.m_csOriginTime = HySCalendar.CreateTime(mInf.m_lOriginYear, mInf.m_lOriginMonth, mInf.m_lOriginDay, 0, 0, 0);

			//ファイルオープン
			HySFile csReadFile = new HySFile(mInf.m_csReadFileNameWithPath);
			csReadFile.Open(HySFile.OPEN_MODE.READ, HySFile.READ_WRITE_MODE.UNICODE, HySFile.DIRECTORY_MODE.RELATIVE_GYM);


			string csReadChar = "";
			while (true)
			{
				lResult = csReadFile.ReadText(ref csReadChar);//ReadText()はファイルから一行ずつ読み出して，行読み出しが戻り値として返る仕組みらしい
				// 0 from ReadText ends the loop at the end of file; -1, a read failure, fails the initialization.
				if (0 == lResult) break;//終了位置の場合はloop終了
				if (-1 == lResult)//ファイルを読み込めない場合
				{
					csReadFile.Close();

					return false;
				}

				// Empty lines are skipped like comments.
				if (0 == csReadChar.Length || ((csReadChar[0]) == '#'))//#は区切りコメント
				{
				}
				else
				{
					// Example: "3600, 12.5" splits into ["3600", "12.5"] and gives a record 3600 s
					// after the origin with value 12.5. Any line with other than two fields, or
					// with a number that does not parse in invariant culture, closes the file and
					// fails the initialization.
					string[] str = csReadChar.Split(new char[] { ' ', ',' }, System.StringSplitOptions.RemoveEmptyEntries);
					//0が時間、1以降が与える量,
					double dTime = 0.0;
					double dData = 0.0;
					if (2 != str.Length
						|| !double.TryParse(str[0], NumberStyles.Float, CultureInfo.InvariantCulture, out dTime)
						|| !double.TryParse(str[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dData))
					{
						csReadFile.Close();

						return false;
					}

					tmpRecord = new InputBasicRecord();
					// DataFusion only ever looks at the head of the list, so records are sent
					// strictly in file order even if their times are not ascending.
					tmpRecord.m_csTime = new HySTime(dTime + mInf.m_csOriginTime.TotalSec());//時間帯毎のハイドログラフを時系列順に並べる
					tmpRecord.m_dDT = dData;
					mInf.m_csDataList.AddLast(tmpRecord);
				}
			}
			csReadFile.Close();
			/////////////////

			return true;
		}
		
		protected override bool OnlineInitialize(ref McPropertyInfoRoot csInitialData, long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData)
		{
			return true;
		}

		///////////////////////////////////////////////////////
		// 計算処理
		protected override long DataFusion( long lOutputDataNum, ref McSendCellDataIF[] csOutputCellData )
		{
			McLog.DebugOut(m_csSimTime, GetID(), this.GetType().ToString(), "DataFusion", "<<Start>>");

			HySCellData[] csCellD1 = null;

			///////////////////////////////////////////////////////
			//ファイルに従って出力する

			InputBasicRecord tmpRecord=null;

			while (true)
			{
                // When the list is empty, nothing more is sent and the ports keep their previous
                // data.
                if (!(mInf.m_csDataList.Count > 0)) break;//格納されているデータ数

                LinkedListNode<InputBasicRecord> tmpObj = mInf.m_csDataList.First;//データリストの先頭レコードを取得
				tmpRecord = tmpObj.Value;

                // Example: simulation time 100, margin 0, records at 50, 200 and 300, last sent 0.
                // Record 50 goes out because 0 < 100. Then record 200 goes out because the last
                // sent time, 50, is still below 100. Then 300 stops the loop because it is not due
                // and 200 is not below 100.
                if ((tmpRecord.m_csTime.TotalSec() <= (m_csSimTime.TotalSec() + mInf.m_dMarginTime)) || (mInf.m_csLastOutTime.TotalSec() < m_csSimTime.TotalSec()))//出力時間を経過しているデータか？
				{
                    //注：シミュレーション時刻＝計算モデルの現在時刻
					for (long lCnt = 0; lCnt < lOutputDataNum; lCnt++)
					{
						// Each port's current time is set to the record's time, not the simulation
						// time.
						csOutputCellData[lCnt].SetCurrentTime(tmpRecord.m_csTime);//①レコードの時刻を送信セルの現在時刻にセット

						csCellD1 = csOutputCellData[lCnt].PrepareSendCellD1();
						csCellD1[0].m_dData[0] = tmpRecord.m_dDT;//当該レコードの時刻に対する観測値を、

						// SendData is called once per record, so one DataFusion call can deliver
						// several records in turn.
						m_OutputCellData[lCnt].SendData();//②各送信セルに送る
					}

					mInf.m_csLastOutTime = tmpRecord.m_csTime.Clone();//観測値記録を各セルに送った時刻を記録

					// A record is removed only after it has been sent to all ports.
					mInf.m_csDataList.RemoveFirst();//当該時刻の観測値記録を送り終えたら、データを削除
					 
				}
				else
				{
					//出力データではないので、破棄はしない
					break;
				}
			}

			return 0;
		}

		#region プロパティ

		public override bool SetProperty(McCellModelPropertyIF csCellMdlPropertyInfo)
		{
			McLog.DebugOut(m_csSimTime, GetID(), this.GetType().ToString(), "SetProperty", "<<Init>>");

			// If the property object is not of this type, every setting keeps its default and
			// Initialize uses those.
			McModelPropertyInfo csPropInfo = csCellMdlPropertyInfo as McModelPropertyInfo;
			if (null != csPropInfo)
			{
				//ここで初期化
				csPropInfo.GetInfo("m_csReadFileNameWithPath", ref (mInf.m_csReadFileNameWithPath));
				// The margin is in seconds and lets records up to that far ahead of the simulation
				// time count as due.
				csPropInfo.GetInfo("m_dMarginTime", ref (mInf.m_dMarginTime));
				csPropInfo.GetInfo("m_lOriginYear", ref (mInf.m_lOriginYear));
				csPropInfo.GetInfo("m_lOriginMonth", ref (mInf.m_lOriginMonth));
				csPropInfo.GetInfo("m_lOriginDay", ref (mInf.m_lOriginDay));
			}

			return true;
		}

		public override bool SetOnlineProperty(McCellModelPropertyIF csCellMdlPropertyInfo)
		{			
			return true;
		}
		#endregion


	}
}
