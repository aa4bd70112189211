using System;
using System.Collections.Generic;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// データのリスト（追加順）
   /// </summary>
   [Serializable]
   public class HySDataLinkedList : HySDataRoot
   {
      /// <summary>
      /// データ
      /// </summary>
      protected List<HySDataRoot> m_csList = new List<HySDataRoot>();

      /// <summary>
      /// 末尾に追加する
      /// </summary>
      public void AddLast(HySDataRoot csData)
      {
         m_csList.Add(csData);
      }
      /// <summary>
      /// データ数を取得する
      /// </summary>
      public long GetCount()
      {
         return m_csList.Count;
      }
      /// <summary>
      /// 位置（0から）のデータを取得する
      /// </summary>
      public HySDataRoot GetData(long lIdx)
      {
         return m_csList[(int)lIdx];
      }
   }
}
