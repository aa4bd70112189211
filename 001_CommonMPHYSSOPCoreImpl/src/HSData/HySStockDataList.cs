/*
 * A list of stored records in which AddFirst puts new records at the front, so GetFirstData
 * returns the record most recently added that way.
 */
using System;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// 保存データの一覧
   /// </summary>
   [Serializable]
   public class HySStockDataList : HySDataLinkedList
   {
      /// <summary>先頭に追加する</summary>
      public void AddFirst(HySStockData csData)
      {
         m_csList.Insert(0, csData);
      }
      /// <summary>先頭のデータを取得する（無ければ null）</summary>
      public HySStockData GetFirstData()
      {
         return m_csList.Count == 0 ? null : (HySStockData)m_csList[0];
      }
   }
}
