/*
 * Builds an XML document in memory and writes it to the file named at construction. Nodes are
 * wrapped in HySXmlNode. CreateElement makes a detached element, and CreateRoot or ImportRootNode
 * makes one and attaches it at the document level. The file name is used only by Save, so nothing
 * is written to disk before that call.
 */
using System.Xml;
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSTools
{
   /// <summary>
   /// XMLファイル書き込み
   /// </summary>
   public class HySXmlWriter
   {
      /// <summary>XML文書</summary>
      protected XmlDocument m_csDocument = new XmlDocument();
      /// <summary>ファイル名</summary>
      protected string m_sFileName;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      /// <param name="csFileName">ファイル名</param>
      public HySXmlWriter(HySString csFileName)
      {
         m_sFileName = csFileName.ToString();
      }
      /// <summary>
      /// コンストラクタ
      /// </summary>
      /// <param name="sFileName">ファイル名</param>
      public HySXmlWriter(string sFileName)
      {
         m_sFileName = sFileName;
      }
      /// <summary>
      /// ルート要素を作って付ける
      /// </summary>
      public HySXmlNode CreateRoot(string sName)
      {
         HySXmlNode csRoot = CreateElement(sName);
         // XmlDocument allows only one document element. A second CreateRoot or ImportRootNode on
         // the same writer therefore throws in AppendChild.
         AppendChild(csRoot);
         return csRoot;
      }
      /// <summary>
      /// 他の文書のノードを取り込んでルート要素にする
      /// </summary>
      /// <param name="csNode">取り込むノード</param>
      /// <param name="bDeep">子孫も取り込むか</param>
      public HySXmlNode ImportRootNode(HySXmlNode csNode, bool bDeep)
      {
         // ImportNode copies the node into this document, because a node owned by another
         // XmlDocument cannot be appended directly. With bDeep false, an element is copied with
         // its attributes but without its children.
         HySXmlNode csRoot = new HySXmlNode(m_csDocument.ImportNode(csNode.GetXmlNode(), bDeep));
         AppendChild(csRoot);
         return csRoot;
      }
      /// <summary>
      /// 要素を作る（どこにも付けない）
      /// </summary>
      public HySXmlNode CreateElement(string sName)
      {
         return new HySXmlNode(m_csDocument.CreateElement(sName));
      }
      /// <summary>
      /// ルート要素を付ける
      /// </summary>
      public void AppendChild(HySXmlNode csNode)
      {
         // The node must belong to m_csDocument, so it should come from CreateElement or an
         // import.
         m_csDocument.AppendChild(csNode.GetXmlNode());
      }
      /// <summary>
      /// ファイルに保存する
      /// </summary>
      public bool Save()
      {
         try
         {
            m_csDocument.Save(m_sFileName);
         }
         catch (System.Exception ex)
         {
            // Any exception, such as a missing directory or denied access, is logged at ONLINE
            // level with its message. Save then returns false instead of throwing.
            HySLog.LogOut(HySLog.ONLINE, "HySXmlWriter", "Save", ex.Message);
            return false;
         }
         return true;
      }
   }
}
