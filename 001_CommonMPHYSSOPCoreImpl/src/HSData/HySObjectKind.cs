/*
 * Names a kind by a string and compares kinds by that string's content, so two instances built
 * separately from the same text are equal under Equals and ==, and hash alike. The string is kept
 * as a HySString built from the text of whatever is passed in.
 */
using System;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// 種別クラス（種別文字列で比較する）
   /// </summary>
   [Serializable]
   public class HySObjectKind : HySKind, HySDataRoot
   {
      /// <summary>
      /// 種別文字列
      /// </summary>
      protected HySString m_csKind;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySObjectKind(string sKind)
      {
         m_csKind = new HySString(sKind);
      }
      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySObjectKind(HySStringRoot csKind)
      {
         // Only the argument's text is kept, through ToString, so later changes to the caller's
         // string object do not reach this kind.
         m_csKind = new HySString(csKind.ToString());
      }
      /// <summary>
      /// 複製を作る
      /// </summary>
      public HySObjectKind Clone()
      {
         // The copy gets its own HySString, so changing the copy's string object leaves this kind
         // unchanged.
         return new HySObjectKind(m_csKind.ToString());
      }
      /// <summary>
      /// 種別文字列を取得する
      /// </summary>
      public HySStringRoot GetString()
      {
         return m_csKind;
      }
      /// <summary>
      /// 種別文字列が等しいか
      /// </summary>
      public override bool Equals(object csObj)
      {
         HySObjectKind csKind = csObj as HySObjectKind;
         return csKind != null && m_csKind.Equal(csKind.m_csKind);
      }
      /// <summary>
      /// ハッシュコード
      /// </summary>
      public override int GetHashCode()
      {
         return m_csKind.GetHashCode();
      }
      /// <summary>
      /// 種別文字列が等しいか
      /// </summary>
      public static bool operator ==(HySObjectKind csLeft, HySObjectKind csRight)
      {
         // Checks the left side for null first so that Equals is never called on null; two nulls
         // are equal, and one null is not.
         return ReferenceEquals(csLeft, null) ? ReferenceEquals(csRight, null) : csLeft.Equals(csRight);
      }
      /// <summary>
      /// 種別文字列が異なるか
      /// </summary>
      public static bool operator !=(HySObjectKind csLeft, HySObjectKind csRight)
      {
         return !(csLeft == csRight);
      }
      /// <summary>
      /// 種別文字列
      /// </summary>
      public override string ToString()
      {
         return m_csKind.ToString();
      }
   }
}
