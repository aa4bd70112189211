/*
 * Applies one query condition to a stock data item. The getter delegate pulls the field value, and
 * Evaluate compares it with the entry's value by object.Equals under the entry's compare mode.
 */
using System;
using System.Linq;
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSDBA
{
   /// <summary>
   /// 検索条件の１項目を保存データに当てはめる
   /// </summary>
   public class HySDBAFieldComparer
   {
      /// <summary>保存データから項目の値を取る</summary>
      public delegate object GetFieldValue(HySStockData csStockData);

      /// <summary>条件</summary>
      protected HySQueryEntryData m_csEntry;
      /// <summary>値を取る関数</summary>
      protected GetFieldValue m_csGetter;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySDBAFieldComparer(HySQueryEntryData csEntry, GetFieldValue csGetter)
      {
         m_csEntry = csEntry;
         m_csGetter = csGetter;
      }
      /// <summary>
      /// 保存データが条件に合うか（EQUALS: 等しい、IN: 配列のどれかに等しい、NOT: 等しくない）
      /// </summary>
      public bool Evaluate(HySStockData csStockData)
      {
         object csValue = m_csGetter(csStockData);
         object csTarget = m_csEntry.GetValueToCompare();
         switch (m_csEntry.GetCompareMode())
         {
            case HySQueryCompareMode.IN:
               // IN needs an Array target, otherwise InvalidCastException is thrown; an empty
               // array matches nothing.
               return ((Array)csTarget).Cast<object>().Any(csItem => Equals(csValue, csItem));
            case HySQueryCompareMode.NOT:
               return !Equals(csValue, csTarget);
            default:
               // EQUALS and any other mode land here. Equals treats two nulls as equal but boxed
               // values of different types as unequal, so int 1 against long 1 gives false.
               return Equals(csValue, csTarget);
         }
      }
   }
}
