using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.Interface.HSSimulator
{
   /// <summary>
   /// シミュレーションスレッド制御インターフェース（シミュレータからの通知先）
   /// </summary>
   public interface HySSimThreadCtl
   {
      /// <summary>
      /// 計算完了を通知する
      /// </summary>
      void NoticeCompleteCalculation();
      /// <summary>
      /// 計算異常終了を通知する
      /// </summary>
      void NoticeCalculationAbend();
      /// <summary>
      /// 次の通知に付けるメッセージを設定する
      /// </summary>
      void SetSuppMessage(HySString csMessage);
   }
}
