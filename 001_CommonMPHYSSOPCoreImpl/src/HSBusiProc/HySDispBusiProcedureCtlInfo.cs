/*
 * Carries a display request's settings: the stock data IDs, a list with one "true"/"false" string
 * per ID, the parent screen mode and the child screen kinds. The constructor marks every ID as
 * shown. The getters return the stored array and list themselves, so a caller's edits change this
 * object.
 */
using System;
using System.Collections;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSBusiProc
{
   /// <summary>
   /// 表示制御情報：表示する保存データのIDと、その各々を表示するか（"true"/"false"）、
   /// 親画面の形、子画面の表示形式
   /// </summary>
   [Serializable]
   public class HySDispBusiProcedureCtlInfo : HySDataRoot
   {
      /// <summary>表示する保存データのID</summary>
      protected HySID[] m_csStockIDs;
      /// <summary>各々を表示するか</summary>
      protected ArrayList m_csIDList = new ArrayList();
      /// <summary>親画面の形</summary>
      protected long m_lParentsScreenMode;
      /// <summary>子画面の表示形式</summary>
      protected HySKind[] m_csChildScreenKinds;

      /// <summary>
      /// コンストラクタ（全ての保存データを表示する）
      /// </summary>
      public HySDispBusiProcedureCtlInfo(HySID[] csStockIDs, long lParentsScreenMode, params HySKind[] csChildScreenKinds)
      {
         m_csStockIDs = csStockIDs;
         // One "true" per ID keeps GetIDList index i paired with GetStockIDs index i; for example,
         // three IDs give three "true" entries.
         foreach (HySID csID in csStockIDs)
         {
            m_csIDList.Add(new HySString("true"));
         }
         m_lParentsScreenMode = lParentsScreenMode;
         m_csChildScreenKinds = csChildScreenKinds;
      }
      /// <summary>表示する保存データのIDを取得する</summary>
      public HySID[] GetStockIDs()
      {
         return m_csStockIDs;
      }
      /// <summary>各々を表示するか（"true"/"false"）を取得する</summary>
      public ArrayList GetIDList()
      {
         return m_csIDList;
      }
      /// <summary>親画面の形を取得する</summary>
      public long GetParentsScreenMode()
      {
         return m_lParentsScreenMode;
      }
      /// <summary>子画面の数を取得する</summary>
      public long GetChildCount()
      {
         return m_csChildScreenKinds.Length;
      }
      /// <summary>子画面（1から）の表示形式を取得する</summary>
      public HySKind GetChildScreenKind(long lNo)
      {
         // Child numbers start at 1: lNo 1 reads element 0, and 0 or a number above GetChildCount
         // throws IndexOutOfRangeException.
         return m_csChildScreenKinds[lNo - 1];
      }
   }
}
