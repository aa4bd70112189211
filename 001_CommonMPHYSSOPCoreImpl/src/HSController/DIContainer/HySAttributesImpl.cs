/*
 * Holds named string attributes in insertion order. AddAttribute appends the name to a list and
 * stores the value in a hashtable, so a value can be read by name or by position, and GetQName
 * gives the name at a position.
 */
using System.Collections;
using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.Interface.HSController;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSController.DIContainer
{
   public class HySAttributesImpl : HySRoot
   {
      private readonly Hashtable m_csValues = new Hashtable() ;
      private readonly IList m_csQNames = new ArrayList() ;

      /// <summary>
      /// Adding a name twice lists it twice but keeps only the last value, so both positions return
      /// that value and Count includes the duplicate.
      /// </summary>
      public void AddAttribute(string csQName, string csValue)
      {
         m_csQNames.Add(csQName) ;
         m_csValues[csQName] = csValue ;
      }
      public string this[string csQName]
      {
         get
         {
            // An unknown name gives null.
            return (string) m_csValues[csQName] ;
         }
      }
      public string this[long lIndex]
      {
         get
         {
            return (string)m_csValues[(string)m_csQNames[(int)lIndex]];
         }
      }
      public long Count 
      {
         get 
         {
            return m_csQNames.Count ;
         }
      }

      public string GetQName(long lIndex)
      {
         return (string)m_csQNames[(int)lIndex];
      }
   }
}
