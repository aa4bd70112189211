/*
 * One query condition made of a field name, a compare mode and a value, fixed at construction and
 * returned as the same references.
 */
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSDBA
{
   /// <summary>
   /// 検索条件の１項目：項目名、比較方法、比較する値（IN では配列）
   /// </summary>
   public class HySQueryEntryData
   {
      /// <summary>項目名</summary>
      protected HySString m_csFieldName;
      /// <summary>比較方法</summary>
      protected HySQueryCompareMode m_eCompareMode;
      /// <summary>比較する値</summary>
      protected object m_csValue;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySQueryEntryData(HySString csFieldName, HySQueryCompareMode eCompareMode, object csValue)
      {
         m_csFieldName = csFieldName;
         m_eCompareMode = eCompareMode;
         // For IN this must be an array, as HySDBAFieldComparer casts it to Array. For the other
         // modes its type must match the field value's type for Equals to succeed.
         m_csValue = csValue;
      }
      /// <summary>項目名を取得する</summary>
      public HySString GetFieldName()
      {
         return m_csFieldName;
      }
      /// <summary>比較方法を取得する</summary>
      public HySQueryCompareMode GetCompareMode()
      {
         return m_eCompareMode;
      }
      /// <summary>比較する値を取得する</summary>
      public object GetValueToCompare()
      {
         return m_csValue;
      }
   }
}
