using System.Xml;
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSTools
{
   /// <summary>
   /// XMLファイル読み込み
   /// </summary>
   public class HySXmlReader
   {
      /// <summary>XML文書</summary>
      protected XmlDocument m_csDocument = new XmlDocument();

      /// <summary>
      /// コンストラクタ（ファイルを読み込む）
      /// </summary>
      /// <param name="csFileName">ファイル名</param>
      public HySXmlReader(HySString csFileName)
      {
         m_csDocument.Load(csFileName.ToString());
      }
      /// <summary>
      /// コンストラクタ（ファイルを読み込む）
      /// </summary>
      /// <param name="sFileName">ファイル名</param>
      public HySXmlReader(string sFileName)
      {
         m_csDocument.Load(sFileName);
      }
      /// <summary>
      /// ルート要素を取得する
      /// </summary>
      public HySXmlNode GetRootNode()
      {
         return new HySXmlNode(m_csDocument.DocumentElement);
      }
   }
}
