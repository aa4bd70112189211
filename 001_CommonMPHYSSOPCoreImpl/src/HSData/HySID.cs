using System;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
   /// <summary>
   /// 識別子クラス（文字列で比較する）
   /// </summary>
   [Serializable]
   public class HySID : HySIdentifier, HySDataRoot
   {
      /// <summary>
      /// 識別文字列
      /// </summary>
      protected HySString m_csID;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySID(string sID)
      {
         m_csID = new HySString(sID);
      }
      /// <summary>
      /// コンストラクタ
      /// </summary>
      public HySID(HySString csID)
      {
         m_csID = csID.Clone();
      }
      /// <summary>
      /// 識別文字列を取得する
      /// </summary>
      public HySString GetString()
      {
         return m_csID;
      }
      /// <summary>
      /// 複製を作る
      /// </summary>
      public HySID Clone()
      {
         return new HySID(m_csID);
      }
      /// <summary>
      /// 逆シリアル化後の処理
      /// </summary>
      public void PostDeserialize()
      {
      }
      /// <summary>
      /// 識別文字列が等しいか
      /// </summary>
      public override bool Equals(object csObj)
      {
         HySID csID = csObj as HySID;
         return csID != null && m_csID.Equal(csID.m_csID);
      }
      /// <summary>
      /// ハッシュコード
      /// </summary>
      public override int GetHashCode()
      {
         return m_csID.GetHashCode();
      }
      /// <summary>
      /// 識別文字列
      /// </summary>
      public override string ToString()
      {
         return m_csID.ToString();
      }
   }
}
