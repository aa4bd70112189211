/*
 * Holds one stored record: an ID, the simulation kind and ID it belongs to, a data kind, a save
 * name, key information, the stored payload, a retention period, and the registration and
 * period-change times. Each instance gets a fresh ID from the field initializer, and Clone gives
 * the copy a new one as well; SetID can still overwrite it. Deserialization ends with a call to
 * PostDeserialize through IDeserializationCallback, and that method is empty here.
 */
using System;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// 保存データ（データベースの１レコード）：一意なID、種別、キー情報、本体、保存期間と時刻
   /// </summary>
   [Serializable]
   public class HySStockData : HySDataRoot, HySVersionManagement
   {
      /// <summary>
      /// 保存期間
      /// </summary>
      public enum PeservedPeriod
      {
         /// <summary>任意（バックアップ保存）</summary>
         ARBITRARY
      }

      /// <summary>ID</summary>
      protected HySID m_csID = NewID();
      /// <summary>データ種別</summary>
      protected HySObjectKind m_csDataKind;
      /// <summary>シミュレーション種別</summary>
      protected HySObjectKind m_csSimKind;
      /// <summary>シミュレーションID（プロジェクトID）</summary>
      protected HySID m_csSimID;
      /// <summary>地点ID</summary>
      protected HySID m_csPointID;
      /// <summary>保存名称</summary>
      protected HySString m_csSaveName;
      /// <summary>キー情報</summary>
      protected HySDataHashTable m_csKeyInfo = new HySDataHashTable();
      /// <summary>本体</summary>
      protected HySDataRoot m_csData;
      /// <summary>保存期間</summary>
      protected PeservedPeriod m_ePeservedPeriod = PeservedPeriod.ARBITRARY;
      /// <summary>登録時刻</summary>
      protected HySTime m_csRegisterTime;
      /// <summary>保存期間更新時刻</summary>
      protected HySTime m_csPreservedPeriodModifyTime;

      /// <summary>
      /// コンストラクタ（新しい一意なIDを持つ）
      /// </summary>
      public HySStockData(HySObjectKind csSimKind, HySID csSimID)
      {
         m_csSimKind = csSimKind;
         m_csSimID = csSimID;
      }
      /// <summary>
      /// Builds an ID from a new GUID in the "N" format, 32 hex digits without hyphens.
      /// </summary>
      private static HySID NewID()
      {
         return new HySID(Guid.NewGuid().ToString("N"));
      }
      /// <summary>複製を作る（新しい一意なIDを持つ）</summary>
      public HySDataRoot Clone()
      {
         // MemberwiseClone copies only references, so the copy shares the key table, payload,
         // kinds and times with this record; changing one of those objects changes both.
         HySStockData csNew = (HySStockData)MemberwiseClone();
         // Replaced so the copy does not keep the source's ID.
         csNew.m_csID = NewID();
         return csNew;
      }
      /// <summary>IDを取得する</summary>
      public HySID GetID()
      {
         return m_csID;
      }
      /// <summary>IDを設定する</summary>
      public void SetID(HySID csID)
      {
         // Replaces the ID generated at construction; nothing here checks that the new one is
         // unique.
         m_csID = csID;
      }
      /// <summary>データ種別を設定する</summary>
      public void SetDataKind(HySObjectKind csDataKind)
      {
         m_csDataKind = csDataKind;
      }
      /// <summary>データ種別を取得する</summary>
      public HySObjectKind GetDataKind()
      {
         return m_csDataKind;
      }
      /// <summary>シミュレーション種別を取得する</summary>
      public HySObjectKind GetSimKind()
      {
         return m_csSimKind;
      }
      /// <summary>シミュレーションIDを取得する</summary>
      public HySID GetSimID()
      {
         return m_csSimID;
      }
      /// <summary>地点IDを取得する</summary>
      public HySID GetPointID()
      {
         return m_csPointID;
      }
      /// <summary>保存名称を設定する</summary>
      public void SetSaveName(HySString csSaveName)
      {
         m_csSaveName = csSaveName;
      }
      /// <summary>保存名称を取得する</summary>
      public HySString GetSaveName()
      {
         return m_csSaveName;
      }
      /// <summary>キー情報を設定する</summary>
      public void SetKeyInfo(HySDataHashTable csKeyInfo)
      {
         m_csKeyInfo = csKeyInfo;
      }
      /// <summary>キー情報とその数を取得する</summary>
      public HySDataHashTable GetKeyInfo(ref long lCount)
      {
         // The count and the table come from the same stored table. The table itself is returned,
         // not a copy, so edits to it change this record.
         lCount = m_csKeyInfo.GetCount();
         return m_csKeyInfo;
      }
      /// <summary>本体を設定する</summary>
      public void SetData(HySDataRoot csData)
      {
         // The payload is stored by reference and is not copied.
         m_csData = csData;
      }
      /// <summary>本体を取得する</summary>
      public HySDataRoot GetData()
      {
         return m_csData;
      }
      /// <summary>保存期間を設定する</summary>
      public void SetPeservedPeriod(PeservedPeriod ePeriod)
      {
         m_ePeservedPeriod = ePeriod;
      }
      /// <summary>保存期間を取得する</summary>
      public PeservedPeriod GetPeservedPeriod()
      {
         return m_ePeservedPeriod;
      }
      /// <summary>登録時刻を設定する</summary>
      public void SetRegisertTime(HySTime csTime)
      {
         m_csRegisterTime = csTime;
      }
      /// <summary>保存期間更新時刻を設定する</summary>
      public void SetPreservedPeriodModifyTime(HySTime csTime)
      {
         m_csPreservedPeriodModifyTime = csTime;
      }
      /// <summary>保存期間更新時刻を取得する</summary>
      public HySTime GetPreservedPeriodModifyTime()
      {
         return m_csPreservedPeriodModifyTime;
      }
      /// <summary>逆シリアル化後の処理</summary>
      public void PostDeserialize()
      {
      }
      /// <summary>逆シリアル化後の処理</summary>
      void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(object csObj)
      {
         // Forwards the runtime's deserialization callback to PostDeserialize, so any post-load
         // work belongs there.
         PostDeserialize();
      }
   }
}
