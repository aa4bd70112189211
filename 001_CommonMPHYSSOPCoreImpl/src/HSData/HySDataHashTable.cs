/*
 * Keeps data objects under HySString keys and remembers the order keys were first added. A
 * Dictionary gives lookup, and a parallel key list gives ordered listing and counting. Every
 * method that adds or removes a key changes both collections, so the list holds exactly the
 * dictionary's keys. Key matching relies on the Equals and GetHashCode behaviour of HySString.
 */
using System;
using System.Collections.Generic;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// 文字列キーのデータ表（追加順を保つ）
   /// </summary>
   [Serializable]
   public class HySDataHashTable : HySDataRoot
   {
      /// <summary>キー（追加順）</summary>
      protected List<HySString> m_csKeyList = new List<HySString>();
      /// <summary>データ</summary>
      protected Dictionary<HySString, HySDataRoot> m_csTable = new Dictionary<HySString, HySDataRoot>();

      /// <summary>
      /// データを登録する（同じキーは置き換える）
      /// </summary>
      public void AddObject(HySString csKey, HySDataRoot csData)
      {
         // Only a new key is appended, so replacing the data of an existing key keeps its first
         // position.
         if (!m_csTable.ContainsKey(csKey))
         {
            m_csKeyList.Add(csKey.Clone());
         }
         // A clone of the key is stored, not the caller's object.
         m_csTable[csKey.Clone()] = csData;
      }
      /// <summary>
      /// データを削除する
      /// </summary>
      public void DeleteData(HySString csKey)
      {
         // Both collections are updated so they stay in step. An absent key leaves both unchanged.
         m_csKeyList.Remove(csKey);
         m_csTable.Remove(csKey);
      }
      /// <summary>
      /// 全データを外す
      /// </summary>
      public void ClearAllObject()
      {
         m_csKeyList.Clear();
         m_csTable.Clear();
      }
      /// <summary>
      /// データを取得する（キーが無ければ null）
      /// </summary>
      public HySDataRoot GetObject(HySString csKey)
      {
         HySDataRoot csData;
         // TryGetValue leaves csData null when the key is missing, so no exception is thrown.
         m_csTable.TryGetValue(csKey, out csData);
         return csData;
      }
      /// <summary>
      /// データ（キーが無ければ null）
      /// </summary>
      public HySDataRoot this[HySString csKey]
      {
         get { return GetObject(csKey); }
      }
      /// <summary>
      /// 登録数を取得する
      /// </summary>
      public long GetCount()
      {
         // The count comes from the key list, which matches the dictionary while the two are kept
         // in step.
         return m_csKeyList.Count;
      }
      /// <summary>
      /// キーの一覧（追加順）
      /// </summary>
      public HySDataLinkedList GetKeyList()
      {
         HySDataLinkedList csList = new HySDataLinkedList();
         foreach (HySString csKey in m_csKeyList)
         {
            csList.AddLast(csKey);
         }
         return csList;
      }
      /// <summary>
      /// データの一覧（キーと同じ順）
      /// </summary>
      public HySDataLinkedList GetDataList()
      {
         HySDataLinkedList csList = new HySDataLinkedList();
         foreach (HySString csKey in m_csKeyList)
         {
            // The indexer works here only because every listed key is also in the dictionary.
            csList.AddLast(m_csTable[csKey]);
         }
         return csList;
      }
      /// <summary>
      /// 別の表の内容を追加する
      /// </summary>
      public void Copy(HySDataHashTable csOrg)
      {
         // Keys are added in the other table's order. Keys this table already has keep their
         // position and take the other table's data.
         foreach (HySString csKey in csOrg.m_csKeyList)
         {
            AddObject(csKey, csOrg.m_csTable[csKey]);
         }
      }
   }
}
