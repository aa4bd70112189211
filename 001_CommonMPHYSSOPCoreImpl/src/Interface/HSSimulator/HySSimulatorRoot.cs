using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.Interface.HSSimulator
{
   /// <summary>
   /// シミュレータインターフェース（シミュレーションスレッドコントローラから操作される）
   /// </summary>
   public interface HySSimulatorRoot
   {
      /// <summary>
      /// シミュレーションスレッドコントローラを設定する
      /// </summary>
      void SetSimThreadCtl(HySSimThreadCtl csSimThreadCtl);
      /// <summary>
      /// 種別を取得する
      /// </summary>
      HySKind GetSimKind();
      /// <summary>
      /// 識別子を取得する
      /// </summary>
      HySIdentifier GetID();
      /// <summary>
      /// シミュレーションデータコンテナを取得する
      /// </summary>
      HySDataRoot GetContainer();
      /// <summary>
      /// モデル構築
      /// </summary>
      bool ModelConstruction(HySSysEvent csEvent);
      /// <summary>
      /// 計算初期化
      /// </summary>
      bool CmdInitializeSimulation(HySSysEvent csEvent);
      /// <summary>
      /// 計算実行（目標時刻まで）
      /// </summary>
      bool CmdStartSimulation(HySSysEvent csEvent);
      /// <summary>
      /// 計算一時停止
      /// </summary>
      bool CmdPauseSimulation(HySSysEvent csEvent);
      /// <summary>
      /// 計算再開
      /// </summary>
      bool CmdRestartSimulation(HySSysEvent csEvent);
      /// <summary>
      /// 計算中止
      /// </summary>
      bool CmdStopSimulation(HySSysEvent csEvent);
      /// <summary>
      /// 上記以外のイベント
      /// </summary>
      bool CmdArbitraryEvent(HySSysEvent csEvent);
      /// <summary>
      /// 計算進捗（％）を取得する
      /// </summary>
      long GetSimulationProgress(HySSysEvent csEvent);
      /// <summary>
      /// 終了処理
      /// </summary>
      void Terminate();
      /// <summary>
      /// 計算開始時刻を設定する
      /// </summary>
      void SetSimuStartTime(HySTime csTime);
      /// <summary>
      /// 計算目標時刻を設定する
      /// </summary>
      void SetSimuGoalTime(HySTime csTime);
      /// <summary>
      /// 現在時刻を設定する
      /// </summary>
      void SetSimuTime(HySTime csTime);
      /// <summary>
      /// 現在時刻を取得する
      /// </summary>
      HySTime GetSimuTime();
      /// <summary>
      /// 計算刻み時間を設定する
      /// </summary>
      void SetSimuDeltaTime(HySTime csTime);
   }
}
