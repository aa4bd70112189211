/*
 * Wraps one System.Xml node so callers read names, children and attributes through this type.
 * Child lists come back as HySXmlNodeList, whose entries are wrapped again as HySXmlNode.
 * GetXmlNode exposes the wrapped node, which AppendChild uses to attach another wrapper's node.
 */
using System.Xml;

namespace CommonMP.HYSSOP.CoreImpl.HSTools
{
   /// <summary>
   /// XMLノード
   /// </summary>
   public class HySXmlNode
   {
      /// <summary>ノード</summary>
      protected XmlNode m_csNode;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySXmlNode(XmlNode csNode)
      {
         m_csNode = csNode;
      }
      /// <summary>
      /// 子ノードの一覧を取得する
      /// </summary>
      public HySXmlNodeList GetChildNodeList()
      {
         return new HySXmlNodeList(m_csNode.ChildNodes);
      }
      /// <summary>
      /// 名前が一致する子要素の一覧を取得する
      /// </summary>
      public HySXmlNodeList GetChildNodeListByTagName(string sName)
      {
         // SelectNodes treats the name as an XPath expression relative to this node, so a plain
         // name matches direct child elements with that name.
         return new HySXmlNodeList(m_csNode.SelectNodes(sName));
      }
      /// <summary>
      /// ノード名を取得する
      /// </summary>
      public string GetName()
      {
         return m_csNode.Name;
      }
      /// <summary>
      /// XmlNode を取得する
      /// </summary>
      public XmlNode GetXmlNode()
      {
         return m_csNode;
      }
      /// <summary>
      /// 子ノードを付ける
      /// </summary>
      public void AppendChild(HySXmlNode csChild)
      {
         m_csNode.AppendChild(csChild.GetXmlNode());
      }
      /// <summary>
      /// 属性値を設定する
      /// </summary>
      public void SetAttribute(string sName, string sValue)
      {
         ((XmlElement)m_csNode).SetAttribute(sName, sValue);
      }
      /// <summary>
      /// 属性値を取得する（属性なしは null）
      /// </summary>
      public string GetAttribute(string sName)
      {
         // Attributes is null for nodes that are not elements, so this returns null instead of
         // throwing.
         XmlAttribute csAttr = m_csNode.Attributes == null ? null : m_csNode.Attributes[sName];
         return csAttr == null ? null : csAttr.Value;
      }
   }
}
