using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.Interface.HSSimulator
{
   /// <summary>
   /// 複数シミュレータのスケジュールユニットインターフェース
   /// </summary>
   public interface HySSimScheduleUnit
   {
      /// <summary>
      /// イベントを受け付ける
      /// </summary>
      bool PutEvent(HySSysEvent csEvent);
   }
}
