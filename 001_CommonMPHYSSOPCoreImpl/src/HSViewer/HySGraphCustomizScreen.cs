/*
 * Graph-customize screen that forwards every lifecycle and display call to one view form, once
 * that form has been attached through SetViewForm. Until a form implementing HySViewFormBaseIF is
 * attached, each call does nothing. Of the system events, only four display event numbers reach
 * the form. The static GetFormKind maps four graph screen kinds to report form IDs, and returns
 * null for any other kind.
 */
namespace CommonMP.HYSSOP.CoreImpl.HSViewer
{
	public class HySGraphCustomizScreen : HySScreenBase
	{
		/// <summary>
		/// Each report ID is its prefix followed by the ToString of DISP_FORM_GRAPH_CUSTOMIZ, so
		/// all four IDs end in the same suffix.
		/// </summary>
		public static readonly CommonMP.HYSSOP.CoreImpl.HSData.HySID LINE_GRAPH_REPORT = new CommonMP.HYSSOP.CoreImpl.HSData.HySID("ReportViewLineGraph" + HySDefine.DISP_FORM_GRAPH_CUSTOMIZ.ToString());
		public static readonly CommonMP.HYSSOP.CoreImpl.HSData.HySID HYDRO_HYETO_GRAPH_REPORT = new CommonMP.HYSSOP.CoreImpl.HSData.HySID("ReportViewHydroHyetoGraph" + HySDefine.DISP_FORM_GRAPH_CUSTOMIZ.ToString());
		public static readonly CommonMP.HYSSOP.CoreImpl.HSData.HySID RIVERBED_SHAPE_REPORT = new CommonMP.HYSSOP.CoreImpl.HSData.HySID("ReportViewRiverbedShape" + HySDefine.DISP_FORM_GRAPH_CUSTOMIZ.ToString());
		public static readonly CommonMP.HYSSOP.CoreImpl.HSData.HySID HQ_GRAPH_REPORT = new CommonMP.HYSSOP.CoreImpl.HSData.HySID("ReportViewHQGraph" + HySDefine.DISP_FORM_GRAPH_CUSTOMIZ.ToString());
		
		/// <summary>
		/// Stays null until SetViewForm runs. Because of the 'as' cast, it also stays null if the
		/// given form does not implement HySViewFormBaseIF, and every forwarding method then
		/// silently skips its call.
		/// </summary>
		private CommonMP.HYSSOP.Interface.HSViewer.HySViewFormBaseIF m_csForm;
		
		/// <summary>
		/// このビューが扱えるVIEW種別の取得を処理する。
		/// </summary>
		/// <returns>VIEW種別</returns>
		public override CommonMP.HYSSOP.Interface.HSData.HySKind GetViewKind()
		{
			return HySDefine.DISP_FORM_GRAPH_CUSTOMIZ;
		}
		
		/// <summary>
    /// 引数のVIEW種別とこのビューが扱えるVIEW種別を判定する。
		/// </summary>
    /// <param name="csViewKindID">VIEW種別</param>
    /// <returns>判定結果(true：同一、false：非同一)</returns>
    public override bool EqualViewKind(CommonMP.HYSSOP.Interface.HSData.HySKind csViewKindID)
		{
			return HySDefine.DISP_FORM_GRAPH_CUSTOMIZ.Equals(csViewKindID);
		}
		
		/// <summary>
		/// 初期化処理を行う。
		/// </summary>
		public override void Initialize()
		{
			if (m_csForm != null)
			{
				// The screen is handed to the form before the form's Initialize runs, so the form
				// already holds this screen while it initializes.
				m_csForm.SetScreen(this);
				m_csForm.Initialize();
			}
		}
		
		/// <summary>
		/// 終了処理を行う。
		/// </summary>
		public override void Terminate()
		{
			if (m_csForm != null)
			{
				m_csForm.Terminate();
			}
		}
		
		/// <summary>
		/// VIEWの表示を行う。
		/// </summary>
		public override void ShowScreen()
		{
			if (m_csForm != null)
			{
				m_csForm.Show();
			}
		}
		
		/// <summary>
		/// VIEWを非表示にする。
		/// </summary>
		public override void HideScreen()
		{
			if (m_csForm != null)
			{
				m_csForm.Hide();
			}
		}
		
		/// <summary>
		/// VIEWの再描画を行う。
		/// </summary>
		public override void RenewScreen()
		{
			if (m_csForm != null)
			{
				m_csForm.Renew();
			}
		}
		
		/// <summary>
		/// VIEWの終了を行う。
		/// </summary>
		public override void CloseScreen()
		{
			if (m_csForm != null)
			{
				m_csForm.Close();
			}
		}
		/// <summary>
		/// 画面を初期化する。
		/// </summary>
		public override void InitiateScreen()
		{
			if (m_csForm != null)
			{
				m_csForm.InitiateScreen();
			}
		}
		
		/// <summary>
		/// 本メソッドは本クラスの処理を行うメソッドです。
		/// </summary>
		/// <param name="csEvent">SYSTEM EVENT</param>
		/// <returns>処理結果</returns>
		public override bool  EventCallback(CommonMP.HYSSOP.Interface.HSData.HySSysEvent csEvent)
		{
			bool bRet = true;
			// The direct cast throws InvalidCastException if the event is some other HySSysEvent
			// implementation.
			CommonMP.HYSSOP.CoreImpl.HSData.HySEventObject csPara = (CommonMP.HYSSOP.CoreImpl.HSData.HySEventObject) csEvent;
			long lEventNo = csPara.GetEventNo();
			CommonMP.HYSSOP.CoreImpl.HSData.HySSuppID csSuppID = csPara.GetSuppID();
			CommonMP.HYSSOP.CoreImpl.HSData.HySObjectKind csToSimKind = (CommonMP.HYSSOP.CoreImpl.HSData.HySObjectKind) csPara.GetToSimKind();
			// Only these four event numbers are forwarded to the form; any other number is dropped
			// without effect.
			if (lEventNo == CommonMP.HYSSOP.CoreImpl.HSData.HySEventObject.CMND_DISPLY_COMMON || lEventNo == CommonMP.HYSSOP.CoreImpl.HSData.HySEventObject.CMND_DISP_SCREEN || lEventNo == CommonMP.HYSSOP.CoreImpl.HSData.HySEventObject.NOTICE_DISPLY_OK || lEventNo == CommonMP.HYSSOP.CoreImpl.HSData.HySEventObject.NOTICE_DISPLY_NG)
			{
				if (m_csForm != null)
				{
					m_csForm.EventCallback(csEvent);
				}
			}
			// Returns true whether or not the event was forwarded.
			return bRet;
		}
		
		/// <summary>
		/// EVENTの後処理を行う。
		/// </summary>
		/// <param name="csEvent">EVENT</param>
		public override void  SetDispEventData(CommonMP.HYSSOP.Interface.HSData.HySSysEvent csEvent)
		{
			CommonMP.HYSSOP.CoreImpl.HSData.HySEventObject csPara = (CommonMP.HYSSOP.CoreImpl.HSData.HySEventObject) csEvent;
			long lEventNo = csPara.GetEventNo();
			// Only CMND_DISP_SCREEN is passed on. It is in EventCallback's forwarded set, so it
			// reaches the form when a form is attached.
			if (lEventNo == CommonMP.HYSSOP.CoreImpl.HSData.HySEventObject.CMND_DISP_SCREEN)
			{
				EventCallback(csEvent);
			}
		}
		
		
		/// <summary>
		/// 画面インスタンスにViewエリアインスタンスをセットする。  
		/// </summary>
		/// <param name="csViewForm">Viewインスタンス</param>
		public override void  SetViewForm(CommonMP.HYSSOP.Interface.HSViewer.HySViewForm csViewForm)
		{
			// A form that does not implement HySViewFormBaseIF yields null here rather than an
			// exception.
			m_csForm = csViewForm as CommonMP.HYSSOP.Interface.HSViewer.HySViewFormBaseIF;
		}
		
		/// <summary>
		/// 指定画面のフォーム種別IDを取得する。
		/// </summary>
		/// <param name="csScreenKind">フォーム種別ＩＤ</param>
		/// <returns>画面ＩＤ</returns>
		public static CommonMP.HYSSOP.CoreImpl.HSData.HySID GetFormKind(CommonMP.HYSSOP.Interface.HSData.HySKind csScreenKind)
		{
			// Stays null when no branch matches, so callers get null for any screen kind other
			// than the four listed. A null csScreenKind throws at the first Equals call. Example:
			// DISP_FORM_HQ_GRAPH returns a clone of HQ_GRAPH_REPORT, whose text is
			// "ReportViewHQGraph" plus the customize kind's string.
			CommonMP.HYSSOP.CoreImpl.HSData.HySID csFormKindID = null;
			//「図形情報出力」の場合
			if (csScreenKind.Equals(HySDefine.DISP_FORM_LINE_GRAPH))
			{
				// Each branch returns the result of Clone, not the shared static instance.
				csFormKindID = LINE_GRAPH_REPORT.Clone();
			}//「と断面　ハイドロ・ハイエトグラフ」の場合
			else if (csScreenKind.Equals(HySDefine.DISP_FORM_HYDRO_HYETO_GRAPH))
			{
				csFormKindID = HYDRO_HYETO_GRAPH_REPORT.Clone();
			}//「と断面　　河床粗度形状」の場合
			else if (csScreenKind.Equals(HySDefine.DISP_FORM_RIVERBED_SHAPE))
			{
				csFormKindID = RIVERBED_SHAPE_REPORT.Clone();
			}//「図形情報出力 Ｈ－Ｑ曲線(河川解析・水位ケースデータ化)」の場合
			else if (csScreenKind.Equals(HySDefine.DISP_FORM_HQ_GRAPH))
			{
				csFormKindID = HQ_GRAPH_REPORT.Clone();
			}
			return csFormKindID;
		}
	}
}
