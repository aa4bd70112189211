/*
 * Wraps a System.Xml node list, reporting its count and handing out entries by zero-based
 * position, each as a new HySXmlNode wrapper.
 */
using System.Xml;

namespace CommonMP.HYSSOP.CoreImpl.HSTools
{
   /// <summary>
   /// XMLノードの一覧
   /// </summary>
   public class HySXmlNodeList
   {
      /// <summary>ノード一覧</summary>
      protected XmlNodeList m_csNodeList;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySXmlNodeList(XmlNodeList csNodeList)
      {
         m_csNodeList = csNodeList;
      }
      /// <summary>
      /// ノード数を取得する
      /// </summary>
      public long GetCount()
      {
         return m_csNodeList.Count;
      }
      /// <summary>
      /// 位置（0から）のノードを取得する
      /// </summary>
      public HySXmlNode GetNode(long lIdx)
      {
         // The long index is cast to int, and each call creates a fresh wrapper.
         return new HySXmlNode(m_csNodeList[(int)lIdx]);
      }
   }
}
