/*
 * Wraps a long value as data, with equality, hash code and text all based on that value alone.
 */
using System;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// 整数データ
   /// </summary>
   [Serializable]
   public class HySLong : HySDataRoot
   {
      /// <summary>値</summary>
      public long m_lValue;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySLong(long lValue)
      {
         m_lValue = lValue;
      }
      /// <summary>同じ値か</summary>
      public override bool Equals(object csObj)
      {
         HySLong csLong = csObj as HySLong;
         // Equal only to another HySLong with the same value; a boxed long or null gives false.
         return csLong != null && m_lValue == csLong.m_lValue;
      }
      /// <summary>ハッシュコード</summary>
      public override int GetHashCode()
      {
         return m_lValue.GetHashCode();
      }
      /// <summary>値の文字列</summary>
      public override string ToString()
      {
         return m_lValue.ToString();
      }
   }
}
