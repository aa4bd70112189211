/*
 * Stores and looks up data objects by string key, handing every call on to one HySDataHashTable.
 */
using System;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// キー毎のデータの入れ物
   /// </summary>
   [Serializable]
   public class HySDataContainer : HySContainer
   {
      /// <summary>キー毎のデータ</summary>
      protected HySDataHashTable m_csData = new HySDataHashTable();

      /// <summary>データを設定する</summary>
      public void SetData(HySString csKey, HySDataRoot csData)
      {
         // A key already present has its data replaced.
         m_csData.AddObject(csKey, csData);
      }
      /// <summary>データを取得する（無ければ null）</summary>
      public HySDataRoot GetData(HySString csKey)
      {
         // Returns null for an unknown key.
         return m_csData.GetObject(csKey);
      }
   }
}
