/*
 * A mutable string wrapper compared by content: Equal, Equals, == and the hash code all use the
 * held text, which may be null. SetChar and SetString change the text in place, so an instance
 * used as a hash key must not be changed while it is stored.
 */
using System;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// 文字列クラス（内容で比較する可変文字列）
   /// </summary>
   [Serializable]
   public class HySString : HySStringRoot, HySDataRoot
   {
      /// <summary>
      /// 文字列（null可）
      /// </summary>
      protected string m_sString;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySString()
      {
         // The default is an empty string, not null.
         m_sString = "";
      }
      /// <summary>
      /// コンストラクタ
      /// </summary>
      /// <param name="sString">文字列</param>
      public HySString(string sString)
      {
         m_sString = sString;
      }
      /// <summary>
      /// 文字列を設定する
      /// </summary>
      public void SetChar(string sString)
      {
         m_sString = sString;
      }
      /// <summary>
      /// 文字列を複写して設定する
      /// </summary>
      public void SetString(HySString csString)
      {
         m_sString = csString.m_sString;
      }
      /// <summary>
      /// 複製を作る
      /// </summary>
      public HySString Clone()
      {
         return new HySString(m_sString);
      }
      /// <summary>
      /// 内容が等しいか（nullは不一致）
      /// </summary>
      public bool Equal(HySString csString)
      {
         // Two instances that both hold null compare equal, because the string == operator treats
         // two nulls as equal; only a null argument gives false.
         return !ReferenceEquals(csString, null) && m_sString == csString.m_sString;
      }
      /// <summary>
      /// 内容が等しいか
      /// </summary>
      public override bool Equals(object csObj)
      {
         return Equal(csObj as HySString);
      }
      /// <summary>
      /// ハッシュコード
      /// </summary>
      public override int GetHashCode()
      {
         // Null text hashes to 0, in line with Equal treating two null texts as equal.
         return m_sString == null ? 0 : m_sString.GetHashCode();
      }
      /// <summary>
      /// 文字数を取得する
      /// </summary>
      public int GetLength()
      {
         return m_sString == null ? 0 : m_sString.Length;
      }
      /// <summary>
      /// 文字列を取得する
      /// </summary>
      public override string ToString()
      {
         // Returns null when the held text is null.
         return m_sString;
      }
      /// <summary>
      /// 内容の比較
      /// </summary>
      public static bool operator ==(HySString csLeft, HySString csRight)
      {
         if (ReferenceEquals(csLeft, null))
         {
            return ReferenceEquals(csRight, null);
         }
         return csLeft.Equal(csRight);
      }
      /// <summary>
      /// 内容の比較
      /// </summary>
      public static bool operator !=(HySString csLeft, HySString csRight)
      {
         return !(csLeft == csRight);
      }
      /// <summary>
      /// 連結した新しい文字列を作る
      /// </summary>
      public static HySString operator +(HySString csLeft, HySString csRight)
      {
         // Throws when an operand is null. A null held text joins as empty, so a null text plus
         // "ab" gives "ab".
         return new HySString(csLeft.m_sString + csRight.m_sString);
      }
   }
}
