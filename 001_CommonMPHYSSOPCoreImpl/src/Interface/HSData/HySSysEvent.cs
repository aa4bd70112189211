using System;

namespace CommonMP.HYSSOP.Interface.HSData
{
   /// <summary>
   /// システムイベントの基底クラス（送信元・送信先のオブジェクトID）
   /// </summary>
   [Serializable]
   public abstract class HySSysEvent
   {
      /// <summary>ビューアのオブジェクトID</summary>
      public static readonly long OBJID_VIEWER = 1;
      /// <summary>業務プロシージャのオブジェクトID</summary>
      public static readonly long OBJID_BUSIPROCEDURE = 2;
      /// <summary>シミュレータのオブジェクトID</summary>
      public static readonly long OBJID_SIMULATOR = 3;

      /// <summary>
      /// 送信元オブジェクトIDを設定する
      /// </summary>
      /// <param name="lFrom">送信元オブジェクトID</param>
      public abstract void SetFrom(long lFrom);
   }
}
