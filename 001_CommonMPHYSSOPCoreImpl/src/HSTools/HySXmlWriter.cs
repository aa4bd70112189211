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
         m_csDocument.AppendChild(csNode.GetXmlNode());
      }
      /// <summary>
      /// ファイルに保存する
      /// </summary>
      public void Save()
      {
         m_csDocument.Save(m_sFileName);
      }
   }
}
