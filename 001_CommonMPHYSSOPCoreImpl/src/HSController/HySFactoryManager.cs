/*
 * Keeps general factories in registration order, reached by a 0-based index, alongside one
 * screen-factory set and one view-form factory set created with the manager. The sets are returned
 * by reference, so factories added to them are seen by every holder.
 */
using System.Collections.Generic;
using CommonMP.HYSSOP.Interface.HSController;

namespace CommonMP.HYSSOP.CoreImpl.HSController
{
   /// <summary>
   /// ファクトリマネージャ（登録順にファクトリを保持し、スクリーン・ビューフォームのファクトリは別に持つ）
   /// </summary>
   public class HySFactoryManager : HySFactoryMng
   {
      /// <summary>ファクトリ一覧</summary>
      protected List<HySFactory> m_csFactoryList = new List<HySFactory>();
      /// <summary>スクリーンファクトリ</summary>
      protected HySScreenFactorySet m_csScreenFactorySet = new HySScreenFactorySet();
      /// <summary>ビューフォームファクトリ</summary>
      protected HySViewFormFactorySet m_csViewFormFactorySet = new HySViewFormFactorySet();

      /// <summary>ファクトリを登録する</summary>
      public void AddFactory(HySFactory csFactory)
      {
         // Duplicates and null are appended as given.
         m_csFactoryList.Add(csFactory);
      }
      /// <summary>登録ファクトリ数を取得する</summary>
      public long GetFactoryNum()
      {
         return m_csFactoryList.Count;
      }
      /// <summary>登録順（0から）でファクトリを取得する</summary>
      public HySFactory GetFactory(long lIdx)
      {
         // The long index is narrowed to int; an index outside 0 to GetFactoryNum minus 1 throws
         // ArgumentOutOfRangeException.
         return m_csFactoryList[(int)lIdx];
      }
      /// <summary>スクリーンファクトリを取得する</summary>
      public HySScreenFactorySet GetScreenFactorySet()
      {
         return m_csScreenFactorySet;
      }
      /// <summary>ビューフォームファクトリを取得する</summary>
      public HySViewFormFactorySet GetViewFormFactorySet()
      {
         return m_csViewFormFactorySet;
      }
   }
}
