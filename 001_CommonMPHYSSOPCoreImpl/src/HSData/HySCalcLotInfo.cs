/*
 * Serializable record of one calculation lot, holding its ID and execution time, set once by the
 * constructor and only read afterwards; DATA_KEY_CALC_LOT is a key name for it.
 */
using System;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// 計算ロット（１回の計算実行）の情報：ロットIDと実行日時
   /// </summary>
   [Serializable]
   public class HySCalcLotInfo : HySDataRoot
   {
      /// <summary>シミュレーションデータコンテナのキー</summary>
      public static readonly HySString DATA_KEY_CALC_LOT = new HySString("CALC_LOT");

      /// <summary>ロットID</summary>
      protected HySID m_csCalcLotID;
      /// <summary>実行日時</summary>
      protected HySTime m_csCalcExecDate;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySCalcLotInfo(HySID csCalcLotID, HySTime csCalcExecDate)
      {
         m_csCalcLotID = csCalcLotID;
         // Both are kept as given, not cloned, unlike HySCellArray.SetLastTime.
         m_csCalcExecDate = csCalcExecDate;
      }
      /// <summary>ロットIDを取得する</summary>
      public HySID GetCalcLotID()
      {
         return m_csCalcLotID;
      }
      /// <summary>実行日時を取得する</summary>
      public HySTime GetCalcExecDate()
      {
         return m_csCalcExecDate;
      }
   }
}
