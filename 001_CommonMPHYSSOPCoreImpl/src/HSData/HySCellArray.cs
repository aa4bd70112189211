/*
 * Base of the 1D, 2D and 3D cell arrays: one flat array of cells, each holding a fixed number of
 * values, plus dimension sizes, a time stamp, a value characteristic and cell ID data. Derived
 * constructors pass the product of their sizes as the cell count and then overwrite the sizes
 * stored here. SetLastTime clones its argument, and CopyData copies values into the existing
 * cells.
 */
using System;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// セル配列（時刻付き）：各セルがセル内の値の数だけ値を持つ
   /// </summary>
   [Serializable]
   public abstract class HySCellArray : HySTimeRecordIF
   {
      /// <summary>セル（並びは派生クラスの次元順）</summary>
      protected HySCellData[] m_csCell;
      /// <summary>セル内の値の数</summary>
      protected long m_lDataDimInCell;
      /// <summary>次元１のセル数</summary>
      protected long m_lDim1;
      /// <summary>次元２のセル数</summary>
      protected long m_lDim2 = 1;
      /// <summary>次元３のセル数</summary>
      protected long m_lDim3 = 1;
      /// <summary>時刻</summary>
      protected HySTime m_csTime = new HySTime(0);
      /// <summary>セル内の値の特性</summary>
      protected HySDataCharacteristicInCell m_csCellDataKind;
      /// <summary>セルID管理データ</summary>
      protected HySCellIDManageData m_csCellIDMngData;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      /// <param name="lCellNum">セル数</param>
      /// <param name="lDataDimInCell">セル内の値の数</param>
      protected HySCellArray(long lCellNum, long lDataDimInCell)
      {
         // This holds the total cell count until a derived constructor replaces it.
         // HySD2CellArrayData(3, 4, n) passes 12, so m_lDim1 is 12 here and becomes 3 afterwards.
         m_lDim1 = lCellNum;
         m_lDataDimInCell = lDataDimInCell;
         // A count of 0 gives an empty array; a negative count throws OverflowException.
         m_csCell = new HySCellData[lCellNum];
         for (long lIdx = 0; lIdx < lCellNum; lIdx++)
         {
            m_csCell[lIdx] = new HySCellData(lDataDimInCell);
         }
      }
      /// <summary>セル内の値の数を取得する</summary>
      public long GetDataDimentionInCell()
      {
         return m_lDataDimInCell;
      }
      /// <summary>位置（0から）のセルを取得する</summary>
      public HySCellData GetCell(long lIdx)
      {
         // The index is 0-based over the flat array; out of range throws IndexOutOfRangeException.
         return m_csCell[lIdx];
      }
      /// <summary>次元１のセル数を取得する</summary>
      public long GetDimension1()
      {
         return m_lDim1;
      }
      /// <summary>次元２のセル数を取得する</summary>
      public long GetDimension2()
      {
         return m_lDim2;
      }
      /// <summary>次元３のセル数を取得する</summary>
      public long GetDimension3()
      {
         return m_lDim3;
      }
      /// <summary>値の特性を外す</summary>
      public void NullClearCellDataKind()
      {
         m_csCellDataKind = null;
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
      /// <summary>時刻を取得する</summary>
      public HySTime GetLastTime()
      {
         return m_csTime;
      }
      /// <summary>時刻を設定する</summary>
      public void SetLastTime(HySTime csTime)
      {
         // Cloning keeps later changes to the caller's object out of this array.
         m_csTime = csTime.Clone();
      }
      /// <summary>
      /// 値と時刻を複写する（セル数・値の数が同じもの）
      /// </summary>
      public void CopyData(HySCellArray csOrg)
      {
         // Loops over this array's cells, so the source needs at least as many cells, each with no
         // more values than the matching target cell. For example, 5 cells of 2 values copy 10
         // numbers.
         for (long lIdx = 0; lIdx < m_csCell.Length; lIdx++)
         {
            csOrg.m_csCell[lIdx].m_dData.CopyTo(m_csCell[lIdx].m_dData, 0);
         }
         // The time goes through SetLastTime, so it is cloned too.
         SetLastTime(csOrg.m_csTime);
      }
   }
}
