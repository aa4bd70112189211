/*
 * Stores factory configuration entries, each made of a kind, package, class and DLL name under one
 * key. Four hashtables map the key to each field, and a list keeps the keys in the order they were
 * added. Every getter therefore has a by-key form and a by-position form that goes through the
 * list. Readers fill it with AddConfigData, and HySConfigDataMaker walks it by position.
 */
using System.Collections;
using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.Interface.HSController;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSController.DIContainer
{
   public class HySConfigData : HySRoot
   {

      IList m_csKeyList;
      Hashtable m_csKind;
      Hashtable m_csDllName;
      Hashtable m_csPackageName;
      Hashtable m_csClassName;

      public HySConfigData()
      {
         m_csKeyList = new ArrayList();
         m_csKind = new Hashtable();
         m_csDllName = new Hashtable();
         m_csPackageName = new Hashtable();
         m_csClassName = new Hashtable();
      }
      /// <summary>
      /// A repeated key is appended to the list again while its hashtable entries are overwritten,
      /// so Count includes it twice and both positions read the latest values.
      /// </summary>
      public void AddConfigData(string csKey, string csKind, string csPackage, string csClass, string csDll)
      {
         m_csKeyList.Add(csKey) ;
         m_csKind[csKey] = csKind;
         m_csDllName[csKey] = csDll;
         m_csPackageName[csKey] = csPackage;
         m_csClassName[csKey] = csClass;
      }
	   /// <summary>
	   /// The overloads differ only by parameter type: a string selects the by-key form and a long
	   /// the by-position form. A missing key returns null.
	   /// </summary>
	   public string GetFactoryKind(string csKey)
      {
         return (string)m_csKind[csKey]; 
      }
	   public string GetFactoryDll(string csKey)
      {
         return (string)m_csDllName[csKey];
      }
	   public string GetFactoryClass(string csKey)
      {
         return (string)m_csClassName[csKey];
      } 
      public string GetFactoryPackage(string csKey)
      {
         return (string)m_csPackageName[csKey]; 
      }
      /// <summary>
      /// The position must lie in 0..Count-1; the long is cast to int before it indexes the key
      /// list.
      /// </summary>
      public string GetFactoryKind(long lIndex)
      {
         return (string)m_csKind[m_csKeyList[(int)lIndex]];
      }
      public string GetFactoryDll(long lIndex)
      {
         return (string)m_csDllName[m_csKeyList[(int)lIndex]];
      }
      public string GetFactoryClass(long lIndex)
      {
         return (string)m_csClassName[m_csKeyList[(int)lIndex]];
      }
      public string GetFactoryPackage(long lIndex)
      {
         return (string)m_csPackageName[m_csKeyList[(int)lIndex]];
      }
	   public long Count
      {
         get
         {
            return m_csKeyList.Count;
         }
      }
      public string GetKeyName(long lIndex)
      {
         return (string)m_csKeyList[(int)lIndex];
      }

   }
}
