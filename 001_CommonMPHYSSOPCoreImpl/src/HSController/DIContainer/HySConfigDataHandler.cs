/*
 * Turns a parsed XML config document into HySConfigData entries. Parser walks the children of the
 * root node and skips comment nodes. It copies the kind, package, dll and class attributes of each
 * remaining child into a HySAttributesImpl, and AddConfigData builds the package_class_dll key and
 * stores the entry.
 */
using CommonMP.HYSSOP.CoreImpl.HSTools;

namespace CommonMP.HYSSOP.CoreImpl.HSController.DIContainer
{
   public class HySConfigDataHandler
   {
      public static readonly string xml_KIND = "kind";
      public static readonly string xml_PACKAGE = "package";
      public static readonly string xml_CLASS = "class";
      public static readonly string xml_DLL = "dll";

      HySConfigData m_csConfigData;
      
      public HySConfigDataHandler(HySConfigData csConfigData)
      {
         m_csConfigData = csConfigData;
      }
      public void Parser(HySXmlReader csXmlReader)
      {
         HySXmlNode     csNode ,csDiconNode;
         HySXmlNodeList csNodeList;
         long           lDataCnt ,i;
         // ---> ROOT
         csDiconNode = csXmlReader.GetRootNode();
         csNodeList  = csDiconNode.GetChildNodeList();

         for(i=0,lDataCnt=csNodeList.GetCount() ; i<lDataCnt; i++)
         {
            csNode = csNodeList.GetNode(i);
            // Only comment nodes are skipped; every other child node is read for the four
            // attributes.
            if(csNode.GetXmlNode().NodeType!=System.Xml.XmlNodeType.Comment)
            {
               HySAttributesImpl csAttrs = new HySAttributesImpl();
               csAttrs.AddAttribute(xml_KIND, csNode.GetAttribute(xml_KIND));
               csAttrs.AddAttribute(xml_PACKAGE, csNode.GetAttribute(xml_PACKAGE));
               csAttrs.AddAttribute(xml_DLL, csNode.GetAttribute(xml_DLL));
               csAttrs.AddAttribute(xml_CLASS, csNode.GetAttribute(xml_CLASS));

               AddConfigData(csAttrs);
               
            }
         }
      }
      private void AddConfigData(HySAttributesImpl csAttributes)
      {
         string csKeyName;
         string csKind = csAttributes["kind"];
         string csClass = csAttributes["class"] ;
         string csDll = csAttributes["dll"];
         string csPackage = csAttributes["package"];
         // For package "P", class "C" and dll "D.dll" the key is "P_C_D.dll", the same form the
         // CSV reader builds.
         csKeyName = csPackage + "_" + csClass + "_" + csDll;

         // A null class, dll or package drops the entry, but a null kind does not.
         if( csClass != null && csDll != null && csPackage != null )
         {
            m_csConfigData.AddConfigData(csKeyName, csKind, csPackage, csClass, csDll);
         }
      }
   }
}
