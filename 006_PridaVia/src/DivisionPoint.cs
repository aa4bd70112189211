/*
 * Splits the total inflow of all connected inputs into two outflows. Calculate adds up the current
 * value of every receive cell into X, then computes the main share Y = A·X + B, caps it at the
 * maximum (when that is positive) and then at X. DataFusion writes Y to ports with the BOTTOM
 * pattern and the remainder X − Y to ports with the SECOND pattern. mInf is null until SetProperty
 * binds it to the framework's calculation info, so SetProperty must run before Initialize,
 * Calculate or DataFusion. DivisionPointInfo carries the coefficients and the last X and Y.
 */
using System;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.Interface.Model;
using CommonMP.BELVOLOR.CoreImpl.Data;
using CommonMP.BELVOLOR.CoreImpl.Tool;

namespace PridaVia
{
	public class DivisionPoint : McForecastModelBase
	{
		#region メソッド

		///////////////////////////////////////////////////////
		// 初期化
		protected override bool Initialize(ref McPropertyInfoRoot csInitialData, long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData)
		{
			McLog.DebugOut(m_csSimTime, GetID(), this.GetType().ToString(), "Initialize", "<<Init>>");

			// Running Calculate once here gives X and Y values from the initial inputs, so a
			// DataFusion before the first regular step does not send zeros.
			Calculate(lInputDataNum, ref csInputCellData);
			return true;
		}

		protected override bool OnlineInitialize(ref McPropertyInfoRoot csInitialData, long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData)
		{
			return true;
		}

		protected override bool ReceiveConnectionCheck(ref McStructErrorInfo csErrorInf, long lInputDataNum, McReceiveCellDataIF[] csInputCellData)
		{
			bool bResult = true;

			// Having no input is an error, and each input must use the ANY pattern; a negative
			// count matches neither branch and passes.
			if (lInputDataNum == 0)
			{
				csErrorInf.AddCheckErrorData(GetID(), ToolDefine.DIVISION_POINT_KIND, "No receive data.");
				bResult = false;
			}
			else if (lInputDataNum > 0)
			{
				for (long lCnt = 0; lCnt < lInputDataNum; lCnt++)
				{
					if (csInputCellData[lCnt].GetReceivePatternID().Equals(ToolDefine.IN_OUT_PATTERN_ANY))//データの型
					{
					}
					else
					{
						csErrorInf.AddCheckErrorData(GetID(), ToolDefine.DIVISION_POINT_KIND, "Unexpected receive data type. (Received from " + csInputCellData[lCnt].GetUpperElementID() + ")");
						bResult = false;
					}
				}
			}
			return bResult;
		}

		protected override bool SendConnectionCheck(ref McStructErrorInfo csErrorInf, long lOutputDataNum, McSendCellDataIF[] csOutputCellData)
		{
			bool bResult = true;
			// A missing receiver is only a warning and leaves the result true, but a port with any
			// pattern other than BOTTOM or SECOND fails the check.
			if (lOutputDataNum == 0)//データの受け手なし
			{
				csErrorInf.AddCheckWarningData(GetID(), ToolDefine.DIVISION_POINT_KIND, "No send port.");
			}
			for (long lCnt = 0; lCnt < lOutputDataNum; lCnt++)
			{
				if (csOutputCellData[lCnt].GetSendPatternID().Equals(ToolDefine.OUT_PATTERN_BOTTOM))//下流への送出
				{
				}
				else if (csOutputCellData[lCnt].GetSendPatternID().Equals(ToolDefine.OUT_PATTERN_SECOND))
				{
					//分流した分を別の流出ポートから送る
				}

				else
				{
					csErrorInf.AddCheckErrorData(GetID(), ToolDefine.DIVISION_POINT_KIND, "Unexpected send data type. (Send to " + csOutputCellData[lCnt].GetLowerElementID() + ")");
					bResult = false;
				}
			}

			return bResult;
		}

		///////////////////////////////////////////////////////
		// 計算処理

		protected override long Calculate(long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData)
		{
			McLog.DebugOut(m_csSimTime, GetID(), this.GetType().ToString(), "Calculate", "<<Start>>");//メッセージを与えなければ省略可

			HySCellData csInput = null;

			// X is reset every step, so it holds only this step's summed inflow, not a running
			// total.
			mInf.m_dX = 0.0;
			//全流入断面を足し合わせて流量とする
			for (long lCnt = 0; lCnt < lInputDataNum; lCnt++)
			{
				csInput = csInputCellData[lCnt].GetInterpolatedCell(0);//総量なのでマニュアルでなくてもOK
				mInf.m_dX += csInputCellData[lCnt].Data(csInput);
			}

			// Example: A = 0.3, B = 5, X = 100 gives Y = 35; with a maximum of 20, Y becomes 20
			// and the second port gets 80; with X = 4, Y = 6.2 exceeds X and is cut to 4, so the
			// second port gets 0.
			mInf.m_dY = mInf.m_dA * mInf.m_dX + mInf.m_dB;

			// A maximum of zero or less turns the cap off.
			if (mInf.m_dMax > 0.0)
			{
				if (mInf.m_dY > mInf.m_dMax) mInf.m_dY = mInf.m_dMax;
			}
			// After this clamp Y ≤ X, so the X − Y sent to the second port is zero or more.
			if (mInf.m_dY > mInf.m_dX)
			{
				mInf.m_dY = mInf.m_dX;
			}
			return 0;
		}

		protected override long DataFusion(long lOutputDataNum, ref McSendCellDataIF[] csOutputCellData)
		{
			HySCellData[] csCellD1 = null;
			McLog.DebugOut(m_csSimTime, GetID(), this.GetType().ToString(), "DataFusion", "<<Start>>");

			for (long lCnt = 0; lCnt < m_lOutputDataNum; lCnt++)
			{
				// A port whose pattern is neither BOTTOM nor SECOND still gets its cell prepared,
				// but no value is written to it.
				csCellD1 = csOutputCellData[lCnt].PrepareSendCellD1();//マニュアルモードなので、これで強制的に生成しておかないといけない  

				if (csOutputCellData[lCnt].GetSendPatternID().Equals(ToolDefine.OUT_PATTERN_BOTTOM))//下流への送出
				{
					csCellD1[0].m_dData[0] = mInf.m_dY;
				}
				else if (csOutputCellData[lCnt].GetSendPatternID().Equals(ToolDefine.OUT_PATTERN_SECOND))//別の流出ポートへ送出
				{
					// The two outflows together always add up to the inflow X.
					csCellD1[0].m_dData[0] = mInf.m_dX - mInf.m_dY;
				}
			}

			return 0;
		}

		#endregion

		#region プロパティ

		public override bool SetProperty(McCellModelPropertyIF csCellMdlPropertyInfo)
		{
			McLog.DebugOut(m_csSimTime, GetID(), this.GetType().ToString(), "SetProperty", "<<Init>>");
			// Properties read below are stored in the shared calculation info object, not in a
			// private copy.
			mInf = (DivisionPointInfo)m_csCalInfo;

			McCellModelPropertyInfo csPropInfo = csCellMdlPropertyInfo as McCellModelPropertyInfo;
			if (null != csPropInfo)
			{
				m_csDltTime = new HySTime(csPropInfo.GetStepTime());

				csPropInfo.GetInfo("m_dA", ref (mInf.m_dA));
				csPropInfo.GetInfo("m_dB", ref (mInf.m_dB));
				// The property key m_dYMax fills the field m_dMax.
				csPropInfo.GetInfo("m_dYMax", ref (mInf.m_dMax));
			}

			return true;
		}

		public override bool SetOnlineProperty(McCellModelPropertyIF csCellMdlPropertyInfo)
		{
			McCellModelPropertyInfo csPropInfo = csCellMdlPropertyInfo as McCellModelPropertyInfo;
			if (null != csPropInfo)
			{

			}

			return true;
		}
		#endregion

		#region フィールド

		private DivisionPointInfo mInf = null;

		#endregion
	}

	[Serializable]
	internal class DivisionPointInfo : McCalInfo
	{
		#region メソッド
		/// <summary>
		/// The clone gets only A, B and the maximum; its X and Y start at zero until its own
		/// Calculate runs.
		/// </summary>
		public override McCalInfo Clone()
		{
			DivisionPointInfo csClone = new DivisionPointInfo();
			csClone.CopyInfo(this);

			return csClone;
		}

		public override bool CopyInfo(McCalInfo csOrgInfo)
		{
			DivisionPointInfo csOrg = (DivisionPointInfo)csOrgInfo;


			m_dA = csOrg.m_dA;
			m_dB = csOrg.m_dB;
			m_dMax = csOrg.m_dMax;

			return true;
		}
		#endregion

		#region フィールド
		//分流量の算定式
		//基本分流率
		public double m_dA = 0.0;
		//基本流量
		public double m_dB = 0.0;
		//最大分流量(通水能)
		public double m_dMax = 0.0;

		/// <summary>
		/// Y is the bottom outflow and X the total inflow from the last Calculate; CopyInfo does
		/// not carry them.
		/// </summary>
		public double m_dY = 0;
		public double m_dX = 0;

		#endregion
	}
	/////////////
}
