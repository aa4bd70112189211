using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.Interface.HSData
{
   /// <summary>
   /// キー毎のデータの入れ物
   /// </summary>
   public interface HySContainer : HySDataRoot
   {
      /// <summary>データを取得する（無ければ null）</summary>
      HySDataRoot GetData(HySString csKey);
   }
}
