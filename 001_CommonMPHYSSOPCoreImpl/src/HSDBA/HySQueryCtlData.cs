/*
 * A query made of conditions keyed by field name, plus a flag asking for index copies instead of
 * reading data bodies. Setting a condition for a field already present replaces it, so each field
 * name carries at most one condition.
 */
using System.Collections.Generic;
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSDBA
{
   /// <summary>
   /// 検索条件：項目名毎の条件（全て満たすものが合う）と、本体を読まずに索引の写しを返す指定
   /// </summary>
   public class HySQueryCtlData
   {
      /// <summary>項目名毎の条件</summary>
      protected Dictionary<HySString, HySQueryEntryData> m_csEntry = new Dictionary<HySString, HySQueryEntryData>();
      /// <summary>索引の写しだけを返すか</summary>
      protected bool m_bMetaDataOnly;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySQueryCtlData()
      {
      }
      /// <summary>
      /// コンストラクタ（複写）
      /// </summary>
      public HySQueryCtlData(HySQueryCtlData csOrg)
      {
         // The copy gets its own dictionary, so adding or replacing conditions on it leaves the
         // original alone, though the entry objects themselves are shared.
         m_csEntry = new Dictionary<HySString, HySQueryEntryData>(csOrg.m_csEntry);
         m_bMetaDataOnly = csOrg.m_bMetaDataOnly;
      }
      /// <summary>条件を設定する（同じ項目は置き換える）</summary>
      public void SetQueryEntryData(HySQueryEntryData csEntry)
      {
         m_csEntry[csEntry.GetFieldName()] = csEntry;
      }
      /// <summary>項目の条件を取得する（無ければ null）</summary>
      public HySQueryEntryData GetQueryEntryData(HySString csFieldName)
      {
         HySQueryEntryData csEntry;
         // TryGetValue leaves null when the field is absent, so a missing name gives null rather
         // than an exception.
         m_csEntry.TryGetValue(csFieldName, out csEntry);
         return csEntry;
      }
      /// <summary>条件の数を取得する</summary>
      public long GetCount()
      {
         return m_csEntry.Count;
      }
      /// <summary>索引の写しだけを返すか設定する</summary>
      public void SetIsMetaDataOnly(bool bMetaDataOnly)
      {
         m_bMetaDataOnly = bMetaDataOnly;
      }
      /// <summary>索引の写しだけを返すか</summary>
      public bool GetIsMetaDataOnly()
      {
         return m_bMetaDataOnly;
      }
   }
}
