/*
 * Routes system events for one BELVOLOR session. Initialize loads the model factory set. A model
 * construction order from the viewer reads the project named in the event data and wraps a new
 * simulator in a thread controller, which then receives later viewer orders. Events from other
 * sources go back to the viewer, and database common orders go to the project conversion
 * sub-procedure.
 */
using CommonMP.HYSSOP.CoreImpl.HSBusiProc;
using CommonMP.HYSSOP.CoreImpl.HSController;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.BELVOLOR.CoreImpl.Controller;
using CommonMP.BELVOLOR.CoreImpl.Data.StructInfo;
using CommonMP.BELVOLOR.CoreImpl.Model;

namespace CommonMP.BELVOLOR.CoreImpl.BusiProc
{
    /// <summary>
    /// BELVOLOR 業務プロシージャ：初期化でモデルライブラリを読み込み、ビューアからのモデル構築指示で
    /// プロジェクトのシミュレータとそのスレッドコントローラを作り、計算の指示をそこへ渡し、
    /// シミュレータからの通知をビューアへ渡す。データベース共通指示はプロジェクトの変換保存の処理へ渡す
    /// </summary>
    public class McBusiProcedure : HySSysBusiProcedure
    {
        /// <summary>モデルファクトリ</summary>
        protected McModelFactorySet m_csModelFactorySet;
        /// <summary>シミュレーションスレッドコントローラ</summary>
        protected HySSimThreadController m_csSimThreadCtl;
        /// <summary>データベース共通指示（プロジェクトの変換保存）の処理</summary>
        protected McDBCnvSubBusiProcedure m_csDBCnvSubBusiProc;

        /// <summary>
        /// コンストラクタ（業務コントローラは登録時に設定される）
        /// </summary>
        public McBusiProcedure() : base(null)
        {
            // Built once, with a back reference to this procedure, so database common orders are
            // handled even before any model exists.
            m_csDBCnvSubBusiProc = new McDBCnvSubBusiProcedure(this);
        }
        /// <summary>初期化（モデルライブラリを読み込む）</summary>
        public override bool Initialize()
        {
            // Until Initialize runs, the factory set is null, so Initialize must come before the
            // first model construction order.
            m_csModelFactorySet = new McModelFactorySet();
            return base.Initialize();
        }
        /// <summary>
        /// ビューアからの指示はシミュレーションへ（モデル構築ではデータのプロジェクトファイルからシミュレータを作る）、
        /// それ以外（シミュレーションからの通知）はビューアへ渡す
        /// </summary>
        public override bool EventCallback(HySSysEvent csEvent)
        {
            HySEventObject csEventObj = (HySEventObject)csEvent;
            // Anything not sent by the viewer, such as a simulator notice, is re-addressed to the
            // viewer and goes no further.
            if (csEventObj.GetFrom() != HySSysEvent.OBJID_VIEWER)
            {
                csEventObj.SetTo(HySSysEvent.OBJID_VIEWER);
                return PutEvent(csEventObj);
            }
            if (csEventObj.GetEventNo() == HySEventObject.CMND_DB_COMMON)
            {
                return m_csDBCnvSubBusiProc.EventCallback(csEvent);
            }
            if (csEventObj.GetEventNo() == HySEventObject.CMND_MODEL_CONSTRUCTION)
            {
                McStructInfo csStructInfo = new McStructInfo();
                // The event data is the project file name: it is the path read here and also
                // becomes the simulator ID.
                csStructInfo.ReadProject(new HySString(csEventObj.GetData().ToString()), m_csModelFactorySet);
                m_csSimThreadCtl = new HySSimThreadController(new McSimulator(new HySID(csEventObj.GetData().ToString()), m_csModelFactorySet, csStructInfo));
                // Each construction order replaces the previous controller; the new one gets this
                // procedure's controller so it can post notices.
                m_csSimThreadCtl.SetController(m_csController);
            }
            // The construction order itself also reaches the new controller; viewer orders sent
            // before any construction return false.
            return m_csSimThreadCtl != null && m_csSimThreadCtl.EventCallback(csEvent);
        }
        /// <summary>計算中は終了を断る</summary>
        public override bool ExitOK()
        {
            // Exit is allowed when no simulator has been built.
            return m_csSimThreadCtl == null || m_csSimThreadCtl.ExitOK();
        }
    }
}
