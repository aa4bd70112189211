/*
 * An ID that can also be read as a number: the implicit conversion to long parses its text and
 * gives 0 for a null or non-numeric ID.
 */
using System;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// イベントの補助ID（送り手の識別子。数字の識別子は番号としても読める）
   /// </summary>
   [Serializable]
   public class HySSuppID : HySID
   {
      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySSuppID(HySString csID) : base(csID)
      {
      }
      /// <summary>
      /// 番号として読む（数字でなければ 0）
      /// </summary>
      public static implicit operator long(HySSuppID csID)
      {
         long lNo = 0;
         if (csID != null)
         {
            long.TryParse(csID.ToString(), out lNo);
         }
         return lNo;
      }
   }
}
