namespace CommonMP.HYSSOP.CoreImpl.HSViewer
{
	
	public abstract class HySSystemViewerJobBase : CommonMP.HYSSOP.Interface.HSViewer.HySViewerJob, CommonMP.HYSSOP.Interface.HySRoot
	{
		/// <summary>
		/// Viewer
		/// </summary>
		protected CommonMP.HYSSOP.Interface.HSViewer.HySViewer m_csViewer;
		/// <summary>
		/// 起動中フラグ
		/// </summary>
		protected bool m_bWorkFlg;
		
		/// <summary>
		/// ViewerJobBase基底クラスコンストラクタ。
		/// </summary>
		protected HySSystemViewerJobBase()
		{
		}
		
		/// <summary>
    /// アプリケーション種別IDをセットする。
    /// 本メソッドは廃止予定
		/// </summary>
		/// <param name="csSimKindID">アプリケーション種別ID</param>
		public virtual void  SetSimKind(CommonMP.HYSSOP.Interface.HSData.HySKind csSimKindID)
		{
			// The argument is ignored; the sim kind always stays at the field's default unless a
			// subclass assigns it.
			return ;
		}
		
		/// <summary>
		/// アプリケーション種別IDを取得する。
		/// </summary>
		/// <returns>アプリケーション種別ID</returns>
    public virtual CommonMP.HYSSOP.Interface.HSData.HySKind GetSimKind()
		{
			return m_csSimKindID;
		}
		
		/// <summary>
    /// 引数のアプリケーション種別とこのインスタンスが扱うアプリケーション種別が同じか
    /// 判定する。
		/// </summary>
    /// <param name="csSimKindID">アプリケーション種別ID</param>
    /// <returns>判定結果(true：一致、false：不一致)</returns>
    public virtual bool EqualSimKind(CommonMP.HYSSOP.Interface.HSData.HySKind csSimKindID)
		{
			return m_csSimKindID.Equals(csSimKindID);
		}
		
		/// <summary>
		/// Viewのセットを行う。
		/// </summary>
    /// <param name="csViewr">Viewのインスタンス</param>
    public virtual void  SetViewer(CommonMP.HYSSOP.Interface.HSViewer.HySViewer csViewr)
		{
			m_csViewer = csViewr;
		}
		
    /// <summary>
    /// Screenファクトリーのセットを行う。
    /// 本クラスでは何も行わない。
    /// </summary>
    /// <param name="csScreenFactory">Screenファクトリ−</param>
    public virtual void  SetScreenFactory(CommonMP.HYSSOP.Interface.HSViewer.HySScreenFactory csScreenFactory)
		{
			return ;
		}
		
    /// <summary>
    /// Viewフォームファクトリーのセットを行う。
    /// 本クラスでは何も行わない。
    /// </summary>
    /// <param name="csViewFormFactory">Viewフォームファクトリー</param>
    public void SetViewFormFactory(CommonMP.HYSSOP.Interface.HSViewer.HySViewFormFactory csViewFormFactory)
		{
		}
		
		
		/// <summary>
		/// SysMngr機能管理メニューのメニュー種別の取得し、機能番号を返す。
		/// </summary>
		/// <param name="lCallBackNo">メニューＩＤ</param>
    /// <param name="bCheckOnOff">呼出し状態（true:呼出、false:終了）</param>
    /// <returns>機能番号</returns>
    public virtual long MenuCallBack(long lCallBackNo, bool bCheckOnOff)
		{
			return 0;
		}
		
		/// <summary>
		/// 終了制御
		/// 終了に先駆けて確認処理をする必要があるため分けた
		/// </summary>
    /// <returns>終了が可能の場合はTrue</returns>
    public virtual bool ExitOK()
		{
			// A started job does not refuse exit: exit is asked before Terminate runs.
			return true;
		}
		
		/// <summary>
		/// HySApplicationJobBaseを初期化する。
		/// </summary>
    /// <returns>処理結果(true:成功、false:失敗)</returns>
    public virtual bool Initialize()
		{
			m_bWorkFlg = true;
			return true;
		}
		
		/// <summary>
		/// HySApplicationJobBaseを終了する。
		/// </summary>
    /// <returns>処理結果(true:成功、false:失敗)</returns>
    public virtual bool Terminate()
		{
			m_bWorkFlg = false;
			return true;
		}
		
		/// <summary>
		/// EVENTコールバック制御
		/// </summary>
    /// <returns>処理結果(true:成功、false:失敗)</returns>
    public virtual bool EventCallback(CommonMP.HYSSOP.Interface.HSData.HySSysEvent csEvent)
		{
			long lEventNo = ((CommonMP.HYSSOP.CoreImpl.HSData.HySEventObject) csEvent).GetEventNo();
			return true;
		}
		/// <summary>
		/// Defaults to the common business-procedure kind; AddViewerJob uses this value's string as
		/// the registration key, so jobs that share it collide.
		/// </summary>
		protected CommonMP.HYSSOP.Interface.HSData.HySKind m_csSimKindID = HySDefine.COMMON_SYS_BUSIPROCEDURE;
	}
}
