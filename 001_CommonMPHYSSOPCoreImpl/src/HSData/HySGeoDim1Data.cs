/*
 * Holds one time-stamped record of a one-dimensional row of cells. It pairs a HySD1CellArrayData
 * with the time of its values. Init builds the cell array from a cell count and a value count per
 * cell. Characteristic and cell ID setters pass through to that array. CopyData transfers cell
 * values and time from another record of the same shape. Times are stored as clones.
 */
using System;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// １次元の地理データ（時刻付きのセルの列）
   /// </summary>
   [Serializable]
   public class HySGeoDim1Data : HySTimeRecordIF
   {
      /// <summary>セル配列</summary>
      protected HySD1CellArrayData m_csCellData;
      /// <summary>セル数</summary>
      protected long m_lCellDim;
      /// <summary>時刻</summary>
      protected HySTime m_csTime = new HySTime(0);

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySGeoDim1Data(long lCellDim, long lDataDimInCell)
      {
         // Delegates to Init, so construction and later resizing build the array the same way.
         Init(lCellDim, lDataDimInCell, true);
      }
      /// <summary>セル配列を作り直す</summary>
      public void Init(long lCellDim, long lDataDimInCell, bool bSW)
      {
         m_lCellDim = lCellDim;
         // A new array replaces the old one, so any values, characteristic or cell ID data set on
         // the previous array are no longer reached.
         m_csCellData = new HySD1CellArrayData(lCellDim, lDataDimInCell);
      }
      /// <summary>セル内の値の特性を設定する</summary>
      public virtual void SetCellDataCharacteristic(HySDataCharacteristicInCell csCellChara)
      {
         m_csCellData.SetCellDataCharacteristic(csCellChara);
      }
      /// <summary>セルID管理データを設定する</summary>
      public void SetCellIDMngData(HySCellIDManageData csCellIDMngData)
      {
         m_csCellData.SetCellIDMngData(csCellIDMngData);
      }
      /// <summary>セル値と時刻を複写する</summary>
      public void CopyData(HySGeoDim1Data csOrg)
      {
         // The cell array does the value copy, then the time is cloned from the source record.
         m_csCellData.CopyData(csOrg.m_csCellData);
         SetLastTime(csOrg.m_csTime);
      }
      /// <summary>時刻を取得する</summary>
      public HySTime GetLastTime()
      {
         return m_csTime;
      }
      /// <summary>時刻を設定する</summary>
      public void SetLastTime(HySTime csTime)
      {
         // The clone keeps this record's time separate from the caller's object. A null argument
         // throws NullReferenceException.
         m_csTime = csTime.Clone();
      }
      /// <summary>時刻が指定時刻より前か</summary>
      public bool Before(HySTime csTime)
      {
         // The test is delegated to the stored time's Before.
         return m_csTime.Before(csTime);
      }
      /// <summary>逆シリアル化後の処理</summary>
      public virtual void PostDeserialize()
      {
      }
   }
}
