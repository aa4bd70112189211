/*
 * Adds to the time series the shape of its cell records: how many values each cell holds, their
 * characteristics, and cell ID data. CreateSingleDataCellArray builds a series of the same
 * subclass that keeps only one of those values per cell.
 */
using System;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// セル配列の時系列
   /// </summary>
   [Serializable]
   public abstract class HySTimeSeriesCellArray : HySTimeSeriesBase
   {
      /// <summary>セル内の値の数</summary>
      protected long m_lDataDimInCell;
      /// <summary>セル内の値の特性</summary>
      protected HySDataCharacteristicInCell m_csCellDataKind;
      /// <summary>セルID管理データ</summary>
      protected HySCellIDManageData m_csCellIDMngData;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      /// <param name="lDataDimInCell">セル内の値の数</param>
      protected HySTimeSeriesCellArray(long lDataDimInCell)
      {
         m_lDataDimInCell = lDataDimInCell;
      }
      /// <summary>セル内の値の数を取得する</summary>
      public long GetDataDimentionInCell()
      {
         return m_lDataDimInCell;
      }
      /// <summary>
      /// セル内の値番号の値だけを持つ同じ形の時系列を作る
      /// </summary>
      public HySTimeSeriesCellArray CreateSingleDataCellArray(long lDataIdx)
      {
         // MemberwiseClone keeps the subclass and its dimensions, which CreateNewRecord on the
         // copy needs. The record list is then replaced so the copy does not share it, while the
         // cell ID data stays shared.
         HySTimeSeriesCellArray csNew = (HySTimeSeriesCellArray)MemberwiseClone();
         csNew.m_csDataList = new HySDataLinkedList();
         csNew.m_lDataDimInCell = 1;
         // The copy has no holding limit, so AddData below does not drop any copied record.
         csNew.m_lMaxDataNum = 0;
         if (m_csCellDataKind != null)
         {
            csNew.m_csCellDataKind = new HySDataCharacteristicInCell(1);
            // Takes the name, kind and unit of the chosen value and places them as value 0 of a
            // one-value characteristic.
            csNew.m_csCellDataKind.SetDataKind(0, m_csCellDataKind.m_sDataName[lDataIdx], m_csCellDataKind.m_csDataKind[lDataIdx], m_csCellDataKind.m_sUnit[lDataIdx]);
         }
         for (long lRec = 0; lRec < GetCount(); lRec++)
         {
            HySCellArray csOrg = (HySCellArray)GetData(lRec);
            HySCellArray csRecord = (HySCellArray)csNew.CreateNewRecord();
            // Cells are addressed by one flat index over all three dimensions; with 4 by 3 by 1
            // cells, the indexes run from 0 to 11.
            for (long lCell = 0; lCell < csOrg.GetDimension1() * csOrg.GetDimension2() * csOrg.GetDimension3(); lCell++)
            {
               csRecord.GetCell(lCell).m_dData[0] = csOrg.GetCell(lCell).m_dData[lDataIdx];
            }
            csRecord.SetLastTime(csOrg.GetLastTime());
            csNew.AddData(csRecord);
         }
         return csNew;
      }
      /// <summary>セル内の値の特性を設定する</summary>
      public virtual void SetCellDataCharacteristic(HySDataCharacteristicInCell csCellChara)
      {
         m_csCellDataKind = csCellChara;
      }
      /// <summary>セル内の値の特性を取得する</summary>
      public HySDataCharacteristicInCell GetCellDataCharacteristic()
      {
         return m_csCellDataKind;
      }
      /// <summary>セルID管理データを設定する</summary>
      public void SetCellIDMngData(HySCellIDManageData csCellIDMngData)
      {
         m_csCellIDMngData = csCellIDMngData;
      }
      /// <summary>セルID管理データを取得する</summary>
      public HySCellIDManageData GetCellIDMngData()
      {
         return m_csCellIDMngData;
      }
   }
}
