using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.Interface.HSData
{
   /// <summary>
   /// 時刻付きレコード
   /// </summary>
   public interface HySTimeRecordIF : HySDataRoot
   {
      /// <summary>レコードの時刻を取得する</summary>
      HySTime GetLastTime();
      /// <summary>レコードの時刻を設定する</summary>
      void SetLastTime(HySTime csTime);
   }
}
