/*
 * Collects view-form factories in a list that AddFactory appends to in call order, keeping
 * duplicates.
 */
using System.Collections.Generic;
using CommonMP.HYSSOP.Interface.HSController;
using CommonMP.HYSSOP.Interface.HSViewer;

namespace CommonMP.HYSSOP.CoreImpl.HSController
{
   /// <summary>
   /// ビューフォームファクトリの集合
   /// </summary>
   public class HySViewFormFactorySet : HySViewFormFactory
   {
      /// <summary>ファクトリ一覧</summary>
      protected List<HySFactory> m_csFactoryList = new List<HySFactory>();

      /// <summary>ファクトリを登録する</summary>
      public void AddFactory(HySFactory csFactory)
      {
         m_csFactoryList.Add(csFactory);
      }
   }
}
