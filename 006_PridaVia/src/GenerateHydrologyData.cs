/*
 * Produces a synthetic flood hydrograph without any inputs. On each Calculate, tau is the total
 * elapsed simulation time divided by the peak time, and outflow = Qbasic + (Qpeak −
 * Qbasic)·(tau·e^(1−tau))^Cp. DataFusion writes that outflow to every output port. SetProperty
 * binds m_csBasinInfo to the framework's calculation info and loads the parameters, either from
 * properties or from fixed defaults. Initialize starts the outflow at the base flow, and
 * SetProperty must come first because m_csBasinInfo is null before it.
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
	public class GenerateHydrologyData : McStateCalModelBase
	{
		#region メソッド

		///////////////////////////////////////////////////////
		// 初期化

		protected override bool Initialize(ref McPropertyInfoRoot csInitialData, long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData)
		{		
			McLog.DebugOut(m_csSimTime, GetID(), this.GetType().ToString(), "Initialize", "<<Init>>");

			// The outflow is set to the base flow only when initial data is given; otherwise it
			// keeps its current value until the first Calculate.
			if (null != csInitialData)
			{
				m_csBasinInfo.m_dOutflow = m_csBasinInfo.m_dQbasic;
			}

			return true;
		}
		
		protected override bool OnlineInitialize( ref McPropertyInfoRoot csInitialData, long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData )
		{
			return true;
		}

		protected override bool ReceiveConnectionCheck(ref McStructErrorInfo csErrorInf, long lInputDataNum, McReceiveCellDataIF[] csInputCellData)
		{
			bool bResult = true;

			// This model is a pure source, so any connected input fails the check.
			if (lInputDataNum > 0) //データの発生元なので受け取りは０
			{
				csErrorInf.AddCheckErrorData(GetID(), ToolDefine.GENERATE_DATA_KIND, "Cannot receive data.");
				bResult = false;
			}

			return bResult;
		}

		protected override bool SendConnectionCheck(ref McStructErrorInfo csErrorInf, long lOutputDataNum, McSendCellDataIF[] csOutputCellData)
		{
			bool bResult = true;

			// No receiver is only a warning; each port must be one-dimensional with a single
			// element and at least one variable.
			if (lOutputDataNum == 0)//データの受け手がいない
			{
				csErrorInf.AddCheckWarningData(GetID(), ToolDefine.GENERATE_DATA_KIND, "No send port.");
			}

			for (long lCnt = 0; lCnt < lOutputDataNum; lCnt++)
			{
				long Nx = 0, Ny = 0, Nz = 0, Nt = 0;

				long dim = csOutputCellData[lCnt].GetDimension(ref Nx, ref Ny, ref Nz, ref Nt);

				if( dim == 1 && Nx == 1 )//送信できるデータは0次元値1次元方向配置1要素のみ
				{
					if( Nt < 1 )//必要変数の数は1のみ
					{
						csErrorInf.AddCheckErrorData(GetID(), ToolDefine.GENERATE_DATA_KIND, "Variable number in the Cells is too short. (Send To " + csOutputCellData[lCnt].GetLowerElementID() + ")");
						bResult = false;						
					}
				}
				else
				{
					csErrorInf.AddCheckErrorData(GetID(), ToolDefine.GENERATE_DATA_KIND, "Unexpected send data type. (Send To " + csOutputCellData[lCnt].GetLowerElementID() + ")");
					bResult = false;
				}
			}

			return bResult;
		}

		///////////////////////////////////////////////////////
		// 計算処理

		protected override long Calculate(long lInputDataNum, ref McReceiveCellDataIF[] csInputCellData)
		{
			McLog.DebugOut(m_csSimTime, GetID(), this.GetType().ToString(), "Calculate", "<<Start>>");

			// The peak time must be positive; zero gives an infinite or NaN tau and therefore an
			// infinite or NaN outflow.
			m_csBasinInfo.m_dTau = m_csTotalPassingTime.TotalSec() / m_csBasinInfo.m_csTpeak.TotalSec();//ピーク時刻に対する総経過時間の割合

			// The factor tau·e^(1−tau) is 0 at tau = 0 and reaches 1 at tau = 1, so the outflow
			// rises from Qbasic to Qpeak at the peak time and then falls. Example: Qbasic 200,
			// Qpeak 2000, Cp 10, tau 0.5 gives 0.5·e^0.5 ≈ 0.824, raised to the 10th power ≈
			// 0.145, so the outflow is about 461.
			m_csBasinInfo.m_dOutflow = m_csBasinInfo.m_dQbasic + (m_csBasinInfo.m_dQpeak - m_csBasinInfo.m_dQbasic) * Math.Pow(m_csBasinInfo.m_dTau * Math.Exp(1 - m_csBasinInfo.m_dTau), m_csBasinInfo.m_dCp);//基底流出高＋差分流量＊波形係数の計算						  
	
			return 0;
		}

		protected override long DataFusion(long lOutputDataNum, ref McSendCellDataIF[] csOutputCellData)
		{
			McLog.DebugOut(m_csSimTime, GetID(), this.GetType().ToString(), "DataFusion", "<<Start>>");

			HySCellData[] csCellD1 = null;

			for (long lCnt = 0; lCnt < m_lOutputDataNum; lCnt++)
			{
				csCellD1 = csOutputCellData[lCnt].PrepareSendCellD1();

				// Every port receives the same outflow value.
				csCellD1[0].m_dData[0] = m_csBasinInfo.m_dOutflow;//流出高を出力

				McLog.DebugOut(m_csSimTime, GetID(), "HydrologyFlowBasin", "DataFusion", " Outflow:" + m_csBasinInfo.m_dOutflow.ToString());

			}
			return 0;
		}

		#endregion

		#region プロパティ

		public override bool SetProperty(McCellModelPropertyIF csCellMdlPropertyInfo)
		{

			McLog.DebugOut(m_csSimTime, GetID(), this.GetType().ToString(), "SetProperty", "<<Init>>");
          
			m_csBasinInfo = (GenerateHydrologyDataInfo)m_csCalInfo;

			McCellModelPropertyInfo csPropInfo = csCellMdlPropertyInfo as McCellModelPropertyInfo;
           
			if (null != csPropInfo)
			{
				csPropInfo.GetInfo("m_dQbasic", ref (m_csBasinInfo.m_dQbasic));        //flood開始前の流出高
				csPropInfo.GetInfo("m_dQpeak", ref (m_csBasinInfo.m_dQpeak));       //「流出ハイドログラフ」を簡単に近似したものが、「洪水流出ハイドログラフ」です。この近似流出ハイドログラフのピークの流出高
				// The property key m_dCpeak fills the field m_dCp, the exponent that sets how
				// sharply the wave peaks.
				csPropInfo.GetInfo("m_dCpeak", ref (m_csBasinInfo.m_dCp));       //流出係数→ピーク継続時間ｔpの継続時間と総経過時間に対する指数乗を与える役割
                double dTpeakHour = 1.0;
				csPropInfo.GetInfo("m_dTpeak", ref dTpeakHour);
                // The peak time is given in hours and stored in seconds; for example, 12 becomes
                // 43200 s.
                m_csBasinInfo.m_csTpeak = new HySTime(dTpeakHour * 60 *60);
								
				m_csDltTime = new HySTime(csPropInfo.GetStepTime());
			}
			else
			{
				// Without cell property info the model falls back to fixed values equal to the
				// field initializers, plus a step time built from 72.
				m_csBasinInfo = (GenerateHydrologyDataInfo)m_csCalInfo;
				m_csBasinInfo.m_dQbasic = 200;        
				m_csBasinInfo.m_dQpeak = 2000;       
				m_csBasinInfo.m_csTpeak = new HySTime(12, 0, 0);       
				m_csBasinInfo.m_dCp = 10;        

				m_csDltTime = new HySTime(72);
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

		/// <summary>
		/// Null until SetProperty; then it refers to the same object as m_csCalInfo.
		/// </summary>
		private GenerateHydrologyDataInfo m_csBasinInfo = null;

		#endregion
	}

	[Serializable]//総洪水流出高
	internal class GenerateHydrologyDataInfo : McCalInfo
	{
		#region メソッド
		public override McCalInfo Clone()
		{
			GenerateHydrologyDataInfo csClone = new GenerateHydrologyDataInfo();
			csClone.CopyInfo(this);

			return csClone;
		}

		public override bool CopyInfo(McCalInfo csOrgInfo)
		{
			GenerateHydrologyDataInfo csOrg = (GenerateHydrologyDataInfo)csOrgInfo;


			m_dQbasic = csOrg.m_dQbasic;
			m_dQpeak = csOrg.m_dQpeak;
			m_dCp = csOrg.m_dCp;
			m_dOutflow = csOrg.m_dOutflow;
			m_dTau = csOrg.m_dTau;
			// The peak time is cloned so that the copy has its own time object.
			m_csTpeak = csOrg.m_csTpeak.Clone();

			return true;
		}
		#endregion
		#region フィールド

		/// <summary>
		///  flood開始前の流出高
		/// </summary>
		public double m_dQbasic = 200.0;	

		/// <summary>
		///  洪水流出ハイドログラフを近似した「近似流出ハイドログラフ」のピーク流出高
		/// </summary>
		public double m_dQpeak = 2000.0;		
	
		/// <summary>
		/// ピーク時刻
		/// </summary>
		public HySTime m_csTpeak = new HySTime(12, 0, 0);			

		/// <summary>
		/// 流出係数
		/// </summary>
		public double m_dCp = 10.0;				
		
		/// <summary>
		/// 流出高
		/// </summary>
		public double m_dOutflow = 0.0;			
		/// <summary>
		/// ピーク時刻に対する総経過時間の割合
		/// </summary>
		public double m_dTau = 0.0;				

		public McCellIDMngData m_csOutCellIDMng = new McCellIDMngData();

		#endregion
	}
	/////////////
}
